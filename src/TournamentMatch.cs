/*
 * One pairing of two teams with its state and, once played, its Result; RestoreState rebuilds it
 * from saved key/value strings.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TournamentMatch
{
    public static readonly string KEY_MATCH_PREFIX = "m<i>.";

    
	private static readonly string KEY_MATCH_STATE = "state";
	private static readonly string KEY_MATCH_TEAM1_ID = "team1Id";
	private static readonly string KEY_MATCH_TEAM2_ID = "team2Id";
	private static readonly string KEY_MATCH_RESULT_EXISTS = "rexists";

    public static int STATE_NOT_PLAYED = 1;
    public static int STATE_IN_PROGRESS = 2;
    public static int STATE_FINISHED = 3;
    public int state;

    public TournamentTeam team1;
    public TournamentTeam team2;

    public Result result;

	public TournamentMatch()
	{
		this.state = STATE_NOT_PLAYED;
	}

    public void RestoreState(Dictionary<string, string> savedState, string matchKeyPrefix,
            Dictionary<int, TournamentTeam> hmTeams, int nrSets, int nrPoints)
    {
        // A match saved while in progress comes back as not played, so the user can start it again
        // and no result is read for it.
        this.state = int.Parse(savedState[matchKeyPrefix + KEY_MATCH_STATE]);
        if (this.state == STATE_IN_PROGRESS)
        {
            this.state = STATE_NOT_PLAYED;
        }
        int team1Id = int.Parse(savedState[matchKeyPrefix + KEY_MATCH_TEAM1_ID]);
        this.team1 = TournamentTeam.restoreTeamForId(team1Id, hmTeams);
        int team2Id = int.Parse(savedState[matchKeyPrefix + KEY_MATCH_TEAM2_ID]);
        this.team2 = TournamentTeam.restoreTeamForId(team2Id, hmTeams);
        // A result is restored only when the match is not in the not-played state and the rexists
        // key is present and parses as true; bool.Parse throws on any text other than true or
        // false.
        bool resultExists = state != STATE_NOT_PLAYED &&
            savedState.ContainsKey(matchKeyPrefix + KEY_MATCH_RESULT_EXISTS)
            && bool.Parse(savedState[matchKeyPrefix + KEY_MATCH_RESULT_EXISTS]);
        if (resultExists)
        {
            string resultKeyPrefix = matchKeyPrefix + Result.KEY_RESULT_PREFIX;
            this.result = new Result(this.team1.id, this.team2.id, nrSets, nrPoints, false);
            this.result.RestoreState(savedState, resultKeyPrefix);
        }
    }
    
    /// <summary>
    /// Gives "team1-team2", followed by the result's text when one exists.
    /// </summary>
    public string toString()
    {
        if (result == null)
        {
            return team1.name + "-" + team2.name;
        }
        else
        {
            return team1.name + "-" + team2.name + " " + result.toString();
        }

    }

}
