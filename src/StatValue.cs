/// <summary>
/// Pairs a player id and a stat type id with a numeric value, for stat lists read or computed from
/// the database.
/// </summary>
public class StatValue {
    public int playerId;
    public int statTypeId;
    public double statValue;

    public StatValue(int playerId, int statTypeId, double statValue) {
        this.playerId = playerId;
        this.statTypeId = statTypeId;
        this.statValue = statValue;
    }
}
