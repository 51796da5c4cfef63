using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The result is tracked in a tree. When a new point is scored, the modification is made to the active node
/// and a new active node is appended. Each node has a Clone() method that can be used to create a copy.
/// </summary>
[Serializable]
public class Result {
  public static string KEY_RESULT_PREFIX = "r.";
  public static string KEY_RESULT_TEAM1 = "team1";
  public static string KEY_RESULT_TEAM2 = "team2";
  public static string KEY_RESULT_WINNER = "winner";
  public static string KEY_RESULT_LOSER = "loser";
  public static string KEY_RESULT_NR_SETS = "nr_sets";
  public static string KEY_RESULT_NR_POINTS = "nr_points";
  public static string KEY_RESULT_TOTAL_POINTS = "total_points";

  public static readonly string KEY_RESULT_SET = "s<i>.";
  public static readonly string KEY_RESULT_ACTUAL_SET_NR = "actual_set_nr";
  public static readonly string KEY_RESULT_TEAM1_SETS = "team1_sets";
  public static readonly string KEY_RESULT_TEAM2_SETS = "team2_sets";
  public static readonly string KEY_RESULT_TEAM1_POINTS = "team1_points";
  public static readonly string KEY_RESULT_TEAM2_POINTS = "team2_points";
  public static readonly string KEY_RESULT_END_OF_SET = "end_of_set";
  public static readonly string KEY_RESULT_SET_POINT = "set_point";
  public static readonly string KEY_RESULT_MATCH_POINT = "match_point";

  public static readonly string KEY_SET_TEAM1_POINTS = "set_team1_points";
  public static readonly string KEY_SET_TEAM2_POINTS = "set_team2_points";
  public static readonly string KEY_SET_TEAM1_CHALLENGES_LEFT = "set_team1_challenges_left";
  public static readonly string KEY_SET_TEAM2_CHALLENGES_LEFT = "set_team2_challenges_left";

  [Serializable]
  public class Set {
    public int team1Points = 0;
    public int team2Points = 0;
    public int team1ChallengesLeft;
    public int team2ChallengesLeft;

    public Set() {
    }

    /// <summary>
    /// Each team gets two challenges per set only when challenges are enabled. Otherwise both stay
    /// 0 and HasChallengesLeft is false.
    /// </summary>
    public Set(bool checkForChallenge) {
      if (checkForChallenge && Settings.challengeUse()) {
        team1ChallengesLeft = 2;
        team2ChallengesLeft = 2;
      }
    }

    public string toString() {
      return "" + team1Points + ":" + team2Points;
    }

    public Set Clone() {
      return new Set() { team1Points = team1Points, team2Points = team2Points,
        team1ChallengesLeft = team1ChallengesLeft, team2ChallengesLeft = team2ChallengesLeft };
    }

    public void RestoreState(Dictionary<string, string> savedState, string setKeyPrefix) {
      team1Points = int.Parse(savedState[setKeyPrefix + KEY_SET_TEAM1_POINTS]);
      team2Points = int.Parse(savedState[setKeyPrefix + KEY_SET_TEAM2_POINTS]);
      // Saves without challenge keys leave both counts at 0.
      if (savedState.ContainsKey(setKeyPrefix + KEY_SET_TEAM1_CHALLENGES_LEFT)) {
        team1ChallengesLeft = int.Parse(savedState[setKeyPrefix + KEY_SET_TEAM1_CHALLENGES_LEFT]);
        team2ChallengesLeft = int.Parse(savedState[setKeyPrefix + KEY_SET_TEAM2_CHALLENGES_LEFT]);
      }
    }
  }

  public int team1Id, team2Id;
  public int winnerId, loserId;
  public int nrSets;
  public int nrPoints;
  public ArrayList sets;

  public Set currentSet;
  public int team1Sets = 0;
  public int team2Sets = 0;
  public int team1Points = 0;
  public int team2Points = 0;

  private bool endOfSet = false;
  private bool setPoint = false;
  private bool matchPoint = false;

  private Result previousResult = null;

  public int totalPoints = 0;

  public Result(int team1Id, int team2Id, int nrSets, int nrPoints, bool newset) {
    this.team1Id = team1Id;
    this.team2Id = team2Id;
    this.nrSets = nrSets;
    this.nrPoints = nrPoints;
    sets = new ArrayList();
    if (newset) {
      newSet();
    }
  }

