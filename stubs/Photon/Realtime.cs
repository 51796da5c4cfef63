// Stands in for the Photon Realtime types (client state, room, event options) that PUN 2's
// PhotonNetwork uses. Nothing here talks to a server.
using System;
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
	public enum ClientState { Disconnected, ConnectedToMasterServer, Joined }

	public enum ReceiverGroup { Others }

	// Codes of the events the service itself raises when a player enters or leaves the room.
	public static class EventCode
	{
		public const byte Join = 255;
		public const byte Leave = 254;
	}

	public class LoadBalancingClient
	{
		public ClientState State { get; private set; }
		public event Action<ClientState, ClientState> StateChanged;
		// Raised for every event that reaches this client; here none do.
		public event Action<EventData> EventReceived;

		internal void ChangeState(ClientState state)
		{
			ClientState previous = State;
			State = state;
			StateChanged?.Invoke(previous, state);
		}
	}

	public class Room
	{
		public string Name { get; }
		public byte PlayerCount { get; } = 1;

		internal Room(string name)
		{
			Name = name;
		}
	}

	public class RoomOptions
	{
		public byte MaxPlayers;
	}

	public class RaiseEventOptions
	{
		public ReceiverGroup Receivers;
	}
}
