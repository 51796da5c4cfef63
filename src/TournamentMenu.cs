using UnityEngine;

/// <summary>
/// The Tournament page of the menu: set-up page or standings page.
/// </summary>
public class TournamentMenu : MonoBehaviour {

	public InitalizeTournamentFirstpage tournamentFirstpage;

	/// <summary>
	/// Shows the standings of the current tournament in place of the set-up page.
	/// </summary>
	public void ContinueTournament() {
		tournamentFirstpage.tournamentFirstPage.SetActive(false);
		tournamentFirstpage.tournamentInfoPage.SetActive(true);
	}
}