  public Result Clone() {
    // Passing false avoids an extra empty set before the copied sets are added.
    Result clone = new Result(this.team1Id, this.team2Id, this.nrSets, this.nrPoints, false);
    clone.winnerId = this.winnerId;
    clone.loserId = this.loserId;
    clone.team1Sets = this.team1Sets;
    clone.team2Sets = this.team2Sets;
    clone.team1Points = this.team1Points;
    clone.team2Points = this.team2Points;
    clone.endOfSet = this.endOfSet;
    clone.setPoint = this.setPoint;
    clone.matchPoint = this.matchPoint;
    clone.totalPoints = this.totalPoints;
    clone.sets = new ArrayList();
    foreach (Set set in this.sets) {
      Set setClone = set.Clone();
      clone.sets.Add(setClone);
      // Reference comparison keeps the clone's currentSet pointing into the clone's own list, not
      // the original's.
      if (set == this.currentSet) {
        clone.currentSet = setClone;
      }
    }
    return clone;
  }

  public void RestoreState(Dictionary<string, string> savedState, string resultKeyPrefix) {
    winnerId = int.Parse(savedState[resultKeyPrefix + KEY_RESULT_WINNER]);
    loserId = int.Parse(savedState[resultKeyPrefix + KEY_RESULT_LOSER]);
    team1Points = int.Parse(savedState[resultKeyPrefix + KEY_RESULT_TEAM1_POINTS]);
    team2Points = int.Parse(savedState[resultKeyPrefix + KEY_RESULT_TEAM2_POINTS]);
    team1Sets = int.Parse(savedState[resultKeyPrefix + KEY_RESULT_TEAM1_SETS]);
    team2Sets = int.Parse(savedState[resultKeyPrefix + KEY_RESULT_TEAM2_SETS]);
    endOfSet = bool.Parse(savedState[resultKeyPrefix + KEY_RESULT_END_OF_SET]);
    int actualSetNr = int.Parse(savedState[resultKeyPrefix + KEY_RESULT_ACTUAL_SET_NR]);
    if (savedState.ContainsKey(resultKeyPrefix + KEY_RESULT_TOTAL_POINTS)) {
      totalPoints = int.Parse(savedState[resultKeyPrefix + KEY_RESULT_TOTAL_POINTS]);
    } else { // Legacy
      totalPoints = 0;
    }
    // Sets are read from keys like prefix + "s1." + "set_team1_points". Team ids, nrSets,
    // nrPoints, setPoint and matchPoint are not read; the flags stay false until the next update.
    for (int setNr = 0; setNr < actualSetNr; setNr++) {
      string setKeyPrefix = resultKeyPrefix + KEY_RESULT_SET.Replace("<i>", setNr.ToString());
      Set set = new Set();
      set.RestoreState(savedState, setKeyPrefix);
      sets.Add(set);
      // After the loop currentSet is the last restored set, so update continues that set rather
      // than opening a new one.
      currentSet = set;  // So we can call update after having called RestoreState.
    }
  }

  public float GetMatchProgress() {
    float maxProgressFactor = 1f;
    if (nrSets > 1) {
      int nrSetsCompleted = team1Sets > team2Sets ? team1Sets : team2Sets;
      float maxAtPenultimateSet = 0.75f;
      float progressPerFullSetPlayed = (1f - maxAtPenultimateSet) / (nrSets - 1);
      // For nrSets 3, each set won by the leader adds 0.125. The cap is 0.75 with 0 sets, 0.875
      // with 1 and 1.0 with 2.
      maxProgressFactor = 1 - (nrSets - 1 - nrSetsCompleted) * progressPerFullSetPlayed;
      if (maxProgressFactor > 1)
        maxProgressFactor = 1;
    }
    int nrPointsAtMostInSet = currentSet.team1Points >= currentSet.team2Points ? currentSet.team1Points : currentSet.team2Points;
    if (nrPointsAtMostInSet >= nrPoints - 1)
      return 1f * maxProgressFactor;
    else
      /* nrPoints - 1 as a set with nrPoints points cannot be the last one,
       * we need always be at least two points away from winning a set
       */
      return (float)nrPointsAtMostInSet / (float)(nrPoints - 1) * maxProgressFactor;
  }

  /// <summary>
  /// New set events need to be part of this result list instead of the Game object because the Game
  /// will undo any events started until resume button is hit.
  /// </summary>
  public void newSet() {
    currentSet = new Set(true);
    sets.Add(currentSet);
  }

