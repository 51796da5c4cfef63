using System;

public abstract class SQLiteOpenHelper
{
    private static readonly int initialIosDbVersion = 3;
    private const bool DEBUG_STRICT_READONLY = false;
    private readonly string mName;
    private readonly int mNewVersion;

    private SQLiteDB mDatabase;
    /// <summary>
    /// Set while a connection is being prepared, so a callback that requests the database again
    /// throws instead of recursing; close also refuses to run meanwhile.
    /// </summary>
    private bool mIsInitializing;
    private bool mEanbleWriteAheadLogging;

    public abstract void onCreate(SQLiteDB db);
    public abstract void onUpgrade(SQLiteDB db, int oldVersion, int newVersion);
        
    /// <summary>
    /// Versions below 1 are rejected because 0 is the stored value that marks a new file.
    /// </summary>
    public SQLiteOpenHelper(string mName, int version)
    {
        if (version < 1)
        {
            throw new UnityEngine.UnityException("Version must br >=1, now is " + version);
        }
        this.mName = mName;
        this.mNewVersion = version;
    } 
       
    public string getDatabaseName()
    {
        return mName;
    }

    public SQLiteDB getWritableDatabase()
    {
        lock (this)
        {
            return getDatabaseConnectionLocked(true);
        }
    }

    public SQLiteDB getReadableDatabase()
    {
        lock (this)
        {
            return getDatabaseConnectionLocked(false);
        }
    }

    private SQLiteDB getDatabaseConnectionLocked(bool writable)
    {
        // Once cached, the same connection is returned for both readable and writable requests.
        if (this.mDatabase != null)
        {

            return this.mDatabase;
        }
        if (this.mIsInitializing)
        {
            throw new UnityEngine.UnityException("getDatabase called recursively");
        }

        SQLiteDB db = this.mDatabase;

        GameControl.CreateDBFolder();

        string dbpath = GameControl.GetDBPath2() + "/" + mName;

        try
        {
            mIsInitializing = true;

            if (db != null)
            {
                if (writable)
                {
                    db.Open(dbpath);
                }
            }
            else
            {
                if (mName == null)
                {
                }
                else
                {
                    // When opening fails, a writable request rethrows, while a readable one tries
                    // opening once more.
                    try
                    {
                        db = new SQLiteDB();
                        db.Open(dbpath);
                    }
                    catch (UnityEngine.UnityException ex)
                    {
                        if (writable)
                        {
                            throw ex;
                        }
                        db = new SQLiteDB();
                        db.Open(dbpath);
                    }
                }
            }

            onConfigure(db);

            int version = 0;
            SQLiteQuery qry = executeTwoWaySqlCommand("PRAGMA user_version", db);
            // Only the first row is read; an empty result leaves version 0 and leads to onCreate.
            while (qry.Step())
            {
                version = qry.GetInteger("user_version");
                break;
            }
            qry.Release();

            // A file at version 2 with mNewVersion 3 runs onUpgrade(db, 2, 3), then stores 3 so
            // later opens skip both callbacks; a higher stored version reaches onDowngrade, which
            // throws.
            if (version != mNewVersion)
            {
                try
                {
                    if (version == 0)
                    {
                        onCreate(db);
                    }
                    else
                    {
                        if (version > mNewVersion)
                        {
                            onDowngrade(db, version, mNewVersion);
                        }
                        else
                        {
                            onUpgrade(db, version, mNewVersion);
                        }
                    }
                    executeOneWaySqlCommand("PRAGMA user_version=" + mNewVersion, db);
                }
                finally
                {
                }
            }

            onOpen(db);
            
            // Stored only after setup succeeds; the finally block closes any opened connection
            // that was not stored, so a failed create or upgrade leaves nothing cached.
            this.mDatabase = db;
            return db;
        }
        finally
        {
            mIsInitializing = false;
            if (db != null && db != mDatabase)
            {
                db.Close();
            }
        }
    }

    public void close()
    {
        lock (this)
        {
            if (this.mIsInitializing)
            {
                throw new UnityEngine.UnityException("Closed during initialization");
            }
            if (this.mDatabase != null)
            {
                this.mDatabase.Close();
                this.mDatabase = null;
            }
        }
    }

    public void onConfigure(SQLiteDB db)
    {

    }

    public void onOpen(SQLiteDB db)
    {

    }

    public void onDowngrade(SQLiteDB db, int oldVersion, int newVersion)
    {
        throw new UnityEngine.UnityException("Can't downgrade database from version " +
                                                    oldVersion + " to " + newVersion);
    }

    /// <summary>
    /// Runs a statement that returns no rows and releases it; a query from executeTwoWaySqlCommand
    /// must be released by its caller.
    /// </summary>
    private void executeOneWaySqlCommand(string sql, SQLiteDB con)
    {
        SQLiteQuery qry = new SQLiteQuery(con, sql);
        qry.Step();
        qry.Release();
    }

    private SQLiteQuery executeTwoWaySqlCommand(string sql, SQLiteDB con)
    {
        return new SQLiteQuery(con, sql);
    }

    public SQLiteDB getConnection()
    {
        return this.mDatabase;
    }
}
