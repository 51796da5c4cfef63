/*
 * Holds one group's matches inside a round, plus the index of the match being played; RestoreState
 * rebuilds the match array from saved key/value strings.
 */
using System.Collections.Generic;

[System.Serializable]
public class TournamentGroup
{
    /// <summary>
    /// The &lt;i&gt; is replaced by the group index, so with a round prefix P, group 1 reads its
    /// keys under P + "g1.".
    /// </summary>
    public static readonly string KEY_GROUP_PREFIX = "g<i>.";
    private static readonly string KEY_GROUP_NR = "nr";
    private static readonly string KEY_ROUND_CURRENT_MATCH = "current_match";
    private static readonly string KEY_ROUND_NR_MATCHES = "nr_matches";

    public int groupId;
    public TournamentMatch[] matches;
    public int currentMatch;
    public string name;
    public string tournamentGroupPrint;

    public TournamentGroup()
    {

    }

    public void print()
    {
        tournamentGroupPrint = string.Empty;
        int i = 1;
        foreach (TournamentMatch m in matches)
        {
            tournamentGroupPrint += string.Format("match {0}: {1}", i, m.toString()) + "|";
            i++;
        }
    }
    public void RestoreState(Dictionary<string, string> savedState, string groupPrefix,
        Dictionary<int, TournamentTeam> hmTeams, int nrSets, int nrPoints)
    {
        // current_match and nr_matches must both exist under the prefix, or the Dictionary indexer
        // throws. Match i is read under groupPrefix + "m" + i + ".".
        this.currentMatch = int.Parse(savedState[groupPrefix + KEY_ROUND_CURRENT_MATCH]);
        int nrMatches = int.Parse(savedState[groupPrefix + KEY_ROUND_NR_MATCHES]);
        this.matches = new TournamentMatch[nrMatches];
        for (int i = 0; i < nrMatches; i++)
        {
            string matchPrefix = groupPrefix + TournamentMatch.KEY_MATCH_PREFIX.Replace("<i>", i + "");
            TournamentMatch m = new TournamentMatch();
            m.RestoreState(savedState, matchPrefix, hmTeams, nrSets, nrPoints);

            this.matches[i] = m;
        }
    }
}