  public Result GetPreviousResult() {
    return previousResult;
  }

  public void update(int pointWinnerId) {
    // The snapshot is taken before any change, so GetPreviousResult returns the score as it was
    // before this point. Clone does not copy previousResult, so only one step back is kept.
    previousResult = Clone();
    totalPoints++;
    setPoint = false;
    matchPoint = false;
    // A Result built with newset false gets its first set on the first point.
    if (currentSet == null) {
      newSet();
    }

    if (pointWinnerId == team1Id) {
      currentSet.team1Points += 1;
      team1Points += 1;
    } else {
      currentSet.team2Points += 1;
      team2Points += 1;
    }

    int correctedNrPoints = nrPoints;
    // nrSets counts sets needed to win. With 25-point sets and both teams one set short, the
    // deciding set is played to 15. For example, with nrSets 3 at 2:2 the fifth set ends at 15.
    if ((nrPoints == 25) && (nrSets > 2) && (team1Sets == nrSets - 1) && (team2Sets == nrSets - 1)) {
      correctedNrPoints = 15;
    }

    // A set ends only with a two-point lead. 25:24 plays on and 26:24 ends it.
    if ((currentSet.team1Points >= correctedNrPoints || currentSet.team2Points >= correctedNrPoints)
      && Math.Abs(currentSet.team1Points - currentSet.team2Points) >= 2) { //we need to check that there is a difference of 2 between the two teams for a set to end
      endOfSet = true;
      if (pointWinnerId == team1Id) {
        team1Sets += 1;
      } else {
        team2Sets += 1;
      }
      // IsEndOfMatch also writes winnerId and loserId. When the match is over no new set is
      // opened, so currentSet stays on the finished set.
      if (!IsEndOfMatch()) {
        newSet();
      }

      setPoint = false;
      matchPoint = false;
    } else {
      endOfSet = false;

      // The leader is one point from the target and ahead, as at 24:23 to 25. It counts as a match
      // point when that team already has nrSets - 1 sets.
      if (currentSet.team1Points >= correctedNrPoints - 1 && currentSet.team1Points - currentSet.team2Points >= 1) {
        if (team1Sets == nrSets - 1) {
          matchPoint = true;
        } else {
          setPoint = true;
        }
      } else if (currentSet.team2Points >= correctedNrPoints - 1 && currentSet.team2Points - currentSet.team1Points >= 1) {
        if (team2Sets == nrSets - 1) {
          matchPoint = true;
        } else {
          setPoint = true;
        }
      }
    }
  }

  public bool IsEndOfSet() {
    return endOfSet;
  }

  public bool IsSetPoint() {
    return setPoint;
  }

  public bool IsMatchPoint() {
    return matchPoint;
  }

  public bool IsEndOfMatch() {
    if (team1Sets == nrSets) {
      winnerId = team1Id;
      loserId = team2Id;
      return true;
    }
    if (team2Sets == nrSets) {
      winnerId = team2Id;
      loserId = team1Id;
      return true;
    }
    return false;
  }

  public void UpdateNumberOfChallengesInCurrentSet(int teamId) {
    if (teamId == team1Id) {
      // The count is not floored at zero here.
      currentSet.team1ChallengesLeft--;
    } else { // definte that team2 is included for use by the clients
      currentSet.team2ChallengesLeft--;
    }
  }

  public void UpdateNumberOfChallenges(Set set, int teamId) {
    if (teamId == team1Id) {
      set.team1ChallengesLeft--;
    } else { // definte that team2 is included for use by the clients
      set.team2ChallengesLeft--;
    }
  }

  /// <summary>
  /// Checks if there are enough challenges left. Assumes we always have two teams involved.
  /// </summary>
  public bool HasChallengesLeft(int teamId) {
    if (teamId == team1Id) {
      if (currentSet.team1ChallengesLeft > 0) {
        return true;
      }
      return false;
    } else { // definte that team2 is included for use by the clients
      if (currentSet.team2ChallengesLeft > 0) {
        return true;
      }
      return false;
    }
  }

  public int GetChallengesLeft(int teamId) {
    if (teamId == team1Id) {
      return currentSet.team1ChallengesLeft;
    } else { // definte that team2 is included for use by the clients
      return currentSet.team2ChallengesLeft;
    }
  }

