/*
 * Tests the vault and file-system database openers and the statement-text runners on temporary
 * files. Scalar steps a query once and reads its first column as UTF-16 text. OpenVault requires
 * openVaultDB to return 0 and fill an inidbstruct, and each test closes that database itself.
 */
using System.IO;
using Xunit;
using static TestText;

[Collection("Module1")]
public unsafe class DatabaseTests
{
    static string Scalar(sqlite3* db, string sql)
    {
        sqlite3_stmt* st = SqliteTests.Prepare(db, sql);
        // 100 is SQLITE_ROW, so the query must yield at least one row.
        Assert.Equal(100, Module1.lorvilor_sqlite3_step(st));
        string value = FromUtf16(Module1.lorvilor_sqlite3_column_text16(st, 0));
        Module1.lorvilor_sqlite3_finalize(st);
        return value;
    }

    static inidbstruct OpenVault(string path)
    {
        inidbstruct idb;
        fixed (char* name = path)
        {
            Assert.Equal(0, Module1.openVaultDB(name, &idb, 1, 0));
        }
        return idb;
    }

    [Fact]
    public void OpenTheVaultAndRunATextOfStatements()
    {
        string path = TempPath("-vault.db");
        inidbstruct idb = OpenVault(path);
        Assert.True(File.Exists(path));
        // The text holds several statements, a newline and a trailing comment; with -1 the whole
        // text runs, and both inserts must land.
        fixed (char* sql = "CREATE TABLE t(a INTEGER UNIQUE); INSERT INTO t VALUES(1);\n INSERT INTO t VALUES(2); -- done")
        {
            Assert.Equal(0, Module1.execDBSQL(idb.db, sql, -1));
        }
        Assert.Equal("2", Scalar(idb.db, "SELECT count(*) FROM t"));
        Module1.sqlite3_close(idb.db);
    }

    [Fact]
    public void AFailingStatementStopsTheText()
    {
        inidbstruct idb = OpenVault(TempPath("-vault.db"));
        fixed (char* create = "CREATE TABLE t(a INTEGER UNIQUE); INSERT INTO t VALUES(1)",
            duplicate = "INSERT INTO t VALUES(2); INSERT INTO t VALUES(1); INSERT INTO t VALUES(3)",
            missing = "INSERT INTO t VALUES(4); INSERT INTO nowhere VALUES(5); INSERT INTO t VALUES(6)",
            counted = "INSERT INTO t VALUES(7); INSERT INTO t VALUES(8)")
        {
            Assert.Equal(0, Module1.execDBSQL(idb.db, create, -1));
            // 19 is SQLITE_CONSTRAINT, from the step; 1 is SQLITE_ERROR, from the prepare.
            Assert.Equal(19, Module1.execDBSQL(idb.db, duplicate, -1));
            Assert.Equal(19, Module1.silentExecDBSQL(idb.db, duplicate, -1));
            Assert.Equal(1, Module1.silentExecDBSQL(idb.db, missing, -1));
            // A byte count ends the text early: only the first statement runs.
            Assert.Equal(0, Module1.execDBSQL(idb.db, counted, 2 * "INSERT INTO t VALUES(7);".Length));
        }
        // Expected rows: 1 comes from create. 2 comes from the first duplicate text, before 1
        // broke the constraint; the silent rerun stops at its first insert. 4 lands before the
        // missing table. 7 comes from the counted text. So 3, 5, 6 and 8 never run.
        Assert.Equal("1,2,4,7", Scalar(idb.db, "SELECT group_concat(a) FROM (SELECT a FROM t ORDER BY a)"));
        Module1.sqlite3_close(idb.db);
    }

    static void AssertSettings(int dbjournal, int conservememory, string journal, string cache, string temp)
    {
        inidbstruct idb;
        fixed (char* name = TempPath("-fs.db"))
        {
            Assert.Equal(0, Module1.openFSDB(name, &idb, dbjournal, conservememory));
        }
        Assert.Equal(new[] { journal, cache, temp },
            new[] { Scalar(idb.db, "PRAGMA journal_mode"), Scalar(idb.db, "PRAGMA cache_size"), Scalar(idb.db, "PRAGMA temp_store") });
        Module1.sqlite3_close(idb.db);
    }

    [Fact]
    public void JournalAndMemorySettings()
    {
        // Journal off with memory conservation gives off, 100 and 1; journal on without it gives
        // delete, -2000 and 0.
        AssertSettings(0, 1, "off", "100", "1");
        AssertSettings(1, 0, "delete", "-2000", "0");

        inidbstruct idb;
        // Seeded with a non-null pointer, so the test shows that openFSDB clears it on failure. 14
        // is SQLITE_CANTOPEN, returned for a path inside a missing directory.
        idb.db = (sqlite3*)1;
        fixed (char* name = TempPath("/missing/fs.db"))
        {
            Assert.Equal(14, Module1.openFSDB(name, &idb, 1, 1));
        }
        Assert.True(idb.db == null);
    }
}
