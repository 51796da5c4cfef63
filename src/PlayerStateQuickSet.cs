/*
 * Runs a quick-set attack approach in two phases. On entry the player is sent to a start location
 * and the state waits there. Each Act compares the ball's remaining flight time plus a timing
 * constant with the alma and quick-set animation times, and decides once between the two targets
 * through GoesToAlma. It then sends the player to the chosen target, posts a go-to-quick-set
 * notification for the user or computer team and fires the attack trigger. In the running phase it
 * counts running time and turns braking on after timeToBrake, or once the player passes y 8.6.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStateQuickSet : FSMPlayerState
{
    /// <summary>
    /// Both times are set on entering; the remaining-time methods subtract runningDuration from
    /// them.
    /// </summary>
    public float timeToPerformQuickSet = 0;
    public float timeToPerformAlma = 0;
    public SidePoint finalAlmaLocation;
    public SidePoint finalQuickSetLocation;

    public bool almaDecided = false;
    public bool goesToAlma = false;
    Phase phase;
    Ball ball;
    /// <summary>
    /// Counts only time spent in the RUNNING phase, so remainingTimeForQuickSet stays at the full
    /// animation time while the player waits at the start location.
    /// </summary>
    private float runningDuration = 0;
    // brzina animacije na kojem se vrove spusta u zonu za napad
    // hack - najbolje ga je izracunati od parametara iz PlayerMove scripte
    private float timeToBrake = Constants.playerQuickSetTimeToBrake;

    public PlayerStateQuickSet(Player player)
        : base(player)
    {
        // Needs a scene object named Ball with a Ball component when the state is built;
        // GameObject.Find returns null otherwise and GetComponent then throws.
        ball = GameObject.Find("Ball").GetComponent<Ball>();
        stateID = PlayerStateID.QUICKSET;
        canMove = true;
        canRotate = true;
        if (player.lefty)
        {
            ballCollisionOffsetX = Constants.playerQuickSetBallCollisionOffsetXLeftHand;
        }
        else
        {
            ballCollisionOffsetX = Constants.playerQuickSetBallCollisionOffsetXRightHand;
        }
        ballCollisionOffsetY = Constants.playerQuickSetBallCollisionOffsetY;
        // The ball contact band is measured down from the player's spike height.
        ballCollisionMinZ = player.spikeHeight - 0.32f;
        ballCollisionMaxZ = player.spikeHeight - Constants.playerQuickSetBallCollisionMaxZ_subtracted_from_spike_reach;
    }

    protected override void SetMaxSpeed()
    {
        // Replaces the movement profile with the quick-set constants.
        maxSpeed = Constants.playerQuickSetMaxSpeed;
        acceleration = Constants.playerQuickSetAcceleration;
        accelerationTime = Constants.playerQuickSetAccelerationTime;
        accelerationDistance = Constants.playerQuickSetAccelerationDistance;
        decelaration = Constants.playerQuickSetDecelaration;
        brakingTime = Constants.playerQuickSetBrakingTime;
        brakingDistance = Constants.playerQuickSetBrakingDistance;
        minFullSpeedDistance = Constants.playerQuickSetMinFullSpeedDistance;
    }

    public override void DoBeforeEntering(Dictionary<Parameter.ParameterType, object> parameters)
    {
        runningDuration = 0;
        phase = Phase.GOINT_TO_START_POSITION;
        canMove = true;
        almaDecided = false;
        goesToAlma = false;

        // These three keys are read with the indexer, so each must be present or Dictionary throws
        // KeyNotFoundException; the alma value itself may be null.
        SidePoint startLocation = (SidePoint)parameters[Parameter.ParameterType.QUICK_SET_START_LOCATION];

        player.move.SetDestinationUnconditional(startLocation, PlayerMove.RotationType.UNKNOWN);

        finalQuickSetLocation = (SidePoint)parameters[Parameter.ParameterType.QUICK_SET_FINAL_LOCATION];
        timeToPerformQuickSet = Constants.playerQuickSetAnimationTime;

        finalAlmaLocation = (SidePoint)parameters[Parameter.ParameterType.ALMA_FINAL_LOCATION];
        // With no alma location timeToPerformAlma keeps its last value, but GoesToAlma returns
        // false then, so the quick set still starts at its own moment.
        if (finalAlmaLocation != null)
        {
            timeToPerformAlma = Constants.playerQuickSetAlmaAnimationTime;
        }

        // A 10 s ceiling while waiting; once the run starts, Act shortens it to 1.5 s past the
        // current stateDuration.
        fixedDuration = 10.0f;
    }

    public override void Reason()
    {
    }


    public override void Act()
    {
        if (phase == Phase.GOINT_TO_START_POSITION)
        {
            // The alma or quick choice is made once, at the earlier of the alma and quick-set
            // moments, so it is settled before either timing check can fire.
            if (!almaDecided && (IsTimeForAlma() || IsTimeForQuickSet()))
            {
                goesToAlma = GoesToAlma();
                almaDecided = true;
            }
            if (almaDecided)
            {
                // Both branches take the same steps apart from the target. They set the
                // destination facing the ball, post a notification with a copy of the target,
                // switch to RUNNING, release braking and fire QuickSet or QuickSetLeft by
                // handedness.
                if (goesToAlma && IsTimeForAlma())
                {
                    Debug.Log(" kreni da trcis ka lokaciji alme");
                    player.move.SetDestinationUnconditional(finalAlmaLocation, PlayerMove.RotationType.RUN_TOWARD_BALL);
                    if (player.team == player.team.match.userTeam)
                    {
                        NotificationCenter.Instance().PostNotification(new Notification(null, Event.USER_TEAM_GOES_TO_QUICKSET, finalAlmaLocation.Clone()));
                    }
                    else
                    {
                        NotificationCenter.Instance().PostNotification(new Notification(null, Event.COMPUTER_TEAM_GOES_TO_QUICKSET, finalAlmaLocation.Clone()));
                    }
                    phase = Phase.RUNNING;
                    player.move.braking = false;
                    canMove = true;
                    if (player.lefty)
                    {
                        player.anim.SetTrigger("QuickSetLeft");
                    }
                    else
                    {
                        player.anim.SetTrigger("QuickSet");
                    }

                    // Ends the state 1.5 s after the run starts, counted on the stateDuration
                    // clock.
                    fixedDuration = stateDuration + 1.5f;
                }
                else if (!goesToAlma && IsTimeForQuickSet())
                {
                    player.move.SetDestinationUnconditional(finalQuickSetLocation, PlayerMove.RotationType.RUN_TOWARD_BALL);
                    if (player.team == player.team.match.userTeam)
                    {
                        NotificationCenter.Instance().PostNotification(new Notification(null, Event.USER_TEAM_GOES_TO_QUICKSET, finalQuickSetLocation.Clone()));
                    }
                    else
                    {
                        NotificationCenter.Instance().PostNotification(new Notification(null, Event.COMPUTER_TEAM_GOES_TO_QUICKSET, finalQuickSetLocation.Clone()));
                    }
                    phase = Phase.RUNNING;
                    if (player.lefty)
                    {
                        player.anim.SetTrigger("QuickSetLeft");
                    }
                    else
                    {
                        player.anim.SetTrigger("QuickSet");
                    }
                    canMove = true;
                    player.move.braking = false;
                    fixedDuration = stateDuration + 1.5f;
                }
            }
        }
        else
        {
            runningDuration += Time.deltaTime;
            if (!player.move.braking)
            {
                // Braking is switched on once and left on; the check runs only while it is still
                // off.
                if (runningDuration >= timeToBrake || player.Y() > 8.6f)
                {
                    player.move.braking = true;
                }
            }
        }
    }

    public float remainingTimeForQuickSet()
    {
        return timeToPerformQuickSet - runningDuration;
    }

    public float remainingTimeForAlma()
    {
        return timeToPerformAlma - runningDuration;
    }

    private bool IsTimeForQuickSet()
    {
        // With, say, the ball 1.2 s from arrival, a 0.1 s offset and a 1.0 s animation, 1.3 ≤ 1.0
        // is false; at 0.9 s left, 1.0 ≤ 1.0 turns it true.
        return (ball.remainingTravelingTime + Constants.playerQuickSetSecondBallTiming) <= timeToPerformQuickSet;
    }

    private bool IsTimeForAlma()
    {
        return (ball.remainingTravelingTime + Constants.playerQuickSetAlmaSecondBallTiming) <= timeToPerformAlma;
    }

    /// <summary>
    /// A missing alma location always means quick set, and a user-chosen ZONE3_ALMA or
    /// ZONE3_QUICKSET attack decides directly. Any other attack, or none, falls through to a random
    /// value between 0 and 1 compared with the alma probability.
    /// </summary>
    private bool GoesToAlma()
    {
        if (finalAlmaLocation == null)
        {
            return false;
        }
        if (player.team.userSelectedAttack != null)
        {
            if (player.team.userSelectedAttack.GetAttackType() == Attack.AttackType.ZONE3_ALMA)
            {
                return true;
            }
            else if (player.team.userSelectedAttack.GetAttackType() == Attack.AttackType.ZONE3_QUICKSET)
            {
                return false;
            }
        }

        float rand = RandomGenerator.GetRange(0f, 1f, player);
        if (rand < Constants.playerQuickSetAlmaProbability)
            return true;
        return false;
    }

    enum Phase
    {
        GOINT_TO_START_POSITION = 1,
        RUNNING = 2
    }
}
