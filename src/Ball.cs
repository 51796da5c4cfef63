/*
 * Simulates and draws the ball's flight in court coordinates, where z is height. A Hit overload
 * sets the launch state, from a target and launch angle, a velocity vector, or a target and flight
 * time, then switches to MOVING. FixedUpdate advances a parabola whose gravity is scaled by spin,
 * detects floor contact and applies bounce friction. It stops the ball once it slows below a
 * threshold. The first landing is recorded, shown and broadcast as BALL_FLOOR_HIT; Reset clears
 * that record so the next landing again counts as first.
 */
using System.Diagnostics;
using UnityEngine;

public class Ball : RandomGenUser
{
    public enum State
    {
        STOP = 1, MOVING
    }

    public Player lastTouchedBy;
    public PlayerStateID lastTouchedByState;
    /// <summary>
    /// Cleared by FixedUpdate once the height starts to fall; only the angle-based Hit overload
    /// sets it back to true.
    /// </summary>
    public bool climbing = true;
    /// <summary>
    /// Multiplies gravity in every trajectory formula, so spin above the no-spin value makes the
    /// ball drop faster; it also drives the animator speed.
    /// </summary>
    private float spin = 1f;

    private Vector3 previousPosition = new Vector3();

    private State state = State.STOP;

    //Destination
    public CourtPoint destination;

    public CourtPoint previousHitLocation = new CourtPoint();

    //Floor hit
    public FloorHit floorHit;
    public FloorHit actualHit;
    public CourtPoint floorHitLocation;
    public CourtPoint actualHitLocation;
    public Vector3 floorHitMoveVector;
    /// <summary>
    /// Counts floor contacts since the last Reset; only the first contact records a hit location,
    /// and the first and later contacts change spin differently.
    /// </summary>
    private int floorHitCount;

    public SpriteRenderer spriteRenderer;

    //Physics
    private Vector3 currentSpeed;
    public double speedX;
    public double speedY;
    public double speedZ;
    /// <summary>
    /// Vertical launch speed of the current arc; together with z0 it is reset at each bounce so the
    /// arc restarts from the floor.
    /// </summary>
    private double vz0;
    public double travellingTime;
    /// <summary>
    /// Flight time computed at the hit; remainingTravelingTime counts it down to zero in
    /// FixedUpdate, while travellingTime counts up from the last hit or bounce.
    /// </summary>
    public double expectedTravelingTime;
    public double remainingTravelingTime;

    private double z0;
    public double horizontalSpeedOnFirstFloorHit;

    public Sprite spriteClassic;
    public Sprite spriteItalian;
    public Sprite spriteOfficial;

    public Stopwatch stopwatch;
    private Animator anim;
    private Sound sound;

    /// <summary>
    /// Chosen so the sine in FixedUpdate reaches 1 when the ball is at camera height.
    /// </summary>
    private float sinFactor = (Mathf.PI/2) / ch;

    private float ballZeroSize = 0.7f;
    private float sizeRatio;
    private float scaleO;
    private float sin;
    private float scaleS;
    private float scale;
    /// <summary>
    /// Weights for averaging the perspective scale (12) with the sine-based scale (1).
    /// </summary>
    private float ponderS = 1;
    private float ponderO = 12;

	public override int getFixedSeed ()
	{
		return Constants.randomGenFixedSeedBall;
	}

	public void Awake()
    {
        stopwatch = Stopwatch.StartNew();
        sound = GameObject.Find("Sound").GetComponent<Sound>();
        anim = GetComponent<Animator>();
        // The sprite and animator keep their defaults unless the setting names one of these two
        // ball types.
        if (Settings.getBallType() == "Italian")
        {
            GetComponent<SpriteRenderer>().sprite = spriteItalian;
            anim.SetTrigger ("Italian");
        }
        if (Settings.getBallType() == "Official")
        {
            GetComponent<SpriteRenderer>().sprite = spriteOfficial;
            anim.SetTrigger("Official");
        }
    }

    public Vector3 GlobalLocation()
    {
        return transform.position;
    }

    public void SetPosition(float x, float y, float z)
    {
        transform.position = new Vector3(x, y, z);
        SetSpin(Constants.ballNoSpin);
        // A placed ball gets no spin and a random rotation between 0 and 180 degrees.
        transform.rotation = Quaternion.Euler(0, 0, 180f * RandomGenerator.GetRange(0, 1f, this));
    }

