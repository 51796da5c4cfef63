using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Starts a single match from the menu, plays it on, and reads the match scene.
public static class Play
{
	// Starts the program, gives the menu commands, then a new single match from the menu.
	public static Match Start(Action setup = null, params string[] menu)
	{
		TestHost.Run("wait 3");
		setup?.Invoke();
		TestHost.More(menu);
		TestHost.More("call LoadScene StartNewSingleMatch", "wait 1");
		return Match;
	}

	public static Match Match => GameObject.Find("Match").GetComponent<Match>();

	// Lets game time pass in steps, the user serving at the pixel whenever it is the user's turn, until done.
	public static bool Until(Func<bool> done, float seconds, string serve = "360 480", float step = 0.5f)
	{
		for (float t = 0; t < seconds; t += step)
		{
			if (done())
				return true;
			if (serve != null && Match.state == Match.State.USER_TEAM_STARTS_POINT)
				TestHost.More("touch " + serve, "release " + serve);
			TestHost.More("wait " + step.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
		return done();
	}

	public static int Points(Match match) => match.matchInfo.result.team1Points + match.matchInfo.result.team2Points;

	// The labels the screen shows, by object path.
	public static Dictionary<string, string> Screen()
	{
		Dictionary<string, string> shown = new Dictionary<string, string>();
		foreach (string line in TestHost.More("screen").Split('\n'))
		{
			int colon = line.IndexOf(": ");
			if (colon > 0)
				shown[line.Substring(0, colon)] = line.Substring(colon + 2).TrimEnd('\r');
		}
		return shown;
	}
}

// Notifications heard by the test, as an Observer hears them.
public class Heard : MonoBehaviour
{
	public static List<string> log = new List<string>();
	public CourtPoint served;

	void OnUserTeamServing(Notification n) { served = (CourtPoint)n.data; }

	void TestFirst(Notification n)
	{
		log.Add(name + " first");
		if (name == "a")
			NotificationCenter.Instance().PostNotification(this, "TestSecond");
	}

	void TestSecond(Notification n) { log.Add(name + " second"); }
}

[Collection("engine")]
public class MatchTests
{
	// Job 3: a single match set up in the pre-match popup and played to its end.
	[Fact]
	public void NewMatchFromThePopupIsPlayedToItsEnd()
	{
		string[] popup = { "call LoadScene NewMatchClick", "call InitalizeSettings setStatsUse True",
			"call InitalizeSettings ShowUserTeamList", "call InitalizeSettings SetUserTeam SERB1A",
			"call InitalizeSettings ShowOpponentTeamList", "call InitalizeSettings SetOpponentTeam CUB@",
			"call InitalizeSettings setUserCourtSide down", "call InitalizeSettings SetFirstServe computer" };
		// The shortest match the popup allows: its fewest points per set and fewest sets.
		IEnumerable<string> shortest = Enumerable.Repeat("call InitalizeSettings setPointsInSet -1", 4)
			.Concat(Enumerable.Repeat("call InitalizeSettings setNumberofSets -1", 4));
		Match match = Play.Start(() => GameControl.control.unlock.stats = true, popup.Concat(shortest).ToArray());
		int stars = GameControl.control.unlock.starsCount;
		Dictionary<string, string> shown = Play.Screen();
		Assert.Equal("RS", shown["MatchBuilder/teamDown"]);
		Assert.Equal("CU", shown["MatchBuilder/teamUp"]);
		Assert.Equal(Match.State.COMPUTER_TEAM_STARTS_POINT, match.state);

		Assert.True(Play.Until(() => match.state == Match.State.END_OF_MATCH, 900, "360 1056"), "match not over");
		Result result = match.matchInfo.result;
		Assert.Equal(3, result.nrPoints);
		Assert.Equal(1, result.nrSets);
		bool won = result.winnerId == match.userTeam.id;
		shown = Play.Screen();
		Assert.Equal(won ? "MATCH WON" : "MATCH LOST", shown["Match/splash/text"]);
		int user = result.team1Id == match.userTeam.id ? result.currentSet.team1Points : result.currentSet.team2Points;
		int opponent = result.currentSet.team1Points + result.currentSet.team2Points - user;
		Assert.Equal(user.ToString(), shown["MatchBuilder/pointsDown"]);
		Assert.Equal(opponent.ToString(), shown["MatchBuilder/pointsUp"]);
		Assert.Equal(won ? "1" : "0", shown["MatchBuilder/setsDown"]);
		Assert.True(Math.Max(user, opponent) >= 3 && Math.Abs(user - opponent) >= 2);

		// The game's own query of finished matches (its database stays open for the whole process).
		MatchDBInfo row = DbHelper.getInstance().GetFinishedMatchesInfo().Find(m => m.id == match.Id());
		Assert.NotNull(row);
		Assert.Equal(result.toString(), row.result);
		Assert.Equal(3, row.nrPoints);
		Assert.Equal(1, row.nrSets);
		Assert.Equal(stars + (won ? Constants.starsForShortMatchWin : 0), GameControl.control.unlock.starsCount);
		Assert.Equal(MatchInfo.Status.FINISHED, GameControl.control.singleMatchInfo.status);
		Assert.Contains("scene: Stats", TestHost.More("key Escape", "wait 1", "screen"));
	}

	// Job 4: a saved single match continues after the program restarts, at its saved score.
	[Fact]
	public void SavedMatchContinuesAtItsScoreAfterARestart()
	{
		Match match = Play.Start();
		Assert.True(Play.Until(() => Play.Points(match) == 1, 120), "no point played");
		TestHost.More("wait 1");
		Dictionary<string, string> before = Play.Screen();
		bool userWon = match.pointWinner == match.userTeam;

		string output = TestHost.Continue("Intro", "wait 3", "call LoadScene ContinueSingleMatch", "click okButton", "wait 1", "screen");
		Assert.Contains("scene: Game", output);
		Dictionary<string, string> after = Play.Screen();
		foreach (string label in new[] { "MatchBuilder/pointsUp", "MatchBuilder/pointsDown", "MatchBuilder/teamUp", "MatchBuilder/teamDown" })
			Assert.Equal(before[label], after[label]);
		Assert.Equal(userWon ? Match.State.USER_TEAM_STARTS_POINT : Match.State.COMPUTER_TEAM_STARTS_POINT, Play.Match.state);
	}

	// Job 5: Escape pauses the match, Continue resumes it, and leaving goes back to the menu.
	[Fact]
	public void PauseResumeAndLeaveTheMatch()
	{
		Match match = Play.Start();
		Pause pause = GameObject.Find("Pause").GetComponent<Pause>();
		TestHost.More("key Escape", "wait 1", "touch 360 480", "release 360 480", "wait 1");
		Assert.True(pause.PausePanel.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(Match.State.USER_TEAM_STARTS_POINT, match.state);

		TestHost.More("call Pause Continue", "touch 360 480", "release 360 480", "wait 1");
		Assert.False(pause.PausePanel.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotEqual(Match.State.USER_TEAM_STARTS_POINT, match.state);

		string output = TestHost.More("key Escape", "wait 0.5", "call Pause StartTransitionToMainMenu", "wait 1", "screen");
		Assert.Contains("interstitial shown", output);
		Assert.Contains("scene: Menu", output);
		Assert.Equal(1f, Time.timeScale);
	}

	// Job 6: a close call the user challenges: a bad challenge keeps the point and costs one
	// challenge, a good one gives the point and keeps the count. The floor contact is made as
	// Ball makes it (the called spot beside the actual one), and the first commit's test switch
	// decides the replay.
	[Fact]
	public void ChallengeOnACloseCall()
	{
		Match match = Play.Start(() => GameControl.control.unlock.challenge = true, "call LoadScene NewMatchClick", "call InitalizeSettings setChallengeUse True");
		ChallengeManager challenge = GameObject.Find("ChallengeManager").GetComponent<ChallengeManager>();
		ChallengeController dialog = GameObject.Find("ChallengeController").GetComponent<ChallengeController>();
		challenge.testMode = true;
		int user = match.userTeam.id;
		Assert.Equal(2, match.matchInfo.result.GetChallengesLeft(user));

		// The user's serve is called out beyond the far end line though it landed in.
		challenge.decideChallenge = 0;
		Assert.True(Play.Until(() => match.state == Match.State.USER_TEAM_SERVED, 10, step: 0.1f));
		Land(match.ball, new Vector3(4.5f, 0.05f, 0f), new Vector3(4.5f, -0.2f, 0f));
		Assert.DoesNotContain("error", TestHost.More("click challengeBtn1", "wait 9", "click buttonOk", "wait 0.1"));
		Assert.False(dialog.IsActive());
		Assert.Equal(1, match.matchInfo.result.GetChallengesLeft(user));
		Assert.Equal(0, match.matchInfo.result.team1Points);
		Assert.Equal(1, match.matchInfo.result.team2Points);
		Assert.StartsWith("C1 ", Play.Screen()["MatchBuilder/rotationUp"]);

		// The computer's serve is called in at the user's end line though it landed out.
		challenge.decideChallenge = 1;
		Assert.True(Play.Until(() => match.state == Match.State.COMPUTER_TEAM_SERVED, 10, null, 0.1f));
		Land(match.ball, new Vector3(4.5f, 18.3f, 0f), new Vector3(4.5f, 18.0f, 0f));
		TestHost.More("click challengeBtn1", "wait 9", "click buttonOk", "wait 0.1");
		Assert.Equal(1, match.matchInfo.result.GetChallengesLeft(user));
		Assert.Equal(1, match.matchInfo.result.team1Points);
		Assert.Equal(1, match.matchInfo.result.team2Points);
		Assert.True(Play.Until(() => match.state == Match.State.USER_TEAM_STARTS_POINT, 6, null));
	}

	// Job 12 into job 6: the ball type chosen in the Settings shows on the match ball and on the challenge replay's ball.
	[Fact]
	public void ChosenBallTypeShowsOnTheChallengeBall()
	{
		Shell.Returning("wait 3", "call InitalizeSettings ShowBallTypeList", "call InitalizeSettings setBallType Italian",
			"call LoadScene StartNewSingleMatch", "wait 1");
		ChallengeController dialog = GameObject.Find("ChallengeController").GetComponent<ChallengeController>();
		Assert.Equal("spriteItalian", Play.Match.ball.GetComponent<SpriteRenderer>().sprite?.name);
		Assert.Equal("spriteItalian", dialog.ballChalenge.GetComponent<SpriteRenderer>().sprite?.name);
	}

	// The ball's first floor contact, as Ball.FixedUpdate records it: the actual spot, the called spot, the post.
	static void Land(Ball ball, Vector3 actual, Vector3 called)
	{
		ball.Reset();
		ball.floorHit.GetFloorHitLocation(actual);
		ball.floorHitLocation = new CourtPoint(called);
		ball.floorHitMoveVector = new Vector3(0f, called.y > 9f ? 5f : -5f, -3f);
		NotificationCenter.Instance().PostNotification(ball, Event.BALL_FLOOR_HIT);
	}

	// Job 7: with shot control owned and on, the serve is fired on release and the power held
	// changes the shot: more power, a flatter ball. Both serves are made by the same server with
	// the same scatter, the match being left and continued in between.
	[Fact]
	public void ShotControlPowerChangesTheServe()
	{
		Match match = Play.Start(() => GameControl.control.unlock.shotControl = true, "call LoadScene NewMatchClick", "call InitalizeSettings setShotControlUse True");
		Heard heard = new GameObject("heard").AddComponent<Heard>();
		NotificationCenter.Instance().AddObserver(heard, Event.USER_TEAM_SERVING);
		float weakLevel = Serve(match, "0.02"), weakAngle = heard.served.ballAngle;
		Assert.Equal(Match.State.USER_TEAM_SERVING, match.state);

		TestHost.More("call Pause StartTransitionToMainMenu", "wait 1", "call LoadScene SetHideContinueWarning True", "call LoadScene ContinueSingleMatch", "wait 1");
		match = Play.Match;
		heard = new GameObject("heard").AddComponent<Heard>();
		NotificationCenter.Instance().AddObserver(heard, Event.USER_TEAM_SERVING);
		float strongLevel = Serve(match, "0.12"), strongAngle = heard.served.ballAngle;
		Assert.True(strongLevel > weakLevel + 0.2f, weakLevel + " " + strongLevel);
		Assert.True(strongAngle < weakAngle, weakAngle + " " + strongAngle);
	}

	static float Serve(Match match, string hold)
	{
		Assert.Equal(Match.State.USER_TEAM_STARTS_POINT, match.state);
		UnityEngine.Random.InitState(5);
		TestHost.More("touch 360 141", "wait " + hold);
		Assert.Equal(ShotControl.State.CHANGING, match.shotControl.GetState());
		Assert.Equal(Match.State.USER_TEAM_STARTS_POINT, match.state);
		UnityEngine.Random.InitState(6);
		TestHost.More("release 360 141");
		Assert.Equal(ShotControl.State.FIXED_LEVEL, match.shotControl.GetState());
		return match.shotControl.current_level;
	}
}
