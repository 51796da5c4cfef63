/*
 * Shows the tutorial's hint panels in step with the match state read through pause.match, freezing
 * Time.timeScale while each panel is up and restoring it when the panel is hidden or a button is
 * clicked. Private flags record which hints have appeared, so each one shows once. Update is a
 * single else-if chain, so at most one branch acts per frame and earlier branches take priority.
 * Once the attack, both serve, destination and block hints have appeared, the next point start
 * shows a continue prompt, and after that Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour {

	public Pause pause;
	public Image CanvasImage;
	public GameObject YourTeamPanel;
	public GameObject OpponentTeamPanel;
    public GameObject UserServePanel;
    public GameObject ComputerServePanel;
    public GameObject AttackPanel;
	public GameObject BlockPanel;
	public GameObject DestinationPanel;
	public GameObject AskContinuePanel;

	
	
	/// <summary>
	/// Each flag is set when its hint first shows (for the serve hints, when it is hidden) and is
	/// never cleared.
	/// </summary>
	private bool isAttackShowed;
	private bool isComuterServeShowed;
	private bool isUserServeShowed;
	private bool isDestinationShowed;
	private bool isBlockShowed;
	private bool isContinueGameShowed;
	private bool isYourTeamShowed;



	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isContinueGameShowed) {
			return;
		}

		if (pause.match.state == Match.State.COMPUTER_TEAM_STARTS_POINT) {

			// isYourTeamShowed is not part of this check; an alpha of 183/255, about 0.72, darkens
			// the canvas behind the prompt.
			if (isAttackShowed && isComuterServeShowed && isUserServeShowed && isDestinationShowed && isBlockShowed) {
				AskContinuePanel.SetActive (true);
				UnityEngine.Time.timeScale = 0f;
				CanvasImage.color = new Color (CanvasImage.color.r, CanvasImage.color.g, CanvasImage.color.b, 183.0f/255.0f);
				isContinueGameShowed = true;
			} else if (!isYourTeamShowed) {
				UnityEngine.Time.timeScale = 0f;
				YourTeamPanel.SetActive (true);
				isYourTeamShowed = true;
			}
		} 
		else if (pause.match.state == Match.State.COMPUTER_TEAM_SERVING && !isComuterServeShowed) 
		{
			ShowHideCompuerServe (false);
		} 

		else if (pause.match.state == Match.State.USER_TEAM_STARTS_POINT) {
			if (isAttackShowed && isComuterServeShowed && isUserServeShowed && isDestinationShowed && isBlockShowed) {
				AskContinuePanel.SetActive (true);
				UnityEngine.Time.timeScale = 0f;
				CanvasImage.color = new Color (CanvasImage.color.r, CanvasImage.color.g, CanvasImage.color.b, 183.0f/255.0f);
				isContinueGameShowed = true;
			}
			else if (!isUserServeShowed && !UserServePanel.activeSelf) {
				ShowHideUserServe (true);
			}
		}
		else if (pause.match.state == Match.State.USER_TEAM_SERVING && !isUserServeShowed) 
		{
			ShowHideUserServe (false);
		} 
		else if (!isAttackShowed && pause.match.hintManager.activeHints.Count ==7 && !AttackPanel.activeSelf) {
				ShowHidettack (true);
			}
		else if (pause.match.state == Match.State.USER_CHOSE_ATTACK_ZONE && AttackPanel.activeSelf) {
				ShowHidettack (false);
			}
		
		else if (!isBlockShowed && pause.match.state == Match.State.COMPUTER_TEAM_HIT_FIRST_BALL && !BlockPanel.activeSelf) {
			if (pause.match.userTeam.state == Team.State.PREPARING_BASIC_DEFENCE) {
				ShowBlock (true);
			}
		} 
	
	else if (pause.match.state == Match.State.USER_CHOSE_DEFENCE_ZONE && BlockPanel.activeSelf) {
				ShowBlock (false);
			}

		else if (!isDestinationShowed && !DestinationPanel.activeSelf) {
			if (pause.match.state == Match.State.USER_TEAM_HIT_SECOND_BALL) {
				ShowDestination(true);
			} 
			else if (pause.match.hintManager.activeHints.Count ==2 && pause.match.hintManager.activeHints[1].type == Hint.HintType.ZONE2_SETTER_ATTACK_CHOICE && pause.match.ball.remainingTravelingTime < 0.35f) {
					ShowDestination(true);
			}
		}

		else if (pause.match.state == Match.State.USER_CHOSE_ATTACK_DESTINATION && DestinationPanel.activeSelf) {
			ShowDestination (false);
		}
	}

	public void ShowHideCompuerServe(bool show) {
		ComputerServePanel.SetActive (show);
		// Serve flags are set on hiding, so the serving-state branches in Update hide the panel
		// once and are skipped after that.
		if (show == false) {
			isComuterServeShowed = true;
		}
	}

	public void ShowHideUserServe(bool show) {
		UserServePanel.SetActive (show);
		if (show == false) {
			isUserServeShowed = true;
		}

	}

	public void ShowHidettack(bool show) {
		AttackPanel.SetActive (show);
		// With raycastTarget off, the canvas image no longer counts as under the pointer, so
		// UserInput, which lets tutorial games through at time scale 0, can pass taps to the
		// match.
		if (show) {
			UnityEngine.Time.timeScale = 0f;
			CanvasImage.raycastTarget = false;
			isAttackShowed = true;
		} else {
			UnityEngine.Time.timeScale = 1f;
			CanvasImage.raycastTarget = true;

		}
	}

	public void ShowBlock(bool show) {
		BlockPanel.SetActive (show);
		if (show) {
			UnityEngine.Time.timeScale = 0f;
			isBlockShowed = true;
		} else {
			UnityEngine.Time.timeScale = 1f;

		}
	}

	public void ShowDestination(bool show) {
		DestinationPanel.SetActive (show);
		if (show) {
			UnityEngine.Time.timeScale = 0f;
			CanvasImage.raycastTarget = false;
			isDestinationShowed = true;
		} else {
			UnityEngine.Time.timeScale = 1f;

		}
	}







	public void YourTeamClicked() {
		YourTeamPanel.SetActive (false);
		OpponentTeamPanel.SetActive (true);
	}

	public void OpponentTeamClicked() {
		UnityEngine.Time.timeScale = 1f;
		OpponentTeamPanel.SetActive (false);
		ShowHideCompuerServe (true);
	}

	public void BackToMainMenu() {

		pause.match = null;
		pause.StartTransitionToMainMenu ();
	}

	public void ContinueMatchClicked() {
		UnityEngine.Time.timeScale = 1f;
		AskContinuePanel.SetActive (false);
		CanvasImage.color = new Color (CanvasImage.color.r, CanvasImage.color.g, CanvasImage.color.b, 0f);
	}
}
