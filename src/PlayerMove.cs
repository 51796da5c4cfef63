using UnityEngine;

/// <summary>
/// Moves a player, one physics step at a time, toward the current state's destination with that
/// state's speed profile, and turns it (headings in degrees, 0 facing the net, 90 facing -x).
/// Speed rises by the acceleration up to maxSpeed and follows the braking curve v = sqrt(2·d·s)
/// into the destination, so the player stops on it; braking set by a state slows it to a stop
/// wherever it is. A run ends, back in IDLE, once the player is on the spot and turned.
/// </summary>
public class PlayerMove : MonoBehaviour
{
	/// <summary>
	/// RUN_TOWARD_BALL: face the way of the run and keep that heading at the end. UNKNOWN: face
	/// the destination's heading, turning to run only for moves too long to shuffle.
	/// </summary>
	public enum RotationType
	{
		RUN_TOWARD_BALL,
		UNKNOWN
	}

	public bool braking;
	public bool maxSpeedReached;
	public bool rotating;

	// The player's own speed profile, which a state copies on entry.
	public float defaultMaxSpeed;
	public float defaultAcceleration;
	public float defaultAccelerationTime;
	public float defaultAccelerationDistance;
	public float ddefaultDecelaration;
	public float defaultBrakingTime;
	public float defaultBrakingDistance;
	public float defaultMinFullSpeedDistance;

	private Player player;
	private Ball ball;
	private float speed;
	private bool selfBraking;
	private RotationType rotationType = RotationType.UNKNOWN;
	private SidePoint lastDestination;

	void Awake()
	{
		player = GetComponent<Player>();
		ball = GameObject.Find("Ball").GetComponent<Ball>();
	}

	/// <summary>
	/// Agility is rated up to 5 (the libero's is raised by 5 when loaded); each point away from 5
	/// changes the standard speed by 6.5 %. Both teams of a two-player match use the user speed.
	/// </summary>
	public void InitSpeedParams()
	{
		float standardSpeed = (player.team.IsUserTeam() || GameControl.control.isMultiplayer)
			? Constants.playerUserTeamStandardSpeed : Constants.playerComputerTeamStandardSpeed;
		defaultMaxSpeed = standardSpeed * (1f + Constants.playerAgilityToSpeedCoef * (player.agility - 5f) / 10f);
		defaultAcceleration = Constants.playerStandardAcceleration;
		ddefaultDecelaration = Constants.playerStandardDeceleration;
		defaultAccelerationTime = defaultMaxSpeed / defaultAcceleration;
		defaultAccelerationDistance = defaultMaxSpeed * defaultAccelerationTime / 2f;
		defaultBrakingTime = defaultMaxSpeed / ddefaultDecelaration;
		defaultBrakingDistance = defaultMaxSpeed * defaultBrakingTime / 2f;
		defaultMinFullSpeedDistance = defaultAccelerationDistance + defaultBrakingDistance;
	}

	public void FixedUpdateExternal()
	{
		FSMPlayerState state = player.State();
		SidePoint dest = state.destination;
		if (dest != lastDestination)
		{
			// A destination the state set itself (the spike run-up) is run at straight.
			lastDestination = dest;
			rotationType = RotationType.RUN_TOWARD_BALL;
		}
		if (!braking)
		{
			selfBraking = false;
		}
		float dt = Time.deltaTime;
		Vector3 pos = transform.localPosition;
		Vector3 toDest = dest == null ? Vector3.zero : new Vector3(dest.vector.x - pos.x, dest.vector.y - pos.y, 0);
		float distance = toDest.magnitude;

		rotating = false;
		if (state.canRotate && dest != null)
		{
			float wanted = Heading();
			if (distance > Constants.playerDestinationHeadingTreshold)
			{
				float runHeading = HeadingOf(toDest);
				wanted = (rotationType == RotationType.UNKNOWN && KeepsDestinationHeading(toDest, dest.Heading, runHeading)) ? dest.Heading : runHeading;
			}
			else if (rotationType == RotationType.UNKNOWN)
			{
				wanted = dest.Heading;
			}
			float delta = Mathf.DeltaAngle(Heading(), wanted);
			float maxTurn = Constants.playerRotationSpeed * dt;
			transform.localEulerAngles = new Vector3(0, 0, Heading() + Mathf.Clamp(delta, -maxTurn, maxTurn));
			rotating = Mathf.Abs(delta) > Constants.playerHeadingTreshold;
		}

		maxSpeedReached = false;
		if (state.canMove && distance > 0f)
		{
			float stopSpeed = Mathf.Sqrt(2f * state.decelaration * distance);
			if (braking && !selfBraking)
			{
				speed = Mathf.Max(0f, speed - state.decelaration * dt);
			}
			else
			{
				float topSpeed = rotating ? state.maxSpeed * Constants.playerRotatingDecreaseCoef : state.maxSpeed;
				speed = Mathf.MoveTowards(speed, topSpeed, (speed < topSpeed ? state.acceleration : state.decelaration) * dt);
				maxSpeedReached = speed >= state.maxSpeed;
				braking = speed >= stopSpeed;
				selfBraking = braking;
			}
			speed = Mathf.Min(speed, stopSpeed);
			transform.localPosition = pos + toDest * (Mathf.Min(speed * dt, distance) / distance);
		}
		else
		{
			speed = 0f;
		}

		if (player.StateID() == PlayerStateID.RUN && !rotating && GetRemainingDistance() <= Constants.playerDestinationReachedTreshold)
		{
			player.SetDesiredState(Transition.IDLE);
		}
	}

