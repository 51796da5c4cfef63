using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 10 and 11: the Teams page, and the team editor with its purchase gate.
[Collection("engine")]
public class TeamsTests
{
	// Job 10: all 28 teams of the database get a panel with their players' average values; the first
	// player's row is open. Serb1a's agility: the seed values' mean with the libero's +5 (34.35 / 7).
	[Fact]
	public void TeamsPageListsTheDatabaseTeamsAndPlayerValues()
	{
		string output = Shell.Returning("wait 3", "call MenuControl ShowTeamsPage", "wait 1", "screen");
		Assert.Contains("scene: Teams", output);
		string[] names = Shell.Texts(output, "TeamName");
		Assert.Equal(28, names.Length);
		Assert.Equal(System.Convert.ToInt32(Shell.Sql("select count(*) from teams where enabled = 1")), names.Length);
		Assert.Equal("SERB1A", names[0]);
		Assert.Equal("4.91", Shell.Texts(output, "Agility")[0]);
		Assert.Equal("1.99", Shell.Texts(output, "Height")[0]);
		// Serb1a's left hitter 1: agility 4.2, height 1.93, jump serve.
		Assert.Equal(new[] { "4.20", "1.93", "Jump" }, new[] { Shell.Texts(output, "tAgility").Single(), Shell.Texts(output, "tHeight").Single(), Shell.Texts(output, "tServe").Single() });
	}

	// Job 11: with team editing owned (the test's own setup of the saved unlock), a changed jersey and the first
	// player's height and short name, moved on the player editor's controls, are saved after the question and are
	// there after a restart. Without it the team opens read-only and saving is off.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TeamEditorSavesOnlyWhenEditingIsOwned(bool owned)
	{
		Shell.Returning("wait 3");
		GameControl.control.unlock.editTeams = owned;
		GameControl.control.SaveUnlockItems();

		string output = TestHost.Continue("Intro", "wait 3", "call MenuControl ShowTeamEditorPage", "wait 0.5", "screen");
		Assert.Contains("scene: TeamEditor", output);
		Assert.Equal(owned, Shell.Active<TeamEditor>().btnSave.interactable);
		if (!owned)
		{
			Assert.Contains(": Preview mode", output);
			Assert.Contains("teamNameDisabled/Text: It@ly", output);
			Assert.Contains("not interactable", TestHost.More("click btnSave"));
			return;
		}
		string others = "select group_concat(short_name || agility || height, ',') from players where team_id = 4 and position <> 'left_hitter_1'";
		string before = (string)Shell.Sql(others);
		object colors = Shell.Sql("select jersey_color || libero_color from teams where id = 4");
		output = TestHost.More("call TeamEditor ChangeJerseyType 2", "call TeamEditor ShowPlayersPage", "call TeamEditor intalizePlayerEditor Edit",
			"set SliderHeight 205", "set EditShortName abc", "call TeamEditor SaveTeam", "click yesButton", "screen");
		Assert.Contains(": Your changes have been saved.", output);
		Assert.Equal(2L, Shell.Sql("select jersey_type from teams where id = 4"));
		Assert.Equal("abc 2.05", Shell.Sql("select short_name || ' ' || height from players where team_id = 4 and position = 'left_hitter_1'"));
		// What was not changed is saved as it was: the other players (the libero's agility among them), the colours.
		Assert.Equal(before, Shell.Sql(others));
		Assert.Equal(colors, Shell.Sql("select jersey_color || libero_color from teams where id = 4"));

		output = TestHost.Continue("Intro", "wait 3", "call MenuControl ShowTeamEditorPage", "wait 0.5", "call TeamEditor ShowPlayersPage", "screen",
			"key Escape", "wait 1", "call MenuControl ShowTeamsPage", "wait 1", "screen");
		Assert.Contains("teamJerseyType/Text: Vertical stripes", output);
		Assert.Contains("Player1/Labels/Name: It@ly Left hitter 1 - abc", output);
		Assert.Contains("Player1/Labels/Height: 2.05", output);
		Assert.Contains("abc", Shell.Texts(output, "Player1/name"));
	}

	// A team read from the database and saved as a new one with its players gets its seven player rows on the
	// current schema: the same serve positions, laterality and agility (the libero's without the +5 of the load).
	[Fact]
	public void TeamSavedAsNewKeepsItsPlayers()
	{
		Shell.Returning("wait 3");
		DbHelper db = DbHelper.getInstance();
		Team team = db.GetTeamsFromDB().First(t => t.id == 1);
		team.id = System.Convert.ToInt32(Shell.Sql("select max(id) + 1 from teams"));
		db.SaveTeam(team, true);
		string players = "select group_concat(position || ' ' || agility || ' ' || serve_position || ' ' || laterality, ',') from " +
			"(select * from players where team_id = {0} order by position)";
		Assert.Equal(Shell.Sql(string.Format(players, 1)), Shell.Sql(string.Format(players, team.id)));
	}
}
