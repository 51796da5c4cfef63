/*
 * Loads the tutorial game scene or the normal game scene, depending on
 * GameControl.control.isTutorialGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour 
{
  void Start()
  {
    if (!GameControl.control.isTutorialGame)
        SceneManager.LoadScene("Game");
    else
        SceneManager.LoadScene("GameTutorial");   
  }
  
}
