/*
 * Drives the online matchmaking menu: Photon random and friendly rooms, and local WiFi discovery.
 * Button handlers start a connection or a discovery run. The PhotonLauncher.OnRoomJoined event,
 * subscribed only while enabled, updates the labels and locks the controls. Update watches
 * WiFiNetwork.WiFiState to hand off to the Loading scene with the multiplayer flags set. The
 * chosen sets and points live in byte fields and are written to Settings on each change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Matchmaker : MonoBehaviour
{
	public Button RandomJoinBtn;
	public Button CreateFriendlyBtn;
	public Button JoinFriendlyBtn;
	public Button WifiButton;
	public InputField MatchIdInput;
	public Text RandomJoinText;
	public Text CreateFriendlyText;
	public Text JoinFriendlyText;
	public Text numberOfSetsText;
	public Text numberOfPointsText;

	/// <summary>
	/// Sets step through 1, 3, 5 and points through 10, 15, 25; Start writes these starting values
	/// to Settings.
	/// </summary>
	private byte numberOfSets = 1;
	private byte numberOfPoints = 15;

		void Start() 
		{
			Settings.setNumberOFSets (numberOfSets);
			Settings.setPointInSet (numberOfPoints);
		}

		void Update() 
		{
			// This runs every frame while the state stays ENTERING_MATCH, so the flags are written
			// and the load is requested on each such frame until the scene changes.
			if (WiFiNetwork.WiFiState == WIFI_STATE.ENTERING_MATCH)
			{
				GameControl.control.startNewMatch = true;
				GameControl.control.currentMatchType = Match.MatchType.SINGLE;
				GameControl.control.isMultiplayer = true;
				GameControl.control.isWiFiGame = true;
				GameControl.control.isTutorialGame = false;
				SceneManager.LoadScene ("Loading");
			}
		}

		void OnEnable() {
			PhotonLauncher.OnRoomJoined += OnRoomEntered;
		}

		void OnDisable()
		{
			PhotonLauncher.OnRoomJoined -= OnRoomEntered;

			if (WiFiNetwork.WiFiState == WIFI_STATE.DISABLED) {
					WiFiNetwork.StopThreads ();
					EnableDisableButtons (true);


			}
		}

		void OnRoomEntered ()
		{
			// The Photon flags pick which label changes; a created friendly room also copies its
			// room id into the input field.
			if (PhotonLauncher.isRandomJoin) {		
				RandomJoinText.text = "Wait opponent";
			} else if (PhotonLauncher.isFriendlyCreated) {
				CreateFriendlyText.text = "Wait friend";
				MatchIdInput.text = PhotonLauncher.room;

			} else {
				JoinFriendlyText.text = "Match started";
			}
			EnableDisableButtons (false);
		}



		public void PhotonRandomJoin()
		{
		Debug.Log ("Photon Join");
		// Random matches ignore the chosen values and use 1 set of 15 points.
		Settings.setNumberOFSets (1);
		Settings.setPointInSet (15);
		PhotonLauncher.ConnectAndJoinRoom (true, false, string.Empty);
	}

	//WiFi
	public void On_WiFI_clicked()
	{
		StartCoroutine (StartWiFiDiscovery (5.5f));
	}

	IEnumerator StartWiFiDiscovery(float durationSec)
	{
		EnableDisableButtons(false);

		// The time since startup to three decimals, such as "12.345", serves as the id passed to
		// discovery.
		string userid = Time.realtimeSinceStartup.ToString("F3");
		WiFiNetwork.StartNetworkDiscovery(userid);

		float startTime = Time.timeSinceLevelLoad;
		// The loop checks once per second, so with 5.5 s it ends after about six waits; the extra
		// second below brings the run to about 7 s before connections close.
		while ( Time.timeSinceLevelLoad - startTime < durationSec)
		{
			yield return new WaitForSeconds(1.0f);
		}


		yield return new WaitForSeconds (1.0f);
		if (WiFiNetwork.WiFiState != WIFI_STATE.ENTERING_MATCH) {
			WiFiNetwork.CloseConnections();
		}

		EnableDisableButtons(true);
	}

	public void OnCreateFriendlyClicked()
	{
		PhotonLauncher.ConnectAndJoinRoom (false, true, string.Empty);
	}

	public void OnJoinFriendlyClicked()
	{
		if (MatchIdInput.text == string.Empty) 
		{
			return;
		}
		PhotonLauncher.ConnectAndJoinRoom (false, false, MatchIdInput.text);
	}

	public void SetNumberOfSets(int value) {
		// EnableDisableButtons sets readOnly while a search runs, so sets cannot change during
		// matchmaking; otherwise value 1 moves 3 to 5 and any other value moves 3 to 1.
		if (MatchIdInput.readOnly) {
			return;
		}
		if (value == 1) {//increase value
			if (numberOfSets == 5) {
				return;
			} else if (numberOfSets == 1){
				numberOfSets = 3;
			} else if (numberOfSets == 3) {
				numberOfSets = 5;
			}
		} else {//decrease value
			if (numberOfSets == 1) {
				return;
			} else if (numberOfSets == 5){
				numberOfSets = 3;
			} else if (numberOfSets == 3) {
				numberOfSets = 1;
			}
		}

		numberOfSetsText.text = numberOfSets.ToString ();
		Settings.setNumberOFSets (numberOfSets);

	}

	public void SetNumberOfPoints(int value) {
		if (MatchIdInput.readOnly) {
			return;
		}
		if (value == 1) {//increase value
			if (numberOfPoints == 25) {
				return;
			} else if (numberOfPoints == 10){
				numberOfPoints = 15;
			} else if (numberOfPoints == 15) {
				numberOfPoints = 25;
			}
		} else {//decrease value
			if (numberOfPoints == 10) {
				return;
			} else if (numberOfPoints == 25){
				numberOfPoints = 15;
			} else if (numberOfPoints == 15) {
				numberOfPoints = 10;
			}
		}

		numberOfPointsText.text = numberOfPoints.ToString ();
		Settings.setPointInSet (numberOfPoints);
	}

	private void EnableDisableButtons(bool enable) {
		WifiButton.interactable = enable;
		RandomJoinBtn.interactable = enable;
		CreateFriendlyBtn.interactable = enable;
		JoinFriendlyBtn.interactable = enable;
		MatchIdInput.readOnly = !enable;
	}
	
}
