/*
 * Fills a tournament information page from the shared tournament held by GameControl.control.
 * Start loads the team list, then updateinfoText writes a summary into infoText. It also clones
 * standingPanel once per standings row and once per round line, stacks the clones inside panel,
 * and stretches panel to fit them. Team lookups in updateinfoText, GetTeamText and GetMatchText
 * all go through teamsList, so the list must be filled before they run. GetTeamText turns
 * placeholder ids above 1000 into short labels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class InitalizeTournamentInfoPage_backup : MonoBehaviour
{

	public Text infoText;
	public GameObject standingPanel;
	public GameObject panel;
	/// <summary>
	/// Holds the Team objects searched by GetTeamById; it stays empty until Start runs.
	/// </summary>
	public ArrayList teamsList = new ArrayList();
	// Use this for initialization
	void Start () 
	{
		// Filled before updateinfoText runs, because that method resolves the user team and the
		// standings rows by id through this list.
		teamsList.AddRange(Team.GetTeamsList(false));
		updateinfoText();
	}
	
	public void updateinfoText()
	{
	  // Either text stays empty if the state or type matches none of the listed constants.
	  string stateText = string.Empty;
	  string typeText = string.Empty;
	  if(GameControl.control.tournament.state == Tournament.STATE_NEW)
	    stateText = "NEW";
      else if(GameControl.control.tournament.state == Tournament.STATE_IN_PROGRESS)
	    stateText = "IN PROGRESS";
      else if(GameControl.control.tournament.state == Tournament.STATE_FINISHED)
	    stateText = "FINISHED";
      if(GameControl.control.tournament.type == Tournament.TYPE_LEAGUE_SINGLE_LEG)
	    typeText = "Single Leg - No Playoffs";
      else if(GameControl.control.tournament.type == Tournament.TYPE_LEAGUE_DOUBLE_LEG)
	    typeText = "Double Leg - No Playoffs";
      else if(GameControl.control.tournament.type == Tournament.TYPE_PLAYOFFS_SINGLE_LEG_SINGLE_GROUP)
	    typeText = "Single Leg - Playoffs - 1 Group";
      else if(GameControl.control.tournament.type == Tournament.TYPE_PLAYOFFS_DOUBLE_LEG_SINGLE_GROUP)
	    typeText = "Double Leg - Playoffs - 1 Group";
      else if(GameControl.control.tournament.type == Tournament.TYPE_PLAYOFFS_SINGLE_LEG_TWO_GROUPS)
	    typeText = "Single Leg - Playoffs - 2 Groups";
      else if(GameControl.control.tournament.type == Tournament.TYPE_PLAYOFFS_DOUBLE_LEG_TWO_GROUPS)
	    typeText = "Double Leg - Playoffs - 2 Groups";
	    
	  // These lines append rather than replace, so the summary follows whatever infoText already
	  // holds.
	  infoText.text += "STATE: " + stateText + "\n\n";
	  infoText.text += "Type: " + typeText + "\n";
	  infoText.text += "User Team: " + GetTeamById(GameControl.control.tournament.userTeamId).name + "\n";
	  infoText.text += "Number Of Teams: " + GameControl.control.tournament.teamsPerGroup + "\n";
	  infoText.text += "Number Of Sets: " + GameControl.control.tournament.nrSets + "\n";
	  infoText.text += "Number Of Points: " + GameControl.control.tournament.nrPoints + "\n";
	  
	  // Both loops below share this row counter, and each row sits 30 units below the template, so
	  // the third row is shifted down 90. The counter keeps running into the rounds loop, so round
	  // lines continue under the standings.
	  int count = 0;
	  
	  // Standings are '#'-separated entries, each a '|'-separated record holding a label or team
	  // id followed by five stat columns. count advances for every entry, including ones without
	  // '|' that draw nothing, so such an entry still takes up a 30-unit slot.
	  foreach(string entry in GameControl.control.tournament.standings.Split('#'))
	  {
	    count++;
	    if(entry.Contains("|"))
	    {
	      GameObject instance = Instantiate(standingPanel);
		  // The offsets are set after reparenting, so they are measured against panel.
		  instance.transform.parent = panel.transform;
		  RectTransform originalTransform = standingPanel.GetComponent<RectTransform>();
		  RectTransform instanceTransform = instance.GetComponent<RectTransform>();
		  instanceTransform.offsetMin = new Vector2(originalTransform.offsetMin.x, originalTransform.offsetMin.y - 30 * count);
		  instanceTransform.offsetMax = new Vector2(originalTransform.offsetMax.x, originalTransform.offsetMax.y - 30 * count);

		  string[] standingLine = entry.Split('|');
		  // A '*' in the first field marks a group label: the marker is stripped, the text gets a
		  // single leading space, and the row keeps the template background.
		  if(standingLine[0].Contains("*"))
		  {
		    // no Highlight for group
		    instance.transform.Find("TeamName").GetComponent<Text>().text = " " + standingLine[0].Replace("*", string.Empty);
		  }
		  else
		  {
			  // Any other first field is parsed as a team id; team rows are indented further and
			  // lose their background image, so only label rows keep one.
			  instance.transform.Find("TeamName").GetComponent<Text>().text = "   " +GetTeamById(System.Convert.ToInt32(standingLine[0])).name;
			  instance.GetComponent<Image>().enabled = false;
		  }
		  // Fields 1 to 5 fill the M, W, L, P and Pt columns, so an entry needs at least six
		  // fields.
		  instance.transform.Find("M").GetComponent<Text>().text = standingLine[1];
		  instance.transform.Find("W").GetComponent<Text>().text = standingLine[2];
		  instance.transform.Find("L").GetComponent<Text>().text = standingLine[3];
		  instance.transform.Find("P").GetComponent<Text>().text = standingLine[4];
		  instance.transform.Find("Pt").GetComponent<Text>().text = standingLine[5];
	    }
	    
	  }
	  float lastoffset = 0;
	  // Round lines are '|'-separated, and reading stops at the first empty piece, so a doubled
	  // '||' ends the list there.
	  foreach(string line in GameControl.control.tournament.roundsPrint.Split('|'))
	  {
		  if(line.Equals(string.Empty))
		    break;
	      count++;
		  GameObject instance = Instantiate(standingPanel);
		  instance.transform.parent = panel.transform;
		  RectTransform originalTransform = standingPanel.GetComponent<RectTransform>();
		  RectTransform instanceTransform = instance.GetComponent<RectTransform>();
		  // Lines containing "Round" become black headers with white text, and lines containing
		  // "Group" also get centred text; a line with both words gets both treatments.
		  if(line.Contains("Round"))
		  {
		    instance.GetComponent<Image>().color = Color.black;
		    instance.transform.Find("TeamName").GetComponent<Text>().color = Color.white;
		  }
		  if(line.Contains("Group"))
		  {
		      instance.GetComponent<Image>().color = Color.black;
		      instance.transform.Find("TeamName").GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
		      instance.transform.Find("TeamName").GetComponent<Text>().color = Color.white;
		  }
		  instanceTransform.offsetMin = new Vector2(originalTransform.offsetMin.x, originalTransform.offsetMin.y - 30 * count);
		  instanceTransform.offsetMax = new Vector2(originalTransform.offsetMax.x, originalTransform.offsetMax.y - 30 * count);
		  // Remembers the lowest row's bottom edge for sizing panel below; it stays 0 if no round
		  // line is drawn.
		  lastoffset = instanceTransform.offsetMin.y;
		  instance.transform.Find("TeamName").GetComponent<Text>().text = line;
		  // Round lines are single-text rows, so the stat columns copied from the template are
		  // blanked.
		  instance.transform.Find("M").GetComponent<Text>().text = string.Empty;
		  instance.transform.Find("W").GetComponent<Text>().text = string.Empty;
		  instance.transform.Find("L").GetComponent<Text>().text = string.Empty;
		  instance.transform.Find("P").GetComponent<Text>().text = string.Empty;
		  instance.transform.Find("Pt").GetComponent<Text>().text = string.Empty;
	  }
	  float height = panel.GetComponent<RectTransform>().rect.height;
	 
	  // The required height is the depth of the last row plus a 15-unit margin. Example: a last
	  // offsetMin.y of -615 gives 630, and with a current panel height of 500, needed is 130, so
	  // panel's bottom edge moves down by 130. A negative result moves the edge up and shrinks
	  // panel.
	  float offsetY = -lastoffset + 15;
	
	  float needed = offsetY-height;
	  panel.GetComponent<RectTransform>().offsetMin = new Vector2(panel.GetComponent<RectTransform>().offsetMin.x, panel.GetComponent<RectTransform>().offsetMin.y -needed);
	}
	
	/// <summary>
	/// Linear search over teamsList; it returns null when no team has the id.
	/// </summary>
	public Team GetTeamById(int id)
	{
	  foreach(Team team in teamsList)
	  {
	    if(team.id == id)
	      return team;
	  }
	  return null;
	}
	
	public string GetMatchText(TournamentMatch match)
	{
	  // Formats a match as "team1:team2" through GetTeamText, so placeholder teams show their
	  // labels.
	  return GetTeamText(match.team1.id) + ":" + GetTeamText(match.team2.id);
	}
	
	public string GetTeamText(int teamId)
	{
	  // Ids above 1000 are checked against the TournamentTeam placeholders. One that matches none
	  // falls through to the normal lookup below, as do all ids up to 1000.
	  if (teamId > 1000)
      {
        if (teamId == TournamentTeam.A1.id)
            return "A1";
        if (teamId == TournamentTeam.A2.id)
            return "A2";
        if (teamId == TournamentTeam.A3.id)
            return "A3";
        if (teamId == TournamentTeam.A4.id)
            return "A4";
        if (teamId == TournamentTeam.B1.id)
            return "B1";
        if (teamId == TournamentTeam.B2.id)
            return "B2";
       
        if (teamId == TournamentTeam.SF1L.id)
            return "SF1L";
        if (teamId == TournamentTeam.SF2L.id)
            return "SF2L";
        if (teamId == TournamentTeam.SF1W.id)
            return "SF1W";
        if (teamId == TournamentTeam.SF2W.id)
            return "SF2W";
        
      }
      return GetTeamById(teamId).name; 
	}
	

	// Update is called once per frame
	void Update () {
		
	}
}
