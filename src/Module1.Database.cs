using System;

internal partial class Module1
{
    internal static unsafe int InternalExecDBSQL(sqlite3* sqldb, char* statement, int stat_len, int silent)
    {
        throw new NotImplementedException("issue 5");
    }

    internal static unsafe int internal_openVaultDB(char* fName, inidbstruct* idb, int dbjournal, int conservememory)
    {
        throw new NotImplementedException("issue 5");
    }

    internal static unsafe int internal_openFSDB(char* fName, inidbstruct* idb, int dbjournal, int conservememory)
    {
        throw new NotImplementedException("issue 5");
    }
}
