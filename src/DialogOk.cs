/*
 * Shows a one-button message dialog over panelToHide. The panel stays hidden while the dialog is
 * open and is restored when ClosePanel runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class DialogOk : MonoBehaviour {

	public Text text;
	public Text title;
	public Button okButton;
	public GameObject panelToHide;
	public void FixedUpdate() {
		// Runs each physics step while the dialog is active, so the panel is hidden again if
		// anything else shows it.
		if(panelToHide != null && panelToHide.activeSelf){
			panelToHide.SetActive(false);
		}
	}

	public void Show(string title, string text) {
		this.title.text = title;
		this.text.text = text;
		panelToHide.SetActive(false);
		this.gameObject.SetActive (true);
	}
	public void Show(string title, string text, UnityAction okEvent) {
		this.title.text = title;
		this.text.text = text;
		panelToHide.SetActive(false);
		this.gameObject.SetActive (true);

		//briše se onclick da bi se dodao zahtevani event
		okButton.onClick.RemoveAllListeners();
		if(okEvent != null)
		okButton.onClick.AddListener(okEvent);
		// Added after the caller's action, so that action runs before the dialog closes.
		okButton.onClick.AddListener(ClosePanel);
		okButton.gameObject.SetActive(true);
	}

    public void ClosePanel() {
		panelToHide.SetActive(true);
		this.gameObject.SetActive(false);
	}

}
