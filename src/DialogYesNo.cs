/*
 * Shows a yes/no question over panelToHide. Each button runs the caller's action, which may be
 * null, then closes the dialog and brings the panel back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class DialogYesNo : MonoBehaviour {

    public Text question;
    public Text title;
    public Button yesButton;
    public Button noButton;
    public GameObject panelToHide;

    public void Show(string title, string question, UnityAction yesEvent, UnityAction noEvent) {
        this.title.text = title;
        this.question.text = question;
        panelToHide.SetActive(false);
        this.gameObject.SetActive(true);

        //briše se onclick da bi se dodao zahtevani event
        yesButton.onClick.RemoveAllListeners();
        if (yesEvent != null)
            yesButton.onClick.AddListener(yesEvent);
        yesButton.onClick.AddListener(ClosePanel);

        // Runtime listeners from an earlier Show are cleared first, so repeated calls don't stack
        // old actions.
        noButton.onClick.RemoveAllListeners();
        if (noEvent != null)
            noButton.onClick.AddListener(noEvent);
        noButton.onClick.AddListener(ClosePanel);
        yesButton.gameObject.SetActive(true);
        noButton.gameObject.SetActive(true);

    }
    /// <summary>
    /// Private, so it is reached only through the button listeners added in Show.
    /// </summary>
    void ClosePanel() {
        panelToHide.SetActive(true);
        this.gameObject.SetActive(false);
    }
}
