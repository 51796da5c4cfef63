/*
 * Drives a fill-bar gauge for a serve or spike. SetState(CHANGING) shows the border and starts the
 * level at 0.1, going up. Update then moves current_level back and forth between 0 and 1 and
 * mirrors it in the image fill, moving faster when the attacker's precision is below
 * Constants.playerMaxPrecision. SetState(FIXED_LEVEL) freezes the level, and any state other than
 * NONE is reset to NONE after 2.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShotControl : MonoBehaviour 
{
  public static readonly int TYPE_SERVE = 10;
  public static readonly int TYPE_SPIKE = 11;

  public static readonly int DIRECTION_UP = 0;
  public static readonly int DIRECTION_DOWN = 1;

  private static readonly float max_level = 1f;
  private static readonly float min_level = 0f;
  public static readonly float mid_level = 0.5f;

  public static float extraAngelCoefAbove25 = 1.0f;
  public static float extraAngelCoefAbove15 = 1.5f;
  public static float extraAngelCoefBelow15 = 2.1f;

  public Image border;
	public Image image;	
  public int type;
	
	private State state;
	
	/// <summary>
	/// INACTIVE has the same value as NONE, so the two compare equal.
	/// </summary>
	public enum State
	{
		NONE,
		CHANGING,
		FIXED_LEVEL,
		INACTIVE = NONE
	}
  
  public UserInput.InputEvent initialTouchEvent;
	private const float delay = 0.04f;
	private const float initialLevel = 0.1f;
	private const float max_duration = 2.5f;

	private float speed = 3.25f;
	private float speedPrecisionCoef = 0.56f;
	private float attackerPrecision = 3;
	public float current_level;
	public const float defaultAttackerPrecision = 2;

  private float duration;
	private float direction; 
	private float initialOffset;

	public void Awake()
	{
		border.enabled = false;
		SetRectSize (0);
	}
	
	public void SetRectSize(float percent)
	{
    image.fillAmount = percent;
  }

	public ShotControl.State GetState()
	{
		return state;
	}	
	
	/// <summary>
	/// Thresholds are strict: 30 gives 1.0, 25 gives 1.5, and 15 gives 2.1.
	/// </summary>
	public static float GetExtraAngleCoef(float maxAngle)
	{
		if (maxAngle > 25)
		{
			return ShotControl.extraAngelCoefAbove25;
		}
		else if (maxAngle > 15)
		{
			return ShotControl.extraAngelCoefAbove15;
		}
		else
		{
			return ShotControl.extraAngelCoefBelow15;
		}
	}
	
	public void SetState(State newState, UserInput.InputEvent initialTouchEvent, int type, float precision)
	{
    // type is stored even on a reset; FIXED_LEVEL takes effect only from CHANGING, so a freeze
    // request before the bar starts is ignored.
    this.type = type;

    if (newState == State.NONE)
    {
      state = newState;
      duration = 0;
      current_level = 0;
      border.enabled = false;
      SetRectSize(0);
      return;
    }

		// Zero keeps the previous precision; otherwise it becomes the given precision plus a value
		// from -0.05 to 0.05.
		if (precision != 0) 
		{
			attackerPrecision = -0.05f + RandomGenerator.GetRangeNoSeed(0, 1) * ShotControl.initialLevel + precision;
		}
	

	  if (initialTouchEvent != null)
	  {
		this.initialTouchEvent = initialTouchEvent;
	  }
    
    if (newState == State.CHANGING)
    {
      duration = 0;
	  direction =  ShotControl.DIRECTION_UP;
      current_level = ShotControl.initialLevel;
      state = newState;
      border.enabled = true;
	  }
	  else if (newState == State.FIXED_LEVEL && state == State.CHANGING)
	  { 
      state = newState;
	  }
  }
	
	public void Update()
	{				
		if (state == State.NONE)
			return;
		
		duration += Time.deltaTime;
		// The timeout counts from the CHANGING start and also clears a frozen level.
		if (duration > max_duration)
		{
			SetState (ShotControl.State.NONE, null, 0, 0);
			return;
		}
		
 
		// For the first 0.04 seconds the bar holds at 0.1.
		if (state == State.CHANGING && duration > delay)
		{		
			if (direction == DIRECTION_UP)
			{				
				// Example: with speed 3.25 and precision 1 below the maximum, the level moves 3.25
				// + 0.56 = 3.81 per second, about 0.26 seconds per sweep.
				current_level += Time.deltaTime * (speed + (Constants.playerMaxPrecision - attackerPrecision) * speedPrecisionCoef); 
				
				if (current_level > max_level)
				{					
					direction = DIRECTION_DOWN;
					current_level = max_level;
				}
			}
			else
			{				
				current_level -= Time.deltaTime * (speed + (Constants.playerMaxPrecision - attackerPrecision) * speedPrecisionCoef);
				
				if (current_level < min_level)
				{
					direction = DIRECTION_UP;
					current_level = min_level;
				}			
			}
			
			float level = current_level / max_level;
		  SetRectSize(level);
		}
		
	}
}
