/*
 * Three handlers store the chosen stats view in the shared GameControl state and then load the
 * Stats scene, which reads that value on start. Deleting stats first asks for confirmation in a
 * yes/no dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using Kender.uGUI;
using SmartLocalization;
using UnityEngine.Events;

public class StatsMenu : MonoBehaviour {
	public Button buttonDeleteStats;
	/// <summary>
	/// Set only by the confirmed delete callback; nothing in this class reads or resets it.
	/// </summary>
	public bool statsDeleted;
	public DialogYesNo dialogBox;
	public void MatchStats() {
		GameControl.control.statPageType = StatsPage.Type.Match;
		SceneManager.LoadScene ("Stats");
	}

	public void UserStats() {
		GameControl.control.statPageType = StatsPage.Type.User;
		SceneManager.LoadScene ("Stats");
	}

	public void TopStats() {
		GameControl.control.statPageType = StatsPage.Type.Top;
		SceneManager.LoadScene ("Stats");
	}
		
	public void DeleteStats(){
		dialogBox.Show( LanguageManager.Instance.GetTextValue("ClearStats"),
			LanguageManager.Instance.GetTextValue("ClearStatsQuestion"),
			delegate{ DbHelper.getInstance().DeleteStats(); statsDeleted=true; }, null);
	}
}
