/*
 * Running state that also decides whether the next hitter should turn the run into a pancake dive.
 * Entry takes an optional destination, sets the Run animation flag and clears the pancake decision
 * and the travel estimate. Act computes the estimated travel time once the player has reached top
 * speed and stopped rotating. While the team is defending a shot or attacking the first ball,
 * Reason requests a PANCAKE transition when that estimate exceeds the ball's remaining flight time
 * by an amount between the min and max thresholds and every filter passes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStateRun : FSMPlayerState
{
    /// <summary>
    /// -1 means not yet computed; Reason acts only once it is positive.
    /// </summary>
    private double travellingTime = -1;
    private double distance = 0;
    private bool pancakeDecided;
    private Ball ball;
    private Animator anim;
    private float duration;
    public PlayerStateRun(Player player)
        : base(player)
    {
        stateID = PlayerStateID.RUN;
        ball = GameObject.Find("Ball").GetComponent<Ball>();
        anim = player.GetComponent<Animator>();
       
    }

    public override void DoBeforeLeaving()
    {
    }
    
    public override void DoBeforeEntering(Dictionary<Parameter.ParameterType, object> parameters)
    {
        if (parameters.ContainsKey(Parameter.ParameterType.DESTINATION))
        {
            destination = (SidePoint)parameters[Parameter.ParameterType.DESTINATION];
        }
        duration = 0;
        player.anim.SetBool("Run", true);
        pancakeDecided = false;
        travellingTime = -1;
        distance = 0;
        canMove = true;
        canRotate = true;
    }

   
    public override void Reason()
    {
        if ((player == player.team.nextHitter) && travellingTime > 0)
        {
            if (player.team.state == Team.State.DEFENCING_SHOT || player.team.state == Team.State.ATTACK_FIRST_BALL)
           
            {
                // ni jedan igrac nece da octpa lopticu ako mu se ona ne priblizava u dovoljno bliskom razdoblju
                if ((travellingTime - ball.remainingTravelingTime >= Constants.playerPancakeMinTimeTreshold) && (travellingTime - ball.remainingTravelingTime <= Constants.playerPancakeMaxTimeTreshold) && !pancakeDecided)
                {
                    // Set before the filters below, so a rejected pancake is not reconsidered
                    // until the state is entered again.
                    pancakeDecided = true;
                    // hit ball in a high jump - either block or spike
                    if( ball.destination.vector.z > 0.5 )
                    {
                        return;
                    }

                    if (player.team.BallDestinationOnOurHalf() && player != player.team.pancakeHelper && !BallDestinationInSetterArea() )
                    {
                        SidePoint ballDestOnDesiredHeight = ball.GetBallDestinationOnDesiredHeight(Constants.playerPancakeBallCatchZ, player.team.side);
                        SidePoint target = OffsetCalculator.GetLocationWithOffset(
                            new SidePoint(player.transform.localPosition.x, player.transform.localPosition.y, 0,0),
                             ballDestOnDesiredHeight, ball, Constants.playerPancakeBallCollisionOffsetX, Constants.playerPancakeBallCollisionOffsetY,
                             PlayerMove.RotationType.RUN_TOWARD_BALL, player.team.side);
                        target.Heading = player.transform.localEulerAngles.z;
                        // nece da napravi pancake ako je prekomerena y
                        if (ballDestOnDesiredHeight.vector.y > 8.8f )
                        {
                            return;
                        }

                        // hack to avoid bug with pancakes
                        // ako igrac nece da napravi ispravan pancake u granicama od 15 stepeni
                        float angleTowardBallDest = Mathf.Abs(Mathf.DeltaAngle(player.move.GetHeadingTowardSidePoint(ballDestOnDesiredHeight),
                                                         player.move.Heading()));
                        // The angle is an absolute DeltaAngle, so it lies in 0–180. The run goes
                        // on to a pancake only at 15° or less, or between 75° and 105°; for
                        // example 90° passes and 40° returns.
                        if ((angleTowardBallDest > 15 && angleTowardBallDest < 75) || (angleTowardBallDest > 105 && angleTowardBallDest < 345)  )
                            return;
                       
                        Vector3 target_Vector = target.vector;

                        // The target is in side coordinates. For the UP side it is mirrored across
                        // the 9 by 18 court to compare with the world position, so x 2, y 5
                        // becomes 7, 13.
                        if (player.team.side == Court.Side.UP)
                        {
                            target_Vector.x = 9f - target_Vector.x;
                            target_Vector.y = 18f - target_Vector.y;
                        }

                        // This local hides the distance field, which keeps its own value.
                        double distance = (target_Vector - player.transform.position).magnitude;
                        // za sada, nece da pravi pancake za manju razdaljinu
                        // prvo, proveriti rastojanje, jer, ako se ne menja, stajaces, a ako je vece od X, mozes da se pomerash
                        if (distance > Constants.playerPancakeJumpDistance)
                        {
                            // Pancake
                            Dictionary<Parameter.ParameterType, object> transitionParams = new Dictionary<Parameter.ParameterType, object>();
                            transitionParams.Add(Parameter.ParameterType.DESTINATION, target);
                            player.SetDesiredState(Transition.PANCAKE, transitionParams);

                         }
                    }
                }
            }
        }
    }

    public override void Act()
    {
        duration += Time.deltaTime;
        // Recomputes only while travellingTime is still negative.
        if ((player == player.team.nextHitter) && player.move.maxSpeedReached 
            && !player.move.rotating && travellingTime < 0 )
        {
            CalculateTravelingTime();
        }
    }

    /// <summary>
    /// Treats the whole run as full speed plus a braking stretch, since Act calls it only once top
    /// speed is reached. Example: 5 away, 0.5 braking distance, speed 4.5 and 0.2 s braking time
    /// give 4.5 / 4.5 + 0.2 = 1.2 s.
    /// </summary>
    public void CalculateTravelingTime()
    {
        distance = (player.transform.localPosition - destination.vector).magnitude;
        double accAndNormalSpeedTime = (distance - brakingDistance) / maxSpeed;

        travellingTime = accAndNormalSpeedTime + brakingTime;
    }

    public bool BallDestinationInSetterArea()
    {
        // True only inside a box relative to the player's parent: z above 2, x strictly between 0
        // and 3, and y from 7.5 up to but not including 9.
        Vector3 ballDestinationRelativeToPlayer = ball.RelativeLocation(player.transform.parent.position);
        if (ballDestinationRelativeToPlayer.z > 2
            && ballDestinationRelativeToPlayer.x > 0
            && ballDestinationRelativeToPlayer.x < 3
            && ballDestinationRelativeToPlayer.y >= 7.5
            && ballDestinationRelativeToPlayer.y < 9 )
        {
            return true;
        }
        return false;
    }
}