    public Vector3 RelativeLocation(Vector3 root)
    {
        return transform.position - root;
    }

	public float HSpeed()
	{
		return new Vector2((float)speedX, (float)speedY).magnitude;
	}

    /// <summary>
    /// Read by the sinFactor initializer; static fields are set before instance initializers run.
    /// </summary>
    static float ch = Constants.courtCameraHeight;

    public Vector3 RelativeDestination(Vector3 root)
    {
        return destination.vector - root;
    }

    public void FixedUpdate()
    {
        // Perspective size grows as the ball nears camera height. At z = 0 the ratio is 1, scaleO
        // is 0.7, the sine is 0 and scaleS is 0.1, so the scale is (0.7×12 + 0.1×1) / 13 ≈ 0.654.
        sizeRatio = ch / (ch - transform.position.z);
        scaleO = ballZeroSize * sizeRatio;
        sin = Mathf.Sin(transform.position.z * sinFactor);
        scaleS = 0.1f + sin * ch;
        scale = (((scaleO * ponderO) + (scaleS * ponderS)) / (ponderO + ponderS));
        transform.localScale = new Vector3(scale, scale, scale);

        // Picks the sorting layer by height; the name is compared first so it is assigned only on
        // a change.
        if (transform.position.z < Constants.ballMaxZBelowPlayers)
        {
            if (spriteRenderer.sortingLayerName != "BallLow")
                spriteRenderer.sortingLayerName = "BallLow";
        }
        else
        {
            if (spriteRenderer.sortingLayerName != "BallHigh")
                spriteRenderer.sortingLayerName = "BallHigh";
        }

        // Saved before moving so the floor-crossing interpolation and the climbing check compare
        // against the previous step.
        previousPosition = transform.position;
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the timers and the
        // integration advance at a steady rate.
        remainingTravelingTime -= Time.deltaTime;

        if (remainingTravelingTime < 0)
            remainingTravelingTime = 0;

        if (state == State.MOVING)
        {                                     
            travellingTime += Time.deltaTime;

            // Height is computed in closed form from the arc's start, so it does not drift; x and
            // y still advance by speed × step.
            double heightOnProjectile = z0 + (vz0 * travellingTime) - (Constants.ballGravity * spin * travellingTime * travellingTime) / 2;
            transform.position += new Vector3 ((float) speedX * Time.deltaTime,
                                                         (float) speedY * Time.deltaTime, 
                                                         (float) (heightOnProjectile - transform.position.z));
            if (climbing)
                if (previousPosition.z > transform.position.z)
                    climbing = false;

            speedZ = (float)(vz0 - (Constants.ballGravity * spin * travellingTime));

            // Floor contact; the ball may be slightly below zero here, and the following arc
            // starts from z0 = 0.
            if (transform.position.z <= 0)
            {
                if (floorHitCount == 0)
                {
                    // Finds the fraction of the last step at which the floor was crossed, then
                    // moves it 30% toward the step's end. Going from 0.2 to -0.2 gives 0.5, then
                    // 0.5 + 0.5×0.3 = 0.65.
                    double timeAtTheFloor = (previousPosition.z / (previousPosition.z - transform.position.z));
                    timeAtTheFloor += (1 - timeAtTheFloor) * 0.3;
                    double timeBeforFloorTouch = Time.deltaTime * timeAtTheFloor;

                    sound.Play(Sound.Melody.BALL_FLOOR_HIT);
                    actualHitLocation = new CourtPoint(new Vector3((float)(previousPosition.x + speedX * timeBeforFloorTouch),
                                                                               (float) (previousPosition.y + speedY * timeBeforFloorTouch),
                                                                               0));

                    floorHitLocation = actualHitLocation.Clone();
                    // The shown location comes from floorHit's mapping of the contact point;
                    // actualHitLocation keeps the unmapped point.
                    floorHitLocation.vector = floorHit.GetFloorHitLocation(actualHitLocation.vector);
                    floorHitMoveVector = new Vector3((float)speedX, (float)speedY, (float)speedZ);
                    floorHit.Show(floorHitLocation.vector);
                    NotificationCenter.Instance().PostNotification(this, Event.BALL_FLOOR_HIT);
                }

                floorHitCount++;

                z0 = 0;
                // Adds back one step of gravity to get the vertical speed one step earlier, then
                // reflects it upward and damps it by the vertical coefficient.
                double justBeforeFloorHit = speedZ + Constants.ballGravity * spin * Time.deltaTime;
                vz0 = System.Math.Abs(justBeforeFloorHit) * Constants.ballVerticalFrictionCoef;
                travellingTime = 0;
                speedX = speedX * Constants.ballHorizontalFrictionCoef;
                speedY = speedY * Constants.ballHorizontalFrictionCoef;
                speedZ = vz0;
                currentSpeed = new Vector3((float)speedX, (float)speedY, (float)speedZ);

                // The stop test includes the new upward speed, so a ball still bouncing noticeably
                // keeps moving.
                if (currentSpeed.magnitude < Constants.ballStopTreshold)
                {
                    speedZ = 0;
                    SetState(State.STOP);
                    return;
                }

                Vector2 xy = new Vector2((float)speedX, (float)speedY);

                // The first bounce multiplies spin by a constant and stores the horizontal speed
                // as the reference for later bounces.
                if (floorHitCount == 1)
                {
                    horizontalSpeedOnFirstFloorHit = xy.magnitude;
                    SetSpin(Constants.ballSpinIncreaseOnFirstFloorHit * spin);
                }

                if (floorHitCount > 1)
                {
                    double currentMagnitude = xy.magnitude;
                    // Later bounces pull spin toward the no-spin value in proportion to the
                    // remaining horizontal speed; at half the first-bounce speed, the excess spin
                    // is halved.
                    SetSpin(Constants.ballNoSpin + (float)(currentMagnitude / horizontalSpeedOnFirstFloorHit) * (spin - Constants.ballNoSpin));
                }
            }
        }
    }

