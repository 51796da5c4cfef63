using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Carries a Player reference for other code; Start and Update do nothing.
/// </summary>
public class PlayerEditorButton : MonoBehaviour 
{
      public Player player;
      // Use this for initialization
	  void Start () 
	  {
			
	  }

      // Update is called once per frame
	  void Update () 
	  {
		
	  }
}
