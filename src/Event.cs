/// <summary>
/// Names of the match notifications. Each value is the name of the Observer method that handles
/// it, since NotificationCenter calls the method named like the notification.
/// </summary>
public static class Event
{
	/// <summary>
	/// The string is what must match the handler's name; the constant names only serve the code
	/// that posts them.
	/// </summary>
	public const string START_MATCH = "OnMatchStart";
	public const string USER_TEAM_STARTS_POINT = "OnUserTeamStartsPoint";
	public const string COMPUTER_TEAM_STARTS_POINT = "OnComputerTeamStartsPoint";
	public const string USER_TEAM_SERVING = "OnUserTeamServing";
	public const string COMPUTER_TEAM_SERVING = "OnComputerTeamServing";
	public const string USER_TEAM_SERVED = "OnUserTeamServed";
	public const string COMPUTER_TEAM_SERVED = "OnComputerTeamServed";
	/// <summary>
	/// First, second and third ball follow a side's touches in one rally, volleyball's limit of
	/// three touches; each has a USER_ and a COMPUTER_ version.
	/// </summary>
	public const string USER_TEAM_HIT_FIRST_BALL = "OnUserTeamHitFirstBall";
	public const string COMPUTER_TEAM_HIT_FIRST_BALL = "OnComputerTeamHitFirstBall";
	public const string USER_TEAM_HIT_SECOND_BALL = "OnUserTeamHitSecondBall";
	public const string COMPUTER_TEAM_HIT_SECOND_BALL = "OnComputerTeamHitSecondBall";
	public const string USER_TEAM_HIT_THIRD_BALL = "OnUserTeamHitThirdBall";
	public const string COMPUTER_TEAM_HIT_THIRD_BALL = "OnComputerTeamHitThirdBall";
	public const string USER_TEAM_BLOCK = "OnUserTeamBlock";
	public const string COMPUTER_TEAM_BLOCK = "OnComputerTeamBlock";
	public const string USER_TEAM_GOES_TO_QUICKSET = "OnUserTeamGoesToQuickset";
	public const string COMPUTER_TEAM_GOES_TO_QUICKSET = "OnComputerTeamGoesToQuickset";
	/// <summary>
	/// These are the two outcomes of a ball striking the net: it comes back to the hitting side, or
	/// it drops over to the other side.
	/// </summary>
	public const string NET_COLLISION_BOUNCES_BACK = "OnNetCollisionBouncesBack";
	public const string NET_COLLISION_TIPS_OVER = "OnNetCollisionTipsOver";
	public const string BALL_FLOOR_HIT = "OnBallFloorHit";
	public const string END_OF_MATCH = "OnEndOfMatch";
	/// <summary>
	/// These report the user's choices of defence zone, attack zone and attack destination;
	/// USER_TEAM_ATTACK_ZONE_DETERMINED below is a separate notification with its own handler.
	/// </summary>
	public const string USER_CHOSE_DEFENCE_ZONE = "OnUserChoseDefenceZone";
	public const string USER_CHOSE_ATTACK_ZONE = "OnUserChoseAttackZone";
	public const string USER_CHOSE_ATTACK_DESTINATION = "OnUserChoseAttackDestination";
	public const string USER_TEAM_ATTACK_ZONE_DETERMINED = "OnUserTeamAttackZoneDetermined";
	public const string USER_TEAM_PANCAKE = "OnUserTeamPancake";
	public const string COMPUTER_TEAM_PANCAKE = "OnComputerTeamPancake";
	public const string USER_TEAM_HIT_BALL_OVER_THE_NET = "OnUserTeamHitBallOverTheNet";
	public const string COMPUTER_TEAM_HIT_BALL_OVER_THE_NET = "OnComputerTeamHitBallOverTheNet";
	/// <summary>
	/// The same three choices under the MULTIPLAYER_ prefix are posted under their own names and
	/// reach their own handlers, not the user's.
	/// </summary>
	public const string MULTIPLAYER_CHOSE_DEFENCE_ZONE = "OnMultiplayerChoseDefenceZone";
	public const string MULTIPLAYER_CHOSE_ATTACK_ZONE = "OnMultiplayerChoseAttackZone";
	public const string MULTIPLAYER_CHOSE_ATTACK_DESTINATION = "OnMultiplayerChoseAttackDestination";
}
