/// <summary>
/// Kinds of two-player messages: the text discovery messages and the match messages. The value is
/// the type byte of a WiFi message and the event code of a Photon event; a REPLY carries the type
/// of the message it answers.
/// </summary>
public enum MSG_TYPE : byte
{
	BROADCAST = 0,
	BROADCAST_REPLY = 1,
	PLAY_REQUEST = 2,
	PLAY_ACCEPTED = 3,
	PLAY_REJECTED = 4,
	TEAM = 5,
	SERVE = 6,
	BLOCK = 7,
	ATTACK = 8,
	DESTINATION = 9,
	END_OF_POINT = 10,
	PLAYER_READY = 11,
	OPPONENT_TIMESTAMP = 12,
	REPLY = 13,
	CHECK_CONNECTION = 14
}
