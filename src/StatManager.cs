/*
 * Turns rally outcomes and match events into stat rows written through DbHelper for a given match
 * id. Awake fetches the DbHelper instance and reads Settings.statsUse into isEnabled; Enable can
 * switch it on later, and while it is off most methods return early. HandleEndOfPoint reads the
 * ball's last toucher and that player's action state, decides which events the point produced and
 * hands each to AddStatEvent. AddStatEvent tags the row with whether the player's team is
 * userTeamId.
 */
using UnityEngine;

public class StatManager : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake; every database call below assumes Awake has already run.
    /// </summary>
    DbHelper db;
    /// <summary>
    /// Compared with each team id to mark rows 1 for the user's team and 0 otherwise.
    /// </summary>
    public int userTeamId;

    public bool isEnabled = false;
    public Ball ball;

    public void Awake() {
        db = DbHelper.getInstance();
        isEnabled = Settings.statsUse();
    }

    public void Enable() {
        isEnabled = true;
    }

    /// <summary>
    /// With stats on, the id is one above the largest stored, e.g. a top id of 41 gives 42. With
    /// stats off nothing is stored, so a value from RandomGenerator.GetRangeNoSeed(0, 100000) is
    /// used instead.
    /// </summary>
    public int getNewMatchId() {
        if (!isEnabled) {
            return (int) (RandomGenerator.GetRangeNoSeed(0, 100000));
        }
        return db.GetTopMatchId() + 1;
    }

    public void HandleEndOfPoint(int matchId, Team winner) {
        if (!isEnabled) {
            return;
        }

        // Only the last touch decides the stats; a point with no recorded toucher adds nothing.
        Player player = ball.lastTouchedBy;
        PlayerStateID playerState = ball.lastTouchedByState;

        if (player == null) {
            return;
        }
        
        // Attack touches give the attacker a kill if their team won the point, and an attack error
        // otherwise.
        if (playerState == PlayerStateID.SPIKE || playerState == PlayerStateID.QUICKSET
        || playerState == PlayerStateID.SETTERDUMP) {
            if (winner == player.team) {
                AddStatEvent(matchId, StatEvent.KILL, player, 1);
            } else {
                AddStatEvent(matchId, StatEvent.ATTACK_ERROR, player, 1);
            }
        } else if (playerState == PlayerStateID.GROUNDSERVE || playerState == PlayerStateID.SPIKESERVE) {
            if (winner == player.team) {
                AddStatEvent(matchId, StatEvent.SERVE_ACE, player, 1);

                if (winner.opponent.receiver != null) {
                    AddStatEvent(matchId, StatEvent.RECEPTION_ATTEMPT,
                        winner.opponent.receiver, 1);
                    AddStatEvent(matchId, StatEvent.RECEPTION_ERROR,
                        winner.opponent.receiver, 1);
                }

            } else {
                AddStatEvent(matchId, StatEvent.SERVE_ERROR, player, 1);
            }
        } else if (playerState == PlayerStateID.BLOCK) {
            if (winner == player.team) {
                AddStatEvent(matchId, StatEvent.BLOCK, player, 1);
                AddStatEvent(matchId, StatEvent.ATTACK_ERROR, player.team.opponent.lastTouchedBy, 1);
            } else {
                AddStatEvent(matchId, StatEvent.KILL, player.team.opponent.lastTouchedBy, 1);
            }
        } else if (playerState == PlayerStateID.BUMP) {
            if (winner == player.team.opponent && player.team.state == Team.State.ATTACK_FIRST_BALL) {
                if (winner.lastTouchedByState == PlayerStateID.SPIKESERVE ||
                winner.lastTouchedByState == PlayerStateID.GROUNDSERVE) {
                    AddStatEvent(matchId, StatEvent.RECEPTION_ERROR, player, 1);
                    AddStatEvent(matchId, StatEvent.SERVE_ACE, winner.lastTouchedBy, 1);
                }
            }
        } else if (playerState == PlayerStateID.SETSHOT) {
            if (winner == player.team.opponent && player.team.state == Team.State.ATTACK_SECOND_BALL) {
                AddStatEvent(matchId, StatEvent.SET_ERROR, player, 1);
            }
        } 
    }

    /// <summary>
    /// Passes the value on as given, with the row flagged 1 when the player's team id equals
    /// userTeamId and 0 otherwise.
    /// </summary>
    public void AddStatEvent(int matchId, StatEvent statEvent, Player player, float value) {
        if (!isEnabled) {
            return;
        }
        int isUserTeam = (player.team.id == userTeamId) ? 1 : 0;
        db.InsertOrIncrementStat(statEvent, player.GetId(), player.team.id, matchId, isUserTeam, value);
    }

    /// <summary>
    /// Team-level events use player id 0 and a value of 1.
    /// </summary>
    public void HandleGeneralStatEvent(int matchId, StatEvent statEvent, Team team) {
        if (!isEnabled) {
            return;
        }
        int isUserTeam = (team.id == userTeamId) ? 1 : 0;
        db.InsertOrIncrementStat(statEvent, 0, team.id, matchId, isUserTeam, 1);
    }

	/// <summary>
	/// Unlike the other handlers, the three match handlers below do not check isEnabled, so they
	/// write even when stats are off.
	/// </summary>
	public void HandleMatchStart(int matchId, Team team) {
		int isUserTeam = (team.id == userTeamId) ? 1 : 0;
		db.InsertOrIncrementStat(StatEvent.MATCH_START, 0, team.id, matchId, isUserTeam, 1);
	}

	public void HandleMatchWin(int matchId, Team team) {
		int isUserTeam = (team.id == userTeamId) ? 1 : 0;
		db.InsertOrIncrementStat(StatEvent.MATCH_WIN, 0, team.id, matchId, isUserTeam, 1);
	}

	public void HandleMatchLost(int matchId, Team team) {
		int isUserTeam = (team.id == userTeamId) ? 1 : 0;
		db.InsertOrIncrementStat(StatEvent.MATCH_LOST, 0, team.id, matchId, isUserTeam, 1);
	}

    public void InsertMatchInfo(int matchId, int team1Id, int team2Id,
    int matchTypeId, int nrPoints, int nrSets) {
        if (!isEnabled) {
            return;
        }
        db.InsertMatchInfo(matchId, team1Id, team2Id, matchTypeId, nrPoints, nrSets);
    }

    public void UpdateMatchInfo(int matchId, Result result) {
        if (!isEnabled) {
            return;
        }
        db.UpdateMatchInfo(matchId, result);
    }

    /// <summary>
    /// Returns false when stats are off, so callers cannot tell a disabled manager from a missing
    /// match.
    /// </summary>
    public bool MatchExistsInDB(int matchId) {
        if (!isEnabled) {
            return false;
        }
        return db.MatchExist(matchId);
    }
}
