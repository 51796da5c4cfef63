/*
 * HitScenario describes one kind of hit as ranges for landing X and Y, height Z, ball angle and
 * spin, plus flags that turn some of those values into offsets from the ball's current
 * destination. getRandomLocation draws a point inside those ranges through RandomGenerator. For
 * players with precision above 3 it draws several candidate points and keeps the one whose nearest
 * nearby opponent is farthest away. It widens the angle and spin ranges for less precise players,
 * applies the relative offsets, and converts the result to a CourtPoint.
 * GetUserSelectedDestinationByUsingHitScenarios picks the scenario of a type that best matches a
 * point the user chose, and copies only that scenario's angle, spin and height onto the point.
 */
using UnityEngine;
using System;
using System.Collections;


public class HitScenario
{
	
	/// <summary>
	/// String keys for the type field, one per kind of hit.
	/// </summary>
	public static readonly string TYPE_BLOCK = "block";
	public static readonly string TYPE_FIRST_BALL = "first_ball";
	public static readonly string TYPE_FIRST_BALL_HARD_RECEPTION = "first_ball_hard_reception";
	public static readonly string TYPE_NET = "net_collision";
	public static readonly string TYPE_PANCAKE = "pancake";
	public static readonly string TYPE_SPIKE_SERVE_RIGHT = "spike_serve_right";
	public static readonly string TYPE_SPIKE_SERVE_LEFT = "spike_serve_left";
	public static readonly string TYPE_SPIKE_SERVE_MIDDLE = "spike_serve_middle";
	public static readonly string TYPE_GROUND_SERVE = "ground_serve";
	public static readonly string TYPE_FIRST_BALL_NEAR_SETTER_TOWARD_EDGE = "first_ball_near_setter_toward_edge";
	public static readonly string TYPE_FIRST_BALL_NEAR_SETTER_TOWARD_MIDDLE = "first_ball_near_setter_toward_middle";
	public static readonly string TYPE_SECOND_BALL_TO_ATTACK_ZONE_1_RIGHT_HAND = "second_ball_to_attack_zone_1_right_hand";
	public static readonly string TYPE_SECOND_BALL_TO_ATTACK_ZONE_1_LEFT_HAND = "second_ball_to_attack_zone_1_left_hand";
	public static readonly string TYPE_SECOND_BALL_TO_ATTACK_ZONE_2_RIGHT_HAND = "second_ball_to_attack_zone_2_right_hand";
	public static readonly string TYPE_SECOND_BALL_TO_ATTACK_ZONE_2_LEFT_HAND = "second_ball_to_attack_zone_2_left_hand";
	public static readonly string TYPE_SECOND_BALL_TO_ATTACK_ZONE_4_RIGHT_HAND = "second_ball_to_attack_zone_4_right_hand";
	public static readonly string TYPE_SECOND_BALL_TO_ATTACK_ZONE_4_LEFT_HAND = "second_ball_to_attack_zone_4_left_hand";
	public static readonly string TYPE_SECOND_BALL_TO_ATTACK_ZONE_6_RIGHT_HAND = "second_ball_to_attack_zone_6_right_hand";
	public static readonly string TYPE_SECOND_BALL_TO_ATTACK_ZONE_6_LEFT_HAND = "second_ball_to_attack_zone_6_left_hand";
	public static readonly string TYPE_SECOND_BALL_REGULAR_QUICK_SET_RIGHT = "second_ball_regular_quick_set_right";
	public static readonly string TYPE_SECOND_BALL_REGULAR_QUICK_SET_LEFT = "second_ball_regular_quick_set_left";
	public static readonly string TYPE_SECOND_BALL_INVERTED_QUICK_SET = "second_ball_inverted_quick_set";
	public static readonly string TYPE_SECOND_BALL_QUICK_SET_ALMA = "second_ball_quick_set_alma";
	public static readonly string TYPE_SECOND_BALL_ERROR = "second_ball_error";
	public static readonly string TYPE_SECOND_BALL_SETTER_ATTACK = "second_ball_setter_attack";
	public static readonly string TYPE_THIRD_BALL_SPIKE_POSITION_4 = "third_ball_spike_position_4";
	public static readonly string TYPE_THIRD_BALL_SPIKE_POSITION_1 = "third_ball_spike_position_1";
	public static readonly string TYPE_THIRD_BALL_SPIKE_POSITION_2 = "third_ball_spike_position_2";
	public static readonly string TYPE_THIRD_BALL_SPIKE_POSITION_6 = "third_ball_spike_position_6";
	public static readonly string TYPE_THIRD_BALL_QUICK_SET = "third_ball_quick_set";
	public static readonly string TYPE_THIRD_BALL_QUICK_SET_ALMA = "third_ball_quick_set_alma";
	public static readonly string TYPE_THIRD_BALL_BUMP = "third_ball_bump";