  public string toString() {
    // A one-set match shows only the point totals.
    if (nrSets == 1) {
      return "" + team1Points + ":" + team2Points;
    }
    string msg = "" + team1Sets + ":" + team2Sets;
    if (sets != null && sets.Count > 0) {
      msg += " (";
      foreach (Set set in sets) {
        msg += set.toString() + ",";
      }
      // Safe to cut one character because at least one set was appended.
      msg = msg.Substring(0, msg.Length - 1); // remove last ","
      msg += ")";
    }
    return msg;
  }

  public string toShortString() {
    return "" + team1Sets + ":" + team2Sets;
  }

  /// <summary>
  /// Returns Result object from a randomization of scores between the two teams.
  /// </summary>
  public static Result randomizeMatch(int team1Id, int team2Id, float team1Strength, float team2Strength,
    int nrSets, int nrPoints) {

    Result randomizedMatch = new Result(team1Id, team2Id, nrSets, nrPoints, false);

    while (!randomizedMatch.IsEndOfMatch()) {
      Set set = randomizeSet(team1Strength, team2Strength, randomizedMatch);

      randomizedMatch.sets.Add(set); // we do this instead of using the method newSet() because we do not want the ui to update on new set;
      randomizedMatch.team1Points += set.team1Points;
      randomizedMatch.team2Points += set.team2Points;
      // A simulated set always has a two-point gap, so the higher score marks the set winner.
      if (set.team1Points > set.team2Points) {
        randomizedMatch.team1Sets += 1;
      } else {
        randomizedMatch.team2Sets += 1;
      }
      randomizedMatch.toString();
    }

    return randomizedMatch;
  }

  private static Set randomizeSet(float team1Strength, float team2Strength, Result result) {

    int winningTeam = 0;
    double relativeAdvantage = 0.15; // advantage of the slightly stronger team
    // The set winner is drawn in proportion to strength. With strengths 3 and 1, team 1 wins about
    // three sets in four.
    double randomResult = RandomGenerator.GetRangeNoSeed(0f, team1Strength + team2Strength); // random number 0 to team1Strength + team2Strength

    if (randomResult <= team1Strength) {
      winningTeam = 1;
    } else {
      winningTeam = 2;
    }

    double defaultPoints = 0;
    double defaultDeviation = 0;

    int correctedNrPoints = result.nrPoints; // correction needed for the deciding set
    if ((result.nrPoints == 25) && (result.nrSets > 2) && (result.team1Sets == result.nrSets - 1) && (result.team2Sets == result.nrSets - 1)) {
      correctedNrPoints = 15;
    }

    // Mean and spread of the loser's score are picked by set length: up to 10, up to 15, or
    // longer.
    if (correctedNrPoints <= 10) {
      defaultPoints = 8;
      defaultDeviation = 1.4;
    } else if (correctedNrPoints <= 15) {
      defaultPoints = 12.8;
      defaultDeviation = 1.5;
    } else {
      defaultPoints = 22;
      defaultDeviation = 1.8;
    }


    /*
     * Adjusting the choosen default points with a calculated value introduces a slight advantage for
     * the stronger team in general. To make the outcome more equal, we add a small factor, based on whether
     * the team is the stronger or not.
     */

    double extraPointsForWeakerTeam = 0;
    if (winningTeam == 1) {
      extraPointsForWeakerTeam = team2Strength - team1Strength;
    } else {
      extraPointsForWeakerTeam = team1Strength - team2Strength;
    }

    // This shifts the loser's mean by 0.15 times (loser strength - winner strength). With
    // strengths 3 and 1 and team 1 winning, the loser's mean of 22 becomes 21.7.
    defaultPoints += relativeAdvantage * extraPointsForWeakerTeam;

    int loserScore = (int)Math.Round(RandomGaussian.getGaussian(defaultPoints, defaultDeviation));
    // loserScore is the loser's score. The winner takes the target, or two more than the loser if the
    // loser gets close. At target 25, loser 23 gives 25:23 and loser 24 gives 26:24.
    int winnerScore = (loserScore + 2 <= correctedNrPoints) ? correctedNrPoints : loserScore + 2;

    Set set = new Set();

    if (winningTeam == 1) {
      set.team1Points = winnerScore;
      set.team2Points = loserScore;
    } else {
      set.team2Points = winnerScore;
      set.team1Points = loserScore;
    }

    return set;
  }
}
