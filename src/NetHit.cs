using UnityEngine;

public class NetHit : MonoBehaviour {
  public enum State { NORMAL, COLLISION };

  private Animator netAnimator;
  private Ball ball;
  public float currentCollisionDuration;

  public State state;

	// Use this for initialization
	void Start () {
	  netAnimator = gameObject.GetComponent<Animator>();
	  state = State.NORMAL;
	  ball = GameObject.Find("Ball").GetComponent<Ball>();
	}
	
	// Called every fixed physics step
	void FixedUpdate () {
    // A new collision is detected only in NORMAL; the COLLISION state blocks re-triggering while
    // the ball is still inside the net zone.
    if (state == State.NORMAL && BallNetCollision())
    {
      currentCollisionDuration = 0;
      ResolveNetCollisionDestination();
      state = State.COLLISION;
      NetCollideAnimationStart();
    }
    else if (state == State.COLLISION)
    {
      // Time.deltaTime returns the fixed step when read in FixedUpdate, so the 0.3 s cooldown runs
      // on physics time.
      currentCollisionDuration += Time.deltaTime;
      if (currentCollisionDuration >= Constants.netCollisionDuration)
      {
        state = State.NORMAL;
        NetCollideAnimationStop();
		    currentCollisionDuration = 0;
      }
    }
	}

	public void NetCollideAnimationStart() {
	  if (netAnimator != null)
	  {
	    netAnimator.SetBool("netHit", true);
	  }
	}

	public void NetCollideAnimationStop() {
	  if (netAnimator != null)
	  {
	    netAnimator.SetBool("netHit", false);
	  }
	}

	private void ResolveNetCollisionDestination()
	{
		float ballHeight = ball.transform.position.z;

		// Below this height the ball bounces back; at or above it the ball tips over. Detection
		// reaches 2.465, so balls between 2.42 and 2.465 tip over.
		if (ballHeight < Constants.netMaxBallCollisionZReturn)
		{
			/* ball hit the net softly - calculate bounch back */
			float
				// X speed is reduced to 60%
				speedX = (float) (ball.speedX * Constants.netFrictionXCoef),

				// Y after collision is negative some way for ball to go back to player.
				// Ball speed Y is reduced to 22 percent and direction is reverted
				speedY = (float) (-1.0f * ball.speedY * Constants.netFrictionYCoef),

				// Ball speed Z is reduced by 8 percent.
				speedZ = (float) (ball.speedZ - Mathf.Abs((float) ball.speedZ * 0.07999998f));

      ball.Hit(
        new Vector3(speedX, speedY, speedZ),
        0,
        1,
        ball.lastTouchedBy
      );

			// The event fires only when the new hit set no floor location.
			if (ball.floorHitLocation == null)
			{
			  NotificationCenter.Instance().PostNotification(null, Event.NET_COLLISION_BOUNCES_BACK);
			}
		}
		else
		{
			/* ball hit the net and goes over the net*/
      ball.Hit(
        ProbabilityCalculator.GetHitLocation(HitScenario.TYPE_NET, ball.lastTouchedBy),
        ball.lastTouchedBy,
        false
      );

			if (ball.floorHitLocation == null)
			{
        NotificationCenter.Instance().PostNotification(null, Event.NET_COLLISION_TIPS_OVER);
			}
		}
	}

  /// <summary>
  /// Checks whether the ball is in the margin in which the net respond to the ball
  /// </summary>
  /// <returns><c>true</c>, if ball net collision is deteceted, <c>false</c> otherwise.</returns>
  private bool BallNetCollision() {
    // The zone spans 0.56 across y = 9 (8.72 to 9.28) and reaches 2.465 high.
    return  ball.transform.position.y >= Constants.netMinBallCollisionY
    && ball.transform.position.y <= Constants.netMaxBallCollisionY
    && ball.transform.position.z >= Constants.netMinBallCollisionZ
    && ball.transform.position.z <= Constants.netMaxBallCollisionZTipOver 
    && ball.transform.position.x >= Constants.netMinBallCollisionX 
    && ball.transform.position.x <= Constants.netMaxBallCollisionX
    && ((ball.destination.vector.y > 9f && ball.transform.position.y <= 9f) //collision from up -> down
        || (ball.destination.vector.y < 9f && ball.transform.position.y >= 9f)//collision from down -> up
       );
  }
}
