/*
 * Activates each object in enableElements and then deactivates each one in disableElements when
 * execute is called, for example from a UI event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnableDisableElements : MonoBehaviour

{

    public GameObject[] enableElements;
    public GameObject[] disableElements;

    MenuControl menuControl;
    void Start()
    {
        menuControl = GameObject.Find("MainPanel")
            .GetComponent<MenuControl>();
    }
    public void execute()
    {
        foreach (GameObject enableElement in enableElements)
        {
            enableElement.SetActive(true);
        }
        // This loop runs after the enable loop, so an object listed in both arrays ends up
        // inactive.
        foreach (GameObject disableElement in disableElements)
        {
            disableElement.SetActive(false);
        }
    }


}
