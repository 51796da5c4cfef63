// Stands in for the SQLiteKit plugin's SQLiteQuery (one prepared statement, stepped row by row), over Microsoft.Data.Sqlite.
using System;
using System.Text;
using Microsoft.Data.Sqlite;
using SQLitePCL;

public class SQLiteQuery
{
	private const int INTEGER = 1, FLOAT = 2, TEXT = 3, BLOB = 4, NULL = 5;

	private SqliteCommand command;
	private SqliteDataReader reader;
	private bool done, hasRow;
	private int bound;

	// Prepares the first statement of sql (the rest is ignored); SQL errors throw here.
	public SQLiteQuery(SQLiteDB db, string sql)
	{
		if (db == null || db.Connection == null) {
			throw new Exception("Database is not open");
		}
		int rc = raw.sqlite3_prepare_v2(db.Connection.Handle, sql, out sqlite3_stmt stmt, out string tail);
		using (stmt) {
			if (rc != raw.SQLITE_OK) {
				throw new Exception("SQL error: " + raw.sqlite3_errmsg(db.Connection.Handle).utf8_to_string() + " in \"" + sql + "\"");
			}
		}
		command = db.Connection.CreateCommand();
		command.CommandText = Numbered(sql.Substring(0, sql.Length - (tail ?? string.Empty).Length));
	}

	// The plugin binds the "?" placeholders by position; Microsoft.Data.Sqlite binds by name, so each "?" outside a
	// quoted string becomes "?1", "?2", ... (the same parameter index in SQLite).
	private static string Numbered(string sql)
	{
		StringBuilder text = new StringBuilder();
		char quote = '\0';
		int n = 0;
		foreach (char c in sql) {
			text.Append(c);
			if (quote != '\0') {
				if (c == quote) quote = '\0';
			} else if (c == '\'' || c == '"') {
				quote = c;
			} else if (c == '?') {
				text.Append(++n);
			}
		}
		return text.ToString();
	}

	// Binds the next "?" of the statement, before the first step.
	public void Bind(string value)
	{
		command.Parameters.AddWithValue("?" + (++bound), (object)value ?? DBNull.Value);
	}

	// Finalizes the statement; the query is not used after it.
	public void Release()
	{
		reader?.Dispose();
		command.Dispose();
	}

	// Steps once: true when a row is available, false when done. A statement without result columns runs fully on
	// its first step. A finished reader is disposed, so it holds nothing on the connection.
	public bool Step()
	{
		if (done) {
			return false;
		}
		if (reader == null) {
			reader = command.ExecuteReader();
		}
		hasRow = reader.FieldCount > 0 && reader.Read();
		if (!hasRow) {
			done = true;
			reader.Dispose();
			command.Dispose();
		}
		return hasRow;
	}

	public int GetInteger(string column)
	{
		return (int)(long)Value(column, INTEGER);
	}

	public long GetLong(string column)
	{
		return (long)Value(column, INTEGER);
	}

	public double GetDouble(string column)
	{
		return (double)Value(column, FLOAT);
	}

	public string GetString(string column)
	{
		return (string)Value(column, TEXT);
	}

	// The storage class of the value: 1 INTEGER, 2 FLOAT, 3 TEXT, 4 BLOB, 5 NULL.
	public int GetFieldType(string column)
	{
		return TypeOf(reader.GetValue(Ordinal(column)));
	}

	private object Value(string column, int type)
	{
		object value = reader.GetValue(Ordinal(column));
		if (TypeOf(value) != type) {
			throw new Exception("Column " + column + " is not of the requested type");
		}
		return value;
	}

	private static int TypeOf(object value)
	{
		if (value is long) return INTEGER;
		if (value is double) return FLOAT;
		if (value is string) return TEXT;
		if (value is byte[]) return BLOB;
		return NULL;
	}

	// Exact, case-sensitive column name of the current row.
	private int Ordinal(string column)
	{
		if (!hasRow) {
			throw new Exception("No current row");
		}
		for (int i = 0; i < reader.FieldCount; i++) {
			if (reader.GetName(i) == column) {
				return i;
			}
		}
		throw new Exception("Unknown column " + column);
	}
}
