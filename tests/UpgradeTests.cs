/*
 * Writes data as an older Android app would leave it (thirty match-win stats in the database, a
 * shared-preferences XML and a key==type==value tournament file), then restarts through Intro. The
 * test checks that the AndroidUpgrade scene reports no conflicts and removes both old files. It
 * then leaves for the menu and restarts once more to check the carried-over unlocks, purchases,
 * stars, libero setting and tournament.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Job 17: moving from the old Android app: its shared preferences, its database's match wins and its
// tournament file are carried over on the first start.
[Collection("engine")]
public class UpgradeTests
{
	// The old app's tournament file (key==type==value lines): a new 4-team league of the user's team 4.
	static IEnumerable<string> OldTournament()
	{
		int[] ids = { 4, 1, 2, 3 };
		// Each round lists two matches as consecutive id pairs, so round 0 plays 4-1 and 2-3,
		// round 1 plays 4-2 and 1-3, and round 2 plays 4-3 and 1-2; every team meets every other
		// once.
		int[][] rounds = { new[] { 4, 1, 2, 3 }, new[] { 4, 2, 1, 3 }, new[] { 4, 3, 1, 2 } };
		foreach (string line in new[] { "tr.type==int==1", "tr.nr_points==int==15", "tr.nr_sets==int==1", "tr.state==int==1",
			"tr.current_round==int==0", "tr.nr_rounds==int==3", "tr.user_team_id==int==4", "tr.nr_teams==int==4" })
			yield return line;
		// Team slot t gets ids[t], strength 4 and zero for every count, so the standings start
		// empty.
		for (int t = 0; t < 4; t++)
			foreach (string key in new[] { "id", "strength", "score", "won", "lost", "sets_won", "sets_lost", "points_won", "points_lost" })
				yield return "tour.t" + t + "." + key + "==int==" + (key == "id" ? ids[t] : key == "strength" ? 4 : 0);
		for (int r = 0; r < 3; r++)
		{
			// Round numbers are written one-based while the keys stay zero-based.
			yield return "tr.r" + r + ".nr==int==" + (r + 1);
			yield return "tr.r" + r + ".status==int==1";
			yield return "tr.r" + r + ".current_match==int==0";
			yield return "tr.r" + r + ".nr_matches==int==2";
			for (int m = 0; m < 2; m++)
			{
				yield return "tr.r" + r + ".m" + m + ".state==int==1";
				yield return "tr.r" + r + ".m" + m + ".team1Id==int==" + rounds[r][2 * m];
				yield return "tr.r" + r + ".m" + m + ".team2Id==int==" + rounds[r][2 * m + 1];
			}
		}
	}

	[Fact]
	public void OldAppPurchasesUnlocksStarsAndTournamentCarryOver()
	{
		// The old app's data: 30 won matches in its database, its preferences and its tournament file.
		TestHost.Run("wait 3");
		for (int match = 1; match <= 30; match++)
			DbHelper.getInstance().InsertOrIncrementStat(StatEvent.MATCH_WIN, 0, 4, match, 1, 1);
		string files = GameControl.GetApplicationPath2();
		// The preferences file goes in a shared_prefs directory beside the files directory,
		// derived by replacing "files" in the application path.
		string prefs = files.Replace("files", "shared_prefs") + "/SpearVolleyballPrefsFile.xml";
		Directory.CreateDirectory(Path.GetDirectoryName(prefs));
		File.WriteAllText(prefs, "<?xml version='1.0' encoding='utf-8' standalone='yes' ?>\n<map>\n"
			+ "    <boolean name=\"libero_unlocked\" value=\"true\" />\n    <boolean name=\"libero_use\" value=\"true\" />\n"
			+ "    <boolean name=\"no_ads_purchased\" value=\"true\" />\n    <boolean name=\"new_team_3_purchased\" value=\"true\" />\n"
			+ "    <string name=\"gcm_token\">abc</string>\n</map>\n");
		Directory.CreateDirectory(files);
		File.WriteAllLines(files + "/b_tour_data", OldTournament());

		string output = TestHost.Continue("Intro", "wait 3", "wait 1", "screen");
		Assert.Contains("scene: AndroidUpgrade", output);
		Assert.Contains("No conflicts found", output);
		Assert.DoesNotContain("ERROR", output);
		// The import deletes the old files it has read.
		Assert.False(File.Exists(prefs));
		Assert.False(File.Exists(files + "/b_tour_data"));

		output = TestHost.More("call AndroidUpgrade LoadMenu", "wait 1", "screen");
		Assert.Contains("scene: Menu", output);
		Assert.DoesNotContain("scene: AndroidUpgrade", output);

		// A fresh start loads the state the import saved.
		TestHost.Continue("Intro", "wait 3");
		GameControl game = GameControl.control;
		Assert.True(game.unlock.libero && game.store.noAdsPurchased && game.store.team3Purchased);
		// The libero carries over as unlocked but not purchased, and no-ads as purchased but not
		// unlocked; team 1 stays unpurchased because only team 3 was marked as purchased.
		Assert.False(game.store.liberoPurchased || game.unlock.noAds || game.store.team1Purchased);
		// 30 wins less 25 for the one unlocked item.
		Assert.Equal(5, game.unlock.starsCount);
		Assert.True(Settings.liberoUse());
		Assert.Equal(4, game.tournament.userTeamId);
		Assert.Equal(3, game.tournament.rounds.Length);
		// Round index 1 pairs 4 with 2 first, so its first match has team 2 as team2.
		Assert.Equal(2, game.tournament.rounds[1].groups[0].matches[0].team2.id);
		// The match must hold the tournament's own Team instance, not a separate object with the
		// same id.
		Assert.Same(game.tournament.teamsByIds[2], game.tournament.rounds[1].groups[0].matches[0].team2);
	}
}
