using System.Text;

internal partial class Module1
{
    internal static unsafe int InternalExecDBSQL(sqlite3* sqldb, char* statement, int stat_len, int silent)
    {
        // Runs each statement of the text in turn, to its end. stat_len counts bytes, -1 reading up
        // to the terminator. The first failure is returned and the statements after it do not
        // run. silent keeps that failure out of the log, which is empty in this build.
        char* next = statement;
        int remaining = stat_len;
        while (remaining != 0 && *next != '\0')
        {
            sqlite3_stmt* pStmt;
            void* tail;
            int result = lorvilor_sqlite3_prepare16_v2(sqldb, next, remaining, &pStmt, &tail);
            if (result != 0)
            {
                return result;
            }
            // Only white space or a comment was left.
            if (pStmt == null)
            {
                break;
            }
            do
            {
                result = lorvilor_sqlite3_step(pStmt);
            }
            while (result == 100);
            lorvilor_sqlite3_finalize(pStmt);
            // 101 is SQLITE_DONE.
            if (result != 101)
            {
                return result;
            }
            if (remaining > 0)
            {
                remaining = remaining - (int)((char*)tail - next) * 2;
            }
            next = (char*)tail;
        }
        return 0;
    }

    internal static unsafe int internal_openVaultDB(char* fName, inidbstruct* idb, int dbjournal, int conservememory)
    {
        return openDatabase(fName, idb, dbjournal, conservememory);
    }

    internal static unsafe int internal_openFSDB(char* fName, inidbstruct* idb, int dbjournal, int conservememory)
    {
        return openDatabase(fName, idb, dbjournal, conservememory);
    }

    /// <summary>
    /// Opens, or creates, the UTF-16-named database for reading and writing. dbjournal keeps the
    /// rollback journal; conservememory keeps the page cache small and temporary tables in files.
    /// On failure nothing stays open and idb->db is null.
    /// </summary>
    internal static unsafe int openDatabase(char* fName, inidbstruct* idb, int dbjournal, int conservememory)
    {
        idb->db = null;
        sqlite3* db = null;
        int result;
        fixed (byte* name = Encoding.UTF8.GetBytes(new string(fName) + "\0"))
        {
            // 6 is SQLITE_OPEN_READWRITE | SQLITE_OPEN_CREATE.
            result = lorvilor_sqlite3_open_v2((sbyte*)name, &db, 6, null);
        }
        if (result == 0)
        {
            string pragmas = (dbjournal != 0 ? "PRAGMA journal_mode = DELETE;" : "PRAGMA journal_mode = OFF;")
                + (conservememory != 0 ? "PRAGMA cache_size = 100; PRAGMA temp_store = FILE;" : "");
            fixed (char* statement = pragmas)
            {
                result = silentExecDBSQL(db, statement, -1);
            }
        }
        if (result != 0)
        {
            sqlite3_close(db);
            return result;
        }
        idb->db = db;
        return 0;
    }
}
