// Stand-in for the Google Mobile Ads (AdMob) Unity SDK: ads load at once without any network, a
// shown interstitial closes at once, a shown rewarded ad reports its reward and closes.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Top, Bottom }

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class AdErrorEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Nothing loads or appears here, unlike the SDK's banner, which requests and displays an ad.
	/// </summary>
	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd(AdRequest request) { }
		public void Show() { }
		public void Hide() { }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdClosed;
		bool loaded;
		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
		public void Destroy() { loaded = false; }
	}

	public class RewardedAd
	{
		public event EventHandler<Reward> OnUserEarnedReward;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<AdErrorEventArgs> OnAdFailedToShow;
		bool loaded;
		public RewardedAd(string adUnitId) { }
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }
		public void Show()
		{
			if (!loaded)
			{
				OnAdFailedToShow?.Invoke(this, new AdErrorEventArgs());
				return;
			}
			loaded = false;
			// A fixed reward; the SDK reports the ad unit's configured one.
			OnUserEarnedReward?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
