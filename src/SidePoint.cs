using UnityEngine;

/// <summary>
/// A point in one team's own coordinates: its baseline at y = 0, the net at y = 9, heading 0
/// facing the net. The DOWN side's coordinates are the court's; the UP side's are turned 180
/// degrees about the court centre (4.5, 9).
/// </summary>
public class SidePoint
{
	public Vector3 vector;
	public float ballAngle;
	public float ballSpin = 1.0f;
	public float Heading
	{
		get;
		set;
	}

	public SidePoint(float x, float y)
	{
		vector = new Vector3(x, y, 0);
	}

	public SidePoint(float x, float y, float z)
	{
		vector = new Vector3(x, y, z);
	}

	public SidePoint(float x, float y, float z, float heading)
	{
		vector = new Vector3(x, y, z);
		Heading = heading;
	}

	public SidePoint(float x, float y, float z, float heading, float ballAngle, float ballSpin)
	{
		vector = new Vector3(x, y, z);
		Heading = heading;
		this.ballAngle = ballAngle;
		this.ballSpin = ballSpin;
	}

	public SidePoint(Vector3 vector)
	{
		this.vector = vector;
	}

	public SidePoint(Vector3 vector, float heading)
	{
		this.vector = vector;
		Heading = heading;
	}

	public SidePoint Clone()
	{
		return new SidePoint(vector.x, vector.y, vector.z, Heading, ballAngle, ballSpin);
	}

	public CourtPoint toCourtPoint(Court.Side side)
	{
		CourtPoint cp = new CourtPoint(vector, ballAngle, ballSpin);
		cp.heading = Heading;
		if (side == Court.Side.UP)
		{
			cp.vector = new Vector3(9f - vector.x, 18f - vector.y, vector.z);
			cp.heading = Mathf.Repeat(Heading + 180f, 360f);
		}
		return cp;
	}

	public static SidePoint fromCourtPoint(CourtPoint cp, Court.Side side)
	{
		SidePoint sp = new SidePoint(cp.vector.x, cp.vector.y, cp.vector.z, cp.heading, cp.ballAngle, cp.ballSpin);
		if (side == Court.Side.UP)
		{
			sp.vector = new Vector3(9f - cp.vector.x, 18f - cp.vector.y, cp.vector.z);
			sp.Heading = Mathf.Repeat(cp.heading + 180f, 360f);
		}
		return sp;
	}

	public override string ToString()
	{
		return string.Format("x:{0:0.00}, y:{1:0.00}, z:{2:0.00}, ang:{3:0.00}, spin:{4:0.00}, head:{5:0.00}", vector.x, vector.y, vector.z, ballAngle, ballSpin, Heading);
	}
}
