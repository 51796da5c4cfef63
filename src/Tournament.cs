/*
 * Holds one tournament between teams: the constructor splits the given team ids into groups of
 * equal size, and create() builds round-robin rounds from FixturesGenerator's pairings, adding a
 * semifinal, third-place and final round for the playoff types. autoPlay() walks the rounds from
 * currentRound and simulates each unplayed match with Result.randomizeMatch. It stops on the first
 * match of userTeamId, leaving currentRound, the round's currentGroup and the group's currentMatch
 * pointing at it. UserMatchStarted and UserMatchFinished read that same cursor, so they assume
 * autoPlay stopped there. calculateResult() rebuilds and sorts the group tables from group-phase
 * results, and the knockout rounds and getWinnerId read those sorted lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Tournament
{
    /// <summary>
    /// Format codes stored in type: the two league types play only the group rounds, the four
    /// playoff types add semifinals, a third-place match and a final, and the TWO_GROUPS types
    /// split teams into groups A and B (see getNumberOfGroups).
    /// </summary>
    public static readonly int TYPE_LEAGUE_SINGLE_LEG = 1;
    public static readonly int TYPE_LEAGUE_DOUBLE_LEG = 2;
    public static readonly int TYPE_PLAYOFFS_SINGLE_LEG_SINGLE_GROUP = 3;
    public static readonly int TYPE_PLAYOFFS_DOUBLE_LEG_SINGLE_GROUP = 4;
    public static readonly int TYPE_PLAYOFFS_SINGLE_LEG_TWO_GROUPS = 5;
    public static readonly int TYPE_PLAYOFFS_DOUBLE_LEG_TWO_GROUPS = 6;

    /// <summary>
    /// One of the TYPE_ constants; it decides double legs in create(), the knockout pairing in
    /// replaceSemifinalTeams and how getWinnerId picks the winner.
    /// </summary>
    public int type;
    public int nrSets;
    public int nrPoints;
    public int nrGroups;
    public int teamsPerGroup;
    /// <summary>
    /// True for every type other than the two league types; when set, the last three entries of
    /// rounds are the semifinal, third-place and final rounds, in that order.
    /// </summary>
    public bool semifinals;

    public static int NONE = 0;
    public static int STATE_NEW = 1;
    public static int STATE_IN_PROGRESS = 2;
    public static int STATE_FINISHED = 3;
    /// <summary>
    /// One of the STATE_ values; autoPlay keeps looping until it is STATE_FINISHED, and getWinnerId
    /// returns 0 before that.
    /// </summary>
    public int state;

    /// <summary>
    /// Group index (0 for A, 1 for B) to that group's teams; the list starts in the order the ids
    /// were given, and calculateResult re-sorts it in place so index 0 is the group leader.
    /// </summary>
    public Dictionary<int, List<TournamentTeam>> groupTeams;

    public int userTeamId;

    /// <summary>
    /// Index into rounds where autoPlay resumes; together with the round's currentGroup and the
    /// group's currentMatch it points at the match the user is to play.
    /// </summary>
    public int currentRound;

    /// <summary>
    /// Filled by printStandings as rows separated by '#', with fields separated by '|'.
    /// </summary>
    public string standings = string.Empty;
    public string roundsPrint = string.Empty;

    public TournamentRound[] rounds;

    /// <summary>
    /// Every group team by id, used to turn the winner, loser and team ids stored in a Result back
    /// into team objects; Add throws on a duplicate id.
    /// </summary>
    public Dictionary<int, TournamentTeam> teamsByIds = new Dictionary<int, TournamentTeam>();

    /// <summary>
    /// Constructor for a new league tournament
    /// </summary>
    /// <param name="teamIds"></param>
    public Tournament(int type, int nrSets, int nrPoints, int nrGroups, int[] teamIds, float[] teamStrengths,
            int userTeamId)
    {
        this.type = type;
        this.state = STATE_NEW;
        this.nrSets = nrSets;
        this.nrPoints = nrPoints;
        this.groupTeams = new Dictionary<int, List<TournamentTeam>>();
        this.userTeamId = userTeamId;
        this.nrGroups = nrGroups;
        this.semifinals = type != TYPE_LEAGUE_DOUBLE_LEG && type != TYPE_LEAGUE_SINGLE_LEG;
        // Integer division: with 10 ids and 2 groups each group gets 5 teams; ids beyond nrGroups
        // * teamsPerGroup are not placed in any group.
        this.teamsPerGroup = teamIds.Length / nrGroups;

        // n walks teamIds and teamStrengths in step, so the first teamsPerGroup entries fill group
        // 0 and the next ones group 1; both arrays must be at least that long.
        int n = 0;
        for (int i = 0; i < this.nrGroups; i++)
        {
            List<TournamentTeam> list = new List<TournamentTeam>();
            groupTeams.Add(i, list);
            for (int j = 0; j < teamsPerGroup; j++)
            {
                TournamentTeam tt = new TournamentTeam();
                tt.id = teamIds[n];
                tt.name = Team.GetTeamsDict(false)[teamIds[n]].name;
                tt.strength = teamStrengths[n];

                list.Add(tt);
                teamsByIds.Add(tt.id, tt);

                n++;
            }
        }

        // Runs last because create() reads teamsPerGroup, nrGroups, type, semifinals and
        // groupTeams, all set above.
        create();
    }

    /// <summary>
    /// Empty constructor, used to restore state afterwards using RestoreState();
    /// </summary>
    public Tournament()
    {

    }

    /// <summary>
    /// Simulates every match of every round at once, the user's included, then rebuilds the tables;
    /// unlike autoPlay it does not set match states, fill the knockout rounds from the standings or
    /// mark the tournament finished.
    /// </summary>
    public void playAll()
    {
        playTournament();
        calculateResult();
        printStandings();
    }

    /// <summary>
    /// Simulates the computer matches up to the user's first match, or the whole tournament if the
    /// user team has no match.
    /// </summary>
    public void start()
    {
        autoPlay();
    }
    /// <summary>
    /// Regsiseter match and continue the tournament.
    /// </summary>
    /// <param name="result"></param>
    public void UserMatchFinished(Result result)
    {
        TournamentRound r = rounds[currentRound];
        TournamentGroup g = r.groups[r.currentGroup];
        TournamentMatch m = g.matches[g.currentMatch];
        // The result goes into the match under the cursor; autoPlay then skips it as finished and
        // carries on with the next unplayed match.
        m.result = result;
        m.state = TournamentMatch.STATE_FINISHED;
        state = STATE_IN_PROGRESS;
        autoPlay();
        // Run again after autoPlay so the tables also cover the matches simulated after the user's
        // one, even when autoPlay stops on another user match.
        calculateResult();
    }

    /// <summary>
    /// Changes the status if a user started a match but closed the app.
    /// Called every time a user tries to play a match.
    /// Return true if the user is not currently playing and false otherwise
    /// </summary>
    /// <returns></returns>
    public bool UserMatchStarted()
    {
        TournamentRound r = rounds[currentRound];
        TournamentGroup g = r.groups[r.currentGroup];
        TournamentMatch m = g.matches[g.currentMatch];
        // Only a not-played match moves to in progress, so a second call for the same match
        // returns false. TournamentMatch.RestoreState turns a saved in-progress match back into
        // not played, so after a reload the user can start it again.
        if (m.state == TournamentMatch.STATE_NOT_PLAYED)
        {
            m.state = TournamentMatch.STATE_IN_PROGRESS;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// calculateResult runs first so the group lists are sorted by score, and the semifinal
    /// placeholders are then replaced by list positions. With a single group it is 1st v 4th and
    /// 2nd v 3rd, so the group needs at least four teams. With two groups it is A1 v B2 and B1 v
    /// A2.
    /// </summary>
    public void replaceSemifinalTeams(TournamentRound r)
    {
        calculateResult();
        if (type == TYPE_PLAYOFFS_DOUBLE_LEG_SINGLE_GROUP || type == Tournament.TYPE_PLAYOFFS_SINGLE_LEG_SINGLE_GROUP)
        {
            r.groups[0].matches[0].team1 = groupTeams[0][0];
            r.groups[0].matches[0].team2 = groupTeams[0][3];

            r.groups[0].matches[1].team1 = groupTeams[0][1];
            r.groups[0].matches[1].team2 = groupTeams[0][2];
        }
        else
        {
            r.groups[0].matches[0].team1 = groupTeams[0][0];
            r.groups[0].matches[0].team2 = groupTeams[1][1];

            r.groups[0].matches[1].team1 = groupTeams[1][0];
            r.groups[0].matches[1].team2 = groupTeams[0][1];
        }


    }

    /// <summary>
    /// r is the third-place round, sf the semifinal and f the final; both semifinal matches must
    /// already have a result, since losers and winners are taken from it through teamsByIds.
    /// </summary>
    public void replaceThirdPlaceAndFinalTeams(TournamentRound r, TournamentRound sf, TournamentRound f)
    {
        r.groups[0].matches[0].team1 = teamsByIds[sf.groups[0].matches[0].result.loserId];
        r.groups[0].matches[0].team2 = teamsByIds[sf.groups[0].matches[1].result.loserId];

        f.groups[0].matches[0].team1 = teamsByIds[sf.groups[0].matches[0].result.winnerId];
        f.groups[0].matches[0].team2 = teamsByIds[sf.groups[0].matches[1].result.winnerId];

    }

    public void autoPlay()
    {
        bool stopped = false;
        // The body runs to its end only once: it either returns on a user match, leaving the
        // cursor there, or finishes the tournament, which ends the while condition.
        while (!stopped && this.state != STATE_FINISHED)
        {
            // Starting at currentRound skips rounds completed on earlier calls; the group and
            // match loops start from 0 and rely on skipping finished matches instead.
            for (int i = currentRound; i < rounds.Length; i++)
            {
                currentRound = i;
                TournamentRound r = rounds[i];

                // Placeholder teams have ids above 1000 and real teams positive ids too, so the
                // round is filled again each time the loop reaches it.
                if (r.type == TournamentRound.ROUND_TYPE_SEMIFINAL && r.groups[0].matches[0].team1.id > 0)
                {
                    replaceSemifinalTeams(r);
                }

                if (r.type == TournamentRound.ROUND_TYPE_THIRD_PLACE && r.groups[0].matches[0].team1.id > 0)
                {
                    // Depends on the layout made in create(): the semifinal sits just before the
                    // third-place round and the final just after it.
                    replaceThirdPlaceAndFinalTeams(r, rounds[i - 1], rounds[i + 1]);
                }

                for (int j = 0; j < r.groups.Length; j++)
                {
                    // The cursor fields are written before each match is examined, so when the
                    // return below fires they identify the user's match.
                    r.currentGroup = j;
                    TournamentGroup g = r.groups[j];

                    for (int k = 0; k < g.matches.Length; k++)
                    {
                        g.currentMatch = k;
                        TournamentMatch match = g.matches[k];
                        // Finished matches, user matches already played included, are skipped;
                        // this is what lets autoPlay resume from the start of a round.
                        if (match.state == TournamentMatch.STATE_FINISHED)
                        {
                            continue;
                        }

                        if (isUserMatch(match))
                        {
                            stopped = true;
                            return;
                        }


                        match.result = Result.randomizeMatch(match.team1.id, match.team2.id,
                                match.team1.strength, match.team2.strength, nrSets, nrPoints);
                        match.state = TournamentMatch.STATE_FINISHED;
                    }
                }
            }
            this.state = STATE_FINISHED;
            calculateResult();
            // The star award goes through the scene object found by the name "StarManager", only
            // when the user team is the winner.
            if(userTeamId == getWinnerId())
            {
                GameObject.Find("StarManager").GetComponent<StarManager>().AwardUser(StarManager.AWARD_TYPE.TOURNAMENT_WON);
            }
        }


    }

    public bool isUserMatch(TournamentMatch match)
    {
        return match.team1.id == userTeamId || match.team2.id == userTeamId;
    }
    /// <summary>
    /// Maps a TYPE_ value to its group count: 2 for the two TWO_GROUPS types, 1 for any other
    /// value.
    /// </summary>
    public static int getNumberOfGroups(int tournamentType)
    {
        if (tournamentType == Tournament.TYPE_PLAYOFFS_DOUBLE_LEG_TWO_GROUPS ||
            tournamentType == Tournament.TYPE_PLAYOFFS_SINGLE_LEG_TWO_GROUPS)
        {
            return 2;
        }
        else
        {
            return 1;
        }

    }
    /// <summary>
    /// Creates the tournament rounds, generates and ids the matches between teams.
    /// </summary>
    private void create()
    {
        // Resets the cursor so autoPlay starts from the first match.
        state = STATE_NEW;
        currentRound = 0;
        bool oddAdded = false;
        // For an odd count the generator adds a dummy numbered teamsPerGroup + 1, which is the
        // 0-based index teamsPerGroup after the -1 below; its pairings are dropped, so each round
        // has one match fewer. Example: 5 teams give 5 rounds of 3 pairings, each kept as 2
        // matches.
        int skip = -1;

        // if the number of teams is odd we add a team and skip the matches against that team which is the ranking id of a given team
        // in the current implementation as this is not the case there is no need for this
        if (teamsPerGroup % 2 == 1)
        {
            oddAdded = true;
            skip = teamsPerGroup;
        }

        bool isDouble = type == TYPE_LEAGUE_DOUBLE_LEG
            || this.type == Tournament.TYPE_PLAYOFFS_DOUBLE_LEG_TWO_GROUPS
            || this.type == Tournament.TYPE_PLAYOFFS_DOUBLE_LEG_SINGLE_GROUP;

        // One list of 1-based pairings such as "1 v 4" is shared by all groups; in each group the
        // numbers index into that group's list in groupTeams, so group B plays group A's schedule
        // with its own teams.
        string[][] fixtures = FixturesGenerator.generate(teamsPerGroup);

        // Double-leg types repeat every round with home and away swapped, stored at i +
        // fixtures.Length. Example: 4 teams per group, double leg with playoffs: 3 fixture rounds
        // become 6, plus 3 knockout rounds, 9 in all.
        int nrRounds = fixtures.Length;
        if (isDouble)
        {
            nrRounds *= 2;
        }
        int semiFinalRounds = semifinals ? 3 : 0;

        rounds = new TournamentRound[nrRounds + semiFinalRounds];
        for (int i = 0; i < fixtures.Length; i++)
        {
            string[] matchesForTheRound = fixtures[i];

            rounds[i] = new TournamentRound();
            rounds[i].number = i + 1;
            rounds[i].groups = new TournamentGroup[nrGroups];

            if (isDouble)
            {
                rounds[i + fixtures.Length] = new TournamentRound();
                rounds[i + fixtures.Length].number = i + fixtures.Length + 1;
                rounds[i + fixtures.Length].groups = new TournamentGroup[nrGroups];
            }
            int nrMatches = matchesForTheRound.Length;
            if (oddAdded)
            {
                nrMatches--;
            }

            for (int j = 0; j < nrGroups; j++)
            {
                rounds[i].groups[j] = new TournamentGroup();
                rounds[i].groups[j].matches = new TournamentMatch[nrMatches];
                if (j == 0)
                {
                    rounds[i].groups[j].name = "A";
                }
                else if (j == 1)
                {
                    rounds[i].groups[j].name = "B";
                }
                else
                {
                    // Only group indexes 0 and 1 get names; nrGroups above 2 makes create(), and
                    // so the constructor, throw.
                    throw new UnityException("Only tournament with two groups are implemented");
                }
                if (isDouble)
                {
                    rounds[i + fixtures.Length].groups[j] = new TournamentGroup();
                    rounds[i + fixtures.Length].groups[j].matches = new TournamentMatch[nrMatches];
                    if (j == 0)
                    {
                        rounds[i + fixtures.Length].groups[j].name = "A";
                    }
                    else if (j == 1)
                    {
                        rounds[i + fixtures.Length].groups[j].name = "B";
                    }
                    else
                    {
                        throw new UnityException("Only tournament with two groups are implemented");
                    }
                }

                int count = 0;
                for (int k = 0; k < matchesForTheRound.Length; k++)
                {
                    // Split('v') on "1 v 4" gives "1 " and " 4"; after Trim and -1 these are the
                    // 0-based indexes 0 and 3.
                    int teamA = int.Parse(matchesForTheRound[k].Split('v')[0].Trim()) - 1;
                    int teamB = int.Parse(matchesForTheRound[k].Split('v')[1].Trim()) - 1;
                    if (oddAdded && (teamA == skip || teamB == skip))
                    {
                        continue;
                    }
                    // count, not k, indexes the match array, so skipped dummy pairings leave no
                    // gaps.
                    rounds[i].groups[j].matches[count] = new TournamentMatch();

                    // Matches hold references to the team objects, not list positions, so later
                    // sorting of groupTeams does not change who plays whom.
                    rounds[i].groups[j].matches[count].team1 = groupTeams[j][teamA];
                    rounds[i].groups[j].matches[count].team2 = groupTeams[j][teamB];

                    if (isDouble)
                    {
                        rounds[i + fixtures.Length].groups[j].matches[count] = new TournamentMatch();

                        rounds[i + fixtures.Length].groups[j].matches[count].team1 = groupTeams[j][teamB];
                        rounds[i + fixtures.Length].groups[j].matches[count].team2 = groupTeams[j][teamA];
                    }
                    count++;
                }
            }


        }

        // The three knockout rounds take the last three slots, numbered rounds.Length - 2,
        // rounds.Length - 1 and rounds.Length. They start with placeholder teams that autoPlay
        // replaces once the earlier rounds are played.
        if (semifinals)
        {
            rounds[rounds.Length - 3] = new TournamentRound();
            TournamentRound semifinalRound = rounds[rounds.Length - 3];
            semifinalRound.number = rounds.Length - 2;
            semifinalRound.type = TournamentRound.ROUND_TYPE_SEMIFINAL;
            semifinalRound.groups = new TournamentGroup[1];
            semifinalRound.groups[0] = new TournamentGroup();
            semifinalRound.groups[0].matches = new TournamentMatch[2];
            semifinalRound.groups[0].matches[0] = new TournamentMatch();
            semifinalRound.groups[0].matches[1] = new TournamentMatch();
            if (type == TYPE_PLAYOFFS_DOUBLE_LEG_TWO_GROUPS || type == TYPE_PLAYOFFS_SINGLE_LEG_TWO_GROUPS)
            {
                // Pairing labels only; replaceSemifinalTeams swaps these for the real teams from
                // the sorted groups.
                semifinalRound.groups[0].matches[0].team1 = TournamentTeam.A1; 
                semifinalRound.groups[0].matches[0].team2 = TournamentTeam.B2;
                semifinalRound.groups[0].matches[1].team1 = TournamentTeam.B1;
                semifinalRound.groups[0].matches[1].team2 = TournamentTeam.A2;
            }
            if (type == Tournament.TYPE_PLAYOFFS_DOUBLE_LEG_SINGLE_GROUP
                || type == Tournament.TYPE_PLAYOFFS_SINGLE_LEG_SINGLE_GROUP)
            {
                semifinalRound.groups[0].matches[0].team1 = TournamentTeam.A1;
                semifinalRound.groups[0].matches[0].team2 = TournamentTeam.A4;
                semifinalRound.groups[0].matches[1].team1 = TournamentTeam.A2;
                semifinalRound.groups[0].matches[1].team2 = TournamentTeam.A3;
            }



            rounds[rounds.Length - 2] = new TournamentRound();
            TournamentRound thirdPlaceRound = rounds[rounds.Length - 2];
            thirdPlaceRound.number = rounds.Length - 1;
            thirdPlaceRound.type = TournamentRound.ROUND_TYPE_THIRD_PLACE;
            thirdPlaceRound.groups = new TournamentGroup[1];
            thirdPlaceRound.groups[0] = new TournamentGroup();
            thirdPlaceRound.groups[0].matches = new TournamentMatch[1];
            thirdPlaceRound.groups[0].matches[0] = new TournamentMatch();
            thirdPlaceRound.groups[0].matches[0].team1 = TournamentTeam.SF1L;
            thirdPlaceRound.groups[0].matches[0].team2 = TournamentTeam.SF2L;

            rounds[rounds.Length - 1] = new TournamentRound();
            TournamentRound finalRound = rounds[rounds.Length - 1];
            finalRound.number = rounds.Length;
            finalRound.type = TournamentRound.ROUND_TYPE_FINAL;
            finalRound.groups = new TournamentGroup[1];
            finalRound.groups[0] = new TournamentGroup();
            finalRound.groups[0].matches = new TournamentMatch[1];
            finalRound.groups[0].matches[0] = new TournamentMatch();
            finalRound.groups[0].matches[0].team1 = TournamentTeam.SF1W;
            finalRound.groups[0].matches[0].team2 = TournamentTeam.SF2W;

        }


    }


    private void playTournament()
    {
        for (int i = 0; i < rounds.Length; i++)
        {
            playRound(i);
        }
    }

    /// <summary>
    /// Plays a round
    /// </summary>
    /// <param name="index"></param>
    private void playRound(int index)
    {
        int gr = 0;
        int mat = 0;
        foreach (TournamentGroup g in rounds[index].groups)
        {
            rounds[index].currentGroup = gr;
            mat = 0;
            foreach (TournamentMatch m in g.matches)
            {
                g.currentMatch = mat;
                m.result = (Result.randomizeMatch(m.team1.id, m.team2.id, m.team1.strength, m.team2.strength, nrSets, nrPoints));
                mat++;
            }
            gr++;
        }

    }

    public void calculateResult()
    {
        // Without groupTeams there are no tables to rebuild, so the call does nothing.
        if (this.groupTeams == null)
        {
            return;
        }
        // Each call sums every result again with +=, and clean() runs on each team first.
        foreach (List<TournamentTeam> list in this.groupTeams.Values)
        {
            foreach (TournamentTeam tt in list)
            {
                tt.clean();
            }
        }

        foreach (TournamentRound r in rounds)
        {
            // Only group-phase rounds count toward the table; knockout results are left out.
            if (r.type != TournamentRound.ROUND_TYPE_GROUP_PHASE)
            {
                continue;
            }
            int gr = 0;
            // loop trough the matches and update the team statistics whenever a match is finished
            foreach (TournamentGroup g in r.groups)
            {
                foreach (TournamentMatch m in g.matches)
                {

                    if (m.result != null)
                    {
                        if (m.result.nrSets >= 2)
                        {
                            if (m.result.team1Sets == m.result.nrSets - 1 || m.result.team2Sets == m.result.nrSets - 1) // ex 2-1 or 1-2 so the match is extended to three sets
                            {
                                // if the matches goes to 2-1/1-2 the winner gets two points and the loser only 1
                                teamsByIds[m.result.winnerId].score += 2;
                                teamsByIds[m.result.loserId].score += 1;
                            }
                            else
                            {
                                // if the visticory is with 2-0 the winner gets 3 point and the loser nothing
                                teamsByIds[m.result.winnerId].score += 3;
                            }
                        }
                        else
                        {
                            // on a one set match the winner gets 3 points
                            teamsByIds[m.result.winnerId].score += 3;
                        }
                        // Sets and points are credited from both sides' view, so each team's won
                        // and lost totals mirror its opponent's.
                        teamsByIds[m.result.winnerId].won += 1;
                        teamsByIds[m.result.loserId].lost += 1;

                        teamsByIds[m.result.team1Id].setWon += m.result.team1Sets;
                        teamsByIds[m.result.team1Id].setLost += m.result.team2Sets;

                        teamsByIds[m.result.team2Id].setWon += m.result.team2Sets;
                        teamsByIds[m.result.team2Id].setLost += m.result.team1Sets;

                        teamsByIds[m.result.team1Id].pointWon += m.result.team1Points;
                        teamsByIds[m.result.team1Id].pointLost += m.result.team2Points;

                        teamsByIds[m.result.team2Id].pointWon += m.result.team2Points;
                        teamsByIds[m.result.team2Id].pointLost += m.result.team1Points;
                    }


                }
                gr++;
            }
        }

        // sort the teams based on their score and point difference
        foreach (List<TournamentTeam> list in this.groupTeams.Values)
        {
            // List.Sort is not stable, so teams equal on both score and point difference may swap
            // places between calls.
            list.Sort(new TeamsComparator());
        }
        printStandings();
    }

    /// <summary>
    /// Custom comparator based on the team score 
    /// </summary>
    private class TeamsComparator : Comparer<TournamentTeam>
    {
        /// <summary>
        /// Compare two team based on their score and point difference
        /// </summary>
        /// <param name="t1">First team</param>
        /// <param name="t2">Second team</param>
        /// <returns></returns>
        public override int Compare(TournamentTeam t1, TournamentTeam t2)
        {
            // Higher score sorts first; on equal score the larger pointWon - pointLost sorts
            // first. Example: scores 6 and 6 with differences +10 and +4 give -1, so the +10 team
            // goes first.
            if (t1.score > t2.score)
            {
                return -1;
            }
            else if (t1.score < t2.score)
            {
                return 1;
            }
            else
            {
                if (t1.pointWon - t1.pointLost > t2.pointWon - t2.pointLost)
                {
                    return -1;
                }
                else if (t2.pointWon - t2.pointLost > t1.pointWon - t1.pointLost)
                {
                    return 1;
                }
            }
            return 0;
        }

    }

    public void printStandings()
    {
        // Each row is id|played|won|lost|point difference|score followed by '#'. In two-group
        // tournaments each group is preceded by a header row with the same six '|'-separated
        // fields, and any group index other than 0 is labelled B.
        this.standings = string.Empty;
        for (int i = 0; i < nrGroups; i++)
        {
            if (nrGroups > 1)
            {
                if (i == 0)
                {
                    this.standings += " Group A:*|||||#";
                }
                else
                {
                    this.standings += " Group B:*|||||#";
                }
            }
            foreach (TournamentTeam tt in groupTeams[i])
            {
                int difference = tt.pointWon - tt.pointLost;
                this.standings += string.Format("{0}|{1}|{2}|{3}|{4}|{5}#",
                        tt.id.ToString(), (tt.won + tt.lost).ToString(), tt.won.ToString(), tt.lost.ToString(),
                            tt.pointsDiff(), tt.score.ToString());
            }
        }

    }

    public void print()
    {
        Debug.Log("TEAMS");
        for (int i = 0; i < nrGroups; i++)
        {

            if (nrGroups > 1)
            {
                // roundsPrint is appended to, not cleared, and each pass of the group loop appends
                // every round's text again.
                roundsPrint += " Group :" + (i + 1) + "|";
            }
            foreach (TournamentTeam tt in this.groupTeams[i])
            {
                Debug.Log(tt.id);
            }
            Debug.Log("ROUNDS");
            foreach (TournamentRound r in rounds)
            {
                r.print();
                this.roundsPrint += r.roundPrint;
            }
        }

        printStandings();
    }

    public int getWinnerId()
    {
        if (state != STATE_FINISHED)
        {
            return 0;
        }
        // Knockout formats take the final's winner, so the final must have a result. League
        // formats take the first team of group 0, which is the leader once calculateResult has
        // sorted the list.
        if (semifinals)
        {
            return rounds[rounds.Length - 1].groups[0].matches[0].result.winnerId;
        } else
        {
            return groupTeams[0][0].id;
        }
    }

}
