using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One state of a player's state machine. A state object is built once and reused, so the FSM
/// clears the per-visit fields and restores the speed profile on every entry, before
/// DoBeforeEntering. fixedDuration is kept across visits; 0 means the state never ends by itself.
/// </summary>
public abstract class FSMPlayerState
{
    protected Player player;
    protected PlayerStateID stateID;
    private Dictionary<Transition, PlayerStateID> map = new Dictionary<Transition, PlayerStateID>();

    // Where the player is going and whether it may move and turn there.
    public SidePoint destination;
    public bool canMove;
    public bool canRotate;

    // Ball contact band: offset from the player along its heading, and the height range.
    public float ballCollisionOffsetX;
    public float ballCollisionOffsetY;
    public float ballCollisionMinZ = Constants.playerBallCollisionDefaultMinZ;
    public float ballCollisionMaxZ = Constants.playerBallCollisionDefaultMaxZ;
    public bool ballCollisionProcessed;

    public float fixedDuration;
    public float stateDuration;
    public bool endOfState;

    // Request queued while this state runs, replayed when it ends.
    public Transition nextTransition;
    public Dictionary<Parameter.ParameterType, object> nextTransitionParams;
    public SidePoint nextDestination;
    public PlayerMove.RotationType nextRotationType;

    // Speed profile PlayerMove follows while this state is current.
    public float maxSpeed;
    public float acceleration;
    public float accelerationTime;
    public float accelerationDistance;
    public float decelaration;
    public float brakingTime;
    public float brakingDistance;
    public float minFullSpeedDistance;

    public FSMPlayerState(Player player)
    {
        this.player = player;
    }

    public PlayerStateID ID
    {
        get { return stateID; }
    }

    public void AddTransition(Transition t, PlayerStateID id)
    {
        map[t] = id;
    }

    public bool GetOutputState(Transition t, out PlayerStateID id)
    {
        return map.TryGetValue(t, out id);
    }

    public void UpdateDuration(float dt)
    {
        stateDuration += dt;
        if (fixedDuration > 0 && stateDuration >= fixedDuration)
        {
            endOfState = true;
        }
    }

    /// <summary>
    /// Default profile: the player's own, computed by PlayerMove.InitSpeedParams.
    /// </summary>
    protected virtual void SetMaxSpeed()
    {
        PlayerMove move = player.move;
        maxSpeed = move.defaultMaxSpeed;
        acceleration = move.defaultAcceleration;
        accelerationTime = move.defaultAccelerationTime;
        accelerationDistance = move.defaultAccelerationDistance;
        decelaration = move.ddefaultDecelaration;
        brakingTime = move.defaultBrakingTime;
        brakingDistance = move.defaultBrakingDistance;
        minFullSpeedDistance = move.defaultMinFullSpeedDistance;
    }

    internal void Enter(Dictionary<Parameter.ParameterType, object> parameters)
    {
        stateDuration = 0;
        endOfState = false;
        ballCollisionProcessed = false;
        nextTransition = Transition.NONE;
        nextTransitionParams = null;
        nextDestination = null;
        nextRotationType = PlayerMove.RotationType.UNKNOWN;
        SetMaxSpeed();
        DoBeforeEntering(parameters);
    }

    public virtual void DoBeforeEntering(Dictionary<Parameter.ParameterType, object> parameters)
    {
    }

    public virtual void DoBeforeLeaving()
    {
    }

    public abstract void Reason();

    public abstract void Act();
}
