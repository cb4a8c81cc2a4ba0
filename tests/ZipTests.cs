/*
 * Tests Module1's zip writer against three targets: a named file, a file handle the caller opened,
 * and a fixed memory block. Each test creates an HZIP__ handle, writes through its zip member,
 * destroys it, and then checks the bytes that arrived, which are exactly the written text with
 * nothing added around it.
 */
using System.IO;
using System.Text;
using Xunit;
using static TestText;

[Collection("Module1")]
public unsafe class ZipTests
{
    /// <summary>
    /// Pins the ASCII bytes of text and passes text.Length as the count, which matches the byte
    /// count because ASCII gives one byte per character. It returns whatever count writeToZip
    /// reports.
    /// </summary>
    static uint Write(TZip* zip, string text)
    {
        fixed (byte* p = Encoding.ASCII.GetBytes(text))
        {
            return Module1.writeToZip(zip, (sbyte*)p, (uint)text.Length);
        }
    }

    [Fact]
    public void ZipToAFileHoldsTheWritesInOrder()
    {
        string path = TempPath(".zip");
        HZIP__* hz;
        fixed (char* name = path)
        {
            hz = Module1.CreateZip(name, null);
        }
        Assert.True(Module1.IsZipHandleZ(hz));
        Assert.Equal(5u, Write(hz->zip, "first"));
        Assert.Equal(6u, Write(hz->zip, "second"));
        // An empty write reports 0 bytes.
        Assert.Equal(0u, Write(hz->zip, ""));
        Module1.destroyZip(hz->zip, 1);
        Assert.Equal("firstsecond", File.ReadAllText(path));
    }

    [Fact]
    public void ZipToACallersHandleLeavesItOpen()
    {
        string path = TempPath(".zip");
        void* file;
        fixed (char* name = path)
        {
            // The test opens this handle itself, so the test also owns closing it.
            file = Module1.CreateFileW(name, 0x40000000, 0, null, 2, 0x80, null);
        }
        HZIP__* hz = Module1.CreateZipHandle(file, null);
        Assert.True(Module1.IsZipHandleZ(hz));
        Assert.Equal(4u, Write(hz->zip, "zip;"));
        // After destroyZip, the handle can still be written and closed, so destroying the zip
        // leaves a caller's handle open, and later writes land after "zip;".
        Module1.destroyZip(hz->zip, 1);
        uint written;
        fixed (byte* p = Encoding.ASCII.GetBytes("after"))
        {
            Assert.NotEqual(0, Module1.WriteFile(file, p, 5, &written, null));
        }
        Assert.NotEqual(0, Module1.CloseHandle(file));
        Assert.Equal("zip;after", File.ReadAllText(path));
    }

    [Fact]
    public void ZipToMemoryFillsTheBlockAndRefusesWhatDoesNotFit()
    {
        byte[] block = new byte[8];
        fixed (byte* b = block, p = Encoding.ASCII.GetBytes("abcdefgh"))
        {
            // The block holds 8 bytes, and "abc" uses 3 of them, which leaves 5.
            HZIP__* hz = Module1.CreateZip(b, 8, null);
            Assert.True(Module1.IsZipHandleZ(hz));
            Assert.Equal(3u, Write(hz->zip, "abc"));

            uint size = 6;
            // A 6-byte write does not fit the 5 bytes left, so it writes nothing, returns 0 and
            // leaves size at 6 rather than filling the block partway.
            Assert.Equal(0u, Module1.writeAndClearSize(hz->zip, (sbyte*)p, &size));
            Assert.Equal(6u, size);
            size = 2;
            // "de" fits, so 2 is returned and size is cleared to 0, and 3 bytes remain.
            Assert.Equal(2u, Module1.writeAndClearSize(hz->zip, (sbyte*)p + 3, &size));
            Assert.Equal(0u, size);

            var state = new TState { zip = hz->zip };
            // writeState reaches the same zip through a TState and writes "fgh", which fills all 8
            // bytes, so the next 1-byte write returns 0.
            Assert.Equal(3u, Module1.writeState(&state, (sbyte*)p + 5, 3));
            Assert.Equal(0u, Write(hz->zip, "x"));
            Module1.destroyZip(hz->zip, 1);

            // A zero-size block and a null block each give no handle.
            Assert.True(Module1.CreateZip(b, 0, null) == null);
            Assert.True(Module1.CreateZip(null, 8, null) == null);
        }
        // The pieces "abc", "de" and "fgh" were taken from offsets 0, 3 and 5, so together they
        // spell out the source.
        Assert.Equal("abcdefgh", Encoding.ASCII.GetString(block));

        Assert.False(Module1.IsZipHandleZ(null));
        fixed (char* name = TempPath("/missing/out.zip"))
        {
            Assert.True(Module1.CreateZip(name, null) == null);
        }
    }
}
