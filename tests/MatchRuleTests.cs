/*
 * Checks the rules the game plays by, through its own classes: set and match scoring in Result,
 * the rally winner from the landing spot and last toucher, the per-object seeded draws, the
 * weighted hit-scenario choice, the six rotations, number reading under a decimal-comma culture, a
 * run toward the ball, alma timing and notification dispatch. Most tests take a running match from
 * Play.Start and set its ball, players or teams directly before calling the rule under test. The
 * scoring and notification tests only start the program with TestHost.Run. The engine collection
 * keeps xUnit from running these tests in parallel with the others in it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The match rules the jobs rest on, through the game's own classes in a running match.
[Collection("engine")]
public class MatchRuleTests
{
	/// <summary>
	/// Calls result.update(teamId) once per point, so zero or negative points leave the result
	/// unchanged.
	/// </summary>
	static void Score(Result result, int teamId, int points)
	{
		for (int i = 0; i < points; i++)
			result.update(teamId);
	}

	/// <summary>
	/// As the asserted results show, Result(1, 2, 3, 25, true) is a match between teams 1 and 2
	/// that is won at three sets, with 25-point sets and a fifth set to 15; every set also needs a
	/// two-point lead.
	/// </summary>
	[Fact]
	public void SetsEndAtTargetWithTwoPointLeadAndTheDecidingSetGoesTo15()
	{
		TestHost.Run();
		Result result = new Result(1, 2, 3, 25, true);
		Score(result, 1, 15);
		Assert.False(result.IsEndOfSet());
		// After 15:0, these make it 25:24. The target is reached but the lead is one, so it is set
		// point and the set goes on.
		Score(result, 2, 24);
		Score(result, 1, 10);
		Assert.True(result.IsSetPoint());
		Assert.False(result.IsEndOfSet());
		// 26:24 ends the set, gives team 1 the set and starts the next set at 0:0.
		result.update(1);
		Assert.True(result.IsEndOfSet());
		Assert.Equal(1, result.team1Sets);
		Assert.Equal(0, result.currentSet.team1Points + result.currentSet.team2Points);
		// Sets two to four go 0:25, 25:0 and 0:25, making it 2:2. Then 14:13 in the fifth set is
		// match point.
		Score(result, 2, 25);
		Score(result, 1, 25);
		Score(result, 2, 25);
		Score(result, 1, 14);
		Score(result, 2, 13);
		Assert.True(result.IsMatchPoint());
		Assert.False(result.IsEndOfMatch());
		// 15:13 ends the deciding set and the match, because that set runs to 15.
		result.update(1);
		Assert.True(result.IsEndOfMatch());
		Assert.Equal(1, result.winnerId);
		Assert.Equal(2, result.loserId);
		Assert.Equal(5, result.sets.Count);
		Assert.Equal("3:2 (26:24,0:25,25:0,0:25,15:13)", result.toString());
		// GetPreviousResult is the state before the last update: 14:13 in the fifth set, with the
		// match still open.
		Assert.Equal(14, result.GetPreviousResult().currentSet.team1Points);
		Assert.False(result.GetPreviousResult().IsEndOfMatch());

		// With other set lengths the deciding set keeps its length.
		Result short21 = new Result(1, 2, 2, 21, true);
		// This is a best of three at 21. After 21:0 and 0:21, 15:0 in the deciding set does not
		// end it, while 21:0 does.
		Score(short21, 1, 21);
		Score(short21, 2, 21);
		Score(short21, 1, 15);
		Assert.False(short21.IsEndOfMatch());
		Score(short21, 1, 6);
		Assert.True(short21.IsEndOfMatch());
	}

	/// <summary>
	/// The user is on the UP side, which holds y above 9 on the 9 by 18 court. A landing inside the
	/// lines scores for the team on the other half from the landing, and y 9 counts to the lower
	/// half. A landing outside scores against lastTouchedBy.
	/// </summary>
	[Fact]
	public void PointGoesByTheLandingWithinTheLinesElseAgainstTheLastToucher()
	{
		Match match = Play.Start();
		Assert.Equal(Court.Side.UP, match.userTeam.side);
		Player user = match.userTeam.currentRotation.GetServer(), opponent = match.opponentTeam.currentRotation.GetServer();
		// The lines carry a margin. Landings 0.1 beyond them, such as (-0.1, -0.1) or (9.1, 18.1),
		// still count in. Landings 0.15 or more beyond, such as (9.15, 4.5), count out.
		var cases = new (float x, float y, Player lastTouch, Team winner)[]
		{
			(4.5f, 4.5f, user, match.userTeam),
			(-0.1f, -0.1f, user, match.userTeam),
			(9.1f, 9f, opponent, match.userTeam),
			(4.5f, 9.01f, user, match.opponentTeam),
			(9.1f, 18.1f, opponent, match.opponentTeam),
			(9.15f, 4.5f, user, match.opponentTeam),
			(4.5f, -0.15f, opponent, match.userTeam),
			(4.5f, 18.15f, opponent, match.userTeam),
			(-0.2f, 12f, user, match.opponentTeam),
		};
		foreach (var c in cases)
		{
			match.ball.floorHitLocation = new CourtPoint(new Vector3(c.x, c.y, 0f));
			match.ball.lastTouchedBy = c.lastTouch;
			Assert.True(c.winner == match.DeterminePointWinner(), c.x + ", " + c.y);
		}
	}

	[Fact]
	public void SeededDrawsRepeatPerUserAndCounterAndIgnoreUserInputDraws()
	{
		Match match = Play.Start();
		Ball ball = match.ball;
		Player player = match.userTeam.currentRotation.GetServer();
		// Each ResetRandomIncrement restarts the ball's sequence, so the next ball draw repeats
		// drawn[0].
		ball.ResetRandomIncrement();
		float[] drawn = { RandomGenerator.GetRange(0f, 1f, ball), RandomGenerator.GetRange(0f, 1f, ball), RandomGenerator.GetRange(0f, 1f, ball) };
		Assert.Equal(3, drawn.Distinct().Count());
		ball.ResetRandomIncrement();
		Assert.Equal(drawn[0], RandomGenerator.GetRange(0f, 1f, ball));
		// Draws passed true, from the ball or the player, do not advance the ball's sequence, so
		// the next ball draw is still drawn[1].
		RandomGenerator.GetRange(0f, 1f, ball, true);
		RandomGenerator.GetRange(0f, 1f, player, true);
		Assert.Equal(drawn[1], RandomGenerator.GetRange(0f, 1f, ball));
		// Resetting the player's counter leaves the ball's untouched. The player's first draw also
		// differs from the ball's, so each object draws its own sequence.
		player.ResetRandomIncrement();
		Assert.Equal(drawn[2], RandomGenerator.GetRange(0f, 1f, ball));
		Assert.NotEqual(drawn[0], RandomGenerator.GetRange(0f, 1f, player));
		float scaled = RandomGenerator.GetRange(2f, 4f, player);
		Assert.InRange(scaled, 2f, 4f);

		// The next point draws a new sequence.
		match.matchInfo.result.update(match.userTeam.id);
		ball.ResetRandomIncrement();
		Assert.NotEqual(drawn[0], RandomGenerator.GetRange(0f, 1f, ball));
	}

	[Fact]
	public void HitScenarioIsChosenByCumulativeWeight()
	{
		Match match = Play.Start();
		Player player = match.userTeam.currentRotation.GetServer();
		ArrayList scenarios = ProbabilityCalculator.GetHitScenariosForTest()[HitScenario.TYPE_FIRST_BALL][3];
		HashSet<string> chosen = new HashSet<string>();
		// For each of 40 offsets into the player's sequence, the expected scenario is the first
		// whose running sum of probability reaches the draw. For example, with 0.2, 0.5 and 0.3 a
		// draw of 0.6 passes 0.2 and stops at 0.7, which picks the second.
		for (int skip = 0; skip < 40; skip++)
		{
			player.ResetRandomIncrement();
			for (int i = 0; i < skip; i++)
				RandomGenerator.GetRange(0f, 1f, player);
			float draw = RandomGenerator.GetRange(0f, 1f, player);
			HitScenario expected = null;
			float sum = 0f;
			foreach (HitScenario scenario in scenarios)
				if (expected == null && draw <= (sum += scenario.probability))
					expected = scenario;
			// Repeating the reset and the skipped draws makes the player's next draw equal to
			// draw, and the test relies on GetHitLocation taking that draw.
			player.ResetRandomIncrement();
			for (int i = 0; i < skip; i++)
				RandomGenerator.GetRange(0f, 1f, player);
			Assert.NotNull(ProbabilityCalculator.GetHitLocation(HitScenario.TYPE_FIRST_BALL, player));
			Assert.Same(expected, ProbabilityCalculator.lastHitScenario);
			chosen.Add(expected.name);
		}
		// At least three distinct picks show that the choice follows the draw rather than sticking
		// on one entry.
		Assert.True(chosen.Count >= 3);
	}

	/// <summary>
	/// Each rotation must seat all six players in positions 1 to 6. The next rotation, wrapping to
	/// the first, holds at position p this rotation's position p % 6 + 1, so position 2 moves to 1
	/// and position 1 moves to 6.
	/// </summary>
	[Fact]
	public void AllSixRotationsLoadAndFollowTheRotationOrder()
	{
		Match match = Play.Start();
		Team team = match.userTeam;
		List<Rotation> rotations = Rotation.LoadRotations(team);
		Player[] six = { team.f_setter, team.f_left_hitter_1, team.f_left_hitter_2, team.f_middle_blocker_1, team.f_middle_blocker_2, team.f_right_hitter };
		MovingPattern.PatternType[] unused = { MovingPattern.PatternType.ATACK_FROM_ZONE_5,
			MovingPattern.PatternType.PREPARING_DEFENCE_FROM_ZONE_1_ATTACK, MovingPattern.PatternType.PREPARING_DEFENCE_FROM_ZONE_5_ATTACK };
		Assert.Equal(6, rotations.Count);
		for (int i = 0; i < 6; i++)
		{
			Rotation rotation = rotations[i], next = rotations[(i + 1) % 6];
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, rotation.standardPlayers.Keys.OrderBy(k => k));
			Assert.True(six.All(p => rotation.standardPlayers.ContainsValue(p)), "rotation " + (i + 1));
			for (int position = 1; position <= 6; position++)
				Assert.Same(rotation.standardPlayers[position % 6 + 1], next.standardPlayers[position]);
			// Attackers exist for zones 1, 2, 3, 4 and 6 only, and the setter is never among them.
			Assert.Equal(new[] { 1, 2, 3, 4, 6 }, rotation.attackerFromZone.Keys.OrderBy(k => k));
			Assert.DoesNotContain(team.f_setter, rotation.attackerFromZone.Values);
			// These calls carry no asserts. They pass when CheckLibero and SetPlayerLocations run
			// without throwing for every pattern except those in unused.
			rotation.CheckLibero(team, false);
			foreach (MovingPattern.PatternType pattern in System.Enum.GetValues(typeof(MovingPattern.PatternType)))
				if (!unused.Contains(pattern))
					rotation.SetPlayerLocations(pattern);
		}
	}

	// The rotation files, the players' serve positions and the jersey colours hold dotted decimals; a system whose
	// culture writes a decimal comma reads them the same.
	[Fact]
	public void DottedDecimalsReadTheSameUnderADecimalCommaCulture()
	{
		Match match = Play.Start();
		Team team = match.userTeam;
		Player server = team.currentRotation.GetServer();
		float serveLeft = server.getServePositionLeft(), serveBack = server.getServePositionBack();
		Color jersey = DbHelper.getInstance().GetTeamsFromDB().First(t => t.id == team.id).jersey_color;
		// dotted is read under the test's own culture before the switch, and comma is read after
		// it.
		List<Rotation> dotted = Rotation.LoadRotations(team), comma;
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// InvariantCulture is read-only, so a clone of it is given a comma decimal separator and a
		// dot group separator to act as a decimal-comma culture.
		System.Globalization.CultureInfo german = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
		german.NumberFormat.NumberDecimalSeparator = ",";
		german.NumberFormat.NumberGroupSeparator = ".";
		System.Globalization.CultureInfo.CurrentCulture = german;
		try
		{
			comma = Rotation.LoadRotations(team);
			Assert.Equal(serveLeft, server.getServePositionLeft());
			Assert.Equal(serveBack, server.getServePositionBack());
			Assert.Equal(jersey, DbHelper.getInstance().GetTeamsFromDB().First(t => t.id == team.id).jersey_color);
		}
		finally
		{
			System.Globalization.CultureInfo.CurrentCulture = culture;
		}
		MovingPattern.PatternType[] patterns = { MovingPattern.PatternType.RECEIVING_SERVE_FROM_RIGHT,
			MovingPattern.PatternType.ATTACK_FIRST_BALL, MovingPattern.PatternType.ATACK_FROM_ZONE_3_ALMA };
		// For each rotation and three patterns, every player location must match between the two
		// reads. The ?. operator covers locations without spLeft.
		for (int i = 0; i < 6; i++)
		{
			dotted[i].CheckLibero(team, false);
			comma[i].CheckLibero(team, false);
			foreach (MovingPattern.PatternType pattern in patterns)
			{
				dotted[i].SetPlayerLocations(pattern);
				comma[i].SetPlayerLocations(pattern);
				foreach (int position in dotted[i].currentMovingPattern.playerLocations.Keys)
				{
					PlayerLocation expected = dotted[i].currentMovingPattern.playerLocations[position];
					PlayerLocation actual = comma[i].currentMovingPattern.playerLocations[position];
					Assert.Equal(expected.sp.vector, actual.sp.vector);
					Assert.Equal(expected.sp.Heading, actual.sp.Heading);
					Assert.Equal(expected.spLeft?.vector, actual.spLeft?.vector);
					Assert.Equal(expected.spLeft?.Heading, actual.spLeft?.Heading);
				}
			}
		}
		// Two equal reads could both be wrong in the same way, so one read value is pinned to
		// exact numbers.
		dotted[0].SetPlayerLocations(MovingPattern.PatternType.RECEIVING_SERVE_FROM_RIGHT);
		Assert.Equal(new Vector3(7.6f, 3.4f, 0f), dotted[0].currentMovingPattern.playerLocations[2].sp.vector);
		Assert.Equal(3.79f, dotted[0].currentMovingPattern.playerLocations[2].sp.Heading);
	}

	// A hitter running toward the ball ends at the sideways offset from it, even when it starts nearer the ball
	// than that offset.
	[Fact]
	public void RunTowardTheBallFromCloserThanTheSidewaysOffset()
	{
		// The hitter starts about 0.32 from the ball spot (the square root of 0.3² + 0.1²), which
		// is less than the 0.6 passed. The result must be a real number within 0.7 of the ball
		// spot.
		Match match = Play.Start();
		Player hitter = match.userTeam.currentRotation.GetQuickHitter();
		SidePoint from = new SidePoint(hitter.X(), hitter.Y());
		SidePoint ballSpot = new SidePoint(hitter.X() + 0.3f, hitter.Y() + 0.1f);
		SidePoint spot = OffsetCalculator.GetLocationWithOffset(from, ballSpot, match.ball, 0.6f, 0.2f,
			PlayerMove.RotationType.RUN_TOWARD_BALL, match.userTeam.side);
		Assert.False(float.IsNaN(spot.vector.x) || float.IsNaN(spot.vector.y), spot.vector.ToString());
		Assert.True((spot.vector - ballSpot.vector).magnitude < 0.7f, spot.vector.ToString());
	}

	// The quick hitter asked for the alma starts the run when 0.6 s of the ball's flight are left, before the quick
	// set's 0.53 s.
	[Fact]
	public void AlmaRunStartsWhenSixTenthsOfTheFlightAreLeft()
	{
		Match match = Play.Start();
		Team team = match.userTeam;
		Player hitter = team.currentRotation.GetQuickHitter();
		SidePoint alma = new SidePoint(hitter.X() + 1.5f, hitter.Y() + 0.5f);
		team.userSelectedAttack = Attack.GetByType(Attack.AttackType.ZONE3_ALMA);
		// With 1.0 s of flight set, the alma run should begin once about 0.4 s have passed.
		match.ball.remainingTravelingTime = 1.0;
		hitter.SetDesiredState(Transition.QUICKSET, new Dictionary<Parameter.ParameterType, object> {
			{ Parameter.ParameterType.QUICK_SET_START_LOCATION, new SidePoint(hitter.X(), hitter.Y()) },
			{ Parameter.ParameterType.QUICK_SET_FINAL_LOCATION, new SidePoint(hitter.X() + 0.5f, hitter.Y() + 0.5f) },
			{ Parameter.ParameterType.ALMA_FINAL_LOCATION, alma } });
		Assert.Equal(PlayerStateID.QUICKSET, hitter.StateID());
		// Game time advances in 0.02 s steps until the destination becomes the alma spot or the
		// flight runs out, which ends the loop either way. The 0.56 to 0.62 range leaves a few
		// steps of slack around 0.6.
		while (hitter.State().destination != alma && match.ball.remainingTravelingTime > 0)
			TestHost.More("wait 0.02");
		Assert.InRange(match.ball.remainingTravelingTime, 0.56, 0.62);
	}

	[Fact]
	public void NotificationsAreDispatchedAtOnceInRegistrationOrder()
	{
		TestHost.Run();
		// Heard.log is static and shared, so it is cleared first.
		Heard.log.Clear();
		Heard a = new GameObject("a").AddComponent<Heard>(), b = new GameObject("b").AddComponent<Heard>();
		NotificationCenter center = NotificationCenter.Instance();
		center.AddObserver(a, "TestFirst");
		center.AddObserver(b, "TestFirst");
		center.AddObserver(b, "TestSecond");
		// a is registered twice for TestFirst yet is logged once, so a repeat registration adds
		// nothing.
		center.AddObserver(a, "TestFirst");
		// a's handler posts TestSecond while TestFirst is still being sent, and b hears it at
		// once, before its own TestFirst: a first, b second, b first.
		center.PostNotification(null, "TestFirst");
		Assert.Equal(new[] { "a first", "b second", "b first" }, Heard.log);

		Object.Destroy(a.gameObject);
		// The wait lets the destroy take effect, after which only b hears TestFirst.
		TestHost.More("wait 0.1");
		Heard.log.Clear();
		center.PostNotification(null, "TestFirst");
		Assert.Equal(new[] { "b first" }, Heard.log);
	}
}
