/*
 * Builds the player's state machine and drives it from the physics tick. Awake caches the
 * Animator, Player and PlayerMove on the same object, Start builds the machine once through
 * MakeFSM, and FixedUpdate runs the current state's Reason, Act and duration update, then calls
 * OnAnimationEnd when that state reports endOfState. A request that arrives while the player is in
 * an action state rather than IDLE or RUN is parked on that state as a next transition or next
 * destination. OnAnimationEnd replays it after returning to idle.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerStateControl : MonoBehaviour
{
    // Variable references
    private Animator anim;
    // Behaviour script
    private FSMSystem fsm;
    private Player player;
    private PlayerMove moveScript;

    /// <summary>
    /// Only IDLE and RUN take a transition at once; any other state keeps t and its parameters
    /// until OnAnimationEnd runs. A second call during the same action overwrites the first, so
    /// only the latest request survives.
    /// </summary>
    public void SetDesiredTransition(Transition t, Dictionary<Parameter.ParameterType, object> parameters)
    {
        if (fsm.CurrentStateID == PlayerStateID.IDLE || fsm.CurrentStateID == PlayerStateID.RUN)
        {
            fsm.PerformTransition(t, parameters);
        }
        else
        {
            fsm.CurrentState.nextTransition = t;
            fsm.CurrentState.nextTransitionParams = parameters;
        }
    }

    // opasan metod za set
    // ovo ne treba da ide preko state control-a
    public void SetTransitionUnconditional(Transition t, Dictionary<Parameter.ParameterType, object> parameters)
    {
        // No state check and no queuing: the request goes straight to the FSM whatever the player
        // is doing.
        fsm.PerformTransition(t, parameters);   
    }

    /// <summary>
    /// Returns true when the destination was applied to the current IDLE or RUN state, and false
    /// when it was parked for OnAnimationEnd.
    /// </summary>
    public bool SetDesiredDestination(SidePoint destination, PlayerMove.RotationType rotationType)
    {
        if (player.StateID() == PlayerStateID.IDLE || player.StateID() == PlayerStateID.RUN)
        {
            fsm.CurrentState.destination = destination;
            // The height is dropped: x and y are kept and z becomes 0.
            fsm.CurrentState.destination.vector = new Vector3(destination.vector.x, destination.vector.y, 0);
            
            return true;
        }
        else
        {
            fsm.CurrentState.nextDestination = destination;
            fsm.CurrentState.nextRotationType = rotationType;
           
            return false;
        }
    }


    /// <summary>
    /// Awake runs before Start, so these references are already set when MakeFSM passes player and
    /// anim to the states and the FSM.
    /// </summary>
    public void Awake()
    {
        anim = GetComponent<Animator>();
        player = GetComponent<Player>();
        moveScript = GetComponent<PlayerMove>();
    }

    public void Start()
    {
        // Guard so the machine is built only once, even if Start is reached with one already in
        // place.
        if (fsm == null || fsm.CurrentState == null)
        {
            MakeFSM();
        }

    }
    

    public void FixedUpdate()
    {
        // Each line reads fsm.CurrentState again, so if Reason performs a transition, Act and the
        // duration update apply to the new state in the same tick.
        fsm.CurrentState.Reason();
        fsm.CurrentState.Act();

        fsm.CurrentState.UpdateDuration(Time.fixedDeltaTime);

        if (fsm.CurrentState.endOfState)
        {
            OnAnimationEnd();
        }
    }

    public FSMPlayerState CurrentState()
    {
        // Logs and returns null when the FSM is not built yet, for example when asked before
        // Start.
        try
        {
            return fsm.CurrentState;
        }
        catch (Exception e)
        {
            Debug.Log("fsm null");
            return null;
        }
    }

    public PlayerStateID CurrentStateID()
    {
        // Reports IDLE before the FSM exists.
        if (fsm == null)
        {
            return PlayerStateID.IDLE;
        }
        return fsm.CurrentStateID;

    }

    /// <summary>
    /// Wires thirteen states with IDLE and RUN as the hubs. Each action state has a single
    /// transition, back to IDLE; serves are reachable only from IDLE and PANCAKE only from RUN.
    /// Moving from one action to another therefore always passes through IDLE, which is what
    /// OnAnimationEnd does.
    /// </summary>
    private void MakeFSM()
    {
        PlayerStateIdle idle = new PlayerStateIdle(player);
        PlayerStateRun run = new PlayerStateRun(player);
        PlayerStateBump bump = new PlayerStateBump(player);
        PlayerStateBlock block = new PlayerStateBlock(player);
        PlayerStatePancake pancake = new PlayerStatePancake(player);
        PlayerStateGroundServe groundServe = new PlayerStateGroundServe(player);
        PlayerStateSpikeServe spikeServe = new PlayerStateSpikeServe(player);
        PlayerStateSetShot setShot = new PlayerStateSetShot(player);
        PlayerStateSetterDump setterDump = new PlayerStateSetterDump(player);
        PlayerStateHardReceptionRight hardReceptionRight = new PlayerStateHardReceptionRight(player);
        PlayerStateHardReceptionLeft hardReceptionLeft = new PlayerStateHardReceptionLeft(player);
        PlayerStateSpike spike = new PlayerStateSpike(player);
        PlayerStateQuickSet quickSet = new PlayerStateQuickSet(player);
       

        idle.AddTransition(Transition.RUN, PlayerStateID.RUN);
        idle.AddTransition(Transition.BUMP, PlayerStateID.BUMP);
        idle.AddTransition(Transition.BLOCK, PlayerStateID.BLOCK);
        idle.AddTransition(Transition.GROUNDSERVE, PlayerStateID.GROUNDSERVE);
        idle.AddTransition(Transition.SPIKESERVE, PlayerStateID.SPIKESERVE);
        idle.AddTransition(Transition.SETSHOT, PlayerStateID.SETSHOT);
        idle.AddTransition(Transition.SETTERDUMP, PlayerStateID.SETTERDUMP);
        idle.AddTransition(Transition.HARDRECEPTIONRIGHT, PlayerStateID.HARDRECEPTIONRIGHT);
        idle.AddTransition(Transition.HARDRECEPTIONLEFT, PlayerStateID.HARDRECEPTIONLEFT);
        idle.AddTransition(Transition.SPIKE, PlayerStateID.SPIKE);
        idle.AddTransition(Transition.QUICKSET, PlayerStateID.QUICKSET);
        run.AddTransition(Transition.IDLE, PlayerStateID.IDLE);
        run.AddTransition(Transition.BUMP, PlayerStateID.BUMP);
        run.AddTransition(Transition.BLOCK, PlayerStateID.BLOCK);
        run.AddTransition(Transition.PANCAKE, PlayerStateID.PANCAKE);
        run.AddTransition(Transition.SETSHOT, PlayerStateID.SETSHOT);
        run.AddTransition(Transition.SETTERDUMP, PlayerStateID.SETTERDUMP);
        run.AddTransition(Transition.HARDRECEPTIONRIGHT, PlayerStateID.HARDRECEPTIONRIGHT);
        run.AddTransition(Transition.HARDRECEPTIONLEFT, PlayerStateID.HARDRECEPTIONLEFT);
        run.AddTransition(Transition.SPIKE, PlayerStateID.SPIKE);
        run.AddTransition(Transition.QUICKSET, PlayerStateID.QUICKSET);
        bump.AddTransition(Transition.IDLE, PlayerStateID.IDLE);
        block.AddTransition(Transition.IDLE, PlayerStateID.IDLE);
        pancake.AddTransition(Transition.IDLE, PlayerStateID.IDLE);
        groundServe.AddTransition(Transition.IDLE, PlayerStateID.IDLE);
        spikeServe.AddTransition(Transition.IDLE, PlayerStateID.IDLE);
        setShot.AddTransition(Transition.IDLE, PlayerStateID.IDLE);
        setterDump.AddTransition(Transition.IDLE, PlayerStateID.IDLE);
        hardReceptionRight.AddTransition(Transition.IDLE, PlayerStateID.IDLE);
        hardReceptionLeft.AddTransition(Transition.IDLE, PlayerStateID.IDLE);
        spike.AddTransition(Transition.IDLE, PlayerStateID.IDLE);
        quickSet.AddTransition(Transition.IDLE, PlayerStateID.IDLE);

        fsm = new FSMSystem(anim);
        fsm.AddState(idle);
        fsm.AddState(run);
        fsm.AddState(bump);
        fsm.AddState(block);
        fsm.AddState(pancake);
        fsm.AddState(groundServe);
        fsm.AddState(spikeServe);
        fsm.AddState(setShot);
        fsm.AddState(setterDump);
        fsm.AddState(hardReceptionRight);
        fsm.AddState(hardReceptionLeft);
        fsm.AddState(spike);
        fsm.AddState(quickSet);
    }

    public void OnAnimationEnd()
    {

        // The queued values are read before leaving the state, because after the IDLE transition
        // fsm.CurrentState is the idle state and these fields are no longer reached through it.
        SidePoint nextDestination = fsm.CurrentState.nextDestination;

        Transition nextTransition = fsm.CurrentState.nextTransition;
        Dictionary<Parameter.ParameterType, object> nextTransitionParams = fsm.CurrentState.nextTransitionParams;

        PlayerMove.RotationType rotationType = fsm.CurrentState.nextRotationType;

        fsm.PerformTransition(Transition.IDLE );
        // A queued transition wins over a queued destination; when both are set, the destination
        // is not used. The destination goes through Player.SetDesiredDestination rather than
        // through this class.
        if (nextTransition != Transition.NONE)
        {
            fsm.PerformTransition(nextTransition, nextTransitionParams );
        }
        else if (nextDestination != null)
        {
            player.SetDesiredDestination(nextDestination, rotationType);
        }

    }

}
