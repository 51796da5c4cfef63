using UnityEngine;

public class InitalizeTeamEditorPlayers : MonoBehaviour {

	private Team team;

	// Use this for initialization
	void Start () {
		// Looks up the scene object named "TeamEditor" on every start; if it is absent, Find
		// returns null and this line throws.
		team = GameObject.Find ("TeamEditor").GetComponent<TeamEditor>().team;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
