/*
 * Holds one round of a tournament: its number, type, status and one TournamentGroup per group,
 * with currentGroup marking the group in play. print() builds the on-screen text from the groups,
 * and RestoreState rebuilds the round and its groups from saved key/value strings.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TournamentRound {
	
	// For restoring state
	public static readonly string KEY_ROUND_PREFIX = "tr.r<i>.";
	private static readonly string KEY_ROUND_NR = "nr";
	private static readonly string KEY_ROUND_STATUS = "status";
    private static readonly string KEY_ROUND_NR_GROUPS = "nr_groups";
    private static readonly string KEY_ROUND_TYPE = "type";

    // used to print the tournament on the screen
    public string roundPrint;

    /// <summary>
    /// Group-phase rounds are the only ones counted in the standings; the other three types are the
    /// knockout rounds that Tournament keeps at the end of its rounds array.
    /// </summary>
    public const int ROUND_TYPE_GROUP_PHASE = 0;
    public const int ROUND_TYPE_SEMIFINAL = 1;
    public const int ROUND_TYPE_THIRD_PLACE = 2;
    public const int ROUND_TYPE_FINAL = 3;


    public const int ROUND_STATUS_NOT_PLAYED = 1;
	public const int ROUND_STATUS_IN_PROGRESS= 2;
	public const int ROUND_STATUS_FINISHED = 3;

	public int number;
	public int status;
    public int currentGroup;
    public int type;

	public TournamentGroup[] groups;

	public TournamentRound()
	{
		this.status = ROUND_STATUS_NOT_PLAYED;
        // Every new round is group phase until Tournament.create() sets a knockout type.
        this.type = ROUND_TYPE_GROUP_PHASE;
        currentGroup = 0;
    }

	
	public string toString()
	{
		return "Round " + this.number;
	}

    public void print()
    {
        // Gives "Round N|" followed by each group's match lines, each ending in '|'.
        this.roundPrint = this.toString() + "|";
        int i = 1;
        foreach (TournamentGroup g in this.groups)
        {
            g.print();
            this.roundPrint += g.tournamentGroupPrint;
            i++;
        }
    }

	public void RestoreState(Dictionary<string, string> savedState, string roundKeyPrefix,
            Dictionary<int, TournamentTeam> hmTeams, int nrSets, int nrPoints)
	{
		this.number = int.Parse (savedState[roundKeyPrefix+KEY_ROUND_NR]);
        this.status = int.Parse(savedState[roundKeyPrefix + KEY_ROUND_STATUS]);
        // type and nr_groups are optional keys: a missing type means group phase, and without
        // nr_groups the single group's keys sit directly under the round prefix. Example: prefix P
        // with nr_groups 2 reads its groups under P + "g0." and P + "g1.".
        if (savedState.ContainsKey(roundKeyPrefix + KEY_ROUND_TYPE))
        {
            this.type = int.Parse(savedState[roundKeyPrefix + KEY_ROUND_TYPE]);
        } else
        {
            this.type = TournamentRound.ROUND_TYPE_GROUP_PHASE;
        }
        int nrGroups = 1;
        if (savedState.ContainsKey(roundKeyPrefix + KEY_ROUND_NR_GROUPS))
        {
            nrGroups = int.Parse(savedState[roundKeyPrefix + KEY_ROUND_NR_GROUPS]);
            this.groups = new TournamentGroup[nrGroups];
            for (int i = 0; i < nrGroups; i++)
            {
                string groupPrefix = roundKeyPrefix + TournamentGroup.KEY_GROUP_PREFIX.Replace("<i>", i + "");
                TournamentGroup g = new TournamentGroup();
                g.RestoreState(savedState, groupPrefix, hmTeams, nrSets, nrPoints);

                this.groups[i] = g;
            }
        } else
        {
            // old format without groups
            nrGroups = 1;
            this.groups = new TournamentGroup[nrGroups];

            string groupPrefix = roundKeyPrefix;

            TournamentGroup g = new TournamentGroup();
            g.RestoreState(savedState, groupPrefix, hmTeams, nrSets, nrPoints);

            this.groups[0] = g;
        }
    }
}
