/*
 * Mutable court position carrying the shot's spin, angle, heading and a shot-control flag;
 * ChallengeManager reads vector and ballSpin and may overwrite vector in place.
 */
using UnityEngine;

public class CourtPoint
{

    public Vector3 vector;
    public float ballAngle; // ball spindirection angle 0-360
    public float ballSpin = 1.0f; // 0.5 - putt; 1.0 - normal spin; 1.5 - lob
    public float heading
    {
        get;
        set;
    }
    public bool shotControl;

    public CourtPoint()
    {
    }
    public CourtPoint(Vector3 vector)
    {
        this.vector = vector;
    }
    public CourtPoint(Vector3 vector, float ballAngle)
    {
        this.vector = vector;
        this.ballAngle = ballAngle;
    }

    /// <summary>
    /// Only this constructor sets heading explicitly, and it sets it to 0, which is the default
    /// anyway. The others leave ballSpin at 1.0 unless given.
    /// </summary>
    public CourtPoint(Vector3 vector, float ballAngle, float ballSpin)
    {
        this.vector = vector;
        this.ballAngle = ballAngle;
        this.ballSpin = ballSpin;
        this.heading = 0;
    }

    /// <summary>
    /// Copies all five values into a new object, so later edits to the clone's vector leave this
    /// point unchanged.
    /// </summary>
    public CourtPoint Clone()
    {
        var point = new CourtPoint()
        {
            vector = new Vector3(vector.x, vector.y, vector.z),
            heading = heading,
            ballAngle = ballAngle,
            ballSpin = ballSpin,
            shotControl = shotControl
        };
        return point;
    }

    public override string ToString()
    {
        return string.Format("x:{0:0.00}, y:{1:0.00}, z:{2:0.00}, ang:{3:0.00}, spin:{4:0.00}, head:{5:0.00}", vector.x, vector.y, vector.z, ballAngle, ballSpin, heading);
    }
}
