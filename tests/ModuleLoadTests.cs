/*
 * Checks the module's load-time state and its teardown: the initialized flags, the
 * reference-counted lock, the two encoded exit lists, handle text, load exceptions and
 * token-to-pointer resolution. Tests that drop the lock or unload the module restore them before
 * returning, because later tests in the shared collection expect a loaded module. Reload replays
 * the initializer's steps for that purpose.
 */
using System;
using System.Reflection;
using CrtImplementationDetails;
using Xunit;

[Collection("Module1")]
public unsafe class ModuleLoadTests
{
    /// <summary>
    /// Counts how often CountExit runs across both exit lists.
    /// </summary>
    static int exitCalls;

    static void CountExit() => exitCalls++;

    // Loads the module again, as its initializer does, after a test has unloaded it.
    static void Reload()
    {
        Module1.resetUninitialized();
        LanguageSupport languageSupport;
        Module1.constructLanguageSupport(&languageSupport);
        Module1.initializeLanguageSupport(&languageSupport);
        Module1.destroyLanguageSupport(&languageSupport);
    }

    [Fact]
    public void TouchingTheModuleLoadsIt()
    {
        // The first call into Module1 triggers its load, and the asserts below read the state that
        // load left.
        Assert.Equal(0, Module1.HRESULT_FROM_WIN32(0));
        Assert.Equal(1, Module1.initialized);
        Assert.True(Module1.isDefaultDomain);
        Assert.True(Module1.isLockAvailable());
        // The per-module list must start empty, with begin equal to end, and both lists have room
        // for 32 entries.
        Assert.True(Module1.__onexitbegin_m != null && Module1.__onexitbegin_m == Module1.__onexitend_m && Module1.__exit_list_size_m == 32);
        Assert.True(Module1.__onexitbegin_app_domain != null && Module1.__exit_list_size_app_domain == 32);
        Assert.Equal(Progress.Finished, Module1.perProcessProgress);
        Assert.Equal(Progress.Finished, Module1.perAppDomainProgress);
        Assert.True(Module1.__scrt_is_safe_for_managed_code());
    }

    [Fact]
    public void TheLastLockReferenceFreesTheLock()
    {
        // Releases every reference the module holds, so the count reaches zero and the lock handle
        // is freed.
        int references = Module1.lockReferenceCount;
        Assert.True(Module1.tryEnterLock());
        Assert.True(Module1.tryExitLock());
        for (int i = 0; i < references; i++)
        {
            Module1.releaseLockReference();
        }
        Assert.True(Module1.lockHandle == null);
        Assert.False(Module1.isLockAvailable());
        Assert.False(Module1.tryEnterLock());
        Assert.Null(Module1.getLockHandle());

        // One reference brings the lock back, and the loop restores the original count that later
        // tests rely on.
        Module1.addLockReference();
        Assert.Equal(1, Module1.lockReferenceCount);
        Assert.True(Module1.tryEnterLock());
        Assert.True(Module1.tryExitLock());
        for (int i = 1; i < references; i++)
        {
            Module1.addLockReference();
        }
    }

    [Fact]
    public void HandleTextRoundTrips()
    {
        pb handle;
        Module1.allocateHandle(&handle);
        Module1.setHandleText(&handle, "stage text");
        Assert.Equal("stage text", Module1.getHandleText(&handle));
        Module1.freeHandle(&handle);
        // freeHandle resets the handle field to 0.
        Assert.Equal(0, handle.handle);
    }

    // Registers CountExit at the end of an exit list, encoded as the list keeps its entries.
    static void Place(ref delegate*<void>* end)
    {
        // Decoding end gives the first free slot. The entry written there is encoded too, and the
        // advanced end is encoded again before it is stored.
        void** slot = (void**)Module1.DecodePointer(end);
        *slot = Module1.EncodePointer((delegate*<void>)&CountExit);
        end = (delegate*<void>*)Module1.EncodePointer(slot + 1);
    }

    [Fact]
    public void DomainUnloadRunsTheExitListsOnce()
    {
        exitCalls = 0;
        Place(ref Module1.__onexitend_app_domain);
        Place(ref Module1.__onexitend_m);

        // Unloading runs one entry from each list, so exitCalls reaches 2, and frees both lists
        // and the lock. The domain count drops to 0, and a second unload finds nothing left to
        // run.
        Module1.domainUnload(null, EventArgs.Empty);
        Assert.Equal(2, exitCalls);
        Assert.True(Module1.__onexitbegin_m == null && Module1.__onexitbegin_app_domain == null);
        Assert.False(Module1.isLockAvailable());
        Assert.Equal(0, Module1.domainCount);
        Module1.domainUnload(null, EventArgs.Empty);
        Assert.Equal(2, exitCalls);

        // Reload rebuilds the lists and restores the domain count for the tests that follow.
        Reload();
        Assert.True(Module1.__onexitbegin_m != null && Module1.__onexitbegin_app_domain != null);
        Assert.Equal(1, Module1.domainCount);
    }

    [Fact]
    public void LoadExceptionsCarryTheirCauses()
    {
        var inner = new InvalidOperationException("inner");
        var nested = new ArgumentException("nested");
        var plain = Assert.Throws<ModuleLoadException>(() => Module1.throwModuleLoadException("load failed"));
        Assert.Equal("load failed", plain.Message);
        var wrapped = Assert.Throws<ModuleLoadException>(() => Module1.throwModuleLoadException("load failed", inner));
        Assert.Same(inner, wrapped.InnerException);
        var both = Assert.Throws<ModuleLoadExceptionHandlerException>(() => Module1.throwNestedModuleLoadException(inner, nested));
        Assert.Same(inner, both.InnerException);
        Assert.Same(nested, both.NestedException);
    }

    [Fact]
    public void FunctionPointerFromAMethodToken()
    {
        MethodInfo method = typeof(Module1).GetMethod("HRESULT_FROM_WIN32", BindingFlags.NonPublic | BindingFlags.Static);
        // The method's metadata token goes in the pointer's place, and the resolved pointer must
        // equal the runtime's function pointer for that method.
        var pointer = Module1.resolveFunctionPointer((delegate*<void*>)(nint)method.MetadataToken);
        Assert.Equal(method.MethodHandle.GetFunctionPointer(), (IntPtr)pointer);
    }
}
