using UnityEngine;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class GoogleVideoAds : MonoBehaviour, IAdMobCaller 

{
	public DialogOk dialogOk;
	public GameObject star;

	private AdMobControl admobControl;
	/// <summary>
	/// Frame counter for retries: it goes up every frame while no ad is shown, and readiness is
	/// checked when i is 0 or a multiple of 5.
	/// </summary>
	private int i;
	public int rewardQty = 1;
	private bool rewarded = false;
	private bool adShown = false;

	// Use this for initialization
	void Start () 
	{
		GameObject ads = GameObject.Find ("AdsSingleton");
		if (ads != null) 
		{
			admobControl = ads.GetComponent<AdMobControl> ();
			if (admobControl.isRewardedAdReady ()) 
			{
				adShown = true;
				admobControl.ShowRewarderAd (this);
			} else 
			{
				HandleRewardedAdFailedToShow ();
			}
		} else 
		{
			HandleRewardedAdFailedToShow ();
		}

	}
	
	// Update is called once per frame
	public void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OKButton ();
		}
		if (admobControl == null) 
		{
			return;
		}
		if (adShown) 
		{
			return;
		}

		if (!adShown) 
		{
			if (i == 0 || (i % 5) == 0)
			{
				if (admobControl.isRewardedAdReady ()) 
				{
					adShown = true;
					admobControl.ShowRewarderAd (this);
				} 
				else 
				{
					// With a check every fifth frame, giving up takes the failed check at i 105.
					if (i > 100) 
					{
						adShown = true;
						HandleRewardedAdFailedToShow ();
					}
			
				}
			}
			i++;
		}
	}

	public void OKButton()
	{
		SceneManager.LoadScene ("Menu");	
	}

	public void HandleRewardedAdClosed()
	{
		// Closing after a reward has been earned must not bring up the skipped dialog over the
		// reward dialog.
		if (rewarded) {
			return;
		}
		adShown = true;

		dialogOk.Show (LanguageManager.Instance.GetTextValue("Video"), LanguageManager.Instance.GetTextValue("VideoSkipped"));


	}

	public void HandleRewardedAdFailedToShow()
	{
		adShown = true;
		dialogOk.Show (LanguageManager.Instance.GetTextValue("Video"), LanguageManager.Instance.GetTextValue("VideoFailed"));

	}

	public void HandleUserEarnedReward(string type, double awardAmount)
	{
		adShown = true;
		rewarded = true;
		// A single star has its own text; larger amounts build the text as reward, count, "Stars",
		// "!".
		if (rewardQty == 1) {
			dialogOk.Show (LanguageManager.Instance.GetTextValue("Video"), LanguageManager.Instance.GetTextValue("VideoReward1"));
		} else {
			dialogOk.Show (LanguageManager.Instance.GetTextValue("Video"), LanguageManager.Instance.GetTextValue("VideoReward2") + " " + rewardQty + " " + LanguageManager.Instance.GetTextValue("Stars") + "!");
		}
		star.SetActive (true);
		// Stars are only credited and saved if the GameControl object exists; the dialog and star
		// still appear without it.
		if (GameControl.control != null)
		{
			GameControl.control.videoAdsCount++;
			GameControl.control.unlock.starsCount += rewardQty;
			GameControl.control.SaveUnlockItems ();
		}
	}
}
