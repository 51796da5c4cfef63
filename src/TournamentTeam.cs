/*
 * Holds one tournament team's id, strength, name and running tallies of matches, sets and points,
 * and can reload them from a string dictionary. Ten shared static instances with ids above 1000
 * stand in for fixed slots, and restoreTeamForId maps a stored id back to one of them or to a real
 * team in a caller's dictionary. clean zeroes the tallies but keeps id, strength and name.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class TournamentTeam
{
    /// <summary>
    /// Built through the private constructor, so only id is set and every tally starts at zero.
    /// </summary>
    public static readonly TournamentTeam A1 = new TournamentTeam(1001);
    public static readonly TournamentTeam A2 = new TournamentTeam(1002);
    public static readonly TournamentTeam A3 = new TournamentTeam(1003);
    public static readonly TournamentTeam A4 = new TournamentTeam(1004);
    public static readonly TournamentTeam B1 = new TournamentTeam(2001);
    public static readonly TournamentTeam B2 = new TournamentTeam(2002);
    public static readonly TournamentTeam SF1W = new TournamentTeam(3001);
    public static readonly TournamentTeam SF2W = new TournamentTeam(3002);
    public static readonly TournamentTeam SF1L = new TournamentTeam(4001);
    public static readonly TournamentTeam SF2L = new TournamentTeam(4002);

    /// <summary>
    /// restoreState does not read this field; callers pass the whole prefix themselves.
    /// </summary>
    public static readonly string KEY_TEAM_PREFIX = "tour.t<i>.";
    private static readonly string KEY_TEAM_ID = "id";
    private static readonly string KEY_TEAM_STRENGTH = "strength";
    private static readonly string KEY_TEAM_SCORE = "score";
    private static readonly string KEY_TEAM_WON = "won";
    private static readonly string KEY_TEAM_LOST = "lost";
    private static readonly string KEY_TEAM_SETS_WON = "sets_won";
    private static readonly string KEY_TEAM_SETS_LOST = "sets_lost";
    private static readonly string KEY_TEAM_POINTS_WON = "points_won";
    private static readonly string KEY_TEAM_POINTS_LOST = "points_lost";

    /// <summary>
    /// Leaves every field at its default: id 0 and name null.
    /// </summary>
    public TournamentTeam()
    {

    }

    private TournamentTeam(int id)
    {
        this.id = id;
    }

    public int id, score;
    public float strength;
    public int won, lost, setWon, setLost, pointWon, pointLost;
    public String name;

    public void clean()
    {
        score = 0;
        won = 0;
        lost = 0;
        setWon = 0;
        setLost = 0;
        pointWon = 0;
        pointLost = 0;
    }

    /// <summary>
    /// Each key is the given prefix joined to a suffix, so prefix "p." reads "p.id", "p.sets_won"
    /// and so on. A missing key throws KeyNotFoundException and an unparsable value throws
    /// FormatException. name is not restored.
    /// </summary>
    public void restoreState(Dictionary<String, String> savedState, String teamKeyPrefix)
    {
        id = int.Parse(savedState[teamKeyPrefix + KEY_TEAM_ID]);
        strength = float.Parse(savedState[teamKeyPrefix + KEY_TEAM_STRENGTH]);
        score = int.Parse(savedState[teamKeyPrefix + KEY_TEAM_SCORE]);
        won = int.Parse(savedState[teamKeyPrefix + KEY_TEAM_WON]);
        lost = int.Parse(savedState[teamKeyPrefix + KEY_TEAM_LOST]);
        setWon = int.Parse(savedState[teamKeyPrefix + KEY_TEAM_SETS_WON]);
        setLost = int.Parse(savedState[teamKeyPrefix + KEY_TEAM_SETS_LOST]);
        pointWon = int.Parse(savedState[teamKeyPrefix + KEY_TEAM_POINTS_WON]);
        pointLost = int.Parse(savedState[teamKeyPrefix + KEY_TEAM_POINTS_LOST]);
    }

    /// <summary>
    /// Lower-case name, so this does not override object.ToString; it returns only the id, never
    /// the name.
    /// </summary>
    public String toString()
    {
        return id.ToString();
    }

    public static TournamentTeam restoreTeamForId(int id, Dictionary<int, TournamentTeam> hmTeams)
    {
        // Ids above 1000 resolve only against the static instances, so 3002 gives SF2W, while an
        // unmatched id such as 1005 returns null without consulting hmTeams.
        if (id > 1000)
        {
            if (id == TournamentTeam.A1.id)
            {
                return TournamentTeam.A1;
            }
            if (id == TournamentTeam.A2.id)
            {
                return TournamentTeam.A2;
            }
            if (id == TournamentTeam.A3.id)
            {
                return TournamentTeam.A3;
            }
            if (id == TournamentTeam.A4.id)
            {
                return TournamentTeam.A4;
            }
            if (id == TournamentTeam.B1.id)
            {
                return TournamentTeam.B1;
            }
            if (id == TournamentTeam.B2.id)
            {
                return TournamentTeam.B2;
            }
            if (id == TournamentTeam.SF1W.id)
            {
                return TournamentTeam.SF1W;
            }
            if (id == TournamentTeam.SF2W.id)
            {
                return TournamentTeam.SF2W;
            }
            if (id == TournamentTeam.SF1L.id)
            {
                return TournamentTeam.SF1L;
            }
            if (id == TournamentTeam.SF2L.id)
            {
                return TournamentTeam.SF2L;
            }
            return null;
        }
        // Ids of 1000 or less use the dictionary indexer, which throws KeyNotFoundException when
        // the id is absent.
        return hmTeams[id];
    }

    public string pointsDiff()
    {
        // With 21 won and 15 lost this gives "+6"; a zero difference gives "0" without a sign, and
        // -4 already carries its minus as "-4".
        int diff = pointWon - pointLost;
        if (diff > 0)
        {
            return ("+" + diff);
        }
        else
        {
            return (diff + "");
        }
    }
}
