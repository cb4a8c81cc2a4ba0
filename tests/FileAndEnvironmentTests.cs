/*
 * Exercises the module's Windows-style file, directory, open, current-directory, environment,
 * time, string and message functions against the real file system and process state. The file,
 * directory and environment calls are expected to return nonzero on success and zero on failure.
 * When a buffer is too small, the length queries return the size needed including the NUL.
 */
using System;
using System.IO;
using Xunit;
using static TestText;

[Collection("Module1")]
public unsafe class FileAndEnvironmentTests
{
    [Fact]
    public void CopyAndDeleteFiles()
    {
        string source = TempPath(".txt"), target = TempPath(".txt"), dir = TempPath("");
        File.WriteAllText(source, "first");
        File.WriteAllText(target, "old");
        fixed (char* s = source, t = target, d = dir)
        {
            Assert.Equal(1, Module1.fileExists(s));
            // A nonzero third argument refuses to overwrite, so the call returns 0 and the target
            // keeps "old"; with 0 it overwrites.
            Assert.Equal(0, Module1.CopyFile(s, t, 1));
            Assert.Equal("old", File.ReadAllText(target));
            Assert.NotEqual(0, Module1.CopyFile(s, t, 0));
            Assert.Equal("first", File.ReadAllText(target));

            Assert.NotEqual(0, Module1.DeleteFile(t));
            Assert.Equal(0, Module1.fileExists(t));
            // Deleting a file that is already gone fails with 0.
            Assert.Equal(0, Module1.DeleteFile(t));
            Assert.NotEqual(0, Module1.MilitaryDeleteFile(s));
            Assert.False(File.Exists(source));

            Assert.NotEqual(0, Module1.CreateDirectory(d, null));
            Assert.Equal(1, Module1.fileExists(d));
            // Creating a directory that already exists fails.
            Assert.Equal(0, Module1.CreateDirectory(d, null));
        }
        File.WriteAllText(target, "x");
        fixed (byte* t = Utf8(target))
        {
            // militaryunlink takes a UTF-8 path and returns 0 or -1 in C style.
            Assert.Equal(0, Module1.militaryunlink((sbyte*)t));
            Assert.Equal(-1, Module1.militaryunlink((sbyte*)t));
        }
        Assert.False(File.Exists(target));
    }

    [Fact]
    public void OpenTranslatesWindowsFlags()
    {
        string path = TempPath(".txt");
        File.WriteAllText(path, "abc");
        fixed (byte* p = Utf8(path), missing = Utf8(path + ".new"))
        {
            // 0x8000 is _O_BINARY. Opening an existing file succeeds, while a missing file opened
            // without a create flag gives -1.
            int fd = Module1.wsbuopen((sbyte*)p, 0x8000, 0);
            Assert.True(fd >= 0);
            Assert.Equal(0, Module1._close(fd));
            Assert.Equal(-1, Module1.wsbuopen((sbyte*)missing, 0x8000, 0));

            // _O_CREAT (0x100) with _O_WRONLY (0x1) creates the missing file. Adding _O_EXCL
            // (0x400) makes the next open fail, since the file now exists.
            fd = Module1.wsbuopen((sbyte*)missing, 0x8000 | 0x100 | 0x1, 0);
            Assert.True(fd >= 0);
            Assert.Equal(0, Module1._close(fd));
            Assert.True(File.Exists(path + ".new"));
            Assert.Equal(-1, Module1.wsbuopen((sbyte*)missing, 0x100 | 0x400 | 0x1, 0));
        }
    }

    [Fact]
    public void CurrentDirectoryAndEnvironmentFollowWindowsRules()
    {
        string dir = Directory.CreateDirectory(TempPath("-dir")).FullName;
        string before = Environment.CurrentDirectory;
        char* buf = stackalloc char[1024];
        try
        {
            fixed (char* d = dir)
            {
                Assert.NotEqual(0, Module1.SetCurrentDirectory(d));
            }
            // With room, the length without the NUL comes back. Given only 3 chars, it returns the
            // size needed, dir.Length + 1.
            Assert.Equal((uint)dir.Length, Module1.GetCurrentDirectory(1024, buf));
            Assert.Equal(dir, new string(buf));
            Assert.Equal((uint)dir.Length + 1, Module1.GetCurrentDirectory(3, buf));
        }
        finally
        {
            // Restores the process directory, which every test shares.
            Environment.CurrentDirectory = before;
        }

        fixed (char* name = "M1_TEST_VARIABLE", value = "wert-é")
        {
            Assert.NotEqual(0, Module1.SetEnvironmentVariable(name, value));
            // Six chars come back; with a 4-char buffer the size needed including the NUL, 7, is
            // returned.
            Assert.Equal(6u, Module1.GetEnvironmentVariable(name, buf, 1024));
            Assert.Equal("wert-é", new string(buf));
            Assert.Equal(7u, Module1.GetEnvironmentVariable(name, buf, 4));
            // A null value removes the variable, so the next lookup returns 0.
            Assert.NotEqual(0, Module1.SetEnvironmentVariable(name, null));
            Assert.Equal(0u, Module1.GetEnvironmentVariable(name, buf, 1024));
        }
    }

    [Fact]
    public void TimeStringsAndMessages()
    {
        long stored;
        // time64 both returns the current time and stores it through the pointer.
        long now = Module1.time64(&stored);
        Assert.Equal(now, stored);
        Assert.InRange(now, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 2, DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 2);

        fixed (char* s = "find the needle here", sub = "needle", none = "pin")
        {
            Assert.Equal("needle here", new string(Module1.wcsstr(s, sub)));
            Assert.True(Module1.wcsstr(s, none) == null);
        }
        fixed (byte* p = Utf8("dir/sub/file.txt"))
        {
            Assert.Equal("/file.txt", FromUtf8(Module1.strrchr((sbyte*)p, '/')));
            Assert.True(Module1.strrchr((sbyte*)p, '#') == null);
        }

        char* buf = stackalloc char[256];
        // 0x1000 is FORMAT_MESSAGE_FROM_SYSTEM. Code 2 is expected to read as the "No such file or
        // directory" text, and the return counts the chars written.
        uint written = Module1.FormatMessage(0x1000, null, 2, 0, buf, 256, null);
        Assert.Equal((uint)new string(buf).Length, written);
        Assert.StartsWith("No such file or directory", new string(buf));
    }
}
