/*
 * Sets up the localization manager once: the first scene to run Awake loads the language code from
 * Settings and keeps the manager across scene loads, and later scenes only log.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class Language : MonoBehaviour {

	// Use this for initialization
	void Awake () 
	{
		if (LanguageManager.HasInstance) {
			UnityEngine.Debug.Log ("Already Has an Innstance of LanguageManager");
			UnityEngine.Debug.Log (LanguageManager.Instance.LoadedLanguage);
		} else {
			string languageCode = Settings.getLanguageType ();
			LanguageManager.Instance.ChangeLanguage (languageCode);
			LanguageManager.SetDontDestroyOnLoad ();
		}
	}

	public void ShowMainMenu() {
		GameControl.control.mainMenuItem = GameControl.MainMenuItem.Misc;
		SceneManager.LoadScene ("Menu");
	}

}
