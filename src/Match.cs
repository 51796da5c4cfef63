/*
 * Runs a volleyball match as a state machine that advances on Unity's fixed update. SetState
 * records each new Match.State and sets matching Team states on both teams. Each fixed step
 * advances timers, fires automatic transitions (match start, computer serve, next point after the
 * celebration, end of match), then steps both teams. Touches reach UpdateInput, which turns court
 * positions into serve, block, attack-zone or attack-destination choices; these are posted through
 * NotificationCenter, or sent through messagesHandler in multiplayer. A finished point goes
 * through HandleEndOfPoint to a score and splash update, then to a delayed coroutine that records
 * the winner, stars and stats; a line-call challenge can reverse the point.
 */
using System.Collections;
using UnityEngine;
using Photon.Pun;
using UnityEngine.UI;

public class Match : MonoBehaviour 
{
	/// <summary>
	/// Current phase. SetState normally writes it after running a transition, but
	/// OnChallengeAnimationStarted and IsMatchInterrupted assign END_OF_POINT directly, without
	/// SetState's side effects.
	/// </summary>
	public Match.State state;
	public Splash splash;
	private StatManager statManager;
	public StarManager starManager;
	private ChallengeManager challengeManager;
	public HintManager hintManager { get; private set; }
	private bool matchPointMessageSent = false;

	public Ball ball;
	public ShotControl shotControl;

	public Team userTeam;
	public Team opponentTeam;

	/// <summary>
	/// START_OF_MATCH compares this with userTeam to choose which start-of-point event to post; its
	/// id and its opponent's id go into the stored match record.
	/// </summary>
	public Team whoIsServingFirst;

	/// <summary>
	/// Besides SetState, IsMultiplayerDisconnected, DetermineRandomPointWinner and
	/// OnChallengeAnimationStarted overwrite this, so it can change while a point is being
	/// resolved.
	/// </summary>
	public Team pointWinner;
	public Team pointLoser;
	/// <summary>
	/// Compared with pointWinner when a point starts; a difference means the serve changed hands,
	/// which triggers the winner's rotation.
	/// </summary>
	public Team previousPointWinner;
	public Team matchWinner;

	/// <summary>
	/// The int value of this enum is passed to StatManager.InsertMatchInfo, so the numbers must
	/// stay stable.
	/// </summary>
	public enum MatchType { SINGLE = 1, TOURNAMENT = 2 }
	public Match.MatchType type;
	public MatchInfo matchInfo;

	/// <summary>
	/// Seconds since the last SetState. SetWaitSplash(false) and IsMatchInterrupted also reset it;
	/// the celebration and end-of-match timing in FixedUpdateInternal read it.
	/// </summary>
	public float stateDuration;
	/// <summary>
	/// Reset when either team serves.
	/// </summary>
	public float pointDuration;
	/// <summary>
	/// Reset when the user serves or the user's third ball is hit.
	/// </summary>
	public float pointDurationSinceLastUserShot;

	public Sound sound;

	public GameBackButton gameBackButton1;
	public GameBackButton gameBackButton2;

	public GameObject ServeTimePanel;
	public Image ServeImage;
	public Text ServeTimeText;
	/// <summary>
	/// Ensures the wait-for-opponent splash is shown once and hidden once, rather than on every
	/// fixed step.
	/// </summary>
	private bool isWaitSplashActive = false;

	public MessagesHandler messagesHandler;
	public string message;
	/// <summary>
	/// Counts fixed steps. In multiplayer it only advances after the match is ready.
	/// </summary>
	public int currFrame { get; set; }

	/// <summary>
	/// Values are set explicitly and are not in declaration order, so comparing states by their
	/// numbers does not follow the game flow.
	/// </summary>
	public enum State 
	{
		START_OF_MATCH = 1,
		USER_TEAM_STARTS_POINT = 2,
		COMPUTER_TEAM_STARTS_POINT = 3,

		USER_TEAM_SERVING = 4,
		COMPUTER_TEAM_SERVING = 5,
		
		USER_TEAM_SERVED = 6,
		COMPUTER_TEAM_SERVED = 7,

		USER_TEAM_HIT_FIRST_BALL = 8,
		USER_TEAM_HIT_SECOND_BALL = 9,
		COMPUTER_TEAM_HIT_FIRST_BALL = 10,
		COMPUTER_TEAM_HIT_SECOND_BALL = 11,
		USER_TEAM_HIT_THIRD_BALL = 12,
		COMPUTER_TEAM_HIT_THIRD_BALL = 13,

		USER_TEAM_BLOCK = 14,
		COMPUTER_TEAM_BLOCK = 15,

		USER_TEAM_GOES_TO_QUICKSET = 29,
		COMPUTER_TEAM_GOES_TO_QUICKSET = 30,

		NET_COLLISION_BOUNCES_BACK = 16,
		NET_COLLISION_TIPS_OVER = 17,
		END_OF_POINT = 18,
		END_OF_MATCH = 19,

		USER_CHOSE_DEFENCE_ZONE = 20,
		USER_CHOSE_ATTACK_ZONE = 21,
		USER_CHOSE_ATTACK_DESTINATION = 22,
		USER_TEAM_PANCAKE = 23,
		COMPUTER_TEAM_PANCAKE = 24,
		USER_TEAM_HIT_BALL_OVER_THE_NET = 25,
		COMPUTER_TEAM_HIT_BALL_OVER_THE_NET = 26,

		USER_TEAM_ATTACK_ZONE_DETERMINED = 28,   
		MULTIPLAYER_CHOSE_DEFENCE_ZONE = 31,
		MULTIPLAYER_CHOSE_ATTACK_ZONE = 32,
		MULTIPLAYER_CHOSE_ATTACK_DESTINATION = 33
	}

