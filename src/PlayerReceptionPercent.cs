/*
 * Adds up one player's reception attempts and errors from stat rows. The comparator puts players
 * in order of falling reception percentage.
 */
using System.Collections.Generic;


public class PlayerReceptionPercentComparator : Comparer<PlayerReceptionPercent> {
    public override int Compare(PlayerReceptionPercent ap1, PlayerReceptionPercent ap2) {
        if (ap1.ReceptionPercent() > ap2.ReceptionPercent()) {
            return -1;
        }
        if (ap1.ReceptionPercent() < ap2.ReceptionPercent()) {
            return 1;
        }
        return 0;
    }
}

public class PlayerReceptionPercent {

    public int playerId;
    private double receptionAttempts;
    private double receptionErrors;

    public PlayerReceptionPercent(int playerId) {
        this.playerId = playerId;
    }

    /// <summary>
    /// Rows with any other type id are ignored.
    /// </summary>
    public void AddEvent(int statEventId, double statValue) {
        if (statEventId == StatEvent.RECEPTION_ATTEMPT.Id) {
            receptionAttempts += statValue;
        } else if (statEventId == StatEvent.RECEPTION_ERROR.Id) {
            receptionErrors += statValue;
        }
    }

    /// <summary>
    /// Share of attempts without an error, times 100; e.g. 8 attempts and 2 errors give 75. Zero
    /// attempts give 0.
    /// </summary>
    public double ReceptionPercent() {
        if (receptionAttempts == 0) {
            return 0;
        }
        return ((receptionAttempts - receptionErrors) / receptionAttempts * 100);
    }
}
