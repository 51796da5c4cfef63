/*
 * Builds a vertical stack of team panels when the scene starts, one per team, with teams whose id
 * is 50 or more placed before the rest. For each team it fills the "PlayerN" buttons under the
 * panel's "Players" child from the roster and sums the player attributes for the panel's totals.
 * It then links the panels into a prev/next chain and stretches the scroll content to fit the
 * stack. Finally it shows the first panel's first player and restores a scroll offset from
 * GameControl. Escape loads the menu scene with Teams selected.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using SmartLocalization;
using UnityEngine.SceneManagement;

public class InitalizeTeamPage : MonoBehaviour {
	
	public GameObject teamPrefab, panel;
	public List<GameObject> teamlist;
	public Sprite body1, body2, body3;
	public GameObject playersPanel;
	public int panelHeight = 200, playerDataHeight = 50;
	
	// Use this for initialization
	void Start (){
		// Clones copy the template's active state, so the template is enabled while cloning and
		// disabled again after the loop.
		teamPrefab.SetActive(true);
		teamlist = new List<GameObject>();
		RectTransform panelRect = panel.transform.Find("Team").GetComponent<RectTransform> ();
		int i = 0;
		float panelMinY = 0;
		GameObject defaultPlayersPanel = null;

		List<Team> allTeams = Team.GetTeamsList (false);
		List<Team> orderedTeamList = new List<Team> ();
		// Two passes keep each group in its original order: first ids of 50 and up, then ids below
		// 50.
		foreach (Team team in allTeams) {
			if (team.id >= 50){
				orderedTeamList.Add(team);
			}
		}
		foreach (Team team in allTeams) {
			if (team.id < 50){
				orderedTeamList.Add(team);
			}
		}
		foreach (Team team in orderedTeamList) {
			// SetValues receives these sums together with the player count in playerIndex.
			float heightSum = 0;
			float spikeSum = 0;
			float blockSum = 0;
			float agilitySum = 0;
			float precisionSum = 0;
			GameObject teamPanel = Instantiate (teamPrefab);
			teamPanel.GetComponent<TeamPanel>().teamId = team.id;
			teamPanel.GetComponent<TeamPanel>().teamIndex = i;
			teamPanel.transform.SetParent(panel.transform);
			RectTransform teamRect = teamPanel.GetComponent<RectTransform>();
			// Each panel moves down from the template "Team" rect by i * panelHeight, so with
			// panelHeight 200 the third panel (i = 2) sits 400 units lower; panelMinY keeps the
			// last panel's bottom edge for sizing the content.
			teamRect.offsetMin = new Vector2(panelRect.offsetMin.x,panelRect.offsetMin.y - i * panelHeight);
			teamRect.offsetMax = new Vector2(panelRect.offsetMax.x, panelRect.offsetMax.y - i * panelHeight);
			panelMinY = teamRect.offsetMin.y;
			GameObject playersPanel = teamPanel.transform.Find("Players").gameObject;
			if (defaultPlayersPanel == null){
				defaultPlayersPanel = playersPanel.transform.Find("Player1").gameObject;
			}
			int playerIndex = 0;
			foreach (Player player in team.players){
				heightSum = heightSum + player.height;
				spikeSum = spikeSum + player.spikeHeight;
				blockSum = blockSum + player.blockHeight;
				agilitySum = agilitySum + player.agility;
				precisionSum = precisionSum + player.precision;
				playerIndex++;
				// playerIndex is incremented before the lookup, so buttons are addressed 1-based
				// as "Player1", "Player2" and so on; the prefab needs at least as many such
				// children as the largest roster.
				Button playerButton = playersPanel.transform.Find("Player"+playerIndex).gameObject.GetComponent<Button>();
				playerButton.gameObject.GetComponent<DisplayPlayerValues>().SetPlayer(player, team);
				playerButton.gameObject.GetComponent<DisplayPlayerValues>().SetTeamObject(teamPanel);
				
				
			}
			teamPanel.GetComponent<TeamPanel>().SetValues(team, agilitySum, precisionSum, spikeSum , blockSum , playerIndex, heightSum);
			i++;
			teamlist.Add(teamPanel);
			// Only the first six panels (i from 0 to 5 before the increment) stay visible.
			if (i > 5){
				teamPanel.SetActive(false);
			}
		}

		teamPrefab.SetActive(false);

		// Links neighbours: the first panel gets no prev and the last gets no next.
		for (int j = 0; j < teamlist.Count; j++) {
			if (j > 0){
				teamlist[j].GetComponent<TeamPanel>().prev = teamlist[j - 1];
			}
			if (j < teamlist.Count - 1){
				teamlist[j].GetComponent<TeamPanel>().next = teamlist[j + 1];
			}
		}


		RectTransform panelContentRect = panel.transform.GetComponent<RectTransform> ();
		float panelRectHeight = panelContentRect.rect.height;
		float absMinY = Math.Abs(panelMinY);
		// diff is the gap between the stack's lowest edge and the current content height; the
		// content bottom is lowered by that gap plus a 35-unit margin.
		float diff = Math.Abs(absMinY - panelRectHeight);
		panelContentRect.offsetMin = new Vector2(panelContentRect.offsetMin.x ,panelContentRect.offsetMin.y-diff - 35);
		defaultPlayersPanel.GetComponent<DisplayPlayerValues>().ShowValues ();

		if (GameControl.control != null && GameControl.control.teamsPageLastIndex > 0) {
			// With the defaults and a last index of 3, this gives 200 * 3 + 50 - 164 = 486. The
			// value is clamped to absMinY so the scroll never passes the bottom of the stack.
			int deltaPos = this.panelHeight * GameControl.control.teamsPageLastIndex + this.playerDataHeight - 164;
			if (deltaPos > absMinY) {
				deltaPos = (int)absMinY;
			}
			panelContentRect.anchoredPosition=new Vector2(0,panelContentRect.anchoredPosition.y+deltaPos);
		}

	}

	public void Update (){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ShowMainMenu ();
				return;
		}
	} 

	public void ShowMainMenu(){
		
		GameControl.control.mainMenuItem = GameControl.MainMenuItem.Teams;
		SceneManager.LoadScene ("Menu");
		
	}

	
}
