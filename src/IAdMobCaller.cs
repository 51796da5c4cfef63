/// <summary>
/// A scene that shows a rewarded ad through AdMobControl and hears how it ended.
/// </summary>
public interface IAdMobCaller {
	void HandleRewardedAdClosed();
	void HandleRewardedAdFailedToShow();
	void HandleUserEarnedReward(string type, double awardAmount);
}
