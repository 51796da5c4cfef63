/*
 * Puts the player's team in its defending state, with the player as next hitter plus a helper. The
 * ball is hit toward ballDestination with no hitter, and after moveTime the player is sent to meet
 * it.
 */
using UnityEngine;
using System.Timers;

public class TestPancake : MonoBehaviour {
    Ball ball;
    Player player;
    public Vector3 ballDestination;
    public float hitAngle;
    public float moveTime;
    // Use this for initialization
    void Start () {
        player = GameObject.Find("player").GetComponent<Player>();
        player.team.state = Team.State.DEFENCING_SHOT;
        player.team.nextHitter = player;
        player.team.pancakeHelper = GameObject.Find("PancakeHelper").GetComponent<Player>();
        ball = GameObject.Find("Ball").GetComponent<Ball>();
        ball.Hit(new CourtPoint(ballDestination, hitAngle), null);

        Invoke("GoToDestination", moveTime);
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void GoToDestination() {
        SidePoint destRelativeDynamic = ball.GetBallDestinationOnDesiredHeight(1f, player.team.side);
        Vector3 destRelative = new Vector3(destRelativeDynamic.vector.x, destRelativeDynamic.vector.y, 0);
        // Stops 0.6 short of the landing point along the line from the player. A landing point of
        // (4,0,0) with the player at the origin gives (3.4,0,0).
        Vector3 dest = destRelative - (destRelative - player.transform.position).normalized * (1.2f / 2);

        player.SetDesiredDestination(new SidePoint(dest));
    }
}
