/*
 * Runs commands through Module1.ExecCommand and checks their exit codes, captured output, working
 * directory, no-wait mode and missing programs. It then checks engine_taskkillEngine against a
 * live process and engine_install_scheduler against a stub schtasks. The scheduler test puts that
 * stub first on PATH and reads the task line it writes to the file named by SCHTASKS_FILE, then
 * restores both variables.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;
using static TestText;

[Collection("Module1")]
public unsafe class CommandTests
{
    /// <summary>
    /// Pins the strings and the result buffer so their addresses stay fixed during the native call;
    /// a null result array passes a capacity of zero.
    /// </summary>
    static uint Exec(string cmd, string dir, char[] res, int nowait = 0)
    {
        fixed (char* c = cmd, d = dir, r = res)
        {
            return Module1.ExecCommand(null, null, c, d, r, res == null ? 0 : (uint)res.Length, nowait, 0, 1, 0);
        }
    }

    /// <summary>
    /// Reads up to the first NUL, so the module must NUL-terminate the output inside the array.
    /// </summary>
    static string Text(char[] res) => new string(res, 0, Array.IndexOf(res, '\0'));

    [Fact]
    public void CommandsRunAndReportTheirOutput()
    {
        var res = new char[256];
        Assert.Equal(3u, Exec("sh -c \"echo out; echo err >&2; exit 3\"", null, res));
        Assert.Equal("out\nerr\n", Text(res));
        var small = new char[4];
        // With a 4-char buffer, the output "truncated\n" keeps only "tru" and the last slot holds
        // the NUL.
        Assert.Equal(0u, Exec("\"/bin/echo\" truncated", null, small));
        Assert.Equal("tru", Text(small));

        string dir = Directory.CreateDirectory(TempPath("-cwd")).FullName;
        Assert.Equal(0u, Exec("pwd", dir, res));
        Assert.Equal(dir + "\n", Text(res));

        var clock = Stopwatch.StartNew();
        // With nowait set, a 5-second sleep must return 0 in under 3 seconds.
        Assert.Equal(0u, Exec("sleep 5", null, res, 1));
        Assert.True(clock.ElapsedMilliseconds < 3000);
        // A program that cannot be found is expected to yield 2.
        Assert.Equal(2u, Exec("no-such-program-here --flag", null, res));
    }

    [Fact]
    public void TaskkillEndsTheRunningEngine()
    {
        // A unique name lets the kill find only this process, which is a copy of sleep running
        // under that name.
        string name = "m1e" + Guid.NewGuid().ToString("N").Substring(0, 10);
        string engine = Path.Combine(Directory.CreateDirectory(TempPath("-engine")).FullName, name);
        File.Copy("/bin/sleep", engine);
        Process running = Process.Start(engine, "60");
        Assert.False(running.HasExited);
        // The path given carries .exe while the running file has none, and the kill must still
        // find the process. The second call has nothing left to end and returns 0.
        fixed (char* path = engine + ".exe")
        {
            var ini = new initstruct { enginePath = path };
            Assert.Equal(1, Module1.engine_taskkillEngine(&ini));
            Assert.True(running.WaitForExit(5000));
            Assert.Equal(0, Module1.engine_taskkillEngine(&ini));
        }
    }

    [Fact]
    public void InstallingTheSchedulerReplacesTheEnginesTask()
    {
        string stubs = typeof(CommandTests).Assembly.Location;
        // Walks up from the test assembly's location until it reaches a directory holding
        // stubs/schtasks.
        while (!File.Exists(Path.Combine(stubs, "stubs", "schtasks")))
        {
            stubs = Path.GetDirectoryName(stubs);
        }
        string tasks = TempPath(".tasks"), path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", Path.Combine(stubs, "stubs") + ":" + path);
        Environment.SetEnvironmentVariable("SCHTASKS_FILE", tasks);
        var res = new char[512];
        try
        {
            fixed (char* engine = "/opt/engine dir/m1engine.exe", r = res)
            {
                var ini = new initstruct { enginePath = engine };
                Assert.Equal(0, Module1.engine_install_scheduler(&ini, r, 512, null));
                Assert.Contains("m1engine", Text(res));
                Assert.Equal(new[] { "m1engine\t/opt/engine dir/m1engine.exe\tONLOGON\tSYSTEM" }, File.ReadAllLines(tasks));

                // With the as-user flag set, the task is registered again under the current user
                // name instead of SYSTEM, and it replaces the earlier line.
                int asuser = 1;
                Assert.Equal(0, Module1.engine_install_scheduler(&ini, r, 512, &asuser));
                Assert.Equal(new[] { "m1engine\t/opt/engine dir/m1engine.exe\tONLOGON\t" + Environment.UserName }, File.ReadAllLines(tasks));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
            Environment.SetEnvironmentVariable("SCHTASKS_FILE", null);
        }
    }
}
