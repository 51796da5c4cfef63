using System.IO;
using UnityEngine;
using Xunit;

// Job 1: the start. The program starts as the README says: the intro, then the menu.
[Collection("engine")]
public class StartTests
{
	[Fact]
	public void IntroGoesOnToTheMenu()
	{
		string output = TestHost.Run("wait 3", "screen");
		Assert.Contains("scene: Menu", output);
	}
}
