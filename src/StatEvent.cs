/*
 * Defines the fixed set of statistic kinds as static read-only instances, each with a numeric id,
 * a display name and three flags; the private constructor means no others can be created. The id
 * is what other code stores and compares, e.g. PlayerAttackPercent.AddEvent matching row type ids
 * against KILL.Id. Values walks every instance and GetById turns a stored id back into its
 * instance, so a new kind must be added to both.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatEvent 
{
    /// <summary>
    /// Every instance here passes true for all three flags, so the flags do not tell any kinds
    /// apart.
    /// </summary>
    public static readonly StatEvent KILL = new StatEvent(1, "kill",
    true, true, true);
    public static readonly StatEvent ATTACK_ERROR = new StatEvent(2, "attack error"
        , true
        , true, true);
    public static readonly StatEvent ATTACK_ATTEMPT = new StatEvent(3, "attack attempt"
        , true,
        true, true);
    public static readonly StatEvent BLOCK = new StatEvent(4, "block", true, true,
    true);
    public static readonly StatEvent SERVE_ERROR = new StatEvent(5, "serve error"
        , true,
        true, true);
    public static readonly StatEvent SERVE_ACE = new StatEvent(6, "serve ace", true,
    true, true);
    public static readonly StatEvent RECEPTION_ERROR = new StatEvent(7, "reception error"
        , true
        , true, true);
    public static readonly StatEvent RECEPTION_ATTEMPT = new StatEvent(8, "reception attempt"
        , true
        , true, true);
	public static readonly StatEvent MATCH_START = new StatEvent(9, "match start",
	true, true, true);
	public static readonly StatEvent MATCH_WIN = new StatEvent(10, "match win", true,
	true, true);
	public static readonly StatEvent MATCH_LOST = new StatEvent(11, "match lost", true,
	true, true);
	public static readonly StatEvent SET_ERROR = new StatEvent(12, "set error", true,
	true, true);
	
	/// <summary>
	/// Ids 18 and 19 label percentages computed by StatsBL, not counts recorded by StatManager.
	/// </summary>
	public static readonly StatEvent ATTACK_PERCENT = new StatEvent(18, "attack percent",
    true,
    true, true);

    public static readonly StatEvent RECEPTION_PERCENT = new StatEvent(19, "reception percent"
        , true,
        true, true);
    

    /// <summary>
    /// Yields all fourteen instances, lazily on each enumeration. The order is not id order:
    /// SET_ERROR (id 12) comes right after SERVE_ERROR (id 5).
    /// </summary>
    public static IEnumerable<StatEvent> Values {
        get {
			yield return KILL;
			yield return ATTACK_ERROR;
			yield return ATTACK_ATTEMPT;
			yield return BLOCK;
			yield return SERVE_ERROR;
			yield return SET_ERROR;
			yield return SERVE_ACE;
			yield return RECEPTION_ERROR;
			yield return RECEPTION_ATTEMPT;
			yield return MATCH_START;
			yield return MATCH_WIN;
			yield return MATCH_LOST;
			yield return ATTACK_PERCENT;
			yield return RECEPTION_PERCENT;
        }
    }
    

   /// <summary>
   /// Set only by the constructor and exposed by the read-only properties below.
   /// </summary>
   private readonly int id;
    private readonly string name;
    private readonly bool isTeamStat;
    private readonly bool isMatchStat;
    private readonly bool isUserStat;

    /// <summary>
    /// Private, so the static fields above are the only instances and code can compare them by
    /// reference.
    /// </summary>
    private StatEvent(int id,
        string name,
		bool isTeamStat,
        bool isMatchStat, bool isUserStat) {

        this.id = id;
        this.name = name;
        
		this.isTeamStat = isTeamStat;
        this.isMatchStat = isMatchStat;
        this.isUserStat = isUserStat;
    }

    public string Name {
        get {
            return name;
        }
    }

    public int Id {
        get {
            return id;
        }
    }

    public bool IsTeamStat {
        get {
            return isTeamStat;
        }
    }

    public bool IsMatchStat {
        get {
            return isMatchStat;
        }
    }

    public bool IsUserStat {
        get {
            return isUserStat;
        }
    }

    /// <summary>
    /// Returns the display name, so concatenation and logs show text such as "serve ace".
    /// </summary>
    public override string ToString() {
        return name;
    }

    /// <summary>
    /// Maps a stored id back to its shared instance through a chain of checks. Any id without a
    /// case, such as 0 or 13, throws UnityException rather than returning null.
    /// </summary>
    public static StatEvent GetById(int id) {
        if (id == 1) {
            return KILL;
        } else if(id == 2) {
            return ATTACK_ERROR;
        } else if(id == 3) {
            return ATTACK_ATTEMPT;
        } else if(id == 4) {
            return BLOCK;
        } else if(id == 5) {
            return SERVE_ERROR;
        } else if(id == 6) {
            return SERVE_ACE;
        } else if(id == 7) {
            return RECEPTION_ERROR;
        } else if(id == 8) {
            return RECEPTION_ATTEMPT;
        } else if(id == 9) {
            return MATCH_START;
        } else if(id == 10) {
            return MATCH_WIN;
        } else if(id == 11) {
            return MATCH_LOST;
        } else if(id == 12) {
            return SET_ERROR;
        } else if (id == 18) {
            return ATTACK_PERCENT;
        } else if (id == 19) {
            return RECEPTION_PERCENT;
        } else {
            throw new UnityException("Unknown stat type");
        }
    }
}
