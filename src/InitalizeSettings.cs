/*
 * Runs a Unity settings screen. Start reads the stored options from Settings and the purchase and
 * unlock flags from GameControl.control, then draws each matching row. The public handlers write
 * one changed option back to Settings and redraw only that row. Team choice goes through the
 * shared teams list: Start fills and reorders it, InitalizaScrollViewTeams clones one button per
 * team into the user list and the opponent list, each clone carries its Team in a TeamBeanHolder,
 * and SetUserTeam or SetOpponentTeam stores the chosen id. Start must run first, because the team
 * handlers and lookups read teams. Pickers hide mainPanel while a scroll view is open and show it
 * again once a choice is made or the popup is closed.
 */
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Child objects are reached by fixed names through transform.Find. If a child in the scene is
/// renamed, Find returns null and the GetComponent call that follows throws, so the names used
/// below must match the scene hierarchy exactly.
/// </summary>
public class InitalizeSettings : MonoBehaviour
{

	/// <summary>
	/// Built by Start, with teams whose id is 50 or more placed first. InitalizaScrollViewTeams,
	/// GetUserTeam and GetOponentTeam all read it, so it is null until Start has run, and calling
	/// those methods earlier throws.
	/// </summary>
	private List<Team> teams;

	/// <summary>
	/// Settings rows found by child name. Yes/no rows use YesButton and NoButton, the court side
	/// row uses DownButton and UpButton, the first serve row uses UserButton and OpponentButton,
	/// pickers use DropDown/Value, and number rows use NumberSelectWide/Middle/Text.
	/// </summary>
	public GameObject userTeam;
	public GameObject oponentTeam;
	public GameObject userCourtSide;
	public GameObject firstServe;
	public GameObject pointsInSet;
	public GameObject numberOfSets;
	public GameObject showPlayerNames;
	public GameObject showPlayerShadows;
	public GameObject courtType;
	public GameObject ballType;
	public GameObject showAudiance;
	public GameObject showHints;
	public GameObject playSound;
	public GameObject languageType;

	/// <summary>
	/// Yes/no rows for paid features. Start turns both buttons non-interactive when the feature is
	/// neither purchased nor unlocked, so the matching set...Use handler can only be reached once
	/// it is available.
	/// </summary>
	public GameObject useLibero;
	public GameObject useShotControl;
	public GameObject useStats;
	public GameObject useChallenge;
	/// <summary>
	/// Store item rows. Each has Unlock and Buy buttons, each with a Text child, plus a Toggle.
	/// Start disables both buttons and switches the Toggle on once the item is unlocked or
	/// purchased.
	/// </summary>
	public GameObject ballAndCourt;
	public GameObject libero;
	public GameObject shotControl;
	public GameObject stats;
	public GameObject challenge;
	public GameObject noAds;
	public GameObject newTeam;
	public GameObject editTeams;

	public GameObject yourName;

	public GameObject mainPanel;
	public GameObject[] listObjects;
	public GameObject settingsPanel;
	public GameObject scrollViewTeams;
	public GameObject scrollViewTeamsOpponents;
	public GameObject scrollViewBallType;
	public GameObject scrollViewCourtType;
	public GameObject scrollViewLanguage;
	/// <summary>
	/// ShowBallTypeList and ShowCourtTypeList deactivate these while balls and courts are neither
	/// purchased nor unlocked. Nothing in this class activates them again.
	/// </summary>
	public GameObject [] extraBallsButtons;
	public GameObject [] extraCourtsButtons;

	/// <summary>
	/// Selection is shown only by swapping these two sprites between the two buttons of a row. The
	/// stored value in Settings is the real state.
	/// </summary>
	public Sprite selectedButton;
	public Sprite deselectedButton;

	public Text log;

	/// <summary>
	/// Current step of the points and sets selectors. Start overwrites these defaults with the
	/// stored values, and the +/- handlers move from whatever value is held here.
	/// </summary>
	private int pointsInSetValue = 10;
	private int numberOfSetsValue = 1;

