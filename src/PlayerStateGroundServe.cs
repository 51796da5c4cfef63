using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Standing serve: the ball is tossed from the hand at 0.15 s, up to about 2.3 m, and hit at
/// 1.0 s toward the chosen destination; the state lasts 2 s.
/// </summary>
public class PlayerStateGroundServe : FSMPlayerState
{
    private bool firstBallHit = false, secondBallHit = false;
    private float duration;
    private Ball ball;
    private Sound sound;
    private CourtPoint ballDestination;

    public PlayerStateGroundServe(Player player)
        : base(player)
    {
        stateID = PlayerStateID.GROUNDSERVE;
        ball = GameObject.Find("Ball").GetComponent<Ball>();
        sound = GameObject.Find("Sound").GetComponent<Sound>();
        fixedDuration = 2f;
    }

    public override void DoBeforeEntering(Dictionary<Parameter.ParameterType, object> parameters)
    {
        if (player.lefty)
        {
            player.anim.SetTrigger("GroundServeLeft");
        }
        else
        {
            player.anim.SetTrigger("GroundServe");
        }
        ballDestination = (CourtPoint)parameters[Parameter.ParameterType.BALL_DESTINATION];
        canMove = false;
        canRotate = false;
        firstBallHit = false;
        secondBallHit = false;
        duration = 0;
        fixedDuration = 2f;
    }

    public override void Reason()
    {
    }


    public override void Act()
    {
        duration += Time.deltaTime;

        // toss: the force is given in the team's own frame, so it is turned round for the UP side
        if (!firstBallHit && duration >= Constants.playerGroundServeFirstBallHitOffset)
        {
            Vector3 force = player.lefty ? Constants.playerGroundServeLeftFirstBallForce : Constants.playerGroundServeRightFirstBallForce;
            if (player.team.side == Court.Side.UP)
            {
                force = new Vector3(-force.x, -force.y, force.z);
            }
            ball.Hit(force, Constants.playerGroundServeFirstBallHeigh, Constants.playerGroundServeFirstBallSpin, player);
            firstBallHit = true;
        }

        if (firstBallHit && !secondBallHit && duration >= Constants.playerGroundServeSecondBallHitOffset)
        {
            ball.Hit(ballDestination, player);
            sound.Play(Sound.Melody.BALL_SPIKE);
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
