using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The big message over the court at the end of a point (match point, set point, set or match won
/// or lost) and while a multiplayer match waits for the opponent. Point and set messages go after
/// displayTime seconds; the others stay until Hide. While a challenge dialog is open the message
/// is kept out of its way and comes back once the dialog closes.
/// </summary>
public class Splash : MonoBehaviour
{
	public enum SplashType
	{
		MATCH_WON,
		MATCH_LOST,
		MATCH_POINT,
		SET_POINT,
		SET_WON,
		SET_LOST,
		WAIT_OPPONENT
	}

	public GameObject panel;
	public Text text;
	public float displayTime = 3f;

	private bool showing = false;
	private SplashType type;
	private ChallengeManager challengeManager;
	private float shownTime;

	void Update()
	{
		if (!showing)
		{
			return;
		}
		bool challengeOpen = challengeManager != null && challengeManager.IsActive();
		SetVisible(!challengeOpen);
		if (challengeOpen || !IsTransient(type))
		{
			return;
		}
		shownTime += Time.deltaTime;
		if (shownTime >= displayTime)
		{
			Hide();
		}
	}

	public void Show(Splash.SplashType type, ChallengeManager cm)
	{
		this.type = type;
		challengeManager = cm;
		shownTime = 0f;
		showing = true;
		text.text = type.ToString().Replace('_', ' ');
		SetVisible(cm == null || !cm.IsActive());
	}

	public void Hide()
	{
		showing = false;
		SetVisible(false);
	}

	private void SetVisible(bool visible)
	{
		panel.SetActive(visible);
		text.gameObject.SetActive(visible);
	}

	private static bool IsTransient(SplashType t)
	{
		return t != SplashType.MATCH_WON && t != SplashType.MATCH_LOST && t != SplashType.WAIT_OPPONENT;
	}
}
