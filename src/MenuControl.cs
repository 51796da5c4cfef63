/*
 * Runs the main menu scene: it hides leftover ads, handles first start and a one-time
 * players-update prompt, reopens the menu page last left, and switches panels, scenes and language
 * on button presses. Navigation methods write fields on GameControl.control, such as mainMenuItem
 * or teamToEditId, before loading a scene. When this scene loads again, Start reads mainMenuItem
 * back so the horizontal scroll snap reopens on the page the user came from. Escape either quits
 * or returns to the main page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
using System.IO;

public class MenuControl : MonoBehaviour
{
    public GameObject mainPage;
    public GameObject settings;
    public GameObject howToPlay;
    public GameObject tournaments;
    public GameObject languageSelection;
    public GameObject howToBackButton;
    public GameObject howToFirstPage;
    public DialogYesNo dialogYesNo;
    public TournamentMenu tournamentMenu;
    public HorizontalScrollSnap horizontalScrollSnap;
    public GameObject preMatchSettings;

    public bool testMode = true;

    public void Start()
    {
        // Ads live on a GameObject found by name; when it exists, any banner or interstitial left
        // over from a match is removed.
        GameObject singleton = GameObject.Find("AdsSingleton");
        if (singleton != null)
        {
            Debug.Log("Hiding banner, in case it is shown");
            AdMobControl adMobControl = singleton.GetComponent<AdMobControl>();
            adMobControl.HideBanner();
            adMobControl.DestroyInterstitial();
        }

        // Any exception in the first-start and update block is swallowed, so the page restore
        // below still runs.
        try
        {
            // A value of 1 marks first start: the upgrade scene takes over when an older
            // preferences file is found, and otherwise the language picker and how-to page are
            // shown.
            if (Settings.getAppStartFirstTime() == 1)
            {
                if (IsAndroidUpgrade())
                {
                    SceneManager.LoadScene("AndroidUpgrade");
                }
                else
                {
                    ShowLanguageAndHowToPage();
                }
            }

            // Runs once per save, since both dialog answers and the no-purchase branch set the
            // performed flag and save. Only users who bought team editing are asked, and the
            // declined flag records a no. The prompt is skipped in multiplayer.
            if (!GameControl.control.isMultiplayer && !GameControl.control.unlock.nov2019PlayersUpgradePerformed)
            {
                if (GameControl.control.store.editTeamsPurchased)
                {
                    dialogYesNo.Show("Players update", "Do you want to update values of international teams players? You can edit them again at any time", () =>
                    {
                        GameControl.control.unlock.nov2019PlayersUpgradeDeclined = false;
                        GameControl.control.unlock.nov2019PlayersUpgradePerformed = true;
                        GameControl.control.Save();
                    }, () =>
                    {
                        GameControl.control.unlock.nov2019PlayersUpgradeDeclined = true;
                        GameControl.control.unlock.nov2019PlayersUpgradePerformed = true;
                        GameControl.control.Save();
                    });
                }
                else
                {
                    GameControl.control.unlock.nov2019PlayersUpgradePerformed = true;
                    GameControl.control.Save();
                }

            }
        }
        catch { }

        // Maps the remembered menu item to a scroll snap page index; SingleMatch keeps the default
        // page.
        switch (GameControl.control.mainMenuItem)
        {
            case GameControl.MainMenuItem.Misc:
                horizontalScrollSnap.SetPosition(1);
                break;
            case GameControl.MainMenuItem.SingleMatch:
                break;
            case GameControl.MainMenuItem.Tournament:
                horizontalScrollSnap.SetPosition(3);
                // Returning to the tournament page also resumes the tournament view.
                tournamentMenu.ContinueTournament();
                break;
            case GameControl.MainMenuItem.Teams:
                horizontalScrollSnap.SetPosition(4);
                break;
            case GameControl.MainMenuItem.Stats:
                horizontalScrollSnap.SetPosition(5);
                break;
        }

        // Reset so the next load of this scene starts on the default page unless a navigation
        // method sets another item.
        GameControl.control.mainMenuItem = GameControl.MainMenuItem.SingleMatch;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape quits only from the main page with pre-match settings closed; from any other
            // panel it goes back to the main page.
            if (mainPage.activeSelf && !preMatchSettings.activeSelf)
            {
                Debug.Log("Exiting Applicaiton");
                Application.Quit();
            }
            else
            {
                ShowMainMenu();
            }
        }
    }

    public void ExitApp()
    {
        Debug.Log("Exiting Applicaiton");
        Application.Quit();
    }

    public void ShowMainMenu()
    {
        mainPage.SetActive(true);
        settings.SetActive(false);
        howToPlay.SetActive(false);
        tournaments.SetActive(false);
        preMatchSettings.SetActive(false);
    }

    /// <summary>
    /// First-start view: the how-to panel with the language picker over it, its back button and
    /// first page hidden until a language is chosen.
    /// </summary>
    public void ShowLanguageAndHowToPage()
    {
        mainPage.SetActive(false);
        settings.SetActive(false);
        howToPlay.SetActive(true);
        tournaments.SetActive(false);
        languageSelection.SetActive(true);
        howToBackButton.SetActive(false);
        howToFirstPage.SetActive(false);
    }

    /// <summary>
    /// Maps a button's language name to a locale code, stores it in settings and applies it at
    /// once. An unknown name changes no language but still reveals the how-to pages.
    /// </summary>
    public void InitialLanguageSelection(string language)
    {
        if (language == "English")
        {
            Settings.setLanguageType("en-US");
            SmartLocalization.LanguageManager.Instance.ChangeLanguage("en-US");
        }
        else if (language == "Serbian")
        {
            Settings.setLanguageType("sr");
            SmartLocalization.LanguageManager.Instance.ChangeLanguage("sr");
        }
        else if (language == "Russian")
        {
            Settings.setLanguageType("ru");
            SmartLocalization.LanguageManager.Instance.ChangeLanguage("ru");
        }

        howToBackButton.SetActive(true);
        howToPlay.SetActive(true);
        languageSelection.SetActive(false);
        howToFirstPage.SetActive(true);
    }

    public void ShowTeamsPage()
    {
        // Recording Teams here makes Start scroll to page 4 when the menu loads again.
        GameControl.control.mainMenuItem = GameControl.MainMenuItem.Teams;
        GameControl.control.teamsPageLastIndex = 0;
        SceneManager.LoadScene("Teams");
    }

    public void ShowTeamEditorPage()
    {
        GameControl.control.mainMenuItem = GameControl.MainMenuItem.Teams;
        // The editor opens on the user's own team and is told that it was opened from the main
        // menu.
        GameControl.control.teamToEditId = Settings.getUserTeamID();
        GameControl.control.teamEditorCaller = GameControl.TeamEditorCaller.MainMenu;
        SceneManager.LoadScene("TeamEditor");
    }

    public void ShowUnlockPage()
    {
        // The Unlock scene reads unlockCaller; the misc page and the star counter pass different
        // callers.
        GameControl.control.unlockCaller = GameControl.UnlockCaller.MicsPage;
        SceneManager.LoadScene("Unlock");
    }

    public void StarClick()
    {
        GameControl.control.unlockCaller = GameControl.UnlockCaller.MainMenu;
        SceneManager.LoadScene("Unlock");
    }

    public void ShowMorePage()
    {
        SceneManager.LoadScene("MoreAndroid");
    }

    public void ShowStorePage()
    {
        GameControl.control.storePageItemToDisplay = 0;
        SceneManager.LoadScene("Store");
    }

    public void ShowVideoPage()
    {
        SceneManager.LoadScene("VideoAds");
    }

    public void SetHorizontalSnapPosition(int position)
    {
        horizontalScrollSnap.SetPosition(position);
    }

    public void StartDemoMatch()
    {
        // Sets up a single, non-multiplayer tutorial match; the Loading scene reads isTutorialGame
        // to pick the tutorial game scene.
        GameControl.control.isTutorialGame = true;
        GameControl.control.isMultiplayer = false;
        GameControl.control.startNewMatch = true;
        GameControl.control.currentMatchType = Match.MatchType.SINGLE;
        SceneManager.LoadScene("Loading");
    }

    public bool IsAndroidUpgrade()
    {
        // Builds a sibling shared_prefs folder path by replacing every "files" in the application
        // path, then treats an existing preferences XML there as an upgrade.
        string path = (GameControl.GetApplicationPath2().Replace("files", "shared_prefs") + "/SpearVolleyballPrefsFile.xml");
        if (File.Exists(path))
        {
            return true;
        }
        return false;
    }
}
