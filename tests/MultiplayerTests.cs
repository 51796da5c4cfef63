using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class MultiplayerTests
{
	// Job 18: two programs on this machine (loopback, crossed ports, game time kept to the wall
	// clock) press WiFi in the menu two seconds apart and pair: both enter the match, each with the
	// other's team as opponent, the one that pressed second serves first, and when its serve time
	// runs out both show the same score.
	[Fact]
	public void TwoHostsPairOverWiFiAndKeepTheSameScore()
	{
		int port = 30000 + 2 * new System.Random().Next(5000);
		Process first = StartHost(port, port + 1, "wait 3", "key Escape", "click MultiplayerButton", "call Matchmaker On_WiFI_clicked",
			"wait 10", "screen", "quit");
		Process second = StartHost(port + 1, port, "wait 3", "call LoadScene NewMatchClick", "call InitalizeSettings ShowUserTeamList",
			"call InitalizeSettings SetUserTeam RUS5IA", "key Escape", "click MultiplayerButton", "wait 2", "call Matchmaker On_WiFI_clicked",
			"wait 8", "screen", "quit");
		string a = Output(first), b = Output(second);
		Assert.Contains("scene: Game", a);
		Assert.Contains("scene: Game", b);
		Assert.Equal(new[] { "IT", "RU", "1", "0" }, Labels(a, "teamUp", "teamDown", "pointsUp", "pointsDown"));
		Assert.Equal(new[] { "IT", "RU", "1", "0" }, Labels(b, "teamDown", "teamUp", "pointsDown", "pointsUp"));
	}

	// Job 18, the deciding point: this program serves, its serve time runs out and the other program's
	// end-of-point report comes some steps later; the point ends the match, and the back key then leaves it.
	// The other program presses WiFi first; this one follows it on the wall clock and is taken to the
	// opponent's match point before the serve.
	[Fact]
	public void WiFiMatchEndsOnTheDecidingPoint()
	{
		int port = 30000 + 2 * new System.Random().Next(5000);
		Process other = StartHost(port + 1, port, "wait 3", "call LoadScene NewMatchClick", "call InitalizeSettings ShowUserTeamList",
			"call InitalizeSettings SetUserTeam RUS5IA", "key Escape", "click MultiplayerButton", "call Matchmaker On_WiFI_clicked", "wait 20", "quit");
		try
		{
			TestHost.Run("wait 3", "key Escape", "click MultiplayerButton");
			typeof(WiFiNetwork).GetField("listenPort", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, port);
			typeof(WiFiNetwork).GetField("opponentPort", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, port + 1);
			while (!other.StandardOutput.ReadLine().Contains("Sending broadcast"))
				;
			other.StandardOutput.ReadToEndAsync();
			Thread.Sleep(2000);
			TestHost.More("call Matchmaker On_WiFI_clicked");
			Assert.True(Paced(() => GameObject.Find("Match")?.GetComponent<Match>().messagesHandler.isMatchReady == true, 20), "not paired");
			Match match = Play.Match;
			Assert.Equal(Match.State.USER_TEAM_STARTS_POINT, match.state);
			Result result = match.matchInfo.result;
			if (result.team1Id == match.opponentTeam.id)
				result.currentSet.team1Points = result.nrPoints - 1;
			else
				result.currentSet.team2Points = result.nrPoints - 1;

			Assert.True(Paced(() => match.state == Match.State.END_OF_MATCH, 12), "match not over: " + match.state);
			Assert.Equal("MATCH LOST", Play.Screen()["Match/splash/text"]);
			Assert.Contains("scene: Menu", TestHost.More("key Escape", "wait 1", "screen"));
		}
		finally
		{
			WiFiNetwork.CloseConnections();
			other.Kill(true);
		}
	}

	// Runs this program in steps of game time kept to the wall clock, as the other program runs, until done.
	static bool Paced(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += 0.2f)
		{
			TestHost.More("wait 0.2");
			Thread.Sleep(200);
		}
		return done();
	}

	static string[] Labels(string screen, params string[] names)
	{
		string[] lines = screen.Split('\n');
		return names.Select(n => lines.LastOrDefault(l => l.StartsWith("MatchBuilder/" + n + ": "))?.Substring(n.Length + 15).Trim()).ToArray();
	}

	static Process StartHost(int listen, int peer, params string[] commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Host).Assembly.Location + "\"")
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
		};
		start.Environment["GAME_DATA_DIR"] = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		start.Environment["GAME_REALTIME"] = "1";
		start.Environment["GAME_WIFI_OWN_IP"] = "127.0.0.1";
		start.Environment["GAME_WIFI_TARGET_IP"] = "127.0.0.1";
		start.Environment["GAME_WIFI_LISTEN_PORT"] = listen.ToString();
		start.Environment["GAME_WIFI_PEER_PORT"] = peer.ToString();
		Process process = Process.Start(start);
		process.StandardInput.Write(string.Join("\n", commands) + "\n");
		process.StandardInput.Close();
		return process;
	}

	static string Output(Process process)
	{
		var read = process.StandardOutput.ReadToEndAsync();
		if (!process.WaitForExit(40000))
			process.Kill(true);
		return read.Result;
	}

	// Job 19: an online random match joins the stand-in's room and waits there for an opponent.
	[Fact]
	public void OnlineRandomJoinWaitsForTheOpponent()
	{
		TestHost.Run("wait 3", "key Escape", "click MultiplayerButton");
		Matchmaker matchmaker = GameObject.Find("Multiplayer").GetComponent<Matchmaker>();
		string output = TestHost.More("call Matchmaker PhotonRandomJoin", "wait 2", "screen");
		Assert.True(PhotonLauncher.isRandomJoin);
		Assert.Equal("Wait opponent", matchmaker.RandomJoinText.text);
		Assert.False(matchmaker.RandomJoinBtn.interactable);
		Assert.Contains("scene: Menu", output);
		PhotonLauncher.Disconnect();
	}
}
