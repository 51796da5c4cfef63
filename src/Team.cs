/*
 * Holds one volleyball side's roster, rotation and rally state, and moves its players through each
 * phase of a point. SetState is the central switch. Most State values position players, pick a
 * receiver, setter or attacker, and then record the new state. The selection states only store the
 * user's or multiplayer choice and return without changing state. FixedUpdateExternal runs the
 * team's own checks before ticking each player and move object, so quick-set retries and
 * over-the-net notifications see the current ball position. Static members cache all teams loaded
 * from the database and map player ids to players across every team, while the remaining helpers
 * test court halves, place quick-set runs, choose reception types and average player ratings.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using SmartLocalization;


/// <summary>
/// Awake resolves the ball, match, sound and hint manager by scene object name, so a Team only
/// works in a scene that contains those objects.
/// </summary>
public class Team : RandomGenUser {

	/// <summary>
	/// The values are explicit and not in declaration order; for example SERVING is 2 while
	/// START_OF_POINT_SERVING is 15. Anything that reads the integer, such as debugView_state, sees
	/// these numbers rather than positions in the list.
	/// </summary>
	public enum State 
	{
		STOP=1,
		START_OF_POINT_SERVING=15,
		START_OF_POINT_RECEIVING_SERVE=16,
		SERVING=2,
		ATTACK_FIRST_BALL=3,
		ATTACK_SECOND_BALL = 5,
		PREPARING_BASIC_DEFENCE=6,
		PREPARING_DEFENCE_FROM_SPECIFIC_ZONE=7,
		USER_CHOSE_DEFENCE_ZONE=8,
		USER_CHOSE_ATTACK_ZONE=9,
		USER_CHOSE_ATTACK_DESTINATION=10,
		DEFENCING_SHOT=11,
		PREPARING_DEFENCE_FROM_QUICK_SET = 17,
		CELEBRATING=12,
		PANCAKE=13,
		END_OF_POINT = 14,
		MULTIPLAYER_CHOSE_DEFENCE_ZONE = 18,
		MULTIPLAYER_CHOSE_ATTACK_ZONE = 19,
		MULTIPLAYER_CHOSE_ATTACK_DESTINATION = 20,
	}


	/// <summary>
	/// Jersey style codes stored in jersey_type, which starts as JERSEY_TYPE_SOLID.
	/// </summary>
	public const int JERSEY_TYPE_SOLID = 1;
	public const int JERSEY_TYPE_VERTICAL_STRIPES = 2;
	public const int JERSEY_TYPE_HORIZONTAL_STRIPES = 3;

	public Match match; 

	//team instance settings, should be set when initialized, don't do in constructor
	//id needed from database, used to get the right data from db
	public int id; 
	//shortname comes from DB too
	public string short_name;
	//name from database
	public string name;

	/// <summary>
	/// Filled lazily by AddPlayer and enumerated as Player in FixedUpdateExternal and
	/// CalculateTeamsAvg. movePlayers is enumerated as PlayerMove, so an element of another type
	/// makes the foreach throw an InvalidCastException.
	/// </summary>
	public ArrayList players;
	public ArrayList movePlayers;

	//player positions
	public Player f_setter; 
	/// <summary>
	/// These slots are filled by SetPlayerAtPosition from each player's positionId; f_libero is
	/// also what CanSpike refuses as an attacker.
	/// </summary>
	public Player f_libero;
	public Player f_middle_blocker_1;
	public Player f_middle_blocker_2;
	public Player f_right_hitter;
	public Player f_left_hitter_1;
	public Player f_left_hitter_2;

	//player that is either receiving spike or ball, set after ball is thrown
	public Player receiver; 
	//already decided setter
	public Player setter; 

	public Player lastTouchedBy;
	public PlayerStateID lastTouchedByState;
	/// <summary>
	/// Set in the PANCAKE state and cleared at the start of each point and when preparing basic
	/// defence. While it is non-null it replaces the chosen setter in DetermineSetter and the zone
	/// attacker in ATTACK_SECOND_BALL, and CanSpike refuses it.
	/// </summary>
	public Player pancakeHelper;
	/// <summary>
	/// The player expected to touch the ball next: the receiver in DEFENCING_SHOT, the setter in
	/// ATTACK_FIRST_BALL and the attacker in ATTACK_SECOND_BALL. The PANCAKE search skips this
	/// player.
	/// </summary>
	public Player nextHitter;

	public State state;
	public Ball ball; //initialized via GameObjects
	public Team opponent;
	Sound sound; //initialized via GameObjects

	/// <summary>
	/// Side selects the frame used by every SidePoint/CourtPoint conversion and flips the half
	/// tests. A DOWN team's half has court y below 9, and an UP team's half has court y above 9.
	/// </summary>
	public Court.Side side = Court.Side.UP; 

	//unique team orientation controled by AI
	public Rotation currentRotation;
	public List<Rotation> rotations;
	/// <summary>
	/// This number is 1-based and follows the position of currentRotation in rotations.
	/// ChangeRotation writes it to matchInfo as a 0-based index.
	/// </summary>
	public int currentRotationNr = 1;

	/// <summary>
	/// Set by SendQuickHitterToStartLocaion when the reception suits a quick set. While
	/// quickSetStartLocation is non-null, FixedUpdateInternal keeps calling GoToQuickSet until the
	/// quick hitter enters QUICKSET or the start location is cleared.
	/// </summary>
	public SidePoint quickSetBallLocation;
	public SidePoint almaBallLocation;
	public SidePoint quickSetStartLocation;
	public Attack attack;
	/// <summary>
	/// SetState stores the user's and multiplayer opponent's choices here. DetermineAttackType
	/// consumes userSelectedAttack, and DEFENCING_SHOT and the opponent's ResetInput clear these
	/// fields.
	/// </summary>
	public Attack userSelectedAttack;
	public CourtPoint userSelectedAttackDestination;
	public CourtPoint oppSelectedAttackDestination;
	/// <summary>
	/// Zero means no zone has been chosen; the defence-zone branches of SetState only ever store 2,
	/// 3 or 4.
	/// </summary>
	public int userSelectedDefenceZone = 0;

	HintManager hintManager;

	//scoreboard
	public Text rotationLabel;
	public Text teamNameLabel;
	public Text setsLabel;
	public Text pointsLabel;

	public string sku;
	/// <summary>
	/// Read by IsEditable for teams whose id is 50 or more.
	/// </summary>
	public bool enabled;

	/// <summary>
	/// This cache is shared by GetTeamsList, GetTeamsDict and GetById. It is filled from the
	/// database on first use or on reload, and both collections are rebuilt together.
	/// </summary>
	static Dictionary<int, Team> teamsDict;
	static List<Team> teamsList;

	/// <summary>
	/// Exposes the enum's explicit number, for example 12 while CELEBRATING, not its declaration
	/// index.
	/// </summary>
	public int debugView_state{
		get {
			return (int)this.state;
		}
	}

	public bool isUserTeam;

	public override string ToString() {
		return name;
	}

	/// <summary>
	/// Teams with id below 50 become editable through a purchase or an unlock flag. Other teams
	/// depend only on their own enabled field. For example, id 12 with neither flag gives false,
	/// and id 60 with enabled set gives true.
	/// </summary>
	public bool IsEditable() {
		if (id < 50) {
			if (GameControl.control.store.editTeamsPurchased || GameControl.control.unlock.editTeams) {
				return true;
			}
		} else {
			if (enabled) {
				return true;
			}
		}	
		return false;
	}

	/// <summary>
	/// Reloads when asked to or when the cache is missing or empty, replacing both the list and the
	/// id dictionary. Dictionary.Add throws on a repeated id, so the database rows must have
	/// distinct ids. GetTeamsDict runs the same refill.
	/// </summary>
	public static List<Team> GetTeamsList(bool reload) {
		if (reload || teamsDict == null || teamsDict.Count == 0) {
			teamsList = DbHelper.getInstance().GetTeamsFromDB();
			teamsDict = new Dictionary<int, Team> ();
			foreach (Team t in teamsList) {
				teamsDict.Add (t.id, t);
			}
		}
		return teamsList;
	}

	public static Dictionary<int, Team> GetTeamsDict(bool reload) {
		if (reload || teamsDict == null || teamsDict.Count == 0) {
			teamsList = DbHelper.getInstance().GetTeamsFromDB();
			teamsDict = new Dictionary<int, Team> ();
			foreach (Team t in teamsList) {
				teamsDict.Add (t.id, t);
			}
		}
		return teamsDict;
	}

	/// <summary>
	/// GameObject.Find returns null when no object has that exact name, and the GetComponent call
	/// on it then throws. All four objects must exist before this Team wakes.
	/// </summary>
	void Awake() {
		sound = GameObject.Find("Sound").GetComponent<Sound>();
		ball = GameObject.Find("Ball").GetComponent<Ball>();
		match = GameObject.Find ("Match").GetComponent<Match> ();
		hintManager = GameObject.Find("HintManager").GetComponent<HintManager>();
	}

	/// <summary>
	/// The team's own checks run first so that a quick set it triggers is already requested when
	/// the players tick. Players are then advanced before the move objects.
	/// </summary>
	public void FixedUpdateExternal(){
		FixedUpdateInternal ();
		foreach (Player h in players) {
			h.FixedUpdateExternal ();
		}

		foreach (PlayerMove pm in movePlayers) {
			pm.FixedUpdateExternal ();
		}
	}

	void FixedUpdateInternal () {
		
		// Retries the quick-set run on each tick of the first-ball phase. The retries stop once
		// the quick hitter reaches QUICKSET, or once GoToQuickSet clears quickSetStartLocation
		// because the ball will arrive too soon.
		if (state == State.ATTACK_FIRST_BALL && quickSetStartLocation != null && currentRotation.GetQuickHitter().StateID() != PlayerStateID.QUICKSET) {
			GoToQuickSet();
		}

		// Detects a ball this team has sent over: higher than 2.2 and at least 0.2 past the y = 9
		// divide on the opponent's side. For example, a DOWN team with the ball at y 9.5, height
		// 2.5 posts; at y 9.1 it does not. The user's team and the computer's team post different
		// events.
		if (state == State.ATTACK_FIRST_BALL || state == State.ATTACK_SECOND_BALL) {
			if (ball.transform.position.z > 2.2f) {
				if ((side == Court.Side.DOWN && ball.transform.position.y > 9.2f)
					|| (side == Court.Side.UP && ball.transform.position.y < 8.8f) ){
					if (this == match.userTeam) {
						NotificationCenter.Instance ().PostNotification (this, Event.USER_TEAM_HIT_BALL_OVER_THE_NET);
					} else {
						NotificationCenter.Instance ().PostNotification (this, Event.COMPUTER_TEAM_HIT_BALL_OVER_THE_NET);
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears input when this team has started defending. A computer-controlled defender wipes the
	/// opponent's (the user's) attack picks so they are not reused next rally. The user team wipes
	/// its own chosen defence zone back to 0.
	/// </summary>
	public void ResetInput() {
		if (!IsUserTeam () && state == Team.State.DEFENCING_SHOT && (opponent.userSelectedAttackDestination != null || opponent.oppSelectedAttackDestination != null || opponent.userSelectedAttack != null)) {
			opponent.userSelectedAttackDestination = null;
			opponent.oppSelectedAttackDestination = null;
			opponent.userSelectedAttack = null;
		}

		if (IsUserTeam () && state == Team.State.DEFENCING_SHOT && userSelectedDefenceZone > 0) {
			userSelectedDefenceZone = 0;
		}
	}

	public bool IsUserTeam() {
		return isUserTeam;
	}

	/// <summary>
	/// Tests where the ball will land, using the same y = 9 split as LocationOnOurHalf.
	/// </summary>
	public bool BallDestinationOnOurHalf (){
		if (LocationOnOurHalf (ball.destination)) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Measures the ball relative to this team's own transform position, not against the absolute y
	/// = 9 line used by BallOnOurHalf.
	/// </summary>
	public bool BallLocationOnOurHalf () {
		if ((ball.transform.position - transform.position).y < 9.0f) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Creates the list on first use. Sets the player's team only when none is set. Assigns a
	/// position slot only for a positionId above 0. Registers the player in the static id map,
	/// where the first player added with an id keeps it.
	/// </summary>
	public void AddPlayer(Player player){
		if (players == null) {
			players = new ArrayList ();
		}
		players.Add (player);

		if (player.team == null) {
			player.team = this;
		}

		if (player.positionId > 0) {
			SetPlayerAtPosition (player, player.positionId);
		}

		if (!playersByIds.ContainsKey (player.GetId ())) {
			playersByIds.Add (player.GetId (), player);
		}
	}

	/// <summary>
	/// Shared by every Team instance, so lookups work across both sides of a match. AddPlayer only
	/// ever adds entries here.
	/// </summary>
	public static Dictionary<int, Player> playersByIds = new Dictionary<int, Player>();

	/// <summary>
	/// The localization key is the long name with spaces removed; for example "Player One" looks up
	/// "PlayerOne". The result is the team name, a space, then that text. An id never added through
	/// AddPlayer makes the dictionary indexer throw KeyNotFoundException.
	/// </summary>
	public static string GetTeamAnPlayerNameById (int playerId) {
		string nameKey = playersByIds [playerId].long_name.Replace (" ", string.Empty);
		return playersByIds[playerId].team.name + " " + LanguageManager.Instance.GetTextValue (nameKey);
	}

	/// <summary>
	/// The position must be one of the long names in playerPossitionNames, such as "left_hitter_1".
	/// Any other text gives 0, so the player is added without filling a position slot.
	/// </summary>
	public void AddPlayer(Player player, string position){
		player.positionId = getPlayerPossitionByName (position);
		AddPlayer (player);
	}

	//Player Id numbers matching positions
	public const int POSITION_ID_SETTER = 1;
	public const int POSITION_ID_LEFT_HITTER_1 = 2;
	public const int POSITION_ID_LEFT_HITTER_2 = 3;
	public const int POSITION_ID_MIDDLE_BLOCKER_1 = 4;
	public const int POSITION_ID_MIDDLE_BLOCKER_2 = 5;
	public const int POSITION_ID_RIGHT_HITTER = 6;
	public const int POSITION_ID_LIBERO = 7;

	/// <summary>
	/// Ids outside 1 to 7 match no case and leave every slot unchanged. A second player with the
	/// same id replaces the first in that slot.
	/// </summary>
	void SetPlayerAtPosition (Player player, int positionId) {
		switch (positionId) {
		case POSITION_ID_SETTER:
			f_setter = player;
			break;
		case POSITION_ID_LEFT_HITTER_1:
			f_left_hitter_1 = player;
			break;
		case POSITION_ID_LEFT_HITTER_2:
			f_left_hitter_2 = player;
			break;
		case POSITION_ID_MIDDLE_BLOCKER_1:
			f_middle_blocker_1 = player;
			break;
		case POSITION_ID_MIDDLE_BLOCKER_2:
			f_middle_blocker_2 = player;
			break;
		case POSITION_ID_RIGHT_HITTER:
			f_right_hitter = player;
			break;
		case POSITION_ID_LIBERO:
			f_libero = player;
			break;
		}
	}

	/// <summary>
	/// Compares against the short codes. Any code not listed, including "lb" and unknown text,
	/// returns the libero slot.
	/// </summary>
	Player getPlayerByPosition(string position){
		if (position.Equals ("lh1")) {
			return f_left_hitter_1;
		} else if (position.Equals ("lh2")) {
			return f_left_hitter_2;
		} else if (position.Equals ("mb1")) {
			return f_middle_blocker_1;
		} else if (position.Equals ("mb2")) {
			return f_middle_blocker_2;
		} else if (position.Equals ("s")) {
			return f_setter;
		} else if (position.Equals ("rh")) {
			return f_right_hitter;
		} else {
			return f_libero;
		}
	}

	/// <summary>
	/// Both arrays list positions in the order of the POSITION_ID constants, so index i holds
	/// position id i + 1.
	/// </summary>
	private static string[] playerPossitionShortNames = new string[] { "s","lh1", "lh2", "mb1", "mb2", "rh", "lb"};
	private static string[] playerPossitionNames = new string[] { "setter","left_hitter_1", "left_hitter_2", "middle_blocker_1", "middle_blocker_2", "right_hitter", "libero"};

	public static int getPlayerPossitionByName(string position){
		return getPlayerPossitionByText (playerPossitionNames, position);
	}

	/// <summary>
	/// Uses an ordinal, case-sensitive comparison. For example, "middle_blocker_1" sits at index 3
	/// and returns 4; "Setter" or an empty string returns 0.
	/// </summary>
	static int getPlayerPossitionByText(string[] names, string position){
		for (int i = 0; i < names.Length; i++) {
			if (names [i].Equals (position)) {
				return i+1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Both getters return the shared static arrays themselves, so a caller that writes into them
	/// changes position lookups for every team.
	/// </summary>
	public static string[] getPlayersPositionNames(){
		return playerPossitionNames;
	}

	public static string[] getPlayersPositionShortNames(){
		return playerPossitionShortNames;
	}

	/// <summary>
	/// Reads the cache without filling it, so GetTeamsList or GetTeamsDict must have run first. An
	/// unknown id returns null.
	/// </summary>
	public static Team GetById(int id){
		if (teamsDict.ContainsKey (id))
			return teamsDict[id];
		return null;
	}

	/// <summary>
	/// Gives each team a seed derived from its id; for example id 3 gives 378.
	/// </summary>
	public override int getFixedSeed(){
		return id * 126;
	}

	public override string randomToString(){
		return " team: " + name;
	}

	public int jersey_type = JERSEY_TYPE_SOLID; 
	public Color jersey_color = new Color (1f, 1f, 1f, 1f);
	public Color libero_color = new Color (1f, 1f, 1f, 1f);
	public int strength_type = 1; 

	/// <summary>
	/// Strictly greater: when the point duration equals the requested duration, the result is
	/// false.
	/// </summary>
	public bool enoughTimePassed (float duration) {
		if (match.pointDuration > duration) {
			return true;
		} else {
			return false;
		}
	}

	public bool enoughTimePassedSinceShot (float duration) {
		if (match.pointDurationSinceLastUserShot > duration) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Advances cyclically through rotations. With six rotations, index 2 moves to index 3 and
	/// number 4, while index 5 wraps to index 0 and number 1. If currentRotation is not in the
	/// list, nothing changes. The scoreboard label is still refreshed in that case.
	/// </summary>
	public void ChangeRotation()
	{
		for (int i = 0; i < rotations.Count; i++) {
			if (currentRotation == rotations[i]) {
				if (i == rotations.Count - 1) {
					currentRotation = rotations [0];
					currentRotationNr = 1;
				} else {
					currentRotation = rotations [i+1];
					currentRotationNr = i+2;
				}

				if (IsUserTeam ()) {
					match.matchInfo.userTeamCurrentRotation = currentRotationNr - 1;
				} else {
					match.matchInfo.opponentTeamCurrentRotation = currentRotationNr - 1;
				}
				break;
			}
		}
		updateRotationLabel (match.matchInfo.result.GetChallengesLeft(id));
	}

	/// <summary>
	/// For example, 2 challenges in rotation 4 shows "C2 ROT4".
	/// </summary>
	public void updateRotationLabel(int challengesLeft) {
		rotationLabel.text = "C" + challengesLeft + " ROT" + currentRotationNr;
	}

	/// <summary>
	/// Gives up silently in three cases: no quick-set run is planned, the quick hitter is the
	/// receiver, or the quick hitter is already in QUICKSET.
	/// </summary>
	public void GoToQuickSet ()
	{
		if (quickSetStartLocation == null) {
			return;
		}
		Player quickHitter = currentRotation.GetQuickHitter ();
		if (receiver == quickHitter || quickHitter.StateID () == PlayerStateID.QUICKSET) {
			return;
		}

		// In multiplayer the allowed time grows by the frame delay converted to seconds. For
		// example, a delay of 3 fixed steps of 0.02 s adds 0.06 s.
		float frameDelayDuration = GameControl.control.isMultiplayer ? match.GetFrameDelay () * Time.fixedDeltaTime : 0;
		// Offline the test reduces to a remaining travel time of 0.73 s or less. For example, 0.7
		// s gives 1.05 <= 1.08, which cancels the plan. Clearing quickSetStartLocation also stops
		// the per-tick retries in FixedUpdateInternal.
		if (ball.remainingTravelingTime + 0.35 <= 0.8 + 0.28 + frameDelayDuration) {
			quickSetStartLocation = null;
			return;
		}

		// The run is only requested when the hitter is idle and facing close to heading 0.
		// Otherwise this call does nothing and the next tick tries again.
		if (QuickSetterInGoodPosition (quickHitter)) {
			// Zone 3 hints are shown only to the user's team and only while the user has not yet
			// picked an attack.
			if (userSelectedAttack == null && match.userTeam == this) {
				hintManager.AddHint (Hint.HintType.ZONE3_ATTACK);
				hintManager.AddHint (Hint.HintType.ZONE3_ALMA_ATTACK);
			}
			// Each target point is offset from the planned ball location by a hand-specific
			// offset, so left-handed and right-handed hitters meet the ball on different sides.
			SidePoint qsFinalLoc = null;
			if (quickHitter.lefty) {
				qsFinalLoc = OffsetCalculator.GetLocationWithOffset (new SidePoint (quickHitter.transform.localPosition.x, quickHitter.transform.localPosition.y, 0, 0), quickSetBallLocation, ball, Constants.playerQuickSetBallCollisionOffsetXLeftHand, Constants.playerQuickSetBallCollisionOffsetY, PlayerMove.RotationType.RUN_TOWARD_BALL, side);
			} else {
				qsFinalLoc = OffsetCalculator.GetLocationWithOffset (new SidePoint (quickHitter.transform.localPosition.x, quickHitter.transform.localPosition.y, 0, 0), quickSetBallLocation, ball, Constants.playerQuickSetBallCollisionOffsetXRightHand, Constants.playerQuickSetBallCollisionOffsetY, PlayerMove.RotationType.RUN_TOWARD_BALL, side);
			}
			SidePoint almaFinalLoc = null;
			if (almaBallLocation != null) {
				if (quickHitter.lefty) {
					almaFinalLoc = OffsetCalculator.GetLocationWithOffset (new SidePoint (quickHitter.X (), quickHitter.Y (), 0, 0), almaBallLocation, ball, Constants.playerQuickSetBallCollisionOffsetXLeftHand, Constants.playerQuickSetBallCollisionOffsetY, PlayerMove.RotationType.RUN_TOWARD_BALL, side);
				} else {
					almaFinalLoc = OffsetCalculator.GetLocationWithOffset (new SidePoint (quickHitter.X (), quickHitter.Y (), 0, 0), almaBallLocation, ball, Constants.playerQuickSetBallCollisionOffsetXRightHand, Constants.playerQuickSetBallCollisionOffsetY, PlayerMove.RotationType.RUN_TOWARD_BALL, side);
				}
			}

			// The alma location is passed even when null, which happens when no alma ball location
			// was planned.
			Dictionary<Parameter.ParameterType, System.Object> parameters = new Dictionary<Parameter.ParameterType, object> ();
			parameters.Add (Parameter.ParameterType.QUICK_SET_START_LOCATION, quickSetStartLocation);
			parameters.Add (Parameter.ParameterType.QUICK_SET_FINAL_LOCATION, qsFinalLoc);
			parameters.Add (Parameter.ParameterType.ALMA_FINAL_LOCATION, almaFinalLoc);

			quickHitter.SetDesiredState (Transition.QUICKSET, parameters);
		}
	}



	/// <summary>
	/// Must run after DetermineSetter, because IsGoodBallForQuickSet compares setter with the
	/// rotation's setter. A reception unsuitable for a quick set clears both quick-set locations,
	/// which also turns off the retries in FixedUpdateInternal.
	/// </summary>
	public void SendQuickHitterToStartLocaion() {
		Player quickHitter = currentRotation.GetQuickHitter ();
		if (IsGoodBallForQuickSet ()) {
			SidePoint sp = SidePoint.fromCourtPoint (ball.destination, side);

			float xInset;
			float yInset;
			// A reception at x 4.5 or less uses a regular hand-specific quick set and also plans
			// an alma location. A reception further along uses the inverted quick set and plans no
			// alma.
			if (sp.vector.x <= 4.5f) {
				if (quickHitter.lefty) {
					quickSetBallLocation = SidePoint.fromCourtPoint (ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_REGULAR_QUICK_SET_LEFT, setter, false, false, false), side);
				} else {
					quickSetBallLocation = SidePoint.fromCourtPoint (ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_REGULAR_QUICK_SET_RIGHT, setter, false, false, false), side);
				}
				almaBallLocation = SidePoint.fromCourtPoint (ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_QUICK_SET_ALMA, setter, false, false, false), side);

				if (quickHitter.lefty) {
					// Subtracting -0.25 adds 0.25. A left-handed hitter's point sits 0.25 toward
					// higher x from the ball, and a right-handed hitter's point sits 0.25 toward
					// lower x.
					xInset = quickSetBallLocation.vector.x - -0.25f;
				} else {
					xInset = quickSetBallLocation.vector.x - 0.25f;
				}
				yInset = quickSetBallLocation.vector.y - 0.5f;
			} else {
				quickSetBallLocation = SidePoint.fromCourtPoint (ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_INVERTED_QUICK_SET, setter, false, false, false), side);
				almaBallLocation = null;

				if (quickHitter.lefty) {
					xInset = quickSetBallLocation.vector.x - -0.25f;
				} else {
					xInset = quickSetBallLocation.vector.x - 0.25f;
				}
				yInset = quickSetBallLocation.vector.y - 0.5f;
			}
			// Both ball heights are placed 0.2 below the hitter's spike height.
			quickSetBallLocation.vector.z = quickHitter.spikeHeight - 0.1f - 0.1f;
			if (almaBallLocation != null) {
				almaBallLocation.vector.z = quickHitter.spikeHeight - 0.1f - 0.1f;
			}
			// For example, a right-handed hitter with the ball planned at (4.0, 8.5) gives the
			// point (3.75, 8.0). DetermineQuickSetStartLocation turns that into the start (4.95,
			// 5.8).
			SidePoint pointUnderBallForX = new SidePoint (xInset, yInset, 0);


			quickSetStartLocation = DetermineQuickSetStartLocation (pointUnderBallForX, quickHitter);


			quickHitter.SetDesiredDestination (quickSetStartLocation);

		} else {
			quickSetBallLocation = null;
			quickSetStartLocation = null;
		}
	}

	/// <summary>
	/// Moves 1.2 sideways, toward lower x for a left-handed hitter and higher x for a right-handed
	/// one, and 2.2 back in y.
	/// </summary>
	SidePoint DetermineQuickSetStartLocation (SidePoint sp, Player quickHitter) {

		float startX = 0;
		if (quickHitter.lefty) {
			startX = sp.vector.x - 1.2f;
		} else {
			startX = sp.vector.x + 1.2f;
		}
		float startY = sp.vector.y - 2.2f;
		return new SidePoint (startX, startY, 0);
	}

	public bool QuickSetterInGoodPosition (Player quickHitter) {
		// Accepts headings within playerQuickSetMaxHeadingDiff either side of 0 on a 0 to 360
		// scale. For example, if that constant were 20, headings 10 and 350 would pass and 180
		// would fail.
		if (quickHitter.StateID () == PlayerStateID.IDLE && (quickHitter.Heading () < Constants.playerQuickSetMaxHeadingDiff || quickHitter.Heading () + Constants.playerQuickSetMaxHeadingDiff > 360)) {
			return true;
		} else {
			return false;
		}
	}

	bool IsGoodBallForQuickSet () {
		// Only the rotation's regular setter allows a quick set. The destination window in side
		// coordinates is x between 1 and 8 and y between 7.4 and 8.99, all bounds exclusive.
		if (setter != currentRotation.GetSetter ()) {
			return false;
		}
		SidePoint sp = SidePoint.fromCourtPoint (ball.destination, side);
		if (sp.vector.y > 7.4f && sp.vector.y < 8.99f && sp.vector.x > 1.0f && sp.vector.x < 8f) {
			return true;
		} else {
			return false;
		}
	}

	public bool IsGoodReception () {
		// A null setter skips the setter check, unlike IsGoodBallForQuickSet. The ball destination
		// must then fall strictly inside the constant window.
		if (setter != null && setter != currentRotation.GetSetter ()) {
			return false;
		}
		SidePoint sp = SidePoint.fromCourtPoint (ball.destination, side);
		if (sp.vector.y > Constants.minYForGoodReception && sp.vector.y < Constants.maxYForGoodReception && sp.vector.x > Constants.minXForGoodReception && sp.vector.x < Constants.maxXForGoodReception) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Most branches fall through to store newState at the end. The attack-zone, attack-destination
	/// and quick-set-defence branches return without changing state, and so does PANCAKE. The
	/// defence-zone branches change it only through their recursive call.
	/// </summary>
	public void SetState (State newState, Notification notification	) {
		
		if (newState == State.CELEBRATING) {
			
			currentRotation.MovePlayers(MovingPattern.PatternType.CELEBRATING, true);

		} else if (newState == State.START_OF_POINT_SERVING) {

			// A ground serve puts the server at the serve position and the ball 0.3 to the hand
			// side, 0.45 ahead and 0.39 high. A spike serve puts the server at y -3, with the ball
			// 0.3 toward the other side, 0.3 ahead and 0.36 high.
			Player server = currentRotation.GetServer();
			if (server.serveType == Player.ServeType.GROUND) {
				
				currentRotation.SetPlayerLocations(MovingPattern.PatternType.SERVING_GROUND_SERVE);

				SidePoint sp = new SidePoint(server.getServePositionLeft(),server.getServePositionBack() , 0, 0);
				server.SetPosition(sp);

				SidePoint ballLocationSP;
				if (server.lefty) {
					ballLocationSP = new SidePoint (server.X () - 0.3f, server.Y () + 0.45f, 0.39000002f);
				} else {
					ballLocationSP = new SidePoint (server.X () + 0.3f, server.Y () + 0.45f, 0.39000002f);
				}

				CourtPoint cp = ballLocationSP.toCourtPoint (side);
				ball.SetPosition (cp.vector.x, cp.vector.y, cp.vector.z);
			} else {
				//SPIKE
				currentRotation.SetPlayerLocations(MovingPattern.PatternType.SERVING_SPIKE_SERVE);


				SidePoint playerLocationSP = new SidePoint(server.getServePositionLeft(), -3f , 0, 0);
				server.SetPosition(playerLocationSP);

				SidePoint ballLocationSP;
				if (server.lefty) {
					ballLocationSP = new SidePoint (server.X () + 0.3f, server.Y () + 0.3f, 0.36f);
				} else {
					ballLocationSP = new SidePoint (server.X () - 0.3f, server.Y () + 0.3f, 0.36f);
				}
				CourtPoint cp = ballLocationSP.toCourtPoint (side);
				ball.SetPosition (cp.vector.x, cp.vector.y, cp.vector.z);

			}

			// Clears the previous rally's hitter and pancake helper, and forces every active
			// player idle whatever state they were in.
			nextHitter = null;
			pancakeHelper = null;

			foreach (Player p in currentRotation.activePlayers.Values) {
				p.SetStateUnconditional (Transition.IDLE);
			}

		} else if (newState == State.START_OF_POINT_RECEIVING_SERVE) {
			
			Player server = opponent.currentRotation.GetServer();
			// Reads the opponent's server position in the opponent's own side coordinates. For
			// example, a serve position of 3.0 picks the from-right receiving layout, and 5.0 or
			// more picks from-left.
			if (server.getServePositionLeft() < 5.0f) {
				currentRotation.SetPlayerLocations(MovingPattern.PatternType.RECEIVING_SERVE_FROM_RIGHT);
			} else {
				currentRotation.SetPlayerLocations(MovingPattern.PatternType.RECEIVING_SERVE_FROM_LEFT);
			}

			nextHitter = null;
			pancakeHelper = null;

			foreach (Player p in currentRotation.activePlayers.Values) {
				p.SetStateUnconditional (Transition.IDLE);
			}

		} else if (newState == State.SERVING) {
			
			Player pl = currentRotation.GetServer();
			// The notification must carry a CourtPoint; any other payload makes the cast throw.
			CourtPoint serveDestination = (CourtPoint) notification.data;

			Dictionary<Parameter.ParameterType, System.Object> parameters = new Dictionary<Parameter.ParameterType, object> ();
			parameters.Add (Parameter.ParameterType.BALL_DESTINATION, serveDestination);

			if (pl.serveType == Player.ServeType.GROUND) {
				pl.SetStateUnconditional (Transition.GROUNDSERVE, parameters);
			} else {
				pl.SetStateUnconditional (Transition.SPIKESERVE, parameters);
			}

		} else if (newState == State.PREPARING_BASIC_DEFENCE) {
			
			currentRotation.MovePlayers(MovingPattern.PatternType.PREPARING_BASIC_DEFENSE, true);
			pancakeHelper = null;

		} else if (newState == State.USER_CHOSE_ATTACK_ZONE) {
			
			// Both attack-zone branches expect an Attack.AttackType payload. They only store the
			// choice and return, so state is left unchanged.
			userSelectedAttack = Attack.GetByType ((Attack.AttackType)notification.data);
			return;

		} else if (newState == State.MULTIPLAYER_CHOSE_ATTACK_ZONE) {

			userSelectedAttack = Attack.GetByType ((Attack.AttackType)notification.data);
			return;

		} else if (newState == State.USER_CHOSE_ATTACK_DESTINATION) {

			// A multiplayer payload arrives as a Vector3 and is wrapped; a local payload is
			// already a CourtPoint.
			if (GameControl.control.isMultiplayer) {
				userSelectedAttackDestination = new CourtPoint ((Vector3)notification.data);
			} else {
				userSelectedAttackDestination = (CourtPoint)notification.data;
			}

			return;

		} else if (newState == State.MULTIPLAYER_CHOSE_ATTACK_DESTINATION) {

			oppSelectedAttackDestination = new CourtPoint ((Vector3)notification.data);
			return;

		} else if (newState == State.MULTIPLAYER_CHOSE_DEFENCE_ZONE) {

			// Maps the predicted attack zone to a defence zone: 1 or 2 gives 4, 3 or 6 gives 3,
			// and 4 or 5 gives 2. Zero, negative or other values keep the previous zone. The same
			// notification is then passed on, and its integer is read there as an
			// Attack.AttackType.
			int predictedAttackZone = (int)notification.data;
			if (predictedAttackZone > 0) {
				if (predictedAttackZone == 1 || predictedAttackZone == 2) {
					userSelectedDefenceZone = 4;
				}
				if (predictedAttackZone == 3 || predictedAttackZone == 6) {
					userSelectedDefenceZone = 3;
				}
				if (predictedAttackZone == 4 || predictedAttackZone == 5) {
					userSelectedDefenceZone = 2;
				}
			}

			SetState (Team.State.PREPARING_DEFENCE_FROM_SPECIFIC_ZONE, notification);

			return;

		} else if (newState == State.USER_CHOSE_DEFENCE_ZONE) {

			int predictedAttackZone = (int)notification.data;
			if (predictedAttackZone > 0) {
				if (predictedAttackZone == 1 || predictedAttackZone == 2) {
					userSelectedDefenceZone = 4;
				}
				if (predictedAttackZone == 3 || predictedAttackZone == 6) {
					userSelectedDefenceZone = 3;
				}
				if (predictedAttackZone == 4 || predictedAttackZone == 5) {
					userSelectedDefenceZone = 2;
				}
			}

			SetState (Team.State.PREPARING_DEFENCE_FROM_SPECIFIC_ZONE, notification);
			Debug.Log ("USER_CHOSE_DEFENCE_ZONE, predicted : " + (int)notification.data + " ,userSelectedDefenceZone : " + userSelectedDefenceZone);

			return;

		} else if (newState == State.PREPARING_DEFENCE_FROM_QUICK_SET) {

			// Mirrors the opponent's quick-set ball across x = 9 and shifts 0.3 by the opponent
			// hitter's hand. For example, ball x 4.2 with a right-handed opponent gives x 5.1 at y
			// 7.9. The state itself is not changed.
			Player quickHitter = currentRotation.GetQuickHitter();
			if (quickHitter != null) {
				SidePoint qsBallSP = (SidePoint)notification.data;
				float inset = 0;
				if (opponent.currentRotation.GetQuickHitter().lefty) {
					inset = -0.3f;
				}  else {
					inset = 0.3f;
				}
				float x = 9.0f - qsBallSP.vector.x + inset;
				float y = 7.9f;
				quickHitter.SetDesiredDestination (new SidePoint (x, y, 0));
			}
			return;

		} else if (newState == State.PREPARING_DEFENCE_FROM_SPECIFIC_ZONE) {

			// Without a usable attack type, only the state is recorded and nobody moves.
			if (notification == null || notification.data == null) {
				this.state = newState;
				return;
			}
			Attack userSelectedAttack = Attack.GetByType ((Attack.AttackType)notification.data);
			if (userSelectedAttack == null) {
				this.state = newState;
				return;
			}

			// Zone 1 and zone 2 attacks share one defensive layout. Attack types without a case
			// here, such as a setter attack, leave players where they are.
			if (userSelectedAttack.GetAttackType () == Attack.AttackType.ZONE1) {
				currentRotation.MovePlayers (MovingPattern.PatternType.PREPARING_DEFENCE_FROM_ZONE_2_ATTACK, true);
			} else if (userSelectedAttack.GetAttackType () == Attack.AttackType.ZONE2) {
				currentRotation.MovePlayers (MovingPattern.PatternType.PREPARING_DEFENCE_FROM_ZONE_2_ATTACK, true);
			} else if (userSelectedAttack.GetAttackType () == Attack.AttackType.ZONE3_QUICKSET) {
				currentRotation.MovePlayers (MovingPattern.PatternType.PREPARING_DEFENCE_FROM_ZONE_3_ATTACK, true);
			} else if (userSelectedAttack.GetAttackType () == Attack.AttackType.ZONE3_ALMA) {
				currentRotation.MovePlayers (MovingPattern.PatternType.PREPARING_DEFENCE_FROM_ZONE_3_ALMA_ATTACK, true);
			} else if (userSelectedAttack.GetAttackType () == Attack.AttackType.ZONE4) {
				currentRotation.MovePlayers (MovingPattern.PatternType.PREPARING_DEFENCE_FROM_ZONE_4_ATTACK, true);
			} else if (userSelectedAttack.GetAttackType () == Attack.AttackType.ZONE6) {
				currentRotation.MovePlayers (MovingPattern.PatternType.PREPARING_DEFENCE_FROM_ZONE_6_ATTACK, true);
			} 
			// Against a quick set, this team's quick hitter is also sent to the mirror of the
			// opponent quick hitter's target. The opponent's current position is used when it has
			// no target.
			if (userSelectedAttack.GetAttackType () == Attack.AttackType.ZONE3_QUICKSET) {
				Player quickHitter = currentRotation.GetQuickHitter();
				if (quickHitter != null) {
					Player oppQuickHitter = opponent.currentRotation.GetQuickHitter ();
					if (oppQuickHitter != null) {
						SidePoint qsLocator;
						if (oppQuickHitter.DesiredLocation () != null) {
							qsLocator = oppQuickHitter.DesiredLocation ().Clone();
						} else {
							qsLocator = new SidePoint (oppQuickHitter.transform.localPosition);
						}
						float inset = 0;
						if (oppQuickHitter.lefty) {
							inset = -0.3f;
						}  else {
							inset = 0.3f;
						}
						float x = 9.0f - qsLocator.vector.x + inset;
						float y = 7.9f;
						quickHitter.SetDesiredDestination (new SidePoint (x, y, 0));
					}
				}
			}


			
		} else if (newState == State.DEFENCING_SHOT) {

			// Clears the attack chosen for the previous rally so that DetermineAttackType starts
			// fresh.
			attack = null;
			userSelectedAttack = null;

			if (match.userTeam == this) {
				//the AI specific defence hints
				hintManager.RemoveBlockHints ();
				hintManager.RemoveBlockChoiceHints ();

				hintManager.RemoveAttackHints ();
				hintManager.RemoveAttackChoiceHints ();
				// Zone hints are added only for zones this rotation has an attacker in.
				if (currentRotation.attackerFromZone.ContainsKey (1)) {
					hintManager.AddHint (Hint.HintType.ZONE1_ATTACK);
				}
				if (currentRotation.attackerFromZone.ContainsKey (2)) {
					hintManager.AddHint (Hint.HintType.ZONE2_ATTACK);
				}
				if (currentRotation.attackerFromZone.ContainsKey (4)) {
					hintManager.AddHint (Hint.HintType.ZONE4_ATTACK);
				}
				if (currentRotation.attackerFromZone.ContainsKey (6)) {
					hintManager.AddHint (Hint.HintType.ZONE6_ATTACK);
				}
			} else {
				//the user specific defence hints
				hintManager.RemoveAttackChoiceHints();
				hintManager.RemoveAttackHints();
				hintManager.RemoveBlockHints();
				hintManager.RemoveBlockChoiceHints();
				hintManager.RemoveHints (Hint.HintType.OPPONENT_FIELD);
				hintManager.AddHint (Hint.HintType.ZONE2_BLOCK);
				hintManager.AddHint (Hint.HintType.ZONE3_BLOCK);
				hintManager.AddHint (Hint.HintType.ZONE4_BLOCK);
			}

			// The receiver is chosen against where the ball passes height 1.0, and the same point
			// is later used for the reception type and the run.
			SidePoint ballDestAtHeight = ball.GetBallDestinationOnDesiredHeight(1.0f, side);
			DetermineReceiver(ballDestAtHeight);

			bool skipDefence = false;
			// Only shots from the opponent can be left to fall out. Zone-2 and zone-3 balls played
			// by this team are always chased.
			if (ball.lastTouchedBy.team == opponent) {

				float courtToleranceX = 0f;
				if (IsUserTeam () || GameControl.control.isMultiplayer) {
					courtToleranceX = Constants.playerUserTeamBallOutTreshold;
				} else {
					courtToleranceX = Constants.playerComputerTeamBallOutTreshold;
				}
				// Lower receiver precision widens the tolerance. For example, a receiver one point
				// below playerMaxPrecision adds one playerBallOutPrecisionDistanceCoef.
				courtToleranceX += Constants.playerBallOutPrecisionDistanceCoef * (Constants.playerMaxPrecision - receiver.precision);

				SidePoint ballDestSP = SidePoint.fromCourtPoint(ball.destination, side);
				// A destination still above the floor is recomputed at height 0 so the out test
				// uses the landing point.
				if (ballDestSP.vector.z > 0) {
					ballDestSP = ball.GetBallDestinationOnDesiredHeight(0f, side);
				}
		
				// Only the two side lines and the far end at y 0 are tested; a ball past either by
				// more than the tolerance is let go.
				if (ballDestSP.vector.x < (0 - courtToleranceX) || ballDestSP.vector.x > (9.0f + courtToleranceX) || ballDestSP.vector.y < (0 - courtToleranceX)) {
					skipDefence = true;
				}
			} 

			if (!skipDefence) {
				receiver.receptionType = DetermineReceptionType(receiver, ballDestAtHeight.toCourtPoint(side));
				receiver.GoToReceivingLocation(ballDestAtHeight, receiver.receptionType);
				nextHitter = receiver;
				currentRotation.MovePlayers(MovingPattern.PatternType.DEFENCING_SHOT, false);
				
			}

		} else if (newState == State.ATTACK_FIRST_BALL) {

			// DetermineSetter must come first: the setter is used below, and
			// SendQuickHitterToStartLocaion compares it with the rotation's setter.
			DetermineSetter();

			setter.setShotDecided = false;
			nextHitter = setter;
			if (IsUserTeam() && SetterAttack.DisplayAttackHint(this)) {
				hintManager.AddHint(Hint.HintType.ZONE2_SETTER_ATTACK);
			}

			SidePoint setactual = ball.GetBallDestinationOnDesiredHeight(Constants.playerSetShotDesiredHeight, side);

			//ideally setter should be withing ball destination
			if (setactual != null)
			{
				// Keeps the setter's target on this side of y = 9 when the set point would cross
				// the divide within x -1 to 10. For example, y 9.3 becomes 8.6.
				if (setactual.vector.y > 9 && setactual.vector.x > -1 && setactual.vector.x < 10) {
					setactual.vector.y = 8.6f;
				}

				setactual.Heading = -90;
				setter.SetDesiredDestination(setactual);
			}
			else
			{
				// When no point at set height exists, the setter's shot is marked decided and the
				// setter goes to bump instead.
				setter.setShotDecided = true;

				setter.receptionType = ReceptionType.BUMP;
				setter.GoToReceivingLocation(null, ReceptionType.BUMP);
			}

			SendQuickHitterToStartLocaion ();

			currentRotation.MovePlayers(MovingPattern.PatternType.ATTACK_FIRST_BALL, false);

		} else if (newState == State.ATTACK_SECOND_BALL) {

			Player attacker = null;

			// Without a payload, the attack stored earlier (for example by DetermineAttackType) is
			// kept.
			if (notification != null && notification.data != null ) {
				attack = Attack.GetByType ((Attack.AttackType)notification.data);
			}

			// When a pancake helper exists, it takes the place of the zone attacker in every
			// listed branch.
			if (pancakeHelper != null && attack.GetAttackType() == Attack.AttackType.UNORGANIZED_ATTACK) {
				attacker = pancakeHelper;
			} else if (attack.GetAttackType() == Attack.AttackType.ZONE1) {
				attacker = (pancakeHelper == null) ? currentRotation.attackerFromZone[1] : pancakeHelper;
				currentRotation.MovePlayers(MovingPattern.PatternType.ATACK_FROM_ZONE_1, false);
			} else if (attack.GetAttackType() == Attack.AttackType.ZONE2) {
				attacker = (pancakeHelper == null) ? currentRotation.attackerFromZone[2] : pancakeHelper ;
				currentRotation.MovePlayers(MovingPattern.PatternType.ATACK_FROM_ZONE_2, false);
			} else if (attack.GetAttackType() == Attack.AttackType.ZONE3_QUICKSET) {
				attacker = pancakeHelper == null ? currentRotation.attackerFromZone[3] : pancakeHelper ;
				currentRotation.MovePlayers(MovingPattern.PatternType.ATACK_FROM_ZONE_3, false);
			} else if (attack.GetAttackType() == Attack.AttackType.ZONE3_ALMA) {
				attacker = pancakeHelper == null ? currentRotation.attackerFromZone[3] : pancakeHelper ;
				currentRotation.MovePlayers(MovingPattern.PatternType.ATACK_FROM_ZONE_3_ALMA, false);
			} else if (attack.GetAttackType() == Attack.AttackType.ZONE4) {
				attacker = (pancakeHelper == null) ? currentRotation.attackerFromZone[4] : pancakeHelper ;
				currentRotation.MovePlayers(MovingPattern.PatternType.ATACK_FROM_ZONE_4, false);
			} else if (attack.GetAttackType() == Attack.AttackType.ZONE6) {
				attacker = (pancakeHelper == null) ? currentRotation.attackerFromZone[6]: pancakeHelper ;
				currentRotation.MovePlayers(MovingPattern.PatternType.ATACK_FROM_ZONE_6, false);
			} 

			nextHitter = attacker;


			// The ZONE3 quick set and alma attacks, and ZONE2_SETTER, skip this block, so no spike
			// or bump is requested here for them.
			if (attack == null
			    || attack.GetAttackType () == Attack.AttackType.UNORGANIZED_ATTACK
			    || attack.GetAttackType () == Attack.AttackType.ZONE1 
			    || attack.GetAttackType () == Attack.AttackType.ZONE2 
			    || attack.GetAttackType () == Attack.AttackType.ZONE4 
			    || attack.GetAttackType () == Attack.AttackType.ZONE6) {
				if (CanSpike (attacker)) {
					SidePoint spikeLocation;
					if (attacker.lefty) {
						spikeLocation = OffsetCalculator.GetLocationWithOffset (new SidePoint (attacker.X (), attacker.Y ()), 
							SidePoint.fromCourtPoint (ball.destination, side), ball, Constants.playerSpikeBallCollisionOffsetXLeftHand, Constants.playerSpikeBallCollisionOffsetY, PlayerMove.RotationType.RUN_TOWARD_BALL, side);
					} else {
						spikeLocation = OffsetCalculator.GetLocationWithOffset (new SidePoint (attacker.X (), attacker.Y ()), 
							SidePoint.fromCourtPoint (ball.destination, side), ball, Constants.playerSpikeBallCollisionOffsetXRightHand, Constants.playerSpikeBallCollisionOffsetY, PlayerMove.RotationType.RUN_TOWARD_BALL, side);
					}
					// As in ATTACK_FIRST_BALL, a spike point past y 9 within x -1 to 10 is pulled
					// back to 8.8.
					if (spikeLocation.vector.y > 9 && spikeLocation.vector.x > -1 && spikeLocation.vector.x < 10) {
						spikeLocation.vector.y = 8.8f;
					}
					Dictionary<Parameter.ParameterType, System.Object> parameters = new Dictionary<Parameter.ParameterType, object> ();
					parameters.Add (Parameter.ParameterType.DESTINATION, spikeLocation);
					attacker.SetDesiredState (Transition.SPIKE, parameters);
				} else {
					// A player who cannot reach a spike bumps instead and remains the next hitter.
					if (attacker != null) {
						attacker.receptionType = ReceptionType.BUMP;
						attacker.GoToReceivingLocation (null, ReceptionType.BUMP);
						nextHitter = attacker;
					}
				}
			}

		} else if (newState == State.PANCAKE) {

			//location helper for pancake case
			pancakeHelper = null;
			// Picks the active player nearest the ball destination, other than nextHitter, within
			// 20 units. If none is nearer, pancakeHelper stays null.
			float min_distance = 20.0f;
			foreach (Player p in currentRotation.activePlayers.Values) {
				if (p != nextHitter) {
					float dist = (p.transform.position - new Vector3(ball.destination.vector.x, ball.destination.vector.y, 0)).magnitude;
					if (dist < min_distance) {
						pancakeHelper = p;
						min_distance = dist;
					}
				}
			}

			// A helper already closer than the minimum help distance is kept without being moved.
			// A farther one is sent to a point beside the next hitter.
			if (min_distance >= Constants.playerPancakeMinHelpDistance) {
				SidePoint nextHitterPos = SidePoint.fromCourtPoint (ball.destination, side);
				float headingTowardBallNext = nextHitter.move.GetHeadingTowardBall ();
				float headingTowardBallNow = pancakeHelper.move.GetHeadingTowardBall ();
				bool clockwise = false;
				// Decides which way to swing from the two headings. For example, next 90 and now
				// 120 give a difference of 30, which is clockwise, so headingToGo is 30.
				if (headingTowardBallNext > 0 && headingTowardBallNext < 180) {
					if (headingTowardBallNow - headingTowardBallNext >= 0 && headingTowardBallNow - headingTowardBallNext < 180) {
						clockwise = true;
					}
				} else {
					if (headingTowardBallNext - headingTowardBallNow >= 0 && headingTowardBallNext - headingTowardBallNow < 180) {
						clockwise = true;
					}
				}

				float headingToGo;
				if (clockwise) {
					headingToGo = headingTowardBallNow - 90;
				} else {
					headingToGo = headingTowardBallNow + 90;
				} 

				SidePoint pancakePoint = nextHitter.DesiredLocation();
				if (pancakePoint == null) {
					pancakePoint = nextHitterPos;
				}

				// Uses the next hitter's target, or the ball destination when it has none, as the
				// centre for the helper's point.
				SidePoint pancakeDestination = GetPointWithDistanceAndHeading (pancakePoint, Constants.playerPancakeHelperDistance, headingToGo);
				pancakeHelper.SetDesiredDestination (pancakeDestination);
			}

			return;
		}

		this.state = newState;

	}

	public ReceptionType DetermineReceptionType (Player player, CourtPoint ballDestAtHeight) {

		// Hard receptions need ball speed over 5, the ball 0.2 to 0.7 to either side of the player
		// and -1.1 to 0.6 ahead, a 50 percent roll, and a heading delta below 25 either way.
		if (ball.HSpeed () > 5f) {
			// The ball is taken into the player's local frame, so positive x means the ball is to
			// the player's left, which gives HARD_RECEPTION_LEFT.
			Vector3 relativeBallLocation = player.transform.InverseTransformPoint (ballDestAtHeight.vector);
			if ((relativeBallLocation.x < 0.7f && relativeBallLocation.x > 0.2f) 
			    || (relativeBallLocation.x < -0.2f && relativeBallLocation.x > -0.7f)) {
				if (relativeBallLocation.y < 0.6f && relativeBallLocation.y > -1.1f 
				    && RandomGenerator.GetRange (0, 1, this, false) < 0.5) {
					float playerHeading = player.Heading ();
					float headingTowardBall = player.move.GetHeadingTowardBall ();
					float headingDelta = Mathf.DeltaAngle (playerHeading, headingTowardBall);
					if (Mathf.Abs (headingDelta) < 25) {
						if (relativeBallLocation.x > 0) {
							return ReceptionType.HARD_RECEPTION_LEFT;
						} else {
							return ReceptionType.HARD_RECEPTION_RIGHT;
						}
					}
				}
			}		
		}
		return ReceptionType.BUMP;
	}

	/// <summary>
	/// A heading of 0 points toward higher y and 90 toward higher x. For example, distance 2 at
	/// heading 90 moves (x, y) to (x + 2, y). The height is reset to 0.
	/// </summary>
	public SidePoint GetPointWithDistanceAndHeading(SidePoint original, float distance, float heading) {
		float x = Mathf.Sin (heading * Mathf.Deg2Rad) * distance;
		float y = Mathf.Cos (heading * Mathf.Deg2Rad) * distance;
		return new SidePoint (original.vector.x + x, original.vector.y + y, 0);
	}

	/// <summary>
	/// Precedence is the pancake helper, then the regular setter for a good reception, then the
	/// nearest free player, then a zone 2, 1 or 6 attacker. Setter can end null when none of these
	/// applies.
	/// </summary>
	public void DetermineSetter () {
		if (pancakeHelper != null) {
			setter = pancakeHelper;
			return;
		}

		SidePoint ballDestAtReceiveHeight = SidePoint.fromCourtPoint (ball.destination, side);
		Player regularSetter = currentRotation.GetSetter ();
		// The regular setter is used when they did not make the last touch, the reception is good,
		// and the destination lies inside x 0 to 6.5 and y 5.8 to 8.99.
		if (regularSetter != ball.lastTouchedBy && IsGoodReception () && ballDestAtReceiveHeight.vector.y > 5.8f && ballDestAtReceiveHeight.vector.y < 8.99f
			&& ballDestAtReceiveHeight.vector.x > 0 && ballDestAtReceiveHeight.vector.x < 6.5) {
			setter = regularSetter;
		} else {
			setter = null;
			float min_distance = 100f;
			foreach (Player p in currentRotation.activePlayers.Values) {
				if (p == ball.lastTouchedBy) {
					continue;
				}
				if (p.StateID() == PlayerStateID.IDLE || p.StateID() == PlayerStateID.RUN) {
					float dist = (p.transform.position - new Vector3(ball.destination.vector.x, ball.destination.vector.y, 0)).magnitude;
					if (p == regularSetter) {
						// The regular setter gets one unit of distance as a bonus. For example,
						// 2.5 counts as 1.5 and beats another player at 2.0.
						dist--;
					}
					if (dist < min_distance) {
						setter = p;
						min_distance = dist;
					}
				}
			}
			if (setter == null) {
				//when all receiving players are close to the ball, use attackers from specified zones
				if (currentRotation.attackerFromZone[2] != null && currentRotation.attackerFromZone[2] != ball.lastTouchedBy) {
					setter = currentRotation.attackerFromZone[2];
				} else if (currentRotation.attackerFromZone[1] != null && currentRotation.attackerFromZone[1] != ball.lastTouchedBy) {
					setter = currentRotation.attackerFromZone[1];
				} else if (currentRotation.attackerFromZone[6] != null && currentRotation.attackerFromZone[6] != ball.lastTouchedBy) {
					setter = currentRotation.attackerFromZone[6];
				}
			}
		}
	}

	public void DetermineReceiver (SidePoint ballDestAtHeight) {
		receiver = null;
		float min_distance = 100f;
		foreach (Player p in currentRotation.activePlayers.Values) {
			// Early in a point, before matchPointDurationForSetterToReceiveBalls has passed, the
			// rotation's setter never receives.
			if (match.pointDuration < Constants.matchPointDurationForSetterToReceiveBalls && p == currentRotation.GetSetter()) {
				continue;
			}

			if (p.StateID() == PlayerStateID.IDLE || p.StateID() == PlayerStateID.RUN) {
				// Distance is measured from the offset point GetOffsetPoint2 gives for the
				// player's position and heading. The height is copied from the ball, so only
				// horizontal distance counts. Receiver stays null if no idle or running player
				// qualifies.
				SidePoint playerDestAtHeight = OffsetCalculator.GetOffsetPoint2 (new Vector3(p.X(), p.Y(), 0), p.Heading(), 0f, 0.6f);
				float dist = (ballDestAtHeight.vector - 
					new Vector3(playerDestAtHeight.vector.x, playerDestAtHeight.vector.y, ballDestAtHeight.vector.z)).magnitude;
				if (dist < min_distance) {
					receiver = p;
					min_distance = dist;
				}
			}
		}

	}

	/// <summary>
	/// Each check can refuse the spike: a pancake helper or the libero, a player not idle, a
	/// position too far forward, a distance outside the window, or too little ball time. True
	/// results only when the ball takes longer to arrive than the attacker needs to run.
	/// </summary>
	public bool CanSpike (Player attacker) {

		bool res = false;

		if (attacker == pancakeHelper)
			return false;

		if (attacker == f_libero)
			return false;

		if (attacker.StateID() != PlayerStateID.IDLE) {
			return false;
		}

		// The attacker must be more than 1 unit behind the ball in side y. For example, at y 6.5
		// with the ball at 7.2, 7.5 >= 7.2 refuses the spike.
		if (attacker.Y() + 1 >= SidePoint.fromCourtPoint(ball.destination, side).vector.y) {
			return false;
		}
		
		float playerDestDistance = (attacker.transform.position - 
		                       new Vector3(ball.destination.vector.x, ball.destination.vector.y, 0)).magnitude;
		if (playerDestDistance <= Constants.playerSpikeMinDistanceToSpike + attacker.move.defaultAccelerationTime) {
			return false;
		}
		
		if (playerDestDistance >= Constants.playerSpikeMaxDistanceToSpike ) {
			
			return false;
		} 

		// With less than 1.04 s of ball travel left, the spike is refused even if the run would be
		// short.
		if (ball.remainingTravelingTime < 0.8f + 0.24f) {
			return false;
		} 
		if (ball.remainingTravelingTime > attacker.move.GetTravellingTimeWithoutBraking (playerDestDistance, Constants.playerSpikeSpeedCoef)) {
			res = true;
		} else {
			return false;
		}

		return res;
	}

	public CourtPoint GetSecondBallDestination (Attack attack, Player setter) {

		float chanceToGoulin = RandomGenerator.GetRange (0, 1, this, false);

		// The error chance is 0.0016 × (6 − precision). For example, precision 5 gives 0.0016 and
		// precision 1 gives 0.008.
		float gouilinProbabilityWithPrecission = 0.0016f + 0.0016f * (5 - setter.precision);
		if (chanceToGoulin < gouilinProbabilityWithPrecission) {
			return ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_ERROR, setter, false, false, false);
		}

		if (attack.GetAttackType () == Attack.AttackType.ZONE1) {
			if (currentRotation.attackerFromZone[1].lefty) {
				return ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_TO_ATTACK_ZONE_1_LEFT_HAND, setter, false, false, false);
			} else {
				return ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_TO_ATTACK_ZONE_1_RIGHT_HAND, setter, false, false, false);
			}
		} else if (attack.GetAttackType () == Attack.AttackType.ZONE2) {
			if (currentRotation.attackerFromZone[2].lefty) {
				return ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_TO_ATTACK_ZONE_2_LEFT_HAND, setter, false, false, false);
			} else {
				return ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_TO_ATTACK_ZONE_2_RIGHT_HAND, setter, false, false, false);
			}
		} else if (attack.GetAttackType () == Attack.AttackType.ZONE2_SETTER && setter.StateID () == PlayerStateID.SETTERDUMP) {
			return ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_SETTER_ATTACK, setter, false, false, false);
		} else if (attack.GetAttackType () == Attack.AttackType.ZONE3_QUICKSET) {
			// If no quick set was planned, a right-handed regular quick-set location is drawn
			// instead.
			if (quickSetBallLocation == null) {
				SidePoint sp = SidePoint.fromCourtPoint (ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_REGULAR_QUICK_SET_RIGHT, setter, false, false, false), side);
				return sp.toCourtPoint (side);
			}
			return quickSetBallLocation.toCourtPoint (side);
		} else if (attack.GetAttackType () == Attack.AttackType.ZONE3_ALMA) {
			if (almaBallLocation == null) {
				SidePoint sp = SidePoint.fromCourtPoint (ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_QUICK_SET_ALMA, setter, false, false, false), side);
				return sp.toCourtPoint (side);
			}
			return almaBallLocation.toCourtPoint (side);
		} else if (attack.GetAttackType () == Attack.AttackType.ZONE4) {
			if (currentRotation.attackerFromZone[4].lefty) {
				return ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_TO_ATTACK_ZONE_4_LEFT_HAND, setter, false, false, false);
			} else {
				return ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_TO_ATTACK_ZONE_4_RIGHT_HAND, setter, false, false, false);
			}
		} else if (attack.GetAttackType () == Attack.AttackType.ZONE6) {
			if (currentRotation.attackerFromZone[6].lefty) {
				return ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_TO_ATTACK_ZONE_6_LEFT_HAND, setter, false, false, false);
			} else {
				return ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SECOND_BALL_TO_ATTACK_ZONE_6_RIGHT_HAND, setter, false, false, false);
			}
		}

		return null;

	}

	/// <summary>
	/// A user pick wins with three exceptions. A setter attack the AI rates at probability 0 is
	/// replaced by the AI's choice. A quick set becomes an alma, or an alma becomes a quick set,
	/// when the zone 3 hitter has already decided the other way. Without a user pick,
	/// Attack.GetAttack chooses.
	/// </summary>
	public void DetermineAttackType (bool setShot) {
		if (userSelectedAttack != null) {
			if (userSelectedAttack.GetAttackType() == Attack.AttackType.ZONE2_SETTER && userSelectedAttack.GetAttackProbability (this, setShot) == 0.0f) {
				attack = Attack.GetAttack (this, setShot);
			} else if (userSelectedAttack.GetAttackType () == Attack.AttackType.ZONE3_QUICKSET
				&& currentRotation.attackerFromZone[3] != null
				&& currentRotation.attackerFromZone[3].StateID() == PlayerStateID.QUICKSET
				&& ((PlayerStateQuickSet)currentRotation.attackerFromZone[3].State()).almaDecided 
				&& ((PlayerStateQuickSet)currentRotation.attackerFromZone[3].State()).goesToAlma){

				attack = new Alma ();
			} else if (userSelectedAttack.GetAttackType () == Attack.AttackType.ZONE3_ALMA
				&& currentRotation.attackerFromZone[3] != null
				&& currentRotation.attackerFromZone[3].StateID() == PlayerStateID.QUICKSET
				&& ((PlayerStateQuickSet)currentRotation.attackerFromZone[3].State()).almaDecided 
				&& !((PlayerStateQuickSet)currentRotation.attackerFromZone[3].State()).goesToAlma){

				attack = new QuickSet ();
			} else {
				attack = userSelectedAttack;
			}
		} else {
			attack = Attack.GetAttack (this, setShot);
		}
	}

	public bool BallOnOurHalf () {
		
		// A ball exactly at y 9 counts for neither team.
		if ((ball.transform.position.y > 9 && side == Court.Side.UP) 
			||(ball.transform.position.y < 9 && side == Court.Side.DOWN)) {
			return true;
		} else {
			return false;
		}
	}

	public bool LocationOnOurHalf (CourtPoint cp) {
		
		if ((cp.vector.y > 9 && side == Court.Side.UP) 
			||(cp.vector.y < 9 && side == Court.Side.DOWN)) {
			return true;
		} else {
			return false;
		}
	}

	public float avgHeight, avgPrecision, avgAgility, avgSpikeHeight, avgBlockHeight, avgStrength;

	/// <summary>
	/// avgStrength is a weighted sum of the five averages. For example, averages of height 1.9,
	/// block 3.1, spike 3.3, precision 4 and agility 4 give about 6.56. With no players the five
	/// averages end at 0 and avgStrength keeps its earlier value.
	/// </summary>
	public static float CalculateTeamsAvg(Team t) {
		t.avgHeight = 0;
		t.avgPrecision = 0;
		t.avgAgility = 0;
		t.avgSpikeHeight = 0;
		t.avgBlockHeight = 0;

		foreach (Player p in t.players) {
			t.avgHeight += p.height;
			t.avgPrecision += p.precision;
			t.avgAgility += p.agility;
			t.avgSpikeHeight += p.spikeHeight;
			t.avgBlockHeight += p.blockHeight;
		}
		int c = t.players.Count;
		if (c > 0) {
			t.avgHeight /= c;
			t.avgPrecision /= c;
			t.avgAgility /= c;
			t.avgSpikeHeight /= c;
			t.avgBlockHeight /= c;

			t.avgStrength = -18 + 3.9f * t.avgHeight + 1.8f * t.avgBlockHeight + 2.5f * t.avgSpikeHeight
			                + 0.25f * t.avgPrecision + 0.58f * t.avgAgility;
		}
		return t.avgStrength;
	}
}
