// Stand-in for the C++/CLI runtime support that was linked into the original module (the
// default-domain initialization, the lock and the exit lists), written from Module1's callers.
using System;
using System.Runtime.InteropServices;
using CrtImplementationDetails;

internal enum __scrt_native_startup_state
{
    uninitialized,
    initializing,
    initialized
}

internal partial class Module1
{
    /// <summary>
    /// The number of app domains in which the module is loaded.
    /// </summary>
    internal static int domainCount;

    /// <summary>
    /// Set once the default domain's per-process initialization (its exit list) has run.
    /// </summary>
    internal static bool initializedPerProcess;

    /// <summary>
    /// Set once native startup has run, and nativeNeedsCexit when it must be undone with _cexit.
    /// This module has no native initializers, so neither is set here.
    /// </summary>
    internal static bool initializedNative;

    internal static bool nativeNeedsCexit;

    internal static bool domainFlag;

    /// <summary>
    /// The per-process exit list: its encoded begin and end, and its size in slots.
    /// </summary>
    internal static unsafe delegate*<void>* __onexitbegin_m;

    internal static unsafe delegate*<void>* __onexitend_m;

    internal static ulong __exit_list_size_m;

    /// <summary>
    /// No native DllMain runs in this module, so the reason is none of DllMain's (0 to 3).
    /// </summary>
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

    internal static __scrt_native_startup_state __scrt_current_native_startup_state;

    internal static unsafe void initializeModule(LanguageSupport* languageSupport)
    {
        isDefaultDomain = AppDomain.CurrentDomain.IsDefaultAppDomain();
        // The module has no native vtables to fix up and no native initializers.
        vtablesProgress = Progress.Finished;
        nativeProgress = Progress.Finished;
        if (needsDefaultDomainInitialization())
        {
            perProcessProgress = Progress.Started;
            initializeDefaultDomain(languageSupport);
            perProcessProgress = Progress.Finished;
        }
        perAppDomainProgress = Progress.Started;
        _initatexit_app_domain();
        perAppDomainProgress = Progress.Finished;
        initialized = 1;
        registerForUnloadEvents(languageSupport);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hasPerProcess()
    {
        // The per-process state is the exit list: it is still to set up while there is none.
        return __onexitbegin_m == null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool hasNative()
    {
        return false;
    }

    internal static void initializePerProcess()
    {
        if (!initializedPerProcess)
        {
            _initatexit_m();
            initializedPerProcess = true;
        }
    }

    internal static unsafe void uninitializeProcess()
    {
        uninitializeDefaultDomain(null);
    }

    internal static unsafe void allocateLockHandle(object value)
    {
        lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal static object getLockObject()
    {
        ValueType handle = getLockHandle();
        if (handle == null)
        {
            return null;
        }
        return ((GCHandle)handle).Target;
    }

    internal static unsafe void freeLockHandle()
    {
        ValueType handle = getLockHandle();
        if (handle != null)
        {
            ((GCHandle)handle).Free();
            lockHandle = null;
        }
    }

    internal static unsafe void _exit_callback()
    {
        runExitList(ref __onexitbegin_m, ref __onexitend_m, ref __exit_list_size_m);
    }

    internal static unsafe void _app_exit_callback()
    {
        runExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
    }

    /// <summary>
    /// Calls the entries of an exit list, last registered first, then frees the list and releases
    /// the lock reference taken when it was set up. The list pointers and the entries are stored
    /// encoded. A list never set up is left alone.
    /// </summary>
    internal static unsafe void runExitList(ref delegate*<void>* begin, ref delegate*<void>* end, ref ulong size)
    {
        if (begin == null)
        {
            return;
        }
        delegate*<void>* first = (delegate*<void>*)DecodePointer(begin);
        delegate*<void>* last = (delegate*<void>*)DecodePointer(end);
        while (last > first)
        {
            last = last - 1;
            delegate*<void> entry = (delegate*<void>)DecodePointer(*last);
            if (entry != null)
            {
                entry();
            }
        }
        Marshal.FreeHGlobal(new IntPtr(first));
        begin = null;
        end = null;
        size = 0;
        releaseLockReference();
    }
}
