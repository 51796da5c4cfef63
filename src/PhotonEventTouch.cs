using System;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;

/// <summary>
/// The Photon side of MessagesHandler in an online match: sends each message as an event whose
/// code is its MSG_TYPE, and hands received ones to MessagesHandler in the form its WiFi queue
/// uses. Photon delivers reliably and in order, so there are no replies or resends.
/// </summary>
public class PhotonEventTouch : MonoBehaviour
{
	public MessagesHandler msgHandler;

	public void SendMessage(MSG_TYPE msgType, object content)
	{
		PhotonNetwork.RaiseEvent((byte)msgType, content, new RaiseEventOptions { Receivers = ReceiverGroup.Others }, SendOptions.SendReliable);
	}

	public void RegisterMsgListener()
	{
		PhotonNetwork.NetworkingClient.EventReceived += OnEvent;
		// PhotonLauncher held incoming events during the scene load; they are handed on from now.
		PhotonNetwork.IsMessageQueueRunning = true;
	}

	public void UnregisterMsgListener()
	{
		PhotonNetwork.NetworkingClient.EventReceived -= OnEvent;
	}

	/// <summary>
	/// Seconds on the service's clock, which both clients share.
	/// </summary>
	public double GetNetworkTime()
	{
		return PhotonNetwork.Time;
	}

	private void OnEvent(EventData photonEvent)
	{
		// Codes from 200 up are the service's own (a player joined or left).
		if (photonEvent.Code >= 200)
		{
			return;
		}
		MSG_TYPE msgType = (MSG_TYPE)photonEvent.Code;
		if (msgType == MSG_TYPE.TEAM)
		{
			msgHandler.OpponentTeamReceive((byte[])photonEvent.CustomData, PhotonNetwork.IsMasterClient);
			return;
		}

		// Events carry no point counter; the relay keeps them in order, so they count for this point.
		short totalPoints = (short)msgHandler.match.matchInfo.result.totalPoints;
		object[] content = photonEvent.CustomData as object[];
		switch (msgType)
		{
			case MSG_TYPE.SERVE:
				// The serve starts at a time on the shared clock. The clock-offset reply the WiFi
				// game gets is made here so that the sender's value plus the offset is that moment
				// in local ticks, and the sender's value stays the point seed both sides hold.
				double startTime = (double)content[3];
				long localStartTicks = DateTime.UtcNow.Ticks + (long)((startTime - GetNetworkTime()) * TimeSpan.TicksPerSecond);
				msgHandler.HandleMessage(new object[] { MSG_TYPE.REPLY, totalPoints, (byte)MSG_TYPE.OPPONENT_TIMESTAMP, localStartTicks - (long)startTime });
				CourtPoint contactPoint = new CourtPoint((Vector3)content[0], (float)content[1], (float)content[2]);
				msgHandler.HandleMessage(new object[] { msgType, 0, totalPoints, contactPoint, (long)startTime });
				break;
			case MSG_TYPE.BLOCK:
			case MSG_TYPE.ATTACK:
			case MSG_TYPE.DESTINATION:
				// content is { zone or destination, frame }.
				msgHandler.HandleMessage(new object[] { msgType, content[1], totalPoints, content[0] });
				break;
			case MSG_TYPE.END_OF_POINT:
			case MSG_TYPE.PLAYER_READY:
				msgHandler.HandleMessage(new object[] { msgType, totalPoints, photonEvent.CustomData });
				break;
		}
	}
}
