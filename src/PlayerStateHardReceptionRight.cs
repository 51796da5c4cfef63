/*
 * Action state for a hard reception to the right, mirroring the left one with its own offsets from
 * Constants. Contact is allowed from 0.2 up to 0.25 below the player's height and the state lasts
 * 1.6 s. Entry takes an optional destination and fires the HardReceptionRight trigger, and Reason
 * and Act do nothing per tick.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerStateHardReceptionRight : FSMPlayerState
{
    public PlayerStateHardReceptionRight(Player player)
        : base(player)
    {
        stateID = PlayerStateID.HARDRECEPTIONRIGHT;
        canMove = true;
        canRotate = true;
        ballCollisionMinZ = 0.2f;
        ballCollisionMaxZ = player.height - 0.25f;
        ballCollisionOffsetX = Constants.playerHardReceptionRightBallCollisionOffsetX;
        ballCollisionOffsetY = Constants.playerHardReceptionRightBallCollisionOffsetY;
        fixedDuration = 1.6f;
    }

    public override void DoBeforeEntering(Dictionary<Parameter.ParameterType, object> parameters)
    {
        // Without a DESTINATION key, the destination from the previous entry stays.
        if (parameters.ContainsKey(Parameter.ParameterType.DESTINATION))
        {
            destination = (SidePoint)parameters[Parameter.ParameterType.DESTINATION];
        }

        player.anim.SetTrigger("HardReceptionRight");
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
