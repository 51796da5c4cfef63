// Stands in for Photon PUN 2's PhotonNetwork (the online game service's client). There is no
// service here: connecting and creating or joining a room succeed at once with this client alone
// in the room as its master, raised events reach no other client, and the network time is the
// local clock.
using System;
using ExitGames.Client.Photon;
using Photon.Realtime;

namespace Photon.Pun
{
	public static class PhotonNetwork
	{
		public static LoadBalancingClient NetworkingClient { get; } = new LoadBalancingClient();
		public static Room CurrentRoom { get; private set; }
		public static bool IsMessageQueueRunning { get; set; } = true;

		public static bool IsConnectedAndReady
		{
			get { return NetworkingClient.State == ClientState.ConnectedToMasterServer || NetworkingClient.State == ClientState.Joined; }
		}

		public static bool IsMasterClient
		{
			get { return CurrentRoom != null; }
		}

		// Seconds on the service's clock; here the local clock.
		public static double Time
		{
			get { return (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds; }
		}

		public static bool ConnectUsingSettings()
		{
			NetworkingClient.ChangeState(ClientState.ConnectedToMasterServer);
			return true;
		}

		public static bool JoinRandomOrCreateRoom(byte expectedMaxPlayers = 0, RoomOptions roomOptions = null)
		{
			return CreateRoom(null, roomOptions);
		}

		public static bool CreateRoom(string roomName, RoomOptions roomOptions = null)
		{
			CurrentRoom = new Room(roomName ?? Guid.NewGuid().ToString());
			NetworkingClient.ChangeState(ClientState.Joined);
			return true;
		}

		// No other client exists to have made the room, so joining makes it.
		public static bool JoinRoom(string roomName)
		{
			return CreateRoom(roomName);
		}

		public static bool RaiseEvent(byte eventCode, object eventContent, RaiseEventOptions raiseEventOptions, SendOptions sendOptions)
		{
			return CurrentRoom != null;
		}

		public static void Disconnect()
		{
			CurrentRoom = null;
			NetworkingClient.ChangeState(ClientState.Disconnected);
		}
	}
}
