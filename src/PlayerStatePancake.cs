using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Dive for a ball about to hit the floor: the player throws itself, without turning, 1.5 times
/// faster than it runs, to catch the ball 1.2 ahead and 0.36 to the right, from 0.01 to 0.6 high.
/// Entering it tells the match, so the team can send a helper to play the next ball.
/// </summary>
public class PlayerStatePancake : FSMPlayerState
{
    public PlayerStatePancake(Player player)
        : base(player)
    {
        stateID = PlayerStateID.PANCAKE;
        canMove = true;
        canRotate = false;
        ballCollisionOffsetX = Constants.playerPancakeBallCollisionOffsetX;
        ballCollisionOffsetY = Constants.playerPancakeBallCollisionOffsetY;
        ballCollisionMinZ = Constants.playerPancakeBallCollisionMinZ;
        ballCollisionMaxZ = Constants.playerPancakeBallCollisionMaxZ;
        fixedDuration = 1.5f;
    }

    protected override void SetMaxSpeed()
    {
        base.SetMaxSpeed();
        maxSpeed *= Constants.playerPancakeSpeedCoef;
        acceleration *= Constants.playerPancakeSpeedCoef;
        accelerationTime = maxSpeed / acceleration;
        accelerationDistance = (acceleration * accelerationTime * accelerationTime) / 2;
        brakingTime = maxSpeed / decelaration;
        brakingDistance = (decelaration * brakingTime * brakingTime) / 2;
        minFullSpeedDistance = accelerationDistance + brakingDistance;
    }

    public override void DoBeforeEntering(Dictionary<Parameter.ParameterType, object> parameters)
    {
        if (parameters.ContainsKey(Parameter.ParameterType.DESTINATION))
        {
            destination = (SidePoint)parameters[Parameter.ParameterType.DESTINATION];
        }
        canMove = true;
        canRotate = false;
        player.anim.SetTrigger("Pancake");

        if (player.team.IsUserTeam())
        {
            NotificationCenter.Instance().PostNotification(null, Event.USER_TEAM_PANCAKE);
        }
        else
        {
            NotificationCenter.Instance().PostNotification(null, Event.COMPUTER_TEAM_PANCAKE);
        }
    }

    public override void Reason()
    {
    }


    public override void Act()
    {
    }
}