	public string type;
	
	public string name;
	
	public float probability;
	
	/// <summary>
	/// When not null, ToString puts this before the name.
	/// </summary>
	public string actionSide;
	
	/// <summary>
	/// X and Y are bounds in this team's side coordinates (SidePoint). Z is drawn into vector.z,
	/// and getRandomLocation casts its double bounds to float before drawing.
	/// </summary>
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
	public double minZ;
	public double maxZ;
	
	public float minAngle;
	public float maxAngle;
	public float minSpin;
	public float maxSpin;
	
	/// <summary>
	/// When a flag is set, the value drawn for that axis is an offset added to the same component
	/// of the ball's current destination, not an absolute position.
	/// </summary>
	public bool relativeX;
	public bool relativeY;
	public bool relativeZ;
	
	/// <summary>
	/// relativeToCurrentAngle adds the destination's ballAngle to the drawn angle, and
	/// relativeToMinAngle adds getMinAttackAngle. If both are set, both are added in turn.
	/// </summary>
	public bool relativeToCurrentAngle;
	public bool relativeToMinAngle;


    /// <summary>
    /// minZ and maxZ arrive as floats and are widened into the double fields.
    /// </summary>
    public HitScenario(string type, string name, string actionSide, float probability,
        float minX, float maxX, float minY, float maxY, float minZ, float maxZ,
        float minAngle, float maxAngle, float minSpin, float maxSpin,
        bool relativeX, bool relativeY, bool relativeZ, bool relativeToCurrentAngle, bool relativeToMinAngle) {
        this.type = type;
        this.name = name;
        this.actionSide = actionSide;
        this.probability = probability;
        this.minX = minX;
        this.maxX = maxX;
        this.minY = minY;
        this.maxY = maxY;
        this.minZ = minZ;
        this.maxZ = maxZ;
        this.minAngle = minAngle;
        this.maxAngle = maxAngle;
        this.minSpin = minSpin;
        this.maxSpin = maxSpin;
        this.relativeX = relativeX;
        this.relativeY = relativeY;
        this.relativeZ = relativeZ;
        this.relativeToCurrentAngle = relativeToCurrentAngle;
        this.relativeToMinAngle = relativeToMinAngle;
    }
	
	/// <summary>
	/// Leaves every field at its default: null strings, zero bounds and false flags.
	/// </summary>
	public HitScenario() {
	}	
	
	
    /// <summary>
    /// X and Y are drawn independently, each through the player-aware RandomGenerator. Z is left at
    /// 0 so the caller can fill it afterwards.
    /// </summary>
    public SidePoint getRandomXYPoint(Player p, bool userInput)
    {
        float randomX = RandomGenerator.GetRange(minX, maxX, p, userInput);
        float randomY = RandomGenerator.GetRange(minY, maxY, p, userInput);

        return new SidePoint(randomX, randomY, 0.0f);
    }


    /// <summary>
    /// Returns the distance to the nearest opponent within 4 units of sp on both axes, or 999 if no
    /// opponent is that close. Each opponent's local position is mirrored onto this side as (9 - x,
    /// 18 - y - 0.2). For example, local (3, 5) maps to (6, 12.8), and a candidate at (5, 12) then
    /// gets a distance of about 1.28.
    /// </summary>
    public double getMinOpponentPlayerDist(SidePoint sp, Player player)
    {
        double min = 999;

        foreach(Player opponentP in player.team.opponent.currentRotation.activePlayers.Values) {

            double xDist = 9 - opponentP.transform.localPosition.x;
            double yDist = 18 - opponentP.transform.localPosition.y - 0.2;

            if (Math.Abs(sp.vector.x - xDist) < 4 && Math.Abs(sp.vector.y - yDist) < 4)
            {
                double dist = System.Math.Sqrt((sp.vector.x - xDist) * (sp.vector.x - xDist) + (sp.vector.y - yDist) * (sp.vector.y - yDist));

                if (dist < min)
                {
                    min = dist;
                }
            }
        }

        


        return min;
    }
	
