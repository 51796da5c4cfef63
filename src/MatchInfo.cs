/*
 * Builds, saves and describes the setup of one match: which teams play, their starting rotations
 * and court sides, rule settings, who serves and the running Result. The two Create factories fill
 * an instance from Settings or from the current tournament fixture, and the second one also takes
 * the opponent id and serve order directly. Save hands persistence to GameControl, picking the
 * single or tournament store from the type field.
 */
using System;
using UnityEngine;

[Serializable]
public class MatchInfo
{
  // Types:
  /* MatchType */
  /* Which match type is loaded */ 
  public enum MatchType
  {
    /// <summary>
    /// Values start at 1, so a default-initialized field (0) matches neither SINGLE nor TOURNAMENT;
    /// both Create methods send every type other than SINGLE down the tournament path.
    /// </summary>
    SINGLE = 1,
    TOURNAMENT
  };  

  /* FirstServe */
  public enum FirstServe
  {
    USER = 1,
    OPPONENT
  };

  /* Status */
  public enum Status
  {
    /// <summary>
    /// NONE and UNKNOWN are aliases of EMPTY (all 0), so they compare equal and a fresh instance
    /// reads as EMPTY until a factory sets NOT_STARTED.
    /// </summary>
    EMPTY = 0,
    NOT_STARTED,
    IN_PROGRESS,
    FINISHED,
    NONE = EMPTY,
    UNKNOWN = EMPTY
  };

  // Data:
  public int matchId;
  public MatchType type;
  public int userTeamId;
  public int opponentTeamId;
  public int userTeamCurrentRotation;
  public int opponentTeamCurrentRotation;
  public Court.Side userTeamSide;
  public Court.Side opponentTeamSide;
  public bool useLibero;
  public bool useStats;
  public bool useShotControl;
  public Status status;
  public FirstServe firstServe;
  public Result result;
  public int pointsInSet;
  public int nrOfSets;

  // "user" or "opponent"
  public string whoIsServing;
  public string pointWinner;
  public string previousPointWinner;

  public int nrRestarts;

  /// <summary>
  /// Gets the saved current match info. No saved match info is loaded here.
  /// </summary>
  /// <returns>Always null.</returns>
  public static MatchInfo GetCurrentMatchInfo()
  {
    return null;
  }

  /// <summary>
  /// Create a single match with players from saved team
  /// </summary>
  /// <param name="matchId">Match identifier.</param>
  /// <param name="matchType">Match type.</param>
  public static MatchInfo Create(int matchId, MatchType matchType)
  {
    MatchInfo info = new MatchInfo();

    info.type = matchType;
    info.matchId = matchId;

    if (matchType == MatchInfo.MatchType.SINGLE)
    {
      info.userTeamId = Settings.getUserTeamID();
      info.opponentTeamId = Settings.getOpponentTeamID();
      // Range with int arguments excludes the upper bound, giving a rotation index 0 to 5; callers
      // use it to index the rotations list and show it plus one.
      info.userTeamCurrentRotation = UnityEngine.Random.Range(0, 6);
      info.opponentTeamCurrentRotation = UnityEngine.Random.Range(0, 6);
      // Any setting other than "down" puts the user team on the UP side, and the opponent always
      // takes the other side.
      if (Settings.getUserCourtSide() == "down")
      {
        info.userTeamSide = Court.Side.DOWN;
        info.opponentTeamSide = Court.Side.UP;
      }
      else
      {
        info.userTeamSide = Court.Side.UP;
        info.opponentTeamSide = Court.Side.DOWN;
      }
      info.useStats = Settings.statsUse();
      info.useLibero = Settings.liberoUse();
      info.useShotControl = Settings.shotControlUse();
      info.pointsInSet = Settings.getPointsInSet();
      info.nrOfSets = Settings.getNumberOFSets();
      info.whoIsServing = Settings.getFirstServe();
      info.status = Status.NOT_STARTED;
      // The serving team's id is passed to Result first, so the argument order follows who serves:
      // with "user" the user id leads.
      if (info.whoIsServing == "user")
      {
        info.result = new Result(info.userTeamId, info.opponentTeamId, info.nrOfSets, info.pointsInSet, true);
      }
      else
      {
        info.result = new Result(info.opponentTeamId, info.userTeamId, info.nrOfSets, info.pointsInSet, true);
      }

    }
    else
    {
      // Walks the tournament's current round, group and match indices to find the fixture being
      // played; these indices must already point at a valid entry.
      Tournament tour = GameControl.control.tournament;
      TournamentRound round = tour.rounds[tour.currentRound];
      TournamentGroup group = round.groups[round.currentGroup];
      TournamentMatch match = group.matches[group.currentMatch];

      // The user's team is matched against team1; if it is team1 the user serves first, otherwise
      // the user takes team2 and the opponent serves.
      if (tour.userTeamId == match.team1.id)
      {
        info.userTeamId = match.team1.id;
        info.opponentTeamId = match.team2.id;
        info.whoIsServing = "user";
      }
      else
      {
        info.userTeamId = match.team2.id;
        info.opponentTeamId = match.team1.id;
        info.whoIsServing = "opponnent";
      }
      // Tournament matches start both teams at fixed rotation index 5 instead of a random one.
      info.userTeamCurrentRotation = 5;
      info.opponentTeamCurrentRotation = 5;
      if (Settings.getUserCourtSide() == "down")
      {
        info.userTeamSide = Court.Side.DOWN;
        info.opponentTeamSide = Court.Side.UP;
      }
      else
      {
        info.userTeamSide = Court.Side.UP;
        info.opponentTeamSide = Court.Side.DOWN;
      }
      info.useStats = Settings.statsUse();
      info.useLibero = Settings.liberoUse();
      info.useShotControl = Settings.shotControlUse();
      // Set length and set count come from the tournament, not from the user's settings.
      info.pointsInSet = tour.nrPoints;
      info.nrOfSets = tour.nrSets;
      info.status = Status.NOT_STARTED;
      if (info.whoIsServing == "user")
      {
        info.result = new Result(info.userTeamId, info.opponentTeamId, info.nrOfSets, info.pointsInSet, true);
      }
      else
      {
        info.result = new Result(info.opponentTeamId, info.userTeamId, info.nrOfSets, info.pointsInSet, true);
      }
    }

    return info;
  }