    public void Hit(CourtPoint destination, Player hitter)
    {
        Hit(destination, hitter, false);
    }

    /// <summary>
    /// Records the hitter for the ball and the team, then derives the launch from the target's
    /// angle and the spin. It adjusts ballAngle on the passed CourtPoint and calls itself again
    /// until the launch is accepted.
    /// </summary>
    public void Hit(CourtPoint destination, Player hitter, bool secondBall)
    {
        previousHitLocation = new CourtPoint(transform.position);

        climbing = true;

        if (hitter != null)
        {
            lastTouchedBy = hitter;
            lastTouchedByState = hitter.StateID();
            hitter.team.lastTouchedBy = hitter;
            hitter.team.lastTouchedByState = hitter.StateID();
        }

        // A hit by the team's pancakeHelper clears that role.
        if (hitter != null && hitter == hitter.team.pancakeHelper)
            hitter.team.pancakeHelper = null;

        this.destination = destination;
        travellingTime = 0;

        z0 = transform.position.z;
        SetSpin(destination.ballSpin);

        // Horizontal distance only: the target is projected onto the ball's current height.
        float distance = Vector3.Distance(transform.position, new Vector3(destination.vector.x, destination.vector.y, transform.position.z));
        
        // From dz = tanθ·d − g·s·t²/2 with vz0 = tanθ·d/t, the flight time is t² = (2·tanθ·d −
        // 2·dz)/(g·s).
        double vzInGradus = 2 * System.Math.Tan(Mathf.Deg2Rad * destination.ballAngle) * distance;
        double over = ((vzInGradus) - 2 * (destination.vector.z - transform.position.z));
        double inSqrt = over / (Constants.ballGravity * spin);
        double t = System.Math.Sqrt(inSqrt);

        // Falls back when the target is too close, the angle cannot reach it (a negative value
        // under the root gives NaN) or the flight is too short. A negative angle is first raised
        // by 2 degrees and retried. Otherwise a fixed 2-second flight is used, with vz0 solved to
        // land at the target height.
        if (distance < Constants.ballMinHitHorizontalDistance || System.Double.IsNaN(t) || t < Constants.ballMinBallTravelTime)
        {
            if (destination.ballAngle < 0)
            {
                destination.ballAngle += 2;
                Hit(destination, hitter, secondBall);
                return;
            }
            
            t = 2;
            vz0 = (2 * destination.vector.z - 2 * transform.position.z + Constants.ballGravity * spin * t * t) / (2 * t);
            speedX = (destination.vector.x - transform.position.x) / t;
            speedY = (destination.vector.y - transform.position.y) / t;
        }
        else
        {
            double hSpeed = distance / t;
            speedX = (destination.vector.x - transform.position.x) / t;
            speedY = (destination.vector.y - transform.position.y) / t;
            // Vertical speed comes from the angle. If it exceeds sqrt(2·g·s·h), the speed that
            // peaks at the allowed maximum height, the angle is lowered by 2.4 degrees and the hit
            // is retried.
            vz0 = System.Math.Tan(destination.ballAngle * Mathf.Deg2Rad) * hSpeed;

            double up;
            if (secondBall)
                up = System.Math.Sqrt(2 * Constants.ballGravity * spin * Constants.ballMaxSecondBallHeight);
            else
                up = System.Math.Sqrt(2 * Constants.ballGravity * spin * Constants.ballMaxHitHeight);
            
            if (vz0 > up)
            {
                destination.ballAngle -= 2.4f;
                Hit(destination, hitter, secondBall);
                return;
            }
        }
        expectedTravelingTime = t;
        speedZ = vz0;
        remainingTravelingTime = t;
        Vector3 p = destination.vector;
        
        // Rotates the sprite toward the target with random jitter.
        float ab = GetAproximateHeadingTowardPoint(p);
        transform.rotation = Quaternion.Euler(0, 0, ab);

        SetState(State.MOVING);
    }

