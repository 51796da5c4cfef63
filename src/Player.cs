/*
 * Drives one on-court player as a Unity component: it caches its movement, state-machine,
 * animator, ball and sound objects in Awake, and falls back to the parent's Team in Start, so team
 * must be resolvable before any other method runs. FixedUpdateExternal is the per-step entry
 * point. It first tests BallCollision and, on a hit, picks a destination for the ball according to
 * the team's rally state, then plays a sound and posts a notification. Otherwise it may ask the
 * PlayerStateControl state machine for a block, bump or set transition. The team object is shared
 * state: its nextHitter, attack and selected-destination fields are read, consumed and cleared
 * here. The class also stores the serve position as a "left;back" string, maps colour indices to
 * colours and derives a random seed from team and position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Player : RandomGenUser
{
	//Flags
	public static readonly string GROUND_SERVE_LABEL = "ground";
	public static readonly string SPIKE_SERVE_LABEL = "spike";
	
	public const int LIBERO_AGILITY_INCREMENT = 5;

	public Team team;
	
	public string short_name = string.Empty;
	public string long_name = string.Empty;
	public string real_name = string.Empty;
	/// <summary>
	/// Compared with Time.time in FixedUpdateExternal: a new bump transition is only requested once
	/// at least 0.4 seconds have passed since this value.
	/// </summary>
	public float lastTimeInBumpState;
	public float agility;
	public float height;
	public float spikeHeight;
	public float blockHeight;
	public int skin_color = 1;
	public int hair_color = 1;
	public bool lefty;
	public ServeType serveType;
	/// <summary>
	/// Holds two numbers joined by ';', read and rewritten by the getServePosition and
	/// SetServePosition methods.
	/// </summary>
	public string servePosition;
	public float precision;
	public float ballDistributionPercent;
	public PlayerStateControl stateManager;
	public Animator anim;
	/// <summary>
	/// Once true, the set-or-bump decision at the end of FixedUpdateExternal is skipped; it is set
	/// when the set is abandoned for a bump and is not reset in this class.
	/// </summary>
	public bool setShotDecided;
	/// <summary>
	/// Grows by Time.deltaTime on every FixedUpdateExternal call; nothing in this class resets it.
	/// </summary>
	public float stateDuration;
	public PlayerMove move;
	Ball ball;
	Sound sound;
	/// <summary>
	/// Combined with team.id in GetId, which also feeds getFixedSeed.
	/// </summary>
	public int positionId;
	public Vector3 destinationCopy;	//debugging purpose
	/// <summary>
	/// Chooses which transition the bump trigger in FixedUpdateExternal requests; forced to BUMP
	/// when a planned set is abandoned.
	/// </summary>
	public ReceptionType receptionType;
	float start;
	float end;
	float diffFunc;

	public Player()
	{
	}

	public override string ToString()
	{
		// Needs team to be set, otherwise this throws a NullReferenceException.
		return team.short_name + " " + short_name;
	}

	private void Awake()
	{
		// GameObject.Find returns null when no object has that name, so a scene without "Ball" or
		// "Sound" objects makes Awake throw.
		move = GetComponent<PlayerMove> ();
		stateManager = GetComponent<PlayerStateControl> ();
		anim = GetComponent<Animator> ();
		ball = GameObject.Find ("Ball").GetComponent<Ball> ();
		sound = GameObject.Find("Sound").GetComponent<Sound> ();
	}

	void Start()
	{
		// Start runs after Awake, so a team assigned earlier by code or in the inspector is kept;
		// otherwise the Team on the parent transform is used.
		if (team == null) {
			team = transform.parent.GetComponent<Team> ();
		}
	}

	//FSM area
	public FSMPlayerState State()
	{
		return stateManager.CurrentState ();
	}

	public PlayerStateID StateID()
	{
		return stateManager.CurrentStateID ();
	}

	public void MakeFSM()
	{
		// Starts the state machine explicitly; the State and StateID queries depend on it having a
		// current state.
		stateManager.Start();
	}

	//Other methods
	public void GoToReceivingLocation(SidePoint ballDestAtHeight, ReceptionType receptionType)
	{
		// Every reception type other than the two hard ones, BUMP included, goes to the bump
		// location; FixedUpdateExternal calls this with a null destination when it abandons a set.
		switch (receptionType) {
		case ReceptionType.HARD_RECEPTION_RIGHT:
			move.GoToHardReceptionRightLocation (ballDestAtHeight);
			break;
		case ReceptionType.HARD_RECEPTION_LEFT:
			move.GoToHardReceptionLeftLocation (ballDestAtHeight);
			break;
		default:
			move.GoToBumpLocation (ballDestAtHeight);
			break;
		}
	}

	/// <summary>
	/// servePosition is "left;back", written with two dotted decimals by the setters below. It
	/// must contain a ';'.
	/// </summary>
	public float getServePositionLeft()
	{
		// For "1.50;0.25" this returns 1.5. Without a ';' Split yields one element, so the Left
		// getters return the whole string and the Back getters throw IndexOutOfRangeException; a
		// null servePosition throws in all four.
		string first = servePosition.Split (';')[0];
		return float.Parse (first, CultureInfo.InvariantCulture);
	}

	public string getServePositionLeftString() {
		return servePosition.Split (';') [0];
	}

	public float getServePositionBack()
	{
		string second = servePosition.Split (';')[1];
		return float.Parse (second, CultureInfo.InvariantCulture);
		
	}

	public string getServePositionBackString()
	{
		return servePosition.Split (';') [1];
	}

	public void SetServePositionLeft(float position)
	{
		// Rounds to two decimals with a dot whatever the system culture is, e.g. 1.234 becomes
		// "1.23", and keeps the back part as it was. The existing string must already contain both
		// parts.
		string first = position.ToString ("0.00", CultureInfo.InvariantCulture);
		string second = getServePositionBackString ();
		servePosition = first + ";" + second;
	}
	
	public void SetServePositionBack(float position)
	{
		// Mirror of SetServePositionLeft: the left text is kept verbatim and only the back value
		// is reformatted.
		string first = getServePositionLeftString ();
		string second = position.ToString ("0.00", CultureInfo.InvariantCulture);
		servePosition = first + ";" + second;
	}

	public void SetPosition(SidePoint p)
	{
		move.SetPosition (p);
	}

	public int GetId()
	{
		// Team 2 with positionId 3 gives 23. Ids stay distinct across teams only while positionId
		// stays within 0–9.
		return team.id * 10 + positionId;
	}

	public float Heading()
	{
		return move.Heading ();
	}

	public float X()
	{
		// Local position, so the coordinates are relative to the parent transform, not world
		// space.
		return transform.localPosition.x;
	}

	public float Y()
	{
		return transform.localPosition.y;
	}

	//Aspect
	public Color GetSkinColor(){
		// Indices 1 to 5 each map to a fixed colour; any other value falls back to the same colour
		// as index 1.
		if (skin_color == 1) {
			return new Color (1.0f, 1.0f, 1.0f, 1f);
		} else if (skin_color == 2) {
			return new Color (1.0f, 1.0f, 0.8f, 1f);
		} else if (skin_color == 3) {
			return new Color (0.7f, 0.7f, 0.7f, 1f);
		} else if (skin_color == 4) {
			return new Color (0.55f, 0.55f, 0.55f, 1f);
		} else if (skin_color == 5) {
			return new Color (0.4f, 0.4f, 0.4f, 1f);
		} else {
			return new Color (1.0f, 1.0f, 1.0f, 1f);
		}
	}

	public Color GetHairColor(){
		// Indices 1 to 5 map to fixed colours; any other value returns (1, 1, 1).
		if (hair_color == 1) {
			return new Color (1.0f, 1.0f, 0.36f, 1f);
		} else if (hair_color == 2) {
			return new Color (1.0f, 0.65f, 0f, 1f);
		} else if (hair_color == 3) {
			return new Color (0.61f, 0.330f, 0.010f, 1f);
		} else if (hair_color == 4) {
			return new Color (0.55f, 0.55f, 0.55f, 1f);
		} else if (hair_color == 5) {
			return new Color (0.4f, 0.4f, 0.4f, 1f);
		} else {
			return new Color (1.0f, 1.0f, 1.0f, 1f);
		}
	}

	//Helpers funcitons:
	public enum ActionSide : int
	{
		LEFT = 0, MIDDLE = 1, RIGHT = 2, ANY = 3,
		/// <summary>
		/// The mixed-case names share the values of the upper-case ones, so for example Left ==
		/// LEFT compares true.
		/// </summary>
		Left = LEFT, Middle = MIDDLE, Right = RIGHT
	}

	public static class Position
	{
		/// <summary>
		/// Aliases of Team's position ids; LIBERO and LB hold the same value.
		/// </summary>
		public const int PASSER = Team.POSITION_ID_SETTER;
		public const int LEFTY_HITTER_1 = Team.POSITION_ID_LEFT_HITTER_1;
		public const int LEFTY_HITTER_2 = Team.POSITION_ID_LEFT_HITTER_2;
		public const int MIDDLE_HITTER_1 = Team.POSITION_ID_MIDDLE_BLOCKER_1;
		public const int MIDDLE_HITTER_2 = Team.POSITION_ID_MIDDLE_BLOCKER_2;
		public const int RIGHT_HITTER = Team.POSITION_ID_RIGHT_HITTER;
		public const int LIBERO = Team.POSITION_ID_LIBERO;
		public const int LB = Team.POSITION_ID_LIBERO;
	}
	
	public enum ServeType : int
	{
		/// <summary>
		/// The values start at 1, so default(ServeType), which is 0, is not a named member.
		/// </summary>
		JUMP = 1, GROUND = 2
	}

	public ActionSide GetActionSide()
	{
		// Thresholds on local x: below 3 is RIGHT, from 3 up to but not including 6 is MIDDLE, 6
		// or more is LEFT. For example x = 4.5 gives MIDDLE and x = 6 gives LEFT.
		if (transform.localPosition.x < 3) {
			return ActionSide.RIGHT;			
		} else if (transform.localPosition.x < 6) {
			return ActionSide.MIDDLE;			
		} else {
			return ActionSide.LEFT;
		}
	}

	public SidePoint DesiredLocation()
	{
		// Can be null; FixedUpdateExternal checks for that before copying the vector.
		return State ().destination;
	}

	/// <summary>
	/// Runs a series of early-out checks and then a geometric test. A positive result has side
	/// effects: it marks the current state as processed and clears team.nextHitter, so at most one
	/// teammate can register the same touch.
	/// </summary>
	public bool BallCollision()
	{
		PlayerStateID stateID = StateID ();

		// Reception states ignore the ball while it is still over the opponent's half.
		if ((stateID == PlayerStateID.BUMP || stateID == PlayerStateID.HARDRECEPTIONLEFT || stateID == PlayerStateID.HARDRECEPTIONRIGHT) && !team.BallOnOurHalf ()) {
			return false;
		}

		// Blockers skip the nextHitter check; every other state must belong to the team's
		// designated next hitter.
		if (stateID != PlayerStateID.BLOCK) {
			if (team.nextHitter == null || team.nextHitter != this) {
				return false;
			}
		}
		
		// A ball with a recorded floor hit, or one flagged as climbing, can no longer be touched.
		if (ball.floorHitLocation != null || ball.climbing) {
			return false;
		}

		// Blocks two touches in a row by the same player.
		if (ball.lastTouchedBy == this) {
			return false;
		}

		if (stateID == PlayerStateID.RUN || stateID == PlayerStateID.IDLE) {
			return false;
		}

		// Once a touch or a block roll has been handled in this state, later calls return false
		// until a new state object takes over.
		if (State().ballCollisionProcessed) {
			return false;
		}

		// The contact point is the state's offset rotated by the player's z angle from their
		// position, then converted to court coordinates for the team's side. The ball must lie
		// within playerCollisionDistance of it separately in x and in y, which makes a square box,
		// and between the state's minimum and maximum z.
		SidePoint hitPoint = OffsetCalculator.GetOffsetPoint2(transform.localPosition, transform.localEulerAngles.z, State().ballCollisionOffsetX, State().ballCollisionOffsetY);
		CourtPoint actionPoint = hitPoint.toCourtPoint(team.side);
		if (Mathf.Abs(ball.transform.position.x - actionPoint.vector.x) <= Constants.playerCollisionDistance) {
			if (Mathf.Abs(ball.transform.position.y - actionPoint.vector.y) <= Constants.playerCollisionDistance) {
				if (ball.transform.position.z >= State().ballCollisionMinZ) {
					if (ball.transform.position.z <= State().ballCollisionMaxZ) {
						// Set before the block roll, so a failed block is not rolled again while
						// the player stays in this state.
						State().ballCollisionProcessed = true;
						if (StateID() == PlayerStateID.BLOCK) {

							float probability;
							// The computer team in single player gets a fixed chance. The user
							// team, and both teams in multiplayer, get a higher or lower chance
							// depending on GoodBlockPrediction.
							if (team.IsUserTeam() == false && !GameControl.control.isMultiplayer)
							{
								probability = Constants.playerBlockProbabilityForComputer;
							} else {
								if (GoodBlockPrediction())
								{
									probability = Constants.playerBlockProbabilityForUserGoodPrediction;
								} else {
									probability = Constants.playerBlockProbabilityForUserBasic;
								}
							}

							// Height is measured from 1.9: a height of 2.0 adds 0.1 times the
							// rate, and 1.8 subtracts the same amount.
							probability += (height-1.9f) * Constants.playerBlockCmToPercentRate;

							if (ProbabilityCalculator.getProbabilityResult(probability, this)) {
								// Clearing nextHitter makes the nextHitter check in BallCollision
								// fail for every non-blocking teammate.
								team.nextHitter = null;
								return true;					
							} else {
								return false;
							}
						} else {
							team.nextHitter = null;
							return true;	
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Returns false when no defence zone has been chosen (the value is 0 or less). Before the
	/// opponent's attack exists, zone 4 matches x above 6, zone 3 matches x in (3, 6] and zone 2
	/// matches x up to 3; so x = 3 counts for zone 2 here but is MIDDLE in GetActionSide.
	/// </summary>
	public bool GoodBlockPrediction()
	{
		if (team.userSelectedDefenceZone > 0)
		{
			if (team.opponent.attack == null)
			{
				if (team.userSelectedDefenceZone == 4)
				{
					if (this.X() > 6.0f)
					{
						return true;
					} else {
						return false;
					}
				} else if (team.userSelectedDefenceZone == 3)
				{
					if (this.X() > 3.0f && this.X() <= 6.0f)
					{
						return true;
					} else {
						return false;
					}
				} else if (team.userSelectedDefenceZone == 2) {
					if (this.X() <= 3.0f)
					{
						return true;
					} else {
						return false;
					}
				} else {
					return false;
				}
			} else {
				
				// Once the attack is known, the player's position no longer matters: ZONE1 and
				// ZONE2 need zone 4; ZONE3_QUICKSET, ZONE3_ALMA and ZONE6 need zone 3; ZONE4 needs
				// zone 2. Any other attack type returns false.
				if (team.opponent.attack.GetAttackType() == Attack.AttackType.ZONE1 || team.opponent.attack.GetAttackType() == Attack.AttackType.ZONE2)
				{
					if (team.userSelectedDefenceZone == 4)
					{
						return true;
					}
				}
				
				if (team.opponent.attack.GetAttackType() == Attack.AttackType.ZONE3_QUICKSET ||
				    team.opponent.attack.GetAttackType() == Attack.AttackType.ZONE3_ALMA ||
				    team.opponent.attack.GetAttackType() == Attack.AttackType.ZONE6)
				{
					if (team.userSelectedDefenceZone == 3)
					{
						return true;
					}
				}
				
				if (team.opponent.attack.GetAttackType() == Attack.AttackType.ZONE4)
				{
					if (team.userSelectedDefenceZone == 2)
					{
						return true;
					}
				}
				
			}			
		}

		return false;
	}

	/// <summary>
	/// Counts calls to FixedUpdateExternal.
	/// </summary>
	public int frameNr = 0;

	/// <summary>
	/// Phases run in a fixed order: bookkeeping, then hitting the ball, then the block jump, then
	/// the bump trigger, then the set-or-bump decision. Each phase returns as soon as it acts, so
	/// one call does at most one of these.
	/// </summary>
	public void FixedUpdateExternal()
	{
		frameNr++;
		PlayerStateID stateID = StateID ();

		if (DesiredLocation () != null) {
			destinationCopy = DesiredLocation ().vector;
		}

		stateDuration += Time.deltaTime;

		// BallCollision runs first because of short-circuit evaluation, so its side effects also
		// happen at the end of a point or match, even though no hit follows. Team states without a
		// case fall through to the checks below.
		if (BallCollision() && team.match.state != Match.State.END_OF_MATCH && team.match.state != Match.State.END_OF_POINT) {
			switch (team.state)
			{
				case Team.State.DEFENCING_SHOT:
					if (StateID() == PlayerStateID.BLOCK) {				
						ball.Hit (ProbabilityCalculator.GetHitLocation (HitScenario.TYPE_BLOCK, this, false, false, false), this);
						sound.Play(Sound.Melody.BALL_BLOCK);
						if (team.IsUserTeam())
						{
							NotificationCenter.Instance().PostNotification(new Notification(null, Event.USER_TEAM_BLOCK));
						} else {
							NotificationCenter.Instance().PostNotification(new Notification(null, Event.COMPUTER_TEAM_BLOCK));
						}
					} else {
						if (StateID() == PlayerStateID.PANCAKE) {
							ball.Hit(ProbabilityCalculator.GetHitLocation(HitScenario.TYPE_PANCAKE, this, false, false, false), this);
							sound.Play(Sound.Melody.BALL_SET);
						} else {

							CourtPoint hitLocation;
							// A hard reception is used only once the point has lasted more than 2
							// and the ball's horizontal speed exceeds 5.0.
							if (team.match.pointDuration > 2 && ball.HSpeed() > 5.0f) {
								hitLocation = ProbabilityCalculator.GetHitLocation(HitScenario.TYPE_FIRST_BALL_HARD_RECEPTION, this, false, false, false);
							} else {
								hitLocation = ProbabilityCalculator.GetHitLocation(HitScenario.TYPE_FIRST_BALL, this, false, false, false);
							}

							float preferedAngle = hitLocation.ballAngle;

							float setterBonus = 0f;
							float minAngle = 0f;
							SidePoint shp = SidePoint.fromCourtPoint(hitLocation, team.side);
							// Applies only when the target falls in the box 0 < x < 6, 6 < y < 9
							// in side coordinates. The setter bonus is 12 if the setter is more
							// than 4 from the target, else s². The floor is 89.5 − 2.3·p², where p
							// is the passer's own distance. Example: angle 70 with s = 2 gives 74,
							// and p = 1 gives a floor of 87.2, so the final angle is 87.2.
							if (shp.vector.x > 0 && shp.vector.x < 6f &&
								shp.vector.y > 6f && shp.vector.y < 9f ){

								Vector3 hp = new Vector3(shp.vector.x, shp.vector.y, 0f);
								float p = (transform.localPosition - hp).magnitude;
								float s = (team.f_setter.transform.localPosition - hp).magnitude;
								minAngle = 89.5f - (2.3f * p * p);
								setterBonus = (s > 4f) ? 12f : (s*s*1f);
								hitLocation.ballAngle += setterBonus;

								// The angle is capped at 88. The floor from minAngle applies
								// only when the cap was not hit.
								if (hitLocation.ballAngle > 88f) {
									hitLocation.ballAngle = 88f;
								} else {
									if (minAngle > hitLocation.ballAngle) {
										hitLocation.ballAngle = minAngle;
									}
								}
							}

							ball.Hit (hitLocation, this);

							sound.Play(Sound.Melody.BALL_BUMP);
						}

						if (team == team.match.userTeam) {
							NotificationCenter.Instance().PostNotification(new Notification(null, Event.USER_TEAM_HIT_FIRST_BALL));
						} else {
							NotificationCenter.Instance().PostNotification(new Notification(null, Event.COMPUTER_TEAM_HIT_FIRST_BALL));
						}
					}

					return;

				case Team.State.ATTACK_FIRST_BALL:

				    // Read before the pancake test; only the ZONE2_SETTER check guards against it
				    // being null.
				    Attack attack = team.attack;

					if (StateID () == PlayerStateID.PANCAKE) {
						ball.Hit(ProbabilityCalculator.GetHitLocation(HitScenario.TYPE_PANCAKE, this, false, false, false), this);

						sound.Play(Sound.Melody.BALL_SET);
						if (team == team.match.userTeam) {
							NotificationCenter.Instance().PostNotification(new Notification(null, Event.USER_TEAM_HIT_SECOND_BALL, 9));
						} else {
							NotificationCenter.Instance().PostNotification(new Notification(null, Event.COMPUTER_TEAM_HIT_SECOND_BALL, 9));
						}

					} else {

                        // Computed up front because every non-pancake branch below may fall back
                        // to it.
                        CourtPoint secondBallDestination = team.GetSecondBallDestination (attack, this);

						// Setter dump. The destination is chosen in this order: the user's pick,
						// then the opponent's pick, then the computed one. A picked destination is
						// nulled after use, so it applies to one hit only. Because this is an
						// attack, the THIRD_BALL event is posted.
						if (attack != null && attack.GetAttackType() == Attack.AttackType.ZONE2_SETTER) {
							if (team.userSelectedAttackDestination != null)
							{
								CourtPoint hitLocationUserSelected = ProbabilityCalculator.GetRandomLocationAroundPoint(team.userSelectedAttackDestination, this, false);
								team.userSelectedAttackDestination = null;
								hitLocationUserSelected = HitScenario.GetUserSelectedDestinationByUsingHitScenarios(hitLocationUserSelected, HitScenario.TYPE_SECOND_BALL_SETTER_ATTACK, this, true, false);
								ball.Hit(hitLocationUserSelected, this, true);
							} else if (team.oppSelectedAttackDestination != null)
							{
								CourtPoint hitLocationOppSelected = ProbabilityCalculator.GetRandomLocationAroundDest(team.oppSelectedAttackDestination, this);
								team.oppSelectedAttackDestination = null;
								hitLocationOppSelected = HitScenario.GetUserSelectedDestinationByUsingHitScenarios(hitLocationOppSelected, HitScenario.TYPE_SECOND_BALL_SETTER_ATTACK, this, true, false);
								ball.Hit(hitLocationOppSelected, this, true);
							} else {
								ball.Hit (secondBallDestination, this, true);
							}
							sound.Play(Sound.Melody.BALL_SET);
							if (team == team.match.userTeam) {
								NotificationCenter.Instance().PostNotification(new Notification(null, Event.USER_TEAM_HIT_THIRD_BALL, (int)attack.GetAttackType()));
							} else {
								NotificationCenter.Instance().PostNotification(new Notification(null, Event.COMPUTER_TEAM_HIT_THIRD_BALL, (int)attack.GetAttackType()));
							}
						} else {


                            // A player who is not the rotation's setter adds a random amount up to
                            // playerSetShotAddedAngleForNonSetter, but only while the angle is
                            // below 80.
                            if (team.currentRotation.GetSetter() != this && secondBallDestination.ballAngle < 80)
                            {
                                secondBallDestination.ballAngle += RandomGenerator.GetRange(0, Constants.playerSetShotAddedAngleForNonSetter, this, false);
                            }
							
							// After a poor reception, the set target drifts. The ball's distance
							// from the ideal reception point is capped at 8, and two separate
							// random draws are scaled: y by 1/5 (at most 1.6) and x by 1/16 (at
							// most 0.5), with a random sign on x. Example: draws of 4 and 8 give
							// yDrift 0.8 and xDrift 0.5.
							if (!team.IsGoodReception ()) {

							    var ballOnSide = SidePoint.fromCourtPoint(new CourtPoint(ball.transform.position), team.side);
								float maxDistancce = Vector3.Distance(ballOnSide.vector, new Vector3(Constants.perfectXForGoodReception, Constants.perfectYForGoodReception, ballOnSide.vector.z));

								if (maxDistancce > 8f)
								{
									maxDistancce = 8f;
								}

                                float drift = RandomGenerator.GetRange(0, maxDistancce, this, false);
							
								const float yDriftDivisor = 5;
							    float yDrift = drift/yDriftDivisor;
                                drift = RandomGenerator.GetRange(0, maxDistancce, this, false);

                                const float xDriftDivisor = 16;
							    float xDrift = drift/xDriftDivisor;

								if (RandomGenerator.GetRange(0, 1, this, false) > 0.5f)
								{								
									xDrift *= -1;
								}

                                // The team on the DOWN side subtracts the drift and the other side
                                // adds it, so y moves the same way relative to each team's own
                                // half.
                                if (team.side == Court.Side.DOWN)
                                {
                                    secondBallDestination.vector.x -= xDrift;
                                    secondBallDestination.vector.y -= yDrift;
                                } else {
									secondBallDestination.vector.x += xDrift;
									secondBallDestination.vector.y += yDrift;
                                }
							}


							// For quick sets, the quick hitter's remaining time from its state is
							// passed to Hit. The initial 0.1 is overwritten in both branches. If
							// there is no quick hitter, or it is not in QUICKSET, a normal hit is
							// made.
							if ((team.attack.GetAttackType() == Attack.AttackType.ZONE3_QUICKSET) || (team.attack.GetAttackType() == Attack.AttackType.ZONE3_ALMA))
							{
								Player quickHitter = team.currentRotation.GetQuickHitter();
								if (quickHitter != null && quickHitter.StateID() == PlayerStateID.QUICKSET) {
									PlayerStateQuickSet quickSetState = (PlayerStateQuickSet)quickHitter.stateManager.CurrentState();
									
									float waitTime = 0.1f;
									if (team.attack.GetAttackType() == Attack.AttackType.ZONE3_QUICKSET) {
										waitTime = quickSetState.remainingTimeForQuickSet();
									} else {
										waitTime = quickSetState.remainingTimeForAlma();
									}

									ball.Hit (secondBallDestination, waitTime, 1, this);
								} else {
									ball.Hit (secondBallDestination, this, true);
								}
							} else {
								ball.Hit (secondBallDestination, this, true);
							}
							sound.Play (Sound.Melody.BALL_SET);
							if (team.IsUserTeam ()) {
								NotificationCenter.Instance ().PostNotification (new Notification (null, Event.USER_TEAM_HIT_SECOND_BALL, (int)attack.GetAttackType ()));
							} else {
								NotificationCenter.Instance ().PostNotification (new Notification (null, Event.COMPUTER_TEAM_HIT_SECOND_BALL, (int)attack.GetAttackType ()));
							}
						}
					}

					return;

				case Team.State.ATTACK_SECOND_BALL:
					if (StateID () == PlayerStateID.PANCAKE) {
						ball.Hit(ProbabilityCalculator.GetHitLocation(HitScenario.TYPE_PANCAKE, this, false, false, false), this);
						sound.Play(Sound.Melody.BALL_BLOCK);
					} else if (StateID() == PlayerStateID.SPIKE) {
						string thirdBallType;
						// Each zone lookup checks ContainsKey first. An attacker not found under
						// zone 1, 2 or 4 uses the zone-6 scenario.
						if (team.currentRotation.attackerFromZone.ContainsKey(1) && this == team.currentRotation.attackerFromZone[1]) {
							thirdBallType = HitScenario.TYPE_THIRD_BALL_SPIKE_POSITION_1;
						} else if (team.currentRotation.attackerFromZone.ContainsKey(2) && this == team.currentRotation.attackerFromZone[2]) {
							thirdBallType = HitScenario.TYPE_THIRD_BALL_SPIKE_POSITION_2;
						} else if (team.currentRotation.attackerFromZone.ContainsKey(4) && this == team.currentRotation.attackerFromZone[4]) {
							thirdBallType = HitScenario.TYPE_THIRD_BALL_SPIKE_POSITION_4;
						} else {
							thirdBallType = HitScenario.TYPE_THIRD_BALL_SPIKE_POSITION_6;
						}
						
						CourtPoint ballDestination;
						// Same destination order as the setter dump: the user's pick, then the
						// opponent's pick, each consumed on use, then the scenario's own location.
						if (team.userSelectedAttackDestination != null) {
							ballDestination = ProbabilityCalculator.GetRandomLocationAroundPoint(team.userSelectedAttackDestination, this, false);
							team.userSelectedAttackDestination = null;
							ballDestination = HitScenario.GetUserSelectedDestinationByUsingHitScenarios(ballDestination, thirdBallType, this, true, false);
						} else if (team.oppSelectedAttackDestination != null)
						{
							ballDestination = ProbabilityCalculator.GetRandomLocationAroundDest(team.oppSelectedAttackDestination, this);
							team.oppSelectedAttackDestination = null;
							ballDestination = HitScenario.GetUserSelectedDestinationByUsingHitScenarios(ballDestination, thirdBallType, this, true, false);
						} else {
							ballDestination = ProbabilityCalculator.GetHitLocation(thirdBallType, this, true, true, false);

							// For the user team, or in multiplayer, a random extra angle up to
							// playerMaxAngleIncreaseWhenUserDidntSelectLocation is added, and the
							// result is capped at 85.
							if (team == team.match.userTeam || GameControl.control.isMultiplayer) {
								ballDestination.ballAngle += RandomGenerator.GetRange(0, 1, this, false) * Constants.playerMaxAngleIncreaseWhenUserDidntSelectLocation;
								if (ballDestination.ballAngle > 85) {
									ballDestination.ballAngle = 85;
								}
							}
						}

						SidePoint prevHit = SidePoint.fromCourtPoint(ball.previousHitLocation, team.side);
                        
                        // If the previous touch landed outside x in [1.15, 2.95] and y in [7.15,
                        // 9.24], the angle grows by a random amount up to 0.6 times that touch's
                        // distance from the ideal point; a distance of 3 allows up to 1.8. This
                        // increase is applied after the 85 cap and is not capped itself.
                        if (prevHit.vector.x < 1.15f || prevHit.vector.x > 2.95f || prevHit.vector.y < 7.15f || prevHit.vector.y > 9.24f) {
						    float distance = Vector3.Distance(prevHit.vector, new Vector3(Constants.perfectXForGoodReception, Constants.perfectYForGoodReception, prevHit.vector.z));

							float angleIncrease = RandomGenerator.GetRange(0, distance * 0.6f, this, false);
							Debug.Log("Smec, povecaj ugao zbog loseg prijema, distance: " + distance + ", angle increase: " + angleIncrease);
							ballDestination.ballAngle += angleIncrease;
						}
						
						ball.Hit (ballDestination, this);
						
						sound.Play (Sound.Melody.BALL_SPIKE);
					} else if (StateID () == PlayerStateID.QUICKSET) {
						CourtPoint ballDestination;
						if (team.userSelectedAttackDestination != null) {
							ballDestination = ProbabilityCalculator.GetRandomLocationAroundPoint(team.userSelectedAttackDestination, this, false);
							team.userSelectedAttackDestination = null;

							// goesToAlma chooses between the two quick-set scenarios in each of
							// the three destination sources.
							if (((PlayerStateQuickSet)State()).goesToAlma) {
								ballDestination = HitScenario.GetUserSelectedDestinationByUsingHitScenarios(ballDestination, HitScenario.TYPE_THIRD_BALL_QUICK_SET_ALMA, this, true, false);
							} else {
								ballDestination = HitScenario.GetUserSelectedDestinationByUsingHitScenarios(ballDestination, HitScenario.TYPE_THIRD_BALL_QUICK_SET, this, true, false);
							}
						}  else if (team.oppSelectedAttackDestination != null)
						{
							ballDestination = ProbabilityCalculator.GetRandomLocationAroundDest(team.oppSelectedAttackDestination, this);
							team.oppSelectedAttackDestination = null;
							
							if (((PlayerStateQuickSet)State()).goesToAlma) {
								ballDestination = HitScenario.GetUserSelectedDestinationByUsingHitScenarios(ballDestination, HitScenario.TYPE_THIRD_BALL_QUICK_SET_ALMA, this, true, false);
							} else {
								ballDestination = HitScenario.GetUserSelectedDestinationByUsingHitScenarios(ballDestination, HitScenario.TYPE_THIRD_BALL_QUICK_SET, this, true, false);
							}
						} else {
							if (((PlayerStateQuickSet)State()).goesToAlma) {								
								ballDestination = ProbabilityCalculator.GetHitLocation(HitScenario.TYPE_THIRD_BALL_QUICK_SET_ALMA, this, true, true, false);
							} else {
								ballDestination = ProbabilityCalculator.GetHitLocation(HitScenario.TYPE_THIRD_BALL_QUICK_SET, this, true, true, false);
							}

							if (team == team.match.userTeam || GameControl.control.isMultiplayer) {
								ballDestination.ballAngle += RandomGenerator.GetRange(0, 1, this, false) * Constants.playerMaxAngleIncreaseWhenUserDidntSelectLocation;
								if (ballDestination.ballAngle > 85) {
									ballDestination.ballAngle = 85;
								}
							}
						}
						ball.Hit (ballDestination, this);
						sound.Play (Sound.Melody.BALL_SPIKE);
					} else {
						// Any other state, such as a bump, uses the third-ball bump scenario, with
						// the flag passed as false where the spike uses true.
						CourtPoint ballDestination;
						if (team.userSelectedAttackDestination != null) {
							ballDestination = ProbabilityCalculator.GetRandomLocationAroundPoint(team.userSelectedAttackDestination, this, false);
							team.userSelectedAttackDestination = null;
							ballDestination = HitScenario.GetUserSelectedDestinationByUsingHitScenarios(ballDestination, HitScenario.TYPE_THIRD_BALL_BUMP, this, false, false);
						}  else if (team.oppSelectedAttackDestination != null)
						{
							ballDestination = ProbabilityCalculator.GetRandomLocationAroundDest(team.oppSelectedAttackDestination, this);
							team.oppSelectedAttackDestination = null;
							ballDestination = HitScenario.GetUserSelectedDestinationByUsingHitScenarios(ballDestination, HitScenario.TYPE_THIRD_BALL_BUMP, this, false, false);
						} else {
							ballDestination = ProbabilityCalculator.GetHitLocation(HitScenario.TYPE_THIRD_BALL_BUMP, this, false, true, false);
						}
	

						// Overrides any earlier angle with a value from 70 to 84.
						if (Y() > 7.0f) { // Smec blizu mreze
							ballDestination.ballAngle = 70 + RandomGenerator.GetRange(0, 1, this, false) * 14;
						}

						ball.Hit (ballDestination, this);
						sound.Play (Sound.Melody.BALL_BUMP);
					}

					// Posted after every third-ball branch, the pancake included.
					if (team.IsUserTeam ()) {
						NotificationCenter.Instance ().PostNotification (new Notification (null, Event.USER_TEAM_HIT_THIRD_BALL));
					} else {
						NotificationCenter.Instance ().PostNotification (new Notification (null, Event.COMPUTER_TEAM_HIT_THIRD_BALL));
					}

					return;
			}
		}

		// Block jump: the opponent is attacking, this player is one of the rotation's blockers and
		// is not yet blocking, the ball has less than playerBlockJumpPreTime left to travel, and
		// the remaining run is within playerBlockMaxDistance.
		if (team.opponent.state == Team.State.ATTACK_SECOND_BALL) {
			if (IsBlocker() && StateID () != PlayerStateID.BLOCK) {
				if (ball.remainingTravelingTime < Constants.playerBlockJumpPreTime && move.GetRemainingDistance() <= Constants.playerBlockMaxDistance) {
					Dictionary<Parameter.ParameterType, System.Object> parameters = new Dictionary<Parameter.ParameterType, System.Object> ();
					parameters.Add (Parameter.ParameterType.DESTINATION, DesiredLocation());
					SetDesiredState (Transition.BLOCK, parameters);
					return;
				}
			}
		}

		if (team.match.state != Match.State.END_OF_MATCH && team.match.state != Match.State.END_OF_POINT) {

			if (this == team.nextHitter) {
				// The pancake helper qualifies in any team state; everyone else needs one of the
				// three rally states.
				if (team.state == Team.State.DEFENCING_SHOT || team.state == Team.State.ATTACK_FIRST_BALL
				    || team.state == Team.State.ATTACK_SECOND_BALL || this == team.pancakeHelper) {
					if (StateID () == PlayerStateID.RUN || StateID () == PlayerStateID.IDLE) {
						if (this != ball.lastTouchedBy) {
							float travelingTime = ball.GetTravellingTimeToDesiredHeight (Constants.playerBumpShotZ); //is above the reception height
							// The ball must reach the bump height within playerBumpShotTiming from
							// now, and at least 0.4 s must have passed since lastTimeInBumpState.
							if (travelingTime > 0 && travelingTime <= Constants.playerBumpShotTiming
							    && Time.time - lastTimeInBumpState >= 0.4f) {

								// While the ball is still on the opponent's half, the bump waits
								// until a landing point is predicted, and it skips points whose
								// side y exceeds 9. The pancake helper bypasses this check.
								if (!team.BallOnOurHalf () && this != team.pancakeHelper) {
									SidePoint ballDestination = ball.GetBallDestinationOnDesiredHeight (Constants.playerBumpShotCheckBallDestinationAtHeight, team.side); // reception height
									if (ballDestination == null) {
										return;
									}
									if (ballDestination.vector.y > 9) {
										return;
									}
								}

								// The attack type is decided before the first touch, with false
								// here. The set path below passes true.
								if (team.state == Team.State.ATTACK_FIRST_BALL) {
									team.DetermineAttackType (false);
								}

								Dictionary<Parameter.ParameterType, System.Object> parameters = new Dictionary<Parameter.ParameterType, System.Object> ();
								parameters.Add (Parameter.ParameterType.DESTINATION, DesiredLocation());

								if (receptionType == ReceptionType.HARD_RECEPTION_RIGHT)
								{
									SetDesiredState (Transition.HARDRECEPTIONRIGHT, parameters);
								} else if (receptionType == ReceptionType.HARD_RECEPTION_LEFT)
								{
									SetDesiredState (Transition.HARDRECEPTIONLEFT, parameters);
								} else {
									SetDesiredState (Transition.BUMP, parameters);
								}

								return;
							}
						}
					}
				}
			}
		}
		
		// Runs at most until setShotDecided is set, and only for the next hitter in RUN or IDLE on
		// the team's first ball.
		if (team.state == Team.State.ATTACK_FIRST_BALL && !setShotDecided && this == team.nextHitter && this != ball.lastTouchedBy) {
			if (StateID () == PlayerStateID.RUN || StateID () == PlayerStateID.IDLE) {
				float travelingTime = ball.GetTravellingTimeToDesiredHeight (Constants.playerSetShotDesiredHeight); //the reception height
				
				SidePoint receptionBallDestination = ball.GetBallDestinationOnDesiredHeight (Constants.playerSetShotDesiredHeight, team.side);
				float distanceFromBall = 0f;
				if (receptionBallDestination != null) {
					distanceFromBall = (transform.localPosition - new Vector3(receptionBallDestination.vector.x, receptionBallDestination.vector.y, 0)).magnitude;
				}

				// The set becomes a bump when there is no predicted point; when less than 0.45 s
				// remains and the point is more than 1.5 away; or when less than 0.15 s remains,
				// negative values included. Example: 0.3 s at distance 2 gives a bump, and 0.3 s
				// at distance 1 continues.
				if (receptionBallDestination == null || 
				    (travelingTime < 0.45 && distanceFromBall > 1.5f) || travelingTime < 0.15f) {

					receptionType = ReceptionType.BUMP;
					GoToReceivingLocation (null, ReceptionType.BUMP);
					setShotDecided = true;
					return;
				}

				// Needs the ball within playerBumpOrSetShotMaxBallDistance both from the player's
				// world position and from the predicted point, and the timing within (0,
				// playerSetShotTiming].
				if ((transform.position - new Vector3(ball.transform.position.x, ball.transform.position.y)).magnitude < Constants.playerBumpOrSetShotMaxBallDistance && 
				    distanceFromBall < Constants.playerBumpOrSetShotMaxBallDistance && travelingTime > 0 && travelingTime <= Constants.playerSetShotTiming)
				{
					team.DetermineAttackType (true);

					// A ZONE2_SETTER attack requests a setter dump; every other type, or a null
					// attack, requests a normal set.
					if (team.attack != null && team.attack.GetAttackType() == Attack.AttackType.ZONE2_SETTER)
					{
						Dictionary<Parameter.ParameterType, System.Object> parameters = new Dictionary<Parameter.ParameterType, System.Object> ();
						parameters.Add (Parameter.ParameterType.DESTINATION, DesiredLocation());
						
						SetDesiredState (Transition.SETTERDUMP, parameters);
					} else {
						Dictionary<Parameter.ParameterType, System.Object> parameters = new Dictionary<Parameter.ParameterType, System.Object> ();
						parameters.Add (Parameter.ParameterType.DESTINATION, DesiredLocation());
						
						SetDesiredState (Transition.SETSHOT, parameters);
					}

					if (team == team.match.userTeam) {
						NotificationCenter.Instance().PostNotification(new Notification(null, Event.USER_TEAM_ATTACK_ZONE_DETERMINED));
					}

					
					return;
				}				
			}
		}
	}

	public Vector2 GetVectorProjection(CourtPoint cp)
	{
		float sidemp = 1;
		if (team.side == Court.Side.UP) {
			sidemp = -1;
		}

		// Vector3.Project(...).magnitude is never negative, so each component's sign comes only
		// from the team side and the fixed −1 on y.
		float projectionY = -1 * Vector3.Project (cp.vector-this.transform.position, this.transform.up).magnitude * sidemp;
		float projectionX = Vector3.Project (cp.vector-this.transform.position, this.transform.right).magnitude * sidemp;

		// The Vector3 is converted implicitly to Vector2, which drops z.
		Vector2 result = new Vector3(projectionX, projectionY);

		Debug.Log ("vector projection for player: " + this.ToString() + ", cp: " + cp.ToString() + " is: " + result);

		return result;
	}
	
	public bool IsBlocker()
	{
		// A linear scan that compares references against the current rotation's blockers.
		foreach (Player p in team.currentRotation.blockers) {
			if (p == this) {
				return true;
			}
		}
		return false;
	}

	public void SetDesiredState(Transition transition)
	{
		// Passes null parameters; the state manager decides whether the transition is taken.
		stateManager.SetDesiredTransition (transition, null);
	}

	public void SetDesiredState(Transition transition, Dictionary<Parameter.ParameterType, System.Object> parameters)
	{
		stateManager.SetDesiredTransition (transition, parameters);
	}

	public void SetStateUnconditional(Transition transition)
	{
		// Uses the state manager's unconditional path, with null parameters.
		stateManager.SetTransitionUnconditional (transition, null);
	}

	public void SetStateUnconditional(Transition transition, Dictionary<Parameter.ParameterType, System.Object> parameters)
	{
		stateManager.SetTransitionUnconditional (transition, parameters);
	}

	public void SetDesiredDestination(SidePoint destination)
	{
		SetDesiredDestination (destination, PlayerMove.RotationType.UNKNOWN);
	}

	public void SetDesiredDestination(SidePoint destination, PlayerMove.RotationType rotationType)
	{
		// Targets past y = 9 with x strictly between −1 and 10 are pulled back to 8.8; for
		// example, (5, 9.5) becomes (5, 8.8) and (11, 9.5) is unchanged. The passed object is
		// changed in place.
		if (destination.vector.y > 9f && destination.vector.x > -1 && destination.vector.x < 10) {
			destination.vector.y = 8.8f;
		}

		// Only a destination the state manager accepts reaches PlayerMove; an idle player is also
		// sent a RUN transition toward it.
		if (stateManager.SetDesiredDestination (destination, rotationType)) {
			move.SetDestinationUnconditional(destination, rotationType);

			if (StateID() == PlayerStateID.IDLE) {
				Dictionary<Parameter.ParameterType, System.Object> parameters = new Dictionary<Parameter.ParameterType, System.Object> ();
				parameters.Add (Parameter.ParameterType.DESTINATION, destination);
				SetDesiredState (Transition.RUN, parameters);
			}
		}
	}

	public override int getFixedSeed()
	{
		// The team seed offset by GetId, so each player's random sequence differs from their
		// teammates'.
		return team.getFixedSeed() + GetId();
	}

	public override string randomToString()
	{
		return " player: " + team.short_name + " " + short_name;
	}
}
