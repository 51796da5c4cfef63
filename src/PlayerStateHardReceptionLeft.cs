/*
 * Action state for a hard reception to the left. Its constructor fixes a ball contact window from
 * 0.2 up to 0.25 below the player's height, side offsets from Constants and a 1.6 s duration.
 * Entry picks up an optional destination and fires the HardReceptionLeft trigger, and Reason and
 * Act do nothing per tick.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerStateHardReceptionLeft : FSMPlayerState
{
    public PlayerStateHardReceptionLeft(Player player)
        : base(player)
    {
        stateID = PlayerStateID.HARDRECEPTIONLEFT;
        canMove = true;
        canRotate = true;
        ballCollisionMinZ = 0.2f;
        ballCollisionMaxZ = player.height - 0.25f;
        ballCollisionOffsetX = Constants.playerHardReceptionLeftBallCollisionOffsetX;
        ballCollisionOffsetY = Constants.playerHardReceptionLeftBallCollisionOffsetY;
        fixedDuration = 1.6f;
    }

    public override void DoBeforeEntering(Dictionary<Parameter.ParameterType, object> parameters)
    {
        // Without a DESTINATION key, the destination from the previous entry stays.
        if (parameters.ContainsKey(Parameter.ParameterType.DESTINATION))
        {
            destination = (SidePoint)parameters[Parameter.ParameterType.DESTINATION];
        }

        player.anim.SetTrigger("HardReceptionLeft");
        // Counts as bump time, so whatever reads lastTimeInBumpState treats this reception like a
        // bump.
        player.lastTimeInBumpState = Time.time;
    }

    public override void Reason()
    {
    }


    public override void Act()
    {
    }
}
