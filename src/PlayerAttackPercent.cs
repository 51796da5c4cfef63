/*
 * Adds up one player's attack attempts, kills and attack errors from stat rows and turns them into
 * an attack percentage. The comparator puts players in order from highest to lowest percentage.
 */
using System.Collections.Generic;

public class PlayerAttackPercentComparator : Comparer<PlayerAttackPercent> {

    public override int Compare(PlayerAttackPercent ap1, PlayerAttackPercent ap2) {
        if (ap1.AttackPercent() > ap2.AttackPercent()) {
            return -1;
        }
        if (ap1.AttackPercent() < ap2.AttackPercent()) {
            return 1;
        }
        return 0;
    }
}

public class PlayerAttackPercent {

    public int playerId;
    private double attackAttempts;
    private double kills;
    private double attackErrors;

    public PlayerAttackPercent(int playerId) {
        this.playerId = playerId;
    }

    public void AddEvent(int statEventId, double statValue) {
        if (statEventId == StatEvent.ATTACK_ATTEMPT.Id) {
            attackAttempts += statValue;
        } else if (statEventId == StatEvent.KILL.Id) {
            kills += statValue;
        } else if (statEventId == StatEvent.ATTACK_ERROR.Id) {
            attackErrors += statValue;
        }
    }

    /// <summary>
    /// Kills minus errors, over attempts, times 100; e.g. 5 kills, 2 errors and 10 attempts give
    /// 30. With no attempts it returns 0, and it can be negative.
    /// </summary>
    public double AttackPercent() {
        if (attackAttempts == 0) {
            return 0;
        }
        return ((kills - attackErrors) / attackAttempts * 100);
    }

}