	/// <summary>
	/// A short move (up to 0.9 forward, 2.8 back, 1.5 sideways in the destination's frame), or one
	/// within 30 degrees of the destination heading, is made facing that heading.
	/// </summary>
	private bool KeepsDestinationHeading(Vector3 toDest, float destHeading, float runHeading)
	{
		if (Mathf.Abs(Mathf.DeltaAngle(runHeading, destHeading)) <= Constants.playerKeepDestinationHeadingAngleTreshold)
		{
			return true;
		}
		float r = destHeading * Mathf.Deg2Rad;
		Vector3 forward = new Vector3(-Mathf.Sin(r), Mathf.Cos(r), 0);
		float ahead = Vector3.Dot(toDest, forward);
		float sideways = Mathf.Abs(toDest.x * forward.y - toDest.y * forward.x);
		return ahead <= Constants.playerMaxForwardMotionWithoutRotation && ahead >= Constants.playerMaxBackwardMotionWithoutRotation
			&& sideways <= Constants.playerMaxSidewaysMotionWithoutRotation;
	}

	/// <summary>
	/// Teleport, for formations at the start of a point; the player then stands on the spot.
	/// </summary>
	public void SetPosition(SidePoint p)
	{
		transform.localPosition = new Vector3(p.vector.x, p.vector.y, 0);
		transform.localEulerAngles = new Vector3(0, 0, p.Heading);
		speed = 0f;
		braking = false;
		SetDestinationUnconditional(new SidePoint(p.vector.x, p.vector.y, 0, p.Heading), RotationType.UNKNOWN);
	}

	/// <summary>
	/// Sets the current state's destination, whatever the state.
	/// </summary>
	public void SetDestinationUnconditional(SidePoint destination, RotationType rotationType)
	{
		player.State().destination = destination;
		lastDestination = destination;
		this.rotationType = rotationType;
		braking = false;
		selfBraking = false;
	}

	public void GoToBumpLocation(SidePoint ballDestAtHeight)
	{
		GoToReceivingLocation(ballDestAtHeight, Constants.playerBumpBallCollisionOffsetX, Constants.playerBumpBallCollisionOffsetY);
	}

	public void GoToHardReceptionRightLocation(SidePoint ballDestAtHeight)
	{
		GoToReceivingLocation(ballDestAtHeight, Constants.playerHardReceptionRightBallCollisionOffsetX, Constants.playerHardReceptionRightBallCollisionOffsetY);
	}

	public void GoToHardReceptionLeftLocation(SidePoint ballDestAtHeight)
	{
		GoToReceivingLocation(ballDestAtHeight, Constants.playerHardReceptionLeftBallCollisionOffsetX, Constants.playerHardReceptionLeftBallCollisionOffsetY);
	}

	/// <summary>
	/// Stands the player, facing the incoming ball, so that the contact point of the reception
	/// meets the ball at reception height; without a point, the one at bump height is used, else
	/// the ball's destination.
	/// </summary>
	private void GoToReceivingLocation(SidePoint ballDestAtHeight, float offsetX, float offsetY)
	{
		Court.Side side = player.team.side;
		if (ballDestAtHeight == null)
		{
			ballDestAtHeight = ball.GetBallDestinationOnDesiredHeight(Constants.playerBumpShotZ, side);
			if (ballDestAtHeight == null)
			{
				ballDestAtHeight = SidePoint.fromCourtPoint(ball.destination, side);
			}
		}
		SidePoint target = OffsetCalculator.GetLocationWithOffset(new SidePoint(transform.localPosition), ballDestAtHeight, ball,
			offsetX, offsetY, RotationType.UNKNOWN, side);
		SidePoint ballNow = SidePoint.fromCourtPoint(new CourtPoint(ball.transform.position), side);
		target.Heading = HeadingOf(ballNow.vector - ballDestAtHeight.vector);
		player.SetDesiredDestination(target, RotationType.UNKNOWN);
	}

	public float GetRemainingDistance()
	{
		SidePoint dest = player.State().destination;
		if (dest == null)
		{
			return 0f;
		}
		return new Vector2(dest.vector.x - transform.localPosition.x, dest.vector.y - transform.localPosition.y).magnitude;
	}

	public float remainingDistanceMagnitude
	{
		get { return GetRemainingDistance(); }
	}

	public float Heading()
	{
		return Mathf.Repeat(transform.localEulerAngles.z, 360f);
	}

	public float GetHeadingTowardBall()
	{
		return GetHeadingTowardSidePoint(SidePoint.fromCourtPoint(new CourtPoint(ball.transform.position), player.team.side));
	}

	public float GetHeadingTowardSidePoint(SidePoint sp)
	{
		return HeadingOf(sp.vector - transform.localPosition);
	}

	/// <summary>
	/// Time from standing to cover the distance, speeding up to coef times the top speed, without
	/// the braking at the end.
	/// </summary>
	public float GetTravellingTimeWithoutBraking(float distance, float coef)
	{
		float v = defaultMaxSpeed * coef;
		float accelerationDistance = v * v / (2f * defaultAcceleration);
		if (distance <= accelerationDistance)
		{
			return Mathf.Sqrt(2f * distance / defaultAcceleration);
		}
		return v / defaultAcceleration + (distance - accelerationDistance) / v;
	}

	private static float HeadingOf(Vector3 v)
	{
		return Mathf.Repeat(-Mathf.Atan2(v.x, v.y) * Mathf.Rad2Deg, 360f);
	}
}
