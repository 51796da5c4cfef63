/*
 * Builds the Stats scene as one of four views: win/loss totals, a list of finished matches, a
 * top-players table, or per-player values for one match. The view is picked by the statPageType
 * that the menu stored in GameControl before loading the scene. The top and match views open on
 * the block event and are refilled when SelectStatEvent picks another. Clicking a match row, or
 * arriving after a finished match, sets matchId and matchDbInfo, which ShowMatchStats then reads.
 * Back and Escape step from match stats to the list before leaving for the Menu scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using Kender.uGUI;
using SmartLocalization;

public class StatsPage : MonoBehaviour {
	/// <summary>
	/// Numbering starts at 1, so Match is 2, Top 3 and PostMatchInfo 4.
	/// </summary>
	public enum Type{ User = 1, Match, Top, PostMatchInfo }
	public Text title;
	public GameObject userStatsPanel, matchListPanel, topStatsPanel, matchStatsPanel;
	public ComboBox cbStatEventTopStats, cbStatEventMatchStats;
	/// <summary>
	/// Vertical step between cloned match rows; row i is shifted down by i times this value.
	/// </summary>
	public int matchPanelRowHeight = 58;
	/// <summary>
	/// Background given to every odd-indexed row (second, fourth, ...) to stripe the list.
	/// </summary>
	public Color matchPanelAlternalteColor;
	public Text topStatEventTitle, matchStatEventTitle;
	/// <summary>
	/// Only one of these is shown at a time: opening the event picker hides panel, and picking an
	/// event or closing the picker restores it.
	/// </summary>
	public GameObject panel, statEventPanel;

	/// <summary>
	/// Set by a match-row click or by ShowPostMatchInfo; in the Top view nothing assigns it, so the
	/// top queries receive 0.
	/// </summary>
	private int matchId;
	/// <summary>
	/// ShowMatchStats reads team1Id and team2Id from this, so it must be set before that method
	/// runs.
	/// </summary>
	private MatchDBInfo matchDbInfo;

	/// <summary>
	/// matchPanel is a template row, cloned into matchContainerPanel once per finished match and
	/// then hidden.
	/// </summary>
	public GameObject matchPanel, matchContainerPanel;

	public void Start(){
		// The ad object may be absent, so the banner is hidden only when it is found.
		GameObject adSingleton = GameObject.Find ("AdsSingleton");
		if (adSingleton != null) {
			AdMobControl ad = adSingleton.GetComponent<AdMobControl> ();
			ad.HideBanner ();
		}

		Team.GetTeamsList (false);

		// Top and match views begin on the block count until the user chooses another event.
		StatEvent statEvent = StatEvent.BLOCK;

		switch (GameControl.control.statPageType) {
			case StatsPage.Type.Match:
				ShowMatches ();
				break;
			case StatsPage.Type.Top:
				ShowTopStats (statEvent);
				break;
			case StatsPage.Type.User:
				ShowUserStats ();
				break;
			case StatsPage.Type.PostMatchInfo:
				ShowPostMatchInfo ();
				break;
		}
	}

	public void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (statEventPanel.activeSelf) {
				CloseStatTypePanel ();
			} else {
				BackButtonClick ();
			}
		}
	}

	public void OpenStatEventSelectPanel(){
		panel.SetActive(false);
		statEventPanel.SetActive (true);
	}

	/// <summary>
	/// statEventInt is resolved through StatEvent.GetById; in the User view no case matches, so
	/// only the panels are toggled.
	/// </summary>
	public void SelectStatEvent(int statEventInt){
		StatEvent statEvent = StatEvent.GetById (statEventInt);
		statEventPanel.SetActive(false);
		panel.SetActive (true);

		switch (GameControl.control.statPageType) {
			case StatsPage.Type.Top:
				ShowTopStats (statEvent);
				break;
			case StatsPage.Type.Match:
				ShowMatchStats (statEvent);
				break;
			case StatsPage.Type.PostMatchInfo:
				ShowMatchStats (statEvent);
				break;
		}
	}

	/// <summary>
	/// Loads the info of the match just finished and opens its stats directly on blocks, without
	/// building the match list.
	/// </summary>
	public void ShowPostMatchInfo(){
		matchId = GameControl.control.finishedMatchId;

		StatsBL statsBL = new StatsBL(DbHelper.getInstance());
		matchDbInfo = statsBL.GetMatchInfo (matchId);
		ShowMatchStats (StatEvent.BLOCK);
	}

	public void ShowMatches(){
		title.text = LanguageManager.Instance.GetTextValue ("MatchStats");
		userStatsPanel.SetActive(false);
		matchListPanel.SetActive(true);
		topStatsPanel.SetActive (false);
		matchStatsPanel.SetActive (false);

		StatsBL statsBL = new StatsBL(DbHelper.getInstance());

		List<MatchDBInfo> finishedMatches = statsBL.GetFinishedMatchesInfo ();

		// The template's offsets give the first row's position; each clone is placed relative to
		// them.
		RectTransform origialtRectTransform = matchPanel.GetComponent<RectTransform> ();
		int i = 0;
		matchPanel.SetActive (true);
		// Ends as the bottom edge of the lowest row, used below to grow the container; with no
		// matches it keeps the template's own bottom edge.
		float minYPosition = 0f;
		minYPosition = origialtRectTransform.offsetMin.y;


		foreach (MatchDBInfo matchDbInfo in finishedMatches) {
			GameObject newPanel = Instantiate(matchPanel);
			newPanel.transform.SetParent (matchContainerPanel.transform);
			RectTransform rect = newPanel.GetComponent<RectTransform> ();
			// Both edges move by the same amount, so height is kept; with a row height of 58 the
			// third row (i = 2) sits 116 units below the template.
			rect.offsetMin = new Vector2(origialtRectTransform.offsetMin.x, origialtRectTransform.offsetMin.y - i * matchPanelRowHeight);
			rect.offsetMax = new Vector2(origialtRectTransform.offsetMax.x, origialtRectTransform.offsetMax.y - i * matchPanelRowHeight);

			minYPosition = rect.offsetMin.y;

			if (i % 2 != 0) {
				newPanel.GetComponent<Image> ().color = matchPanelAlternalteColor;
			}

			string team1Name = Team.GetById (matchDbInfo.team1Id).name;
			string team2Name = Team.GetById (matchDbInfo.team2Id).name;
			// Keeps the text up to, not including, its last colon, so a time written as hh:mm:ss
			// shows as hh:mm.
			string date = matchDbInfo.date.Substring(0, matchDbInfo.date.LastIndexOf(':'));
			// Only the text before the first space goes into the main label; the full result goes
			// into the small label.
			string result = matchDbInfo.result.Split (new char[]{ ' ' })[0];
			newPanel.transform.Find ("MatchLabel").GetComponent<Text> ().text = team1Name + ":" + team2Name + " " + result;
			newPanel.transform.Find ("ResultLabelSmall").GetComponent<Text> ().text = matchDbInfo.result;
			newPanel.transform.Find ("DateLabelSmall").GetComponent<Text> ().text = date;

			// Each click handler captures these per-row copies, so clicking a row opens that row's
			// match.
			int tempId = matchDbInfo.id;
			MatchDBInfo tempMatchDbInfo = matchDbInfo;
			newPanel.transform.Find ("Button").GetComponent<Button> ().onClick.AddListener(() =>
				{
					matchId = tempId;
					this.matchDbInfo = tempMatchDbInfo;
					ShowMatchStats(StatEvent.BLOCK);
				});
			i++;
		}

		// The template is active while cloning because Instantiate copies its active state; it is
		// hidden afterwards so it does not appear as an extra row.
		matchPanel.SetActive (false);

		//change content height
		RectTransform containerRect = matchContainerPanel.transform.GetComponent<RectTransform> ();
		float originalContainerHeight = containerRect.rect.height;
		float minAbsolutePositon = System.Math.Abs (minYPosition);
		// The container grows by the gap between the last row's depth, plus 12 units of padding,
		// and its current height; when the rows already fit, it stays as it is.
		float containerHeightIncrement = System.Math.Max (0f, minAbsolutePositon + 12f - originalContainerHeight);
		// Lowering offsetMin.y extends the container downward; rows reaching 700 deep in a
		// 500-high container add 700 + 12 − 500 = 212.
		containerRect.offsetMin = new Vector2(containerRect.offsetMin.x, containerRect.offsetMin.y - containerHeightIncrement);
	}

	/// <summary>
	/// Percent events use their own queries; any other event goes through GetTopStatsNonPercent
	/// with the same match id.
	/// </summary>
	public void ShowMatchStats(StatEvent statEvent){
		matchListPanel.SetActive(false);
		matchStatsPanel.SetActive (true);
		topStatsPanel.SetActive (false);
		userStatsPanel.SetActive(false);

		SetStatEventTitle (matchStatEventTitle, statEvent);

		StatsBL statsBL = new StatsBL(DbHelper.getInstance());
		List<StatValue> stats;
		if (statEvent == StatEvent.ATTACK_PERCENT) {
			stats = statsBL.GetTopAttackPercents (matchId);
		} else if (statEvent == StatEvent.RECEPTION_PERCENT) {
			stats = statsBL.GetTopReceptionPercents (matchId);
		} else {
			stats = statsBL.GetTopStatsNonPercent (matchId, statEvent);
		}
		Debug.Log ("Match id: " + matchId);
		// Keyed by player id so each of the fourteen fixed slots can look up its player.
		Dictionary<int, StatValue> statsDict = GetStatsDictionary (stats);

		Transform panelTransform = matchStatsPanel.transform.Find ("ScrollView").transform.Find ("Panel");			
		//Team 1
		Team team = Team.GetById(matchDbInfo.team1Id);
		panelTransform.Find ("Team1").transform.Find ("Text").GetComponent<Text> ().text = team.name;
		// Slots Player1 to Player7 follow the order setter, two left hitters, right hitter, two
		// middle blockers, libero; Player8 to Player14 repeat it for team 2.
		FillPlayerMatchStat (team.f_setter, statsDict, statEvent, panelTransform.Find ("Player1"));
		FillPlayerMatchStat (team.f_left_hitter_1, statsDict, statEvent, panelTransform.Find ("Player2"));
		FillPlayerMatchStat (team.f_left_hitter_2, statsDict, statEvent, panelTransform.Find ("Player3"));
		FillPlayerMatchStat (team.f_right_hitter, statsDict, statEvent, panelTransform.Find ("Player4"));
		FillPlayerMatchStat (team.f_middle_blocker_1, statsDict, statEvent, panelTransform.Find ("Player5"));
		FillPlayerMatchStat (team.f_middle_blocker_2, statsDict, statEvent, panelTransform.Find ("Player6"));
		FillPlayerMatchStat (team.f_libero, statsDict, statEvent, panelTransform.Find ("Player7"));
		//Team 2
		Team team2 = Team.GetById(matchDbInfo.team2Id);
		panelTransform.Find ("Team2").transform.Find ("Text").GetComponent<Text> ().text = team2.name;
		FillPlayerMatchStat (team2.f_setter, statsDict, statEvent, panelTransform.Find ("Player8"));
		FillPlayerMatchStat (team2.f_left_hitter_1, statsDict, statEvent, panelTransform.Find ("Player9"));
		FillPlayerMatchStat (team2.f_left_hitter_2, statsDict, statEvent, panelTransform.Find ("Player10"));
		FillPlayerMatchStat (team2.f_right_hitter, statsDict, statEvent, panelTransform.Find ("Player11"));
		FillPlayerMatchStat (team2.f_middle_blocker_1, statsDict, statEvent, panelTransform.Find ("Player12"));
		FillPlayerMatchStat (team2.f_middle_blocker_2, statsDict, statEvent, panelTransform.Find ("Player13"));
		FillPlayerMatchStat (team2.f_libero, statsDict, statEvent, panelTransform.Find ("Player14"));
	}

	private Dictionary<int, StatValue> GetStatsDictionary(List<StatValue> list){
		Dictionary<int, StatValue> dict = new Dictionary<int, StatValue> ();

		// Dictionary.Add throws on a repeated key, so the list must hold at most one value per
		// player.
		foreach (StatValue stat in list) {
			dict.Add (stat.playerId, stat);
		}

		return dict;
	}

	private void FillPlayerMatchStat(Player p, Dictionary<int, StatValue> dict, StatEvent statEvent, Transform playerPanelTransform){
		playerPanelTransform.Find ("Text").GetComponent<Text> ().text = Team.GetTeamAnPlayerNameById (p.GetId ());
		// A player with no entry for this event shows 0.
		string statValue = "0";

		if (dict.ContainsKey (p.GetId ())) {
			// The cast truncates toward zero, so 66.7 shows as 66.
			statValue = ((int)dict [p.GetId ()].statValue).ToString ();
		}

		if (statEvent == StatEvent.ATTACK_PERCENT || statEvent == StatEvent.RECEPTION_PERCENT) {
			statValue += "%";
		}
		
		playerPanelTransform.Find ("Value").GetComponent<Text> ().text = statValue;
	}

	public void ShowUserStats(){
		title.text = LanguageManager.Instance.GetTextValue ("UserStats");
		userStatsPanel.SetActive(true);
		matchListPanel.SetActive(false);
		topStatsPanel.SetActive (false);
		matchStatsPanel.SetActive (false);

		StatsBL statsBL = new StatsBL(DbHelper.getInstance());
		int wins = statsBL.GetMatchWins ();
		int loses = statsBL.GetMatchLoses ();
		float percentsDouble = 0;
		// With no matches the guard keeps the percentage at 0 instead of dividing by zero.
		if(wins > 0 || loses > 0){
			percentsDouble = wins * 100f / (wins + loses);
		}
		// Truncates, so 2 wins of 3 give 66.6… and display 66%; 3 wins and 2 losses give 60%.
		int percents = (int)percentsDouble;

		userStatsPanel.transform.Find ("Matches").transform.Find ("Value").GetComponent<Text> ().text = (wins + loses).ToString();
		userStatsPanel.transform.Find ("Wins").transform.Find ("Value").GetComponent<Text> ().text = wins.ToString();
		userStatsPanel.transform.Find ("Loses").transform.Find ("Value").GetComponent<Text> ().text = loses.ToString();
		userStatsPanel.transform.Find ("Percent").transform.Find ("Value").GetComponent<Text> ().text = percents.ToString() + "%";
	}

	public void ShowTopStats(StatEvent statEvent){
		title.text = LanguageManager.Instance.GetTextValue ("TopStats");
		userStatsPanel.SetActive(false);
		matchListPanel.SetActive(false);
		topStatsPanel.SetActive (true);
		matchStatsPanel.SetActive (false);

		SetStatEventTitle (topStatEventTitle, statEvent);

		StatsBL statsBL = new StatsBL(DbHelper.getInstance());
		List<StatValue> stats;
		if (statEvent == StatEvent.ATTACK_PERCENT) {
			stats = statsBL.GetTopAttackPercents (matchId);
		} else if (statEvent == StatEvent.RECEPTION_PERCENT) {
			stats = statsBL.GetTopReceptionPercents (matchId);
		} else {
			stats = statsBL.GetTopStatsNonPercent (matchId, statEvent);
		}

		// Rows Player1 to Player13 are filled in list order, so the list's own ordering decides
		// the ranking shown.
		AddTopStatItem (stats, 0, statEvent);
		AddTopStatItem (stats, 1, statEvent);
		AddTopStatItem (stats, 2, statEvent);
		AddTopStatItem (stats, 3, statEvent);
		AddTopStatItem (stats, 4, statEvent);
		AddTopStatItem (stats, 5, statEvent);
		AddTopStatItem (stats, 6, statEvent);
		AddTopStatItem (stats, 7, statEvent);
		AddTopStatItem (stats, 8, statEvent);
		AddTopStatItem (stats, 9, statEvent);
		AddTopStatItem (stats, 10, statEvent);
		AddTopStatItem (stats, 11, statEvent);
		AddTopStatItem (stats, 12, statEvent);
	}

	public void AddTopStatItem(List<StatValue> list, int index, StatEvent statEvent){
		string itemName = "Player" + (index + 1).ToString();
		// When the list is shorter than this row, both texts are blanked so values left from a
		// previously chosen event do not remain.
		if (list.Count >= index + 1) {
			string percentSymbol = string.Empty;
			if (statEvent == StatEvent.ATTACK_PERCENT || statEvent == StatEvent.RECEPTION_PERCENT) {
				percentSymbol = "%";
			}
			topStatsPanel.transform.Find (itemName).transform.Find ("Text").GetComponent<Text>().text = Team.GetTeamAnPlayerNameById(list[index].playerId);
			topStatsPanel.transform.Find (itemName).transform.Find ("Value").GetComponent<Text>().text = ((int)list[index].statValue).ToString () + percentSymbol;
		} else {
			topStatsPanel.transform.Find (itemName).transform.Find ("Text").GetComponent<Text>().text = string.Empty;
			topStatsPanel.transform.Find (itemName).transform.Find ("Value").GetComponent<Text>().text = string.Empty;
		}
	}

	public void BackButtonClick(){
		// The post-match view returns straight to the menu; elsewhere match stats first go back to
		// the list.
		if (GameControl.control.statPageType == StatsPage.Type.PostMatchInfo) {
			SceneManager.LoadScene ("Menu");
		} else {
			if (matchStatsPanel.activeSelf) {
				matchListPanel.SetActive (true);
				matchStatsPanel.SetActive (false);
			} else {
				// Tells the menu scene to open on its stats item when it loads.
				GameControl.control.mainMenuItem = GameControl.MainMenuItem.Stats;
				SceneManager.LoadScene ("Menu");
			}
		}
	}

	/// <summary>
	/// Events without a case here leave the title text as it was.
	/// </summary>
	private void SetStatEventTitle(Text title, StatEvent statEvent){
		if (statEvent == StatEvent.BLOCK) {
			title.text = LanguageManager.Instance.GetTextValue ("Block");
		} else if (statEvent == StatEvent.SERVE_ACE) {
			title.text = LanguageManager.Instance.GetTextValue ("ServeAces");
		} else if (statEvent == StatEvent.SERVE_ERROR) {
			title.text = LanguageManager.Instance.GetTextValue ("ServeErrors");
		} else if (statEvent == StatEvent.KILL) {
			title.text = LanguageManager.Instance.GetTextValue ("Kills");
		} else if (statEvent == StatEvent.ATTACK_ERROR) {
			title.text = LanguageManager.Instance.GetTextValue ("AttackErrors");
		} else if (statEvent == StatEvent.ATTACK_PERCENT) {
			title.text = LanguageManager.Instance.GetTextValue ("AttackPercent");
		} else if (statEvent == StatEvent.SET_ERROR) {
			title.text = LanguageManager.Instance.GetTextValue ("SetErrors");
		} else if (statEvent == StatEvent.RECEPTION_ERROR) {
			title.text = LanguageManager.Instance.GetTextValue ("ReceptionErrors");
		} else if (statEvent == StatEvent.RECEPTION_PERCENT) {
			title.text = LanguageManager.Instance.GetTextValue ("ReceptionPercent");
		}
	}

	/// <summary>
	/// Reverses OpenStatEventSelectPanel.
	/// </summary>
	public void CloseStatTypePanel(){
		panel.SetActive (true);
		statEventPanel.SetActive(false);
	}
}
