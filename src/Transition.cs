/// <summary>
/// Requests that move a player's state machine; NONE (the default) means no queued request.
/// </summary>
public enum Transition
{
	NONE = 0,
	IDLE,
	RUN,
	BUMP,
	BLOCK,
	PANCAKE,
	GROUNDSERVE,
	SPIKESERVE,
	SETSHOT,
	SETTERDUMP,
	HARDRECEPTIONRIGHT,
	HARDRECEPTIONLEFT,
	SPIKE,
	QUICKSET
}
