using UnityEngine;
using Xunit;

// Jobs 1 and 2: the first run, and moving about the menu.
[Collection("engine")]
public class MenuTests
{
	// Job 1, first run: the menu opens on the language page; the choice starts the tutorial, and the next
	// start goes straight to the main page in that language.
	[Fact]
	public void FirstRunAsksTheLanguageThenPlaysTheTutorial()
	{
		TestHost.Run("wait 3");
		MenuControl menu = Shell.Active<MenuControl>();
		Assert.True(menu.languageSelection.activeInHierarchy);
		Assert.False(menu.mainPage.activeSelf);

		string output = TestHost.More("call SetLanguageFirstTime setLanguage German", "wait 2", "screen");
		Assert.Contains("scene: GameTutorial", output);

		output = TestHost.Continue("Intro", "wait 3", "screen");
		menu = Shell.Active<MenuControl>();
		Assert.True(menu.mainPage.activeSelf);
		Assert.False(menu.languageSelection.activeInHierarchy);
		Assert.Contains("tournamentTypeObject/DropDown/Value: Liga (Einfachrunde)", output);
	}

	// Job 2: pages move; the back key leaves the language page for the main page, and on the main page it
	// ends the program.
	[Fact]
	public void PagesMoveAndTheBackKeyQuitsFromTheMainPage()
	{
		TestHost.Run("wait 3", "call MenuControl SetHorizontalSnapPosition 4");
		Assert.Equal(4, Shell.Active<MenuControl>().horizontalScrollSnap.CurrentPage);

		string output = TestHost.More("key Escape", "screen");
		Assert.True(Shell.Active<MenuControl>().mainPage.activeSelf);
		Assert.Contains("MainPage/starCount: 0", output);
		Assert.False(Shell.Active<MainPageControl>().continueSingleGame.interactable);
		Assert.False(Engine.QuitRequested);

		output = TestHost.More("key Escape", "screen");
		Assert.True(Engine.QuitRequested);
		Assert.DoesNotContain("scene:", output);
	}
}
