/*
 * Handles the language choice window: it applies the chosen language, then either starts the
 * tutorial match on first launch or closes the window and shows the how-to first page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SetLanguageFirstTime : MonoBehaviour {

	public GameObject thisWindow;
	public GameObject howToFirstPage;

	public void setLanguage(string language)
	{
		// A failure to apply the language is logged, and the flow continues.
		try
		{
            InitalizeSettings.setLanguage(language);
       }
       catch (System.Exception e)
       {
            Debug.LogException(e);
       }
       
       if(Settings.getAppStartFirstTime() == 1)
       {
			// Clears the first-start flag so the tutorial runs only once, then sets up a single,
			// non-multiplayer tutorial match and loads the Loading scene.
			Settings.setAppStartFistTime(0);
            GameControl.control.isTutorialGame = true;
            GameControl.control.isMultiplayer = false;
            GameControl.control.startNewMatch = true;
            GameControl.control.currentMatchType = Match.MatchType.SINGLE;
            SceneManager.LoadScene("Loading");   
       }
       else
       {
			GameControl.control.isTutorialGame = false;
			thisWindow.SetActive(false);
			howToFirstPage.SetActive(true);
	   }
	  
		
	}
}
