using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Job 9: the tournament, and the rules its standings and rounds rest on.
[Collection("engine")]
public class TournamentTests
{
	// A new 4-team league: the standings list the drawn teams with the user's marked, the rounds are drawn,
	// and the user's first match has a Play button that starts it with the two teams on the scoreboard.
	[Fact]
	public void NewTournamentShowsStandingsAndPlaysTheUsersMatch()
	{
		string output = Shell.Returning("wait 3", "call InitalizeTournamentFirstpage createNewTournament", "screen");
		string[] teams = Shell.Texts(output, "standingPanel(Clone)/TeamName");
		Assert.Equal(4, teams.Length);
		Assert.Equal(new[] { " It@ly*" }, teams.Where(t => t.EndsWith("*")));
		Assert.All(Shell.Texts(output, "standingPanel(Clone)/M"), m => Assert.Equal("0", m));
		Assert.Equal(new[] { " Round 1", " Round 2", " Round 3" }, Shell.Texts(output, "RoundTitle/Text"));
		Assert.Single(Shell.Texts(output, "ResultPanel(Clone)/Button/Text"), "Play");

		TournamentMatch first = GameControl.control.tournament.rounds[0].groups[0].matches[0];
		output = TestHost.More("click Play", "wait 2", "screen");
		Assert.Contains("scene: Game", output);
		Assert.Contains(": IT", output);
		Assert.Contains(": " + Team.GetById(first.team2.id).short_name, output);
		Assert.Equal(Match.MatchType.TOURNAMENT, GameControl.control.currentMatchType);
	}

	// The user's current match ends as a match does at its end, won by the user (or lost).
	static void UserWins(Tournament tournament, bool won = true)
	{
		TournamentRound round = tournament.rounds[tournament.currentRound];
		TournamentMatch match = round.groups[round.currentGroup].matches[round.groups[round.currentGroup].currentMatch];
		Assert.True(tournament.isUserMatch(match));
		Result result = new Result(match.team1.id, match.team2.id, tournament.nrSets, tournament.nrPoints, true);
		int opponent = match.team1.id == tournament.userTeamId ? match.team2.id : match.team1.id;
		while (!result.IsEndOfMatch())
			result.update(won ? tournament.userTeamId : opponent);
		tournament.UserMatchFinished(result);
	}

	// After the user's result the other matches up to the user's next one are simulated; the saved tournament
	// in progress comes back after a restart with the same standings, and the next user match is playable.
	[Fact]
	public void UsersResultMovesTheTournamentOnAndSurvivesARestart()
	{
		Shell.Returning("wait 3", "call InitalizeTournamentFirstpage createNewTournament");
		Tournament tournament = GameControl.control.tournament;
		UserWins(tournament);
		GameControl.control.SaveTournament();

		string output = TestHost.Continue("Intro", "wait 3", "call TournamentMenu ContinueTournament", "screen");
		Assert.Contains("infoTextState: In progress", output);
		// Round 1 (both matches) and the first match of round 2 are played: 3 wins, 3 losses, 6 appearances.
		Assert.Equal(6, Shell.Texts(output, "standingPanel(Clone)/M").Sum(int.Parse));
		Assert.Equal(3, Shell.Texts(output, "standingPanel(Clone)/W").Sum(int.Parse));
		Assert.Equal(3, Shell.Texts(output, "standingPanel(Clone)/L").Sum(int.Parse));
		string[] teams = Shell.Texts(output, "standingPanel(Clone)/TeamName");
		int user = System.Array.IndexOf(teams, " It@ly*");
		Assert.Equal("3", Shell.Texts(output, "standingPanel(Clone)/Pt")[user]);
		Assert.Equal("+" + tournament.nrPoints, Shell.Texts(output, "standingPanel(Clone)/P")[user]);
		Assert.Equal(3, Shell.Texts(output, "ResultPanel(Clone)/Text").Count(t => Regex.IsMatch(t, " \\d+:\\d+$")));
		Assert.Single(Shell.Texts(output, "ResultPanel(Clone)/Button/Text"), "Play");
		Assert.Equal(1, GameControl.control.tournament.currentRound);
	}

	// A league with playoffs: the semifinals are seeded from the standings, the semifinal losers meet for third
	// place, the user plays the final (in the Game scene, where a match ends); won, it earns the tournament's stars
	// and the page shows the winner's popup and trophy; lost, neither.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PlayoffsSeedFromTheStandingsAndTheWinnerIsShown(bool finalWon)
	{
		Shell.Returning("wait 3", "call InitalizeTournamentFirstpage setTournamentType 3", "call InitalizeTournamentFirstpage createNewTournament",
			"click Play", "wait 1");
		Tournament tournament = GameControl.control.tournament;
		for (int match = 0; match < 5 && tournament.state != Tournament.STATE_FINISHED; match++)
			UserWins(tournament, match < 4 || finalWon);
		Assert.Equal(Tournament.STATE_FINISHED, tournament.state);
		Assert.Equal(finalWon, tournament.userTeamId == tournament.getWinnerId());
		Assert.Equal(finalWon ? 3 : 0, GameControl.control.unlock.starsCount);
		GameControl.control.SaveTournament();

		string output = TestHost.Continue("Intro", "wait 3", "call TournamentMenu ContinueTournament", "screen");
		Assert.Contains("infoTextState: Finished, Winner: " + Team.GetById(tournament.getWinnerId()).name.ToUpper(), output);
		InitalizeTournamentInfoPage page = Shell.Active<InitalizeTournamentInfoPage>();
		Assert.Equal(finalWon, page.winnerPopup.activeSelf);
		Assert.Equal(finalWon, page.trophy.activeSelf);
		Assert.Equal(new[] { " Round 1", " Round 2", " Round 3", " Semifinals", " Third place match", " Final" }, Shell.Texts(output, "RoundTitle/Text"));
		string[] rows = Shell.Texts(output, "ResultPanel(Clone)/Text");
		Assert.Equal(10, rows.Count(row => Regex.IsMatch(row, " \\d+:\\d+$")));
		Assert.StartsWith("It@ly*:", rows[6]);
		Assert.DoesNotContain(rows, row => Regex.IsMatch(row, "\\b(A\\d|SF\\d[WL])\\b"));
		// The group winner (the user) meets the fourth, the second the third; the final is the user's.
		string[] standings = Shell.Texts(output, "standingPanel(Clone)/TeamName").Select(name => name.Trim()).ToArray();
		Assert.Equal(standings[0] + ":" + standings[3], rows[6].Substring(0, rows[6].LastIndexOf(' ')));
		Assert.StartsWith(standings[1] + ":" + standings[2] + " ", rows[7]);
		Assert.Contains("It@ly*", rows[9]);
	}
}
