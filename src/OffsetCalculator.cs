/*
 * Computes where a player should stand relative to a ball landing point on a 2D court plane. It
 * does this in one of two ways: by shifting the landing point sideways and along the ball's flight
 * line, or by shortening and rotating the player's run so the ball passes beside them.
 * GetLocationWithOffset picks one of the two from the rotation type. The last two methods shift a
 * point relative to a heading angle given in degrees.
 */
using UnityEngine;

public class OffsetCalculator {

    public static SidePoint GetLocationWithOffset(
        SidePoint playerLocation,
        SidePoint ballDestination, 
        Ball ball,
        float offsetX, 
        float offsetY, 
        PlayerMove.RotationType rotationType,
        Court.Side side
    ) 
    {
        // Only RUN_TOWARD_BALL uses the player's own location. Every other rotation type ignores
        // it and works from the ball's current position instead.
        if (rotationType == PlayerMove.RotationType.RUN_TOWARD_BALL) {
            return GetLocationWithOffsetWhenRunningTowardBall(playerLocation, ballDestination, offsetX, offsetY);
        } else {
            return GetLocationWithOffsetWhileKeepingHeading(ballDestination, ball, offsetX, offsetY, side);
        }
    }

    public static SidePoint GetLocationWithOffsetWhileKeepingHeading(
        SidePoint ballDestination, 
        Ball ball,
        float offsetX, 
        float offsetY,
        Court.Side side
    ) {

        Vector3 ballPosition;
        if (side == Court.Side.DOWN) {
            ballPosition = ball.transform.position;
        } else {
            // For the UP side, the ball position is mirrored into that side's coordinates: x
            // becomes 9 - x and y becomes 18 - y, so a ball at (2, 5) becomes (7, 13).
            ballPosition = new Vector3 (9 - ball.transform.position.x, 18 - ball.transform.position.y, ball.transform.position.z);
        }
            
        Vector3 flightVector = ballDestination.vector - ballPosition;
        // (y, -x) is the flight direction turned clockwise, and scaling by -offsetX flips it, so a
        // positive offsetX moves the point to the left of the flight. Example: ball at (0, 0),
        // destination (0, 4), offsetX 1 and offsetY 2 give normal (-1, 0) and back (0, 2), so the
        // result is (-1, 6).
        Vector3 normalVector = new Vector3(flightVector.y, -flightVector.x, 0).normalized * -offsetX;
        // A positive offsetY pushes the point further along the flight, past the landing point.
        Vector3 backVector = flightVector.normalized * offsetY;
        Vector3 newBallDestination = ballDestination.vector + normalVector + backVector;
        return new SidePoint(
            newBallDestination.x, 
            newBallDestination.y, 
            0f 
            );
    }

    public static SidePoint GetLocationWithOffsetWhenRunningTowardBall(
        SidePoint playerLocation,
        SidePoint ballDestination, 
        float offsetX, 
        float offsetY
    ){

        Vector3 ballDestinationPosition = new Vector3(ballDestination.vector.x, ballDestination.vector.y, 0);

        if (offsetY < 0) {
            throw new UnityException("Offset Y < 0 not implemented");
        }
        if (offsetX == 0 && offsetY == 0) {
            return new SidePoint(ballDestinationPosition);
        }

        Vector3 vectorPlayerToBall = ballDestinationPosition - playerLocation.vector;
        // The angle whose sine is offsetX / distance, so the ball passes offsetX beside the run
        // line; convert radians to degrees
        float angle = -1.0f * Mathf.Atan2(offsetX, Mathf.Sqrt(Mathf.Max(0f, vectorPlayerToBall.sqrMagnitude - offsetX * offsetX)))  * 57.29578f; // 360.0f / (PI * 2) degrees

        // By Pythagoras the run length is shortened so the sideways offset fits: distance 5 and
        // offsetX 3 give 4, minus offsetY. If offsetX is larger than the distance, that part is
        // 0.
        float adjustedVectorMagnitude = Mathf.Sqrt(Mathf.Max(0f,
            vectorPlayerToBall.magnitude * vectorPlayerToBall.magnitude - 
            offsetX * offsetX
        )) - offsetY;
        Quaternion rot = Quaternion.AngleAxis(angle, Vector3.forward);
        // The run direction is turned clockwise by the computed angle and cut to the shortened
        // length. With distance 5, offsetX 3 and offsetY 0, the player runs 4 units on a line
        // turned about 36.87 degrees, which leaves the destination exactly 3 units to the side.
        Vector3 newPlayerLocationDelta = rot * (vectorPlayerToBall.normalized * adjustedVectorMagnitude);
        return new SidePoint(playerLocation.vector + newPlayerLocationDelta);
    }

    public static SidePoint GetOffsetPoint2(Vector3 point, float heading, float offsetX, float offsetY) {
        // move the point to the left (when facing the net) 
        Vector3 heading3d = Quaternion.Euler(0, 0, heading) * new Vector3(0, 1, 0);
        // (-y, x) turns the heading 90 degrees counterclockwise, to its left. Heading 0 faces (0,
        // 1), so offsetX 1 and offsetY 2 move the point by (-1, 2).
        Vector3 deltaVectorX = new Vector3(-heading3d.y, heading3d.x, 0) * offsetX;
        Vector3 deltaVectorY = heading3d * offsetY;
        Vector3 new_point = point + deltaVectorX + deltaVectorY;
        return new SidePoint(new_point);
    }

    public static SidePoint GetOffsetPoint3(Vector3 point, float heading, float offsetX, float offsetY) {
        Vector3 heading3d = Quaternion.Euler(0, 0, heading) * new Vector3(0, 1, 0);
        // Both deltas have the opposite sign to those in GetOffsetPoint2, so for the same
        // arguments the result is mirrored through the input point. Heading 0 with offsets 1 and 2
        // moves it by (1, -2), to the right and backward.
        Vector3 deltaVectorX = new Vector3(heading3d.y, -heading3d.x, 0) * offsetX;
        Vector3 deltaVectorY = heading3d * -1 * offsetY;
        Vector3 new_point = point + deltaVectorX + deltaVectorY;
        return new SidePoint(new_point);
    }

}
