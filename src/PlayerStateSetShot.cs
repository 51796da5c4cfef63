/*
 * Action state for a set shot, with a 0.75 s duration and a ball contact height window taken from
 * Constants. Entry takes an optional destination, allows moving and turning, and fires the SetShot
 * trigger. Reason and Act do nothing per tick.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStateSetShot : FSMPlayerState
{
    public PlayerStateSetShot(Player player)
        : base(player)
    {
        stateID = PlayerStateID.SETSHOT;
        canMove = true;
        canRotate = true;

        ballCollisionMinZ = Constants.playerSetShotBallCollisionMinZ;
        ballCollisionMaxZ = Constants.playerSetShotBallCollisionMaxZ;
        fixedDuration = 0.75f;
    }

    public override void DoBeforeEntering(Dictionary<Parameter.ParameterType, object> parameters)
    {
        if (parameters.ContainsKey(Parameter.ParameterType.DESTINATION))
        {
            destination = (SidePoint)parameters[Parameter.ParameterType.DESTINATION];
        }
        canMove = true;
        canRotate = true;
        player.anim.SetTrigger("SetShot");
        
    }

    public override void Reason()
    {
    }


    public override void Act()
    {
    }
}
