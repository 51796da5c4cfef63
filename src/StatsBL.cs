/*
 * Wraps DbHelper for statistics queries, passing most calls straight through. The two percentage
 * methods group raw attack or reception rows by player and feed each row's type id and value into
 * a per-player accumulator. They then sort the accumulators from highest to lowest percentage and
 * return one StatValue per player, tagged with the matching percent id. For a match id of 0 or
 * less the list stops at 21 players; for a positive id every player is returned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StatsBL {

    private DbHelper db;

    public StatsBL(DbHelper db) {
        this.db = db;
    }

    public int GetMatchWins() {
        return db.GetMatchWins();
    }

    public int GetMatchLoses() {
        return db.GetMatchLoses();
    }

    public List<StatValue> GetTopAttackPercents(int matchId) {
        Dictionary<int, PlayerAttackPercent> playersAttackPercents = new Dictionary<int
        , PlayerAttackPercent>();

        List<PlayerAttackPercent> playerAttackList = new List<PlayerAttackPercent>();

        List<StatValue> attackStatList = db.GetAttackEntries(matchId);
        foreach (StatValue entry in attackStatList) {
            // The dictionary finds a player's accumulator and the list keeps one entry per player
            // in first-seen order. Both hold the same object, so AddEvent updates show up in the
            // list.
            if (!playersAttackPercents.ContainsKey(entry.playerId)) {
                playersAttackPercents.Add(entry.playerId, new PlayerAttackPercent(entry.
                playerId));
                playerAttackList.Add(playersAttackPercents[entry.playerId]);
            }
            playersAttackPercents[entry.playerId].AddEvent(entry.statTypeId, entry.statValue);
        }

        int counter = 0;

        // List.Sort is not stable, so players with equal percentages may come back in any order.
        playerAttackList.Sort(new PlayerAttackPercentComparator());
        List<StatValue> percentStatList = new List<StatValue>();
        foreach (PlayerAttackPercent entry in playerAttackList) {

            percentStatList.Add(new StatValue(entry.playerId, StatEvent.ATTACK_PERCENT.
            Id,
            entry.AttackPercent()));
            // counter rises only when matchId <= 0, and only after the add, so the loop breaks
            // once the 21st entry is in; a positive matchId never increments it.
            if (matchId <= 0 && ++counter > 20) {
                break;
            }
        }

        return percentStatList;
    }

    /// <summary>
    /// Same grouping, sort and 21-entry limit as GetTopAttackPercents, using reception rows and
    /// percentages.
    /// </summary>
    public List<StatValue> GetTopReceptionPercents(int matchId) {
        Dictionary<int, PlayerReceptionPercent> playersReceptionPercent
            
        = new Dictionary<
        int, PlayerReceptionPercent>();

        List<PlayerReceptionPercent> playerReceptionList = new List<PlayerReceptionPercent
        >();

        List<StatValue> receptionStatList = db.GetReceptionEntries(matchId);
        foreach (StatValue entry in receptionStatList) {
            if (!playersReceptionPercent.ContainsKey(entry.playerId)) {
                playersReceptionPercent.Add(entry.playerId, new PlayerReceptionPercent(
                entry.playerId));
                playerReceptionList.Add(playersReceptionPercent[entry.playerId]);
            }
            playersReceptionPercent[entry.playerId].AddEvent(entry.statTypeId, entry.
            statValue);
        }

        int counter = 0;

        playerReceptionList.Sort(new PlayerReceptionPercentComparator());
        List<StatValue> percentStatList = new List<StatValue>();
        foreach (PlayerReceptionPercent entry in playerReceptionList) {
            percentStatList.Add(new StatValue(
            entry.playerId,
                StatEvent.RECEPTION_PERCENT.Id,
                entry.ReceptionPercent()));
            if (matchId <= 0 && ++counter > 20) {
                break;
            }
        }

        return percentStatList;
    }

    public List<StatValue> GetTopStatsNonPercent(int matchId, StatEvent statEvent) {
        return db.GetTopStatsNonPercent(matchId, statEvent);
    }

    public List<MatchDBInfo> GetFinishedMatchesInfo() {
        return db.GetFinishedMatchesInfo();
    }

    public MatchDBInfo GetMatchInfo(int id) {
        return db.GetMatchInfo(id);
    }
}