	public CourtPoint getRandomLocation(Player player, bool addExtraAngle, bool multipleTries, bool shotControl, bool userInput) {
		int numberOfTries = 1;

        SidePoint sp = getRandomXYPoint(player, userInput);

        // Extra tries apply only to absolute points, because relative X or Y values are offsets
        // that get moved later in this method.
        if (multipleTries && !relativeX && !relativeY)
        {
            numberOfTries = getNrRandomPoints(player.precision);
       	}

        // Keeps the candidate with the largest nearest-opponent distance. The strict > keeps the
        // earlier point on ties, so any candidate with no opponent nearby (999) wins.
        if (numberOfTries > 1)
        {
            double minDist = getMinOpponentPlayerDist(sp, player);

            for (int i = 1 ; i < numberOfTries; i++)
            {

                SidePoint spI = getRandomXYPoint(player, userInput);
                double minDistI = getMinOpponentPlayerDist(spI, player);

                if (minDistI > minDist)
                {
                    sp = spI;
                    minDist = minDistI;
                }
            }
        }

		SidePoint result = sp;
		// Height is drawn once, after the XY point has been settled.
		result.vector.z = RandomGenerator.GetRange((float)minZ, (float)maxZ, player, userInput);
		
		// A range of 0.1 or less counts as fixed: minAngle is used directly, with no randomness
		// and no extra angle.
		if (Mathf.Abs(maxAngle - minAngle) <= 0.1) {
			result.ballAngle = minAngle;
		} else if (addExtraAngle) {
			float extraAngle = 0.0f;
			if (Mathf.Abs(maxAngle - minAngle) > 0.1) {
				// The user's team and multiplayer matches use the ForUser coefficients, and the
				// computer uses the ForComputer ones. In each tier, extraAngle =
				// (playerMaxPrecision - precision) * coefficient, so a player at maximum precision
				// gets no extra angle.
				if (player.team == player.team.match.userTeam || GameControl.control.isMultiplayer) {
					if (player.precision <= 1) {
						extraAngle = (Constants.playerMaxPrecision - player.precision) * Constants.playerPrecisionEqualOrLEssThan1ExtraAngleForUser;
					} else if (player.precision <= 2) {
						extraAngle = (Constants.playerMaxPrecision - player.precision) * Constants.playerPrecisionAbove1ExtraAngleForUser;
					} else if (player.precision <= 3) {
						extraAngle = (Constants.playerMaxPrecision - player.precision) * Constants.playerPrecisionAbove2ExtraAngleForUser;
					} else if (player.precision <= 4) {
						extraAngle = (Constants.playerMaxPrecision - player.precision) * Constants.playerPrecisionAbove3ExtraAngleForUser;
					} else {
						extraAngle = (Constants.playerMaxPrecision - player.precision) * Constants.playerPrecisionAbove4ExtraAngleForUser;
					}
				} else {
					if (player.precision <= 1) {
						extraAngle = (Constants.playerMaxPrecision - player.precision) * Constants.playerPrecisionEqualOrLEssThan1ExtraAngleForComputer;
					} else if (player.precision <= 2) {
						extraAngle = (Constants.playerMaxPrecision - player.precision) * Constants.playerPrecisionAbove1ExtraAngleForComputer;
					} else if (player.precision <= 3) {
						extraAngle = (Constants.playerMaxPrecision - player.precision) * Constants.playerPrecisionAbove2ExtraAngleForComputer;
					} else if (player.precision <= 4) {
						extraAngle = (Constants.playerMaxPrecision - player.precision) * Constants.playerPrecisionAbove3ExtraAngleForComputer;
					} else {
						extraAngle = (Constants.playerMaxPrecision - player.precision) * Constants.playerPrecisionAbove4ExtraAngleForComputer;
					}
				}
			}
			
			// Without shot control, the extra angle widens only the upper end of the random range.
			if (!shotControl) {
				result.ballAngle = RandomGenerator.GetRange(minAngle, maxAngle + extraAngle, player, userInput);

            } else {
			    // With shot control the angle is deterministic. It starts at minAngle + range *
			    // coef and is then pulled back toward minAngle by the current level. For example,
			    // with min 10, max 20, no extra angle, coef 0.5 and level 0.4, the angle is 15,
			    // then 15 - 0.4 * 5 = 13.
			    double range = maxAngle + extraAngle - minAngle;
			    double coef = ShotControl.GetExtraAngleCoef(maxAngle);
			    double angle = minAngle + (range * coef);

                result.ballAngle = (float) angle - (float)(player.team.match.shotControl.current_level * (angle - minAngle));
            }
			
		} else {
            if (!shotControl)
            {
                result.ballAngle = RandomGenerator.GetRange(minAngle, maxAngle, player, userInput);
            }
			else {
				
				double range = maxAngle  - minAngle;
				double coef = ShotControl.GetExtraAngleCoef(maxAngle);
				double angle = minAngle + (range * coef);

                result.ballAngle = (float)angle - (float)(player.team.match.shotControl.current_level * (angle - minAngle));
			}
		}

        // A spin range narrower than 0.05 counts as fixed at minSpin.
        if (Math.Abs(minSpin - maxSpin) < 0.05) {
			result.ballSpin = minSpin;
		} else {

            float extraSpin = 0.0f;
			
			// Extra spin applies only when minSpin is above 1 and addExtraAngle is set. It is
			// clamped so the lower bound never drops below 1. For example, minSpin 1.5 with
			// extraSpin 0.8 is clamped to 0.5, which gives a lower bound of 1.0.
			if (minSpin > 1.0f && addExtraAngle) {
				if (player.team == player.team.match.userTeam || GameControl.control.isMultiplayer) {
					extraSpin = (Constants.playerMaxPrecision - player.precision) * Constants.playerPrecisionToBallSpinCoefForUser;
				} else {
					extraSpin = (Constants.playerMaxPrecision - player.precision) * Constants.playerPrecisionToBallSpinCoefForComputer;
				}				
				if (minSpin - extraSpin < 1.0f) {
					extraSpin = minSpin - 1.0f;
				}
			}
			
			if (!shotControl) {
                result.ballSpin = RandomGenerator.GetRange(minSpin - extraSpin, maxSpin, player, userInput);
			} else {
                // The distance of the shot-control level from mid_level sets a floor between
                // minSpin and maxSpin, and the spin is then drawn between that floor and maxSpin.
                // For example, with min 2, max 4, no extra spin and a distance of 0.25, the floor
                // is 2.5 and the spin falls in [2.5, 4].
                double range = Math.Abs(player.team.match.shotControl.current_level - ShotControl.mid_level);
			    double bigRange = maxSpin - minSpin - extraSpin;
			    double medRange = minSpin + bigRange * range;
			    result.ballSpin = (float)(medRange + (RandomGenerator.GetRange(0.0f,1.0f,player, userInput) * (maxSpin - medRange))) ;
			}
		}

        if (relativeX || relativeY || relativeZ || relativeToCurrentAngle || relativeToMinAngle) {
			
			// Looks up the GameObject named "Ball" and converts its destination into this team's
			// side coordinates, so the offsets below are added in the same frame as the drawn
			// values.
			SidePoint ballDest = SidePoint.fromCourtPoint(
                        GameObject.Find("Ball").GetComponent<Ball>().destination, player.team.side);
			
			if (relativeX) {
				result.vector.x = ballDest.vector.x + result.vector.x;
			} 
			if (relativeZ) {
				result.vector.z = ballDest.vector.z + result.vector.z;
			} 
			
			if (relativeY) {
				result.vector.y = ballDest.vector.y + result.vector.y;
				
				// If the relative Y falls below 9 while the ball's destination is beyond 9, Y is
				// redrawn at a random point between 9 and the destination's Y.
				if (result.vector.y < 9 && ballDest.vector.y > 9) {
					result.vector.y = 9 + RandomGenerator.GetRange(0.0f,1.0f,player, userInput)*(ballDest.vector.y-9);
				}
			}
			
			if (relativeToCurrentAngle) {
				result.ballAngle = ballDest.ballAngle + result.ballAngle;
			}
			
			if (relativeToMinAngle) {
				// Uses the point after the X, Y and Z adjustments above, so the order of these
				// steps matters.
				result.ballAngle = getMinAttackAngle(result.toCourtPoint(player.team.side), player) + result.ballAngle;
			}
		}

        return result.toCourtPoint(player.team.side);
	}


