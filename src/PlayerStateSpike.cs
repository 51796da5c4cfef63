/*
 * Spike approach timed against the ball. Entry requires a destination and holds the player still
 * in the WAITING phase. It plans a top speed so the run covers the distance in a fixed 1.04 s,
 * derives the matching acceleration and braking figures, and moves the destination 0.3 further
 * along the player's line. Act starts the run and the Spike or SpikeLeft trigger once the ball is
 * within that time of arrival.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStateSpike : FSMPlayerState
{
    private float timeToSmash;
    private Phase phase;
    private Ball ball;
    private double distance;
    public PlayerStateSpike(Player player)
        : base(player)
    {
        stateID = PlayerStateID.SPIKE;
        ball = GameObject.Find("Ball").GetComponent<Ball>();
        // hack, treba biti tacno visina udarca
        if (player.lefty)
        {
            ballCollisionOffsetX = Constants.playerSpikeBallCollisionOffsetXLeftHand;
        }
        else
        {
            ballCollisionOffsetX = Constants.playerSpikeBallCollisionOffsetXRightHand;
        }
        ballCollisionOffsetY = Constants.playerSpikeBallCollisionOffsetY;
        ballCollisionMinZ = Constants.playerSpikeBallCollisionMinZ;
        ballCollisionMaxZ = player.spikeHeight;
        fixedDuration = 10.0f;
    }

    public override void DoBeforeEntering(Dictionary<Parameter.ParameterType, object> parameters)
    {
        destination = (SidePoint)parameters[Parameter.ParameterType.DESTINATION];
        canMove = false; 	//phase of preparation to hit the ball
        canRotate = true;
        player.move.braking = false;
        phase = Phase.WAITING;
        fixedDuration = 10.0f;

        // Measured before the destination is pushed out, so the speed is planned for the original
        // distance.
        float myDistance = (player.transform.localPosition - destination.vector).magnitude;
        timeToSmash = (float)1.04;
        
        DetermineMaxSpeed(timeToSmash, acceleration, myDistance);


        // Continuing the DetermineMaxSpeed example with a = 8: 2.22 / 8 ≈ 0.28 s of acceleration
        // and 8 × 0.28² / 2 ≈ 0.31 of acceleration distance.
        accelerationTime = maxSpeed / acceleration;
        accelerationDistance = (acceleration * accelerationTime * accelerationTime) / 2;

        decelaration = player.move.ddefaultDecelaration + 3;
        brakingTime = maxSpeed / decelaration;
        brakingDistance = (decelaration * brakingTime * brakingTime) / 2;
        minFullSpeedDistance = accelerationDistance + brakingDistance;
        destination.vector = destination.vector + (destination.vector - player.transform.localPosition).normalized * 0.3f;

    }

    /// <summary>
    /// Solves s = v·t − v²/(2a) for v, that is, accelerating from rest to v and then holding v. A
    /// negative discriminant leaves maxSpeed as it was, and a near-zero one gives a·t.
    /// </summary>
    private void DetermineMaxSpeed(float t, float a, float s)
    {
        // Example: t = 1.04, s = 2, a = 8 gives discriminant = 1.0816 - 0.5 = 0.5816, so v = 8 * (1.04 -
        // 0.763) ≈ 2.22.
        float discriminant = t * t - 2f * s / a;
        if (discriminant < 0)
        {
            // nepoznato, poslati max brzinu
            return;
        }

        if (discriminant < 0.00001 && discriminant > -0.000001)
        {
            maxSpeed = a * t;
        }
        else
        {
            // prvi koren - (t-sqrt)
            float v;
            v = a * (t - Mathf.Sqrt(discriminant));
            if ((v / a) < t)
            {
                maxSpeed = v;
                return;
            }
            // drugi koren - (t+sqrt)
            v = a * (t + Mathf.Sqrt(discriminant));
            if ((v / a) < t)
            {
                maxSpeed = v;
                return;
            }
        }
    }

    public override void Reason()
    {
    }


    public override void Act()
    {
        // With timeToSmash at 1.04, this fires once the ball has 1.06 s or less left; the phase
        // change keeps it from firing twice.
        if ((phase == Phase.WAITING) && (ball.remainingTravelingTime - 0.02f)  <= timeToSmash)
        {
            phase = Phase.RUNNING;
            canMove = true; 	//start spinking
            canRotate = true;
            if (player.lefty)
            {
                player.anim.SetTrigger("SpikeLeft");
            }
            else
            {
                player.anim.SetTrigger("Spike");
            }

            // The state now ends 1.2 s after the run starts.
            fixedDuration = stateDuration + 1.2f;
        }
    }

    enum Phase
    {
        WAITING = 1,
        RUNNING = 2
    }

    
}
