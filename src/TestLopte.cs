/*
 * Makes the scene's player its team's next hitter. Two seconds later, it hits the ball toward a
 * court point with the set angle and spin.
 */
using UnityEngine;

public class TestLopte : MonoBehaviour {
    Ball ball;
    Player player;
    public Vector3 destination = new Vector3(0, 5, 10);
    public Vector3 force = new Vector3(0, 5, 10);
    public float destHeight;
    public float spin = 1f;
    public float angle = 30f;
    // Use this for initialization

	void Start () {
        ball = GameObject.Find("Ball").GetComponent<Ball>();
        player = GameObject.Find("player").GetComponent<Player>();
        player.team.nextHitter = player;
        Invoke("SecondHit", 2f);
    }

    void Update () {
	
	}

    public void VectorHit() {
        // Hits with a raw force vector and a target height instead of a destination point.
        ball.Hit(force, destHeight, spin, player);
    }

    public void SecondHit() {
        CourtPoint desCp = new CourtPoint(destination, angle);
        desCp.ballSpin = spin;
        ball.Hit(desCp, player);
    }
}
