/*
 * Sets up the main menu page each time it is shown and polls a remote server once per Start.
 * OnEnable decides from saved state in GameControl.control which continue, stats and video-award
 * buttons can be pressed. The OnlineCheck coroutine may flip and save the video-award flag.
 * Because OnEnable runs before Start and the request finishes later, such a change shows the next
 * time the page is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public class MainPageControl : MonoBehaviour {

	public Button continueSingleGame;
	public Button continueTournament;
	public Button matchStats;
	public Button userStats;
	public Button topStats;
	public Button deleteStats;
	public StatsMenu statsMenu;
	public Button VideoAwardButton1;
	public Button VideoAwardButton2;
	public Text starCount;

    // Use this for initialization
    public void Start () {
         StartCoroutine(OnlineCheck());

    }

    private void OnEnable()
    {
        // Just in case restore speed of time
        Time.timeScale = 1;

        // A single match can be continued only when one exists and it is neither unstarted nor
        // finished.
        if (GameControl.control.singleMatchInfo == null || GameControl.control.singleMatchInfo.status == MatchInfo.Status.NONE ||
        GameControl.control.singleMatchInfo.status == MatchInfo.Status.FINISHED)
            continueSingleGame.interactable = false;
        else
            continueSingleGame.interactable = true;

        if (GameControl.control.tournament == null || GameControl.control.tournament.state == Tournament.NONE)
            continueTournament.interactable = false;
        else
            continueTournament.interactable = true;
        // The stats buttons open when stats are unlocked or bought; delete stays off once
        // statsMenu reports the stats as already deleted.
        if(GameControl.control.unlock.stats || GameControl.control.store.statsPurchased)
        {
            topStats.interactable = true;
            userStats.interactable = true;
            matchStats.interactable = true;
            if(statsMenu.statsDeleted)
                deleteStats.interactable = false;
            else    
                deleteStats.interactable = true;
        }
        else
        {
            topStats.interactable = false;
            userStats.interactable = false;
            matchStats.interactable = false;
            deleteStats.interactable = false;
        }
        starCount.text = GameControl.control.unlock.starsCount.ToString();
        // This method only ever disables these buttons, and it does so after ten or more watched
        // ads or while the flag is off; otherwise they keep their state from the scene.
        if (GameControl.control.videoAdsCount >= 10 || GameControl.control.unlock.showVideoAwards == false)
        {
            VideoAwardButton1.interactable = false;
            VideoAwardButton2.interactable = false;
        }
    }


    private System.Collections.IEnumerator OnlineCheck()
    {
        WWW w = new WWW("http://game-server.example/en/mobile/dummy");
        yield return w;
        // A failed request changes nothing.
        if (w.error != null)
        {
        }
        else
        {
            // Reads the single character at index 2 of the response: "7" turns the video-award
            // flag on and "6" turns it off, and the unlock items are saved only when the flag
            // actually changes. Responses of three characters or fewer are ignored.
            if (w.text != null && w.text.Length > 3 && w.text.Substring(2, 1) == "7" && GameControl.control.unlock.showVideoAwards == false)
            {
                GameControl.control.unlock.showVideoAwards = true;
                GameControl.control.SaveUnlockItems();
            }
            else if (w.text != null && w.text.Length > 3 && w.text.Substring(2, 1) == "6" && GameControl.control.unlock.showVideoAwards == true)
            {
                GameControl.control.unlock.showVideoAwards = false;
                GameControl.control.SaveUnlockItems();
            }
            
        }
    }
	
}
