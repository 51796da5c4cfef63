/*
 * Wraps the Google Mobile Ads banner, interstitial and rewarded video for the game. A rewarded
 * video is requested in Awake and rebuilt after every close or failed show, so one is usually
 * loading or ready. Banner and interstitial requests stop early when NoAds finds either purchase
 * flag on GameControl. An interstitial's caller is a Pause whose ExitFromGameScene runs once the
 * ad closes, or right away when no ad is shown. A rewarded caller is held only until its video
 * closes or fails, and each ad event is passed on to it.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Lives on the "AdsSingleton" object. Banner and interstitial are left out when no-ads is owned;
/// rewarded videos stay, as they earn stars.
/// </summary>
public class AdMobControl : MonoBehaviour {

	const string BANNER_ID = "ca-app-pub-3940256099942544/6300978111";
	const string INTERSTITIAL_ID = "ca-app-pub-3940256099942544/1033173712";
	const string REWARDED_ID = "ca-app-pub-3940256099942544/5224354917";

	/// <summary>
	/// Created on the first LoadBanner and then reused; HideBanner only hides it, so a later
	/// LoadBanner loads a new ad into the same view.
	/// </summary>
	private BannerView bannerView;
	private InterstitialAd interstitial;
	private RewardedAd rewardedAd;
	/// <summary>
	/// Set by ShowRewarderAd and cleared on close or failure; an event arriving while it is null is
	/// dropped.
	/// </summary>
	private IAdMobCaller rewardedCaller;
	private Pause interstitialCaller;

	void Awake() {
		RequestRewardedAd();
	}

	bool NoAds() {
		return GameControl.control.store.noAdsPurchased || GameControl.control.unlock.noAds;
	}

	static AdRequest NewRequest() {
		return new AdRequest.Builder().Build();
	}

	public void LoadBanner() {
		if (NoAds()) {
			Debug.Log("AdMob: no ads owned, no banner");
			return;
		}
		if (bannerView == null) {
			bannerView = new BannerView(BANNER_ID, AdSize.SmartBanner, AdPosition.Bottom);
		}
		bannerView.LoadAd(NewRequest());
		bannerView.Show();
		Debug.Log("AdMob: banner shown");
	}

	public void HideBanner() {
		if (bannerView != null) {
			bannerView.Hide();
			Debug.Log("AdMob: banner hidden");
		}
	}

	public void RequestInterstitial() {
		if (NoAds()) {
			return;
		}
		// Destroying any earlier interstitial first keeps only one alive, and the close handler is
		// attached before loading begins.
		DestroyInterstitial();
		interstitial = new InterstitialAd(INTERSTITIAL_ID);
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.LoadAd(NewRequest());
	}

	public bool IsInterstitalLoaded() {
		return interstitial != null && interstitial.IsLoaded();
	}

	/// <summary>
	/// Shows the interstitial once per match; the caller leaves the game scene when it closes.
	/// </summary>
	public void ShowInterstitial(Pause caller) {
		// Each early-out still calls ExitFromGameScene, so the caller leaves the scene whether or
		// not an ad shows. The flag is cleared before Show, so a second call skips straight to the
		// exit until something sets it true again.
		if (!GameControl.control.showInterstitial || NoAds() || !IsInterstitalLoaded()) {
			caller.ExitFromGameScene();
			return;
		}
		GameControl.control.showInterstitial = false;
		interstitialCaller = caller;
		Debug.Log("AdMob: interstitial shown");
		interstitial.Show();
	}

	void HandleInterstitialClosed(object sender, EventArgs args) {
		// The field is read and cleared before the exit, so it stops holding the Pause once the ad
		// is closed.
		Pause caller = interstitialCaller;
		interstitialCaller = null;
		DestroyInterstitial();
		if (caller != null) {
			caller.ExitFromGameScene();
		}
	}

	public void DestroyInterstitial() {
		if (interstitial != null) {
			interstitial.Destroy();
			interstitial = null;
		}
	}

	void RequestRewardedAd() {
		rewardedAd = new RewardedAd(REWARDED_ID);
		rewardedAd.OnUserEarnedReward += (sender, reward) => {
			if (rewardedCaller != null) rewardedCaller.HandleUserEarnedReward(reward.Type, reward.Amount);
		};
		rewardedAd.OnAdClosed += (sender, args) => {
			if (rewardedCaller != null) rewardedCaller.HandleRewardedAdClosed();
			rewardedCaller = null;
			// A fresh RewardedAd replaces the one that closed, since each instance is shown only
			// once.
			RequestRewardedAd();
		};
		rewardedAd.OnAdFailedToShow += (sender, args) => {
			if (rewardedCaller != null) rewardedCaller.HandleRewardedAdFailedToShow();
			rewardedCaller = null;
			RequestRewardedAd();
		};
		rewardedAd.LoadAd(NewRequest());
	}

	public bool isRewardedAdReady() {
		return rewardedAd != null && rewardedAd.IsLoaded();
	}

	public void ShowRewarderAd(IAdMobCaller caller) {
		rewardedCaller = caller;
		Debug.Log("AdMob: rewarded video shown");
		rewardedAd.Show();
	}

	/// <summary>
	/// Height in pixels of a smart banner: 32, 50 or 90 dp by the screen's height in dp.
	/// </summary>
	public static float GetSmartBannerHeight() {
		// With dpi 320 the scale is 2; a screen 1280 pixels high is 640 dp, which gets a 50 dp
		// banner, 100 pixels. A dpi of 0 (unknown) treats pixels as dp.
		float scale = Screen.dpi > 0 ? Screen.dpi / 160f : 1f;
		float heightDp = Screen.height / scale;
		float bannerDp = heightDp <= 400 ? 32 : (heightDp <= 720 ? 50 : 90);
		return bannerDp * scale;
	}
}
