/*
 * Drives the module's sqlite3 wrappers on temporary database files: opening, UTF-8 and UTF-16
 * prepare, binding, stepping and reading text back. Open and Prepare assert success and are shared
 * with the other database tests. The last two tests show that a failed prepare or open returns at
 * once. A step blocked by another connection's write lock keeps waiting until the lock is freed.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Xunit;
using static TestText;

[Collection("Module1")]
public unsafe class SqliteTests
{
    // SQLITE_OPEN_READWRITE | SQLITE_OPEN_CREATE
    internal const int ReadWriteCreate = 6;

    /// <summary>
    /// Opens read-write and creates the file if needed; any failure fails the calling test.
    /// </summary>
    internal static sqlite3* Open(string path)
    {
        sqlite3* db;
        fixed (byte* f = Utf8(path))
        {
            Assert.Equal(0, Module1.lorvilor_sqlite3_open_v2((sbyte*)f, &db, ReadWriteCreate, null));
        }
        return db;
    }

    internal static sqlite3_stmt* Prepare(sqlite3* db, string sql)
    {
        sqlite3_stmt* st;
        fixed (byte* s = Utf8(sql))
        {
            Assert.Equal(0, Module1.lorvilor_sqlite3_prepare_v2(db, (sbyte*)s, -1, &st, null));
        }
        return st;
    }

    [Fact]
    public void OpenPrepareBindStepAndReadBack()
    {
        sqlite3* db = Open(TempPath(".db"));
        sqlite3_stmt* st = Prepare(db, "CREATE TABLE t(a INTEGER, b TEXT)");
        // 101 is SQLITE_DONE, so a statement that returns no rows finishes in one step.
        Assert.Equal(101, Module1.lorvilor_sqlite3_step(st));
        Assert.Equal(0, Module1.lorvilor_sqlite3_finalize(st));

        st = Prepare(db, "INSERT INTO t VALUES(?, 'x')");
        Assert.Equal(0, Module1.sqlite3_bind_int64(st, 1, 42));
        Assert.Equal(101, Module1.lorvilor_sqlite3_step(st));
        Assert.Equal(0, Module1.lorvilor_sqlite3_finalize(st));

        // The UTF-16 prepare keeps the non-ASCII é intact, as the read-back below shows.
        fixed (char* sql = "INSERT INTO t VALUES(?, 'é')")
        {
            Assert.Equal(0, Module1.lorvilor_sqlite3_prepare16_v2(db, sql, -1, &st, null));
        }
        Assert.Equal(0, Module1.sqlite3_bind_int64(st, 1, 7));
        Assert.Equal(101, Module1.lorvilor_sqlite3_step(st));
        Assert.Equal(0, Module1.lorvilor_sqlite3_finalize(st));

        fixed (char* sql = "SELECT a, b FROM t ORDER BY a")
        {
            Assert.Equal(0, Module1.lorvilor_sqlite3_prepare16_v2(db, sql, -1, &st, null));
        }
        // Rows come ordered by a, so 7 comes before 42, each read as UTF-16 text, and a third step
        // gives DONE.
        Assert.Equal(100, Module1.lorvilor_sqlite3_step(st));
        Assert.Equal("7", FromUtf16(Module1.lorvilor_sqlite3_column_text16(st, 0)));
        Assert.Equal("é", FromUtf16(Module1.lorvilor_sqlite3_column_text16(st, 1)));
        Assert.Equal(100, Module1.lorvilor_sqlite3_step(st));
        Assert.Equal("42", FromUtf16(Module1.lorvilor_sqlite3_column_text16(st, 0)));
        Assert.Equal(101, Module1.lorvilor_sqlite3_step(st));
        Assert.Equal(0, Module1.lorvilor_sqlite3_finalize(st));
        Assert.Equal(0, Module1.sqlite3_close(db));
    }

    [Fact]
    public void FailuresAreReportedWithoutRetrying()
    {
        // Finalizing a null statement returns 0.
        Assert.Equal(0, Module1.lorvilor_sqlite3_finalize(null));

        sqlite3* db = Open(TempPath(".db"));
        // Seeded with a non-null pointer, so the test shows that a failed prepare clears the
        // output statement.
        sqlite3_stmt* st = (sqlite3_stmt*)1;
        fixed (byte* s = Utf8("SELEC nonsense"))
        {
            Assert.Equal(1, Module1.lorvilor_sqlite3_prepare_v2(db, (sbyte*)s, -1, &st, null));
        }
        Assert.True(st == null);
        Module1.sqlite3_close(db);

        var clock = Stopwatch.StartNew();
        // Opening inside a missing directory gives SQLITE_CANTOPEN, 14, in under a second, so open
        // does not wait or retry.
        fixed (byte* f = Utf8(TempPath("/missing/x.db")))
        {
            Assert.Equal(14, Module1.lorvilor_sqlite3_open_v2((sbyte*)f, &db, ReadWriteCreate, null));
        }
        Assert.True(clock.ElapsedMilliseconds < 1000);
        Module1.sqlite3_close(db);
    }

    [Fact]
    public void StepRetriesWhileAnotherConnectionHoldsTheWriteLock()
    {
        string path = TempPath(".db");
        sqlite3* holder = Open(path), writer = Open(path);
        sqlite3_stmt* st = Prepare(holder, "CREATE TABLE t(a)");
        Assert.Equal(101, Module1.lorvilor_sqlite3_step(st));
        Module1.lorvilor_sqlite3_finalize(st);
        // BEGIN IMMEDIATE takes the write lock on holder and keeps it until COMMIT.
        sqlite3_stmt* begin = Prepare(holder, "BEGIN IMMEDIATE");
        Assert.Equal(101, Module1.lorvilor_sqlite3_step(begin));
        Module1.lorvilor_sqlite3_finalize(begin);

        // The insert runs on a second thread while holder keeps the lock.
        IntPtr insert = (IntPtr)Prepare(writer, "INSERT INTO t VALUES(1)");
        int stepped = 0;
        var step = new Thread(() => stepped = Module1.lorvilor_sqlite3_step((sqlite3_stmt*)insert));
        step.Start();
        // After half a second the step must still be waiting rather than returning SQLITE_BUSY.
        Thread.Sleep(500);
        Assert.True(step.IsAlive);

        sqlite3_stmt* commit = Prepare(holder, "COMMIT");
        Assert.Equal(101, Module1.lorvilor_sqlite3_step(commit));
        Module1.lorvilor_sqlite3_finalize(commit);
        // Once the commit frees the lock, the waiting step finishes with DONE.
        step.Join();
        Assert.Equal(101, stepped);
        Module1.lorvilor_sqlite3_finalize((sqlite3_stmt*)insert);
        Module1.sqlite3_close(writer);
        Module1.sqlite3_close(holder);
    }
}
