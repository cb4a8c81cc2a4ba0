/*
 * Starts external commands and manages the engine program named by ini->enginePath. ExecCommand
 * splits a command line into program and arguments and runs it. When asked to wait, it copies the
 * combined output into a caller buffer and returns the exit code. engine_reinstall_scheduler runs
 * two schtasks command lines built from engineName through it in order, and terminateIfRunning
 * kills each process with that name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

internal partial class Module1
{
    internal static unsafe uint ExecCommand(initstruct* ini, char* cmd, char* workingDirI, char* res, uint resLen, int nowait, int currentuser, int hide, int isWDI)
    {
        // currentuser and isWDI choose a Windows session and account. Here the command runs as
        // the current user either way.
        string commandLine = new string(cmd).TrimStart();
        string program;
        string arguments;
        if (commandLine.StartsWith("\""))
        {
            int close = commandLine.IndexOf('"', 1);
            // For "a b" -x the closing quote is at index 4, which gives program a b and arguments
            // " -x". Without a closing quote, everything after the opening quote is the program.
            program = close < 0 ? commandLine.Substring(1) : commandLine.Substring(1, close - 1);
            arguments = close < 0 ? "" : commandLine.Substring(close + 1);
        }
        else
        {
            int space = commandLine.IndexOfAny(new[] { ' ', '\t' });
            program = space < 0 ? commandLine : commandLine.Substring(0, space);
            arguments = space < 0 ? "" : commandLine.Substring(space + 1);
        }
        // Output is redirected only when waiting, since only then is there a reader to drain the
        // pipes; redirection requires UseShellExecute to be false.
        var startInfo = new ProcessStartInfo(program, arguments.TrimStart())
        {
            WorkingDirectory = workingDirI == null ? Environment.CurrentDirectory : new string(workingDirI),
            UseShellExecute = false,
            CreateNoWindow = hide != 0,
            RedirectStandardOutput = nowait == 0,
            RedirectStandardError = nowait == 0
        };
        Process process;
        try
        {
            process = Process.Start(startInfo);
        }
        catch (Win32Exception)
        {
            // 2 is ERROR_FILE_NOT_FOUND.
            return 2;
        }
        using (process)
        {
            if (nowait != 0)
            {
                return 0;
            }
            // Both streams are read asynchronously before WaitForExit, so a child that fills one
            // pipe cannot block while the parent waits on it.
            Task<string> output = process.StandardOutput.ReadToEndAsync();
            Task<string> error = process.StandardError.ReadToEndAsync();
            process.WaitForExit();
            if (res != null && resLen > 0)
            {
                string text = output.Result + error.Result;
                // resLen counts characters including the terminator: resLen 5 with the text hello
                // world gives count 4, and res becomes hell followed by the terminator.
                int count = (int)Math.Min((uint)text.Length, resLen - 1);
                for (int i = 0; i < count; i++)
                {
                    res[i] = text[i];
                }
                res[count] = '\0';
            }
            return (uint)process.ExitCode;
        }
    }

    internal static unsafe string engineName(initstruct* ini)
    {
        return Path.GetFileNameWithoutExtension(new string(ini->enginePath));
    }

    internal static unsafe uint terminateIfRunning(initstruct* ini)
    {
        uint ended = 0;
        foreach (Process process in Process.GetProcessesByName(engineName(ini)))
        {
            using (process)
            {
                try
                {
                    process.Kill();
                    // A process is counted only after WaitForExit returns; one that has already
                    // ended makes Kill throw and is not counted.
                    process.WaitForExit();
                    ended = ended + 1;
                }
                catch (InvalidOperationException)
                {
                    // It ended by itself in the meantime.
                }
            }
        }
        return ended;
    }

    internal static unsafe int engine_reinstall_scheduler(initstruct* ini, char* res, uint reslen, int* asuser)
    {
        // The task starts the engine at logon. Deleting it first fails when there is none yet,
        // which is ignored.
        string name = engineName(ini);
        string user = asuser != null && *asuser != 0 ? Environment.UserName : "SYSTEM";
        fixed (char* deleteTask = "schtasks /Delete /TN " + name + " /F",
            createTask = "schtasks /Create /TN " + name + " /TR \"" + new string(ini->enginePath) + "\" /SC ONLOGON /RU " + user + " /F")
        {
            // Waiting (nowait 0) makes the delete finish before the create runs.
            ExecCommand(ini, deleteTask, null, null, 0, 0, 0, 1, 0);
            return (int)ExecCommand(ini, createTask, null, res, reslen, 0, 0, 1, 0);
        }
    }
}
