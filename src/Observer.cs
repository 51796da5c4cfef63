/*
 * Translates named match events from the shared NotificationCenter into state changes on the Match
 * component attached to the same GameObject. Awake caches that component and registers this object
 * under one name per event. Each handler then passes the received Notification unchanged to
 * Match.SetState, together with the state that event maps to, so any data the event carries
 * reaches the match. The Match component must be present when Awake runs, because every handler
 * uses the cached reference without a null check.
 */
using UnityEngine;

public class Observer : MonoBehaviour {

    /// <summary>
    /// Set once in Awake and shared by every handler. If no Match sits on this GameObject it stays
    /// null, and the first handler call throws a NullReferenceException.
    /// </summary>
    private Match match;

    // Use this for initialization
    void Awake () {
        // Fetched before any registration, so the field is already set by the time this object is
        // registered for any event.
        match = GetComponent<Match>();
        // Listen to events
        NotificationCenter.Instance ().AddObserver (this, "OnMatchStart");
        // Each string is spelled exactly like a public handler method further down. Keep the two
        // identical when renaming, and add both the string and the method when introducing a new
        // event.
        NotificationCenter.Instance ().AddObserver (this, "OnUserTeamStartsPoint");
        NotificationCenter.Instance ().AddObserver (this, "OnComputerTeamStartsPoint");
        NotificationCenter.Instance ().AddObserver (this, "OnUserTeamServing");
        NotificationCenter.Instance ().AddObserver (this, "OnComputerTeamServing");
        NotificationCenter.Instance ().AddObserver (this, "OnUserTeamServed");
        NotificationCenter.Instance ().AddObserver (this, "OnComputerTeamServed");
        NotificationCenter.Instance ().AddObserver (this, "OnUserTeamHitFirstBall");
        NotificationCenter.Instance ().AddObserver (this, "OnComputerTeamHitFirstBall");
        NotificationCenter.Instance ().AddObserver (this, "OnUserTeamHitSecondBall");
        NotificationCenter.Instance ().AddObserver (this, "OnComputerTeamHitSecondBall");
        NotificationCenter.Instance ().AddObserver (this, "OnUserTeamHitThirdBall");
        NotificationCenter.Instance ().AddObserver (this, "OnComputerTeamHitThirdBall");
        NotificationCenter.Instance ().AddObserver (this, "OnUserTeamBlock");
        NotificationCenter.Instance ().AddObserver (this, "OnComputerTeamBlock");
        NotificationCenter.Instance ().AddObserver (this, "OnUserTeamGoesToQuickset");
        NotificationCenter.Instance ().AddObserver (this, "OnComputerTeamGoesToQuickset");
        // The net-collision events are not split by team, unlike the serve, hit, block and
        // quick-set events above.
        NotificationCenter.Instance ().AddObserver (this, "OnNetCollisionBouncesBack");
        NotificationCenter.Instance ().AddObserver (this, "OnNetCollisionTipsOver");
        NotificationCenter.Instance ().AddObserver (this, "OnBallFloorHit");
        NotificationCenter.Instance ().AddObserver (this, "OnEndOfMatch");
        // The user's zone and destination choices are registered here and their multiplayer
        // counterparts at the end of the list. Handlers for both are grouped in pairs further
        // down.
        NotificationCenter.Instance ().AddObserver (this, "OnUserChoseDefenceZone");
        NotificationCenter.Instance ().AddObserver (this, "OnUserChoseAttackZone");
        NotificationCenter.Instance ().AddObserver (this, "OnUserChoseAttackDestination");
        NotificationCenter.Instance ().AddObserver (this, "OnUserTeamAttackZoneDetermined");
        NotificationCenter.Instance ().AddObserver (this, "OnUserTeamPancake");
        NotificationCenter.Instance ().AddObserver (this, "OnComputerTeamPancake");
        NotificationCenter.Instance ().AddObserver (this, "OnUserTeamHitBallOverTheNet");
        NotificationCenter.Instance ().AddObserver (this, "OnComputerTeamHitBallOverTheNet");
        NotificationCenter.Instance ().AddObserver (this, "OnMultiplayerChoseDefenceZone");
        NotificationCenter.Instance ().AddObserver (this, "OnMultiplayerChoseAttackZone");
        NotificationCenter.Instance ().AddObserver (this, "OnMultiplayerChoseAttackDestination");

    }

    /// <summary>
    /// Each handler below maps one event to exactly one Match.State and passes the notification
    /// through. Any state logic or payload handling therefore lives in Match.SetState rather than
    /// here.
    /// </summary>
    public void OnMatchStart(Notification notification) {
        match.SetState(Match.State.START_OF_MATCH, notification);
    }
    
    public void OnUserTeamStartsPoint(Notification notification) {
        match.SetState(Match.State.USER_TEAM_STARTS_POINT, notification);
    }
    
    public void OnComputerTeamStartsPoint(Notification notification) {
        match.SetState(Match.State.COMPUTER_TEAM_STARTS_POINT, notification);
    }
    
    public void OnUserTeamServing(Notification notification) {
        match.SetState(Match.State.USER_TEAM_SERVING, notification);
    }
    
    public void OnComputerTeamServing(Notification notification) {
        match.SetState(Match.State.COMPUTER_TEAM_SERVING, notification);
    }
    
