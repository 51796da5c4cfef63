/*
 * Pauses the game scene on Escape by setting Time.timeScale to 0 and showing a pause panel, and
 * resumes it the same way in reverse. It also leaves the scene for the menu or stats scene, first
 * closing multiplayer connections and showing an interstitial ad when one is loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour {

    private bool paused;

    public ChallengeManager challengeManager;
    public GameObject PausePanel;
    public Match match;

    void Start () {
	if (PausePanel.activeSelf) {
	    PausePanel.SetActive(false);
	}
    }
	
    void Update () {
	// Escape is read on key release. Update keeps running at timeScale 0, so the same key still
	// works while paused.
	if(Input.GetKeyUp(KeyCode.Escape)) {
	  ShowPauseMenuOrGoBack();
	}
    }
    
    public void Continue() {
	paused=false;
	Time.timeScale=1;
	PausePanel.SetActive(false);
    }

    public void StartTransitionToMainMenu() { //needed to show interstitial
	if (GameControl.control.isMultiplayer) {
	    if (GameControl.control.isWiFiGame) 
		WiFiNetwork.CloseConnections ();
	    else
		PhotonLauncher.Disconnect ();
	}
	if (match != null && match.state == Match.State.END_OF_MATCH)
	    GameControl.control.finishedMatchId = match.Id();
	// Reset here because leaving from the pause menu would otherwise carry a timeScale of 0 into
	// the next scene.
	Time.timeScale = 1f;
	GameControl.control.showInterstitial = true;
	GameObject adsSingleton = GameObject.Find ("AdsSingleton");
	if (adsSingleton != null) {
	    AdMobControl admob = adsSingleton.GetComponent<AdMobControl> ();
	    admob.HideBanner ();
	    // Without a loaded interstitial, the scene is left immediately instead of waiting for the
	    // ad.
	    if (admob.IsInterstitalLoaded())
		admob.ShowInterstitial (this);
	    else
		ExitFromGameScene();
	} else
	    ExitFromGameScene();
    }

    private void Log (string text) {
	// Failures, such as no LogText object in the scene, are swallowed so that logging never
	// interrupts the exit.
	try {
	    Debug.Log(text);
	    Text logText = GameObject.Find("LogText").GetComponent<Text>();
	    logText.text = logText.text + "\n" + text;
	    return;
	} catch {
	}
    }
    
    public void ExitFromGameScene() { // executes after interstitial closed
	Log ("ExitFromGameScene");
	if (GameControl.control.currentMatchType == Match.MatchType.TOURNAMENT) {
	    GameControl.control.mainMenuItem = GameControl.MainMenuItem.Tournament;
	}
	// The stats scene opens only after an ended match, with stats purchased or unlocked and
	// enabled in settings. Every other case goes to the menu.
	if (GameControl.control.store.statsPurchased || GameControl.control.unlock.stats) { 
	    if (Settings.statsUse () && match != null && match.state == Match.State.END_OF_MATCH) {
		GameControl.control.statPageType = StatsPage.Type.PostMatchInfo;
		SceneManager.LoadScene ("Stats");
		return;
	    }
	}
	SceneManager.LoadScene ("Menu");
    }

    public void ShowPauseMenuOrGoBack() {
        if (Settings.challengeUse() && challengeManager.IsActive()) {
	    Debug.Log("Ignoring Escape, Challenge window active");
            return;
        }
	if (match != null && match.state == Match.State.END_OF_MATCH) {
	    StartTransitionToMainMenu ();
	    return; 
	}
	// A second Escape while paused does nothing; only Continue resumes.
	if (!paused && !PausePanel.activeSelf) {
	    paused = true;
	    Time.timeScale = 0f;
	    PausePanel.SetActive (true);
	}
    }
}