	// Use this for initialization
	void Start()
	{
		
		// First resets the Unlock and Buy captions of all eight store items to the current
		// language. When setLanguageSettingsPopup re-runs Start, the captions are rebuilt in the
		// new language before the unlock and purchase steps below replace some of them.
		if (LanguageManager.HasInstance)
		{
			// Only ballAndCourt is null-checked. The other seven item rows are used directly, so
			// they must be assigned whenever ballAndCourt is.
			if (ballAndCourt != null)
			{
				string unlockLocString = LanguageManager.Instance.GetTextValue("Unlock");
				string buyLocString = LanguageManager.Instance.GetTextValue("Buy");

				ballAndCourt.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = unlockLocString;
				ballAndCourt.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = buyLocString;
				editTeams.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = unlockLocString;
				editTeams.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = buyLocString;
				libero.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = unlockLocString;
				libero.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = buyLocString;
				noAds.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = unlockLocString;
				noAds.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = buyLocString;
				shotControl.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = unlockLocString;
				shotControl.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = buyLocString;
				stats.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = unlockLocString;
				stats.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = buyLocString;
				challenge.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = unlockLocString;
				challenge.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = buyLocString;
				newTeam.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = unlockLocString;
				newTeam.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = buyLocString;
			}
		}
		// Everything after this point sits in one try block. An exception stops the remaining rows
		// from being drawn, but Start itself does not throw, so the scene keeps running with those
		// rows left as placed in the scene.
		try
		{
			Log("team 1 purchased: " + GameControl.control.store.team1Purchased);
			Log("team 2 purchased: " + GameControl.control.store.team2Purchased);
			Log("team 3 purchased: " + GameControl.control.store.team3Purchased);
			Log("user selected team: " + Settings.getUserTeamID());
			
			teams = new List<Team>();
			List<Team> origTeams = Team.GetTeamsList(true);
			Log("0");
			// Two passes reorder the teams: ids of 50 or more first, then the rest, each group
			// kept in GetTeamsList order. For ids 3, 51, 7, 60 the list becomes 51, 60, 3, 7. This
			// order sets the button order and decides which teams GetUserTeam and GetOponentTeam
			// fall back to.
			foreach (var team in origTeams)
			{
				if(team.id >= 50)
					teams.Add(team);
			}
			foreach (var team in origTeams)
			{
				if(team.id < 50)
					teams.Add(team);
			}

			Log("1");

			// Both pickers are filled from the same list. On a later run of Start each call
			// returns at once, because its template button was hidden by the first run.
			InitalizaScrollViewTeams(scrollViewTeams);
			InitalizaScrollViewTeams(scrollViewTeamsOpponents);


			// GetUserTeam throws on an empty list, and GetOponentTeam's fallback needs at least
			// two teams. These inner catches keep such a failure from skipping the rest of Start
			// and leave the label as it was.
			try
			{
				userTeam.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = GetUserTeam().name.ToUpper();
			}
			catch
			{
			}
			try
			{
				oponentTeam.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = GetOponentTeam().name.ToUpper();
			}
			catch
			{
			}
			// Any stored side other than "down" shows Up as selected, which matches
			// setUserCourtSide storing "up" for every other input.
			if (Settings.getUserCourtSide() == "down")
			{
				userCourtSide.transform.Find("DownButton").GetComponent<Image>().sprite = selectedButton;
				userCourtSide.transform.Find("UpButton").GetComponent<Image>().sprite = deselectedButton;
			}
			else
			{
				userCourtSide.transform.Find("DownButton").GetComponent<Image>().sprite = deselectedButton;
				userCourtSide.transform.Find("UpButton").GetComponent<Image>().sprite = selectedButton;
			}

			// Any stored value other than "user" marks the opponent button, matching
			// SetFirstServe, which stores "computer" in that case.
			if (Settings.getFirstServe() == "user")
			{
				firstServe.transform.Find("UserButton").GetComponent<Image>().sprite = selectedButton;
				firstServe.transform.Find("OpponentButton").GetComponent<Image>().sprite = deselectedButton;
			}
			else
			{
				firstServe.transform.Find("UserButton").GetComponent<Image>().sprite = deselectedButton;
				firstServe.transform.Find("OpponentButton").GetComponent<Image>().sprite = selectedButton;
			}

			Log("2");
			// The stored value becomes the selector's starting step. If it is not one of 3, 10,
			// 15, 21 or 25, setPointsInSet matches no branch and keeps it unchanged.
			pointsInSetValue = Settings.getPointsInSet();
			pointsInSet.transform.Find("NumberSelectWide").Find("Middle").Find("Text")
				.GetComponent<Text>().text = pointsInSetValue.ToString();

			numberOfSetsValue = Settings.getNumberOFSets();
			numberOfSets.transform.Find("NumberSelectWide").Find("Middle").Find("Text")
				.GetComponent<Text>().text = numberOfSetsValue.ToString();

			// When showPlayerNames is not assigned, Start stops here. Every row below, including
			// the feature rows and the store items, keeps its scene state.
			if(showPlayerNames == null)
				return;
			
			if (Settings.getShowPlayerNames())
			{
				showPlayerNames.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
				showPlayerNames.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
			}
			else
			{
				showPlayerNames.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
				showPlayerNames.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
			}

			Log("3");

			if (Settings.getShowPlayerShadows())
			{
				showPlayerShadows.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
				showPlayerShadows.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
			}
			else
			{
				showPlayerShadows.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
				showPlayerShadows.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
			}

			// The stored court and ball values are used as localization keys, so the label shows
			// whatever GetTextValue returns for that stored string.
			courtType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text =
				LanguageManager.Instance.GetTextValue(Settings.getCourtType());
			ballType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text =
				LanguageManager.Instance.GetTextValue(Settings.getBallType());
			// The stored code is lowercased before matching, so the mixed-case codes written by
			// setLanguage still match. For example, "zh-CHS" becomes "zh-chs" and shows 中文. Both
			// "en-us" and "en" show ENGLISH, and any other code falls to the default text.
			switch (Settings.getLanguageType().ToLower())
			{
				case "en-us":
					languageType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = "ENGLISH";
					break;
				case "en":
					languageType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = "ENGLISH";
					break;
				case "sr":
					languageType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = "SRPSKI";
					break;
				case "ru":
					languageType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = "РОССИЙСКИЙ";
					break;
				case "de":
					languageType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = "DEUTSCHE";
					break;
				case "fr":
					languageType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = "FRANÇAIS";
					break;
				case "it":
					languageType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = "ITALIANO";
					break;
				case "es":
					languageType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = "ESPAÑOL";
					break;
				case "pl":
					languageType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = "POLSKIE";
					break;
				case "zh-chs":
					languageType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = "中文";
					break;
				case "pt-pt":
					languageType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = "PORTUGUÊS";
					break;
				case "id":
					languageType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = "INDONESIA";
					break;
				default:
					languageType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = "STRING NOT SET!!!";
					break;
			}

			if (Settings.getShowAudiance())
			{
				showAudiance.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
				showAudiance.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
			}
			else
			{
				showAudiance.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
				showAudiance.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
			}

			Log("4");

			if (Settings.getShowHints())
			{
				showHints.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
				showHints.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
			}
			else
			{
				showHints.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
				showHints.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
			}


			if (Settings.getPlaySound())
			{
				playSound.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
				playSound.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
			}
			else
			{
				playSound.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
				playSound.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
			}

			// Available when either bought or unlocked. The stored yes/no choice is drawn only
			// then; otherwise both buttons are disabled and their sprites are left as they are.
			if (GameControl.control.store.liberoPurchased || GameControl.control.unlock.libero)
			{
				if (Settings.liberoUse())
				{
					useLibero.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
					useLibero.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
				}
				else
				{
					useLibero.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
					useLibero.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
				}
			}
			else
			{
				useLibero.transform.Find("YesButton").GetComponent<Button>().interactable = false;
				useLibero.transform.Find("NoButton").GetComponent<Button>().interactable = false;
			}

			Log("5");

			if (Settings.getPlaySound())
			{
				playSound.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
				playSound.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
			}
			else
			{
				playSound.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
				playSound.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
			}

			if (GameControl.control.store.shotControlPurchased || GameControl.control.unlock.shotControl)
			{
				if (Settings.shotControlUse())
				{
					useShotControl.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
					useShotControl.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
				}
				else
				{
					useShotControl.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
					useShotControl.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
				}
			}
			else
			{
				useShotControl.transform.Find("YesButton").GetComponent<Button>().interactable = false;
				useShotControl.transform.Find("NoButton").GetComponent<Button>().interactable = false;
			}

			Log("6");

			if (GameControl.control.store.statsPurchased  || GameControl.control.unlock.stats)
			{
				if (Settings.statsUse())
				{
					useStats.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
					useStats.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
				}
				else
				{
					useStats.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
					useStats.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
				}
			}
			else
			{
				useStats.transform.Find("YesButton").GetComponent<Button>().interactable = false;
				useStats.transform.Find("NoButton").GetComponent<Button>().interactable = false;
			}

			Log("7");

			if (GameControl.control.store.challengePurchased  || GameControl.control.unlock.challenge)
			{
				if (Settings.challengeUse())
				{
					useChallenge.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
					useChallenge.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
				}
				else
				{
					useChallenge.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
					useChallenge.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
				}
			}
			else
			{
				useChallenge.transform.Find("YesButton").GetComponent<Button>().interactable = false;
				useChallenge.transform.Find("NoButton").GetComponent<Button>().interactable = false;
			}

			Log("7");

			// The unlock check and the purchase check are independent and may both apply. The
			// unlock branch rewrites only the Unlock caption and the purchase branch only the Buy
			// caption, so the other caption keeps the localized text set at the top of Start. Both
			// branches disable both buttons and switch the Toggle on.
			if (GameControl.control.unlock.ballsAndCourt)
			{
				ballAndCourt.transform.Find("Unlock").GetComponent<Button>().interactable = false;
				ballAndCourt.transform.Find("Buy").GetComponent<Button>().interactable = false;
				if (LanguageManager.HasInstance)
				{
					ballAndCourt.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text =LanguageManager.Instance.GetTextValue("Unlocked");
				}
				else
				{
					ballAndCourt.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = "Unlocked";
				}
				ballAndCourt.transform.Find("Toggle").GetComponent<Toggle>().isOn = true;
			}
			if (GameControl.control.store.ballsAndCourtPurchased)
			{
				ballAndCourt.transform.Find("Unlock").GetComponent<Button>().interactable = false;
				ballAndCourt.transform.Find("Buy").GetComponent<Button>().interactable = false;
				if (LanguageManager.HasInstance)
				{
					ballAndCourt.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Purchased");
				}
				else
				{
					ballAndCourt.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = "Purchased";
				}
				ballAndCourt.transform.Find("Toggle").GetComponent<Toggle>().isOn = true;
			}

			if (GameControl.control.unlock.editTeams)
			{
				editTeams.transform.Find("Unlock").GetComponent<Button>().interactable = false;
				editTeams.transform.Find("Buy").GetComponent<Button>().interactable = false;
				if (LanguageManager.HasInstance)
				{
					editTeams.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Unlocked");
				}
				else
				{
					editTeams.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = "Unlocked";
				}
				editTeams.transform.Find("Toggle").GetComponent<Toggle>().isOn = true;
			}
			if (GameControl.control.store.editTeamsPurchased)
			{
				editTeams.transform.Find("Unlock").GetComponent<Button>().interactable = false;
				editTeams.transform.Find("Buy").GetComponent<Button>().interactable = false;
				if (LanguageManager.HasInstance)
				{
					editTeams.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Purchased");
				}
				else
				{
					editTeams.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = "Purchased";
				}
				editTeams.transform.Find("Toggle").GetComponent<Toggle>().isOn = true;
			}

			if (GameControl.control.unlock.libero)
			{
				libero.transform.Find("Unlock").GetComponent<Button>().interactable = false;
				libero.transform.Find("Buy").GetComponent<Button>().interactable = false;
				if (LanguageManager.HasInstance)
				{
					libero.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Unlocked");
				}
				else
				{
					libero.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = "Unlocked";
				}
				libero.transform.Find("Toggle").GetComponent<Toggle>().isOn = true;
			}
			Log("8");
			if (GameControl.control.store.liberoPurchased)
			{
				libero.transform.Find("Unlock").GetComponent<Button>().interactable = false;
				libero.transform.Find("Buy").GetComponent<Button>().interactable = false;
				if (LanguageManager.HasInstance)
				{
					libero.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Purchased");
				}
				else
				{
					libero.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = "Purchased";
				}
				libero.transform.Find("Toggle").GetComponent<Toggle>().isOn = true;
			}

			if (GameControl.control.unlock.noAds)
			{
				noAds.transform.Find("Unlock").GetComponent<Button>().interactable = false;
				noAds.transform.Find("Buy").GetComponent<Button>().interactable = false;
				if (LanguageManager.HasInstance)
				{
					noAds.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Unlocked");
				}
				else
				{
					noAds.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = "Unlocked";
				}
				noAds.transform.Find("Toggle").GetComponent<Toggle>().isOn = true;
			}
			if (GameControl.control.store.noAdsPurchased)
			{
				noAds.transform.Find("Unlock").GetComponent<Button>().interactable = false;
				noAds.transform.Find("Buy").GetComponent<Button>().interactable = false;
				if (LanguageManager.HasInstance)
				{
					noAds.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Purchased");
				}
				else
				{
					noAds.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = "Purchased";
				}
				noAds.transform.Find("Toggle").GetComponent<Toggle>().isOn = true;
			}

			if (GameControl.control.unlock.shotControl)
			{
				shotControl.transform.Find("Unlock").GetComponent<Button>().interactable = false;
				shotControl.transform.Find("Buy").GetComponent<Button>().interactable = false;
				if (LanguageManager.HasInstance)
				{
					shotControl.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Unlocked");
				}
				else
				{
					shotControl.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = "Unlocked";
				}
				shotControl.transform.Find("Toggle").GetComponent<Toggle>().isOn = true;
			}
			if (GameControl.control.store.shotControlPurchased)
			{
				shotControl.transform.Find("Unlock").GetComponent<Button>().interactable = false;
				shotControl.transform.Find("Buy").GetComponent<Button>().interactable = false;
				if (LanguageManager.HasInstance)
				{
					shotControl.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Purchased");
				}
				else
				{
					shotControl.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = "Purchased";
				}
				shotControl.transform.Find("Toggle").GetComponent<Toggle>().isOn = true;
			}

			if (GameControl.control.unlock.stats)
			{
				stats.transform.Find("Unlock").GetComponent<Button>().interactable = false;
				stats.transform.Find("Buy").GetComponent<Button>().interactable = false;
				if (LanguageManager.HasInstance)
				{
					stats.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Unlocked");
				}
				else
				{
					stats.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = "Unlocked";
				}
				stats.transform.Find("Toggle").GetComponent<Toggle>().isOn = true;
			}
			if (GameControl.control.store.statsPurchased)
			{
				stats.transform.Find("Unlock").GetComponent<Button>().interactable = false;
				stats.transform.Find("Buy").GetComponent<Button>().interactable = false;
				if (LanguageManager.HasInstance)
				{
					stats.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Purchased");
				}
				else
				{
					stats.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = "Purchased";
				}
				stats.transform.Find("Toggle").GetComponent<Toggle>().isOn = true;
			}
			if (GameControl.control.unlock.challenge)
			{
				challenge.transform.Find("Unlock").GetComponent<Button>().interactable = false;
				challenge.transform.Find("Buy").GetComponent<Button>().interactable = false;
				if (LanguageManager.HasInstance)
				{
					challenge.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Unlocked");
				}
				else
				{
					challenge.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = "Unlocked";
				}
				challenge.transform.Find("Toggle").GetComponent<Toggle>().isOn = true;
			}
			if (GameControl.control.store.challengePurchased)
			{
				challenge.transform.Find("Unlock").GetComponent<Button>().interactable = false;
				challenge.transform.Find("Buy").GetComponent<Button>().interactable = false;
				if (LanguageManager.HasInstance)
				{
					challenge.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Purchased");
				}
				else
				{
					challenge.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = "Purchased";
				}
				challenge.transform.Find("Toggle").GetComponent<Toggle>().isOn = true;
			}
			
			// For the new team item, one combined condition sets both captions at once and leaves
			// its Toggle untouched.
			if (GameControl.control.unlock.team20 || GameControl.control.store.team20Purchased)
			{
				newTeam.transform.Find("Unlock").GetComponent<Button>().interactable = false;
				newTeam.transform.Find("Buy").GetComponent<Button>().interactable = false;
				if (LanguageManager.HasInstance)
				{
					newTeam.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Purchased");
					newTeam.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Unlocked");
				}
				else
				{
					newTeam.transform.Find("Buy").transform.Find("Text").GetComponent<Text>().text = "Purchased";
					newTeam.transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = "Unlocked";
				}
			}
			Log("9");
		}
		catch (System.Exception e)
		{
			Log("error:"+e.Message);
			Log("trace: "+e.StackTrace);
			Log("inner:" + e.InnerException);
			if (e.InnerException != null)
			{
				Log("inner stack: " + e.InnerException.StackTrace);
			}
		}

	}