    public void OnUserTeamServed(Notification notification) {
        match.SetState(Match.State.USER_TEAM_SERVED, notification);
    }
    
    public void OnComputerTeamServed(Notification notification) {
        match.SetState(Match.State.COMPUTER_TEAM_SERVED, notification);
    }
    
    /// <summary>
    /// First, second and third hits are separate states per team, so Match learns which touch in
    /// the sequence occurred, not just that a hit happened.
    /// </summary>
    public void OnUserTeamHitFirstBall(Notification notification) {
        match.SetState(Match.State.USER_TEAM_HIT_FIRST_BALL, notification);
    }
    
    public void OnComputerTeamHitFirstBall(Notification notification) {
        match.SetState(Match.State.COMPUTER_TEAM_HIT_FIRST_BALL, notification);
    }
    
    public void OnUserTeamHitSecondBall(Notification notification) {
        match.SetState(Match.State.USER_TEAM_HIT_SECOND_BALL, notification);
    }

    public void OnComputerTeamHitSecondBall(Notification notification) {
        match.SetState(Match.State.COMPUTER_TEAM_HIT_SECOND_BALL, notification);
    }
    
    public void OnUserTeamHitThirdBall(Notification notification) {
        match.SetState(Match.State.USER_TEAM_HIT_THIRD_BALL, notification);
    }
    
    public void OnComputerTeamHitThirdBall(Notification notification) {
        match.SetState(Match.State.COMPUTER_TEAM_HIT_THIRD_BALL, notification);
    }

    /// <summary>
    /// Blocks and quick-set moves keep the same user/computer pairing as the hits above.
    /// </summary>
    public void OnUserTeamBlock(Notification notification) {
        match.SetState(Match.State.USER_TEAM_BLOCK, notification);
    }

    public void OnComputerTeamBlock(Notification notification) {
        match.SetState(Match.State.COMPUTER_TEAM_BLOCK, notification);
    }

    public void OnUserTeamGoesToQuickset(Notification notification) {
        match.SetState(Match.State.USER_TEAM_GOES_TO_QUICKSET, notification);
    }

    public void OnComputerTeamGoesToQuickset(Notification notification) {
        match.SetState(Match.State.COMPUTER_TEAM_GOES_TO_QUICKSET, notification);
    }

    public void OnNetCollisionBouncesBack(Notification notification) {
        match.SetState(Match.State.NET_COLLISION_BOUNCES_BACK, notification);
    }

    public void OnNetCollisionTipsOver(Notification notification) {
        match.SetState(Match.State.NET_COLLISION_TIPS_OVER, notification);
    }
    
    /// <summary>
    /// A floor hit gets no state of its own; it is mapped straight to END_OF_POINT.
    /// </summary>
    public void OnBallFloorHit(Notification notification) {
        match.SetState(Match.State.END_OF_POINT, notification);
    }

    public void OnEndOfMatch(Notification notification) {
        match.SetState(Match.State.END_OF_MATCH, notification);
    }

    /// <summary>
    /// A defence-zone choice made by the user and one made through the multiplayer path map to
    /// distinct states, so Match can tell which path produced it.
    /// </summary>
    public void OnUserChoseDefenceZone(Notification notification) {
        match.SetState(Match.State.USER_CHOSE_DEFENCE_ZONE, notification);
    }

    public void OnMultiplayerChoseDefenceZone(Notification notification) {
        match.SetState(Match.State.MULTIPLAYER_CHOSE_DEFENCE_ZONE, notification);
    }

    public void OnUserChoseAttackZone(Notification notification) {
        match.SetState(Match.State.USER_CHOSE_ATTACK_ZONE, notification);
    }

    public void OnMultiplayerChoseAttackZone(Notification notification) {
        match.SetState(Match.State.MULTIPLAYER_CHOSE_ATTACK_ZONE, notification);
    }

    public void OnUserChoseAttackDestination(Notification notification) {
        match.SetState(Match.State.USER_CHOSE_ATTACK_DESTINATION, notification);
    }

    public void OnMultiplayerChoseAttackDestination(Notification notification) {
        match.SetState(Match.State.MULTIPLAYER_CHOSE_ATTACK_DESTINATION, notification);
    }

    public void OnUserTeamAttackZoneDetermined(Notification notification) {
        match.SetState(Match.State.USER_TEAM_ATTACK_ZONE_DETERMINED, notification);
    }

    /// <summary>
    /// Pancake events keep the user/computer pairing.
    /// </summary>
    public void OnUserTeamPancake(Notification notification) {
        match.SetState(Match.State.USER_TEAM_PANCAKE, notification);
    }

    public void OnComputerTeamPancake(Notification notification) {
        match.SetState(Match.State.COMPUTER_TEAM_PANCAKE, notification);
    }

    public void OnUserTeamHitBallOverTheNet(Notification notification) {
        match.SetState(Match.State.USER_TEAM_HIT_BALL_OVER_THE_NET, notification);
    }

    /// <summary>
    /// This is the computer-team counterpart of the over-the-net handler above.
    /// </summary>
    public void OnComputerTeamHitBallOverTheNet(Notification notification) {
        match.SetState(Match.State.COMPUTER_TEAM_HIT_BALL_OVER_THE_NET, notification);
    }
}
