using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Standing still: the starting state, which never ends by itself. Its destination is where the
/// player stands, facing the way it faces, so a state entered from here with DesiredLocation
/// stays put.
/// </summary>
public class PlayerStateIdle : FSMPlayerState
{
    public PlayerStateIdle(Player player)
        : base(player)
    {
        stateID = PlayerStateID.IDLE;
        canMove = false;
        canRotate = false;
    }

    public override void DoBeforeEntering(Dictionary<Parameter.ParameterType, object> parameters)
    {
        if (parameters != null && parameters.ContainsKey(Parameter.ParameterType.DESTINATION))
        {
            destination = (SidePoint)parameters[Parameter.ParameterType.DESTINATION];
        }
        else
        {
            destination = new SidePoint(player.transform.localPosition.x, player.transform.localPosition.y, 0, player.transform.localEulerAngles.z);
        }
        canMove = false;
        canRotate = false;
    }

    public override void Reason()
    {
    }


    public override void Act()
    {
    }
}
