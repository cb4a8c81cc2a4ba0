/*
 * Registers two SQL functions with SQLite through P/Invoke. col returns a column of a prepared
 * statement through resultFromColumn. cat is an aggregate whose step appends text here and whose
 * final call is the module's finalizeStrBuffer. The delegates sit in static readonly fields so
 * they stay alive while SQLite holds pointers to them.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;
using static TestText;

// The host program registers the module's helpers with SQLite; here the test plays the host.
[Collection("Module1")]
public unsafe class SqliteCallbackTests
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void Function(sqlite3_context* ctx, int argc, sqlite3_value** argv);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void Final(sqlite3_context* ctx);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    static extern int sqlite3_create_function(sqlite3* db, byte[] name, int nArg, int eTextRep, void* p, Function xFunc, Function xStep, Final xFinal);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    static extern int sqlite3_value_int(sqlite3_value* v);

    /// <summary>
    /// The statement col reads from, which must be stepped onto a row before col is called.
    /// </summary>
    static sqlite3_stmt* source;
    static readonly Function column = (ctx, argc, argv) => Module1.resultFromColumn(ctx, source, sqlite3_value_int(argv[0]));
    static readonly Function append = AppendText;
    static readonly Final finalize = Module1.finalizeStrBuffer;

    // The aggregate's step, the host's part: it appends each value to the StrBuffer.
    static void AppendText(sqlite3_context* ctx, int argc, sqlite3_value** argv)
    {
        // Asks for 8 bytes of per-aggregate memory, which SQLite zero-fills on the first call, so
        // z starts null.
        StrBuffer* buffer = (StrBuffer*)Module1.sqlite3_aggregate_context(ctx, 8);
        int old = buffer->z == null ? 0 : new string(buffer->z).Length;
        int add = Module1.sqlite3_value_bytes(argv[0]);
        // Grows by the new bytes plus one for the NUL; for 'a', 'b', 'c' the sizes run 2, 3, 4.
        sbyte* z = (sbyte*)Module1.sqlite3_realloc(buffer->z, old + add + 1);
        Buffer.MemoryCopy(Module1.sqlite3_value_text(argv[0]), z + old, add, add);
        z[old + add] = 0;
        buffer->z = z;
    }

    static string[] Row(sqlite3* db, string sql)
    {
        sqlite3_stmt* st = SqliteTests.Prepare(db, sql);
        Assert.Equal(100, Module1.lorvilor_sqlite3_step(st));
        var row = new string[Module1.sqlite3_column_count(st)];
        for (int i = 0; i < row.Length; i++)
        {
            row[i] = FromUtf16(Module1.lorvilor_sqlite3_column_text16(st, i));
        }
        Module1.lorvilor_sqlite3_finalize(st);
        return row;
    }

    [Fact]
    public void ColumnsAndAggregateTextComeBackThroughTheHelpers()
    {
        sqlite3* db = SqliteTests.Open(":memory:");
        // 1 is SQLITE_UTF8. col gets only a scalar callback, and cat gets only step and final.
        Assert.Equal(0, sqlite3_create_function(db, Utf8("col"), 1, 1, null, column, null, null));
        Assert.Equal(0, sqlite3_create_function(db, Utf8("cat"), 1, 1, null, null, append, finalize));

        source = SqliteTests.Prepare(db, "SELECT 42, 2.5, 'txt', NULL");
        Assert.Equal(100, Module1.lorvilor_sqlite3_step(source));
        // Each column keeps its SQLite type: typeof reports integer, real, text and null, and the
        // NULL reads back as a null string.
        Assert.Equal(new[] { "42", "2.5", "txt", null, "integer", "real", "text", "null" },
            Row(db, "SELECT col(0), col(1), col(2), col(3), typeof(col(0)), typeof(col(1)), typeof(col(2)), typeof(col(3))"));

        // The three rows fold into "abc" in row order.
        Assert.Equal(new[] { "abc" }, Row(db, "SELECT cat(column1) FROM (VALUES('a'), ('b'), ('c'))"));

        sqlite3_stmt* st = source;
        // finalizeAndClear finalizes the statement and sets the caller's pointer to null.
        Assert.Equal(0, Module1.finalizeAndClear(&st));
        Assert.True(st == null);
        Module1.sqlite3_close(db);
    }
}
