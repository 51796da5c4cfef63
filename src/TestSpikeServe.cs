/*
 * Places the player and the ball for a spike serve. After 0.7 seconds, it asks the player to enter
 * the spike serve state aiming at ballDestination.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TestSpikeServe : MonoBehaviour {
    Ball ball;
    Player player;

    public Vector3 ballDestination;
    public float hitAngle;
	// Use this for initialization
	void Start () {
        player = GameObject.Find("player").GetComponent<Player>();
        ball = GameObject.Find("Ball").GetComponent<Ball>();
        player.team.nextHitter = player;

        player.transform.localPosition = new Vector3(1.6f, -3f, 0f);


        // The ball starts 0.3 lower in x and 0.3 higher in y than the player, at height 0.36,
        // which gives (1.3, -2.7, 0.36) in side coordinates. It is then converted to court
        // coordinates for the team's side.
        SidePoint point = new SidePoint(player.transform.localPosition.x - 0.3f, player.transform.localPosition.y + 0.3f, 0.36f, 0);
        CourtPoint cp = point.toCourtPoint(player.team.side);

        ball.transform.position = cp.vector;
        Invoke("Serve", 0.7f);
	}
	
	void FixedUpdate () {
	
	}

    public void Serve() {
        Dictionary<Parameter.ParameterType, System.Object> parameters = new Dictionary<Parameter.ParameterType, object>();
        parameters.Add(Parameter.ParameterType.BALL_DESTINATION, new CourtPoint(ballDestination, hitAngle));
        player.SetDesiredState(Transition.SPIKESERVE, parameters);
    }
}