    /// <summary>
    /// Precision above 4 and above 3 get their configured try counts. Anything up to and including
    /// 3 gets a single try, which turns off the best-of-N search.
    /// </summary>
    public int getNrRandomPoints(double playerPrecision) {

        if (playerPrecision > 4)
        {
            return Constants.playerNrRandomPointsForPrecisionAbove4;
        }
        else if (playerPrecision > 3)
        {
            return Constants.playerNrRandomPointsForPrecisionAbove3;
        }
        else
        {
            return 1;
        }
    }

	/// <summary>
	/// Computes two angles from the ball's current position. The first uses the ball's height over
	/// its horizontal distance to the destination. The second uses the height minus 2.5 over
	/// distance2, which scales the distance by the ratio of the ball's Y gap to 9 over its Y gap to
	/// the destination. Returns angle2 when it is greater or when angle is NaN, which happens when
	/// height and distance are both zero.
	/// </summary>
	private static float getMinAttackAngle(CourtPoint ballDestination, Player p) {
		float distance = Mathf.Sqrt((GameObject.Find("Ball").transform.position.x - ballDestination.vector.x)*(GameObject.Find("Ball").transform.position.x - ballDestination.vector.x) + (GameObject.Find("Ball").transform.position.y - ballDestination.vector.y)*(GameObject.Find("Ball").transform.position.y - ballDestination.vector.y));
		float angle = HitScenario.GetBallAngle(GameObject.Find("Ball").transform.position.z,distance);

        float distance2 = (float)(distance *Math.Abs(GameObject.Find("Ball").transform.position.y - 9) / Math.Abs(GameObject.Find("Ball").transform.position.y - ballDestination.vector.y));
		
		
		float angle2 = HitScenario.GetBallAngle(GameObject.Find("Ball").transform.position.z - 2.5f,distance2);
		
		if (Double.IsNaN(angle) || angle2 > angle){
			
			return angle2;
		}
		
		return angle;
	}
	
