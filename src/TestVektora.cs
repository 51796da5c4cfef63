/*
 * Computes an offset approach point from a fixed start toward a fixed ball position, then draws
 * both lines for 20 seconds: white to the result and yellow to the ball.
 */
using UnityEngine;

public class TestVektora : MonoBehaviour {

	// Use this for initialization
	void Start () {
        SidePoint startPoint = new SidePoint(1.6f, -3f, 0,0);//starting point
        SidePoint ballPoint = new SidePoint(1.6f, 1.6f, 3.1f);//ball
        SidePoint desiredPoint = OffsetCalculator.GetLocationWithOffset(startPoint, ballPoint, GameObject.Find("Ball").GetComponent<Ball>(), .1f, 1.2f/2, PlayerMove.RotationType.RUN_TOWARD_BALL, Court.Side.DOWN);//desired point

        Debug.DrawLine(startPoint.vector, desiredPoint.vector, Color.white, 20);
        Debug.DrawLine(startPoint.vector, ballPoint.vector, Color.yellow, 20);
    }
	
}
