/*
 * Creates, times, pulses and removes the hint sprites. AddHint keeps at most one hint per type and
 * records when it was shown. Update fades every visible hint between two transparencies and hides
 * those whose display time is over. The Remove methods pick hints by type or by type group and
 * destroy them, keeping addedAt in step with activeHints, since Update reads a timestamp for each
 * rendering hint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the hints on the court, in the order they were added. A hint stays listed until the game
/// removes it, even while hidden (hints switched off in Settings, or its display time over).
/// Zone hints are placed in the user's own half (own baseline y 0, net y 9), on the touch areas
/// Match.UpdateInput reads.
/// </summary>
public class HintManager : MonoBehaviour
{
	public GameObject hintPrefab;
	public Court.Side userSide;
	public List<Hint> activeHints = new List<Hint>();

	private Dictionary<Hint, float> addedAt = new Dictionary<Hint, float>();
	/// <summary>
	/// Upper alpha on a 0..255 scale, higher under shot control; Update divides it by 255.
	/// </summary>
	private int maxTransparency;

	void Start()
	{
		maxTransparency = Settings.shotControlUse() ? Constants.hintShotControlMaxTransparency : Constants.hintMaxTransparency;
	}

	void Update()
	{
		// A sine mapped to 0..1 with one cycle every hintPulsePeriod seconds, so all hints pulse
		// together.
		float pulse = (Mathf.Sin(Time.time * 2f * Mathf.PI / (float)Constants.hintPulsePeriod) + 1f) / 2f;
		float alpha = (Constants.hintMinTransparency + pulse * (maxTransparency - Constants.hintMinTransparency)) / 255f;
		foreach (Hint hint in activeHints)
		{
			if (!hint.isRendering())
			{
				continue;
			}
			// Types without a duration get double.MaxValue and never expire; an expired hint is
			// only hidden, not removed.
			if (Time.time - addedAt[hint] > GetDuration(hint.type))
			{
				hint.stopRendering();
				continue;
			}
			hint.GetComponent<SpriteRenderer>().color = new Color(Constants.hintPaintRed / 255f, Constants.hintPaintGreen / 255f, Constants.hintPaintBlue / 255f, alpha);
		}
	}

	public void AddHint(Hint.HintType t, CourtPoint location = null, float playerPrecision = 0f)
	{
		// Adding a type that is already listed reuses that hint, moving it and restarting its
		// timer.
		Hint hint = activeHints.Find(h => h.type == t);
		if (hint == null)
		{
			GameObject go = Instantiate(hintPrefab);
			go.transform.SetParent(transform, false);
			hint = go.GetComponent<Hint>();
			hint.type = t;
			hint.userSide = userSide;
			activeHints.Add(hint);
		}
		// Without an explicit location, the zone location of the type is used.
		hint.location = location != null ? location : GetZoneLocation(t);
		hint.playerPrecision = playerPrecision;
		addedAt[hint] = Time.time;
		if (Settings.getShowHints())
		{
			hint.startRendering();
		} else
		{
			hint.stopRendering();
		}
		if (t == Hint.HintType.BALL_DESTINATION)
		{
			StartCoroutine(FixSizeAfterStart(hint));
		}
	}

	// Hint.Start sets the sprite, so the size for the precision is applied once it has run.
	private IEnumerator FixSizeAfterStart(Hint hint)
	{
		// Waits one frame; the null check covers a hint destroyed by a Remove call in between.
		yield return null;
		if (hint != null)
		{
			hint.FixSize();
		}
	}

	public void RemoveHints(Hint.HintType t)
	{
		RemoveWhere(h => h.type == t);
	}

	public void RemoveBallDestinationHint()
	{
		RemoveHints(Hint.HintType.BALL_DESTINATION);
	}

	public void RemoveAttackHints()
	{
		RemoveWhere(h => Group(h) == 10);
	}

	public void RemoveAttackChoiceHints()
	{
		RemoveWhere(h => Group(h) == 11);
	}

	public void RemoveBlockHints()
	{
		RemoveWhere(h => Group(h) == 20);
	}

	public void RemoveBlockChoiceHints()
	{
		RemoveWhere(h => Group(h) == 21);
	}

	public void RemoveAllHintsExceptBallDestination()
	{
		RemoveWhere(h => h.type != Hint.HintType.BALL_DESTINATION);
	}

	public void Clear()
	{
		RemoveWhere(h => true);
	}

	private void RemoveWhere(System.Predicate<Hint> match)
	{
		// FindAll returns a new list, so removing from activeHints inside the loop is allowed.
		foreach (Hint hint in activeHints.FindAll(match))
		{
			activeHints.Remove(hint);
			addedAt.Remove(hint);
			Destroy(hint.gameObject);
		}
	}

	// 10x attack, 11x attack choice, 20x block, 21x block choice.
	private static int Group(Hint h)
	{
		// Integer division drops the last digit, so a type value of 215 falls in group 21, block
		// choice.
		return (int)h.type / 10;
	}

	private static double GetDuration(Hint.HintType t)
	{
		if (t == Hint.HintType.BALL_DESTINATION)
		{
			return Constants.hintBallDestinationDuration;
		}
		if ((int)t / 10 == 11)
		{
			return Constants.hintAttackChoiceDuration;
		}
		if ((int)t / 10 == 21)
		{
			return Constants.hintBlockChoiceDuration;
		}
		return double.MaxValue;
	}

	private CourtPoint GetZoneLocation(Hint.HintType t)
	{
		// Fallback for types not listed below: the centre of the half across the net, at y 13.5.
		float x = 4.5f;
		float y = 13.5f;
		switch (t)
		{
			case Hint.HintType.ZONE1_ATTACK:
			case Hint.HintType.ZONE1_ATTACK_CHOICE:
				x = 1.4f; y = 4.5f;
				break;
			case Hint.HintType.ZONE6_ATTACK:
			case Hint.HintType.ZONE6_ATTACK_CHOICE:
				x = 4.4f; y = 4.5f;
				break;
			case Hint.HintType.ZONE2_ATTACK:
			case Hint.HintType.ZONE2_ATTACK_CHOICE:
			case Hint.HintType.ZONE2_SETTER_ATTACK:
			case Hint.HintType.ZONE2_SETTER_ATTACK_CHOICE:
				x = 1.5f; y = 7.75f;
				break;
			case Hint.HintType.ZONE3_ATTACK:
			case Hint.HintType.ZONE3_ATTACK_CHOICE:
				x = 4.0f; y = 7.75f;
				break;
			case Hint.HintType.ZONE3_ALMA_ATTACK:
			case Hint.HintType.ZONE3_ALMA_ATTACK_CHOICE:
				x = 6.1f; y = 7.75f;
				break;
			case Hint.HintType.ZONE4_ATTACK:
			case Hint.HintType.ZONE4_ATTACK_CHOICE:
				x = 8.1f; y = 7.75f;
				break;
			case Hint.HintType.ZONE2_BLOCK:
			case Hint.HintType.ZONE2_BLOCK_CHOICE:
				// Centred half the block hint's height short of the net at y 9.
				x = 1.4f; y = 9f - (float)Constants.hintBlockHeightHalfInMeters;
				break;
			case Hint.HintType.ZONE3_BLOCK:
			case Hint.HintType.ZONE3_BLOCK_CHOICE:
				x = 4.5f; y = 9f - (float)Constants.hintBlockHeightHalfInMeters;
				break;
			case Hint.HintType.ZONE4_BLOCK:
			case Hint.HintType.ZONE4_BLOCK_CHOICE:
				x = 7.6f; y = 9f - (float)Constants.hintBlockHeightHalfInMeters;
				break;
		}
		// Zone coordinates are in the user's own half and are converted to court coordinates for
		// userSide, so the hint lands on that side.
		return new SidePoint(x, y, 0f).toCourtPoint(userSide);
	}
}
