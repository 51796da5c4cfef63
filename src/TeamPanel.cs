using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// One team on the Teams page: its name and the averages of its players' values.
/// </summary>
public class TeamPanel : MonoBehaviour {

	public int teamId;
	public int teamIndex;
	public GameObject prev;
	public GameObject next;

	string specifier = "0.00";

	/// <summary>
	/// Panels after the first five start hidden; a shown panel shows its neighbours, one step a
	/// frame.
	/// </summary>
	void Update() {
		if (prev != null && !prev.activeSelf) {
			prev.SetActive(true);
		}
		if (next != null && !next.activeSelf) {
			next.SetActive(true);
		}
	}

	/// <summary>
	/// The values come as sums over playerCount players.
	/// </summary>
	public void SetValues(Team team, float agilitySum, float precisionSum, float spikeSum, float blockSum, int playerCount, float heightSum) {
		SetText("TeamName", team.name.ToUpper());
		if (playerCount == 0) {
			return;
		}
		SetText("Agility", (agilitySum / playerCount).ToString(specifier));
		SetText("Precision", (precisionSum / playerCount).ToString(specifier));
		SetText("Spike", (spikeSum / playerCount).ToString(specifier));
		SetText("Block", (blockSum / playerCount).ToString(specifier));
		SetText("Height", (heightSum / playerCount).ToString(specifier));
	}

	void SetText(string childName, string value) {
		transform.Find(childName).GetComponent<Text>().text = value;
	}

	/// <summary>
	/// The edit control: opens the team editor for this team, which returns to this place on the
	/// Teams page.
	/// </summary>
	public void EditTeam() {
		GameControl.control.teamToEditId = teamId;
		GameControl.control.teamsPageLastIndex = teamIndex;
		GameControl.control.teamEditorCaller = GameControl.TeamEditorCaller.TeamsPage;
		SceneManager.LoadScene("TeamEditor");
	}
}
