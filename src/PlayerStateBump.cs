using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Forearm pass: contact 0.6 ahead, from 0.2 up to 0.25 below player height, for 1.0 s.
/// </summary>
public class PlayerStateBump : FSMPlayerState
{
    public PlayerStateBump(Player player)
        : base(player)
    {
        stateID = PlayerStateID.BUMP;
        canMove = true;
        canRotate = true;
        ballCollisionMinZ = Constants.playerBumpShotBallCollisionMinZ;
        ballCollisionMaxZ = player.height + Constants.playerBumpShotBallCollisionMaxZ_Added;
        ballCollisionOffsetX = Constants.playerBumpBallCollisionOffsetX;
        ballCollisionOffsetY = Constants.playerBumpBallCollisionOffsetY;
        fixedDuration = Constants.playerBumpShotStateDuration;
    }

    public override void DoBeforeEntering(Dictionary<Parameter.ParameterType, object> parameters)
    {
        if (parameters.ContainsKey(Parameter.ParameterType.DESTINATION))
        {
            destination = (SidePoint)parameters[Parameter.ParameterType.DESTINATION];
        }

        player.anim.SetTrigger("Bump");
        // Starts the 400 ms wait before the next reception may begin.
        player.lastTimeInBumpState = Time.time;
    }

    public override void Reason()
    {
    }


    public override void Act()
    {
    }
}
