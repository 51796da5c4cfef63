using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The back button of the game scene: a press does what the phone's back key does (Pause). Once
/// the match is over it is marked as the way out; Disable takes that mark off again, when a good
/// challenge reopens the match.
/// </summary>
public class GameBackButton : MonoBehaviour
{
	public Pause pause;
	public GameObject gameOverMark;

	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(pause.ShowPauseMenuOrGoBack);
		gameOverMark.SetActive(false);
	}

	public void GameOver()
	{
		gameOverMark.SetActive(true);
	}

	public void Disable()
	{
		gameOverMark.SetActive(false);
	}
}