    /// <summary>
    /// Velocity-based hit: force is the launch velocity, and the target is where the arc reaches
    /// destHeight. The spin parameter is used in the time formula and then stored through SetSpin.
    /// </summary>
    public void Hit(Vector3 force, double destHeight, float spin, Player hitter)
    {
        previousHitLocation = new CourtPoint(transform.position);   

        speedX = force.x;
        speedY = force.y;
        vz0 = force.z;

        travellingTime = 0;

        if (hitter != null && hitter == hitter.team.pancakeHelper)
            hitter.team.pancakeHelper = null;

        // Roots of destHeight = z + vz0·t − g·s·t²/2; the larger positive root is the descending
        // crossing. If the height is never reached the root is NaN, both comparisons fail and t
        // stays 0, which puts the destination at the ball's current x and y.
        double c = System.Math.Sqrt(vz0 * vz0 - 2 * (destHeight - transform.position.z) * Constants.ballGravity * spin);
        double t1 = (vz0 + c) / (Constants.ballGravity * spin);
        double t2 = (vz0 - c) / (Constants.ballGravity * spin);

        double t = 0;
        if (t1 > 0 && t1 > t2)
            t = t1;
        if (t2 > 0 && t2 > t1)
            t = t2;

        // Created on demand because this overload can run before any destination was assigned.
        if (destination == null)
            destination = new CourtPoint();

        destination.vector = new Vector3((float)(transform.position.x + speedX * t),
                                               (float)(transform.position.y + speedY * t),
                                               (float)destHeight);
        destination.ballAngle = 0;
        z0 = transform.position.z;

        if (hitter != null)
        {
            lastTouchedBy = hitter;
            lastTouchedByState = hitter.StateID();
            hitter.team.lastTouchedBy = hitter;
            hitter.team.lastTouchedByState = hitter.StateID();
        }

        Vector3 p = destination.vector;

        float ab = GetAproximateHeadingTowardPoint(p);
        transform.rotation = Quaternion.Euler(0, 0, ab);

        expectedTravelingTime = t;
        speedZ = vz0;
        remainingTravelingTime = t;
        SetSpin(spin);
        SetState(State.MOVING);
    }