	public void Log(string text)
	{
	}
	/// <summary>
	/// Builds one button per team under the scroll view's "Panel" by cloning its "TeamButton"
	/// template. The panel's bottom edge is moved so its height becomes 70 + 45 × team count; for
	/// example, 20 teams gives 970. If the panel is already taller, the difference is negative and
	/// the panel shrinks. Once the template is hidden the list is built, and a later call keeps it.
	/// </summary>
	public void InitalizaScrollViewTeams(GameObject strollView)
	{
		int marginBetweenButtons = 45;
		// Each scroll view must contain a Panel child holding an active TeamButton template. The
		// template is cloned for every team and then hidden.
		GameObject panel = strollView.transform.Find("Panel").gameObject;
		GameObject prefabButton = panel.transform.Find("TeamButton").gameObject;
		// A hidden template marks the list as already built. This keeps the repeat call from
		// Start, when the language changes, from adding a second set of buttons.
		if (!prefabButton.activeSelf)
			return;
		RectTransform prefabRectTransform = prefabButton.GetComponent<RectTransform>();
		float prefabMinX = prefabRectTransform.offsetMin.x;
		float prefabMinY = prefabRectTransform.offsetMin.y;
		float prefabMaxX = prefabRectTransform.offsetMax.x;
		float prefabMaxY = prefabRectTransform.offsetMax.y;
		Vector2 prefabAnchorMax = prefabRectTransform.anchorMax;
		Vector2 prefabAnchorMin = prefabRectTransform.anchorMin;
		RectTransform panelRectTransform = panel.GetComponent<RectTransform>();
		float panelHeght = panelRectTransform.rect.height;
		float panelContentHeights = 70 + marginBetweenButtons*teams.Count;
		float heightExtention = panelContentHeights - panelHeght;
		// Only the bottom offset moves, so the panel's top edge stays fixed and it grows downward.
		// A 600-high panel holding 20 teams moves its bottom down by 370.
		panelRectTransform.offsetMin = new Vector2(panelRectTransform.offsetMin.x,
			panelRectTransform.offsetMin.y - heightExtention);

		int i = 0;
		foreach (var team in teams)
		{
			// Each clone starts with the template's anchors and components, including the
			// TeamBeanHolder filled in below.
			GameObject go = Instantiate(prefabButton);
			go.transform.parent = panel.transform;
			RectTransform goRectTransform = go.GetComponent<RectTransform>();
			// Clone i is shifted 45 units below the template. Clone 0 sits exactly on the template
			// and clone 3 sits 135 units lower, so the rows stack downward in list order.
			goRectTransform.offsetMin = new Vector2(prefabMinX, prefabMinY - (marginBetweenButtons * (i)));
			goRectTransform.offsetMax = new Vector2(prefabMaxX, prefabMaxY - (marginBetweenButtons * (i)));
			go.transform.Find("Text").GetComponent<Text>().text = team.name.ToUpper();
			// The picker's click handler receives this holder, so SetUserTeam and SetOpponentTeam
			// get the Team object directly, without searching by name.
			go.GetComponent<TeamBeanHolder>().team = team;
			i++;
		}
		
		// Hiding the template also leaves it out of FindGameObjectsWithTag, which returns only
		// active objects.
		prefabButton.SetActive(false);
	}

