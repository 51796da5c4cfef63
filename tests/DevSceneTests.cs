using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Jobs 20 and 21: the developer's screenshot key and test scenes.
[Collection("engine")]
public class DevSceneTests
{
	// Job 20: the 'k' key asks the stand-in for a fourfold screenshot, named by the time, without an error.
	[Fact]
	public void ScreenshotKeyRunsThrough()
	{
		Shell.Returning("wait 3");
		Assert.NotNull(Shell.Active<Screenshot>());
		string output = TestHost.More("key K", "wait 0.1", "screen");
		Assert.Matches("ScreenCapture: .*/screen_\\d{4}-\\d\\d-\\d\\d_\\d\\d-\\d\\d-\\d\\d\\.png \\(x4\\)", output);
		Assert.Contains("scene: Menu", output);
		Assert.DoesNotContain("Exception", output);
		Assert.DoesNotContain("error:", output);
	}

	// Job 21: each developer test scene loads and runs a few seconds without an exception; the hit scenario
	// test lists probabilities adding up to 1, the ball test hits the ball, the movement test's player runs to
	// (5, 5) and stands.
	[Fact]
	public void TestScenesRunWithoutExceptions()
	{
		TestHost.NewDataDir();
		List<string> failed = new List<string>();
		foreach (string scene in new[] { "TestHelper", "TestHitScenario", "TestKretanja", "TestLopte", "TestPancake", "TestServisa",
			"TestSpikeServe", "TestVectorProjection", "TestVektora", "TestVektoraPlayer" })
		{
			string output = TestHost.Continue(scene, scene == "TestKretanja" ? "wait 5" : "wait 3", "screen");
			if (!output.Contains("scene: " + scene) || output.Contains("Exception") || output.Contains("error:"))
				failed.Add(scene + ": " + output);
			if (scene == "TestLopte")
				Assert.True(GameObject.Find("Ball").transform.position.y > 1f);
			if (scene == "TestKretanja")
			{
				Player player = GameObject.Find("player").GetComponent<Player>();
				// Within the distance at which a run counts as arrived.
				Assert.True((player.transform.position - new Vector3(5f, 5f, 0f)).magnitude <= Constants.playerDestinationReachedTreshold);
				Assert.Equal(PlayerStateID.IDLE, player.StateID());
			}
			if (scene == "TestHitScenario")
				Assert.Contains("TOTAL PROBABILITY: 1\n", output);
		}
		Assert.Empty(failed);
	}
}
