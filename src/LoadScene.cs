/*
 * Menu button handlers that either open dialogs or write match options into the shared
 * GameControl.control object and then load the Loading scene. The start and continue handlers
 * differ only in startNewMatch (true for new, false for continue) and currentMatchType (SINGLE or
 * TOURNAMENT), and every one of them clears isMultiplayer and isTutorialGame first. A new single
 * match goes through a pre-match popup, and resuming a single match may first pass through a
 * warning dialog whose suppression is stored in Settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class LoadScene : MonoBehaviour {

	public bool restoreMatch = false;
	public DialogYesNo dialogYesNo;
	public DialogOk dialogOk;
	public DialogOk dialogContinue;
	public GameObject preMatchPopup;
	public GameObject mainPanel;

	public void StartNewSingleMatch() {
		GameControl.control.isMultiplayer = false;
		GameControl.control.isTutorialGame = false;
		GameControl.control.startNewMatch = true;
		GameControl.control.currentMatchType = Match.MatchType.SINGLE;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Loading");
	}

	public void NewMatchClick() {
		GameControl.control.isMultiplayer = false;
		GameControl.control.isTutorialGame = false;
		// A missing match info, or one in UNKNOWN or FINISHED status, leaves no match to replace,
		// so the popup opens at once; any other status asks for confirmation first.
		if (GameControl.control.singleMatchInfo == null || 
			(GameControl.control.singleMatchInfo.status == MatchInfo.Status.UNKNOWN) ||
			(GameControl.control.singleMatchInfo.status == MatchInfo.Status.FINISHED)
			) {
			mainPanel.SetActive (false);
			preMatchPopup.SetActive (true);

		} else {
			// The panel swap runs only from the confirm callback passed here.
			dialogYesNo.Show (LanguageManager.Instance.GetTextValue ("NewMatch"), LanguageManager.Instance.GetTextValue ("MatchQuestion"), new UnityEngine.Events.UnityAction (() => {		
				mainPanel.SetActive (false);
				preMatchPopup.SetActive (true);
			}), null);
		}
	}

	public void ContinueSingleMatch() {
		Debug.Log ("ContinueSingleMatch Time scale: " + UnityEngine.Time.timeScale);
		// The warning appears unless the player turned it off through SetHideContinueWarning; both
		// branches set the same flags and load the same scene.
		if (!Settings.GetHideResumeWarning ()) {
			dialogContinue.Show (LanguageManager.Instance.GetTextValue("Continue"), LanguageManager.Instance.GetTextValue("ContinueWarning"), new UnityEngine.Events.UnityAction (() => {
				GameControl.control.isMultiplayer = false;
				GameControl.control.isTutorialGame = false;
				GameControl.control.startNewMatch = false;
				GameControl.control.currentMatchType = Match.MatchType.SINGLE;
				UnityEngine.SceneManagement.SceneManager.LoadScene ("Loading");
			}));
		} else {
			GameControl.control.isMultiplayer = false;
			GameControl.control.isTutorialGame = false;
			GameControl.control.startNewMatch = false;
			GameControl.control.currentMatchType = Match.MatchType.SINGLE;
			UnityEngine.SceneManagement.SceneManager.LoadScene ("Loading");
		}
	}

	public void StartNewTournamentMatch() {
		GameControl.control.isMultiplayer = false;
		GameControl.control.isTutorialGame = false;
		GameControl.control.startNewMatch = true;
		GameControl.control.currentMatchType = Match.MatchType.TOURNAMENT;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Loading");
	}

	public void ContinueTournamentMatch() {
		GameControl.control.isMultiplayer = false;
		GameControl.control.isTutorialGame = false;
		GameControl.control.startNewMatch = false;
		GameControl.control.currentMatchType = Match.MatchType.TOURNAMENT;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Loading");
	}

	public void BadPerformanceClick() {
		dialogOk.Show (LanguageManager.Instance.GetTextValue ("PerformanceHint"), LanguageManager.Instance.GetTextValue ("PerformanceTip"));
	}

	public void SetHideContinueWarning(bool value) {
		Settings.SetHideResumeWarning (value);
	}

}
