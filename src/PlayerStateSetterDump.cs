/*
 * Action state for a setter dump, with ball contact between heights 2.3 and 2.9 and a 0.75 s
 * duration. Entry takes an optional destination, allows moving and turning, and fires the
 * SetterDump trigger, with no per-tick work.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStateSetterDump : FSMPlayerState
{
    public PlayerStateSetterDump(Player player)
        : base(player)
    {
        stateID = PlayerStateID.SETTERDUMP;
        canMove = true;
        canRotate = true;

        ballCollisionMinZ = 2.3f;
        ballCollisionMaxZ = 2.9f;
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
        player.anim.SetTrigger("SetterDump");
    }

    public override void Reason()
    {
    }


    public override void Act()
    {
    }
}