	public void ShowUserTeamList()
	{
		mainPanel.SetActive(false);
		scrollViewTeams.SetActive(true);
		// Goes through every active object tagged "Team" and disables the one whose label equals
		// the opponent's uppercase name, so the user cannot pick the opponent's team. If two teams
		// share an uppercase name, both are disabled.
		foreach (var objekat in GameObject.FindGameObjectsWithTag("Team"))
		{
			if (objekat.transform.Find("Text").GetComponent<Text>().text == GetOponentTeam().name.ToUpper())
			{
				objekat.GetComponent<Button>().interactable = false;
			}
			else
			{
				objekat.GetComponent<Button>().interactable = true;
			}
		}


	}

	public void ShowBallTypeList()
	{
		mainPanel.SetActive(false);
		scrollViewBallType.SetActive(true);
		// Extra balls are hidden unless balls and courts are bought or unlocked. Once hidden, they
		// stay hidden for the rest of this scene.
		if (!GameControl.control.store.ballsAndCourtPurchased && !GameControl.control.unlock.ballsAndCourt)
		{
			foreach (var obj in extraBallsButtons)
			{

				obj.SetActive(false);
			}
		}

	}

	public void ShowLanguageList()
	{
		mainPanel.SetActive(false);
		scrollViewLanguage.SetActive(true);
	}


