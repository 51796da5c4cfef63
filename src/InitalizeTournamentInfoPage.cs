/*
 * Builds a tournament overview screen: summary texts, a standings table for one or two groups, and
 * a panel per round listing its matches, with a Play or Continue button on the user's pending
 * match. OnEnable destroys the clones from the last build, asks the tournament to recompute
 * results, then calls updateinfoText, which fills the summary and creates rows by cloning template
 * objects. Each row's vertical place comes from a running index times a fixed row height. Round
 * panels are stacked below the standings, and the outer panel is then resized to fit. The clones
 * list and teamsList persist on the component between builds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using SmartLocalization;

public class InitalizeTournamentInfoPage : MonoBehaviour
{
	/// <summary>
	/// Row heights for match rows: resultHeight2plus when a match has more than one set,
	/// resultHeight1 for one-set matches. roundTitleHeight is the title strip at the top of each
	/// round panel, and result1SetRaiseUp lifts every one-set row by that amount.
	/// </summary>
	public int resultHeight2plus = 38;
	public int resultHeight1 = 52;
	public float roundTitleHeight = 39.5f;
	public int result1SetRaiseUp = 8;


	public Text infoTextType;
	public Text infoTextState;
	public Text infoTextUserTeam;
	public Text infoTextNrOfTeams;
	public Text infoTextNrOfSets;
	public Text infoTextNrOfPoints;
	/// <summary>
	/// Templates that are cloned to make rows and panels. resultPanel's own offsets are the base
	/// from which each match row is placed.
	/// </summary>
	public GameObject standingPanel;
	public GameObject resultPanel;
	public GameObject roundPanel;
	public GameObject standingsPanel;
	public Text StandingsTitle;
	public GameObject trophy;
	public GameObject winnerPopup;
	public GameObject panel;

	/// <summary>
	/// Background colour for team rows, background for group header rows, and text colour for the
	/// user's team in both tables.
	/// </summary>
	public Color standingsColorForTeam;
	public Color standingsColorForGroup;
	public Color standingsColorForUserTeam;

	/// <summary>
	/// Filled from Team.GetTeamsList(false) on each update; GetTeamById searches it linearly.
	/// </summary>
	public ArrayList teamsList = new ArrayList();

	/// <summary>
	/// Standings rows and round panels made by the last build, destroyed on the next OnEnable.
	/// Match rows are children of their round panel, so they go with it.
	/// </summary>
	public List<GameObject> clones = new List<GameObject>();

	public DialogOk dialogContinue;

	/// <summary>
	/// Runs each time the screen is shown: removes the previous rows, then rebuilds only when a
	/// user team is set.
	/// </summary>
	void OnEnable() {
		foreach (var clone in clones) {
			Object.Destroy(clone);
		}
		standingPanel.transform.Find("TeamName").GetComponent<Text>().text = " " + LanguageManager.Instance.GetTextValue("TeamName");
		if (GameControl.control.tournament.userTeamId > 0) {
			// Results are recalculated before the standings are read, so won, lost and score
			// reflect the latest matches.
			GameControl.control.tournament.calculateResult();
			updateinfoText();
		}
	}
	
	public void updateinfoText()
	{
		// Instantiate copies the active state, so the templates are switched on here to give
		// active clones. They are switched off again at the end.
		resultPanel.SetActive(true);
		Tournament tournament = GameControl.control.tournament;
		string strType = string.Empty;
		string strState = string.Empty;
		
		teamsList.AddRange(Team.GetTeamsList(false));
		
		// Every id passed to GetTeamById here must be in teamsList, because .name is read from the
		// result without a null check.
		string userTeamName = GetTeamById(tournament.userTeamId).name;

		int state = GameControl.control.tournament.state;
		if (state == Tournament.STATE_NEW)
		{
			strState = LanguageManager.Instance.GetTextValue("New");
		}
		else if (state == Tournament.STATE_IN_PROGRESS)
		{
			strState = LanguageManager.Instance.GetTextValue("InProgress");
		}
		else if (state == Tournament.STATE_FINISHED)
		{
			strState = LanguageManager.Instance.GetTextValue("Finished");
		}
		
		int type = GameControl.control.tournament.type;
		if (type == Tournament.TYPE_LEAGUE_SINGLE_LEG)
		{
			strType = LanguageManager.Instance.GetTextValue("TypeLeague1");
		}
		else if (type == Tournament.TYPE_LEAGUE_DOUBLE_LEG)
		{
			strType = LanguageManager.Instance.GetTextValue("TypeLeague2");
		}
		else if (type == Tournament.TYPE_PLAYOFFS_SINGLE_LEG_SINGLE_GROUP)
		{
			strType = LanguageManager.Instance.GetTextValue("TypeLeague3");
		}
		else if (type == Tournament.TYPE_PLAYOFFS_DOUBLE_LEG_SINGLE_GROUP)
		{
			strType = LanguageManager.Instance.GetTextValue("TypeLeague4");
		}
		else if (type == Tournament.TYPE_PLAYOFFS_SINGLE_LEG_TWO_GROUPS)
		{
			strType = LanguageManager.Instance.GetTextValue("TypeLeague5");
		}
		else if (type == Tournament.TYPE_PLAYOFFS_DOUBLE_LEG_TWO_GROUPS)
		{
			strType = LanguageManager.Instance.GetTextValue("TypeLeague6");
		}
		

		infoTextState.text = strState;
		if (state == Tournament.STATE_FINISHED)
		{
			// Appends the winner's name in capitals. The trophy and winner popup appear only when
			// that winner is the user's team.
			infoTextState.text += ", " + LanguageManager.Instance.GetTextValue("Winner") + ": " + GetTeamById(tournament.getWinnerId()).name.ToUpper() + string.Empty;
			if (tournament.getWinnerId() == tournament.userTeamId) {
                trophy.SetActive(true);
				winnerPopup.SetActive(true);
			}
		}
		infoTextType.text = strType;
		infoTextUserTeam.text = userTeamName;
		// The "number of teams" field shows teamsPerGroup, not a total across groups.
		infoTextNrOfTeams.text = tournament.teamsPerGroup.ToString();
		infoTextNrOfSets.text = tournament.nrSets.ToString();
		infoTextNrOfPoints.text = tournament.nrPoints.ToString();

		if (tournament.semifinals) {
			StandingsTitle.text = LanguageManager.Instance.GetTextValue("StandingsGroupPhase");
		}

		// Running row index for the standings. A row with index n sits 25*n below the template, so
		// group headers and team rows share one sequence.
		int ind = 0;

		// With two groups, a header row takes index 1 and group A's teams start at index 2.
		if (tournament.nrGroups > 1) {
			ind++;
			GameObject labelGroupA = CreateStandingsLabel(" Group A", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, ind);
			labelGroupA.GetComponent<Image>().color = standingsColorForGroup;
			labelGroupA.transform.Find("TeamName").GetComponent<Text>().color = Color.grey;
		}
		
		// Keeps the offsetMin.y of the last team row created, which sets where the standings area
		// ends.
		float diffOffsetMin = 0;
		
		foreach (TournamentTeam team in tournament.groupTeams[0])
		{
			ind++;
			// A blank team name is filled from teamsList and written back onto the tournament
			// team.
			if (team.name == null || team.name.Trim() == string.Empty) {
				team.name = GetTeamById(team.id).name;
			}
			string teamName = " " + team.name;
			// The user's team is found by comparing names. Its row gets a trailing "*" and the
			// user colour in every column.
			if (team.name == userTeamName) {
				teamName = teamName + "*";
			}
			
			GameObject panel = CreateStandingsLabel(teamName,(team.won+team.lost).ToString(),team.won.ToString(),team.lost.ToString(),team.pointsDiff(),team.score.ToString(), ind);
			
			diffOffsetMin = panel.GetComponent<RectTransform>().offsetMin.y;
			
			if (team.name == userTeamName)
			{
				panel.transform.Find("TeamName").GetComponent<Text>().color = standingsColorForUserTeam;
				panel.transform.Find("M").GetComponent<Text>().color = standingsColorForUserTeam;
				panel.transform.Find("W").GetComponent<Text>().color = standingsColorForUserTeam;
				panel.transform.Find("L").GetComponent<Text>().color = standingsColorForUserTeam;
				panel.transform.Find("P").GetComponent<Text>().color = standingsColorForUserTeam;
				panel.transform.Find("Pt").GetComponent<Text>().color = standingsColorForUserTeam;
			}
		}

		if (tournament.nrGroups > 1) {
			ind++;
			GameObject labelGroupB = CreateStandingsLabel(" Group B", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, ind);
			labelGroupB.GetComponent<Image>().color = standingsColorForGroup;
			labelGroupB.transform.Find("TeamName").GetComponent<Text>().color = Color.grey;
			
			foreach (TournamentTeam team in tournament.groupTeams[1])
			{
				ind++;
				if (team.name == null || team.name.Trim() == string.Empty) {
					team.name = GetTeamById(team.id).name;
				}
				string teamName = " " + team.name;
				if (team.name == userTeamName) {
					teamName = teamName + "*";
				}
				
				GameObject panel = CreateStandingsLabel(teamName,(team.won+team.lost).ToString(),team.won.ToString(),team.lost.ToString(),team.pointsDiff(),team.score.ToString(), ind);
				
				diffOffsetMin = panel.GetComponent<RectTransform>().offsetMin.y;
				
				if (team.name == userTeamName)
				{
					panel.transform.Find("TeamName").GetComponent<Text>().color = standingsColorForUserTeam;
					panel.transform.Find("M").GetComponent<Text>().color = standingsColorForUserTeam;
					panel.transform.Find("W").GetComponent<Text>().color = standingsColorForUserTeam;
					panel.transform.Find("L").GetComponent<Text>().color = standingsColorForUserTeam;
					panel.transform.Find("P").GetComponent<Text>().color = standingsColorForUserTeam;
					panel.transform.Find("Pt").GetComponent<Text>().color = standingsColorForUserTeam;
				}
			}
		}

		// Moves the standings panel's bottom edge to 3 units below the last row, measured from its
		// own top offset.
		standingsPanel.GetComponent<RectTransform>().offsetMin = new Vector2(standingsPanel.GetComponent<RectTransform>().offsetMin.x, standingsPanel.GetComponent<RectTransform>().offsetMax.y+diffOffsetMin-3);
		float standingsBottomOffset = standingsPanel.GetComponent<RectTransform>().offsetMin.y;
		
		ind++;
		roundPanel.SetActive(true);
		
		// Each round panel is placed 11 units below the bottom of what came before: the standings
		// for the first round, then the previous round panel.
		foreach (TournamentRound round in GameControl.control.tournament.rounds)
		{
			ind++;
			GameObject roundPanelInstance = CreateRoundPanel(round, ind);
			roundPanelInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, standingsBottomOffset-11);
			
			bool someButtonAdded = false;

			// indexY counts the rows inside this round, group headers included, and drives both
			// row placement and the panel height.
			int indexY = 0;
			foreach (TournamentGroup group in round.groups)
			{
				// Group header rows appear only when the round has more than one group.
				if (round.groups.Length > 1) {
					ind++;
					CreateGroupLabel(roundPanelInstance, group, indexY);
					indexY++;
				}
				foreach (TournamentMatch match in group.matches)
				{
					ind++;
					// Any match row of the round with a button adds the extra 8 units.
					someButtonAdded |= CreateMatchLabel(roundPanelInstance, round, match, userTeamName, indexY);
					indexY++;
				}
			}

			// The inner ResultPanel was only the pattern for the rows, so it is removed once every
			// row has been cloned from it.
			Object.Destroy(roundPanelInstance.transform.Find("ResultPanel").gameObject);

			float originalHeight = roundPanelInstance.GetComponent<RectTransform>().rect.height;
			float newHeight;

			// Height = title + rows * row height. With the defaults, 3 one-set rows give 39.5 +
			// 3*52 = 195.5, or 203.5 with a button. Three multi-set rows give 39.5 + 3*38 = 153.5.
			if (tournament.nrSets == 1) {
				newHeight = roundTitleHeight + indexY*resultHeight1;
				if (someButtonAdded) {
					newHeight = newHeight + 8;
				}
			}
			else {
				newHeight = roundTitleHeight + indexY*resultHeight2plus;
			}
			float diff = newHeight - originalHeight;


			// Only offsetMin moves, so the top edge stays put and the panel grows or shrinks at
			// the bottom by diff.
			roundPanelInstance.GetComponent<RectTransform>().offsetMin = new Vector2(roundPanelInstance.GetComponent<RectTransform>().offsetMin.x, roundPanelInstance.GetComponent<RectTransform>().offsetMin.y - diff);

			// This bottom edge becomes the anchor for the next round panel, and after the loop for
			// the outer panel's size.
			standingsBottomOffset = roundPanelInstance.GetComponent<RectTransform>().offsetMin.y;
		
		}
		
		roundPanel.SetActive(false);
		resultPanel.SetActive(false);

		// Resizes the outer panel so its height becomes 18 - standingsBottomOffset. For example, a
		// last bottom offset of -900 gives a height of 918. Subtracting (target - current height)
		// from offsetMin.y grows the bottom by exactly that gap.
		var panelHeight = panel.GetComponent<RectTransform>().rect.height;
		var expectedOffsetMin = -1*standingsBottomOffset + 18;
		var expectedPanelRelativeHeight = expectedOffsetMin - panelHeight;
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(panel.GetComponent<RectTransform>().offsetMin.x, panel.GetComponent<RectTransform>().offsetMin.y - expectedPanelRelativeHeight);
	}
	
	/// <summary>
	/// Clones the standing-row template, 25*indexy units below the template's own offsets. For
	/// example, indexy 3 is 75 units lower. Colours are reset to the defaults, and callers recolour
	/// header and user rows afterwards.
	/// </summary>
	public GameObject CreateStandingsLabel(string teamName, string M, string W, string L, string P, string Pt, int indexy) {
		GameObject panel = Object.Instantiate(standingPanel) as GameObject;
		clones.Add(panel);
		// Offsets are set after reparenting, so they apply relative to standingsPanel.
		panel.transform.parent = standingsPanel.transform;
		RectTransform rt = standingPanel.GetComponent<RectTransform>();
		RectTransform rtResult = panel.GetComponent<RectTransform>();
		rtResult.offsetMin = new Vector2(rt.offsetMin.x, rt.offsetMin.y - 25*indexy);       
		rtResult.offsetMax = new Vector2(rt.offsetMax.x, rt.offsetMax.y - 25*indexy);
		panel.transform.Find("TeamName").GetComponent<Text>().text = teamName;
		panel.transform.Find("M").GetComponent<Text>().text = M;
		panel.transform.Find("W").GetComponent<Text>().text = W;
		panel.transform.Find("L").GetComponent<Text>().text = L;
		panel.transform.Find("P").GetComponent<Text>().text = P;
		panel.transform.Find("Pt").GetComponent<Text>().text = Pt;

		panel.GetComponent<Image>().color = standingsColorForTeam;
		panel.transform.Find("TeamName").GetComponent<Text>().color = Color.white;
		panel.transform.Find("M").GetComponent<Text>().color = Color.white;
		panel.transform.Find("W").GetComponent<Text>().color = Color.white;
		panel.transform.Find("L").GetComponent<Text>().color = Color.white;
		panel.transform.Find("P").GetComponent<Text>().color = Color.white;
		panel.transform.Find("Pt").GetComponent<Text>().color = Color.white;

		return panel;
	}
	
	/// <summary>
	/// The title depends on the round type: a group-phase round shows its number, and an unknown
	/// type leaves the title empty. indexY is not read here, because the caller sets the position.
	/// </summary>
	public GameObject CreateRoundPanel(TournamentRound round, int indexY) {
		string roundTitle = string.Empty;
			switch (round.type) {
			case TournamentRound.ROUND_TYPE_GROUP_PHASE:
				roundTitle = " " + LanguageManager.Instance.GetTextValue("Round") + " " + round.number;
				break;
			case TournamentRound.ROUND_TYPE_SEMIFINAL:
				roundTitle = " " + LanguageManager.Instance.GetTextValue("Semifinals");
				break;
			case TournamentRound.ROUND_TYPE_THIRD_PLACE:
				roundTitle = " " + LanguageManager.Instance.GetTextValue("ThirdPlace");
				break;
			case TournamentRound.ROUND_TYPE_FINAL:
				roundTitle = " " + LanguageManager.Instance.GetTextValue("Final");
				break;
			default:
				break;
			}
		
		GameObject roundPanelInstance = Object.Instantiate(roundPanel) as GameObject;
		clones.Add(roundPanelInstance);
		roundPanelInstance.transform.parent = panel.transform;
		// Assigning parent keeps the world position, so the template's offsets are copied back to
		// give the clone the template's layout under panel.
		roundPanelInstance.transform.GetComponent<RectTransform>().offsetMin = roundPanel.transform.GetComponent<RectTransform>().offsetMin;       
		roundPanelInstance.transform.GetComponent<RectTransform>().offsetMax = roundPanel.transform.GetComponent<RectTransform>().offsetMax;
		roundPanelInstance.transform.Find("RoundTitle").transform.Find("Text").GetComponent<Text>().text = roundTitle;
		
		return roundPanelInstance;
	}
	
	/// <summary>
	/// A grey, button-less row naming the group. It uses the same row slot and height as a match
	/// row.
	/// </summary>
	public void CreateGroupLabel(GameObject roundPanelInstance, TournamentGroup group, int indexY) {
		string label = LanguageManager.Instance.GetTextValue("Group") + " " + group.name;

		GameObject resultPanelInstance = CreateResultPanel(roundPanelInstance, label, indexY);
		resultPanelInstance.transform.Find("Text").GetComponent<Text>().color = Color.gray;

		resultPanelInstance.transform.Find("Button").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Returns true only when a Play or Continue button was left visible. The caller uses that to
	/// add extra height in the one-set layout.
	/// </summary>
	public bool CreateMatchLabel(GameObject roundPanelInstance, TournamentRound round, TournamentMatch match, string userTeamName, int indexY) {
		bool buttonAdded = false;
		string label = GetMatchText(match, userTeamName);
		if (match.result != null) {
			// Putting a line break before "(" moves the part of the result text from the first
			// parenthesis onward onto a second line.
			label += " " + match.result.toString().Replace("(", "\n(");
		}
		GameObject resultPanelInstance = CreateResultPanel(roundPanelInstance, label, indexY);

		// A button appears only for the user's match in the round whose number is currentRound +
		// 1. For example, currentRound 0 matches round number 1.
		if (GameControl.control.tournament.currentRound == round.number-1 && GameControl.control.tournament.isUserMatch(match)) {
			if (match.state == TournamentMatch.STATE_NOT_PLAYED) {
				buttonAdded = true;
				resultPanelInstance.transform.Find("Button").Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Play");
				resultPanelInstance.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => PlayTournamentMatch());
			}
			else if (match.state == TournamentMatch.STATE_IN_PROGRESS) {
				buttonAdded = true;
				resultPanelInstance.transform.Find("Button").Find("Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("ContinueSmallLetters");
				resultPanelInstance.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => ContinueTournamentMatch());
			}
			else {
				resultPanelInstance.transform.Find("Button").gameObject.SetActive(false);
			}
		}
		else {
			resultPanelInstance.transform.Find("Button").gameObject.SetActive(false);
		}
		
		return buttonAdded;
    }

	/// <summary>
	/// Starts a new tournament match: clears the multiplayer and tutorial flags, marks a fresh
	/// start, and loads the Loading scene.
	/// </summary>
	void PlayTournamentMatch()
	{
		GameControl.control.isMultiplayer = false;
		GameControl.control.isTutorialGame = false;
		GameControl.control.startNewMatch = true;
		GameControl.control.currentMatchType = Match.MatchType.TOURNAMENT;
		SceneManager.LoadScene("Loading");
    }
    
    /// <summary>
    /// Resumes a match, with startNewMatch false. Unless the hide-warning setting is on, a dialog
    /// is shown, and the same steps are passed to it as its callback instead of running at once.
    /// </summary>
    void ContinueTournamentMatch()
	{
		if (!Settings.GetHideResumeWarning()) {
			dialogContinue.Show(LanguageManager.Instance.GetTextValue("Continue"), LanguageManager.Instance.GetTextValue("ContinueWarning"), () => {
				GameControl.control.isMultiplayer = false;
				GameControl.control.isTutorialGame = false;
				GameControl.control.startNewMatch = false;
				GameControl.control.currentMatchType = Match.MatchType.TOURNAMENT;
				SceneManager.LoadScene("Loading");
			});
		}
		else {
			GameControl.control.isMultiplayer = false;
			GameControl.control.isTutorialGame = false;
			GameControl.control.startNewMatch = false;
			GameControl.control.currentMatchType = Match.MatchType.TOURNAMENT;
			SceneManager.LoadScene("Loading");
		}
	}
	
	/// <summary>
	/// Hides the given view by scaling its height to zero; the object stays active.
	/// </summary>
	public void closePopup(GameObject scrollView)
	{
		scrollView.transform.GetComponent<RectTransform>().localScale = new Vector3 (1f, 0f, 1f);
	}

	/// <summary>
	/// Clones the round's inner ResultPanel and places it from the outer resultPanel template's
	/// offsets, moved down by row height * index. For one set with index 2, that is 52*2 - 8 = 96
	/// below; with more sets it is 38*2 = 76.
	/// </summary>
	public GameObject CreateResultPanel(GameObject roundPanelInstance, string text, int index) {
		
		GameObject panel = roundPanelInstance.transform.Find("ResultPanel").gameObject;
		GameObject panelInstance = Object.Instantiate(panel) as GameObject;
		panelInstance.transform.parent = roundPanelInstance.transform;
		RectTransform rtResult = panelInstance.GetComponent<RectTransform>();
		
		if (GameControl.control.tournament.nrSets == 1) {
			rtResult.offsetMin = new Vector2(resultPanel.GetComponent<RectTransform>().offsetMin.x, resultPanel.GetComponent<RectTransform>().offsetMin.y - resultHeight1*index + result1SetRaiseUp);       
			rtResult.offsetMax = new Vector2(resultPanel.GetComponent<RectTransform>().offsetMax.x, resultPanel.GetComponent<RectTransform>().offsetMax.y - resultHeight1*index + result1SetRaiseUp);
		}
		else {
			rtResult.offsetMin = new Vector2(resultPanel.GetComponent<RectTransform>().offsetMin.x, resultPanel.GetComponent<RectTransform>().offsetMin.y - resultHeight2plus*index);       
			rtResult.offsetMax = new Vector2(resultPanel.GetComponent<RectTransform>().offsetMax.x, resultPanel.GetComponent<RectTransform>().offsetMax.y - resultHeight2plus*index);
		}
		panelInstance.transform.Find("Text").GetComponent<Text>().text = text;
		// A "*" marks the user's team in GetTeamText, so any row containing one is drawn in the
		// user colour.
		if (text.Contains("*")) {
			panelInstance.transform.Find("Text").GetComponent<Text>().color = standingsColorForUserTeam;
		}
		
		return panelInstance;
	}
	
	/// <summary>
	/// Returns the first team whose id matches, or null when none does.
	/// </summary>
	public Team GetTeamById(int id) {
		foreach (Team team in teamsList) {
			if (team.id == id) {
				return team;
			}
		}
		return null;
	}
	
	public string GetMatchText(TournamentMatch match, string userTeamName) {
		return GetTeamText(match.team1.id, userTeamName) + ":" + GetTeamText(match.team2.id, userTeamName);
	}
	
	/// <summary>
	/// Ids above 1000 are checked against the TournamentTeam placeholder entries and shown by their
	/// short code. Any other id, including an unmatched one above 1000, is looked up by name, and
	/// the user's team gets a trailing "*".
	/// </summary>
	public string GetTeamText(int teamId, string userTeamName) {
		if (teamId > 1000) {
			if (teamId == TournamentTeam.A1.id) {
				return "A1";
			}
			else if (teamId == TournamentTeam.A2.id) {
				return "A2";
			}
			else if (teamId == TournamentTeam.A3.id) {
				return "A3";
			}
			else if (teamId == TournamentTeam.A4.id) {
				return "A4";
			}
			else if (teamId == TournamentTeam.B1.id) {
				return "B1";
			}
			else if (teamId == TournamentTeam.B2.id) {
				return "B2";
			}
			else if (teamId == TournamentTeam.SF1L.id) {
				return "SF1L";
			}
			else if (teamId == TournamentTeam.SF2L.id) {
				return "SF2L";
			}
			else if (teamId == TournamentTeam.SF1W.id) {
				return "SF1W";
			}
			else if (teamId == TournamentTeam.SF2W.id) {
				return "SF2W";
			}
		}
		
		string teamName = GetTeamById(teamId).name;
		if (teamName == userTeamName) {
			teamName = teamName + "*";
		}
		return teamName;
	}

	public void CloseWinnerPopup() {
		winnerPopup.SetActive(false);
	}
}
