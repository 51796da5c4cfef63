using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player's state machine. The first state added is the current one. A transition the current
/// state does not list is ignored.
/// </summary>
public class FSMSystem
{
    private List<FSMPlayerState> states = new List<FSMPlayerState>();
    private Animator anim;

    public FSMPlayerState CurrentState { get; private set; }

    public PlayerStateID CurrentStateID
    {
        get { return CurrentState.ID; }
    }

    public FSMSystem(Animator anim)
    {
        this.anim = anim;
    }

    public void AddState(FSMPlayerState s)
    {
        states.Add(s);
        if (CurrentState == null)
        {
            CurrentState = s;
            s.Enter(null);
        }
    }

    public void PerformTransition(Transition t)
    {
        PerformTransition(t, null);
    }

    public void PerformTransition(Transition t, Dictionary<Parameter.ParameterType, object> parameters)
    {
        PlayerStateID id;
        if (CurrentState == null || !CurrentState.GetOutputState(t, out id))
        {
            return;
        }
        FSMPlayerState next = states.Find(s => s.ID == id);
        CurrentState.DoBeforeLeaving();
        // The run animation is a bool that only the run state sets, so it is cleared here.
        if (CurrentState.ID == PlayerStateID.RUN)
        {
            anim.SetBool("Run", false);
        }
        CurrentState = next;
        next.Enter(parameters);
    }
}