	public void ShowCourtTypeList()
	{
		mainPanel.SetActive(false);
		scrollViewCourtType.SetActive(true);
		if (!GameControl.control.store.ballsAndCourtPurchased && !GameControl.control.unlock.ballsAndCourt)
		{
			foreach (var obj in extraCourtsButtons)
			{
				obj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Stores the team id without comparing it to the opponent. Keeping the two different depends
	/// on ShowUserTeamList having disabled the opponent's button.
	/// </summary>
	public void SetUserTeam(TeamBeanHolder teamHolder)
	{
		Settings.setUserTeamID(teamHolder.team.id);
		Team team = teamHolder.team;
		userTeam.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = team.name.ToUpper();


		mainPanel.SetActive(true);
		scrollViewTeams.SetActive(false);
	}

	public void ShowOpponentTeamList()
	{
		mainPanel.SetActive(false);
		scrollViewTeamsOpponents.SetActive(true);
		foreach (var objekat in GameObject.FindGameObjectsWithTag("Team"))
		{
			// Mirrors ShowUserTeamList: the user's current team is the one disabled in the
			// opponent list.
			if (objekat.transform.Find("Text").GetComponent<Text>().text == GetUserTeam().name.ToUpper())
			{
				objekat.GetComponent<Button>().interactable = false;
			}
			else
			{
				objekat.GetComponent<Button>().interactable = true;
			}
		}
	}

	public void SetOpponentTeam(TeamBeanHolder teamHolder)
	{
		Settings.setOpponentTeamID(teamHolder.team.id);
		Team team = teamHolder.team;
		oponentTeam.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = team.name.ToUpper();

		mainPanel.SetActive(true);
		scrollViewTeamsOpponents.SetActive(false);
	}

	/// <summary>
	/// Closes any picker without changing a setting. The scroll view to close is passed in by the
	/// caller.
	/// </summary>
	public void closePopup(GameObject scrollView)
	{

		scrollView.SetActive(false);
		mainPanel.SetActive(true);
	}

	public void refreshCourtTypeList()
	{
		// The button whose label matches the CourtName text becomes non-interactive, marking the
		// current court. The others stay clickable.
		string courtName = courtType.transform.Find("CourtName").GetComponent<Text>().text;
		int i = 0;
		foreach (Transform child in courtType.transform.Find("CourtScrollView"))
		{
			foreach (var button in child.GetComponentsInChildren<Button>())
			{
				// The counter runs across the buttons of all children in order, starting at 1.
				// While balls and courts are locked, the first two buttons stay and the rest are
				// hidden. With five buttons, numbers 3 to 5 are hidden and skip the highlight
				// check.
				i++;
				string s = button.gameObject.transform.Find("Text").GetComponent<Text>().text;
				if (!GameControl.control.store.ballsAndCourtPurchased && !GameControl.control.unlock.ballsAndCourt && i > 2)
				{
					button.gameObject.SetActive(false);
					continue;
				}
				if (s == courtName)
				{
					button.interactable = false;
				}
				else
				{
					button.interactable = true;
				}
			}
		}
	}

	public Team GetUserTeam()
	{
		// Settings.getUserTeamID is read again for every team. If no team has that id, the first
		// entry is returned, which is the first team with id 50 or more when one exists.
		foreach (var team in teams)
		{
			if (team.id == Settings.getUserTeamID())
				return team;
		}
		return teams[0];
	}

	public Team GetOponentTeam()
	{
		foreach (var team in teams)
		{
			if (team.id == Settings.getOpponentTeamID())
				return team;
		}
		// When the stored opponent id matches no team, the second entry is used. That can be the
		// same team GetUserTeam returns if the stored user id also points there.
		return teams[1];
	}

	public void setUserCourtSide(string side)
	{
		// Any value other than "down" is stored as "up".
		if (side == "down")
		{
			Settings.setUserCourSide("down");
			userCourtSide.transform.Find("DownButton").GetComponent<Image>().sprite = selectedButton;
			userCourtSide.transform.Find("UpButton").GetComponent<Image>().sprite = deselectedButton;
		}
		else
		{
			Settings.setUserCourSide("up");
			userCourtSide.transform.Find("DownButton").GetComponent<Image>().sprite = deselectedButton;
			userCourtSide.transform.Find("UpButton").GetComponent<Image>().sprite = selectedButton;
		}
	}

	public void SetFirstServe(string value)
	{
		// Any value other than "user" is stored as "computer".
		if (value == "user")
		{
			Settings.setFirstServe("user");
			firstServe.transform.Find("UserButton").GetComponent<Image>().sprite = selectedButton;
			firstServe.transform.Find("OpponentButton").GetComponent<Image>().sprite = deselectedButton;
		}
		else
		{
			Settings.setFirstServe("computer");
			firstServe.transform.Find("UserButton").GetComponent<Image>().sprite = deselectedButton;
			firstServe.transform.Find("OpponentButton").GetComponent<Image>().sprite = selectedButton;
		}
	}

	public void setPointsInSet(int value)
	{
		// Points follow the ladder 3, 10, 15, 21, 25. A value of 1 moves one step up. At 10, 15
		// and 21, any other value moves one step down, so 0 also counts as down. At 3 only 1 has
		// an effect, and at 25 only -1 does. For example, 10 with -1 gives 3, and 3 with -1 stays
		// 3.
		if(pointsInSetValue == 3 && value == 1)
			pointsInSetValue = 10;
		else if (pointsInSetValue == 10)
		{
			if (value == 1)
			{
				pointsInSetValue = 15;
			}
			else
			{
				pointsInSetValue = 3;
			}
		}
		else if (pointsInSetValue == 15)
		{
			if (value == 1)
			{
				pointsInSetValue = 21;
			}
			else
				pointsInSetValue = 10;
		}
		else if (pointsInSetValue == 21)
		{
			if (value == 1)
			{
				pointsInSetValue = 25;
			}
			else
				pointsInSetValue = 15;
		}
		else if (pointsInSetValue == 25)
		{
			if (value == -1)
			{
				pointsInSetValue = 21;
			}
		}
		
		// The label and the stored setting are written on every call, even when the value did not
		// change.
		pointsInSet.transform.Find("NumberSelectWide").Find("Middle").Find("Text").GetComponent<Text>().text =
			"" + pointsInSetValue;
		Settings.setPointInSet(pointsInSetValue);
	}

	public void setNumberofSets(int value)
	{
		// Sets run from 1 to 5 in steps of one. At 1 only a value of 1 acts, and at 5 only -1
		// acts. From 2 to 4, any value other than 1 moves down. A stored value outside 1 to 5
		// stays as it is.
		if (numberOfSetsValue == 1)
		{
			if (value == 1)
			{
				numberOfSetsValue = 2;
			}
		}
		else if (numberOfSetsValue == 2)
		{
			if (value == 1)
			{
				numberOfSetsValue = 3;
			}
			else
			numberOfSetsValue = 1;
		}
		else if (numberOfSetsValue == 3)
		{
			if (value == 1)
			{
				numberOfSetsValue = 4;
			}
			else
			numberOfSetsValue = 2;
		}
		else if (numberOfSetsValue == 4)
		{
			if (value == 1)
			{
				numberOfSetsValue = 5;
			}
			else
			numberOfSetsValue = 3;
		}
		else if (numberOfSetsValue == 5)
		{
			if (value == -1)
			{
				numberOfSetsValue = 4;
			}

		}
		
		numberOfSets.transform.Find("NumberSelectWide").Find("Middle").Find("Text").GetComponent<Text>().text =
			"" + numberOfSetsValue;
		Settings.setNumberOFSets(numberOfSetsValue);
	}

	public void SetShowPlayerNames(bool value)
	{
		// All yes/no handlers store the value first and then move the selected sprite. They do not
		// check the purchase state; the locked rows were already made non-interactive by Start.
		Settings.setShowPlayerNames(value);
		if (value)
		{
			showPlayerNames.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
			showPlayerNames.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
		}
		else
		{
			showPlayerNames.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
			showPlayerNames.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
		}
	}

	public void SetShowPlayerShadows(bool value)
	{
		Settings.setShowPlayerShadows(value);
		if (value)
		{
			showPlayerShadows.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
			showPlayerShadows.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
		}
		else
		{
			showPlayerShadows.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
			showPlayerShadows.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
		}
	}

	public void setShowAudiance(bool value)
	{
		Settings.setShowAudiance(value);
		if (value)
		{
			showAudiance.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
			showAudiance.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
		}
		else
		{
			showAudiance.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
			showAudiance.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
		}
	}

	public void setShowHints(bool value)
	{
		Settings.setShowHints(value);
		if (value)
		{
			showHints.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
			showHints.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
		}
		else
		{
			showHints.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
			showHints.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
		}
	}

	public void setPlaySound(bool value)
	{
		Settings.setPlaySound(value);
		if (value)
		{
			playSound.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
			playSound.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
		}
		else
		{
			playSound.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
			playSound.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
		}
	}

	public void setLiberoUse(bool value)
	{
		Settings.setLiberoUse(value);
		if (value)
		{
			useLibero.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
			useLibero.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
		}
		else
		{
			useLibero.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
			useLibero.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
		}
	}

	public void setShotControlUse(bool value)
	{
		Settings.setShotControlUse(value);
		if (value)
		{
			useShotControl.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
			useShotControl.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
		}
		else
		{
			useShotControl.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
			useShotControl.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
		}
	}

	public void setStatsUse(bool value)
	{
		Settings.setStatsUse(value);
		if (value)
		{
			useStats.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
			useStats.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
		}
		else
		{
			useStats.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
			useStats.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
		}
	}

	public void setChallengeUse(bool value)
	{
		Settings.setChallengeUse(value);
		if (value)
		{
			useChallenge.transform.Find("YesButton").GetComponent<Image>().sprite = selectedButton;
			useChallenge.transform.Find("NoButton").GetComponent<Image>().sprite = deselectedButton;
		}
		else
		{
			useChallenge.transform.Find("YesButton").GetComponent<Image>().sprite = deselectedButton;
			useChallenge.transform.Find("NoButton").GetComponent<Image>().sprite = selectedButton;
		}
	}

	public void SetCourtType(string type)
	{
		// The key is stored as given and also used as the localization key for the label, so it
		// must exist in the language data for the label to read correctly. Start repeats the same
		// lookup on the next load.
		Settings.setCourtType(type);
		courtType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text =
			LanguageManager.Instance.GetTextValue(type);

		mainPanel.SetActive(true);
		scrollViewCourtType.SetActive(false);
	}

	public void setBallType(string type)
	{
		Settings.setBallType(type);
		ballType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text =
			LanguageManager.Instance.GetTextValue(type);

		mainPanel.SetActive(true);
		scrollViewBallType.SetActive(false);
	}

	/// <summary>
	/// The language is changed before Start re-runs, so Start's lookups and labels use the new
	/// language. The team lists built by the first run stay as they are.
	/// </summary>
	public void setLanguageSettingsPopup(string language)
	{
		// The language is switched before the label lookup, so the name passed in, such as
		// "English", is translated in the new language.
		setLanguage(language);
		languageType.transform.Find("DropDown").Find("Value").GetComponent<Text>().text =
			LanguageManager.Instance.GetTextValue(language);
		// Start later rewrites this label from the stored code, for example "sr" shows SRPSKI,
		// unless it returns early or throws before reaching that step.
		Start();
		mainPanel.SetActive(true);
		scrollViewLanguage.SetActive(false);
	}

	/// <summary>
	/// Static, so it can be called without an instance of this screen. Only the exact English names
	/// listed match; any other string changes neither the stored setting nor the active language.
	/// </summary>
	public static void setLanguage(string language)
	{
		if (language == "English")
		{
			// The same code string is stored and passed to ChangeLanguage. Start lowercases the
			// stored code when it picks the label, so mixed case such as "en-US" or "pt-PT" still
			// matches.
			Settings.setLanguageType("en-US");
			LanguageManager.Instance.ChangeLanguage("en-US");
		}
		else if (language == "Serbian")
		{
			Settings.setLanguageType("sr");
			LanguageManager.Instance.ChangeLanguage("sr");
		}
		else if (language == "Russian")
		{
			Settings.setLanguageType("ru");
			LanguageManager.Instance.ChangeLanguage("ru");
		}
		else if (language == "French")
		{
			Settings.setLanguageType("fr");
			LanguageManager.Instance.ChangeLanguage("fr");
		}
		else if (language == "German")
		{
			Settings.setLanguageType("de");
			LanguageManager.Instance.ChangeLanguage("de");
		}
		else if (language == "Italian")
		{
			Settings.setLanguageType("it");
			LanguageManager.Instance.ChangeLanguage("it");
		}
		else if (language == "Spanish")
		{
			Settings.setLanguageType("es");
			LanguageManager.Instance.ChangeLanguage("es");
		}
		else if (language == "Polish")
		{
			Settings.setLanguageType("pl");
			LanguageManager.Instance.ChangeLanguage("pl");
		}
		else if (language == "Portuguese")
		{
			Settings.setLanguageType("pt-PT");
			LanguageManager.Instance.ChangeLanguage("pt-PT");
		}
		else if (language == "Indonesian")
		{
			Settings.setLanguageType("id");
			LanguageManager.Instance.ChangeLanguage("id");
		}
		else if (language == "Chinese")
		{
			Settings.setLanguageType("zh-CHS");
			LanguageManager.Instance.ChangeLanguage("zh-CHS");
		}
	}

	public void OpenStorePage(GameControl.StorePageItemToDisplay itemToDisplay)
	{
		// The item is set on the shared GameControl.control before the scene load, so it is
		// already in place when the Store scene starts.
		GameControl.control.storePageItemToDisplay = itemToDisplay;
		SceneManager.LoadScene("Store");
	}
	
	public void OpenUnlockPage()
	{
		// Loads the Unlock scene without setting any item, unlike OpenStorePage.
		SceneManager.LoadScene("Unlock");
	}


	/// <summary>
	/// Each of the following methods takes no argument and passes one fixed StorePageItemToDisplay
	/// value to OpenStorePage.
	/// </summary>
	public void OpenStorePageNewTeam()
	{
		OpenStorePage(GameControl.StorePageItemToDisplay.NewTeam);
	}

	public void OpenStorePageBallsAndCourts()
	{
		OpenStorePage(GameControl.StorePageItemToDisplay.BallsAndCourts);
	}

	public void OpenStorePageLibero()
	{
		OpenStorePage(GameControl.StorePageItemToDisplay.Libero);
	}

	public void OpenStorePageShotControl()
	{
		OpenStorePage(GameControl.StorePageItemToDisplay.ShotControl);
	}

	public void OpenStorePageEditTeams()
	{
		OpenStorePage(GameControl.StorePageItemToDisplay.EditTeams);
	}

	public void OpenStorePageStats()
	{
		OpenStorePage(GameControl.StorePageItemToDisplay.Stats);
	}

	public void OpenStorePageChallenge()
	{
		OpenStorePage(GameControl.StorePageItemToDisplay.Challenge);
	}

	public void OpenStorePageNoAds()
	{
		OpenStorePage(GameControl.StorePageItemToDisplay.NoAds);
	}
}
