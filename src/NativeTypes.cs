using System.Runtime.InteropServices;

// The native types that Module1's declarations name. The Windows, C runtime, SQLite and regex
// types are used only through pointers (or by a declaration that nothing here calls), so they
// stay empty; a field is declared only where the module reads or writes it.

internal struct _BY_HANDLE_FILE_INFORMATION
{
}

internal struct _EXCEPTION_POINTERS
{
}

internal struct _FILETIME
{
}

internal struct _IO_COUNTERS
{
}

internal struct _iobuf
{
}

internal struct _LARGE_INTEGER
{
}

internal struct _LSA_OBJECT_ATTRIBUTES
{
}

internal struct _LSA_UNICODE_STRING
{
}

internal struct _LUID
{
}

internal struct _NETRESOURCEW
{
}

internal struct _OSVERSIONINFOW
{
}

internal struct _OVERLAPPED
{
}

internal struct _PROCESS_INFORMATION
{
}

internal struct _PROCESS_MEMORY_COUNTERS
{
}

internal struct _QUERY_SERVICE_CONFIGW
{
}

internal struct _RTL_CRITICAL_SECTION
{
}

internal struct _SECURITY_ATTRIBUTES
{
}

internal struct _SERVICE_STATUS
{
}

internal struct _STARTUPINFOW
{
}

internal struct _SYSTEM_INFO
{
}

internal struct _SYSTEMTIME
{
}

internal struct _TIME_ZONE_INFORMATION
{
}

internal struct _TOKEN_PRIVILEGES
{
}

internal struct _ULARGE_INTEGER
{
}

internal struct _WIN32_FIND_DATAW
{
}

internal struct cnfa
{
}

internal struct cvec
{
}

internal struct HICON__
{
}

internal struct HINSTANCE__
{
}

internal struct HKEY__
{
}

internal struct HWND__
{
}

internal struct nfa
{
}

internal struct SC_HANDLE__
{
}

internal struct sqlite3
{
}

internal struct sqlite3_backup
{
}

internal struct sqlite3_context
{
}

internal struct sqlite3_index_info
{
}

internal struct sqlite3_module
{
}

internal struct sqlite3_stmt
{
}

internal struct sqlite3_value
{
}

internal struct sqlite3_vtab
{
}

internal struct subre
{
}

internal struct tagMSG
{
}

internal struct TRex
{
}

internal struct vars
{
}

internal enum _DSROLE_PRIMARY_DOMAIN_INFO_LEVEL
{
}

internal enum _GET_FILEEX_INFO_LEVELS
{
}

internal enum _SECURITY_IMPERSONATION_LEVEL
{
}

internal enum _SID_NAME_USE
{
}

internal enum ASSOCSTR
{
}

internal enum EXTENDED_NAME_FORMAT
{
}

/// <summary>
/// zlib's z_stream as this platform lays it out: uInt is 32 bits, uLong and the pointers 64 bits.
/// deflateInit_ and inflateInit_ pass sizeof(z_stream_s) to zlib, which checks it.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct z_stream_s
{
    internal byte* next_in;
    internal uint avail_in;
    internal ulong total_in;
    internal byte* next_out;
    internal uint avail_out;
    internal ulong total_out;
    internal sbyte* msg;
    internal void* state;
    internal void* zalloc;
    internal void* zfree;
    internal void* opaque;
    internal int data_type;
    internal ulong adler;
    internal ulong reserved;
}

/// <summary>
/// The aggregate context that finalizeStrBuffer reads: the text built so far, from sqlite3_malloc.
/// </summary>
internal unsafe struct StrBuffer
{
    internal sbyte* z;
}

/// <summary>
/// The program's settings as the module reads them.
/// </summary>
internal unsafe struct initstruct
{
    /// <summary>
    /// The password that encryptFile and decryptFile derive their key from (UTF-16).
    /// </summary>
    internal char* password;

    /// <summary>
    /// The engine program's path (UTF-16). The engine's name is its file name without the
    /// extension.
    /// </summary>
    internal char* enginePath;
}

/// <summary>
/// An open database of the program: the vault or the file-system database.
/// </summary>
internal unsafe struct inidbstruct
{
    internal sqlite3* db;
}
