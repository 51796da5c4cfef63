/*
 * Animates a ball's flight and bounces on the court through coroutines. InitBall back-computes a
 * start position and velocity so the arc passes through m_challengePoint after m_rollbackTime,
 * then places the ball there and turns it roughly toward that point. Move then advances x and y by
 * velocity and z along a gravity parabola scaled by m_spin, resizes the sprite by height, bounces
 * with friction and moves the floorHit marker on the first floor contact. Spin drives the Animator
 * speed through SetSpin, and SetState(STOP) resets it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
public class BallChallenge : RandomGenUser // That script is the one in charge of everything involving the ball
{
    static float ch = Constants.courtCameraHeight;
 
    public float m_rollbackTime = 0.5f;
    public float m_animationDuration = 5f;
    public float m_spin = 1f;
    private Ball.State state = Ball.State.STOP;
    public Vector3 m_challengePoint;
    public Vector3 m_ballMoveVector;
    public Vector3 m_initPosition;
    public Vector3 m_initBallMoveVector;
    public GameObject floorHit;
 
    public float m_slowDownFactor = 2f;
    private float ballZeroSize = 0.7f;
    private float sinFactor = (1.571f / ch);
    private float ponderS = 1;
    private float ponderO = 12;
 
    //move vars
    private float speedX, speedY, speedZ;
    private float duration;
    //sizes
    private float sizeRatio;
    private float scaleO;
    private float sin;
    private float scaleS;
    private float scale;
    private float floorHitCount;
    private float horizontalSpeedOnFirstFloorHit;
 
    // the sprite of the ball
    public Sprite spriteItalian;
    public Sprite spriteOfficial;
    private Animator anim;
    public void Awake()
    {

        //sets type of ball
        anim = GetComponent<Animator>();
        // Only the exact strings "Italian" and "Official" swap the sprite and fire an animator
        // trigger; any other value keeps the renderer's existing sprite.
        if (Settings.getBallType() == "Italian")
        {
            GetComponent<SpriteRenderer>().sprite = spriteItalian;
            anim.SetTrigger("Italian");
        }
        if (Settings.getBallType() == "Official")
        {
            GetComponent<SpriteRenderer>().sprite = spriteOfficial;
            anim.SetTrigger("Official");
        }
    }
 
    //This is the first thing that is being called to init the ball and the move vector
    public IEnumerator InitBall()
    {
        DetermineInitBallPositionAndVector();
        transform.localPosition = m_initPosition;
        float rotation = GetAproximateHeadingTowardPoint(m_challengePoint);
        transform.rotation = Quaternion.Euler(0, 0, rotation);
        floorHitCount = 0;
        yield return null;
 
    }
 
    //function to reset the ball to the orginal position
    public void Reset()
    {
        transform.localPosition = new Vector3(55f, 55f, 0f);
        floorHitCount = 0;
        floorHit.transform.localPosition = new Vector3(50f, 50f, 0f);
        SetState(Ball.State.STOP);
 
    }
	
    public void SetSpin(float spin)
    {
        //sets spin
        anim.speed = (spin - Constants.ballNoSpin) * 5 / m_slowDownFactor;
        if (anim.speed < (0.02 / m_slowDownFactor))
        {
            anim.speed = 0;
        }
        // Because the value is stored, bounce-time calls also change m_spin, which Move uses in
        // its gravity term, and SetState(STOP) resets it to no-spin.
        m_spin = spin;
         
    }
 
    public void SetState(Ball.State state)
    {
        //send ball to next state
        this.state = state;
        if (state == Ball.State.STOP)
        {
            SetSpin(Constants.ballNoSpin);
        }
 
        if (state == Ball.State.MOVING)
        {
            anim.SetTrigger("Move");
        }
    }
 
    //this function is used to Move the ball
    public IEnumerator Move()
    {
        SetSpin(m_spin);
        SetState(Ball.State.MOVING);
        speedX = m_initBallMoveVector.x;
        speedY = m_initBallMoveVector.y;
        speedZ = m_initBallMoveVector.z;
 
        duration = 0;
        float z0 = m_initPosition.z;
        duration = 0;
        float vz0 = m_initBallMoveVector.z;
        float t = 0;

        while (duration < m_animationDuration)
        {

            // Both clocks advance by frame time divided by m_slowDownFactor, so a factor of 2
            // plays at half speed; duration keeps counting across bounces while t restarts at each
            // bounce.
            duration += Time.deltaTime / m_slowDownFactor;
            t += Time.deltaTime / m_slowDownFactor;
            
            // Perspective ratio grows with height: at z equal to half of ch it is 2, giving scaleO
            // 1.4, which is then blended 12 to 1 with the sine-based size.
            float sizeRatio = ch / (ch - this.transform.localPosition.z);
            scaleO = ballZeroSize * sizeRatio;
            sin = Mathf.Sin(this.transform.localPosition.z * sinFactor);
            scaleS = 0.1f + (sin * ch);
            scale = ((scaleO * ponderO) + (scaleS * ponderS)) / (ponderO + ponderS);
            this.transform.localScale = new Vector3(scale, scale, scale);

            // Height comes from the closed-form parabola z0 + vz0·t − ½·g·m_spin·t², applied as a
            // difference from the current z, while x and y are integrated step by step.
            double deltaZ = z0 + vz0 * t - Constants.ballGravity * m_spin * t * t * 0.5f - this.transform.localPosition.z;
            this.transform.localPosition = this.transform.localPosition + new Vector3(speedX * (Time.deltaTime / m_slowDownFactor), speedY * (Time.deltaTime / m_slowDownFactor), (float)deltaZ);         
         
            speedZ = vz0 - Constants.ballGravity * m_spin * t;


            // Contact needs both height at or below 0.05 and downward speed, so a ball rising off
            // the floor after a bounce is not caught again.
            if (this.transform.localPosition.z <= 0.05 && speedZ < 0)
            {
                if (floorHitCount == 0)
                {
                    floorHit.transform.localPosition = new Vector3(m_challengePoint.x, m_challengePoint.y, m_challengePoint.z + 0.01f);
                }
                floorHitCount++;
                z0 = 0;
                // Vertical speed from one scaled step earlier, reduced by the friction coefficient
                // and made positive, so the new parabola starts upward from z0 = 0 with t reset.
                float previousVz = (speedZ + Constants.ballGravity * m_spin * (Time.deltaTime / m_slowDownFactor));
                vz0 = previousVz * Constants.ballVerticalFrictionCoef;
                if (vz0 < 0)
                {
                    vz0 = -1 * vz0;
                }
                speedX = speedX * Constants.ballHorizontalFrictionCoef;
                speedY = speedY * Constants.ballHorizontalFrictionCoef;
                speedZ = vz0;
                t = 0;

                Vector3 currentSpeed = new Vector3(speedX, speedY, speedZ);
                if (currentSpeed.magnitude < Constants.ballStopTreshold)
                {
                    speedZ = 0;
                    SetState(Ball.State.STOP);
 
                    yield return null;
                }

                Vector2 horizontalMovement = new Vector2(speedX, speedY);
                // The first bounce records horizontal speed and multiplies spin by a constant;
                // later bounces set spin between no-spin and the current m_spin in proportion to
                // horizontal speed over that recorded speed, so half the speed gives spin halfway.
                if (floorHitCount == 1)
                {
                    horizontalSpeedOnFirstFloorHit = horizontalMovement.magnitude;
                    SetSpin(Constants.ballSpinIncreaseOnFirstFloorHit * m_spin);
                }
                if (floorHitCount > 1)
                {

                    double horizontalSpeed = horizontalMovement.magnitude;
                    SetSpin(Constants.ballNoSpin + (float)(horizontalSpeed / horizontalSpeedOnFirstFloorHit) * (m_spin - Constants.ballNoSpin));
                }
            }
            yield return new WaitForFixedUpdate();


        }


        yield return null;
    }

	/*this function determines where the ball starting move
		(position at initial time)
	 */
    public void DetermineInitBallPositionAndVector()
    {
        float vx0 = m_ballMoveVector.x;
        float vy0 = m_ballMoveVector.y;
        float vz0 = m_ballMoveVector.z;
        float cpx = m_challengePoint.x;
        float cpy = m_challengePoint.y;
        float cpz = m_challengePoint.z;
        float rollbackTime = m_rollbackTime;
        float g = Constants.ballGravity;
        // Rolls the path back by rollbackTime: with challenge x 9, vx 1 and rollbackTime 0.5,
        // start x is 8.5; vertical speed and height are wound back along the same gravity·spin
        // parabola, so after rollbackTime the ball is at the challenge point moving at
        // m_ballMoveVector.
        float x0 = cpx - vx0 * rollbackTime;
        float y0 = cpy - vy0 * rollbackTime;
        float vz = vz0 + (g * m_spin * rollbackTime);
        float z = vz * rollbackTime - 0.5f * g * m_spin * rollbackTime * rollbackTime;
        float z0 = cpz + ((-1) * z);
        Vector3 initialPositionVector = new Vector3(x0, y0, z0);
        m_initPosition = new Vector3(x0, y0, z0);
        m_initBallMoveVector = new Vector3(vx0, vy0, vz);
    }
 
    //needed for some logic
    public float GetAproximateHeadingTowardPoint(Vector3 p)
    {
        Vector3 displacement = p - this.transform.localPosition;
        // Atan2 of x over y gives the angle from the +y axis, negated and converted from radians
        // to degrees for a z rotation; the return adds GetRange(0, 20) minus 10 as a random
        // offset.
        float heading = -1 * Mathf.Atan2(displacement.x, displacement.y) * 57.29578f;
        return (-1 * 10 + RandomGenerator.GetRange(0, 20, this, false) + heading);
    }

    public override int getFixedSeed()
    {
        return 150;
    }
    public override string randomToString()
    {
        return " ball challenge";
    }

}
