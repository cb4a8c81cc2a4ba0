using System;

internal partial class Module1
{
    internal static unsafe uint ExecCommand(initstruct* ini, char* cmd, char* workingDirI, char* res, uint resLen, int nowait, int currentuser, int hide, int isWDI)
    {
        throw new NotImplementedException("issue 7");
    }

    internal static unsafe uint terminateIfRunning(initstruct* ini)
    {
        throw new NotImplementedException("issue 7");
    }

    internal static unsafe int engine_reinstall_scheduler(initstruct* ini, char* res, uint reslen, int* asuser)
    {
        throw new NotImplementedException("issue 7");
    }
}
