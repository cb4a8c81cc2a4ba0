/*
 * Declares the class's native entry points into the Windows API, the C runtime, the SQLite library
 * and the C++ runtime, and builds small managed helpers on top of them. SQLite calls go through
 * wrappers that retry while the library reports busy, locked, read-only or I/O-error codes, and
 * that turn a caught exception into a negative code of their own. Every memory helper allocates
 * zero-filled blocks on the process heap, and the zip, file and environment helpers forward to
 * native functions. Module startup counts each domain in domainCount and keeps its failure text in
 * a GCHandle slot. Unload or a failed startup decrements that count, and the call that reaches
 * zero also uninitializes the process.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Security;
using System.Threading;
using CrtImplementationDetails;

internal partial class Module1
{
    /// <summary>
    /// Set to 1 by the first domainUnload call that gets past its Interlocked.Exchange, so later
    /// unload events see 1 and do nothing; resetUninitialized puts it back to 0.
    /// FixedAddressValueType keeps this static at one address for its whole lifetime, which lets
    /// native code hold a pointer to it.
    /// </summary>
    [FixedAddressValueType]
    internal static int uninitialized;

    /// <summary>
    /// Stage marker for native initialization, and resetNativeProgress sets it back to
    /// Progress.NotStarted. Like every field here, it is a FixedAddressValueType static, so its
    /// address does not move while it is in use.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress nativeProgress;

    /// <summary>
    /// Stage marker for vtable setup, which resetVtablesProgress returns to Progress.NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress vtablesProgress;

    /// <summary>
    /// domainUnload does its work only while this is nonzero, so clearing it through
    /// resetInitialized makes any later unload event a no-op until it is set again.
    /// </summary>
    [FixedAddressValueType]
    internal static int initialized;

    /// <summary>
    /// Holds whether the current domain is the default one; resetDefaultDomainFlag clears it to
    /// false.
    /// </summary>
    [FixedAddressValueType]
    internal static bool isDefaultDomain;

    /// <summary>
    /// Stage marker for per-process initialization; resetPerProcessProgress returns it to
    /// Progress.NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress perProcessProgress;

    /// <summary>
    /// Stage marker for per-app-domain initialization; resetPerAppDomainProgress returns it to
    /// Progress.NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress perAppDomainProgress;

    /// <summary>
    /// End of the app-domain exit list. _initatexit_app_domain sets it equal to the begin pointer,
    /// so a fresh list holds no entries. Both pointers are stored as EncodePointer results and have
    /// to pass through DecodePointer before they can be dereferenced.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Raw GCHandle value for the object that enterLock and exitLock lock on, with null meaning
    /// there is no lock object. getLockHandle rebuilds a GCHandle from it, and setLockObject zeroes
    /// it before a new object is stored.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* lockHandle;

    /// <summary>
    /// Number of current holders of the lock object. addLockReference restarts it at 0 whenever it
    /// creates a new object and then increments it, so the first holder makes it 1.
    /// removeLockReference frees the handle when the count falls back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockReferenceCount;

    /// <summary>
    /// Capacity of the app-domain exit list in entries. _initatexit_app_domain sets it to 32, which
    /// is how many 8-byte function pointers fit in the 256-byte block it allocates.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    /// <summary>
    /// Start of the app-domain exit list, stored encoded. _initatexit_app_domain points it at a
    /// freshly allocated 256-byte block.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// EncodePointer and DecodePointer are inverses. A value passed through EncodePointer is usable
    /// as a pointer again only after DecodePointer in the same process, which is why the exit-list
    /// pointers kept here are never dereferenced directly.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public static extern unsafe void* DecodePointer(void* _Ptr);

    /// <summary>
    /// Called by _initatexit_m and _initatexit_app_domain on each newly allocated exit-list block
    /// before its address is stored in a static.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [SecurityCritical]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    /// <summary>
    /// The A-suffixed file calls take paths in the ANSI code page as sbyte*, unlike the W forms
    /// further down, which take UTF-16 char*. Like the other KERNEL32 and UCRT imports here, they
    /// set SetLastError, so Marshal.GetLastWin32Error reports the error from the most recent such
    /// call.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "MoveFileA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MoveFileA(sbyte* p0, sbyte* p1);

    [DllImport("KERNEL32.dll", EntryPoint = "DeleteFileA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DeleteFileA(sbyte* p0);

    /// <summary>
    /// Fills the structure with the current local wall-clock time; GetSystemTime further down gives
    /// the same fields in UTC.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "GetLocalTime", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void GetLocalTime(_SYSTEMTIME* p0);

    /// <summary>
    /// Imported under a different managed name so that the strrchr wrapper in this class can carry
    /// the C name itself.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "strrchr", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* strrchrNative(sbyte* p0, int p1);

    /// <summary>
    /// The sqlite3 imports return the library's own result codes and are declared without
    /// SetLastError. sqlite3_prepare16_v2 reads UTF-16 SQL, its length argument counts bytes rather
    /// than characters, and a negative length reads up to the first nul.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_prepare16_v2(sqlite3* p0, void* p1, int p2, sqlite3_stmt** p3, void** p4);

    /// <summary>
    /// Opens a database whose file name is given in UTF-16. The new connection handle is written
    /// through p1.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_open16(void* p0, sqlite3** p1);

    /// <summary>
    /// Returns a static version string owned by the library, which must not be freed.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* sqlite3_libversion();

    /// <summary>
    /// Returns 0 when the path allows the requested access mode and -1 otherwise, setting errno.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "_access", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _access(sbyte* p0, int p1);

    [DllImport("ucrtbase.dll", EntryPoint = "_isatty", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _isatty(int p0);

    /// <summary>
    /// Returns a pointer into the C runtime's own environment copy, or null when the variable is
    /// unset; the caller must not free it.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "getenv", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* getenv(sbyte* p0);

    /// <summary>
    /// Returns nonzero when the text ends with a complete SQL statement, that is, one closed by a
    /// semicolon outside any string or comment.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_complete(sbyte* p0);

    /// <summary>
    /// Installs a busy handler on the connection that keeps sleeping and retrying for up to p1
    /// milliseconds in total before a locked database yields a busy code.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_busy_timeout(sqlite3* p0, int p1);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void sqlite3_free_table(sbyte** p0);

    /// <summary>
    /// Results come back as one array holding the column names followed by the row values. That
    /// array is released with sqlite3_free_table, and an error message written through p5 is
    /// released with sqlite3_free.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_get_table(sqlite3* p0, sbyte* p1, sbyte*** p2, int* p3, int* p4, sbyte** p5);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int sqlite3_sleep(int p0);

    /// <summary>
    /// strncpy writes no nul terminator when the source is at least p2 bytes long, so the
    /// destination is then not a terminated string.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "strncpy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* strncpy(sbyte* p0, sbyte* p1, ulong p2);

    /// <summary>
    /// Works only after sqlite3_enable_load_extension has switched loading on for the connection.
    /// An error message written through p3 is released with sqlite3_free.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_load_extension(sqlite3* p0, sbyte* p1, sbyte* p2, sbyte** p3);

    /// <summary>
    /// Returns a statement to its initial state so it can be stepped again. Bound values stay in
    /// place; sqlite3_clear_bindings removes them.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_reset(sqlite3_stmt* p0);

    [DllImport("ucrtbase.dll", EntryPoint = "fclose", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fclose(_iobuf* p0);

    /// <summary>
    /// Returns null on failure, and every stream it opens has to be closed with fclose.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "fopen", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe _iobuf* fopen(sbyte* p0, sbyte* p1);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_column_count(sqlite3_stmt* p0);

    /// <summary>
    /// Backup works in three calls: sqlite3_backup_init pairs a source and a destination database,
    /// sqlite3_backup_step copies p1 pages per call (-1 copies them all), and sqlite3_backup_finish
    /// releases the backup object whatever the outcome.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_backup_finish(sqlite3_backup* p0);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_backup_step(sqlite3_backup* p0, int p1);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sqlite3_backup* sqlite3_backup_init(sqlite3* p0, sbyte* p1, sqlite3* p2, sbyte* p3);

    /// <summary>
    /// The narrow character tests and tolower take an int that must be EOF or a value representable
    /// as unsigned char. A negative sbyte widened to int falls outside that range.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "isspace", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int isspace(int p0);

    [DllImport("ucrtbase.dll", EntryPoint = "tolower", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int tolower(int p0);

    [DllImport("ucrtbase.dll", EntryPoint = "atoi", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int atoi(sbyte* p0);

    /// <summary>
    /// A nonzero p1 permits sqlite3_load_extension on this connection, and zero forbids it again.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_enable_load_extension(sqlite3* p0, int p1);

    /// <summary>
    /// The returned message belongs to the connection and stays valid only until the next call on
    /// it; sqlite3_errcode gives the matching numeric code.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* sqlite3_errmsg(sqlite3* p0);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_errcode(sqlite3* p0);

    /// <summary>
    /// Runs atexit handlers, flushes C streams and ends the process; it does not return.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "exit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void exit(int p0);

    [DllImport("ucrtbase.dll", EntryPoint = "isalnum", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int isalnum(int p0);

    [DllImport("ucrtbase.dll", EntryPoint = "isalpha", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int isalpha(int p0);

    [DllImport("ucrtbase.dll", EntryPoint = "putc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int putc(int p0, _iobuf* p1);

    [DllImport("ucrtbase.dll", EntryPoint = "isprint", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int isprint(int p0);

    [DllImport("ucrtbase.dll", EntryPoint = "fputc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fputc(int p0, _iobuf* p1);

    /// <summary>
    /// Blocks from malloc, calloc and realloc are released through this free; freeCvec relies on
    /// that pairing.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void free(void* p0);

    [DllImport("ucrtbase.dll", EntryPoint = "fgets", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* fgets(sbyte* p0, int p1, _iobuf* p2);

    /// <summary>
    /// realloc may move the block. On failure it returns null and leaves the old block valid.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "realloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* realloc(void* p0, ulong p1);

    [DllImport("ucrtbase.dll", EntryPoint = "malloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* malloc(ulong p0);

    [DllImport("ucrtbase.dll", EntryPoint = "fflush", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fflush(_iobuf* p0);

    /// <summary>
    /// In the Universal C Runtime, indexes 0, 1 and 2 return stdin, stdout and stderr.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "__acrt_iob_func", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe _iobuf* __acrt_iob_func(uint p0);

    [DllImport("ucrtbase.dll", EntryPoint = "isdigit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int isdigit(int p0);

    /// <summary>
    /// Closing fails with a busy code while statements on the connection are still unfinalized.
    /// Passing null does nothing.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_close(sqlite3* p0);

    /// <summary>
    /// Like sqlite3_open16, but the file name is UTF-8.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_open(sbyte* p0, sqlite3** p1);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void sqlite3_result_error_nomem(sqlite3_context* p0);

    /// <summary>
    /// Memory from sqlite3_malloc and sqlite3_realloc belongs to SQLite's allocator and goes back
    /// through sqlite3_free, never through the process-heap helpers in this class.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* sqlite3_realloc(void* p0, int p1);

    [DllImport("ucrtbase.dll", EntryPoint = "strncmp", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strncmp(sbyte* p0, sbyte* p1, ulong p2);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_value_bytes(sqlite3_value* p0);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe byte* sqlite3_value_text(sqlite3_value* p0);

    /// <summary>
    /// On its first call for an aggregate, this allocates p1 zero-filled bytes and returns the same
    /// block on every later call for that aggregate.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* sqlite3_aggregate_context(sqlite3_context* p0, int p1);

    /// <summary>
    /// Registers a virtual table module under a name on the connection. freeVtab and bestIndex in
    /// this class have the shapes of such a module's callbacks.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_create_module(sqlite3* p0, sbyte* p1, sqlite3_module* p2, void* p3);

    /// <summary>
    /// The legacy prepare call; after a schema change, its statements report a generic error from
    /// sqlite3_step, whereas statements from sqlite3_prepare_v2 re-prepare themselves.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_prepare(sqlite3* p0, sbyte* p1, int p2, sqlite3_stmt** p3, sbyte** p4);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_column_int(sqlite3_stmt* p0, int p1);

    [DllImport("ucrtbase.dll", EntryPoint = "_wassert", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _wassert(char* p0, char* p1, uint p2);

    /// <summary>
    /// The wrappers below call sqlite3_step again after a busy or locked result, which resumes the
    /// same statement.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_step(sqlite3_stmt* p0);

    /// <summary>
    /// The returned UTF-8 pointer is owned by the statement and stays valid only until the next
    /// step, reset or finalize on it.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe byte* sqlite3_column_text(sqlite3_stmt* p0, int p1);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe double sqlite3_column_double(sqlite3_stmt* p0, int p1);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void sqlite3_result_double(sqlite3_context* p0, double p1);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long sqlite3_column_int64(sqlite3_stmt* p0, int p1);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void sqlite3_result_int64(sqlite3_context* p0, long p1);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void sqlite3_result_null(sqlite3_context* p0);

    /// <summary>
    /// SQLite's fundamental type codes are 1 integer, 2 float, 3 text, 4 blob and 5 null;
    /// resultFromColumn switches on them.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_column_type(sqlite3_stmt* p0, int p1);

    /// <summary>
    /// Releases the statement and returns the error code of its last step; passing null does
    /// nothing and returns 0.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_finalize(sqlite3_stmt* p0);

    /// <summary>
    /// Valid only inside a virtual table module's create or connect callback, where it declares the
    /// table's columns to SQLite.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_declare_vtab(sqlite3* p0, sbyte* p1);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* sqlite3_malloc(int p0);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void sqlite3_free(void* p0);

    [DllImport("ucrtbase.dll", EntryPoint = "fputs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fputs(sbyte* p0, _iobuf* p1);

    /// <summary>
    /// With a null OVERLAPPED pointer, ReadFile and WriteFile run synchronously and report the byte
    /// count through p3.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "WriteFile", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WriteFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

    [DllImport("KERNEL32.dll", EntryPoint = "ReadFile", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ReadFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

    /// <summary>
    /// Gives the full 64-bit size, whereas GetFileSize returns only the low 32 bits and writes the
    /// high part through its second argument.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "GetFileSizeEx", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetFileSizeEx(void* p0, _LARGE_INTEGER* p1);

    [DllImport("ucrtbase.dll", EntryPoint = "fwrite", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong fwrite(void* p0, ulong p1, ulong p2, _iobuf* p3);

    [DllImport("ucrtbase.dll", EntryPoint = "feof", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int feof(_iobuf* p0);

    [DllImport("ucrtbase.dll", EntryPoint = "ferror", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ferror(_iobuf* p0);

    /// <summary>
    /// fread and fwrite return whole items rather than bytes; feof and ferror tell a short read at
    /// end of file from one caused by an error.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "fread", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong fread(void* p0, ulong p1, ulong p2, _iobuf* p3);

    [DllImport("ucrtbase.dll", EntryPoint = "calloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* calloc(ulong p0, ulong p1);

    [DllImport("ucrtbase.dll", EntryPoint = "towupper", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ushort towupper(ushort p0);

    [DllImport("ucrtbase.dll", EntryPoint = "towlower", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ushort towlower(ushort p0);

    [DllImport("ucrtbase.dll", EntryPoint = "iswspace", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int iswspace(ushort p0);

    [DllImport("ucrtbase.dll", EntryPoint = "iswalnum", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int iswalnum(ushort p0);

    [DllImport("ucrtbase.dll", EntryPoint = "iswdigit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int iswdigit(ushort p0);

    [DllImport("ucrtbase.dll", EntryPoint = "iswalpha", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int iswalpha(ushort p0);

    /// <summary>
    /// The _s copy and concatenation functions take the destination size in elements, counting the
    /// terminator. When the result would not fit, they call the invalid-parameter handler instead
    /// of truncating silently.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "strncpy_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strncpy_s(sbyte* p0, ulong p1, sbyte* p2, ulong p3);

    [DllImport("ucrtbase.dll", EntryPoint = "strcpy_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strcpy_s(sbyte* p0, ulong p1, sbyte* p2);

    [DllImport("KERNEL32.dll", EntryPoint = "CloseHandle", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CloseHandle(void* p0);

    /// <summary>
    /// Marshal.GetLastWin32Error is the managed way to read the error that SetLastError imports
    /// save after each call.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "GetLastError", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();

    /// <summary>
    /// On success the logon token is written through p5 and has to be closed with CloseHandle.
    /// </summary>
    [DllImport("ADVAPI32.dll", EntryPoint = "LogonUserW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int LogonUserW(char* p0, char* p1, char* p2, uint p3, uint p4, void** p5);

    [DllImport("ucrtbase.dll", EntryPoint = "wcscpy_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wcscpy_s(char* p0, ulong p1, char* p2);

    [DllImport("KERNEL32.dll", EntryPoint = "FindClose", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FindClose(void* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "FindNextFileW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FindNextFileW(void* p0, _WIN32_FIND_DATAW* p1);

    /// <summary>
    /// Returns INVALID_HANDLE_VALUE rather than null on failure. A search handle from
    /// FindFirstFileW is released with FindClose, not CloseHandle.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "FindFirstFileW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* FindFirstFileW(char* p0, _WIN32_FIND_DATAW* p1);

    [DllImport("KERNEL32.dll", EntryPoint = "GetFileSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetFileSize(void* p0, uint* p1);

    /// <summary>
    /// When p2 is nonzero, the copy fails if the target file already exists; with 0 the target is
    /// overwritten.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "CopyFileW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CopyFileW(char* p0, char* p1, int p2);

    [DllImport("KERNEL32.dll", EntryPoint = "SetFilePointerEx", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetFilePointerEx(void* p0, _LARGE_INTEGER p1, _LARGE_INTEGER* p2, uint p3);

    /// <summary>
    /// Returns INVALID_FILE_ATTRIBUTES, all 32 bits set, on failure; fileExists compares against
    /// that value.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "GetFileAttributesW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetFileAttributesW(char* p0);

    /// <summary>
    /// Returns the address of the calling thread's own errno.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "_errno", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int* _errno();

    [DllImport("ucrtbase.dll", EntryPoint = "_invalid_parameter_noinfo", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo();

    /// <summary>
    /// The same UCRT function is imported again further down under the managed name wcsnicmp, so
    /// both names call one native function.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "_wcsnicmp", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wcsnicmp(char* p0, char* p1, ulong p2);

    [DllImport("KERNEL32.dll", EntryPoint = "SetFilePointer", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SetFilePointer(void* p0, int p1, int* p2, uint p3);

    [DllImport("KERNEL32.dll", EntryPoint = "SetLastError", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SetLastError(uint p0);

    /// <summary>
    /// Returns INVALID_HANDLE_VALUE, not null, when the file cannot be opened.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "CreateFileW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CreateFileW(char* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

    [DllImport("ucrtbase.dll", EntryPoint = "_time64", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long _time64(long* p0);

    [DllImport("NETAPI32.dll", EntryPoint = "NetApiBufferFree", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint NetApiBufferFree(void* p0);

    [DllImport("NETAPI32.dll", EntryPoint = "DsRoleFreeMemory", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DsRoleFreeMemory(void* p0);

    /// <summary>
    /// Returns a status code directly instead of using the last-error mechanism. Its buffer is
    /// released with DsRoleFreeMemory, while NetWkstaGetInfo and NetShareEnum buffers go to
    /// NetApiBufferFree.
    /// </summary>
    [DllImport("NETAPI32.dll", EntryPoint = "DsRoleGetPrimaryDomainInformation", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint DsRoleGetPrimaryDomainInformation(char* p0, _DSROLE_PRIMARY_DOMAIN_INFO_LEVEL p1, byte** p2);

    [DllImport("NETAPI32.dll", EntryPoint = "NetWkstaGetInfo", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint NetWkstaGetInfo(char* p0, uint p1, byte** p2);

    [DllImport("ucrtbase.dll", EntryPoint = "_wtoi", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wtoi(char* p0);

    /// <summary>
    /// Returns the length copied without the terminator. When p3 is too small, it returns the size
    /// needed including the terminator.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "GetEnvironmentVariableW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetEnvironmentVariableW(char* p0, char* p1, uint p2);

    /// <summary>
    /// Imported under a different managed name so that the wcsstr wrapper in this class can carry
    /// the C name.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "wcsstr", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* wcsstrNative(char* p0, char* p1);

    [DllImport("KERNEL32.dll", EntryPoint = "HeapFree", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int HeapFree(void* p0, uint p1, void* p2);

    [DllImport("USER32.dll", EntryPoint = "DispatchMessageW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long DispatchMessageW(tagMSG* p0);

    [DllImport("USER32.dll", EntryPoint = "TranslateMessage", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int TranslateMessage(tagMSG* p0);

    /// <summary>
    /// PeekMessageW, TranslateMessage and DispatchMessageW together form a non-blocking message
    /// pump.
    /// </summary>
    [DllImport("USER32.dll", EntryPoint = "PeekMessageW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PeekMessageW(tagMSG* p0, HWND__* p1, uint p2, uint p3, uint p4);

    [DllImport("KERNEL32.dll", EntryPoint = "WaitForSingleObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint WaitForSingleObject(void* p0, uint p1);

    /// <summary>
    /// C++ exception-handling support from the Visual C++ runtime, used when native exceptions
    /// cross managed frames.
    /// </summary>
    [DllImport("VCRUNTIME140.dll", EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__CxxQueryExceptionSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__CxxDetectRethrow", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__CxxExceptionFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("KERNEL32.dll", EntryPoint = "GetProcessHeap", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GetProcessHeap();

    /// <summary>
    /// Flag 8 in the calls below is HEAP_ZERO_MEMORY. Every allocator in this class passes it, so
    /// blocks always start zeroed.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "HeapAlloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* HeapAlloc(void* p0, uint p1, ulong p2);

    [DllImport("ucrtbase.dll", EntryPoint = "_endthreadex", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _endthreadex(uint p0);

    [DllImport("KERNEL32.dll", EntryPoint = "GetStdHandle", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GetStdHandle(uint p0);

    [DllImport("KERNEL32.dll", EntryPoint = "GetCurrentProcess", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GetCurrentProcess();

    [DllImport("KERNEL32.dll", EntryPoint = "DuplicateHandle", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DuplicateHandle(void* p0, void* p1, void* p2, void** p3, uint p4, int p5, uint p6);

    [DllImport("KERNEL32.dll", EntryPoint = "CreatePipe", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CreatePipe(void** p0, void** p1, _SECURITY_ATTRIBUTES* p2, uint p3);

    [DllImport("KERNEL32.dll", EntryPoint = "Sleep", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    /// <summary>
    /// CreateProcessW may write into the command-line buffer p1, so it has to be writable memory.
    /// The process and thread handles it returns through p9 must be closed by the caller.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "CreateProcessW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CreateProcessW(char* p0, char* p1, _SECURITY_ATTRIBUTES* p2, _SECURITY_ATTRIBUTES* p3, int p4, uint p5, void* p6, char* p7, _STARTUPINFOW* p8, _PROCESS_INFORMATION* p9);

    /// <summary>
    /// Called with p5 set to 0, it returns the number of wide characters the conversion needs.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "MultiByteToWideChar", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

    [DllImport("USER32.dll", EntryPoint = "PostMessageW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PostMessageW(HWND__* p0, uint p1, ulong p2, long p3);

    [DllImport("USER32.dll", EntryPoint = "GetWindowThreadProcessId", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetWindowThreadProcessId(HWND__* p0, uint* p1);

    [DllImport("KERNEL32.dll", EntryPoint = "GetProcessIoCounters", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetProcessIoCounters(void* p0, _IO_COUNTERS* p1);

    [DllImport("KERNEL32.dll", EntryPoint = "GetProcessTimes", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetProcessTimes(void* p0, _FILETIME* p1, _FILETIME* p2, _FILETIME* p3, _FILETIME* p4);

    [DllImport("KERNEL32.dll", EntryPoint = "GetSystemTimes", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetSystemTimes(_FILETIME* p0, _FILETIME* p1, _FILETIME* p2);

    [DllImport("KERNEL32.dll", EntryPoint = "K32GetProcessMemoryInfo", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int K32GetProcessMemoryInfo(void* p0, _PROCESS_MEMORY_COUNTERS* p1, uint p2);

    [DllImport("KERNEL32.dll", EntryPoint = "K32GetProcessImageFileNameW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint K32GetProcessImageFileNameW(void* p0, char* p1, uint p2);

    [DllImport("KERNEL32.dll", EntryPoint = "K32GetModuleBaseNameW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint K32GetModuleBaseNameW(void* p0, HINSTANCE__* p1, char* p2, uint p3);

    [DllImport("KERNEL32.dll", EntryPoint = "K32EnumProcessModulesEx", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int K32EnumProcessModulesEx(void* p0, HINSTANCE__** p1, uint p2, uint* p3, uint p4);

    [DllImport("KERNEL32.dll", EntryPoint = "OpenProcess", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* OpenProcess(uint p0, int p1, uint p2);

    /// <summary>
    /// Reports through p2 the number of bytes filled, not a count of processes; dividing by 4 gives
    /// the number of process IDs.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "K32EnumProcesses", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int K32EnumProcesses(uint* p0, uint p1, uint* p2);

    /// <summary>
    /// Returns nonzero even when only some privileges were enabled; GetLastError then separates
    /// full from partial success.
    /// </summary>
    [DllImport("ADVAPI32.dll", EntryPoint = "AdjustTokenPrivileges", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int AdjustTokenPrivileges(void* p0, int p1, _TOKEN_PRIVILEGES* p2, uint p3, _TOKEN_PRIVILEGES* p4, uint* p5);

    [DllImport("ADVAPI32.dll", EntryPoint = "LookupPrivilegeValueW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int LookupPrivilegeValueW(char* p0, char* p1, _LUID* p2);

    [DllImport("ADVAPI32.dll", EntryPoint = "ImpersonateSelf", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ImpersonateSelf(_SECURITY_IMPERSONATION_LEVEL p0);

    [DllImport("KERNEL32.dll", EntryPoint = "GetCurrentThread", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GetCurrentThread();

    [DllImport("ADVAPI32.dll", EntryPoint = "OpenThreadToken", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int OpenThreadToken(void* p0, uint p1, int p2, void** p3);

    /// <summary>
    /// FILETIME counts 100-nanosecond intervals. The conversion functions below move between that
    /// form, SYSTEMTIME fields and local time.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "GetFileAttributesExW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetFileAttributesExW(char* p0, _GET_FILEEX_INFO_LEVELS p1, void* p2);

    [DllImport("KERNEL32.dll", EntryPoint = "FileTimeToLocalFileTime", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FileTimeToLocalFileTime(_FILETIME* p0, _FILETIME* p1);

    [DllImport("KERNEL32.dll", EntryPoint = "GetTimeZoneInformation", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetTimeZoneInformation(_TIME_ZONE_INFORMATION* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "SystemTimeToFileTime", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SystemTimeToFileTime(_SYSTEMTIME* p0, _FILETIME* p1);

    [DllImport("KERNEL32.dll", EntryPoint = "SystemTimeToTzSpecificLocalTime", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SystemTimeToTzSpecificLocalTime(_TIME_ZONE_INFORMATION* p0, _SYSTEMTIME* p1, _SYSTEMTIME* p2);

    [DllImport("KERNEL32.dll", EntryPoint = "FileTimeToSystemTime", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FileTimeToSystemTime(_FILETIME* p0, _SYSTEMTIME* p1);

    /// <summary>
    /// Parameter indexes in the bind calls start at 1, not 0.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_bind_int(sqlite3_stmt* p0, int p1, int p2);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_clear_bindings(sqlite3_stmt* p0);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_bind_int64(sqlite3_stmt* p0, int p1, long p2);

    [DllImport("ucrtbase.dll", EntryPoint = "wcsncpy_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wcsncpy_s(char* p0, ulong p1, char* p2, ulong p3);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* sqlite3_errmsg16(sqlite3* p0);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* sqlite3_column_text16(sqlite3_stmt* p0, int p1);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_prepare_v2(sqlite3* p0, sbyte* p1, int p2, sqlite3_stmt** p3, sbyte** p4);

    /// <summary>
    /// Unlike sqlite3_open, this takes open flags and an optional VFS name;
    /// lorvilor_sqlite3_open_v2 retries it.
    /// </summary>
    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int sqlite3_open_v2(sbyte* p0, sqlite3** p1, int p2, sbyte* p3);

    /// <summary>
    /// The clipboard sequence is OpenClipboard, EmptyClipboard, GlobalAlloc, GlobalLock, copy,
    /// GlobalUnlock and SetClipboardData. Once SetClipboardData succeeds, the system owns that
    /// memory and it must not be released with GlobalFree.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "GlobalFree", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GlobalFree(void* p0);

    [DllImport("USER32.dll", EntryPoint = "CloseClipboard", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int CloseClipboard();

    [DllImport("USER32.dll", EntryPoint = "SetClipboardData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* SetClipboardData(uint p0, void* p1);

    [DllImport("KERNEL32.dll", EntryPoint = "GlobalUnlock", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GlobalUnlock(void* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "GlobalLock", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GlobalLock(void* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "GlobalAlloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GlobalAlloc(uint p0, ulong p1);

    [DllImport("USER32.dll", EntryPoint = "EmptyClipboard", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int EmptyClipboard();

    [DllImport("USER32.dll", EntryPoint = "OpenClipboard", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int OpenClipboard(HWND__* p0);

    [DllImport("ucrtbase.dll", EntryPoint = "_write", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _write(int p0, void* p1, uint p2);

    /// <summary>
    /// Returns a status code directly; its buffer goes to NetApiBufferFree.
    /// </summary>
    [DllImport("NETAPI32.dll", EntryPoint = "NetShareEnum", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint NetShareEnum(char* p0, uint p1, byte** p2, uint p3, uint* p4, uint* p5, uint* p6);

    [DllImport("KERNEL32.dll", EntryPoint = "GetComputerNameW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetComputerNameW(char* p0, uint* p1);

    /// <summary>
    /// Returns the number of characters stored including the terminator, or the size needed when p2
    /// is too small.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "ExpandEnvironmentStringsW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint ExpandEnvironmentStringsW(char* p0, char* p1, uint p2);

    [DllImport("USER32.dll", EntryPoint = "MessageBeep", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int MessageBeep(uint p0);

    [DllImport("KERNEL32.dll", EntryPoint = "DeleteCriticalSection", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    /// <summary>
    /// A critical section has to be initialized before EnterCriticalSection and deleted only after
    /// its last LeaveCriticalSection.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "InitializeCriticalSection", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

    /// <summary>
    /// Returns an HRESULT rather than a Win32 error. p5 holds the buffer size on input and the
    /// length needed on output.
    /// </summary>
    [DllImport("SHLWAPI.dll", EntryPoint = "AssocQueryStringW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int AssocQueryStringW(uint p0, ASSOCSTR p1, char* p2, char* p3, char* p4, uint* p5);

    [DllImport("ucrtbase.dll", EntryPoint = "_wcsnicmp", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wcsnicmp(char* p0, char* p1, ulong p2);

    [DllImport("KERNEL32.dll", EntryPoint = "DeviceIoControl", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DeviceIoControl(void* p0, uint p1, void* p2, uint p3, void* p4, uint p5, uint* p6, _OVERLAPPED* p7);

    [DllImport("KERNEL32.dll", EntryPoint = "GetDiskFreeSpaceExW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetDiskFreeSpaceExW(char* p0, _ULARGE_INTEGER* p1, _ULARGE_INTEGER* p2, _ULARGE_INTEGER* p3);

    [DllImport("KERNEL32.dll", EntryPoint = "GetDriveTypeW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetDriveTypeW(char* p0);

    /// <summary>
    /// Writes the drive roots as consecutive nul-terminated strings ended by an extra nul. It
    /// returns the length without the final nul, or the size needed when p0 is too small.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "GetLogicalDriveStringsW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetLogicalDriveStringsW(uint p0, char* p1);

    [DllImport("ucrtbase.dll", EntryPoint = "_wtol", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wtol(char* p0);

    [DllImport("ADVAPI32.dll", EntryPoint = "IsTextUnicode", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int IsTextUnicode(void* p0, int p1, int* p2);

    [DllImport("ucrtbase.dll", EntryPoint = "_close", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _close(int p0);

    [DllImport("ucrtbase.dll", EntryPoint = "_read", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _read(int p0, void* p1, uint p2);

    /// <summary>
    /// Blocks from CoTaskMemAlloc are released with CoTaskMemFree.
    /// </summary>
    [DllImport("ole32.dll", EntryPoint = "CoTaskMemAlloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CoTaskMemAlloc(ulong p0);

    /// <summary>
    /// Writes the new file descriptor through p0 and returns an errno value, 0 on success.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "_wsopen_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wsopen_s(int* p0, char* p1, int p2, int p3, int p4);

    [DllImport("KERNEL32.dll", EntryPoint = "DeleteFileW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DeleteFileW(char* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "GetCurrentDirectoryW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetCurrentDirectoryW(uint p0, char* p1);

    /// <summary>
    /// When the path does not fit, it returns p2 and sets a buffer-too-small error instead of
    /// reporting a shorter length.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "GetModuleFileNameW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetModuleFileNameW(HINSTANCE__* p0, char* p1, uint p2);

    [DllImport("USER32.dll", EntryPoint = "LoadIconW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HICON__* LoadIconW(HINSTANCE__* p0, char* p1);

    [DllImport("KERNEL32.dll", EntryPoint = "GetModuleHandleW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HINSTANCE__* GetModuleHandleW(char* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "GetVersionExW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetVersionExW(_OSVERSIONINFOW* p0);

    [DllImport("ole32.dll", EntryPoint = "CoTaskMemFree", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void CoTaskMemFree(void* p0);

    /// <summary>
    /// p1 gives the buffer size going in and the length written, terminator included, coming out.
    /// </summary>
    [DllImport("ADVAPI32.dll", EntryPoint = "GetUserNameW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetUserNameW(char* p0, uint* p1);

    /// <summary>
    /// Returns a one-byte BOOLEAN rather than a 4-byte BOOL.
    /// </summary>
    [DllImport("Secur32.dll", EntryPoint = "GetUserNameExW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe byte GetUserNameExW(EXTENDED_NAME_FORMAT p0, char* p1, uint* p2);

    /// <summary>
    /// rand_s draws from the operating system's generator and needs no seed, unlike rand and srand
    /// further down.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "rand_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int rand_s(uint* p0);

    [DllImport("ucrtbase.dll", EntryPoint = "wctomb_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wctomb_s(int* p0, sbyte* p1, ulong p2, [MarshalAs(UnmanagedType.U2)] char p3);

    [DllImport("ucrtbase.dll", EntryPoint = "wcstombs_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wcstombs_s(ulong* p0, sbyte* p1, ulong p2, char* p3, ulong p4);

    [DllImport("ucrtbase.dll", EntryPoint = "mbstowcs_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int mbstowcs_s(ulong* p0, char* p1, ulong p2, sbyte* p3, ulong p4);

    [DllImport("ADVAPI32.dll", EntryPoint = "DeregisterEventSource", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DeregisterEventSource(void* p0);

    /// <summary>
    /// Entries are written through the handle from RegisterEventSourceW, which is released
    /// afterwards with DeregisterEventSource.
    /// </summary>
    [DllImport("ADVAPI32.dll", EntryPoint = "ReportEventW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ReportEventW(void* p0, ushort p1, ushort p2, uint p3, void* p4, ushort p5, uint p6, char** p7, void* p8);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegisterEventSourceW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* RegisterEventSourceW(char* p0, char* p1);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegCloseKey", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegCloseKey(HKEY__* p0);

    /// <summary>
    /// The registry functions return their error code directly, 0 on success, instead of setting
    /// the last error.
    /// </summary>
    [DllImport("ADVAPI32.dll", EntryPoint = "RegSetValueExW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegSetValueExW(HKEY__* p0, char* p1, uint p2, uint p3, byte* p4, uint p5);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegCreateKeyW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegCreateKeyW(HKEY__* p0, char* p1, HKEY__** p2);

    /// <summary>
    /// With flag 8, growing a block also zero-fills the added bytes. On failure, null is returned
    /// and the old block stays valid.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "HeapReAlloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* HeapReAlloc(void* p0, uint p1, void* p2, ulong p3);

    [DllImport("ucrtbase.dll", EntryPoint = "_unlink", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _unlink(sbyte* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "SetCurrentDirectoryW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetCurrentDirectoryW(char* p0);

    [DllImport("MPR.dll", EntryPoint = "WNetCloseEnum", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint WNetCloseEnum(void* p0);

    [DllImport("MPR.dll", EntryPoint = "WNetEnumResourceW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint WNetEnumResourceW(void* p0, uint* p1, void* p2, uint* p3);

    [DllImport("MPR.dll", EntryPoint = "WNetGetLastErrorW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint WNetGetLastErrorW(uint* p0, char* p1, uint p2, char* p3, uint p4);

    /// <summary>
    /// Network resources are enumerated by opening with WNetOpenEnumW, calling WNetEnumResourceW
    /// until it reports no more items, then closing with WNetCloseEnum.
    /// </summary>
    [DllImport("MPR.dll", EntryPoint = "WNetOpenEnumW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint WNetOpenEnumW(uint p0, uint p1, uint p2, _NETRESOURCEW* p3, void** p4);

    [DllImport("ADVAPI32.dll", EntryPoint = "OpenProcessToken", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int OpenProcessToken(void* p0, uint p1, void** p2);

    /// <summary>
    /// The LSA functions return NTSTATUS values; LsaNtStatusToWinError turns these into Win32 error
    /// codes.
    /// </summary>
    [DllImport("ADVAPI32.dll", EntryPoint = "LsaAddAccountRights", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int LsaAddAccountRights(void* p0, void* p1, _LSA_UNICODE_STRING* p2, uint p3);

    [DllImport("ADVAPI32.dll", EntryPoint = "LsaClose", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int LsaClose(void* p0);

    [DllImport("ADVAPI32.dll", EntryPoint = "LsaNtStatusToWinError", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint LsaNtStatusToWinError(int p0);

    [DllImport("ADVAPI32.dll", EntryPoint = "LsaOpenPolicy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int LsaOpenPolicy(_LSA_UNICODE_STRING* p0, _LSA_OBJECT_ATTRIBUTES* p1, uint p2, void** p3);

    /// <summary>
    /// Called with zero sizes, it fails and writes the buffer sizes the SID and domain name need
    /// through p3 and p5.
    /// </summary>
    [DllImport("ADVAPI32.dll", EntryPoint = "LookupAccountNameW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int LookupAccountNameW(char* p0, char* p1, void* p2, uint* p3, char* p4, uint* p5, _SID_NAME_USE* p6);

    /// <summary>
    /// Matches a file name against a wildcard pattern such as *.txt.
    /// </summary>
    [DllImport("SHLWAPI.dll", EntryPoint = "PathMatchSpecW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PathMatchSpecW(char* p0, char* p1);

    [DllImport("KERNEL32.dll", EntryPoint = "SetEnvironmentVariableW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetEnvironmentVariableW(char* p0, char* p1);

    [DllImport("KERNEL32.dll", EntryPoint = "GetFullPathNameW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetFullPathNameW(char* p0, uint p1, char* p2, char** p3);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegQueryValueExW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegQueryValueExW(HKEY__* p0, char* p1, uint* p2, uint* p3, byte* p4, uint* p5);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegEnumValueW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegEnumValueW(HKEY__* p0, uint p1, char* p2, uint* p3, uint* p4, uint* p5, byte* p6, uint* p7);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegQueryInfoKeyW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegQueryInfoKeyW(HKEY__* p0, char* p1, uint* p2, uint* p3, uint* p4, uint* p5, uint* p6, uint* p7, uint* p8, uint* p9, uint* p10, _FILETIME* p11);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegOpenKeyExW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegOpenKeyExW(HKEY__* p0, char* p1, uint p2, uint p3, HKEY__** p4);

    /// <summary>
    /// A null FILETIME pointer leaves that timestamp of the file unchanged.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "SetFileTime", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetFileTime(void* p0, _FILETIME* p1, _FILETIME* p2, _FILETIME* p3);

    [DllImport("KERNEL32.dll", EntryPoint = "GetSystemTime", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void GetSystemTime(_SYSTEMTIME* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "LeaveCriticalSection", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "EnterCriticalSection", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("ADVAPI32.dll", EntryPoint = "CloseServiceHandle", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CloseServiceHandle(SC_HANDLE__* p0);

    [DllImport("ADVAPI32.dll", EntryPoint = "QueryServiceConfigW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int QueryServiceConfigW(SC_HANDLE__* p0, _QUERY_SERVICE_CONFIGW* p1, uint p2, uint* p3);

    [DllImport("ADVAPI32.dll", EntryPoint = "QueryServiceStatus", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int QueryServiceStatus(SC_HANDLE__* p0, _SERVICE_STATUS* p1);

    [DllImport("ADVAPI32.dll", EntryPoint = "OpenServiceW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe SC_HANDLE__* OpenServiceW(SC_HANDLE__* p0, char* p1, uint p2);

    /// <summary>
    /// Handles from OpenSCManagerW and OpenServiceW are released with CloseServiceHandle.
    /// </summary>
    [DllImport("ADVAPI32.dll", EntryPoint = "OpenSCManagerW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe SC_HANDLE__* OpenSCManagerW(char* p0, char* p1, uint p2);

    [DllImport("USER32.dll", EntryPoint = "GetSystemMetrics", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int GetSystemMetrics(int p0);

    [DllImport("KERNEL32.dll", EntryPoint = "GetSystemInfo", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void GetSystemInfo(_SYSTEM_INFO* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "RemoveDirectoryW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RemoveDirectoryW(char* p0);

    [DllImport("ucrtbase.dll", EntryPoint = "wcscat_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wcscat_s(char* p0, ulong p1, char* p2);

    [DllImport("ucrtbase.dll", EntryPoint = "_wchmod", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wchmod(char* p0, int p1);

    /// <summary>
    /// Milliseconds since system start in 32 bits, which wrap to zero after about 49.7 days.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "GetTickCount", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetTickCount();

    [DllImport("KERNEL32.dll", EntryPoint = "WideCharToMultiByte", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegCreateKeyExW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegCreateKeyExW(HKEY__* p0, char* p1, uint p2, char* p3, uint p4, uint p5, _SECURITY_ATTRIBUTES* p6, HKEY__** p7, uint* p8);

    [DllImport("KERNEL32.dll", EntryPoint = "LocalFree", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LocalFree(void* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "lstrlenW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int lstrlenW(char* p0);

    [DllImport("KERNEL32.dll", EntryPoint = "LocalAlloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LocalAlloc(uint p0, ulong p1);

    /// <summary>
    /// With the allocate-buffer flag set, the message text is placed in memory that has to be
    /// released with LocalFree.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "FormatMessageW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FormatMessageW(uint p0, void* p1, uint p2, uint p3, char* p4, uint p5, sbyte** p6);

    [DllImport("ucrtbase.dll", EntryPoint = "_wgetcwd", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* _wgetcwd(char* p0, int p1);

    [DllImport("KERNEL32.dll", EntryPoint = "CreateDirectoryW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CreateDirectoryW(char* p0, _SECURITY_ATTRIBUTES* p1);

    [DllImport("MPR.dll", EntryPoint = "WNetGetUniversalNameW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint WNetGetUniversalNameW(char* p0, uint p1, void* p2, uint* p3);

    [DllImport("ucrtbase.dll", EntryPoint = "wcsncat_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wcsncat_s(char* p0, ulong p1, char* p2, ulong p3);

    [DllImport("ucrtbase.dll", EntryPoint = "rand", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int rand();

    [DllImport("USER32.dll", EntryPoint = "GetDesktopWindow", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HWND__* GetDesktopWindow();

    [DllImport("ucrtbase.dll", EntryPoint = "srand", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void srand(uint p0);

    [DllImport("ucrtbase.dll", EntryPoint = "strcat_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strcat_s(sbyte* p0, ulong p1, sbyte* p2);

    /// <summary>
    /// The mangled entry points are the C++ global operator new and operator delete from msvcrt.
    /// destroyZip releases zip objects through delete, so such objects come from this allocator.
    /// </summary>
    [DllImport("msvcrt.dll", EntryPoint = "??2@YAPEAX_K@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(ulong p0);

    [DllImport("KERNEL32.dll", EntryPoint = "UnmapViewOfFile", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int UnmapViewOfFile(void* p0);

    /// <summary>
    /// CreateFileMappingW returns null on failure, not INVALID_HANDLE_VALUE. A view from
    /// MapViewOfFile is released with UnmapViewOfFile before the mapping handle is closed.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "MapViewOfFile", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* MapViewOfFile(void* p0, uint p1, uint p2, uint p3, ulong p4);

    [DllImport("KERNEL32.dll", EntryPoint = "CreateFileMappingW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CreateFileMappingW(void* p0, _SECURITY_ATTRIBUTES* p1, uint p2, uint p3, uint p4, char* p5);

    /// <summary>
    /// Declared without DllImport; MethodImplOptions.Unmanaged marks it as native code inside this
    /// assembly. The same applies to newArray, _getFiberPtrId and __security_init_cookie.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void deleteArray(void* p0);

    [DllImport("msvcrt.dll", EntryPoint = "??3@YAXPEAX@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* newArray(ulong p0);

    [DllImport("KERNEL32.dll", EntryPoint = "GetFileInformationByHandle", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetFileInformationByHandle(void* p0, _BY_HANDLE_FILE_INFORMATION* p1);

    [DllImport("ucrtbase.dll", EntryPoint = "_wcsicmp", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wcsicmp(char* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// Runs atexit handlers and flushes streams without ending the process, unlike exit;
    /// uninitializeDefaultDomain relies on this.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "_cexit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("ucrtbase.dll", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__FrameUnwindFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// Frees the virtual table object with sqlite3_free and returns 0, SQLite's success code. The
    /// object therefore has to come from SQLite's allocator, and it is invalid after this call.
    /// </summary>
    internal static unsafe int freeVtab(sqlite3_vtab* pVtab)
    {
        sqlite3_free(pVtab);
        return 0;
    }

    /// <summary>
    /// Copies one column of pStmt's current row into the function result, keeping the column's
    /// storage class. pStmt has to be positioned on a row, meaning its last step returned a row.
    /// </summary>
    internal static unsafe void resultFromColumn(sqlite3_context* ctx, sqlite3_stmt* pStmt, int iCol)
    {
        int columnType = sqlite3_column_type(pStmt, iCol);
        switch (columnType)
        {
            // Integers are read and returned as 64-bit, so values beyond the int range pass
            // through intact.
            case 1:
                {
                    sqlite3_result_int64(ctx, sqlite3_column_int64(pStmt, iCol));
                    break;
                }
            case 2:
                {
                    sqlite3_result_double(ctx, sqlite3_column_double(pStmt, iCol));
                    break;
                }
            case 3:
                {
                    // The -1 length reads up to the nul terminator, and the -1 destructor makes
                    // SQLite copy the text. The copy is needed because the column pointer dies at
                    // the statement's next step, reset or finalize.
                    sbyte* text = (sbyte*)sqlite3_column_text(pStmt, iCol);
                    sqlite3_result_text(ctx, text, -1, -1);
                    break;
                }
        }
        // Null is handled outside the switch. Type codes other than 1, 2, 3 and 5 match no branch
        // and set no result in this method.
        if (columnType == 5)
        {
            sqlite3_result_null(ctx);
        }
    }

    /// <summary>
    /// Finalizes the statement and nulls the caller's pointer together, so a later finalize through
    /// the same slot sees null instead of a freed statement. The finalize code is passed back
    /// unchanged.
    /// </summary>
    internal static unsafe int finalizeAndClear(sqlite3_stmt** ppStmt)
    {
        int result = sqlite3_finalize(*ppStmt);
        *ppStmt = (sqlite3_stmt*)null;
        return result;
    }

    /// <summary>
    /// Returns 0 and writes nothing into pIdxInfo, so no constraint is marked usable and SQLite
    /// plans every query on the table as a full scan.
    /// </summary>
    internal static unsafe int bestIndex(sqlite3_vtab* tab, sqlite3_index_info* pIdxInfo)
    {
        return 0;
    }

    /// <summary>
    /// Final step of a string-building aggregate. It hands the accumulated text to SQLite and then
    /// frees the buffer.
    /// </summary>
    internal static unsafe void finalizeStrBuffer(sqlite3_context* context)
    {
        // When the aggregate saw no rows, SQLite allocates this context here zero-filled, so z is
        // null. sqlite3_result_text then yields SQL NULL, and sqlite3_free of null does nothing.
        StrBuffer* buffer = (StrBuffer*)sqlite3_aggregate_context(context, 8);
        // The -1 destructor copies z before the next line frees it; without the copy, the result
        // would point into freed memory.
        sqlite3_result_text(context, buffer->z, -1, -1);
        sqlite3_free(buffer->z);
    }

    /// <summary>
    /// Returns a pointer to the last occurrence of _Ch in the nul-terminated _String, or null when
    /// it does not occur. The terminator counts as part of the string, so _Ch 0 returns the
    /// string's end.
    /// </summary>
    internal static unsafe sbyte* strrchr(sbyte* _String, int _Ch)
    {
        return strrchrNative(_String, _Ch);
    }

    /// <summary>
    /// emptyHookFirst, emptyHookSecond and emptyHookThird have empty bodies, so calling them has no
    /// effect.
    /// </summary>
    internal static void emptyHookFirst()
    {
    }

    internal static void emptyHookSecond()
    {
    }

    internal static void emptyHookThird()
    {
    }

    /// <summary>
    /// Returns the low len bits of code in reverse order. For example, code 6 (binary 110) with len
    /// 3 gives result 0, then 2, then 6 after the three passes, and the final shift returns 3
    /// (binary 011).
    /// </summary>
    internal static uint reverseBits(uint code, int len)
    {
        uint result = 0;
        // Because this is a do-while, one bit is processed even when len is 0 or negative.
        do
        {
            result = result | code & 1;
            code = code >> 1;
            result = result << 1;
            len = len - 1;
        }
        while (len > 0);
        // Each pass shifts left after adding its bit, one shift more than needed, and this right
        // shift removes that extra zero.
        return result >> 1;
    }

    /// <summary>
    /// Fixes the zlib deflate parameters at method 8 (deflate), a window of 15 bits, memory level 8
    /// and strategy 0 (default), passing level and the version check through unchanged.
    /// </summary>
    internal static unsafe int deflateInit_(z_stream_s* strm, int level, sbyte* version, int stream_size)
    {
        return deflateInit2_(strm, level, 8, 15, 8, 0, version, stream_size);
    }

    /// <summary>
    /// Uses the full 15-bit window and zlib's default zlib-header format.
    /// </summary>
    internal static unsafe int inflateInit_(z_stream_s* strm, sbyte* version, int stream_size)
    {
        return inflateInit2_(strm, 15, version, stream_size);
    }

    /// <summary>
    /// A null buffer returns 0 whatever crc is, so callers can get a starting value without data.
    /// Otherwise crc is updated over len bytes.
    /// </summary>
    internal static unsafe uint crc32(uint crc, byte* buf, uint len)
    {
        if (buf == null)
        {
            return 0;
        }
        return crc32Native(crc, buf, len);
    }

    /// <summary>
    /// Level -1 is zlib's default compression level.
    /// </summary>
    internal static unsafe int compress(byte* dest, uint* destLen, byte* source, uint sourceLen)
    {
        return compress2(dest, destLen, source, sourceLen, -1);
    }

    /// <summary>
    /// Upper bound on the compressed size for sourceLen input bytes. For 100000 bytes it gives 6 +
    /// 24 + 100000 + 11 = 100041.
    /// </summary>
    internal static uint compressBound(uint sourceLen)
    {
        return (sourceLen >> (14 & 31)) + (sourceLen >> (12 & 31)) + sourceLen + 11;
    }

    /// <summary>
    /// Combines the Adler-32 values of two pieces into the value for their concatenation, given
    /// only the second piece's length, without rereading data. Both 16-bit halves are kept modulo
    /// 65521, the largest prime below 65536.
    /// </summary>
    internal static uint adler32_combine(uint adler1, uint adler2, int len2)
    {
        // len2 modulo 65521, written as len2 minus its largest multiple of 65521; len2 70000 gives
        // 4479.
        uint remainder = (uint)len2 - (uint)len2 / 65521 * 65521;
        uint sum1 = adler1 & 65535;
        uint sum2 = sum1 * remainder;
        // Adds the second low sum plus 65520. The -1 part removes the starting 1 that both
        // checksums contain, and the 65521 keeps the value from going below zero before reduction.
        sum1 = sum1 + ((adler2 & 65535) + 65520);
        // Reduces sum1 times remainder modulo 65521 in place and adds both high sums. Subtracting
        // remainder is offset by adding 65521, so the unsigned arithmetic never wraps below zero.
        sum2 = sum2 + ((adler1 >> (16 & 31)) - sum2 / 65521 * 65521 + (adler2 >> (16 & 31)) - remainder + 65521);
        // Adding 4294901775, which is 2^32 - 65521, wraps to a subtraction of 65521. sum1 can
        // reach almost three times 65521, so two subtractions bring it below 65521.
        if (sum1 >= 65521)
        {
            sum1 = sum1 + 4294901775;
            if (sum1 >= 65521)
            {
                sum1 = sum1 + 4294901775;
            }
        }
        // 4294836254 is 2^32 - 131042, so this subtracts 65521 twice in one step, and the next
        // test can subtract it once more.
        if (sum2 >= 131042)
        {
            sum2 = sum2 + 4294836254;
        }
        if (sum2 >= 65521)
        {
            sum2 = sum2 + 4294901775;
        }
        // The high sum goes in the upper 16 bits and the low sum in the lower 16, the usual
        // Adler-32 layout.
        return sum2 << (16 & 31) | sum1;
    }

    /// <summary>
    /// dumpSubre, dumpTRex, dumpNfa and dumpCnfa accept their arguments and print nothing; no
    /// stream is written.
    /// </summary>
    internal static unsafe void dumpSubre(vars* v, subre* t)
    {
    }

    internal static unsafe void dumpTRex(TRex* re, _iobuf* f)
    {
    }

    /// <summary>
    /// Returns '\n' marshaled as a 2-byte unsigned value, so native callers receive it as a wide
    /// character.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U2)]
    internal static char newlineChar()
    {
        return '\n';
    }

    internal static unsafe void dumpNfa(nfa* nfa, _iobuf* f)
    {
    }

    internal static unsafe void dumpCnfa(cnfa* cnfa, _iobuf* f)
    {
    }

    /// <summary>
    /// Releases cv with the C runtime free, so cv has to come from malloc, calloc or realloc, not
    /// from the process-heap helpers in this class.
    /// </summary>
    internal static unsafe void freeCvec(cvec* cv)
    {
        free(cv);
    }

    /// <summary>
    /// Returns 1 when x is below y and 0 otherwise, with equal values giving 0.
    /// </summary>
    internal static int isLess(int x, int y)
    {
        return (x < y ? 1 : 0);
    }

    /// <summary>
    /// Returns the current Unix time in seconds as 64 bits and also stores it in *_Time when _Time
    /// is not null.
    /// </summary>
    internal static unsafe long time64(long* _Time)
    {
        return _time64(_Time);
    }

    /// <summary>
    /// Forwards every argument to LocalEncryptFile in order, with a 0 added as its sixth argument
    /// between dst_sha and updatestatus.
    /// </summary>
    internal static unsafe int encryptFile(initstruct* ini, char* iFName, char* oFName, byte* src_sha, byte* dst_sha, int updatestatus, char* human_src, int compression_level, int efs_encrypted)
    {
        return LocalEncryptFile(ini, iFName, oFName, src_sha, dst_sha, 0, updatestatus, human_src, compression_level, efs_encrypted);
    }

    /// <summary>
    /// Forwards to LocalDecryptFile the same way, with a 0 added as the sixth argument between
    /// dst_sha and updatestatus.
    /// </summary>
    internal static unsafe int decryptFile(initstruct* ini, char* iFName, char* oFName, byte* src_sha, byte* dst_sha, int updatestatus, int efs_encrypted, char* realname)
    {
        return LocalDecryptFile(ini, iFName, oFName, src_sha, dst_sha, 0, updatestatus, efs_encrypted, realname);
    }

    /// <summary>
    /// Calls CopyFileW with the same arguments, so a nonzero bFailIfExists keeps an existing target
    /// from being overwritten.
    /// </summary>
    internal static unsafe int CopyFile(char* lpExistingFileName, char* lpNewFileName, int bFailIfExists)
    {
        return CopyFileW(lpExistingFileName, lpNewFileName, bFailIfExists);
    }

    /// <summary>
    /// Forwards to the nine-argument ExecCommand without exe; every other argument keeps its order.
    /// </summary>
    internal static unsafe uint ExecCommand(initstruct* ini, char* exe, char* cmd, char* workingDirI, char* res, uint resLen, int nowait, int currentuser, int hide, int isWDI)
    {
        return ExecCommand(ini, cmd, workingDirI, res, resLen, nowait, currentuser, hide, isWDI);
    }

    /// <summary>
    /// Returns terminateIfRunning's result converted to int.
    /// </summary>
    internal static unsafe int engine_taskkillEngine(initstruct* ini)
    {
        return (int)terminateIfRunning(ini);
    }

    /// <summary>
    /// Installing and reinstalling the scheduler go through the same call, so both behave
    /// identically for any state.
    /// </summary>
    internal static unsafe int engine_install_scheduler(initstruct* ini, char* res, uint reslen, int* asuser)
    {
        return engine_reinstall_scheduler(ini, res, reslen, asuser);
    }

    /// <summary>
    /// Returns a pointer to the first occurrence of _SubStr in _String, or null. An empty _SubStr
    /// matches at the start of _String.
    /// </summary>
    internal static unsafe char* wcsstr(char* _String, char* _SubStr)
    {
        return wcsstrNative(_String, _SubStr);
    }

    internal static unsafe long DispatchMessage(tagMSG* lpMsg)
    {
        return DispatchMessageW(lpMsg);
    }

    /// <summary>
    /// Opens a database, retrying while SQLite reports it busy, locked, read-only or failing with
    /// an I/O error, for up to about 20 seconds. HandleProcessCorruptedStateExceptions lets the
    /// catch block see access violations raised inside the native library.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    internal static unsafe int lorvilor_sqlite3_open_v2(sbyte* filename, sqlite3** ppDb, int flags, sbyte* zVfs)
    {
        int result = 0;
        try
        {
            uint waited = 0;
            do
            {
                // Each retry first closes the connection the previous failed attempt left in
                // *ppDb, because SQLite returns a handle even when opening fails, and then waits
                // 100 ms.
                if (waited != 0)
                {
                    sqlite3_close(*ppDb);
                    Sleep(100);
                }
                waited = waited + 100;
                result = sqlite3_open_v2(filename, ppDb, flags, zVfs);
                // Codes 5, 6, 8 and 10 are SQLite's busy, locked, read-only and I/O-error results,
                // and only these are retried; any other result, success included, ends the loop.
                // waited grows by 100 per attempt and the loop stops at 20000, so there are at
                // most 200 attempts and 199 waits.
                if (result != 10 && result != 5 && result != 6 && result != 8)
                {
                    break;
                }
            }
            while (waited < 20000);
        }
        catch
        {
            // -703 lies outside SQLite's non-negative codes, so callers can tell a caught
            // exception from a library error; *ppDb is left as it stood.
            return -703;
        }
        return result;
    }

    /// <summary>
    /// Finalizes pStmt, treating null as success with 0 and an exception from the library as 2,
    /// SQLite's internal-error code. The caller's pointer is not cleared; finalizeAndClear does
    /// that.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    internal static unsafe int lorvilor_sqlite3_finalize(sqlite3_stmt* pStmt)
    {
        int result;
        if (pStmt == null)
        {
            result = 0;
        }
        else
        {
            try
            {
                result = sqlite3_finalize(pStmt);
            }
            catch
            {
                result = 2;
            }
        }
        return result;
    }

    /// <summary>
    /// Prepares UTF-8 SQL with the same retry rule as the open wrapper but with 50 ms waits and a
    /// 5000 ms limit: at most 100 attempts and 99 waits, about 4.95 seconds of sleep.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    internal static unsafe int lorvilor_sqlite3_prepare_v2(sqlite3* sqldb, sbyte* statement, int stat_len, sqlite3_stmt** pStmt, sbyte** statementTail)
    {
        // Clearing *pStmt first keeps the first pass from finalizing whatever the caller's
        // variable held on entry.
        int result = 0;
        *pStmt = (sqlite3_stmt*)null;
        try
        {
            uint waited = 0;
            do
            {
                if (waited != 0)
                {
                    Sleep(50);
                }
                waited = waited + 50;
                // A statement left in *pStmt by an attempt that returned a retried code is
                // finalized before the next attempt, so only the last statement survives.
                ulong previous = (ulong)*pStmt;
                if (previous != 0)
                {
                    lorvilor_sqlite3_finalize((sqlite3_stmt*)previous);
                }
                *pStmt = (sqlite3_stmt*)null;
                result = sqlite3_prepare_v2(sqldb, statement, stat_len, pStmt, statementTail);
                if (result != 10 && result != 5 && result != 6 && result != 8)
                {
                    break;
                }
            }
            while (waited < 5000);
        }
        catch
        {
            // Finalizes whatever statement the throwing attempt left, so a caller receiving -704
            // always gets a null *pStmt.
            lorvilor_sqlite3_finalize(*pStmt);
            *pStmt = (sqlite3_stmt*)null;
            result = -704;
        }
        return result;
    }

    /// <summary>
    /// Same as lorvilor_sqlite3_prepare_v2, but for UTF-16 SQL, where stat_len counts bytes, and
    /// with a 20000 ms limit: up to 400 attempts with 50 ms waits between them.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    internal static unsafe int lorvilor_sqlite3_prepare16_v2(sqlite3* sqldb, char* statement, int stat_len, sqlite3_stmt** pStmt, void** statementTail)
    {
        int result = 0;
        *pStmt = (sqlite3_stmt*)null;
        try
        {
            uint waited = 0;
            do
            {
                if (waited != 0)
                {
                    Sleep(50);
                }
                waited = waited + 50;
                ulong previous = (ulong)*pStmt;
                if (previous != 0)
                {
                    lorvilor_sqlite3_finalize((sqlite3_stmt*)previous);
                }
                *pStmt = (sqlite3_stmt*)null;
                result = sqlite3_prepare16_v2(sqldb, (void*)statement, stat_len, pStmt, statementTail);
                if (result != 10 && result != 5 && result != 6 && result != 8)
                {
                    break;
                }
            }
            while (waited < 20000);
        }
        catch
        {
            // -704 is shared with lorvilor_sqlite3_prepare_v2, so the code alone does not say
            // which variant failed.
            lorvilor_sqlite3_finalize(*pStmt);
            *pStmt = (sqlite3_stmt*)null;
            result = -704;
        }
        return result;
    }

    /// <summary>
    /// Steps pStmt, calling sqlite3_step again after each retried code with 50 ms waits, for up to
    /// 400 attempts. The code that ended the loop is returned, and -705 means an exception was
    /// caught.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    internal static unsafe int lorvilor_sqlite3_step(sqlite3_stmt* pStmt)
    {
        int result = 0;
        try
        {
            uint waited = 0;
            do
            {
                if (waited != 0)
                {
                    Sleep(50);
                }
                waited = waited + 50;
                result = sqlite3_step(pStmt);
                if (result != 10 && result != 5 && result != 6 && result != 8)
                {
                    break;
                }
            }
            while (waited < 20000);
        }
        catch
        {
            return -705;
        }
        return result;
    }

    /// <summary>
    /// Returns the column as UTF-16 text. The pointer is owned by the statement and is valid only
    /// until its next step, reset or finalize.
    /// </summary>
    internal static unsafe char* lorvilor_sqlite3_column_text16(sqlite3_stmt* pStmt, int i)
    {
        return (char*)sqlite3_column_text16(pStmt, i);
    }

    /// <summary>
    /// Runs UTF-16 SQL through InternalExecDBSQL with last argument 0, retrying the busy, locked,
    /// read-only and I/O-error codes with 50 ms waits for up to 400 attempts. The status of the
    /// final attempt is returned, and -708 means an exception was caught.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    internal static unsafe int execDBSQL_do(sqlite3* sqldb, char* statement, int stat_len)
    {
        int result;
        int status;
        try
        {
            uint waited = 0;
            do
            {
                if (waited != 0)
                {
                    Sleep(50);
                }
                waited = waited + 50;
                status = InternalExecDBSQL(sqldb, statement, stat_len, 0);
                if (status != 10 && status != 5 && status != 6 && status != 8)
                {
                    break;
                }
            }
            while (waited < 20000);
            result = status;
        }
        catch
        {
            result = -708;
        }
        return result;
    }

    /// <summary>
    /// Adds nothing to execDBSQL_do; the same arguments and result pass straight through.
    /// </summary>
    internal static unsafe int execDBSQL(sqlite3* sqldb, char* statin, int stat_len)
    {
        return execDBSQL_do(sqldb, statin, stat_len);
    }

    /// <summary>
    /// Same loop as execDBSQL_do, but InternalExecDBSQL gets 1 as its last argument, and a caught
    /// exception is reported as -709 instead of -708.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    internal static unsafe int silentExecDBSQL(sqlite3* sqldb, char* statement, int stat_len)
    {
        int result;
        int status;
        try
        {
            uint waited = 0;
            do
            {
                if (waited != 0)
                {
                    Sleep(50);
                }
                waited = waited + 50;
                status = InternalExecDBSQL(sqldb, statement, stat_len, 1);
                if (status != 10 && status != 5 && status != 6 && status != 8)
                {
                    break;
                }
            }
            while (waited < 20000);
            result = status;
        }
        catch
        {
            result = -709;
        }
        return result;
    }

    /// <summary>
    /// Both database-opening helpers pass their four arguments to their internal counterparts
    /// unchanged.
    /// </summary>
    internal static unsafe int openVaultDB(char* fName, inidbstruct* idb, int dbjournal, int conservememory)
    {
        return internal_openVaultDB(fName, idb, dbjournal, conservememory);
    }

    internal static unsafe int openFSDB(char* fName, inidbstruct* idb, int dbjournal, int conservememory)
    {
        return internal_openFSDB(fName, idb, dbjournal, conservememory);
    }

    /// <summary>
    /// Has an empty body.
    /// </summary>
    internal static void emptyDbHook()
    {
    }

    internal static unsafe uint GetEnvironmentVariable(char* lpName, char* lpBuffer, uint nSize)
    {
        return GetEnvironmentVariableW(lpName, lpBuffer, nSize);
    }

    internal static unsafe int DeleteFile(char* lpFileName)
    {
        return DeleteFileW(lpFileName);
    }

    internal static unsafe uint GetCurrentDirectory(uint nBufferLength, char* lpBuffer)
    {
        return GetCurrentDirectoryW(nBufferLength, lpBuffer);
    }

    /// <summary>
    /// mode is accepted and ignored; only pathname and flags reach open.
    /// </summary>
    internal static unsafe int wsbuopen(sbyte* pathname, int flags, int mode)
    {
        return open(pathname, flags);
    }

    internal static unsafe void* mymalloc(ulong len)
    {
        // Flag 8 is HEAP_ZERO_MEMORY, so the block is zero-filled. Memory from here and from the
        // lorvilor_* allocators belongs to the process heap and is released with myfree or the
        // lorvilor_*free functions.
        return HeapAlloc(GetProcessHeap(), 8, len);
    }

    /// <summary>
    /// ptr has to come from mymalloc or one of the lorvilor_* allocators, and it is invalid once
    /// this returns.
    /// </summary>
    internal static unsafe void myfree(void* ptr)
    {
        // No null check here, unlike lorvilor_globalfree and lorvilor_localfree.
        HeapFree(GetProcessHeap(), 0, ptr);
    }

    /// <summary>
    /// Creates no log and always reports 0.
    /// </summary>
    internal static int creatLog()
    {
        return 0;
    }

    /// <summary>
    /// Returns at once while log_created is 0. Otherwise it allocates a zeroed block of 65534 bytes
    /// (32767 UTF-16 units) and releases it again, writing nothing to any file.
    /// </summary>
    internal static unsafe void writeLogBlankLine()
    {
        if (log_created == 0)
        {
            log_created = 0;
            return;
        }
        char* buffer = (char*)HeapAlloc(GetProcessHeap(), 8, (ulong)65534);
        HeapFree(GetProcessHeap(), 0, buffer);
    }

    /// <summary>
    /// initLog, freeLog, emptyLogHook, writeMemLog and close_watchmem all have empty bodies.
    /// </summary>
    internal static void initLog()
    {
    }

    internal static void freeLog()
    {
    }

    internal static void emptyLogHook()
    {
    }

    internal static unsafe void writeMemLog(uint m, sbyte* s)
    {
    }

    internal static void close_watchmem()
    {
    }

    /// <summary>
    /// The memory-watch helpers record nothing: watchDo returns 0, and watchAlloc, watchMemQuery
    /// and watchFree each return 1 regardless of their arguments.
    /// </summary>
    internal static unsafe int watchDo(sbyte* stat, int stat_len)
    {
        return 0;
    }

    internal static unsafe int watchAlloc(ulong @out, int len, sbyte* func, int line)
    {
        return 1;
    }

    internal static unsafe int watchMemQuery(sbyte* id, ulong @in, sbyte* func, int line)
    {
        return 1;
    }

    internal static unsafe int watchFree(ulong @in, sbyte* func, int line)
    {
        return 1;
    }

    internal static unsafe void watchRealloc(ulong @out, ulong @in, int len, sbyte* func, int line)
    {
    }

    /// <summary>
    /// func and line are accepted and ignored. All lorvilor_* allocators share the process heap, so
    /// a block from any of them can go to either free function.
    /// </summary>
    internal static unsafe sbyte* lorvilor_globalalloc(ulong len, sbyte* func, int line)
    {
        return (sbyte*)HeapAlloc(GetProcessHeap(), 8, len);
    }

    /// <summary>
    /// Identical to lorvilor_globalalloc: zero-filled process-heap memory, with func and line
    /// ignored.
    /// </summary>
    internal static unsafe sbyte* lorvilor_globalmalloc(ulong len, sbyte* func, int line)
    {
        return (sbyte*)HeapAlloc(GetProcessHeap(), 8, len);
    }

    /// <summary>
    /// Allocates num times len zero-filled bytes; for example, 10 items of 4 bytes give a 40-byte
    /// block.
    /// </summary>
    internal static unsafe sbyte* lorvilor_globalcalloc(ulong num, ulong len, sbyte* func, int line)
    {
        return (sbyte*)HeapAlloc(GetProcessHeap(), 8, num * len);
    }

    /// <summary>
    /// A null pointer is accepted and ignored, as with C free; any other pointer has to come from
    /// these process-heap allocators.
    /// </summary>
    internal static unsafe void lorvilor_globalfree(void* ptr, sbyte* func, int line)
    {
        if (ptr == null)
        {
            return;
        }
        HeapFree(GetProcessHeap(), 0, ptr);
    }

    /// <summary>
    /// Resizes a process-heap block. Growth is zero-filled because of flag 8, and on failure null
    /// comes back while ptr stays valid, so assigning the result over the only copy of ptr would
    /// lose the block.
    /// </summary>
    internal static unsafe sbyte* lorvilor_globalrealloc(void* ptr, ulong len, sbyte* func, int line)
    {
        return (sbyte*)HeapReAlloc(GetProcessHeap(), 8, ptr, len);
    }

    /// <summary>
    /// The local allocators match the global ones call for call, so local and global blocks can be
    /// freed or resized through either family.
    /// </summary>
    internal static unsafe sbyte* lorvilor_localalloc(ulong len, sbyte* func, int line)
    {
        return (sbyte*)HeapAlloc(GetProcessHeap(), 8, len);
    }

    internal static unsafe sbyte* lorvilor_localmalloc(ulong len, sbyte* func, int line)
    {
        return (sbyte*)HeapAlloc(GetProcessHeap(), 8, len);
    }

    internal static unsafe sbyte* lorvilor_localcalloc(ulong num, ulong len, sbyte* func, int line)
    {
        return (sbyte*)HeapAlloc(GetProcessHeap(), 8, num * len);
    }

    internal static unsafe void lorvilor_localfree(void* ptr, sbyte* func, int line)
    {
        if (ptr == null)
        {
            return;
        }
        HeapFree(GetProcessHeap(), 0, ptr);
    }

    internal static unsafe sbyte* lorvilor_localrealloc(void* ptr, ulong len, sbyte* func, int line)
    {
        return (sbyte*)HeapReAlloc(GetProcessHeap(), 8, ptr, len);
    }

    /// <summary>
    /// Deletes with DeleteFileW only; the file's contents are not overwritten here before removal.
    /// </summary>
    internal static unsafe int MilitaryDeleteFile(char* fname)
    {
        return DeleteFileW(fname);
    }

    /// <summary>
    /// Removes the file named in the ANSI code page through _unlink, which returns 0 on success and
    /// -1 with errno set on failure.
    /// </summary>
    internal static unsafe int militaryunlink(sbyte* filename)
    {
        return _unlink(filename);
    }

    internal static unsafe int SetCurrentDirectory(char* lpPathName)
    {
        return SetCurrentDirectoryW(lpPathName);
    }

    /// <summary>
    /// Returns 1, the value that tells a structured-exception filter to run its handler, so every
    /// exception is accepted whatever its code or text.
    /// </summary>
    internal static unsafe int scanExceptionFilter(uint code, _EXCEPTION_POINTERS* ep, char* firstText, char* secondText)
    {
        return 1;
    }

    internal static unsafe int SetEnvironmentVariable(char* lpName, char* lpValue)
    {
        return SetEnvironmentVariableW(lpName, lpValue);
    }

    /// <summary>
    /// Any path whose attributes can be read counts as existing, directories included; any failure,
    /// such as access denied, reports 0.
    /// </summary>
    internal static unsafe int fileExists(char* file)
    {
        uint result;
        uint invalidAttributes = 4294967295;
        if (invalidAttributes == GetFileAttributesW(file))
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return (int)result;
    }

    /// <summary>
    /// Turns a Win32 error code into an HRESULT. Values that are 0 or already negative as int pass
    /// through unchanged. Others keep their low 16 bits under facility 7 with the failure bit set,
    /// so 2 becomes 0x80070002.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        uint result;
        if ((int)x <= 0)
        {
            result = x;
        }
        else
        {
            result = x & 65535 | 2147942400;
        }
        return (int)result;
    }

    internal static unsafe uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, char* lpBuffer, uint nSize, sbyte** Arguments)
    {
        return FormatMessageW(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
    }

    internal static unsafe int CreateDirectory(char* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes)
    {
        return CreateDirectoryW(lpPathName, lpSecurityAttributes);
    }

    /// <summary>
    /// Same bit reversal as reverseBits. For example, code 1 with len 4 gives 8 (binary 1000).
    /// </summary>
    internal static uint bi_reverse(uint code, int len)
    {
        uint result = 0;
        do
        {
            result = result | code & 1;
            code = code >> 1;
            result = result << 1;
            len = len - 1;
        }
        while (len > 0);
        return result >> 1;
    }

    /// <summary>
    /// param has to point to a TZip, because it is cast to one without a check.
    /// </summary>
    internal static unsafe uint writeAndClearSize(void* param, sbyte* buf, uint* size)
    {
        uint length = *size;
        if (length == 0)
        {
            return 0;
        }
        // An empty buffer returns 0 with no write. *size is zeroed only when writeZipOutput returns
        // nonzero; on 0 the caller's count is left as it was.
        uint result = writeZipOutput((TZip*)param, buf, length);
        if (result != 0)
        {
            *size = 0;
        }
        return result;
    }

    internal static unsafe uint writeToZip(void* param, sbyte* buf, uint size)
    {
        // A zero size returns 0 without calling writeZipOutput.
        if (size == 0)
        {
            return 0;
        }
        return writeZipOutput((TZip*)param, buf, size);
    }

    /// <summary>
    /// Passes the buffer straight to writeStateOutput and returns its result.
    /// </summary>
    internal static unsafe uint writeState(TState* s, sbyte* buf, uint size)
    {
        return writeStateOutput(s, buf, size);
    }

    /// <summary>
    /// Closes the zip output before anything else, so closeZipOutput finishes its work while the
    /// object is still live; zip is returned in both cases.
    /// </summary>
    internal static unsafe void* destroyZip(TZip* zip, uint flags)
    {
        closeZipOutput(zip);
        // Bit 0 of flags decides whether the object's memory is also freed after closing. With it
        // set, the returned pointer no longer refers to live memory.
        if ((flags & 1) != 0)
        {
            delete(zip);
        }
        return zip;
    }

    /// <summary>
    /// The third argument tells CreateZipInternal which form the first one has: 1 with this handle,
    /// 2 with a file name, 3 with a memory buffer and its length.
    /// </summary>
    internal static unsafe HZIP__* CreateZipHandle(void* h, sbyte* password)
    {
        return CreateZipInternal(h, 0, 1, password);
    }

    internal static unsafe HZIP__* CreateZip(char* fn, sbyte* password)
    {
        return CreateZipInternal(fn, 0, 2, password);
    }

    internal static unsafe HZIP__* CreateZip(void* z, uint len, sbyte* password)
    {
        return CreateZipInternal(z, len, 3, password);
    }

    /// <summary>
    /// Null returns false. Otherwise the first 4 bytes of the handle are read as an int and
    /// compared with 2, so hz has to point to readable memory.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsZipHandleZ(HZIP__* hz)
    {
        if (hz == null)
        {
            return false;
        }
        return *(int*)hz == 2;
    }

    /// <summary>
    /// Has an empty body.
    /// </summary>
    internal static void emptyZipHook()
    {
    }

    /// <summary>
    /// Always throws, carrying the exception that made the module fail to load as inner and the one
    /// raised while cleaning up as nested.
    /// </summary>
    internal static void throwNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// Both overloads always throw ModuleLoadException, with or without an inner exception.
    /// </summary>
    internal static void throwModuleLoadException(string errorMessage)
    {
        throw new ModuleLoadException(errorMessage);
    }

    internal static void throwModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// handler is added to the module uninitializer, which registerForUnloadEvents uses to have
    /// domainUnload run on unload.
    /// </summary>
    internal static void registerUninitializeHandler(EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Returns false while the recorded DllMain reason is 0 or 1 and true for any value above 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        int result;
        if (__scrt_native_dllmain_reason > 1)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    /// <summary>
    /// Reads nothing through cookie and always returns 0.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int keepAliveCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    [SecuritySafeCritical]
    internal static bool needsDefaultDomainInitialization()
    {
        int result;
        // True when hasPerProcess() holds and initializedPerProcess is clear, or when hasNative()
        // holds, initializedNative is clear and native startup is still uninitialized.
        if ((hasPerProcess() && !initializedPerProcess) || (hasNative() && !initializedNative && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    /// <summary>
    /// Returns the stored domainFlag as it stands.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isDomainFlagSet()
    {
        return domainFlag;
    }

    /// <summary>
    /// The reset methods each restore one of the startup statics above to its initial value; none
    /// of them takes the lock or touches domainCount.
    /// </summary>
    internal static void resetInitialized()
    {
        initialized = 0;
    }

    internal static void resetUninitialized()
    {
        uninitialized = 0;
    }

    internal static void resetDefaultDomainFlag()
    {
        isDefaultDomain = false;
    }

    internal static void resetPerProcessProgress()
    {
        perProcessProgress = Progress.NotStarted;
    }

    internal static void resetNativeProgress()
    {
        nativeProgress = Progress.NotStarted;
    }

    internal static void resetPerAppDomainProgress()
    {
        perAppDomainProgress = Progress.NotStarted;
    }

    internal static void resetVtablesProgress()
    {
        vtablesProgress = Progress.NotStarted;
    }

    /// <summary>
    /// languageSupport has to hold a slot prepared by allocateHandle, because setHandleText
    /// dereferences it.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void initializeDefaultDomain(LanguageSupport* languageSupport)
    {
        // The message is set first, so a failure inside initializePerProcess is reported with the
        // default-domain text.
        setHandleText((pb*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        initializePerProcess();
    }

    /// <summary>
    /// Sets the stage text first, so a failure in registration is reported with the
    /// unload-registration message, and then registers domainUnload.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void registerForUnloadEvents(LanguageSupport* languageSupport)
    {
        setHandleText((pb*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
        registerUninitializeHandler(new EventHandler(domainUnload));
    }

    /// <summary>
    /// Runs the app-domain exit callback; domainUnload and cleanupAfterFailure both call it before
    /// any process-level teardown.
    /// </summary>
    [SecurityCritical]
    internal static void uninitializeAppDomain()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// cookie is not read, and the result is always 0.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int uninitializeDefaultDomain(void* cookie)
    {
        // _exit_callback runs before the flags are cleared; _cexit only if nativeNeedsCexit is set.
        // Putting the startup state back to uninitialized lets needsDefaultDomainInitialization
        // report true again on a later load.
        _exit_callback();
        initializedPerProcess = false;
        if (nativeNeedsCexit)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            nativeNeedsCexit = false;
        }
        initializedNative = false;
        return 0;
    }

    /// <summary>
    /// PrePrepareMethod and the reliability contract mark this handler for advance preparation as a
    /// constrained execution region, so it can run during unload without fresh compilation.
    /// </summary>
    [PrePrepareMethod]
    [SecurityCritical]
    [ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void domainUnload(object source, EventArgs arguments)
    {
        // initialized must be nonzero, and the Interlocked.Exchange on uninitialized lets only the
        // first call through. Repeated or concurrent unload events therefore uninitialize once.
        // The call that brings domainCount to zero is the one that goes on to uninitializeProcess.
        if (initialized != 0 && Interlocked.Exchange(ref uninitialized, 1) == 0)
        {
            // Interlocked.Decrement returns the new value, so exactly one caller observes zero
            // even if several domains unload at once.
            bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
            uninitializeAppDomain();
            if (lastDomain)
            {
                uninitializeProcess();
            }
        }
    }

    /// <summary>
    /// Undoes the domainCount increment that initializeLanguageSupport made. Any exception thrown
    /// while undoing it is rethrown as a nested module-load exception, so the caller sees both
    /// failures.
    /// </summary>
    [ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void cleanupAfterFailure(LanguageSupport* languageSupport, Exception innerException)
    {
        try
        {
            // Mirrors domainUnload: the decrement that reaches zero also calls uninitializeProcess.
            bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
            uninitializeAppDomain();
            if (lastDomain)
            {
                uninitializeProcess();
            }
        }
        catch (Exception exception)
        {
            throwNestedModuleLoadException(innerException, exception);
        }
        catch
        {
            // This untyped catch receives throws that are not Exception objects, such as native
            // C++ exceptions, and reports them with no nested exception.
            throwNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Prepares the handle slot in languageSupport and returns the same pointer, so construction
    /// can be chained.
    /// </summary>
    [SecurityCritical]
    internal static unsafe LanguageSupport* constructLanguageSupport(LanguageSupport* languageSupport)
    {
        allocateHandle((pb*)languageSupport);
        return languageSupport;
    }

    /// <summary>
    /// Frees the slot's GCHandle and zeroes it; getHandleText must not be called on the slot
    /// afterwards.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void destroyLanguageSupport(LanguageSupport* languageSupport)
    {
        freeHandle((pb*)languageSupport);
    }

    /// <summary>
    /// Entry point for module load. It records the failure text, counts the domain in domainCount
    /// and runs initializeModule; on any failure it undoes the count and throws ModuleLoadException
    /// with the text of the stage that failed.
    /// </summary>
    [ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void initializeLanguageSupport(LanguageSupport* languageSupport)
    {
        bool countIncremented = false;
        // The increment sits in the finally of an empty try inside a constrained region. A thread
        // abort cannot fall between bumping domainCount and setting countIncremented. Cleanup
        // below runs only when the count was taken.
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // The text is set first, so if initializeModule throws, the ModuleLoadException carries
            // the message for this stage. initializeDefaultDomain and registerForUnloadEvents
            // overwrite it for their own stages.
            setHandleText((pb*)languageSupport, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref domainCount);
                countIncremented = true;
            }
            // initializeModule runs only after domainCount has been incremented, so any failure it
            // raises is undone by cleanupAfterFailure.
            initializeModule(languageSupport);
        }
        catch (Exception exception)
        {
            // Without the increment there is nothing to undo, so cleanup is skipped and only the
            // ModuleLoadException is thrown.
            if (countIncremented)
            {
                cleanupAfterFailure(languageSupport, exception);
            }
            // getHandleText returns the stage text stored last, so the message names the stage
            // that failed, and the caught exception becomes the inner exception.
            throwModuleLoadException(getHandleText((pb*)languageSupport), exception);
        }
        catch
        {
            if (countIncremented)
            {
                cleanupAfterFailure(languageSupport, null);
            }
            throwModuleLoadException(getHandleText((pb*)languageSupport), null);
        }
    }

    /// <summary>
    /// The first 8 bytes at handle hold a GCHandle as a 64-bit integer, written by allocateHandle.
    /// This rebuilds the GCHandle and returns its target as a string, or null if no text was set.
    /// After freeHandle has zeroed the slot, the conversion throws.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string getHandleText(pb* handle)
    {
        IntPtr pointer = new IntPtr(*(long*)handle);
        GCHandle gcHandle = (GCHandle)pointer;
        return (string)gcHandle.Target;
    }

    /// <summary>
    /// Replaces the handle's target with t and returns handle unchanged, so the call can be
    /// chained.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe pb* setHandleText(pb* handle, string t)
    {
        IntPtr pointer = new IntPtr(*(long*)handle);
        GCHandle gcHandle = (GCHandle)pointer;
        gcHandle.Target = t;
        return handle;
    }

    /// <summary>
    /// Frees the GCHandle and zeroes the 8-byte slot. Calling this twice would pass a zero handle
    /// to the conversion, which throws.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void freeHandle(pb* handle)
    {
        IntPtr pointer = new IntPtr(*(long*)handle);
        GCHandle gcHandle = (GCHandle)pointer;
        gcHandle.Free();
        *(long*)handle = (long)0;
    }

    /// <summary>
    /// Allocates a normal GCHandle with a null target and writes its value into the first 8 bytes
    /// at handle. The handle keeps whatever text setHandleText stores alive until freeHandle.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe pb* allocateHandle(pb* handle)
    {
        IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
        *(long*)handle = (long)pointer.ToPointer();
        return handle;
    }

    /// <summary>
    /// Returns the lock's GCHandle boxed as a ValueType, or null when lockHandle is null, so
    /// callers have to test for null before unboxing.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ValueType getLockHandle()
    {
        if (lockHandle != null)
        {
            IntPtr pointer = new IntPtr(lockHandle);
            return (ValueType)GCHandle.FromIntPtr(pointer);
        }
        return null;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void setLockObject(object value)
    {
        // lockHandle is cleared before allocateLockHandle receives the new object.
        lockHandle = (void*)(IntPtr)0L;
        allocateLockHandle(value);
    }

    /// <summary>
    /// True exactly when getLockObject returns a non-null object.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isLockAvailable()
    {
        int result;
        if (getLockObject() == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// The first reference, or any reference taken after the object is gone, creates a new lock
    /// object and restarts the count, so the count after this call is at least 1.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void addLockReference()
    {
        if (!isLockAvailable())
        {
            setLockObject(new object());
            lockReferenceCount = 0;
        }
        lockReferenceCount = lockReferenceCount + 1;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void removeLockReference()
    {
        lockReferenceCount = lockReferenceCount - 1;
        // The reference that takes the count to zero calls freeLockHandle.
        if (lockReferenceCount == 0)
        {
            freeLockHandle();
        }
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void enterLock()
    {
        // enterLock and exitLock pass getLockObject() straight to Monitor, which throws
        // ArgumentNullException for null. Use the try forms when the lock may be absent.
        Monitor.Enter(getLockObject());
    }

    /// <summary>
    /// Has to follow enterLock on the same thread; Monitor.Exit throws SynchronizationLockException
    /// when the calling thread does not hold the lock.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void exitLock()
    {
        Monitor.Exit(getLockObject());
    }

    /// <summary>
    /// Enters the lock only when a lock object exists and reports whether it did; a true result has
    /// to be matched by exitLock or tryExitLock.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool tryEnterLock()
    {
        bool entered = false;
        if (isLockAvailable())
        {
            enterLock();
            entered = true;
        }
        return entered;
    }

    /// <summary>
    /// Exits only when a lock object exists, so it returns false instead of throwing when there is
    /// none.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool tryExitLock()
    {
        bool exited = false;
        if (isLockAvailable())
        {
            exitLock();
            exited = true;
        }
        return exited;
    }

    /// <summary>
    /// Takes a reference, creating the lock object if needed, and then reports whether the object
    /// exists; the reference is kept even when the result is false.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    [SecurityCritical]
    internal static bool addLockReferenceAndCheck()
    {
        addLockReference();
        return isLockAvailable();
    }

    /// <summary>
    /// Same as removeLockReference, with no added checks.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void releaseLockReference()
    {
        removeLockReference();
    }

    /// <summary>
    /// Returns 1 after setting up the managed exit list, or 0 when no lock object is available. The
    /// 256-byte block holds 32 entries of 8 bytes, and Marshal.AllocHGlobal throws
    /// OutOfMemoryException rather than returning null.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        bool expected = true;
        int result = 0;
        if (addLockReferenceAndCheck() == expected)
        {
            IntPtr block = Marshal.AllocHGlobal(256);
            __onexitbegin_m = (delegate*<void>*)EncodePointer(block.ToPointer());
            // Begin and end equal means the list is empty, and new entries go at the end pointer.
            __onexitend_m = __onexitbegin_m;
            __exit_list_size_m = 32;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Sets up the app-domain exit list the same way as _initatexit_m, but returns 1 in both
    /// branches, so its result does not show whether the list was created.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_app_domain()
    {
        bool expected = true;
        if (addLockReferenceAndCheck() == expected)
        {
            IntPtr block = Marshal.AllocHGlobal(256);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(block.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }
        return 1;
    }

    /// <summary>
    /// Returns the handle of the module that defines ThisModule, which resolveFunctionPointer uses
    /// to resolve method tokens.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle getThisModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the value passed in as a metadata method token rather than an address, resolves it in
    /// this module and returns the method's native entry point.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe delegate*<void*> resolveFunctionPointer(delegate*<void*> methodToken)
    {
        RuntimeMethodHandle methodHandle;
        IntPtr functionPointer;
        ModuleHandle moduleHandle = getThisModuleHandle();
        methodHandle = moduleHandle.ResolveMethodHandle((int)(nint)methodToken);
        functionPointer = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
