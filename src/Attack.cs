/*
 * Chooses which attack a team runs next. Each subclass pairs an attack type with a player (a
 * rotation zone's player, the setter or the next hitter) and a weight. GetAttack asks every
 * instance in a static table, built on first use, for its weight. It then draws one at random in
 * proportion to those weights. When no weight is positive it falls back to GetRandomAttack, which
 * picks an outside zone uniformly. The table and availableAttacks are static, so every call reuses
 * the same instances and overwrites the previous call's weights.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Subclasses supply the attacker, the attack type and a raw weight; the base GetAttackProbability
/// turns that weight into zero unless the attacker is ready to play.
/// </summary>
public abstract class Attack
{
    public enum AttackType
    {
        /// <summary>
        /// Only the types added in Init can be looked up; ZONE5 is not among them.
        /// </summary>
        ZONE1 = 1, ZONE2 = 2, ZONE3_QUICKSET = 3, ZONE4 = 4, ZONE5 = 5, ZONE6 = 6, ZONE2_SETTER = 7, ZONE3_ALMA = 8, UNORGANIZED_ATTACK = 9
    }

    /// <summary>
    /// Holds one shared instance per registered type, so per-instance state such as the attacker
    /// field is reused across teams and calls.
    /// </summary>
    private static Dictionary<AttackType, Attack> dict = null;
    /// <summary>
    /// Refilled by each GetAttack call with the positive weights of that draw; readers see only the
    /// candidates of the last draw.
    /// </summary>
    public static Dictionary<Attack, float> availableAttacks = new Dictionary<Attack, float>();

    /// <summary>
    /// Set as a side effect of the base GetAttackProbability; subclasses that override that method
    /// leave it unchanged.
    /// </summary>
    private Player attacker;

    public abstract AttackType GetAttackType();
	public abstract Player GetAttacker (Team team);
	/// <summary>
	/// Raw relative weight before the readiness check; the weights of all attacks need not sum to
	/// one.
	/// </summary>
	protected abstract float GetBallDistributionPercent (Team team);

    private static void Init ()
    {
        dict = new Dictionary<AttackType, Attack>();
        dict.Add(AttackType.ZONE1, new Zone1());
        dict.Add(AttackType.ZONE2, new Zone2());
        dict.Add(AttackType.ZONE4, new Zone4());
        dict.Add(AttackType.ZONE6, new Zone6());
        dict.Add(AttackType.ZONE3_QUICKSET, new QuickSet());
        dict.Add(AttackType.ZONE3_ALMA, new Alma());
        dict.Add(AttackType.ZONE2_SETTER, new SetterAttack());
        dict.Add(AttackType.UNORGANIZED_ATTACK, new UnorganizedAttack());
    }

    public static Attack GetByType (AttackType type)
    {
        if (dict == null)
            Init();
        // The dictionary indexer throws KeyNotFoundException for a type not added in Init.
        return dict[type];
    }

    public static Attack GetAttack(Team team, bool setShot)
    {
        if (dict == null)
            Init();
        
        // Cleared first so weights from a previous team or rally do not carry into this draw.
        availableAttacks.Clear ();

        float payloadSum = 0;

        foreach (Attack attack in dict.Values)
        {
            float attackProbability = attack.GetAttackProbability(team, setShot);
            if (attackProbability > 0)
            {
                payloadSum += attackProbability;
                // An Add that throws is ignored and the draw continues with the entries already
                // added.
                try
                {
                    availableAttacks.Add(attack, attackProbability);
                }
                catch
                {
                }
            }
        }

        if (payloadSum > 0)
        {
            // Draws a value between 0 and the total weight from the team's random source.
            float payload = RandomGenerator.GetRange(0, payloadSum, team);
            float currentCheck = 0;

            // Walks a running total of the weights: with weights 0.2, 0.5 and 0.3 and a payload of
            // 0.6, the total reaches 0.2 and then 0.7, so the second attack is returned.
            foreach (Attack attack in availableAttacks.Keys)
            {
                currentCheck += availableAttacks[attack];
                if (payload <= currentCheck)
                    return attack;
            }
        }

        // Reached when no attack had a positive weight, or when the walk ended without the running
        // total reaching the payload.
        return GetRandomAttack(team);
    }

    /// <summary>
    /// Picks uniformly among zones 1, 2, 4 and 6 that have an attacker other than the setter; it
    /// returns new instances, not the shared ones from the table.
    /// </summary>
    public static Attack GetRandomAttack (Team team)
    {
        List<int> possibleShots = new List<int>();

        if (team.currentRotation.attackerFromZone.ContainsKey(1))
            if (team.setter != team.currentRotation.attackerFromZone[1])
                possibleShots.Add(1);

        if (team.currentRotation.attackerFromZone.ContainsKey(2))
            if (team.setter != team.currentRotation.attackerFromZone[2])
                possibleShots.Add(2);
        if (team.currentRotation.attackerFromZone.ContainsKey(4))
            if (team.setter != team.currentRotation.attackerFromZone[4])
                possibleShots.Add(4);
        if (team.currentRotation.attackerFromZone.ContainsKey(6))
            if (team.setter != team.currentRotation.attackerFromZone[6])
                possibleShots.Add(6);

        // Scales a 0–1 draw to the candidate count: with three candidates a draw of 0.5 gives 1.5,
        // and the loop returns the second candidate because 1.5 < 2.
        float payload = RandomGenerator.GetRange(0, 1f, team) * possibleShots.Count;

        for (int i = 0; i < possibleShots.Count; i++)
            if (payload < i + 1)
                switch (possibleShots[i])
                {
                    case 1:
                        return new Zone1();
                    case 2:
                        return new Zone2();
                    case 4:
                        return new Zone4();
                    case 6:
                        return new Zone6();
                }

        // Used when no zone qualified, or when the payload equalled the candidate count so no
        // index matched.
        return new Zone4();
    }

    /// <summary>
    /// A player is eligible only when present, not the setter, and either idle or running with less
    /// than 0.3 left to cover; setShot is not used here.
    /// </summary>
    public virtual float GetAttackProbability(Team team, bool setShot)
    {
        attacker = GetAttacker(team);
        if (attacker == null || team.setter == attacker)
            return 0;

        if(attacker.StateID() == PlayerStateID.IDLE 
            || (attacker.StateID() == PlayerStateID.RUN && attacker.move.remainingDistanceMagnitude < 0.3f))
        {
            return GetBallDistributionPercent(team);
        }

        return 0;
    }
}

    /// <summary>
    /// Zone 3 attack that gets a weight only on a set shot, while the zone 3 player is in the
    /// quick-set state with goesToAlma set.
    /// </summary>
    public class Alma : Attack
    {
        public Alma()
        {
        }

        #region implemented abstract members of AttackerSelector

        public override Player GetAttacker(Team team)
        {
            // Requires the rotation to have a zone 3 entry, since it indexes without a ContainsKey
            // check.
            return team.currentRotation.attackerFromZone[3];
        }

		public override AttackType GetAttackType ()
		{
            return AttackType.ZONE3_ALMA;
		}

		#endregion

		public override float GetAttackProbability(Team team, bool setShot)
        {
            if (!setShot)
                return 0;
            
            // The cast is reached only after the state ID confirms a quick-set state; the base
            // readiness check is not applied here.
            if(GetAttacker(team) != null && GetAttacker(team).StateID() == PlayerStateID.QUICKSET && ((PlayerStateQuickSet)GetAttacker(team).State()).goesToAlma)
                return GetBallDistributionPercent(team);
            return 0;
        }

        protected override float GetBallDistributionPercent(Team team)
        {
            return (GetAttacker(team).ballDistributionPercent * Constants.attackProbabilityPosition3);
        }

        public override string ToString()
        {
            return "Alma";
        }
    }

    public class QuickSet : Attack
    {
        public QuickSet()
        {
		}

		public override AttackType GetAttackType ()
		{
            return AttackType.ZONE3_QUICKSET;
		}
	

		#region implemented abstract members of AttackerSelector

		public override Player GetAttacker(Team team)
        {
            return team.currentRotation.attackerFromZone[3];
        }

		#endregion

		/// <summary>
		/// Mirrors Alma's check with goesToAlma negated, so the zone 3 player's weight goes to one
		/// of the two, never both.
		/// </summary>
		public override float GetAttackProbability(Team team, bool setShot)
        {
            if (!setShot)
                return 0;
            
            if(GetAttacker(team) != null && GetAttacker(team).StateID() == PlayerStateID.QUICKSET && ! ((PlayerStateQuickSet)GetAttacker(team).State()).goesToAlma)
                return GetBallDistributionPercent(team);
            return 0;
        }

        protected override float GetBallDistributionPercent(Team team)
        {
            return (GetAttacker(team).ballDistributionPercent * Constants.attackProbabilityPosition3);
        }
        public override string ToString()
        {
            return "Quick set";
        }
    }

    public class SetterAttack : Attack
    {
        public SetterAttack ()
        {
		}

		public override AttackType GetAttackType ()
		{
            return AttackType.ZONE2_SETTER;
		}

		/// <summary>
		/// The setter attacks only on a set shot, in rotations 4 to 6, after a good reception. The
		/// setter's heading must also lie strictly between 255 and 285; 270 qualifies, 255 and 285
		/// do not.
		/// </summary>
		public override float GetAttackProbability (Team team, bool setShot)
		{
            if (!setShot)
                return 0;

            if (team.currentRotationNr == 4 || team.currentRotationNr == 5 || team.currentRotationNr == 6)
            {
                if (GetAttacker(team) == null || !team.IsGoodReception())
                    return 0;

                if (GetAttacker(team).Heading() > 255 && GetAttacker(team).Heading() < 285)
                    return GetBallDistributionPercent(team);
            }
            return 0;
        }

		#region implemented abstract members of AttackerSelector

		public override Player GetAttacker(Team team)
        {
            return team.setter;
        }

		#endregion

		protected override float GetBallDistributionPercent(Team team)
        {
            // Weight is the setter's distribution multiplied by the setter constant.
            return (team.setter.ballDistributionPercent * Constants.attackProbabilitySetter);
        }

        public override string ToString()
        {
            return "Setter attack";
        }


        /// <summary>
        /// Uses the same rotation and reception conditions as GetAttackProbability but skips the
        /// set-shot and heading checks, so it can be true while the weight is still zero.
        /// </summary>
        public static bool DisplayAttackHint(Team team)
        {
            if (team.currentRotationNr == 4 || team.currentRotationNr == 5 || team.currentRotationNr == 6)
            {
                if (team.setter == null || !team.IsGoodReception())
                    return false;

                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Its weight is always zero, so GetAttack's weighted draw never selects it; it is reachable
    /// through GetByType.
    /// </summary>
    public class UnorganizedAttack : Attack
    {
        public UnorganizedAttack()
        { }

		#region implemented abstract members of AttackerSelector

		public override Player GetAttacker(Team team)
        {
            return team.nextHitter;
        }

		public override AttackType GetAttackType ()
		{
            return AttackType.UNORGANIZED_ATTACK;
		}

		protected override float GetBallDistributionPercent (Team team)
		{
            return 0;
        }
        #endregion
    }

	/// <summary>
	/// Each outside-zone attack follows one pattern: the attacker is the rotation's player for that
	/// zone, or null if there is none. The weight is that player's distribution multiplied by the
	/// zone's constant.
	/// </summary>
	public class Zone1 : Attack
	{
		public Zone1()
		{ }

		#region implemented abstract members of AttackerSelector
		public override Player GetAttacker(Team team)
		{
			if (team.currentRotation.attackerFromZone.ContainsKey(1))
				return team.currentRotation.attackerFromZone[1];
			return null;
		}

		protected override float GetBallDistributionPercent (Team team)
		{
			// Rechecks the key so a missing zone yields 0 instead of reading a member of a null
			// attacker.
			if (team.currentRotation.attackerFromZone.ContainsKey(1))
				return (GetAttacker(team).ballDistributionPercent * Constants.attackProbabilityPosition1);
			return 0;
		}

		public override AttackType GetAttackType ()
		{
			return AttackType.ZONE1;
		}
		#endregion

		public override string ToString()
        {
            return "Zone 1";
        }
    }

    public class Zone2 : Attack
    {
        public Zone2()
        { }

        #region implemented abstract members of AttackerSelector
        public override Player GetAttacker(Team team)
        {
            if (team.currentRotation.attackerFromZone.ContainsKey(2))
                return team.currentRotation.attackerFromZone[2];
            return null;
        }

		protected override float GetBallDistributionPercent (Team team)
		{
			if (team.currentRotation.attackerFromZone.ContainsKey(2))
				return (GetAttacker(team).ballDistributionPercent * Constants.attackProbabilityPosition2);
			return 0;
		}

		public override AttackType GetAttackType ()
		{
			return AttackType.ZONE2;
		}
		#endregion

		public override string ToString()
        {
            return "Zone 2";
        }
    }

    public class Zone4 : Attack
    {
        public Zone4()
        { }

        #region implemented abstract members of AttackerSelector
        public override Player GetAttacker(Team team)
        {
            if (team.currentRotation.attackerFromZone.ContainsKey(4))
                return team.currentRotation.attackerFromZone[4];
            return null;
        }

		protected override float GetBallDistributionPercent (Team team)
		{
			if (team.currentRotation.attackerFromZone.ContainsKey(4))
				return (GetAttacker(team).ballDistributionPercent * Constants.attackProbabilityPosition4);
			return 0;
		}

		public override AttackType GetAttackType ()
		{
			return AttackType.ZONE4;
		}
		#endregion

		public override string ToString()
        {
            return "Zone 4";
        }
    }

    public class Zone6 : Attack
    {
        public Zone6()
        { }

        #region implemented abstract members of AttackerSelector
        public override Player GetAttacker(Team team)
        {
            if (team.currentRotation.attackerFromZone.ContainsKey(6))
                return team.currentRotation.attackerFromZone[6];
            return null;
        }

		protected override float GetBallDistributionPercent (Team team)
		{
			if (team.currentRotation.attackerFromZone.ContainsKey(6))
				return (GetAttacker(team).ballDistributionPercent * Constants.attackProbabilityPosition6);
			return 0;
		}

		public override AttackType GetAttackType ()
		{
			return AttackType.ZONE6;
		}
		#endregion

		public override string ToString()
        {
            return "Zone 6";
        }
    }
