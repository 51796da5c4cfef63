using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Block: a jump in place at the net, 0.6 s before the attack. The hands meet the ball 0.6
/// ahead, from 0.5 below block reach up to block reach; the jump and landing take 1.0 s.
/// </summary>
public class PlayerStateBlock : FSMPlayerState
{
    public PlayerStateBlock(Player player)
        : base(player)
    {
        stateID = PlayerStateID.BLOCK;
        canMove = false;
        canRotate = false;
        ballCollisionOffsetX = Constants.playerBlockBallCollisionOffsetX;
        ballCollisionOffsetY = Constants.playerBlockBallCollisionOffsetY;
        ballCollisionMinZ = player.blockHeight + Constants.playerBlockBallCollisionMinZ_Added;
        ballCollisionMaxZ = player.blockHeight;
        fixedDuration = 1.0f;
    }

    public override void DoBeforeEntering(Dictionary<Parameter.ParameterType, object> parameters)
    {
        if (parameters.ContainsKey(Parameter.ParameterType.DESTINATION))
        {
            destination = (SidePoint)parameters[Parameter.ParameterType.DESTINATION];
        }
        canMove = false;
        canRotate = false;
        player.anim.SetTrigger("Block");
    }

    public override void Reason()
    {
    }


    public override void Act()
    {
    }
}
