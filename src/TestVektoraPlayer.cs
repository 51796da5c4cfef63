/*
 * Runs one OffsetCalculator check chosen by testType, using this player and the scene objects
 * named BallDestination and Ball. offsetX and offsetY are passed through as the offsets. Results
 * are drawn for 20 seconds: red from the player to the result and yellow to the ball point, or
 * green in the mirrored case.
 */
using UnityEngine;

public class TestVektoraPlayer : MonoBehaviour {
    public float offsetX = 1f;
    public float offsetY = 1f;

    public Court.Side courtSide = Court.Side.DOWN;

    public enum TestType {
        LOCATION_WITH_OFFSET = 1,
        LOCATION_WITH_OFFSET_WHILE_RUNNING_TOWARD_BALL = 2,
        LOCATION_WITH_OFFSET_WHILE_KEEPING_HEDDING = 3,
        GET_OFFSET_POINT_DOWN = 4,
        GET_OFFSET_POINT_UP = 5
    }

    public TestType testType = TestType.LOCATION_WITH_OFFSET_WHILE_RUNNING_TOWARD_BALL;

    // Use this for initialization
    void Start () {
        Player p = GetComponent<Player>();
        CourtPoint bcp = new CourtPoint( GameObject.Find("BallDestination").transform.position);
        // The ball point is converted with courtSide, while the first two cases convert their
        // results back with the player's team side.
        SidePoint ballsp = SidePoint.fromCourtPoint(bcp, courtSide);
        Ball ball = GameObject.Find("Ball").GetComponent<Ball>();

        switch (testType) {
            case TestType.LOCATION_WITH_OFFSET_WHILE_KEEPING_HEDDING:
                SidePoint resultSp = OffsetCalculator.GetLocationWithOffsetWhileKeepingHeading(ballsp, ball, offsetX, offsetY, p.team.side);//result

                CourtPoint resultCp = resultSp.toCourtPoint(p.team.side);
                Debug.Log("Team side: " + p.team.side);
                Debug.DrawLine(transform.position, resultCp.vector, Color.red, 20);//result
                Debug.DrawLine(transform.position, bcp.vector, Color.yellow, 20);                
                break;

            case TestType.LOCATION_WITH_OFFSET_WHILE_RUNNING_TOWARD_BALL:
                resultSp = OffsetCalculator.GetLocationWithOffsetWhenRunningTowardBall(new SidePoint(transform.localPosition), ballsp, offsetX, offsetY);//result

                resultCp = resultSp.toCourtPoint(p.team.side);
                Debug.Log("Team side: " + p.team.side);
                Debug.DrawLine(transform.position, resultCp.vector, Color.red, 20);//result
                Debug.DrawLine(transform.position, bcp.vector, Color.yellow, 20);
                break;

            case TestType.GET_OFFSET_POINT_DOWN:
                //dole
                resultSp = OffsetCalculator.GetOffsetPoint2(GameObject.Find("BallDestination").transform.position, transform.localRotation.eulerAngles.z, offsetX, offsetY);
                resultCp = resultSp.toCourtPoint(courtSide);
                Debug.DrawLine(transform.position, resultCp.vector, Color.red, 20);//result
                Debug.DrawLine(transform.position, bcp.vector, Color.yellow, 20);
                break;
            case TestType.GET_OFFSET_POINT_UP:
                //gore
                Vector3 upperCorner = new Vector3(Constants.courtInnerWidth, Constants.courtInnerHeight, 0);
                SidePoint ballsp0 = new SidePoint(upperCorner - GameObject.Find("BallDestination").transform.position);
                Debug.Log("ball sp: " + ballsp0);
                resultSp = OffsetCalculator.GetOffsetPoint2(ballsp0.vector, transform.localRotation.eulerAngles.z, offsetX, offsetY);
                Debug.Log("result sp: " + resultSp.ToString());

                resultCp = resultSp.toCourtPoint(courtSide);
                Debug.DrawLine(upperCorner - ballsp0.vector, upperCorner - resultSp.vector, Color.green, 20);
                break;
                
            // Selecting this type computes and draws nothing.
            case TestType.LOCATION_WITH_OFFSET:
                break;
        }
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
