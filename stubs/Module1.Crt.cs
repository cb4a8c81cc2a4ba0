// Stand-in for the C++/CLI runtime support that was linked into the original module (the
// default-domain initialization, the lock and the exit lists), written from Module1's callers.
using System;
using CrtImplementationDetails;

internal enum __scrt_native_startup_state
{
    uninitialized,
    initializing,
    initialized
}

internal partial class Module1
{
    internal static int dno;

    internal static bool dnn;

    internal static bool dnt;

    internal static bool dnq;

    internal static bool dnl;

    internal static unsafe delegate*<void>* dpo;

    internal static unsafe delegate*<void>* dps;

    internal static ulong dpp;

    internal static int __scrt_native_dllmain_reason;

    internal static __scrt_native_startup_state __scrt_current_native_startup_state;

    internal static unsafe void eck(LanguageSupport* languageSupport)
    {
        throw new NotImplementedException("issue 4");
    }

    internal static bool ebs()
    {
        throw new NotImplementedException("issue 4");
    }

    internal static bool ebt()
    {
        throw new NotImplementedException("issue 4");
    }

    internal static void ebw()
    {
        throw new NotImplementedException("issue 4");
    }

    internal static void ecn()
    {
        throw new NotImplementedException("issue 4");
    }

    internal static void ecz(object value)
    {
        throw new NotImplementedException("issue 4");
    }

    internal static object eda()
    {
        throw new NotImplementedException("issue 4");
    }

    internal static void edb()
    {
        throw new NotImplementedException("issue 4");
    }

    internal static void _exit_callback()
    {
        throw new NotImplementedException("issue 4");
    }

    internal static void _app_exit_callback()
    {
        throw new NotImplementedException("issue 4");
    }
}