  /// <summary>
  /// Save match data, unless match is a tutorial or a multiplayer match.
  /// </summary>
  public void Save()
  {
    // Multiplayer and tutorial matches are never persisted; this returns before any save call.
    if (GameControl.control.isMultiplayer || GameControl.control.isTutorialGame) return;
    if (this.type == MatchInfo.MatchType.SINGLE)
    {
      GameControl.control.SaveSingleMatchInfo();
    }
    else
    {
      GameControl.control.SaveTourMatchInfo();
      // The tournament itself is saved only early in a running match: no set won by either side
      // and both scores under 2. For example, 1 to 0 in the first set saves it, 2 to 0 does not.
      if (this.status == MatchInfo.Status.IN_PROGRESS && this.result.team1Sets == 0 && this.result.team2Sets == 0 && this.result.team1Points < 2 && this.result.team2Points < 2 && GameControl.control.tournament.UserMatchStarted()) GameControl.control.SaveTournament();
    }
  }

  /// <summary>
  /// Create a multiplayer match against the given opponent team.
  /// </summary>
  /// <param name="matchId">Match identifier.</param>
  /// <param name="matchType">Match type.</param>
  /// <param name="oppTeamId">Opponent team identifier.</param>
  /// <param name="isMaster">If set to <c>true</c> isMaster.</param>
  public static MatchInfo Create(int matchId, MatchType matchType,int oppTeamId,bool isMaster)
  {
    MatchInfo info = new MatchInfo();

    info.type = matchType;
    info.matchId = matchId;

    if (matchType == MatchInfo.MatchType.SINGLE)
    {
      info.userTeamId = Settings.getUserTeamID();
      info.opponentTeamId = oppTeamId;
      // Both teams start at rotation index 1 here, and libero and shot control are switched off
      // below regardless of settings.
      info.userTeamCurrentRotation = 1;
      info.opponentTeamCurrentRotation = 1;
      if (Settings.getUserCourtSide() == "down")
      {
        info.userTeamSide = Court.Side.DOWN;
        info.opponentTeamSide = Court.Side.UP;
      }
      else
      {
        info.userTeamSide = Court.Side.UP;
        info.opponentTeamSide = Court.Side.DOWN;
      }
      info.useStats = Settings.statsUse();
      info.useLibero = false;
      info.useShotControl = false;
      info.pointsInSet = Settings.getPointsInSet();
      info.nrOfSets = Settings.getNumberOFSets();
      // The master side serves first; the same flag decides which team id leads the Result.
      info.whoIsServing = isMaster ? "user" : "opponent";
      info.status = Status.NOT_STARTED;
      if (isMaster)
      {
        info.result = new Result(info.userTeamId, info.opponentTeamId, info.nrOfSets, info.pointsInSet, true);
      }
      else
      {
        info.result = new Result(info.opponentTeamId, info.userTeamId, info.nrOfSets, info.pointsInSet, true);
      }
        
    }
    else
    {
      // The tournament path is the same as in the first Create, so oppTeamId and isMaster do not
      // affect it.
      Tournament tour = GameControl.control.tournament;
      TournamentRound round = tour.rounds[tour.currentRound];
      TournamentGroup group = round.groups[round.currentGroup];
      TournamentMatch match = group.matches[group.currentMatch];

      if (tour.userTeamId == match.team1.id)
      {
        info.userTeamId = match.team1.id;
        info.opponentTeamId = match.team2.id;
        info.whoIsServing = "user";
      }
      else
      {
        info.userTeamId = match.team2.id;
        info.opponentTeamId = match.team1.id;
        info.whoIsServing = "opponnent";
      }
      info.userTeamCurrentRotation = 5;
      info.opponentTeamCurrentRotation = 5;
      if (Settings.getUserCourtSide() == "down")
      {
        info.userTeamSide = Court.Side.DOWN;
        info.opponentTeamSide = Court.Side.UP;
      }
      else
      {
        info.userTeamSide = Court.Side.UP;
        info.opponentTeamSide = Court.Side.DOWN;
      }
      info.useStats = Settings.statsUse();
      info.useLibero = Settings.liberoUse();
      info.useShotControl = Settings.shotControlUse();
      info.pointsInSet = tour.nrPoints;
      info.nrOfSets = tour.nrSets;
      info.status = Status.NOT_STARTED;
      if (info.whoIsServing == "user")
      {
        info.result = new Result(info.userTeamId, info.opponentTeamId, info.nrOfSets, info.pointsInSet, true);
      }
      else
      {
        info.result = new Result(info.opponentTeamId, info.userTeamId, info.nrOfSets, info.pointsInSet, true);
      }
    }
    return info;
  }
}
