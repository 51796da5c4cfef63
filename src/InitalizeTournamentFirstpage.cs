/*
 * Drives a tournament setup page where the player chooses their team, the tournament type, teams
 * per group, points per set and number of sets, and sees the list of participating teams. Start
 * orders all teams with ids of 50 and up first, finds the user's team from Settings, applies the
 * default settings, fills both team pickers and draws the first random participant list. Each UI
 * callback changes one private setting and rebuilds the participant list through
 * generateTournamentTeamList, which keeps the user team in slot 0. createNewTournament turns that
 * list into ids and averages, stores and saves a new Tournament in GameControl, and then swaps to
 * the info page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class InitalizeTournamentFirstpage : MonoBehaviour {
	
	/// <summary>
	/// All teams in display order; both pickers and the random opponent draws read from this list.
	/// </summary>
	public List<Team> teamsList;
	
	#region delegate
	public GameObject userTeamObject;
	public GameObject tournamentTypeObject;
	public GameObject numberOfTeamsObject;
	public GameObject numberOfPointsObject;
	public GameObject numberOfSetsObject;
	
	public GameObject teamListPanel;
	public GameObject mainPanel;
	public GameObject scrollViewTeams; 
	public GameObject scrollViewTeamsOpponents;
	public GameObject scrollViewTourType;
	public GameObject tournamentFirstPage;
	public GameObject tournamentInfoPage;
	
	private Team userteam;
	private int tournamentType;
	private int numberOfTeams;
	private int numberOfSets;
	private int numberOfPoints;
	
	public GameObject opponentTeamButtonInstance;
	public GameObject userTeamButtonInstance;

	public GameObject groupALabel;
	public GameObject groupBLabel;
	#endregion
	
	/// <summary>
	/// Participants in display order; slot 0 is the user team, shown in userTeamButtonInstance, and
	/// every other slot gets a cloned button.
	/// </summary>
	private List<Team> tournamentTeamList = new List<Team>();
	/// <summary>
	/// Either 1 or 2, set by setTournamentType; the total number of participants is numberOfTeams *
	/// numberOfGroups.
	/// </summary>
	private int numberOfGroups = 1;
	/// <summary>
	/// Buttons cloned by the last rebuild; they are destroyed before each new rebuild.
	/// </summary>
	private List<GameObject> generatedTeamButtons = new List<GameObject>();
	
	/// <summary>
	/// The slot in tournamentTeamList that setOpponentTeam overwrites; showOpponentTeamList copies
	/// it from the clicked button's index.
	/// </summary>
	private int modifyOpponentTeamIndex = 1;
	
	// Use this for initialization
	void Start () {
		
		teamsList = new List<Team>();
		List<Team> allTeams = Team.GetTeamsList (false);
		foreach (Team team in allTeams) {
			if (team.id >= 50){
				teamsList.Add(team);
			}
		}
		foreach (Team team in allTeams) {
			if (team.id < 50){
				teamsList.Add(team);
			}
		}

		//user team
		foreach(Team team in teamsList) {
			// Start expects one team to match the stored user team id, because userteam.name is
			// read right after.
			if(team.id == Settings.getUserTeamID()) {
				userteam = team;
				break;
			}
		}

		//tournament type
		
		setTournamentType(Tournament.TYPE_LEAGUE_SINGLE_LEG);
		
		//user team
		
		userTeamObject.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = userteam.name.ToUpper() ;
		
		//number of teams
		
		numberOfTeams = 4;
		numberOfTeamsObject.transform.Find("Middle").Find("Text").GetComponent<Text>().text = numberOfTeams.ToString() ;
		
		//number of sets
		
		numberOfSets = Settings.getNumberOFSets();
		numberOfSetsObject.transform.Find("Middle").Find("Text").GetComponent<Text>().text = numberOfSets.ToString() ;
		
		//number of points
		
		numberOfPoints = Mathf.Max(10, Settings.getPointsInSet());
		// The Mathf.Max call above raises the stored points to at least 10. A value outside 10,
		// 15, 21 and 25 makes setNumberOfPoints leave it unchanged.
		numberOfPointsObject.transform.Find("Middle").Find("Text").GetComponent<Text>().text = numberOfPoints.ToString() ;
		
		initalizaScrollViewTeams (scrollViewTeams);
		initalizaScrollViewTeams (scrollViewTeamsOpponents);
		// The earlier setTournamentType call ran while numberOfTeams was still 0, so its rebuild
		// returned at the "< 2" check. This call is the first real draw.
		generateTournamentTeamList (numberOfTeams*numberOfGroups, true);
	}
	
	public void showUserTeamList(){
		mainPanel.SetActive (false);
		scrollViewTeams.SetActive (true);
		
		GameObject[] teamButtons = GameObject.FindGameObjectsWithTag ("Team");
		foreach(GameObject teamButton in teamButtons){
			// Buttons are matched on the upper-case label written by initalizaScrollViewTeams, so
			// the current user team cannot be picked again.
			if(teamButton.transform.Find("Text").GetComponent<Text>().text == userteam.name.ToUpper()){
				teamButton.GetComponent<Button>().interactable = false;
			}else{
				teamButton.GetComponent<Button>().interactable = true;
			}
		}
	}
	
	public void setUserTeam(TeamBeanHolder teamHolder){
		userteam = teamHolder.team;
		tournamentTeamList[0] = userteam;
		userTeamObject.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = userteam.name.ToUpper() ;
		// Passing true redraws every opponent around the new user team, so earlier opponent
		// choices are dropped.
		generateTournamentTeamList(numberOfTeams*numberOfGroups, true);
		mainPanel.SetActive (true);
		scrollViewTeams.SetActive (false);
		
	}
	
	public void showOpponentTeamList(TeamBeanHolder teamHolder){
		modifyOpponentTeamIndex = teamHolder.index;
		mainPanel.SetActive (false);
		scrollViewTeamsOpponents.SetActive (true);
		List<string> names = new List<string>();
		foreach(Team team in tournamentTeamList){
			names.Add(team.name.ToUpper());
		}
		
		GameObject[] teamButtons = GameObject.FindGameObjectsWithTag ("Team");
		foreach(GameObject teamButton in teamButtons){
			// Disables the user team and every team already in the tournament, so an opponent
			// can't be picked twice.
			if(teamButton.transform.Find("Text").GetComponent<Text>().text == userteam.name.ToUpper() || names.Contains(teamButton.transform.Find("Text").GetComponent<Text>().text.ToUpper())){
				teamButton.GetComponent<Button>().interactable = false;
			}else{
				teamButton.GetComponent<Button>().interactable = true;
			}
		}
	}
	
	public void setOpponentTeam(TeamBeanHolder teamHolder){
		Team opponent = teamHolder.team;
		tournamentTeamList[modifyOpponentTeamIndex] = opponent;
		// Passing false keeps the current list and only redraws the buttons with the replaced
		// slot.
		generateTournamentTeamList(numberOfTeams*numberOfGroups, false);
		mainPanel.SetActive (true);
		scrollViewTeamsOpponents.SetActive (false);
	}
	
	#region tourType
	
	public void showTournamentTypeList(){
		mainPanel.SetActive (false);
		scrollViewTourType.SetActive (true);
		
	}
	
	public void setTournamentType(int type){
		tournamentType = type;
		
		string textValue = string.Empty;
		if (type == Tournament.TYPE_LEAGUE_SINGLE_LEG) {
			textValue = LanguageManager.Instance.GetTextValue ("TypeLeague1");
			numberOfGroups = 1;
		} else if (type == Tournament.TYPE_LEAGUE_DOUBLE_LEG) {
			textValue = LanguageManager.Instance.GetTextValue ("TypeLeague2");
			numberOfGroups = 1;
		} else if (type == Tournament.TYPE_PLAYOFFS_SINGLE_LEG_SINGLE_GROUP) {
			textValue = LanguageManager.Instance.GetTextValue ("TypeLeague3");
			numberOfGroups = 1;
		} else if (type == Tournament.TYPE_PLAYOFFS_DOUBLE_LEG_SINGLE_GROUP) {
			textValue = LanguageManager.Instance.GetTextValue ("TypeLeague4");
			numberOfGroups = 1;
		} else if (type == Tournament.TYPE_PLAYOFFS_SINGLE_LEG_TWO_GROUPS) {
			textValue = LanguageManager.Instance.GetTextValue ("TypeLeague5");
			numberOfGroups = 2;
		} else if (type == Tournament.TYPE_PLAYOFFS_DOUBLE_LEG_TWO_GROUPS) {
			textValue = LanguageManager.Instance.GetTextValue ("TypeLeague6");
			numberOfGroups = 2;
		}
		
		tournamentTypeObject.transform.Find("DropDown").Find("Value").GetComponent<Text>().text = textValue;
		
		// Two groups allow at most 9 teams per group, the same cap that setNumberOfTeams derives
		// from 18 / numberOfGroups.
		if (numberOfGroups == 2 && numberOfTeams > 9) {
			numberOfTeams = 9;
			numberOfTeamsObject.transform.Find("Middle").Find("Text").GetComponent<Text>().text =  numberOfTeams.ToString();
		}

		generateTournamentTeamList (numberOfTeams*numberOfGroups, true);
		mainPanel.SetActive (true);
		scrollViewTourType.SetActive (false);
	}
	
	#endregion
	
	public void closePopup(GameObject scrollView){
		scrollView.SetActive (false);
		mainPanel.SetActive (true);
	}
	
	public void setNumberOfTeams(int val){
		// The number of teams per group stays between 4 and 18 with one group, or between 4 and 9
		// with two; a step that would leave that range is ignored.
		int maxteams = 18 / numberOfGroups;
		
		if (numberOfTeams + val > maxteams) {
			return;
		}
		if (numberOfTeams + val < 4) {
			return;
		}
		
		numberOfTeams = numberOfTeams + val;
		numberOfTeamsObject.transform.Find("Middle").Find("Text").GetComponent<Text>().text = numberOfTeams.ToString() ;
		generateTournamentTeamList(numberOfTeams*numberOfGroups, true);
		
	}
	
	public void setNumberOfPoints(int val){
		// Points step through 10, 15, 21 and 25. A val of 1 steps up, and at 15 or 21 any other
		// val steps down; at 10 and 25 only the inward step changes the value.
		if (numberOfPoints == 10) {
			if (val == 1) {
				numberOfPoints = 15;
			}
		}else if (numberOfPoints == 15) {
			if (val == 1) {
				numberOfPoints = 21; 
			}else{
				numberOfPoints = 10; 
			}
		}else if (numberOfPoints == 21) {
			if (val == 1) {
				numberOfPoints = 25; 
			}else{
				numberOfPoints = 15; 
			}
		}else if(numberOfPoints == 25){
			if (val == -1) {
				numberOfPoints = 21; 
			}
		}
		numberOfPointsObject.transform.Find("Middle").Find("Text").GetComponent<Text>().text = numberOfPoints.ToString(); 
	}
	
	public void setNumberofSets(int value){
		// Sets step between 1 and 5. At 2, 3 and 4 any value other than 1 steps down, while at 1
		// and 5 only the inward step changes the value.
		if (numberOfSets == 1) {
			if (value == 1) {
				numberOfSets = 2;
			}
		}else if (numberOfSets == 2) {
			if (value == 1) {
				numberOfSets = 3; 
			}else{
				numberOfSets = 1; 
			}
		}else if (numberOfSets == 3) {
			if (value == 1) {
				numberOfSets = 4; 
			}else{
				numberOfSets = 2; 
			}
		}else if (numberOfSets == 4) {
			if (value == 1) {
				numberOfSets = 5; 
			}else{
				numberOfSets = 3; 
			}
		}else if(numberOfSets == 5){
			if (value == -1) {
				numberOfSets = 4; 
			}
		}
		numberOfSetsObject.transform.Find("Middle").Find("Text").GetComponent<Text>().text = numberOfSets.ToString(); 
	}
	
	#region team list generation
	
	/// <summary>
	/// Clones the panel's hidden "TeamButton" template once per team, 45 units apart, and grows the
	/// content to 70 + 45 * count (20 teams give 970). The template is hidden afterwards, so Start
	/// calls this once for each picker.
	/// </summary>
	public void initalizaScrollViewTeams(GameObject strollView){
		int imageHeight = 45;
		
		GameObject panel = strollView.transform.Find ("Panel").gameObject;

		GameObject newTeamPrefab = panel.transform.Find("TeamButton").gameObject;
		RectTransform prefabRect = newTeamPrefab.GetComponent<RectTransform>();
		float prefabMinX = prefabRect.offsetMin.x;
		float prefabMinY = prefabRect.offsetMin.y;
		float prefabMaxX = prefabRect.offsetMax.x;
		float prefabMaxY = prefabRect.offsetMax.y;
		Vector2 prefabAnchorMax = prefabRect.anchorMax;
		Vector2 prefabAnchorMin = prefabRect.anchorMin;
		
		RectTransform panelContentRect = panel.GetComponent<RectTransform> ();
		float panelHeight = panelContentRect.rect.height;
		float contentHeight = 70 + imageHeight * teamsList.Count;
		float diff = contentHeight - panelHeight;
		panelContentRect.offsetMin = new Vector2(panelContentRect.offsetMin.x ,panelContentRect.offsetMin.y - diff);

		
		int i = 0;
		foreach (Team team in teamsList) {
			GameObject newOpponent = Instantiate (newTeamPrefab);
			newOpponent.transform.parent = panel.transform;
			RectTransform opponentRect = newOpponent.GetComponent<RectTransform>();
			opponentRect.offsetMin = new Vector2(prefabMinX,prefabMinY-imageHeight*i);
			opponentRect.offsetMax = new Vector2(prefabMaxX, prefabMaxY -imageHeight*i);
			
			newOpponent.transform.Find ("Text").GetComponent<Text> ().text = team.name.ToUpper();
			newOpponent.GetComponent<TeamBeanHolder>().team = team;
			i++;
		}
		
		newTeamPrefab.SetActive (false);
	}
	
	
	/// <summary>
	/// The numberOfTeams parameter hides the field of the same name and holds the total number of
	/// participants across all groups.
	/// </summary>
	public void generateTournamentTeamList(int numberOfTeams, bool generateNewList){
		if (numberOfTeams < 2) {
			return;
		}
		int headerPadding = 20 + 72;
		int teamButtonHeight = 45;
		
		// The template is enabled so its clones start active, and it is hidden again at the end.
		opponentTeamButtonInstance.SetActive (true);
		foreach (GameObject generatedTeamButton in generatedTeamButtons) {
			Destroy(generatedTeamButton);
		}
		
		generatedTeamButtons.Clear ();
		
		if (generateNewList) {
			tournamentTeamList.Clear ();
			
			tournamentTeamList.Add (userteam);
			// Draws random teams until the list is full and rejects duplicates by name. The loop
			// ends only if teamsList holds at least numberOfTeams distinct names.
			while (tournamentTeamList.Count < numberOfTeams) {
				int randomTeamIdx = UnityEngine.Random.Range(0, teamsList.Count);
				Team t = teamsList[randomTeamIdx];
				if(!listContainsTeam(tournamentTeamList,t)){
					tournamentTeamList.Add(teamsList[randomTeamIdx]);
				}
			}
		}
		
		GameObject newParent = teamListPanel;
		RectTransform prefabRect = opponentTeamButtonInstance.GetComponent<RectTransform>();
		
		float prefabMinX = prefabRect.offsetMin.x;
		float prefabMinY = prefabRect.offsetMin.y;
		float prefabMaxX = prefabRect.offsetMax.x;
		float prefabMaxY = prefabRect.offsetMax.y;
		float rectHeight = prefabMaxY - prefabMinY;
		
		if(numberOfGroups == 1){
			groupALabel.SetActive(false);
			groupBLabel.SetActive(false);
		}else{
			headerPadding = headerPadding + 20;
			groupALabel.SetActive(true);
			groupBLabel.SetActive(true);
			RectTransform groupALabelRect =  groupALabel.transform.GetComponent<RectTransform>();
			RectTransform groupBLabelRect =  groupBLabel.transform.GetComponent<RectTransform>();
			// Integer division, so 8 teams give groupBRow 5.
			int groupBRow = numberOfTeams/2+1;
			groupBLabelRect.offsetMin = new Vector2(groupALabelRect.offsetMin.x ,groupALabelRect.offsetMin.y - teamButtonHeight*groupBRow+15);
			groupBLabelRect.offsetMax = new Vector2(groupALabelRect.offsetMax.x ,groupALabelRect.offsetMax.y - teamButtonHeight*groupBRow+15);
		}
		
		RectTransform newParentRect =  newParent.GetComponent<RectTransform>();
		// With one group and 4 teams, the content bottom is 292 - 92 - 45 * 4 - 0 = 20.
		newParentRect.offsetMin = new Vector2(newParentRect.offsetMin.x ,292 - headerPadding - teamButtonHeight* numberOfTeams - 30*(numberOfGroups-1));
		newParentRect.offsetMax = new Vector2 (newParentRect.offsetMax.x, 0);

		int createdTeamsCount = 0;
		int teamIdxInGroup = 0;
		foreach (Team team in tournamentTeamList) {
			// teamIdxInGroup is never reset, so only the first entry, the user team, takes this
			// branch and reuses the fixed user button instead of a clone.
			if (teamIdxInGroup == 0){
				userTeamButtonInstance.transform.Find("Text").GetComponent<Text>().text = team.name.ToUpper() ;
				RectTransform userRect = userTeamButtonInstance.transform.GetComponent<RectTransform>();
				float imageHeight = userRect.offsetMax.y-userRect.offsetMin.y;
				userRect.offsetMin = new Vector2(userRect.offsetMin.x ,-headerPadding);
				userRect.offsetMax = new Vector2 (userRect.offsetMax.x, -headerPadding + imageHeight);
				createdTeamsCount = createdTeamsCount + 1;
				teamIdxInGroup = teamIdxInGroup+1;
				continue;
			}
			GameObject newOpponent = Instantiate (opponentTeamButtonInstance);
			newOpponent.transform.parent = newParent.transform;
			
			RectTransform opponentRect = newOpponent.GetComponent<RectTransform>();
			// Rows in the second half move down 30 units to make room for the group B label; with
			// 8 teams those are rows 4 to 7.
			if(createdTeamsCount >= numberOfTeams/2 && numberOfGroups > 1){
				opponentRect.offsetMin = new Vector2(prefabMinX,-teamButtonHeight*createdTeamsCount-headerPadding - 30);
				opponentRect.offsetMax = new Vector2(prefabMaxX, -teamButtonHeight*createdTeamsCount-headerPadding +rectHeight - 30);
			}else{
				opponentRect.offsetMin = new Vector2(prefabMinX,-teamButtonHeight*createdTeamsCount-headerPadding);
				opponentRect.offsetMax = new Vector2(prefabMaxX, -teamButtonHeight*createdTeamsCount-headerPadding +rectHeight);
			}

			newOpponent.transform.Find ("Text").GetComponent<Text> ().text = team.name.ToUpper();
			newOpponent.GetComponent<TeamBeanHolder>().team = team;
			// The row index tells showOpponentTeamList which slot to replace.
			newOpponent.GetComponent<TeamBeanHolder>().index = createdTeamsCount;
			generatedTeamButtons.Add(newOpponent);
			createdTeamsCount = createdTeamsCount + 1;
			teamIdxInGroup = teamIdxInGroup+1;
		}
		
		opponentTeamButtonInstance.SetActive (false);
		
	}
	/// <summary>
	/// Teams are compared by name, not by reference or id.
	/// </summary>
	public bool listContainsTeam(List<Team> list, Team team){
		foreach (Team t in list){
			if(team.name == t.name){
				return true;
			}
		}
		return false;
	}
	
	#endregion
	
	public void createNewTournament(){
		// The arrays follow tournamentTeamList order, so the user team's id and average are at
		// index 0.
		int[] idList = new int[tournamentTeamList.Count];
		float[] avgList = new float[tournamentTeamList.Count];
		int i = 0;
		foreach (Team team in tournamentTeamList) {
			idList[i]=team.id;
			avgList[i]=Team.CalculateTeamsAvg(team);
			i++;
		}
		
		GameControl.control.tournament = new Tournament (tournamentType, numberOfSets, numberOfPoints, numberOfGroups, idList, avgList, userteam.id); 
		// The tournament is started before it is saved.
		GameControl.control.tournament.start ();
		GameControl.control.SaveTournament ();

		tournamentFirstPage.SetActive (false);
		tournamentInfoPage.SetActive (true);
		
	}

	void Update () {
	}
	
	
}
