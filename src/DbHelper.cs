/*
 * Wraps a local SQLite database for a volleyball game: it creates or migrates the schema on open,
 * loads and saves teams and players, records matches and per-player stat events, and answers stat
 * queries. Queries are built by string concatenation, and text values are quoted with EscapeSql.
 * Writes go through executeOneWaySqlCommand, which steps once and reports success. Reads go
 * through executeTwoWaySqlCommand, which returns a query whose rows the caller steps through. Most
 * public methods lock on the shared singleton, and several catch only UnityException, so other
 * exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class DbHelper : SQLiteOpenHelper{
	private const string DATABASE_NAME = "spike_masters";
	/// <summary>
	/// Raising this number makes the base class call onUpgrade with the stored version on existing
	/// installs. Each new migration block in onUpgrade should test oldVersion against the new
	/// value.
	/// </summary>
	private const int DATABASE_VERSION = 7;
	private static DbHelper mInstance;

	public DbHelper() : base(DATABASE_NAME, DATABASE_VERSION)
	{
		// to create database file
		getWritableDatabase();
	}

	/// <summary>
	/// Builds the instance on the first call and returns that same object afterwards, so every
	/// caller shares one helper and locks on the same object.
	/// </summary>
	public static DbHelper getInstance(){
		if (mInstance == null) {
			mInstance = new DbHelper();
		}
		return mInstance;
	}

	/// <summary>
	/// Runs on a fresh install only, executing each statement of the version 7 schema in list
	/// order. A fresh database therefore never goes through the onUpgrade steps.
	/// </summary>
	public override void onCreate(SQLiteDB con)
	{
		foreach (string sql in DbValues_ver7.DATABASE_CREATE_ALL) {
			executeOneWaySqlCommand(sql, con);
		}
	}

	/// <summary>
	/// Each block runs when the stored version is below its threshold, and the blocks run in source
	/// order, so an old database receives every later step cumulatively. For example, oldVersion 2
	/// runs all blocks, while oldVersion 5 runs only the version 6 and version 7 blocks. A failing
	/// statement is logged and skipped rather than aborting the migration.
	/// </summary>
	public override void onUpgrade(SQLiteDB con, int oldVersion, int newVersion)
	{
		// Two-column additions run before the version 3 team inserts, even though their threshold
		// is higher. Moving this block would change which schema those inserts see.
		if (oldVersion < 4) { 
			foreach (string sql in DbValues.ADD_TWO_COLUMNS_TO_PLAYERS_TABLE_BELOW_VERSION_3) { 
				executeOneWaySqlCommand(sql, con);
			}
		}

		// new teams were introduced on september 2014
		if (oldVersion < 3) {
			foreach (string sql in DbValues.INSERT_NEW_TEAMS_SEPT_2014_V3) { 
				executeOneWaySqlCommand(sql, con);
			}
		}
		if (oldVersion < 4) {
			foreach (string sql in DbValues.SET_PLAYER_SKIN_AND_HAIR_COLORS) { 
				executeOneWaySqlCommand(sql, con);
			}
		}
		// Shares the version 4 threshold with the two blocks above, so on one upgrade all three
		// run in this order.
		if (oldVersion < 4) {
			foreach (string sql in DbValues.UPDATE_COLORS_TO_UNITY_OCT_2016) { 
			executeOneWaySqlCommand(sql, con);
			}
		}
		if (oldVersion < 5) {
			executeOneWaySqlCommand(DbValues.UPDATE_SETTER_PROBABILITIES, con);
		}

		if (oldVersion < 6) {
			foreach (string sql in DbValues.ADD_SERVE_POSITION_JULY_2018) { 
			executeOneWaySqlCommand(sql, con);
			}
		}

		if (oldVersion < 7) {
			// added laterality column
			foreach (string sql in DbValues.NOV_2019_LATERALITY_COLUMN) { 
				executeOneWaySqlCommand(sql, con);
			}
			// added new teams
			foreach (string sql in DbValues.NOV_2019_ADD_NEW_TEAMS) { 
				executeOneWaySqlCommand(sql, con);
			}
			// for existing players (those who didnt decline the update)
			if(!GameControl.control.unlock.nov2019PlayersUpgradeDeclined){
				// updated existing teams
				foreach (string sql in DbValues.NOV_2019_UPDATE_EXISTING_TEAMS) { 
					executeOneWaySqlCommand(sql, con);
				}
			}
		}
	}

	/// <summary>
	/// Doubles each single quote so the value stays inside one quoted SQL literal. For example,
	/// O'Neil becomes O''Neil. A null input returns null, which C# string concatenation then
	/// inserts as nothing, producing ''.
	/// </summary>
	private static string EscapeSql(string s)
	{
		return s == null ? null : s.Replace("'", "''");
	}

	/// <summary>
	/// Exceptions are logged and swallowed; the result tells callers whether the statement ran.
	/// During an upgrade, the remaining statements still run after one fails. The values are
	/// bound to the statement's ? placeholders in order.
	/// </summary>
	private bool executeOneWaySqlCommand(string sql, SQLiteDB con, params string[] values)
	{
		try {
			SQLiteQuery db_sql = new SQLiteQuery(con, sql);
			foreach (string value in values) {
				db_sql.Bind(value);
			}
			// One Step executes an insert, update or delete fully. Any rows a select would produce
			// are not read here.
			db_sql.Step(); //Step to end, only for non-selects
			return true;
		} catch (Exception e) {
			Debug.Log(e.Message);
			return false;
		}
	}

	/// <summary>
	/// Only prepares the query. The caller must call Step repeatedly and read columns by name while
	/// each row is current.
	/// </summary>
	private SQLiteQuery executeTwoWaySqlCommand(string sql, SQLiteDB con)
	{		
		return new SQLiteQuery(con, sql);		
	}

	public List<Team> GetTeamsFromDB()
	{
		// Holding the lock while GetPlayers runs for each team is allowed because C# locks are
		// re-entrant for the same thread.
		lock (this) {
			SQLiteDB con = getConnection ();
			List<Team> list = new List<Team>();
			
			try {
				// load all teams
				string onlyEnabled = " ";
			
				string sql = "select id, short_name, name, sku, enabled, jersey_type, jersey_color, libero_color, strength_type from teams where enabled=1" + 
					onlyEnabled + " order by id";
				SQLiteQuery db_sql = executeTwoWaySqlCommand(sql, con);
				while (db_sql.Step()) {
					Team t = new Team ();
					t.id = db_sql.GetInteger ("id");
					t.short_name = db_sql.GetString ("short_name");
					t.name = db_sql.GetString ("name");
					t.sku = db_sql.GetString ("sku");
					t.enabled = 1 == db_sql.GetInteger ("enabled");
					t.jersey_type = db_sql.GetInteger ("jersey_type");
					string jersey_color_text = db_sql.GetString ("jersey_color");
					string libero_color_text = db_sql.GetString ("libero_color");
					t.jersey_color = GetColorFromString(jersey_color_text);
					t.libero_color = GetColorFromString(libero_color_text);
					t.strength_type = db_sql.GetInteger ("strength_type");
					list.Add (t);
				}
			} catch (UnityException e) {
				Debug.Log(e);
			}
	
			// Players are loaded after the team cursor has been fully read, using one query per
			// team.
			foreach (Team t in list) {
				System.Collections.ArrayList players = GetPlayers (t.id);
				foreach (Player p in players) {
					t.AddPlayer (p);
				}
			}
			return list;
		}
	}

	public System.Collections.ArrayList GetPlayers(int teamId)
	{
		lock (this) {
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			SQLiteDB con = getConnection();

			try {
				// The team id is a number concatenated straight into the where clause. An empty
				// result yields an empty list, not an error.
				string sql = "select team_id, position, short_name, long_name, real_name, agility, " +
					"height, spike, block, precision, serve_type, serve_position, " +
						"ball_distribution_percent , skin_color, hair_color, laterality from players where team_id=" + teamId;
				SQLiteQuery db_sql = executeTwoWaySqlCommand(sql, con);
				while (db_sql.Step()) {
					Player p = new Player ();
					p.positionId = Team.getPlayerPossitionByName (db_sql.GetString ("position"));
					p.short_name = db_sql.GetString ("short_name");
					p.long_name = db_sql.GetString ("long_name");
					p.real_name = db_sql.GetString ("real_name");
					p.agility = (float) db_sql.GetDouble ("agility");
					// libero agility + 5
					if (p.positionId == Team.POSITION_ID_LIBERO) { 
						p.agility += Player.LIBERO_AGILITY_INCREMENT;
					}
					p.height = (float)db_sql.GetDouble ("height");
					p.spikeHeight = (float)db_sql.GetDouble ("spike");
					p.blockHeight = (float)db_sql.GetDouble ("block");
					p.precision = (float)db_sql.GetDouble ("precision");
					// Matching is case-insensitive on the stored text. Anything other than the
					// ground label, including the spike label, becomes JUMP.
					p.serveType = (db_sql.GetString("serve_type").ToLower() == Player.GROUND_SERVE_LABEL) ? Player.ServeType.GROUND : 
					Player.ServeType.JUMP;
					p.servePosition = db_sql.GetString("serve_position");
					string laterality = db_sql.GetString("laterality");
					// Only the exact lowercase text left marks a player as left-handed. Any other
					// text counts as right-handed.
					p.lefty = laterality.Equals("left");
					p.ballDistributionPercent = (float)db_sql.GetDouble ("ball_distribution_percent");
					p.skin_color = db_sql.GetInteger ("skin_color");
					p.hair_color = db_sql.GetInteger ("hair_color");

					list.Add (p);
				}
			} catch (UnityException e) {
				Debug.Log(e);
			}
			
			return list;
		}
	}

	/// <summary>
	/// Expects at least six characters in three two-digit pairs, each read as hundredths. For
	/// example, 502510 gives r 0.50, g 0.25, b 0.10 and alpha 1. The pairs are decimal digits, so
	/// colour precision is limited to two decimal places.
	/// </summary>
	private Color GetColorFromString(string s) {
		float r = float.Parse("0." + s.Substring(0, 2), CultureInfo.InvariantCulture);
		float g = float.Parse("0." + s.Substring(2, 2), CultureInfo.InvariantCulture);
		float b = float.Parse("0." + s.Substring(4, 2), CultureInfo.InvariantCulture);

		return new Color (r, g, b, 1);
	}

	/// <summary>
	/// Produces the six-character form that GetColorFromString reads back. Alpha is dropped, and
	/// each channel is reduced to two decimal digits by N2 formatting.
	/// </summary>
	public static string GetStringFromColorStatic(Color c)
	{
		// Values from 0.995 would round to 1.00 under N2, and characters 2 and 3 would then be 00.
		// Capping them at 0.99 keeps full channels near full, so 0.999 is stored as 99.
		if (c.r >= 0.995f)
			c.r = 0.99f;
		if (c.g >= 0.995f)
			c.g = 0.99f;
		if (c.b >= 0.995f)
			c.b = 0.99f;

		string ras = c.r.ToString ("N2");
		string gs = c.g.ToString ("N2");
		string bs = c.b.ToString ("N2");
		// if zero .00 not N2 . 0
		if (ras.Length == 3)
			ras = ras + "0";
		if (bs.Length == 3)
			bs = bs + "0";
		if (gs.Length == 3)
			gs = gs + "0";
		// Skips the leading digit and the separator and keeps the two fraction digits. For
		// example, (0.5, 0.25, 0.999) becomes 50, 25 and 99, which gives 502599.
		return ras.Substring (2, 2) + gs.Substring (2, 2) + bs.Substring (2, 2);
	}
	
	public string GetStringFromColor(Color c)
	{
		return GetStringFromColorStatic (c);
	}

	/// <summary>
	/// The return value is 10 if the team insert ran, plus one for each player whose save did not
	/// return -1.
	/// </summary>
	public long SaveTeam(Team t, bool savePlayers)
	{
		lock (this) {
			long rows_affected = 0;
			try {
				// Values are positional, so their order must match the teams table columns: id,
				// short_name, name, sku, enabled, jersey_type, jersey_color, libero_color,
				// strength_type.
				string sql = "insert into teams values(" + t.id + ", '" + EscapeSql(t.short_name) +
						"','" + EscapeSql(t.name) + "','" + EscapeSql(t.sku) + "'," +
						Convert.ToInt32(t.enabled) + "," + t.jersey_type + ",'" + this.GetStringFromColor(t.jersey_color) +
						"','" + this.GetStringFromColor(t.libero_color) + "'," + t.strength_type + ");";

				SQLiteDB con = getConnection();
				bool ran = executeOneWaySqlCommand(sql, con);
				// A successful team insert counts as 10, and each player saved afterwards adds 1.
				// For example, a team insert plus six saved players returns 16. Players are still
				// attempted when the team insert fails.
				rows_affected = ran ? 10 : 0;
				if (savePlayers) { 
					// go thru player, update them too
					foreach (Player p in t.players) {
						// savePlayer returns 0 on success and -1 on failure, so only successful
						// saves are counted.
						if (savePlayer(p, t) != -1) {
							rows_affected++;
						}
					}
				}
			} catch (UnityException e) {
				Debug.Log(e);
			}
			return rows_affected;
		}
	}

	public long updateTeam(Team t, bool updatePlayers)
	{
		lock (this) {
			long rows_affected = 0;
			try {
				// The row is matched by id alone. If no row has that id, the update still counts
				// as run and the method still returns 10.
				string sql = "update teams set short_name='" + EscapeSql(t.short_name) + "',name='" + EscapeSql(t.name) + "',sku='" + EscapeSql(t.sku) +
						"',enabled=" + Convert.ToInt32(t.enabled) +
						",jersey_type=" + t.jersey_type + ",jersey_color='" + this.GetStringFromColor(t.jersey_color) +
						"',libero_color='" + this.GetStringFromColor(t.libero_color) +
						"',strength_type=" + t.strength_type + " where id=" + t.id + ";";

				SQLiteDB con = getConnection();
				bool ran = executeOneWaySqlCommand(sql, con);
				rows_affected = ran ? 10 : 0;
				if (updatePlayers) {
					// go thru player, update them too
					foreach (Player p in t.players) {
						if (updatePlayer(p, t) != -1) {
							rows_affected++;
						}
					}
				}
			} catch (UnityException e) {
				Debug.Log(e);
			}
			return rows_affected;
		}
	}

	/// <summary>
	/// Has no lock of its own; SaveTeam calls it while holding the helper lock. The result is 0
	/// when the insert ran and -1 when it failed. An exception other than UnityException reaches
	/// the caller.
	/// </summary>
	public long savePlayer(Player p, Team team)
	{
		long rows_affected = 0;
		try {
			// positionId is 1-based, and the position name fills both the position and long_name
			// columns. serve_position and laterality are bound last.
			string sql = "insert into players values('" + team.id.ToString() + "','" + 
				Team.getPlayersPositionNames()[p.positionId - 1] + "','" + EscapeSql(p.short_name) +
				"','" + Team.getPlayersPositionNames()[p.positionId - 1] + "','" + 
						EscapeSql(p.real_name) + "', " + (p.positionId == Team.POSITION_ID_LIBERO ? p.agility - Player.LIBERO_AGILITY_INCREMENT : p.agility) + ", " + p.height + ", " + p.spikeHeight + 
						", " + p.blockHeight + ", " + p.precision + ", '" + p.serveType + "', " +
						p.ballDistributionPercent + ", " + p.skin_color + ", " + p.hair_color + ", ?, ?)";
			
			SQLiteDB con = getConnection();

				if (!executeOneWaySqlCommand(sql, con, p.servePosition, p.lefty ? "left" : "right")) {
					rows_affected = -1;
				}
			
			
		} catch (UnityException e) {
			Debug.Log(e);
		}
		return rows_affected;
	}

	/// <summary>
	/// Like savePlayer, this takes no lock and returns 0 when the statement ran and -1 when it
	/// failed.
	/// </summary>
	public long updatePlayer(Player p, Team team)
	{
		long rows_affected = 0;
		try {
			string serve_type = Player.GROUND_SERVE_LABEL;
			// Writes the label constants so that GetPlayers maps them back: JUMP becomes the spike
			// label and anything else becomes the ground label.
			if (p.serveType == Player.ServeType.JUMP)
				serve_type = Player.SPIKE_SERVE_LABEL;

			string laterality = p.lefty ? "left" : "right";

			// Rows are found by team id and position name, so every row with that pair is updated
			// with the same values. Position itself is never changed.
			string sql = "update players set short_name='" + EscapeSql(p.short_name) + "',long_name='" + 
				Team.getPlayersPositionNames()[p.positionId - 1] + "',real_name='" + EscapeSql(p.real_name) + 
				"',agility=" + (p.positionId == Team.POSITION_ID_LIBERO ? p.agility - Player.LIBERO_AGILITY_INCREMENT : p.agility) + ",height=" + p.height + 
			             ",spike=" + p.spikeHeight + ",block=" + p.blockHeight + ",precision=" + p.precision + 
			             ",serve_type='" + serve_type + "',serve_position='" + EscapeSql(p.servePosition) + 
				"', laterality='" + laterality + "',ball_distribution_percent=" +
				p.ballDistributionPercent +
			             ",skin_color=" + p.skin_color + ",hair_color=" + p.hair_color + " where team_id='" + team.id.ToString() + "' and position='" + 
				Team.getPlayersPositionNames()[p.positionId - 1] + "'";
			
			SQLiteDB con = getConnection();

			if (!executeOneWaySqlCommand(sql, con)) {
				rows_affected = -1;
			}
		} catch (UnityException e) {
			Debug.Log(e);
		}
		return rows_affected;
	}
	public int GetTopMatchId()
	{
		lock (this) {
			int topMatchId = 0;

			SQLiteDB con = getConnection();
			
			try {
				// COALESCE turns the NULL that MAX returns on an empty table into 0. The query
				// yields a single row, which is returned on the first Step.
				string sql = "SELECT COALESCE(MAX(id),0) AS topMatchId from matches";
			
				SQLiteQuery db_sql = executeTwoWaySqlCommand(sql, con);
				while (db_sql.Step()) {
					topMatchId = db_sql.GetInteger ("topMatchId");
					return topMatchId;
				}
			} catch (UnityException e) {
				Debug.Log(e);
			}
			
			return topMatchId;
		}
	}

	public bool TableExists(string tableName)
	{
		lock (this) {
			bool exists = false;

			SQLiteDB con = getConnection();
			
			try {
				// The name is bound as a parameter rather than concatenated. Any matching row in
				// sqlite_master sets the result to true.
				string sql = "SELECT name FROM sqlite_master WHERE type='table' AND name=?";
			
				SQLiteQuery db_sql = executeTwoWaySqlCommand(sql, con);
				db_sql.Bind(tableName);
				while (db_sql.Step()) {
					string name = db_sql.GetString ("name");
					exists = true;
				}
			} catch (UnityException e) {
				Debug.Log(e);
			}
			
			return exists;
		}
	}

	/// <summary>
	/// Runs without the helper lock. The inserted stat_value is the existing value for the same
	/// player, match and stat type plus the new value, or just the new value when none exists. For
	/// example, 3 then +1 stores 4. Whether the old row is replaced or a second row is added
	/// depends on the stats table's unique constraints.
	/// </summary>
	public void InsertOrIncrementStat(StatEvent statEvent, int playerId, int teamId, int matchId, int isUserTeam, float value)
	{
		try {
			string sql = "INSERT OR REPLACE INTO stats (player_id, team_id, match_id, tour_id, stat_type_id, is_user_team, stat_value) VALUES (" +
				(playerId==0 ? "null" : playerId.ToString()) + "," + (teamId==0 ? "null" : teamId.ToString()) + ","+ 
					matchId + ",null," + statEvent.Id + "," + isUserTeam+ 
				",COALESCE((select stat_value + " + value + 
					                " from stats where player_id=" + playerId + " and match_id=" + matchId +
					                " and stat_type_id=" + statEvent.Id +
					                "),"+value+"));";

			SQLiteDB con = getConnection();

			executeOneWaySqlCommand(sql, con);
		} catch (UnityException e) {
			Debug.Log(e);
		}
	}

	public bool MatchExist(int matchId) {
		bool matchExist = false;
		lock (this) {
			SQLiteDB con = getConnection();

			try {
				// Counts the rows rather than loading them. Any count above zero means the match
				// exists.
				string sql = "select count(*) as c from matches where id = " + matchId;
			
				SQLiteQuery cursor = executeTwoWaySqlCommand(sql, con);
				while (cursor.Step()) {
					int count = cursor.GetInteger ("c");
					if (count > 0)
						matchExist = true;
				}
			} catch (UnityException e) {
				Debug.Log(e);
			}
		
			return matchExist;
		}
	}

	public void InsertMatchInfo(int matchId, int team1Id, int team2Id, int matchTypeId, 
	                            int nrPoint, int nrSets) {
		try {
			// The date is the device's local time as text. The result starts empty and finished
			// starts at 0 until UpdateMatchInfo runs.
			string sql = "INSERT INTO matches (id, team1_id, team2_id, date, type_id, " + 
				"nr_points, nr_sets, result, finished) VALUES (" +
				matchId + "," + team1Id + "," + team2Id + ",'" + 
				DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'," + matchTypeId + "," + nrPoint + "," + nrSets + ",'', 0);";
			
			SQLiteDB con = getConnection();
			
			executeOneWaySqlCommand(sql, con);
		} catch (UnityException e) {
			Debug.Log(e);
		}
	}

	public void UpdateMatchInfo(int matchId, Result result)
	{		
		try {
			// Setting finished to 1 is what makes the match appear in GetFinishedMatchesInfo.
			string sql = "UPDATE matches set finished=1, result = '" + EscapeSql(result.toString()) +
				"' where id = " + matchId;
			SQLiteDB con = getConnection();
			
			executeOneWaySqlCommand(sql, con);
		} catch (UnityException e) {
			Debug.Log(e);
		}
	}

	public int GetMatchWins() {
		int wins = 0;
		lock (this) {
			SQLiteDB con = getConnection();
			
			try {
				// Counts the user team's MATCH_WIN stat rows rather than summing their values.
				// GetMatchLoses does the same with MATCH_LOST.
				string sql = "select count(*) as c from stats where is_user_team = 1 and " +
					"stat_type_id = (" + StatEvent.MATCH_WIN.Id + ");";
			
				SQLiteQuery cursor = executeTwoWaySqlCommand(sql, con);
				while (cursor.Step()) {
					wins = cursor.GetInteger("c");
				}
			} catch (UnityException e) {
				Debug.Log(e);
			}
			
			return wins;
		}
	}

	public int GetMatchLoses() {
		int loses = 0;
		lock (this) {
			SQLiteDB con = getConnection();
			
			try {
				string sql = "select count(*) as c from stats where is_user_team = 1 and " +
					"stat_type_id = (" + StatEvent.MATCH_LOST.Id + ");";
			
				SQLiteQuery cursor = executeTwoWaySqlCommand(sql, con);
				while (cursor.Step()) {
					loses = cursor.GetInteger("c");
				}
			} catch (UnityException e) {
				Debug.Log(e);
			}
			
			return loses;
		}
	}

	public List<StatValue> GetAttackEntries(int matchId) {
		List<StatValue> list = new List<StatValue>();
		lock (this) {
			SQLiteDB con = getConnection();
			try {
				string sql;
				// A matchId of zero or less means all matches. The rows are returned one per stat
				// entry, unaggregated, with kills, attempts and errors mixed together for the
				// caller to split by stat type.
				if (matchId <= 0) {
					sql = "select player_id, stat_type_id, stat_value from stats " +
						"where stat_type_id in (" + 
						StatEvent.KILL.Id + "," +
						StatEvent.ATTACK_ATTEMPT.Id + "," +
						StatEvent.ATTACK_ERROR.Id +
						");";
				} else {
					sql = "select player_id, stat_type_id, stat_value from stats " +
						"where match_id = " + matchId + " and stat_type_id in (" + 
						StatEvent.KILL.Id + "," +
						StatEvent.ATTACK_ATTEMPT.Id + "," +
						StatEvent.ATTACK_ERROR.Id +
						");";
				}
				
				SQLiteQuery cursor = executeTwoWaySqlCommand(sql, con);
				while (cursor.Step()) {
					list.Add(new StatValue(
						cursor.GetInteger("player_id"),
						cursor.GetInteger("stat_type_id"),
						cursor.GetDouble("stat_value")));
				}
			} catch {
				
			} 
		}
		return list;
	}

	public List<StatValue> GetReceptionEntries(int matchId) {
		List<StatValue> list = new List<StatValue>();
		lock (this) {
			SQLiteDB con = getConnection();
			try {
				string sql;
				// As in GetAttackEntries, zero or less selects every match, here for reception
				// attempts and errors only.
				if (matchId <= 0) {
					sql = "select player_id, stat_type_id, stat_value from stats " +
						"where stat_type_id in (" + 
						StatEvent.RECEPTION_ATTEMPT.Id + "," +
						StatEvent.RECEPTION_ERROR.Id +
						");";
				} else {
					sql = "select player_id, stat_type_id, stat_value from stats " +
						"where match_id = " + matchId + " and stat_type_id in (" + 
						StatEvent.RECEPTION_ATTEMPT.Id + "," +
						StatEvent.RECEPTION_ERROR.Id +
						");";
				}
				
				SQLiteQuery cursor = executeTwoWaySqlCommand(sql, con);
				while (cursor.Step()) {
					list.Add(new StatValue(
						cursor.GetInteger("player_id"),
						cursor.GetInteger("stat_type_id"),
						cursor.GetDouble("stat_value")));
				}
			} catch {
				
			} 
		}
		return list;
	}

	public List<StatValue> GetTopStatsNonPercent(int matchId, StatEvent statEvent) {
		List<StatValue> list = new List<StatValue>();
		lock (this) {
			SQLiteDB con = getConnection();
			
			try {
				string sql;
				// The all-matches variant sums each player's values and returns at most the 20
				// highest, largest first. The single-match variant is neither ordered nor limited.
				if (matchId <= 0) {
					sql = "select player_id, sum(stat_value) as stat_value from stats " +
						 " where stat_type_id=" + statEvent.Id +
						 " group by player_id " +
						 " order by sum(stat_value) desc " +
						 " limit " + 20 + "; ";
				} else {
					sql = "select player_id, sum(stat_value) as stat_value from stats " +
						" where stat_type_id=" + statEvent.Id + " and match_id=" + matchId +
						" group by player_id; ";
				}
				
				SQLiteQuery cursor = executeTwoWaySqlCommand(sql, con);
				while (cursor.Step()) {
					list.Add(new StatValue(
						cursor.GetInteger("player_id"),
						statEvent.Id,
						cursor.GetDouble("stat_value")));
				}
			} catch (Exception e) {
				Debug.Log ("DB error: " + e.Message);
			} 
		}
		return list;
	}

	public List<MatchDBInfo> GetFinishedMatchesInfo()
	{
		MatchDBInfo mbi;
		List<MatchDBInfo> list = new List<MatchDBInfo>();
		
		lock (this) {
			SQLiteDB con = getConnection();
			
			try {
				// Returns at most the 30 finished matches with the highest ids, newest id first.
				string sql = "select * from matches where finished=1 order by id desc limit 30";
			
				SQLiteQuery cursor = executeTwoWaySqlCommand(sql, con);
				while (cursor.Step()) {
					mbi = new MatchDBInfo();
					mbi.id = cursor.GetInteger("id");
					mbi.team1Id = cursor.GetInteger("team1_id");
					mbi.team2Id = cursor.GetInteger("team2_id");

					//Just in case date is not a string, we need to convert timestamp to a readable date.
					int dateFieldVarType = cursor.GetFieldType("date");
					
					long longDate;
					string strDate;
					
					// A numeric date is converted first. The text read below then replaces it
					// whenever GetString succeeds, so the text form wins if both reads work.
					try {
						longDate = cursor.GetLong("date");						
						mbi.date = FromMS(longDate*1000).ToString();
					} catch {
						//value is not a long... so should be a string
					}
					
					//Grab date normally, regardless for all contingencies
					try {
						strDate = cursor.GetString("date");
						mbi.date = strDate;
					} catch {
						//Do nothing
					}
					
					mbi.typeId = cursor.GetInteger("type_id");
					mbi.nrPoints = cursor.GetInteger("nr_points");
					mbi.nrSets = cursor.GetInteger("nr_sets");
					mbi.result = cursor.GetString("result");
					list.Add(mbi);
				}
			} catch (Exception e) {
				Debug.Log ("Exception: " + e);
			} 
		}
		return list;
	}

	private static DateTime FromMS(long milliSec) {
		long timestampInSec = milliSec / 1000;
		DateTime timestamp = new DateTime(1970, 1, 1);
		TimeSpan ts = TimeSpan.FromMilliseconds(timestampInSec);
		return timestamp.Add(ts);
	}
	
	/// <summary>
	/// Returns null when no row has this id. The date is read as text only.
	/// </summary>
	public MatchDBInfo GetMatchInfo(int id) {
		MatchDBInfo mbi = null;
		
		lock (this) {
			SQLiteDB con = getConnection();
			
			try {
				string sql = "select * from matches where id = " + id.ToString();
			
				SQLiteQuery cursor = executeTwoWaySqlCommand(sql, con);
				while (cursor.Step()) {
					mbi = new MatchDBInfo();
					mbi.id = cursor.GetInteger("id");
					mbi.team1Id = cursor.GetInteger("team1_id");
					mbi.team2Id = cursor.GetInteger("team2_id");
					mbi.date = cursor.GetString("date");
					mbi.typeId = cursor.GetInteger("type_id");
					mbi.nrPoints = cursor.GetInteger("nr_points");
					mbi.nrSets = cursor.GetInteger("nr_sets");
					mbi.result = cursor.GetString("result");
				}
			} catch (Exception e) {
				Debug.Log ("Exception: " + e);
			} 
		}
		return mbi;
	}

	public void DeleteStats() {
		lock (this) {
			try {
				// Deletes stats first, then matches. Each statement reports its own failure, so
				// matches are still cleared if the stats delete fails.
				SQLiteDB con = getConnection();			
				string sql = "delete from stats";
				
				executeOneWaySqlCommand(sql, con);
				sql = "delete from matches";
				
				executeOneWaySqlCommand(sql, con);
			} catch (UnityException e) {
				Debug.Log(e);
			}
		}
	}

	public void ToggleTeamStateBySku(string sku, bool enabled) {
		try {
			SQLiteDB con = getConnection();
			
			// LIKE makes % and _ in the sku act as wildcards, so one call can enable or disable
			// several teams. This method takes no lock.
			string sql = " update teams set enabled = " + (enabled ? "1" : "0") + " where sku like  '" +
			             EscapeSql(sku) + "'";
			Debug.Log ("sql: " + sql);
			
			executeOneWaySqlCommand(sql, con);
		} catch (UnityException e) {
			Debug.Log(e);
		}
	}
}
