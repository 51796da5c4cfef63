// Stands in for the SQLiteKit plugin's SQLiteDB (the connection), over Microsoft.Data.Sqlite.
using System;
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
	internal SqliteConnection Connection;

	// Opens the file, creating it if absent; a failure is a UnityException, as SQLiteOpenHelper expects.
	public void Open(string path)
	{
		SqliteConnectionStringBuilder csb = new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadWriteCreate, Pooling = false };
		SqliteConnection connection = new SqliteConnection(csb.ToString());
		try {
			connection.Open();
		} catch (Exception e) {
			connection.Dispose();
			throw new UnityEngine.UnityException("Could not open database " + path + ": " + e.Message);
		}
		Close();
		Connection = connection;
	}

	public void Close()
	{
		if (Connection != null) {
			Connection.Dispose();
			Connection = null;
		}
	}
}