	/// <summary>
	/// GameObject.Find looks objects up by exact name. The scene must contain "Ball",
	/// "HintManager", "StatManager" and "ChallengeManager", or the GetComponent calls throw.
	/// </summary>
	private void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		ball = GameObject.Find ("Ball").GetComponent<Ball> ();
		hintManager = GameObject.Find ("HintManager").GetComponent<HintManager> ();
		statManager = GameObject.Find ("StatManager").GetComponent<StatManager> ();
		challengeManager = GameObject.Find ("ChallengeManager").GetComponent<ChallengeManager> ();
	}

	private void Start()
	{
		// Multiplayer only: turns on message handling and sets the random generator's log path
		// before the first fixed step.
		if (GameControl.control.isMultiplayer)
		{
			RandomGenerator.SetLogFilePath ();
			messagesHandler.enabled = true;
		}
	}

	private void FixedUpdate()
	{
		// Incoming messages are processed on every step, even before the match is ready. Nothing
		// else runs until messagesHandler reports the match ready.
		if (GameControl.control.isMultiplayer) 
		{
			messagesHandler.ProcessMessages ();
			if (!isMatchReady)
				return;
		}
		
		FixedUpdateInternal ();
		
		// The update order depends on team ids, not on which team belongs to the local user, so
		// both peers step the two teams in the same order.
		if (userTeam.id < opponentTeam.id) {
			userTeam.FixedUpdateExternal ();
			opponentTeam.FixedUpdateExternal ();
		} else {
			opponentTeam.FixedUpdateExternal ();
			userTeam.FixedUpdateExternal ();
		}

		currFrame++;
	}

	private void FixedUpdateInternal()
	{
		// While the computer team waits to serve and a challenge is active, the timers stop. This
		// keeps the computer serve delay from running out during a challenge.
		if (state == Match.State.COMPUTER_TEAM_STARTS_POINT && challengeManager.IsActive ())
		{
		} else 
		{
			stateDuration += Time.deltaTime;
			pointDuration += Time.deltaTime;
			pointDurationSinceLastUserShot += Time.deltaTime;
		}

		// Posts the start-of-point event on every step while the state is still START_OF_MATCH;
		// the event's handling is what moves the state on.
		if (state == Match.State.START_OF_MATCH)
		{
			if(userTeam == whoIsServingFirst)
			{
				NotificationCenter.Instance().PostNotification (this, Event.USER_TEAM_STARTS_POINT);
			}
			else
			{
				NotificationCenter.Instance().PostNotification (this, Event.COMPUTER_TEAM_STARTS_POINT);
			}
		}

		// The automatic computer serve is single-player only and waits
		// Constants.matchComputerTeamServingTime seconds in this state.
		if (state == Match.State.COMPUTER_TEAM_STARTS_POINT && !GameControl.control.isMultiplayer && stateDuration >= Constants.matchComputerTeamServingTime)
		{
			//Computer team never uses shot control, always serves to a zero point
			NotificationCenter.Instance().PostNotification (this, Event.COMPUTER_TEAM_SERVING, getComputerTeamServeDestination());
		}

		if (GameControl.control.isMultiplayer)
		{
			// Example: with a 0.02 s fixed step the delay is (7 + 2) × 0.02 = 0.18 s. Once the
			// ball will land sooner than that, hints that invite a touch are removed, because
			// UpdateInput rejects touches that late.
			double touchDelay = GetTouchDelay ();

			if (state == Match.State.COMPUTER_TEAM_HIT_FIRST_BALL || state == Match.State.COMPUTER_TEAM_GOES_TO_QUICKSET)
			{
				if (ball.remainingTravelingTime < touchDelay)
				{
					hintManager.RemoveBlockHints ();
					hintManager.RemoveBallDestinationHint ();
				}
			}

			if (userTeam.state == Team.State.ATTACK_FIRST_BALL && ball.remainingTravelingTime < touchDelay)
			{
				hintManager.RemoveAttackChoiceHints ();
			}


			if (userTeam.state == Team.State.ATTACK_SECOND_BALL && ball.remainingTravelingTime < touchDelay)
			{
				hintManager.RemoveBallDestinationHint ();
			}
		}

		// In multiplayer the point is not settled until the other peer reports it finished. Until
		// then the step returns early and shows the wait splash. If the two peers name different
		// winners, the shared seed decides and the point is handled again.
		if (state == Match.State.END_OF_POINT)
		{
			// waiting for second player to finish animation
			if (GameControl.control.isMultiplayer)
			{
				if (!IsMultiplayerDisconnected ())
				{
					if (!isOppFinishPoen )
					{
						SetWaitSplash (true);	
						return;
					} else if(receivedPointWinnerId != pointWinner.id)
					{
						// Restarting stateDuration restarts the celebration timing for the
						// re-decided point. It also lets the stateDuration <= Time.deltaTime check
						// below pass in this same step.
						stateDuration = 0f;
						DetermineRandomPointWinner ();
						HandleEndOfPoint (pointWinner);
					}
				}
				SetWaitSplash (false);
			}

			// IsMultiplayerDisconnected also sets pointWinner to the team still connected, so the
			// code below reads the winner it chose.
			if (matchInfo.result.IsEndOfMatch() || GameControl.control.isMultiplayer && IsMultiplayerDisconnected()) 
			{
				// A successful user challenge on the deciding point waits at least 0.2 s and until
				// the challenge buttons are gone before the match ends. A successful computer
				// challenge reopens the match when its replay starts, so the match does not end here.
				if (Settings.challengeUse () && challengeManager.challengeOportunity && challengeManager.goodChallenge) {
					if (challengeManager.loserId == userTeam.id && stateDuration > 0.2f && !challengeManager.ChallengeButtonsActive ()) {
						matchWinner = pointWinner;
						NotificationCenter.Instance().PostNotification(this, Event.END_OF_MATCH);
					}
				} else if (stateDuration <= Time.deltaTime) {
					if (GameControl.control.isMultiplayer && IsMultiplayerDisconnected ()) {
						HandleEndOfPoint (pointWinner);
					}
					matchWinner = pointWinner;
					NotificationCenter.Instance().PostNotification(this, Event.END_OF_MATCH);
				}
			}
		}
		
		// After the celebration time, a finished match stops here. A disconnect ends the match.
		// Otherwise the next point starts unless a challenge is running; the point winner serves.
		if (state == Match.State.END_OF_POINT && stateDuration >= Constants.matchCelebrationTime)
		{
			if (matchInfo.result.IsEndOfMatch())
			{
				return;
			}
			if(GameControl.control.isMultiplayer && IsMultiplayerDisconnected())
			{
				HandleEndOfPoint (pointWinner);
				matchWinner = pointWinner;
				NotificationCenter.Instance().PostNotification(this, Event.END_OF_MATCH);
				return;
			}

			// While a challenge is active the next point is held back; this is checked again on
			// each step until the challenge ends.
			if (Settings.challengeUse() && challengeManager.IsActive())
			{
				//Do nothing
			}
			else
			{
				// Clears the ball, the chosen next hitters and every random increment, so each
				// point starts from the same random offsets.
				ball.Reset ();
				opponentTeam.nextHitter = null;
				userTeam.nextHitter = null;
				resetRandomSeedIncrements ();
				if(userTeam == pointWinner)
				{
					NotificationCenter.Instance().PostNotification (this, Event.USER_TEAM_STARTS_POINT);
				}
				else
				{
					NotificationCenter.Instance().PostNotification (this, Event.COMPUTER_TEAM_STARTS_POINT);
				}
			}
		}
	}

	/// <summary>
	/// Runs the side effects of moving to newState, then stores it and zeroes stateDuration. Cases
	/// that return early leave both state and stateDuration unchanged.
	/// </summary>
	public void SetState (Match.State newState, Notification notification)
	{
		switch(newState) 
		{
			case Match.State.START_OF_MATCH :
				statManager.HandleMatchStart(Id(), userTeam);
				statManager.HandleMatchStart(Id(), opponentTeam);
				// Volume starts at zero; HandleEndOfPointOnScreen later raises it with the match's
				// progress.
				sound.SetVolume (0f);
				RefreshResult ();
				// Tutorial games skip persistence. The database record is inserted only if
				// missing, so resuming a saved match does not create a second row.
				if (!GameControl.control.isTutorialGame)
				{
					if(!statManager.MatchExistsInDB (Id()))
					{
						statManager.InsertMatchInfo(Id(), whoIsServingFirst.id, whoIsServingFirst.opponent.id, (int)type, matchInfo.pointsInSet, matchInfo.nrOfSets);
					}
					matchInfo.Save();
				}
				break;
			case Match.State.USER_TEAM_STARTS_POINT :
				ball.lastTouchedBy = null;
				// Side-out: the team that just won the serve rotates. Example: the opponent won
				// the last point and the user won this one, so the user rotates. The saved value
				// is currentRotationNr - 1, so rotation 3 is stored as 2.
				if (previousPointWinner != null && previousPointWinner != pointWinner)
				{
					pointWinner.ChangeRotation ();
					matchInfo.userTeamCurrentRotation = pointWinner.currentRotationNr - 1;
					matchInfo.previousPointWinner = matchInfo.pointWinner;
					matchInfo.Save ();
				}
				// The libero check needs a point winner; on the first point of a match pointWinner
				// is still null.
				if (pointWinner != null)
				{
					userTeam.currentRotation.CheckLibero (pointWinner, matchInfo.useLibero);
					opponentTeam.currentRotation.CheckLibero (pointWinner, matchInfo.useLibero);
				}
				previousPointWinner = pointWinner;
				hintManager.RemoveBallDestinationHint ();
				hintManager.AddHint (Hint.HintType.OPPONENT_FIELD, null, 0f);
				userTeam.SetState(Team.State.START_OF_POINT_SERVING, notification);
				opponentTeam.SetState(Team.State.START_OF_POINT_RECEIVING_SERVE, notification);
				if (GameControl.control.isMultiplayer)
				{
					messagesHandler.InitAllTouches();
				}
				break;
			case Match.State.COMPUTER_TEAM_STARTS_POINT :
				if (GameControl.control.isMultiplayer)
				{
					messagesHandler.InitAllTouches();
					// When the opponent serves in multiplayer, this peer also reports that it is
					// ready.
					messagesHandler.SendPlayerReady();
				}
				ball.lastTouchedBy = null;
				if (previousPointWinner != null && previousPointWinner != pointWinner)
				{
					pointWinner.ChangeRotation ();
					matchInfo.opponentTeamCurrentRotation = pointWinner.currentRotationNr - 1;
					matchInfo.previousPointWinner = matchInfo.pointWinner;
					matchInfo.Save ();
				}
				if (pointWinner != null)
				{
					opponentTeam.currentRotation.CheckLibero (pointWinner, matchInfo.useLibero);
					userTeam.currentRotation.CheckLibero (pointWinner, matchInfo.useLibero);
				}
				previousPointWinner = pointWinner;
				hintManager.RemoveBallDestinationHint ();
				opponentTeam.SetState(Team.State.START_OF_POINT_SERVING, notification);
				userTeam.SetState(Team.State.START_OF_POINT_RECEIVING_SERVE, notification);
				break;
			case Match.State.USER_TEAM_SERVING :
				hintManager.RemoveHints (Hint.HintType.OPPONENT_FIELD);
				userTeam.SetState(Team.State.SERVING, notification);
				break;
			case Match.State.COMPUTER_TEAM_SERVING :
				opponentTeam.SetState(Team.State.SERVING, notification);
				break;
			case Match.State.USER_TEAM_SERVED :
				pointDuration = 0f;
				pointDurationSinceLastUserShot = 0f;
				userTeam.SetState(Team.State.PREPARING_BASIC_DEFENCE, notification);
				opponentTeam.SetState(Team.State.DEFENCING_SHOT, notification);
				break;
			case Match.State.COMPUTER_TEAM_SERVED :
				pointDuration = 0f;
				opponentTeam.SetState(Team.State.PREPARING_BASIC_DEFENCE, notification);
				userTeam.SetState(Team.State.DEFENCING_SHOT, notification);
				break;
			case Match.State.USER_TEAM_HIT_FIRST_BALL :
				// A reception attempt is counted only when the ball being played came from a
				// serve.
				if (opponentTeam.lastTouchedByState == PlayerStateID.SPIKESERVE || opponentTeam.lastTouchedByState == PlayerStateID.GROUNDSERVE) 
				{
					statManager.AddStatEvent (Id(), StatEvent.RECEPTION_ATTEMPT, ball.lastTouchedBy, 1f);
				}
				// If the first touch sends the ball straight over the net, it counts as a
				// reception error and the opponent switches to defending the shot.
				if(ball.DestinationSide() == opponentTeam.side)
				{
					userTeam.SetState(Team.State.PREPARING_BASIC_DEFENCE, notification);
					opponentTeam.SetState(Team.State.DEFENCING_SHOT, notification);
					statManager.AddStatEvent (Id(), StatEvent.RECEPTION_ERROR, ball.lastTouchedBy, 1f);
				}
				else 
				{
					hintManager.RemoveBallDestinationHint ();
					hintManager.AddHint (Hint.HintType.OPPONENT_FIELD, null, 0f);
					userTeam.SetState(Team.State.ATTACK_FIRST_BALL, notification);
				}
				break;
			case Match.State.COMPUTER_TEAM_HIT_FIRST_BALL :
				if (userTeam.lastTouchedByState == PlayerStateID.SPIKESERVE || userTeam.lastTouchedByState == PlayerStateID.GROUNDSERVE) 
				{
					statManager.AddStatEvent (Id(), StatEvent.RECEPTION_ATTEMPT, ball.lastTouchedBy, 1f);
				}
				if(ball.DestinationSide() == userTeam.side)
				{
					hintManager.RemoveBlockHints ();
					hintManager.RemoveBallDestinationHint ();
					statManager.AddStatEvent (Id(), StatEvent.RECEPTION_ERROR, ball.lastTouchedBy, 1f);
					// The stored match state becomes COMPUTER_TEAM_HIT_THIRD_BALL, so later checks
					// treat the ball as an attack coming at the user.
					newState = Match.State.COMPUTER_TEAM_HIT_THIRD_BALL;
					opponentTeam.SetState(Team.State.PREPARING_BASIC_DEFENCE, notification);
					userTeam.SetState(Team.State.DEFENCING_SHOT, notification);
				}
				else 
				{
					opponentTeam.SetState(Team.State.ATTACK_FIRST_BALL, notification);
				}
				break;
			case Match.State.USER_TEAM_HIT_SECOND_BALL :
				hintManager.RemoveAttackHints ();
				userTeam.SetState(Team.State.ATTACK_SECOND_BALL, notification);
				opponentTeam.SetState(Team.State.PREPARING_DEFENCE_FROM_SPECIFIC_ZONE, notification);
				break;
			// Removes attack hints only; the match state is left unchanged.
			case Match.State.USER_TEAM_ATTACK_ZONE_DETERMINED :
				hintManager.RemoveAttackHints ();
				return;
			case Match.State.COMPUTER_TEAM_HIT_SECOND_BALL :
				hintManager.RemoveBlockHints ();
				hintManager.RemoveBallDestinationHint ();
				opponentTeam.SetState(Team.State.ATTACK_SECOND_BALL, notification);
				userTeam.SetState(Team.State.PREPARING_DEFENCE_FROM_SPECIFIC_ZONE, notification);
				break;
			case Match.State.USER_CHOSE_DEFENCE_ZONE :
				hintManager.RemoveBlockHints ();
				userTeam.SetState(Team.State.USER_CHOSE_DEFENCE_ZONE, notification);
				break;
			case Match.State.MULTIPLAYER_CHOSE_DEFENCE_ZONE :
				opponentTeam.SetState(Team.State.MULTIPLAYER_CHOSE_DEFENCE_ZONE, notification);
				break;
			case Match.State.USER_CHOSE_ATTACK_ZONE :
				userTeam.SetState(Team.State.USER_CHOSE_ATTACK_ZONE, notification);
				break;
			case Match.State.MULTIPLAYER_CHOSE_ATTACK_ZONE :
				opponentTeam.SetState(Team.State.MULTIPLAYER_CHOSE_ATTACK_ZONE, notification);
				break;
			case Match.State.USER_CHOSE_ATTACK_DESTINATION :
				hintManager.RemoveHints (Hint.HintType.OPPONENT_FIELD);
				userTeam.SetState(Team.State.USER_CHOSE_ATTACK_DESTINATION, notification);
				break;
			case Match.State.MULTIPLAYER_CHOSE_ATTACK_DESTINATION :
				opponentTeam.SetState(Team.State.MULTIPLAYER_CHOSE_ATTACK_DESTINATION, notification);
				break;
			case Match.State.USER_TEAM_HIT_THIRD_BALL :
				// An attack attempt is counted only when the last touch was a spike, quick set or
				// setter dump.
				if (ball.lastTouchedByState == PlayerStateID.SPIKE || ball.lastTouchedByState == PlayerStateID.QUICKSET || ball.lastTouchedByState == PlayerStateID.SETTERDUMP) 
				{
					statManager.AddStatEvent (Id (), StatEvent.ATTACK_ATTEMPT, ball.lastTouchedBy, 1f);
				}
				pointDurationSinceLastUserShot = 0f;
				userTeam.SetState(Team.State.PREPARING_BASIC_DEFENCE, notification);
				opponentTeam.SetState(Team.State.DEFENCING_SHOT, notification);
				break;
			case Match.State.COMPUTER_TEAM_HIT_THIRD_BALL :
				if (ball.lastTouchedByState == PlayerStateID.SPIKE || ball.lastTouchedByState == PlayerStateID.QUICKSET || ball.lastTouchedByState == PlayerStateID.SETTERDUMP) 
				{
					statManager.AddStatEvent(Id(), StatEvent.ATTACK_ATTEMPT, ball.lastTouchedBy, 1f);
				}
				opponentTeam.SetState(Team.State.PREPARING_BASIC_DEFENCE, notification);
				userTeam.SetState(Team.State.DEFENCING_SHOT, notification);
				break;
			case Match.State.USER_TEAM_HIT_BALL_OVER_THE_NET:
				userTeam.SetState(Team.State.PREPARING_BASIC_DEFENCE, notification);
				opponentTeam.SetState(Team.State.DEFENCING_SHOT, notification);
				break;
			case Match.State.COMPUTER_TEAM_HIT_BALL_OVER_THE_NET:
				opponentTeam.SetState(Team.State.PREPARING_BASIC_DEFENCE, notification);
				userTeam.SetState(Team.State.DEFENCING_SHOT, notification);
				break;
			case Match.State.USER_TEAM_BLOCK :
				// A block that sends the ball back to the blocking side keeps that team defending;
				// otherwise the teams swap to defence and preparation as after any shot over the
				// net.
				if (ball.DestinationSide() == userTeam.side)
				{
					userTeam.SetState(Team.State.DEFENCING_SHOT, notification);
				} else {
					userTeam.SetState(Team.State.PREPARING_BASIC_DEFENCE, notification);
					opponentTeam.SetState(Team.State.DEFENCING_SHOT, notification);
				}
				break;
			case Match.State.COMPUTER_TEAM_BLOCK :
				if (ball.DestinationSide() == opponentTeam.side)
				{
					opponentTeam.SetState(Team.State.DEFENCING_SHOT, notification);
				} else {
					opponentTeam.SetState(Team.State.PREPARING_BASIC_DEFENCE, notification);
					userTeam.SetState(Team.State.DEFENCING_SHOT, notification);
				}
				break;
			case Match.State.USER_TEAM_GOES_TO_QUICKSET : 
				opponentTeam.SetState(Team.State.PREPARING_DEFENCE_FROM_QUICK_SET, notification);
				break;
			case Match.State.COMPUTER_TEAM_GOES_TO_QUICKSET :
				userTeam.SetState(Team.State.PREPARING_DEFENCE_FROM_QUICK_SET, notification);
				break;
			case Match.State.NET_COLLISION_BOUNCES_BACK :
			
				// The team that touched last re-enters its current state so it can react to the
				// ball coming back. This is skipped once the point or match is over, or when that
				// team is already preparing basic defence.
				Team maybeWinner = ball.lastTouchedBy.team;
				if (state != Match.State.END_OF_POINT && state != Match.State.END_OF_MATCH && maybeWinner.state != Team.State.PREPARING_BASIC_DEFENCE)
				{
					maybeWinner.SetState (maybeWinner.state, notification);
				}
				break;
			case Match.State.NET_COLLISION_TIPS_OVER :
				// When the ball tips over, the team that did not touch it last must defend.
				Team maybeLoser = ball.lastTouchedBy.team.opponent;
				if (state != Match.State.END_OF_POINT && state != Match.State.END_OF_MATCH)
				{
					maybeLoser.SetState(Team.State.DEFENCING_SHOT, notification);
				}
				break;
			case Match.State.USER_TEAM_PANCAKE :
				// A pancake that arrives after the point or match is over is ignored, and the
				// state does not change.
				if (state != Match.State.END_OF_POINT && state != Match.State.END_OF_MATCH)
				{
					userTeam.SetState(Team.State.PANCAKE, notification);
				} else {
					return;
				}
				break;
			case Match.State.COMPUTER_TEAM_PANCAKE :
				if (state != Match.State.END_OF_POINT && state != Match.State.END_OF_MATCH)
				{
					opponentTeam.SetState(Team.State.PANCAKE, notification);
				} else {
					return;
				}
				break;
			case Match.State.END_OF_POINT :
				hintManager.RemoveAllHintsExceptBallDestination ();
				// Multiplayer only reports the end of the point and returns, so state is not set
				// here. Single-player decides the winner from where the ball landed and settles
				// the point at once.
				if (GameControl.control.isMultiplayer)
				{
					messagesHandler.SendEndOfPoen ();
					return;
				}
				pointWinner = DeterminePointWinner ();
				HandleEndOfPoint (pointWinner);
				break;
			case Match.State.END_OF_MATCH :
				Debug.Log ("Snimam kraj meca u bazu");
				// Multiplayer and tutorial matches skip saving results, but the state still
				// becomes END_OF_MATCH.
				if (GameControl.control.isMultiplayer || GameControl.control.isTutorialGame)
					break;
				if (pointWinner == userTeam)
				{
					statManager.HandleMatchWin (Id(), userTeam);
					statManager.HandleMatchLost (Id(), opponentTeam);
				} else 
				{
					statManager.HandleMatchWin (Id(), opponentTeam);
					statManager.HandleMatchLost (Id(), userTeam);
				}
				statManager.UpdateMatchInfo (Id(), matchInfo.result);

				matchInfo.status = MatchInfo.Status.FINISHED;
				matchInfo.Save ();

				// Tournament matches also pass the result to the tournament and save it.
				if (type == Match.MatchType.TOURNAMENT) 
				{
					GameControl.control.tournament.UserMatchFinished (matchInfo.result);
					GameControl.control.SaveTournament ();
				}
				break;
		}
		stateDuration = 0f;
		state = newState;
	}

	/// <summary>
	/// Resets the random increment of the ball, both teams and every player on both rosters.
	/// </summary>
	private void resetRandomSeedIncrements()
	{
		ball.ResetRandomIncrement();
		userTeam.ResetRandomIncrement();
		foreach(Player p in userTeam.players)
		{
			p.ResetRandomIncrement ();
		}
		opponentTeam.ResetRandomIncrement();
		foreach(Player p in opponentTeam.players)
		{
			p.ResetRandomIncrement ();
		}
	}

	/// <summary>
	/// The point loser is derived from isUserTeam. Then the point is shown at once, and its result
	/// is recorded by a coroutine 0.2 s later. In single-player the challenge manager first decides
	/// whether a challenge is possible.
	/// </summary>
	public void HandleEndOfPoint(Team pointWinner)
	{
		if (pointWinner.isUserTeam)
		{
			pointLoser = opponentTeam;
		} else 
		{
			pointLoser = userTeam;
		}

		if(!GameControl.control.isMultiplayer)
		{
			challengeManager.CheckForChallenge (ball.floorHitLocation, ball.floorHitMoveVector, pointLoser.id, pointWinner.id, userTeam.id, ball.lastTouchedBy.team.id, pointLoser.side, pointLoser.name);
		} 
		// No challenge, or a failed one: the shown winner is recorded. A good challenge against
		// the opponent's loss records the opponent. A good challenge against the user's loss
		// passes null, so the coroutine waits for the challenge to resolve.
		if (challengeManager.challengeOportunity)
		{
			if (challengeManager.goodChallenge == false)
			{
				HandleEndOfPointOnScreen (pointWinner, true);
				StartCoroutine(HandleEndOfPointOnDevice (pointWinner, 0.2f));
			} else if (pointLoser == opponentTeam)
			{
				HandleEndOfPointOnScreen (pointWinner, true);
				StartCoroutine(HandleEndOfPointOnDevice (opponentTeam, 0.2f));
			} else 
			{
				HandleEndOfPointOnScreen (pointWinner, true);
				StartCoroutine(HandleEndOfPointOnDevice (null, 0.2f));
			}
		} else
		{
			HandleEndOfPointOnScreen(pointWinner, true);
			StartCoroutine(HandleEndOfPointOnDevice(pointWinner, 0.2f));
		}
	}

	/// <summary>
	/// A good challenge undoes the last score update. It gives the point to the team whose id is
	/// challengeManager.loserId and redraws the score without the sound. It then sets END_OF_POINT
	/// directly, which reopens a match that had ended. A failed challenge only updates the
	/// challenge count and saves.
	/// </summary>
	public void OnChallengeAnimationStarted()
	{
		if (challengeManager.goodChallenge)
		{
			splash.Hide ();
			gameBackButton1.Disable ();
			gameBackButton2.Disable ();
			matchInfo.result = matchInfo.result.GetPreviousResult();
			pointWinner = challengeManager.loserId == userTeam.id ? userTeam : opponentTeam;
			HandleEndOfPointOnScreen (challengeManager.loserId == userTeam.id ? userTeam : opponentTeam, false);
			state = Match.State.END_OF_POINT;
		} else
		{
			matchInfo.result.UpdateNumberOfChallenges(challengeManager.challengeSet, challengeManager.loserId);
			RefreshResult ();
			matchInfo.Save ();
		}
	}

	/// <summary>
	/// After a disconnect only the win or loss splash is shown, and the score is not updated.
	/// Otherwise the score is updated first. The splash checks run in order: match point, set
	/// point, end of match, end of set. A point that is both a match and a set point therefore
	/// shows MATCH_POINT.
	/// </summary>
	public void HandleEndOfPointOnScreen(Team pointWinner, bool playCelebrationSound)
	{
		if (GameControl.control.isMultiplayer && IsMultiplayerDisconnected ()) 
		{
			if (pointWinner.IsUserTeam ()) 
			{
				splash.Show (Splash.SplashType.MATCH_WON, challengeManager);
			} else 
			{
				splash.Show (Splash.SplashType.MATCH_LOST, challengeManager);
			}
			gameBackButton1.GameOver ();
			gameBackButton2.GameOver ();
		} else {
			matchInfo.result.update (pointWinner.id);
			RefreshResult ();
			if (matchInfo.result.IsMatchPoint ()) 
			{
				splash.Show (Splash.SplashType.MATCH_POINT, challengeManager);
			} else if (matchInfo.result.IsSetPoint ()) 
			{
				splash.Show (Splash.SplashType.SET_POINT, challengeManager);
			} else if (matchInfo.result.IsEndOfMatch () || GameControl.control.isMultiplayer && IsMultiplayerDisconnected ()) 
			{
				if (pointWinner.IsUserTeam ()) 
				{
					splash.Show (Splash.SplashType.MATCH_WON, challengeManager);
				} else 
				{
					splash.Show (Splash.SplashType.MATCH_LOST, challengeManager);
				}
				gameBackButton1.GameOver ();
				gameBackButton2.GameOver ();
			} else if (matchInfo.result.IsEndOfSet ()) 
			{
				if (pointWinner.IsUserTeam ()) 
				{
					splash.Show (Splash.SplashType.SET_WON, challengeManager);
				} else 
				{
					splash.Show (Splash.SplashType.SET_LOST, challengeManager);
				}
			}
		}

		// Runs on every path: the winner celebrates and the other team enters END_OF_POINT.
		pointWinner.SetState (Team.State.CELEBRATING, null);
		pointWinner.opponent.SetState (Team.State.END_OF_POINT, null);
		if (playCelebrationSound)
		{
			sound.Play (Sound.Melody.POINT_WON);
			sound.SetVolume (matchInfo.result.GetMatchProgress ());
		}
		if (!matchPointMessageSent && matchInfo.result.IsMatchPoint ()) 
		{
			matchPointMessageSent = true;
		}
	}

	/// <summary>
	/// Coroutine that runs after the delay and records the point in matchInfo, stars and stats. A
	/// disconnected multiplayer match records nothing.
	/// </summary>
	public IEnumerator HandleEndOfPointOnDevice(Team pPointWinner, float delay)
	{
		if (GameControl.control.isMultiplayer && IsMultiplayerDisconnected ()) 
		{
			yield break;
		} else 
		{
			yield return new WaitForSeconds (delay);
			if (pPointWinner == null) // Treba podici challenge prikaz
			{
				// Waits up to 5 s of fixed steps for the challenge buttons to disappear. It then
				// reads the pointWinner field, which OnChallengeAnimationStarted may have changed
				// in the meantime.
				float duration = 0f;
				while (challengeManager.ChallengeButtonsActive() && duration < 5.0f)
				{
					duration += Time.fixedDeltaTime;
					yield return new WaitForFixedUpdate ();
				}

				pPointWinner = pointWinner;
			}
			if (pPointWinner.IsUserTeam ()) 
			{
				// The previous winner label moves back one slot before the new "user" or
				// "opponent" label is stored.
				matchInfo.previousPointWinner = matchInfo.pointWinner;
				matchInfo.pointWinner = "user";
			} else {
				matchInfo.previousPointWinner = matchInfo.pointWinner;
				matchInfo.pointWinner = "opponent";
			}
			if (matchInfo.result.IsEndOfMatch () || GameControl.control.isMultiplayer && IsMultiplayerDisconnected ()) 
			{
				if (pPointWinner.IsUserTeam ()) 
				{
					starManager.AwardUser (StarManager.AWARD_TYPE.MATCH_WON);
				}
			}
			// The first recorded point moves the match from NOT_STARTED to IN_PROGRESS and saves
			// it.
			if (matchInfo.status == MatchInfo.Status.NOT_STARTED) 
			{
				matchInfo.status = MatchInfo.Status.IN_PROGRESS;
				matchInfo.Save ();
			}
		 
			statManager.HandleEndOfPoint (Id(), pPointWinner);	
		}

		yield return null;
	}	

	// Computer Team Specific /////

	public CourtPoint getComputerTeamServeDestination()
	{
		CourtPoint hitLocation;
		// Picks the computer's serve target from the server's scenario, with no shot control. For
		// jump serves, a serve position under 3 uses the RIGHT scenario, under 6 uses MIDDLE, and
		// otherwise LEFT. Example: 4.5 picks MIDDLE.
		var server = opponentTeam.currentRotation.GetServer ();
		if (server.serveType == Player.ServeType.JUMP) 
		{
			var serverPosition = server.getServePositionLeft();
			if (serverPosition < 3f)
			{
				hitLocation = ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SPIKE_SERVE_RIGHT, opponentTeam.currentRotation.GetServer(), true, true, false);
			} else if (serverPosition < 6f) 
			{
				hitLocation = ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SPIKE_SERVE_MIDDLE, opponentTeam.currentRotation.GetServer(), true, true, false);
			} else 
			{
				hitLocation = ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_SPIKE_SERVE_LEFT, opponentTeam.currentRotation.GetServer(), true, true, false);
			}
		} else 
		{
			hitLocation = ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_GROUND_SERVE, opponentTeam.currentRotation.GetServer(), true, true, false);
		}
		return hitLocation;	
	}

	public Team DeterminePointWinner()
	{
		// A landing at x in [-0.1, 9.1] and y in [-0.1, 9] awards the team on Side.UP; y in (9,
		// 18.1] awards the team on Side.DOWN. Anywhere else is out, and the team that did not
		// touch last wins. Example: (10, 5) after a user touch gives the point to the opponent.
		if (ball.floorHitLocation.vector.x >= -0.1f && ball.floorHitLocation.vector.x <= 9.1f && ball.floorHitLocation.vector.y >= -0.1f && ball.floorHitLocation.vector.y <= 9f)
		{
			return GetTeamBySide (Court.Side.UP);
		} else if (ball.floorHitLocation.vector.x >= -0.1f && ball.floorHitLocation.vector.x <= 9.1f && ball.floorHitLocation.vector.y > 9f && ball.floorHitLocation.vector.y <= 18.1f)
		{
			return GetTeamBySide (Court.Side.DOWN);
		} else if (ball.lastTouchedBy.team == userTeam)
		{
			return opponentTeam;
		}
		return userTeam;
	}

	public Team GetTeamBySide(Court.Side side) 
	{
		// Any side that is not the user's returns opponentTeam.
		if (userTeam.side == side) 
		{
			return userTeam;
		} else 
		{
			return opponentTeam;
		}
	}

	/// <summary>
	/// At END_OF_POINT this clears both teams' chosen attack, destinations and defence zone. Both
	/// teams' own ResetInput then runs on every call.
	/// </summary>
	public void ResetInput ()
	{
		if (state == Match.State.END_OF_POINT) 
		{
			if (userTeam.userSelectedAttackDestination != null || userTeam.oppSelectedAttackDestination != null || userTeam.userSelectedAttack != null || userTeam.userSelectedDefenceZone > 0) 
			{
				userTeam.userSelectedAttackDestination = null;
				userTeam.oppSelectedAttackDestination = null;
				userTeam.userSelectedAttack = null;
				userTeam.userSelectedDefenceZone = 0;
			}
		}
		if (state == Match.State.END_OF_POINT) 
		{
			if (opponentTeam.userSelectedAttackDestination != null || opponentTeam.oppSelectedAttackDestination != null || opponentTeam.userSelectedAttack != null || opponentTeam.userSelectedDefenceZone > 0) 
			{
				opponentTeam.userSelectedAttackDestination = null;
				opponentTeam.oppSelectedAttackDestination = null;
				opponentTeam.userSelectedAttack = null;
				opponentTeam.userSelectedDefenceZone = 0;
			}
		}

		userTeam.ResetInput ();
		opponentTeam.ResetInput ();
	}

	public void RunInputEventServe(UserInput.InputEvent inputEvent)
	{
		// The hint marks the exact touched point with the server's precision. The serve target is
		// then moved at random around that point and snapped through the same jump and ground
		// serve scenarios the computer uses.
		var server = userTeam.currentRotation.GetServer ();
		hintManager.RemoveHints (Hint.HintType.BALL_DESTINATION);
		hintManager.AddHint (Hint.HintType.BALL_DESTINATION, inputEvent.destination, server.precision);
		inputEvent.destination = ProbabilityCalculator.GetRandomLocationAroundPoint (inputEvent.destination, server, true);
		if (server.serveType == Player.ServeType.JUMP) 
		{
			var serverPosition = server.getServePositionLeft();
			if (serverPosition < 3f)
			{
				inputEvent.destination = HitScenario.GetUserSelectedDestinationByUsingHitScenarios (inputEvent.destination, HitScenario.TYPE_SPIKE_SERVE_RIGHT, server, true, true);
			} else if (serverPosition < 6f) 
			{
				inputEvent.destination = HitScenario.GetUserSelectedDestinationByUsingHitScenarios (inputEvent.destination, HitScenario.TYPE_SPIKE_SERVE_MIDDLE, server, true, true);
			} else 
			{
				inputEvent.destination = HitScenario.GetUserSelectedDestinationByUsingHitScenarios (inputEvent.destination, HitScenario.TYPE_SPIKE_SERVE_LEFT, server, true, true);
			}
		} else 
		{
			inputEvent.destination = HitScenario.GetUserSelectedDestinationByUsingHitScenarios (inputEvent.destination, HitScenario.TYPE_GROUND_SERVE, server, true, true);
		} 
		// The serve heading is always forced to 0.
		inputEvent.destination.heading = 0f;
		if (GameControl.control.isMultiplayer) 
		{
			messagesHandler.SendServeTouch (inputEvent.destination);
		} else 
		{
			NotificationCenter.Instance().PostNotification(null, Event.USER_TEAM_SERVING, inputEvent.destination);
		}
	}

	public void RunInputEventSpike(UserInput.InputEvent inputEvent)
	{
		// The destination hint is drawn with the current attacker's precision. The choice is then
		// sent to the peer in multiplayer, or posted locally otherwise.
		var attackPrecision = GetAttackerPrecision ();
		hintManager.RemoveAttackChoiceHints ();
		hintManager.AddHint (Hint.HintType.BALL_DESTINATION, inputEvent.destination, attackPrecision);

		if (GameControl.control.isMultiplayer)
		{
			messagesHandler.SendDestinationTouch (inputEvent.destination);
		} else 
		{
			NotificationCenter.Instance().PostNotification (null, Event.USER_CHOSE_ATTACK_DESTINATION, inputEvent.destination);
		}
	}

	public float GetAttackerPrecision()
	{
		// The user-chosen attack takes priority over the team's own attack. When neither exists
		// the result is 0, which UpdateInput turns into 2 for shot control.
		if (userTeam.userSelectedAttack != null) 
		{
			return userTeam.userSelectedAttack.GetAttacker (userTeam).precision;
		} else if (userTeam.attack != null) 
		{
			return userTeam.attack.GetAttacker (userTeam).precision;
		} else
		{
			return 0;
		}
	}

	/// <summary>
	/// Every touch is ignored while a challenge is active. Otherwise pending selections are reset
	/// first. A release finishes shot control; a drag is handled as a serve, block, attack-zone or
	/// attack-destination choice, depending on the match and team state.
	/// </summary>
	public void UpdateInput (UserInput.InputEvent inputEvent)
	{
		if (Settings.challengeUse() && challengeManager.IsActive())
		{
			Debug.Log ("Ignorisem input, challenge aktivan!");
			return;
		}
		ResetInput ();
		if (inputEvent.type == UserInput.InputEvent.InputType.RELEASE)
		{
			if (!matchInfo.useShotControl || shotControl.GetState() == ShotControl.State.INACTIVE) {
				return;
			}
			var shotType = shotControl.type;
			// The level is fixed before the shot runs, so the bar stops at the released level. The
			// shot uses the touch that started shot control, not the release position.
			shotControl.SetState (ShotControl.State.FIXED_LEVEL, null, 0, 0f);
			if (shotType == ShotControl.TYPE_SERVE)
			{
				if (state == Match.State.USER_TEAM_STARTS_POINT)
				{
					RunInputEventServe(shotControl.initialTouchEvent);
				}
			} else if (userTeam.state == Team.State.DEFENCING_SHOT || userTeam.state == Team.State.ATTACK_FIRST_BALL || userTeam.state == Team.State.ATTACK_SECOND_BALL || userTeam.state == Team.State.USER_CHOSE_ATTACK_ZONE || userTeam.state == Team.State.USER_CHOSE_ATTACK_DESTINATION)
			{
				RunInputEventSpike(shotControl.initialTouchEvent);
			}
		}
		else if (inputEvent.type == UserInput.InputEvent.InputType.DRAG)
		{
			if (state == Match.State.USER_TEAM_STARTS_POINT)
			{
				SidePoint sidePoint = SidePoint.fromCourtPoint (inputEvent.destination, userTeam.side);
				// check opponent field
				if (sidePoint.vector.y <= 9f) 
				{
					return;
				}
				// With shot control on, a serve drag only starts the precision bar, and the serve
				// runs on release. Without it the serve runs at once.
				if (matchInfo.useShotControl)
				{
					inputEvent.destination.shotControl = true; 
					shotControl.SetState(ShotControl.State.CHANGING, inputEvent, ShotControl.TYPE_SERVE, userTeam.currentRotation.GetServer().precision);
				} else 
				{
					RunInputEventServe(inputEvent);
				}
				return;
			}
			// Block choices are accepted while preparing basic defence. They are also accepted in
			// the listed match states when the team is not defending a shot. After a user serve
			// they need more than 0.3 s in that state.
			if (userTeam.state == Team.State.PREPARING_BASIC_DEFENCE || (userTeam.state != Team.State.DEFENCING_SHOT && (state == Match.State.USER_CHOSE_DEFENCE_ZONE
			                                                                                                          || state == Match.State.COMPUTER_TEAM_HIT_FIRST_BALL || state == Match.State.COMPUTER_TEAM_GOES_TO_QUICKSET 
			                                                                                                          || state == Match.State.USER_TEAM_HIT_THIRD_BALL || (state == Match.State.USER_TEAM_SERVED && stateDuration > 0.3))))
			{
				// userTeam.state == Team.State.DEFENCING_SHOT grana ispod je da bi se mogao selektovati blok.
				SidePoint sidePoint = SidePoint.fromCourtPoint (inputEvent.destination, userTeam.side);
				int blockZone = 0;
				// The zone comes from the touch in the user's side coordinates. Only y in [6, 12)
				// counts; x < 2.8 gives 4, x > 6.2 gives 2, anything else gives 3. Example: (7, 8)
				// gives zone 2.
				if (sidePoint.vector.y >= 6f && sidePoint.vector.y < 12f) {
					blockZone = 3;
					if (sidePoint.vector.x < 2.8) {
						blockZone = 4;
					} else if (sidePoint.vector.x > 6.2) {
						blockZone = 2;
					}
				}
				if (blockZone > 0) {
					if (GameControl.control.isMultiplayer) 
					{
						// In multiplayer a block is refused if one is already stamped with a frame
						// (int.MaxValue means none) or the team is already defending from a
						// specific zone. It is also refused if the ball lands within the touch
						// delay.
						if (messagesHandler.userBlockFrame != int.MaxValue || userTeam.state == Team.State.PREPARING_DEFENCE_FROM_SPECIFIC_ZONE)
						{
							return;
						}
						if (ball.remainingTravelingTime < GetTouchDelay())
						{
							return;
						}
					} 
					hintManager.RemoveBlockChoiceHints();
					// Zone number 2 shows the ZONE4 block hint and zone 4 shows the ZONE2 hint.
					if (blockZone == 2) 
					{
						hintManager.AddHint (Hint.HintType.ZONE4_BLOCK_CHOICE, null, 0f);
					}

					if (blockZone == 3) 
					{
						hintManager.AddHint (Hint.HintType.ZONE3_BLOCK_CHOICE, null, 0f);
					}

					if (blockZone == 4) 
					{
						hintManager.AddHint (Hint.HintType.ZONE2_BLOCK_CHOICE, null, 0f);
					}

					if (GameControl.control.isMultiplayer) 
					{
						messagesHandler.SendBlockTouch (blockZone);
					} else {
						NotificationCenter.Instance ().PostNotification (null, Event.USER_CHOSE_DEFENCE_ZONE, blockZone);
					}
				}
			}

			// bila je prethodna obrada selekcije za zonu 0, medjutim user moze da pomeri prsnom izbor, izmedju letecci set i attacka ( nede se uvek odmah desiti )
			// dodato je da korisnik dok se izvrsava animacija odbrane moze da izabere napad.
			else
			{
				SidePoint sidePoint = SidePoint.fromCourtPoint(inputEvent.destination, userTeam.side);
				// Attack zones use y < 10. In row [6, 9.5), x < 3 gives a setter attack from
				// rotation 4 upward, else Zone2; then QuickSet below x 5, Alma below 7.2, else
				// Zone4. In row (2.8, 6.2), x < 2.8 gives Zone1 and x in [2.8, 6) gives Zone6.
				if(sidePoint.vector.y < 10f)
				{
					if (userTeam.state == Team.State.DEFENCING_SHOT || userTeam.state == Team.State.ATTACK_FIRST_BALL || userTeam.state == Team.State.USER_CHOSE_ATTACK_ZONE) 
					{
						if (GameControl.control.isMultiplayer) 
						{
							// In multiplayer a zone is refused once one is stamped or chosen. It
							// is also refused while attacking the first ball if the ball lands
							// within the touch delay.
							if (userTeam.state == Team.State.ATTACK_FIRST_BALL && ball.remainingTravelingTime < GetTouchDelay())
							{
								Debug.Log("Too late to select attack zone");
								return;
							}
							if (messagesHandler.userAttackFrame != int.MaxValue || userTeam.userSelectedAttack != null)
							{
								Debug.Log("Attack zone already selected");
								return;
							}
						}
						hintManager.RemoveAttackHints();
						hintManager.RemoveAttackChoiceHints();

						if (sidePoint.vector.y >= 6f && sidePoint.vector.y < 9.5) 
						{
							Attack attack = null;
							if (sidePoint.vector.x < 3f) 
							{
								if (userTeam.currentRotationNr >= 4)
								{
									attack = new SetterAttack ();
									hintManager.AddHint (Hint.HintType.ZONE2_SETTER_ATTACK_CHOICE, null, 0f);
								} else 
								{
									attack = new Zone2 ();
									hintManager.AddHint (Hint.HintType.ZONE2_ATTACK_CHOICE, null, 0f);
								}
							} 
							else if (sidePoint.vector.x < 5f) 
							{
								attack = new QuickSet();
								hintManager.AddHint (Hint.HintType.ZONE3_ATTACK_CHOICE, null, 0f);
							} 
							else if (sidePoint.vector.x < 7.2f) 
							{
								attack = new Alma ();
								hintManager.AddHint (Hint.HintType.ZONE3_ALMA_ATTACK_CHOICE, null, 0f);
							}
							else 
							{
								attack = new Zone4();
								hintManager.AddHint (Hint.HintType.ZONE4_ATTACK_CHOICE, null, 0f);
							}

							if (GameControl.control.isMultiplayer) 
							{
								messagesHandler.SendAttackTouch ((int)attack.GetAttackType());
							} else 
							{
								NotificationCenter.Instance().PostNotification (null, Event.USER_CHOSE_ATTACK_ZONE, attack.GetAttackType());
							}
							return;
						}
						// Touch at zone 2
						else if (sidePoint.vector.y > 2.8f && sidePoint.vector.y < 6.2f) 
						{
							Attack attack = null;
							// Touch at zone 1.
							if (sidePoint.vector.x < 2.8f) 
							{
								hintManager.AddHint(Hint.HintType.ZONE1_ATTACK_CHOICE, null, 0f);
								attack = new Zone1();
								if (GameControl.control.isMultiplayer) 
								{
									messagesHandler.SendAttackTouch ((int)attack.GetAttackType());
								} else 
								{
									NotificationCenter.Instance().PostNotification (null, Event.USER_CHOSE_ATTACK_ZONE, attack.GetAttackType());
								}
								return;
							}
							// Touch at zone 6
							else if (sidePoint.vector.x >= 2.8f && sidePoint.vector.x < 6f)
							{
								hintManager.AddHint(Hint.HintType.ZONE6_ATTACK_CHOICE, null, 0f);
								attack = new Zone6();
								if (GameControl.control.isMultiplayer) 
								{
									messagesHandler.SendAttackTouch ((int)attack.GetAttackType());
								} else 
								{
									NotificationCenter.Instance().PostNotification (null, Event.USER_CHOSE_ATTACK_ZONE, attack.GetAttackType());
								}
								return;
							}
						}
					}
				}

				// Touches not taken as an attack zone can still pick a destination: y in [9, 20.5)
				// and x in [-2, 11) in side coordinates. Example: y = 9.7 passes the y < 10 zone
				// test but matches no zone row, so it lands here.
				SidePoint correctSidePoint = SidePoint.fromCourtPoint (inputEvent.destination, userTeam.side);
				if (correctSidePoint.vector.y >= 9f && correctSidePoint.vector.y < 18f + 2.5f && correctSidePoint.vector.x >= -2f && correctSidePoint.vector.x < 11f)
				{
					if (userTeam.state == Team.State.DEFENCING_SHOT || userTeam.state == Team.State.ATTACK_FIRST_BALL || userTeam.state == Team.State.ATTACK_SECOND_BALL || userTeam.state == Team.State.USER_CHOSE_ATTACK_ZONE || userTeam.state == Team.State.USER_CHOSE_ATTACK_DESTINATION) 
					{
						if (GameControl.control.isMultiplayer) 
						{
							// In multiplayer only the first destination per attack is taken. While
							// attacking the second ball it also has to arrive before the touch
							// delay runs out.
							if (messagesHandler.userDestFrame != int.MaxValue || userTeam.userSelectedAttackDestination != null)
							{
								Debug.Log ("Attack destination aldeary choosed!");
								return;
							}
							if (userTeam.state == Team.State.ATTACK_SECOND_BALL && ball.remainingTravelingTime < GetTouchDelay())
							{
								Debug.Log ("Too late to select attack destination");
								return;
							}
						}

						if (matchInfo.useShotControl)
						{
							inputEvent.destination.shotControl = true;
							var effectivePrecision = GetAttackerPrecision();
							// A precision of 0 means no attacker was found; 2 is used so the
							// shot-control bar still gets a value.
							if (effectivePrecision == 0f)
							{
								effectivePrecision = 2f;
							}
							shotControl.SetState(ShotControl.State.CHANGING, inputEvent, ShotControl.TYPE_SPIKE, effectivePrecision);
						} else
						{
							RunInputEventSpike (inputEvent);
						}
						return;

					}
				}
			}
		}
	}

	public void RefreshResult()
	{
		// The stored result keeps scores as team1 and team2. The ids decide which pair goes to the
		// user's labels. The rotation label also receives each team's remaining challenges.
		if (matchInfo.result.team1Id == userTeam.id) 
		{
			userTeam.pointsLabel.text = matchInfo.result.currentSet.team1Points.ToString ();
			userTeam.setsLabel.text = matchInfo.result.team1Sets.ToString ();
			opponentTeam.pointsLabel.text = matchInfo.result.currentSet.team2Points.ToString ();
			opponentTeam.setsLabel.text = matchInfo.result.team2Sets.ToString ();
		} else {
			userTeam.pointsLabel.text = matchInfo.result.currentSet.team2Points.ToString ();
			userTeam.setsLabel.text = matchInfo.result.team2Sets.ToString ();
			opponentTeam.pointsLabel.text = matchInfo.result.currentSet.team1Points.ToString ();
			opponentTeam.setsLabel.text = matchInfo.result.team1Sets.ToString ();
		}
		userTeam.updateRotationLabel(matchInfo.result.GetChallengesLeft(userTeam.id));
		opponentTeam.updateRotationLabel(matchInfo.result.GetChallengesLeft(opponentTeam.id));
	}

	public int Id()
	{
		return matchInfo.matchId;
	}

	/// <summary>
	/// Counts down once per second while the user must serve. The countdown stops and hides the
	/// panel once the state leaves USER_TEAM_STARTS_POINT or a rally seed arrives (long.MaxValue
	/// means none). Example with 5: white 5, then yellow 4 and 3, red 2 and 1, and at 0 the point
	/// is ended.
	/// </summary>
	public IEnumerator StartServeTimer(int seconds)
	{
		ServeTimePanel.SetActive (true);
		ServeTimeText.text = seconds.ToString();
		ServeImage.color = Color.white;
		int counter = seconds;
		while (counter > 0)
		{
			yield return new WaitForSeconds (1f);
			if (state != Match.State.USER_TEAM_STARTS_POINT || messagesHandler.pointSeed != long.MaxValue)
			{
				ServeTimePanel.SetActive (false);
				yield break;
			}

			counter--;
			ServeTimeText.text = counter.ToString();
			if (counter == 0)
			{
				if (state == Match.State.USER_TEAM_STARTS_POINT && messagesHandler.pointSeed == long.MaxValue)
				{
					messagesHandler.SendEndOfPoen ();
					hintManager.Clear ();
				}
				yield return new WaitForSeconds (0.3f);
				ServeTimePanel.SetActive (false);
			} else {
				ServeImage.color = counter < 3 ? Color.red : Color.yellow;
			}
		}
	}

	/// <summary>
	/// Besides testing WiFi or Photon disconnect flags, this sets pointWinner to the team still
	/// connected. Every call therefore changes the winner when a disconnect is present.
	/// </summary>
	private bool IsMultiplayerDisconnected()
	{
		if (GameControl.control.isWiFiGame) 
		{
			if (messagesHandler.Is_WiFi_userDisconnected) 
			{
				pointWinner = opponentTeam;
				return true;
			} else if (messagesHandler.Is_WiFi_oppDisconnected) 
			{
				pointWinner = userTeam;
				return true;
			}
		} else 
		{
			if (PhotonLauncher.isUserDisconnected) 
			{
				pointWinner = opponentTeam;
				return true;
			} else if (PhotonLauncher.isOppDisconnected) 
			{
				pointWinner = userTeam;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// When a player has dropped, this marks the local player finished and settles the point for
	/// the connected team. It then enters END_OF_POINT directly, with a fresh stateDuration.
	/// </summary>
	public bool IsMatchInterrupted()
	{
		if(!IsMultiplayerDisconnected())
		{
			return false;
		}
		isUserFinishPoen = true;
		HandleEndOfPoint (pointWinner);
		state = Match.State.END_OF_POINT;
		stateDuration = 0f;
		return true;
	}

	public void DetermineRandomPointWinner()
	{
		// Both peers share the seed and pick the same physical team. Example: seed 7 gives parity
		// 1, so the master awards its opponent and the other peer awards its own user team.
		long parity = pointSeed % 2;
		bool isMaster = GameControl.control.isWiFiGame ? WiFiNetwork.isMasterClient : Photon.Pun.PhotonNetwork.IsMasterClient;
		if ((isMaster && parity == 0) || (!isMaster && parity != 0)) 
		{
			pointWinner = userTeam;
			Debug.Log ("pointSeed " + pointSeed + " result " + parity + " isMasterClient " + isMaster + " winner UserTeam");
		} else 
		{
			pointWinner = opponentTeam;
			Debug.Log ("pointSeed " + pointSeed + " result " + parity + " isMasterClient " + isMaster + " winner OpponentTeam");
		}
		// The chosen winner is stored as the received winner, so FixedUpdateInternal's mismatch
		// check passes from then on.
		receivedPointWinnerId = pointWinner.id;
	}

	public void SetWaitSplash(bool isShowing)
	{
		if (isShowing)
		{
			// The wait splash appears only after more than 0.5 s in the state, and only once.
			// Hiding it zeroes stateDuration, so the celebration timing restarts after the wait.
			if (!isWaitSplashActive && stateDuration > 0.5f) 
			{
				isWaitSplashActive = true;
				splash.Show (Splash.SplashType.WAIT_OPPONENT, challengeManager);
			}
		} else 
		{
			if (isWaitSplashActive)
			{
				isWaitSplashActive = false;
				stateDuration = 0f;
				splash.Hide ();
			}
		}
	}
	public int GetFrameDelay()
	{
		// A fixed frame delay used by GetTouchDelay.
		return 7;
	}

	/// <returns>The touch delay.
	/// Touch delay is a time in seccond when user is able to react for change attacker or blocker. Is better that is little longer then delay for paint hint, 
	/// it is better for UX to see hint when touch is still posible.</returns>
	private double GetTouchDelay()
	{
		// Example: 7 + 2 = 9 fixed steps, which is 0.18 s at a 0.02 s step.
		return (GetFrameDelay() + 2) * Time.fixedDeltaTime;
	}

	/// <summary>
	/// These properties forward to messagesHandler, so the readiness and finish flags are shared
	/// with the network code rather than kept on the match.
	/// </summary>
	bool isMatchReady
	{
		get
		{
			return messagesHandler.isMatchReady;
		}
	}

	bool isOpponentReady
	{ 
		get
		{
			return messagesHandler.isOpponentReady;
		} set
		{
			messagesHandler.isOpponentReady = value;
		}
	}
	bool isUserFinishPoen
	{	 
		get
		{
			return messagesHandler.isUserFinishPoen;
		} 
		set
		{
			messagesHandler.isUserFinishPoen = value;
		}
	}

	bool isOppFinishPoen
	{
		get
		{
			return messagesHandler.isOppFinishPoen;
		}
	}

	int receivedPointWinnerId {
		get
		{
			return messagesHandler.receivedPointWinnerId;
		} set
		{
			messagesHandler.receivedPointWinnerId = value;
		}
	}
	/// <summary>
	/// Reads messagesHandler.rallySeed. DetermineRandomPointWinner uses its parity, and
	/// StartServeTimer treats long.MaxValue as no seed yet.
	/// </summary>
	long pointSeed 
	{
		get
		{
			return messagesHandler.rallySeed;
		}
	}
	public bool isMultiplayerOnSameSide
	{
		get
		{
			return messagesHandler.isMultiplayerOnSameSide;
		}
	}
}