	/// <summary>
	/// Converts height over horizontal distance into degrees (57.29578 degrees per radian) and
	/// negates it, so a positive height gives a negative angle. For example, height 3 and distance
	/// 3 give atan(1), which is -45.
	/// </summary>
	public static float GetBallAngle(float height, float hDistance){
		return -57.29578f*Mathf.Atan(height/hDistance);
	}


    /// <summary>
    /// Loads every scenario of the type for any action side and expects at least one. The first
    /// scenario whose X and Y ranges both contain the user's point is chosen. Failing that, it
    /// takes the first scenario whose Y range contains it. Failing that, it takes the lowest
    /// scenario if the point is at or below its minY, and otherwise the highest. The user's X and Y
    /// are kept, and cp itself is changed and returned.
    /// </summary>
    public static CourtPoint GetUserSelectedDestinationByUsingHitScenarios(CourtPoint cp, string hitScenarioType, Player player, bool addExtraAngle, bool userInput)
    {
        
        ArrayList hitScenarios = ProbabilityCalculator.getHitScenariosForTypeAndActionSide(hitScenarioType, Player.ActionSide.ANY);

        HitScenario hitScenarioLow = null;
        HitScenario hitScenarioHigh = null;
        HitScenario hitScenarioSpecificStart = null;
        HitScenario hitScenarioStartAround = null;

        SidePoint usrPoint = SidePoint.fromCourtPoint(cp, player.team.side);

        foreach (HitScenario scenario in hitScenarios)
        {
            //low and high saves here
            if (hitScenarioLow == null)
            {
                hitScenarioLow = scenario;
                hitScenarioHigh = scenario;
            }
            else 
            {
                // The lowest and highest scenarios change only when a scenario lies wholly below,
                // or wholly above, the current one's Y range.
                if (scenario.maxY < hitScenarioLow.minY)
                {
                    hitScenarioLow = scenario;
                }

                if (scenario.minY > hitScenarioHigh.maxY)
                {
                    hitScenarioHigh = scenario;
                }

            }


            if (usrPoint.vector.y >= scenario.minY && usrPoint.vector.y <= scenario.maxY)
            {
                if (usrPoint.vector.x >= scenario.minX && usrPoint.vector.x <= scenario.maxX)
                {
                    hitScenarioSpecificStart = scenario;
                    break;
                }
                else
                {
                    if (hitScenarioStartAround == null)
                    {
                        hitScenarioStartAround = scenario;
                    }
                }
            }
        }

        if (hitScenarioSpecificStart == null)
        {
            if (hitScenarioStartAround != null)
            {
                hitScenarioSpecificStart = hitScenarioStartAround;
            }
            else if (usrPoint.vector.y <= hitScenarioLow.minY)
            {
                hitScenarioSpecificStart = hitScenarioLow;
            }
            else {
                hitScenarioSpecificStart = hitScenarioHigh;
            }
        }


        

        // Multiple tries are off here because only angle, spin and height are taken from the drawn
        // point.
        CourtPoint newCp = hitScenarioSpecificStart.getRandomLocation(player, addExtraAngle, false, cp.shotControl, userInput);

        cp.ballAngle = newCp.ballAngle;
        cp.ballSpin = newCp.ballSpin;
        cp.vector.z = newCp.vector.z;

        return cp;
    }


    /// <summary>
    /// Prefixes the action side when one is set, as "side: name".
    /// </summary>
    public override string ToString()
    {
        if (actionSide != null)
        {
            return actionSide + ": " + name;
        } else {
            return name;
        }
    }


}
