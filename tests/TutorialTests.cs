using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class TutorialTests
{
	// Job 8: the tutorial match from the menu; each explanation panel comes in turn and the user
	// answers it as asked (the user's team plays on the upper half).
	[Fact]
	public void TutorialPanelsComeInTurn()
	{
		TestHost.Run("wait 3");
		// The rallies follow the random draws; this start plays every kind of rally the panels need.
		UnityEngine.Random.InitState(1);
		TestHost.More("call MenuControl StartDemoMatch", "wait 1");
		TutorialController tutorial = GameObject.Find("Tutorial").GetComponent<TutorialController>();
		Match match = Play.Match;
		Assert.Equal(Match.State.COMPUTER_TEAM_STARTS_POINT, match.state);
		var panels = new (GameObject panel, bool frozen, string[] answer)[]
		{
			(tutorial.YourTeamPanel, true, new[] { "call TutorialController YourTeamClicked" }),
			(tutorial.OpponentTeamPanel, true, new[] { "call TutorialController OpponentTeamClicked" }),
			(tutorial.ComputerServePanel, false, new string[0]),
			(tutorial.AttackPanel, true, new[] { "touch 136 768" }),
			(tutorial.DestinationPanel, true, new[] { "touch 360 480" }),
			(tutorial.BlockPanel, true, new[] { "touch 360 768" }),
			(tutorial.UserServePanel, false, new[] { "touch 360 480", "release 360 480" }),
			(tutorial.AskContinuePanel, true, new[] { "call TutorialController ContinueMatchClicked" }),
		};
		List<string> seen = new List<string>();
		for (int step = 0; step < 4000 && !seen.Contains("AskContinuePanel"); step++)
		{
			foreach (var p in panels)
				if (p.panel.activeSelf && !seen.Contains(p.panel.name))
				{
					seen.Add(p.panel.name);
					Assert.True(p.frozen == (Time.timeScale == 0f), p.panel.name);
					TestHost.More(p.answer);
					TestHost.More("wait 0.1");
					Assert.False(p.frozen && p.panel.activeSelf, p.panel.name + " still open");
				}
			if (seen.Contains("UserServePanel") && match.state == Match.State.USER_TEAM_STARTS_POINT)
				TestHost.More("touch 360 480", "release 360 480");
			TestHost.More("wait 0.1");
		}
		Assert.Equal(new[] { "YourTeamPanel", "OpponentTeamPanel", "ComputerServePanel" }, seen.GetRange(0, 3));
		Assert.True(panels.Length == seen.Count, string.Join(", ", seen));
		Assert.Equal("AskContinuePanel", seen[seen.Count - 1]);
		Assert.Equal(1f, Time.timeScale);
	}
}
