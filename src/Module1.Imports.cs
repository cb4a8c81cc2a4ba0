/*
 * Declares the C runtime, SQLite and zlib entry points the module calls. It also adds one managed
 * compress2 overload that lets callers pass 32-bit lengths to zlib, whose uLong is 64 bits here.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Set once the log file exists. The log is empty in this build, so nothing sets it.
    /// </summary>
    internal static int log_created;

    [DllImport("ucrtbase.dll", EntryPoint = "_open", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int open(sbyte* p0, int p1);

    [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void sqlite3_result_text(sqlite3_context* p0, sbyte* p1, int p2, long p3);

    /// <summary>
    /// The first argument is the running CRC, 64 bits wide like every zlib uLong here.
    /// </summary>
    [DllImport("zlib1", EntryPoint = "crc32", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint crc32Native(ulong p0, byte* p1, uint p2);

    /// <summary>
    /// The final two arguments are zlib's version string and the size of the stream structure,
    /// which zlib compares with its own before initializing.
    /// </summary>
    [DllImport("zlib1", EntryPoint = "deflateInit2_", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int deflateInit2_(z_stream_s* p0, int p1, int p2, int p3, int p4, int p5, sbyte* p6, int p7);

    [DllImport("zlib1", EntryPoint = "inflateInit2_", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int inflateInit2_(z_stream_s* p0, int p1, sbyte* p2, int p3);

    [DllImport("zlib1", EntryPoint = "compress2", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int compress2(byte* p0, ulong* p1, byte* p2, ulong p3, int p4);

    /// <summary>
    /// LocalEncryptFile passes compressBound's result as *destLen; on return it holds the
    /// compressed size, which is what gets encrypted.
    /// </summary>
    internal static unsafe int compress2(byte* dest, uint* destLen, byte* source, uint sourceLen, int level)
    {
        // zlib's uLong is 64 bits here: the length goes in and comes back through a 64-bit copy.
        ulong length = *destLen;
        // This call resolves to the native declaration because &length is a ulong pointer;
        // sourceLen widens to ulong.
        int result = compress2(dest, &length, source, sourceLen, level);
        *destLen = (uint)length;
        return result;
    }

    /// <summary>
    /// On entry p1 is the output capacity and on return the number of bytes written, which
    /// LocalDecryptFile compares with the stored length.
    /// </summary>
    [DllImport("zlib1", EntryPoint = "uncompress", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int uncompress(byte* p0, ulong* p1, byte* p2, ulong p3);
}
