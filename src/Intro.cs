/*
 * Waits 2.6 seconds and then loads the Menu scene, unless deletePlayerPrefs is set, which clears
 * all PlayerPrefs and stays on this scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Intro : MonoBehaviour {

	public bool deletePlayerPrefs;
	// Use this for initialization
	void Start () 
	{

		if(deletePlayerPrefs) {
			PlayerPrefs.DeleteAll ();
			Debug.Log ("Player prefs deleted");
		}
		else {
			Invoke ("LoadMenu", 2.6f);
		}
	}

	public void LoadMenu() {
		SceneManager.LoadScene ("Menu");
	}
}
