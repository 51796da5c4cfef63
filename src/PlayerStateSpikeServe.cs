/*
 * Plays a spike serve in timed steps, all driven by the duration accumulated in Act. The serve
 * trigger fires on entry with the player fixed in place, and the ball is carried upward until the
 * first offset, when it is hit to a toss point ahead of the player. After a start offset the
 * player runs toward where that toss will land. At the second offset the ball is hit to the court
 * point passed in BALL_DESTINATION, with a sound and a served notification. The two hit flags make
 * each hit happen once per entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStateSpikeServe : FSMPlayerState
{
    private bool firstBallHit = false, secondBallHit = false;
    private float firstPhaseBallspeed = 1.4f;
    public float lastDuration = 0;
    private float duration;
    private Ball ball;
    private Sound sound;
    private CourtPoint ballDestination;
    
    public PlayerStateSpikeServe(Player player)
        : base(player)
    {
        stateID = PlayerStateID.SPIKESERVE;
        if (player.lefty)
        {
            ballCollisionOffsetX = -0.6f;
        }
        else
        {
            ballCollisionOffsetX = 0.6f;
        }
        ballCollisionOffsetY = Constants.playerSpikeServeBallCollisionOffsetY;
        ballCollisionMinZ = Constants.playerSpikeServeBallCollisionMinZ;
        ballCollisionMinZ = 1.5f + player.height;
        ball = GameObject.Find("Ball").GetComponent<Ball>();
        sound = GameObject.Find("Sound").GetComponent<Sound>();
    }

    /// <summary>
    /// Fixed movement values for the run-up toward the toss, overriding the shared profile; this
    /// also sets the 2 s duration.
    /// </summary>
    protected override void SetMaxSpeed()
    {
        maxSpeed = 4.5f;
        acceleration = 9f;
        accelerationTime = 0.53f;
        accelerationDistance = 1.1f;
        decelaration = 17.35f;
        brakingTime = 0.226f;
        brakingDistance = 0.47f; 
        minFullSpeedDistance = 1.54f;
        fixedDuration = 2f;
    }

    public override void DoBeforeEntering(Dictionary<Parameter.ParameterType, object> parameters)
    {
        if (player.lefty)
        {
            player.anim.SetTrigger("SpikeServeLeft");
            
        }
        else
        {
            player.anim.SetTrigger("SpikeServe");
        }
        // BALL_DESTINATION must be present and hold a CourtPoint; the indexer and the cast throw
        // otherwise.
        ballDestination = (CourtPoint)parameters[Parameter.ParameterType.BALL_DESTINATION];
        canMove = false;
        canRotate = false;
        firstBallHit = false;
        secondBallHit = false;
        lastDuration = 0;
        player.move.braking = false;
        duration = 0;
        fixedDuration = 2f;
    }

    public override void Reason()
    {
    }


    public override void Act()
    {
        duration += Time.deltaTime;
        if (!firstBallHit && duration < Constants.playerSpikeServeFirstBallHitOffset)
        {
            // Before the first hit, the ball is moved along the team transform's local y at 1.4
            // units per second, for example 0.7 after 0.5 s.
            ball.transform.Translate(0.0f, firstPhaseBallspeed * Time.deltaTime, 0.0f, player.team.transform);
        }
        lastDuration = duration;
        // hit the ball
        if (!firstBallHit && duration >= Constants.playerSpikeServeFirstBallHitOffset)
        {
            // The toss point is placed 0.2 to the hitting-hand side of the ball's current x and
            // 3.8 ahead of the player in y, in side coordinates. It is then converted to a court
            // point for the hit.
            SidePoint ballDest = SidePoint.fromCourtPoint(new CourtPoint(ball.transform.position), player.team.side);
            float x;
            if (player.lefty)
            {
                x = ballDest.vector.x - 0.2f;
            }
            else
            {
                x = ballDest.vector.x + 0.2f;
            }
            float y = player.transform.localPosition.y + 3.8f;
            float z = Constants.playerSpikeServeBallThrowZHeight;
            float ballAngle = 71;
            float ballSpin = Constants.playerSpikeServeBallThrowSpin;

            SidePoint tossPoint = new SidePoint(x,y,z, 0,ballAngle,ballSpin);
            CourtPoint courtPoint = tossPoint.toCourtPoint(player.team.side);
            ball.Hit(courtPoint, player);
            firstBallHit = true;
        }

        // moze da se krece jel je neko dosao do njega
        if (!player.move.braking && firstBallHit && !canMove && duration >= Constants.playerSpikeServeStartRunningOffset)
        {
            SidePoint myTempNextBallDest = SidePoint.fromCourtPoint(ball.destination, player.team.side);
            // The run target is where the toss lands, shifted in y by a constant, with the serve's
            // contact offsets applied.
            myTempNextBallDest.vector = myTempNextBallDest.vector + new Vector3(0, Constants.playerSpikeServePlayerYDestinationOffset, 0);
            
            // moze da pocne da se krece
            SidePoint target = null;
            target = OffsetCalculator.GetLocationWithOffset(new SidePoint(player.transform.localPosition.x, player.transform.localPosition.y, 0, 0),
                myTempNextBallDest, ball, ballCollisionOffsetX, ballCollisionOffsetY, PlayerMove.RotationType.RUN_TOWARD_BALL, player.team.side);
            
            canMove = true;
            player.move.SetDestinationUnconditional(target, PlayerMove.RotationType.RUN_TOWARD_BALL);
        }


        // ostvariti jos jedan hit - sa sekundom pauze - hvatanje povratak u fokus i 
        if (firstBallHit && !secondBallHit && duration >= Constants.playerSpikeServeSecondBallHitOffset)
        {
            ball.Hit(ballDestination, player);
            sound.Play(Sound.Melody.BALL_SPIKE_SERVE);
            if (player.team.IsUserTeam())
            {
                NotificationCenter.Instance().PostNotification(null, Event.USER_TEAM_SERVED);
            }
            else
            {
                NotificationCenter.Instance().PostNotification(null, Event.COMPUTER_TEAM_SERVED);
            }
            secondBallHit = true;
        } 


    }

}
