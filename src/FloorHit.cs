using UnityEngine;

/// <summary>
/// The mark where the ball first touched the floor. With challenges in use the called spot is
/// scattered from the actual one, so a call near a line can be wrong and worth challenging.
/// Lines are the in/out limits Match and ChallengeManager use (0.1 m outside the court edges).
/// </summary>
public class FloorHit : MonoBehaviour
{
	private const float minX = -0.1f;
	private const float maxX = 9.1f;
	private const float minY = -0.1f;
	private const float maxY = 18.1f;

	private Vector3 actualLocation;

	public Vector3 GetFloorHitLocation(Vector3 actual)
	{
		actualLocation = actual;
		// Both devices of a multiplayer match must call the same spot, so only single-player scatters.
		if (!Settings.challengeUse() || GameControl.control.isMultiplayer)
		{
			return actual;
		}
		float r = Constants.ballFloorHitRandomWhenUsingChallenge;
		return new Vector3(actual.x + Random.Range(-r, r), actual.y + Random.Range(-r, r), actual.z);
	}

	public void Show(Vector3 p)
	{
		transform.localPosition = new Vector3(p.x, p.y, p.z + 0.01f);
		transform.localScale = new Vector3(Constants.ballFloorHitSize, Constants.ballFloorHitSize, 1f);
	}

	/// <summary>
	/// True when the mark lies within its own size of an in/out line.
	/// </summary>
	public bool IsAroundLine(Vector3 p)
	{
		return DistanceToLine(p) <= Constants.ballFloorHitSize;
	}

	/// <summary>
	/// True when the called spot and the actual one fall on different sides of a line, so a review
	/// would change the call.
	/// </summary>
	public bool IsEligibleForChangingOutcome(Vector3 p)
	{
		return IsIn(p) != IsIn(actualLocation);
	}

	/// <summary>
	/// Moves the point just across the nearest in/out line: an in ball goes out and an out ball in.
	/// </summary>
	public Vector3 ChangePointOutcome(Vector3 p)
	{
		float shift = Constants.ballFloorHitSize / 4;
		if (!IsIn(p))
		{
			return new Vector3(Mathf.Clamp(p.x, minX + shift, maxX - shift), Mathf.Clamp(p.y, minY + shift, maxY - shift), p.z);
		}
		float dMinX = p.x - minX;
		float dMaxX = maxX - p.x;
		float dMinY = p.y - minY;
		float d = Mathf.Min(Mathf.Min(dMinX, dMaxX), Mathf.Min(dMinY, maxY - p.y));
		if (d == dMinX)
		{
			p.x = minX - shift;
		} else if (d == dMaxX)
		{
			p.x = maxX + shift;
		} else if (d == dMinY)
		{
			p.y = minY - shift;
		} else
		{
			p.y = maxY + shift;
		}
		return p;
	}

	private bool IsIn(Vector3 p)
	{
		return p.x >= minX && p.x <= maxX && p.y >= minY && p.y <= maxY;
	}

	private float DistanceToLine(Vector3 p)
	{
		if (IsIn(p))
		{
			return Mathf.Min(Mathf.Min(p.x - minX, maxX - p.x), Mathf.Min(p.y - minY, maxY - p.y));
		}
		return new Vector2(p.x - Mathf.Clamp(p.x, minX, maxX), p.y - Mathf.Clamp(p.y, minY, maxY)).magnitude;
	}
}