    /// <summary>
    /// Time-based hit that reaches dest after exactly time seconds. From dh = vz0·t − g·s·t²/2 it
    /// follows vz0 = dh/t + g·s·t/2; for dh = 1 and t = 2 that is 0.5 + g·s.
    /// </summary>
    public void Hit(CourtPoint dest, float time, float spin, Player hitter)
    {
        previousHitLocation = new CourtPoint(transform.position);

        float dh = dest.vector.z - transform.position.z;

        // A zero time would divide by zero, so it is replaced by 0.1.
        if (time == 0)
            time = 0.1f;

        if (hitter != null && hitter == hitter.team.pancakeHelper)
            hitter.team.pancakeHelper = null;

        speedZ = dh / time + (time * Constants.ballGravity * spin) / 2;
        vz0 = speedZ;
        z0 = transform.position.z;
        speedX = (dest.vector.x - transform.position.x) / time;
        speedY = (dest.vector.y - transform.position.y) / time;
        travellingTime = 0;
        // Keeps a reference to dest, so setting ballAngle to 0 also changes the caller's object.
        destination = dest;
        dest.ballAngle = 0;

        if (hitter != null)
        {
            lastTouchedBy = hitter;
            lastTouchedByState = hitter.StateID();
            hitter.team.lastTouchedBy = hitter;
            hitter.team.lastTouchedByState = hitter.StateID();
        }

        Vector3 p = dest.vector;

        float ab = GetAproximateHeadingTowardPoint(p);
        transform.rotation = Quaternion.Euler(0, 0, ab);

        expectedTravelingTime = time;
        remainingTravelingTime = time;
        SetSpin(spin);
        SetState(State.MOVING);
    }

    public void SetSpin(float spin)
    {
        // Animator speed grows with spin above the no-spin value; any result under 0.02, including
        // negative ones, stops the animation.
        anim.speed = (spin - Constants.ballNoSpin) * 5;
        if (anim.speed < 0.02)
            anim.speed = 0;
        this.spin = spin;
    }

    public void SetState(State state)
    {
        this.state = state;
        // Stopping always clears spin; any other state restarts the Move animation.
        if (state == State.STOP)
            SetSpin(Constants.ballNoSpin);

        if (state != State.STOP)
            anim.SetTrigger("Move");
    }

    /// <summary>
    /// Sets the state directly, so spin and animation keep their last values; zeroing floorHitCount
    /// makes the next landing be recorded again.
    /// </summary>
    public void Reset()
    {
        floorHitLocation = null;
        floorHitCount = 0;
        state = State.STOP;
    }

    public float GetAproximateHeadingTowardPoint(Vector3 p)
    {
        Vector3 dist = p - transform.position;
        // Angle from atan2(dx, dy), negated and converted to degrees, plus a random offset from
        // GetRange(0, 20) shifted by -10.
        float mapAngle = -1f * Mathf.Atan2(dist.x, dist.y) * 57.29578f;
        float rangeMin = -10;
        return rangeMin + RandomGenerator.GetRange(0, 20, this) + mapAngle;
    }

    /// <summary>
    /// Predicts the horizontal position where the ball next reaches the height on its descending
    /// branch. Returns null when no positive time exists or the calculation throws.
    /// </summary>
    public SidePoint GetBallDestinationOnDesiredHeight(float height, Court.Side side)
    {
        try
        {
            double hitTime = GetTravellingTimeToDesiredHeight(height);

            if (hitTime == 0)
                return null;

            Vector3 p = new Vector3((float)(transform.position.x + speedX * hitTime),
                                                      (float)(transform.position.y + speedY * hitTime),
                                                      height);

            return SidePoint.fromCourtPoint(new CourtPoint(p), side);
        }
        catch
        {
            return null;
        }
    }

    public float GetTravellingTimeToDesiredHeight(double height)
    {
        // Uses the same quadratic as the force-based Hit, but from the current height and speedZ,
        // so the time counts from now. At the apex (speedZ = 0), a height below the ball gives c =
        // sqrt(2·(z − h)·g·s) and t = c/(g·s); a NaN root leaves t at 0.
        double c = System.Math.Sqrt(speedZ * speedZ - 2 * (height - transform.position.z) * Constants.ballGravity * spin);
        double t1 = (speedZ + c) / (Constants.ballGravity * spin);
        double t2 = (speedZ - c) / (Constants.ballGravity * spin);

        double t = 0;
        if (t1 > 0 && t1 > t2)
            t = t1;
        if (t2 > 0 && t2 > t1)
            t = t2;

        return (float)t;
    }

    public Court.Side DestinationSide()
    {
        // Splits the court at y = 9; targets at or below it count as DOWN.
        if (destination.vector.y <= 9)
            return Court.Side.DOWN;
        return Court.Side.UP;
    }

    public override string randomToString()
    {
        return "ball ";
    }
}
