using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
