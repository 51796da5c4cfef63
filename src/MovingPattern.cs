/*
 * Holds one movement plan for a team: its pattern type, a location for each player keyed by an
 * int, and the numbers of the players who block.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovingPattern 
{
	/* Every player has assigned location*/
	public Dictionary<int, PlayerLocation> playerLocations;

	/* pattern setting words */
	public enum PatternType {
		/// <summary>
		/// Values are set explicitly and leave gaps; the unassigned zone members count on from the
		/// previous value, so attacks run 11 to 17 and defence preparations 20 to 27.
		/// </summary>
		RECEIVING_SERVE_FROM_RIGHT = 1,
    RECEIVING_SERVE_FROM_LEFT = 32,
		DEFENCING_SHOT = 2,
		ATTACK_FIRST_BALL = 3,
		SERVING_GROUND_SERVE = 5,
		SERVING_SPIKE_SERVE = 6,
		ATACK_FROM_ZONE_1 = 11,
		ATACK_FROM_ZONE_2,
		ATACK_FROM_ZONE_3,
		ATACK_FROM_ZONE_4,
		ATACK_FROM_ZONE_5,
		ATACK_FROM_ZONE_6,
    ATACK_FROM_ZONE_3_ALMA,
		PREPARING_BASIC_DEFENSE = 20,
		PREPARING_DEFENCE_FROM_ZONE_1_ATTACK,
		PREPARING_DEFENCE_FROM_ZONE_2_ATTACK,
		PREPARING_DEFENCE_FROM_ZONE_3_ATTACK,
		PREPARING_DEFENCE_FROM_ZONE_4_ATTACK,
		PREPARING_DEFENCE_FROM_ZONE_5_ATTACK,
		PREPARING_DEFENCE_FROM_ZONE_6_ATTACK,
    PREPARING_DEFENCE_FROM_ZONE_3_ALMA_ATTACK,
		CELEBRATING = 30
	}

	public PatternType type;

	private SidePoint ballDestination;

	public List<int> blockers;  // List of numbers of blocker players

	/// <summary>
	/// Both collections start empty, so callers can add locations and blockers without null checks.
	/// </summary>
	public MovingPattern () {
		playerLocations = new Dictionary<int, PlayerLocation> ();
		blockers = new List<int> ();
	}
}
