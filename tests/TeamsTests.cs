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

	// Job 11: with team editing owned (the test's own setup of the saved unlock), a changed jersey is saved
	// after the question and is there after a restart. Without it the team opens read-only and saving is off.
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
		string players = "select group_concat(short_name || long_name || agility || height, ',') from players where team_id = 4";
		string before = (string)Shell.Sql(players);
		object colors = Shell.Sql("select jersey_color || libero_color from teams where id = 4");
		output = TestHost.More("call TeamEditor ChangeJerseyType 2", "call TeamEditor SaveTeam", "click yesButton", "screen");
		Assert.Contains(": Your changes have been saved.", output);
		Assert.Equal(2L, Shell.Sql("select jersey_type from teams where id = 4"));
		// What was not changed is saved as it was: player names, the libero's agility, the colours.
		Assert.Equal(before, Shell.Sql(players));
		Assert.Equal(colors, Shell.Sql("select jersey_color || libero_color from teams where id = 4"));

		output = TestHost.Continue("Intro", "wait 3", "call MenuControl ShowTeamEditorPage", "wait 0.5", "screen");
		Assert.Contains("teamJerseyType/Text: Vertical stripes", output);
		Assert.Equal(2, Shell.Active<TeamEditor>().team.jersey_type);
	}
}
