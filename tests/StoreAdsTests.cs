using Xunit;

// Jobs 14 to 16: the Store, Unlock and More pages, the rewarded video, banners and interstitials.
[Collection("engine")]
public class StoreAdsTests
{
	static int MenuPage()
	{
		return Shell.Active<MenuControl>().horizontalScrollSnap.CurrentPage;
	}

	// Job 14: the Store opened from a Settings row scrolls to that item (Libero: 2 pages on), opened from the
	// menu it shows its first page; Unlock and More open; the back button returns to the menu's first page.
	[Fact]
	public void StoreUnlockAndMorePagesOpenAndGoBack()
	{
		string output = Shell.Returning("wait 3", "call InitalizeSettings OpenStorePageLibero", "wait 0.5", "screen");
		Assert.Contains("scene: Store", output);
		Assert.Equal(3, Shell.Active<StoreMenuControl>().hss.CurrentPage);

		output = TestHost.More("call Language ShowMainMenu", "wait 0.5", "screen");
		Assert.Contains("scene: Menu", output);
		Assert.Equal(1, MenuPage());

		TestHost.More("call MenuControl ShowStorePage", "wait 0.5");
		Assert.Equal(1, Shell.Active<StoreMenuControl>().hss.CurrentPage);

		Assert.Contains("scene: Unlock", TestHost.More("call Language ShowMainMenu", "wait 0.5", "call MenuControl ShowUnlockPage", "wait 0.5", "screen"));
		Assert.Contains("scene: MoreAndroid", TestHost.More("call Language ShowMainMenu", "wait 0.5", "call MenuControl ShowMorePage", "wait 0.5", "screen"));
		Assert.Contains("scene: Menu", TestHost.More("call Language ShowMainMenu", "wait 0.5", "screen"));
	}

	// Job 15: the video page shows the rewarded video; the reward is a star, on the main page and kept.
	[Fact]
	public void RewardedVideoGivesAStar()
	{
		string output = Shell.Returning("wait 3", "call MenuControl ShowVideoPage", "wait 0.5", "screen");
		Assert.Contains("scene: VideoAds", output);
		Assert.Contains(": You earned 1 star!", output);
		Assert.True(Shell.Active<GoogleVideoAds>().star.activeSelf);

		output = TestHost.More("call GoogleVideoAds OKButton", "wait 0.5", "screen");
		Assert.Contains("MainPage/starCount: 1", output);
		Assert.Contains("MainPage/starCount: 1", TestHost.Continue("Intro", "wait 3", "screen"));
	}

	// Job 16: a match shows a banner, and leaving it an interstitial, unless no-ads is owned (the test's own
	// setup of the saved unlock); then the menu keeps no gap for the banner either.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void BannerAndInterstitialOnlyWithoutNoAds(bool noAds)
	{
		Shell.Returning("wait 3");
		GameControl.control.unlock.noAds = noAds;
		GameControl.control.SaveUnlockItems();

		string output = TestHost.Continue("Intro", "wait 3", "call LoadScene StartNewSingleMatch", "wait 2", "screen",
			"call Pause StartTransitionToMainMenu", "wait 0.5", "screen");
		Assert.Contains("scene: Game", output);
		Assert.Contains("scene: Menu", output);
		Assert.Equal(!noAds, output.Contains("AdMob: banner shown"));
		Assert.Equal(!noAds, output.Contains("AdMob: interstitial shown"));
		Assert.Equal(noAds, Shell.Active<CanvasAdMask>() == null);
	}
}
