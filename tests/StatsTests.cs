using Xunit;

// Job 13: statistics read from the database, and deleting them.
[Collection("engine")]
public class StatsTests
{
	// Records a finished one-set match of the user's team 4 against team 18 as a match does (to 10 points).
	static void RecordMatch(int id, bool userWins)
	{
		DbHelper db = DbHelper.getInstance();
		db.InsertMatchInfo(id, 4, 18, 1, 10, 1);
		Result result = new Result(4, 18, 1, 10, true);
		while (!result.IsEndOfMatch())
			result.update(userWins ? 4 : 18);
		db.UpdateMatchInfo(id, result);
		db.InsertOrIncrementStat(userWins ? StatEvent.MATCH_WIN : StatEvent.MATCH_LOST, 0, 4, id, 1, 1);
		db.InsertOrIncrementStat(userWins ? StatEvent.MATCH_LOST : StatEvent.MATCH_WIN, 0, 18, id, 0, 1);
	}

	// With stats owned (the test's own setup), the match list shows the finished matches, the user's page the
	// totals; deleting all empties both tables and the pages.
	[Fact]
	public void MatchListAndUserTotalsComeFromTheDatabaseUntilDeleted()
	{
		Shell.Returning("wait 3");
		GameControl.control.unlock.stats = true;
		GameControl.control.SaveUnlockItems();
		RecordMatch(101, true);
		RecordMatch(102, false);
		DbHelper.getInstance().InsertMatchInfo(103, 4, 1, 1, 10, 1);

		string output = TestHost.Continue("Intro", "wait 3", "call StatsMenu MatchStats", "wait 0.1", "screen");
		Assert.Contains("scene: Stats", output);
		Assert.Equal(new[] { "It@ly:ChiΩa 0:10", "It@ly:ChiΩa 10:0" }, Shell.Texts(output, "MatchLabel"));

		output = TestHost.More("key Escape", "wait 0.1", "call StatsMenu UserStats", "wait 0.1", "screen");
		Assert.Equal(new[] { "2", "1", "1", "50%" }, new[] { Shell.Texts(output, "Matches/Value")[0], Shell.Texts(output, "Wins/Value")[0],
			Shell.Texts(output, "Loses/Value")[0], Shell.Texts(output, "Percent/Value")[0] });

		output = TestHost.More("key Escape", "wait 0.1", "call StatsMenu DeleteStats", "screen");
		Assert.Contains(": Delete all saved statistics? This cannot be undone.", output);
		Shell.Active<StatsMenu>().dialogBox.yesButton.onClick.Invoke();
		output = TestHost.More("call StatsMenu UserStats", "wait 0.1", "screen");
		Assert.Equal(0L, Shell.Sql("select count(*) from matches"));
		Assert.Equal(0L, Shell.Sql("select count(*) from stats"));
		Assert.Equal("0", Shell.Texts(output, "Matches/Value")[0]);
	}

	// A player's stat adds up within a match (insert or increment) and over matches on the top list.
	[Fact]
	public void PlayerStatsAddUpWithinAndAcrossMatches()
	{
		Shell.Returning("wait 3");
		DbHelper db = DbHelper.getInstance();
		db.InsertOrIncrementStat(StatEvent.KILL, 42, 4, 101, 1, 3);
		db.InsertOrIncrementStat(StatEvent.KILL, 42, 4, 101, 1, 2);
		db.InsertOrIncrementStat(StatEvent.KILL, 42, 4, 102, 1, 4);
		db.InsertOrIncrementStat(StatEvent.KILL, 181, 18, 102, 0, 6);
		Assert.Equal(5.0, Shell.Sql("select stat_value from stats where player_id = 42 and match_id = 101"));

		string output = TestHost.More("call StatsMenu TopStats", "wait 0.1", "call StatsPage SelectStatEvent 1", "screen");
		Assert.Equal(new[] { "9", "6" }, new[] { Shell.Texts(output, "Player1/Value")[0], Shell.Texts(output, "Player2/Value")[0] });
		Assert.StartsWith("It@ly ", Shell.Texts(output, "Player1/Text")[0]);
		Assert.Empty(Shell.Texts(output, "Player3/Value"));
	}

	// The table check (which the upgrade from the old app asks about its stats table) answers for the table named.
	[Fact]
	public void TableCheckAnswersForTheNamedTable()
	{
		Shell.Returning("wait 3");
		DbHelper db = DbHelper.getInstance();
		Assert.True(db.TableExists("matches"));
		Assert.False(db.TableExists("tournaments"));
	}
}
