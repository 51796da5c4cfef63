using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of the two challenge buttons. ChallengeManager enables both when the user may dispute a
/// call; a press then starts the challenge. The offer lapses after activeDuration seconds, before
/// the next point starts, so a late press cannot undo the score mid-rally.
/// </summary>
public class ChallengeButton : MonoBehaviour
{
	public ChallengeManager challengeManager;
	public float activeDuration = 3f;

	// 1 - enabled, waiting for a press; 0 - disabled
	private int state = 0;
	private float activeTime;
	private Button button;

	void Awake()
	{
		button = GetComponent<Button>();
		button.onClick.AddListener(OnClick);
		button.interactable = false;
	}

	void Update()
	{
		if (state == 1)
		{
			activeTime += Time.deltaTime;
			if (activeTime >= activeDuration)
			{
				Disable();
			}
		}
	}

	public void Enable()
	{
		state = 1;
		activeTime = 0f;
		button.interactable = true;
	}

	public void Disable()
	{
		state = 0;
		button.interactable = false;
	}

	public int GetState()
	{
		return state;
	}

	private void OnClick()
	{
		if (state == 1)
		{
			challengeManager.Click();
		}
	}
}
