using System;
using UnityEngine.SceneManagement;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;

/// <summary>
/// Online matchmaking: connects to Photon, joins a random room or creates or joins a friendly one,
/// and starts the match on both clients once the room has its two players. The room creator is
/// the master. Keeps which side dropped out, for the match to read.
/// </summary>
public static class PhotonLauncher
{
	private const byte MAX_PLAYERS = 2;

	public static event Action OnRoomJoined;

	public static bool isRandomJoin { get; private set; }
	public static bool isFriendlyCreated { get; private set; }
	public static string room { get; private set; }

	public static bool isUserDisconnected { get; private set; }
	public static bool isOppDisconnected { get; private set; }

	private static string roomToJoin;
	private static bool isJoinPending;
	private static bool isMatchStarted;

	static PhotonLauncher()
	{
		PhotonNetwork.NetworkingClient.StateChanged += OnStateChanged;
		PhotonNetwork.NetworkingClient.EventReceived += OnEvent;
	}

	public static void ConnectAndJoinRoom(bool random, bool createFriendly, string roomName)
	{
		isRandomJoin = random;
		isFriendlyCreated = createFriendly;
		roomToJoin = roomName;
		isUserDisconnected = false;
		isOppDisconnected = false;
		isMatchStarted = false;
		isJoinPending = true;

		// The room is joined once the client is on the master server.
		if (PhotonNetwork.IsConnectedAndReady)
		{
			JoinRoom();
		}
		else
		{
			PhotonNetwork.ConnectUsingSettings();
		}
	}

	public static void Disconnect()
	{
		// Leaving on purpose after the match is not a dropped connection.
		isMatchStarted = false;
		isJoinPending = false;
		PhotonNetwork.Disconnect();
	}

	private static void JoinRoom()
	{
		isJoinPending = false;
		RoomOptions options = new RoomOptions { MaxPlayers = MAX_PLAYERS };
		if (isRandomJoin)
		{
			PhotonNetwork.JoinRandomOrCreateRoom(expectedMaxPlayers: MAX_PLAYERS, roomOptions: options);
		}
		else if (isFriendlyCreated)
		{
			// A short number the player can tell a friend.
			PhotonNetwork.CreateRoom(UnityEngine.Random.Range(10000, 100000).ToString(), options);
		}
		else
		{
			PhotonNetwork.JoinRoom(roomToJoin);
		}
	}

	private static void OnStateChanged(ClientState previous, ClientState state)
	{
		if (state == ClientState.ConnectedToMasterServer && isJoinPending)
		{
			JoinRoom();
		}
		else if (state == ClientState.Joined)
		{
			room = PhotonNetwork.CurrentRoom.Name;
			OnRoomJoined?.Invoke();
			StartMatchIfFull();
		}
		else if (state == ClientState.Disconnected && isMatchStarted)
		{
			isUserDisconnected = true;
		}
	}

	private static void OnEvent(EventData photonEvent)
	{
		if (photonEvent.Code == EventCode.Join)
		{
			StartMatchIfFull();
		}
		else if (photonEvent.Code == EventCode.Leave)
		{
			isOppDisconnected = true;
		}
	}

	/// <summary>
	/// Both clients load the match as Matchmaker does for WiFi. Incoming events are held until
	/// PhotonEventTouch listens in the game scene, so none is lost during the load.
	/// </summary>
	private static void StartMatchIfFull()
	{
		if (isMatchStarted || PhotonNetwork.CurrentRoom.PlayerCount < MAX_PLAYERS)
		{
			return;
		}
		isMatchStarted = true;
		isUserDisconnected = false;
		isOppDisconnected = false;

		GameControl.control.startNewMatch = true;
		GameControl.control.currentMatchType = Match.MatchType.SINGLE;
		GameControl.control.isMultiplayer = true;
		GameControl.control.isWiFiGame = false;
		GameControl.control.isTutorialGame = false;
		PhotonNetwork.IsMessageQueueRunning = false;
		SceneManager.LoadScene("Loading");
	}
}
