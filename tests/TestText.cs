using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

// Helpers shared by the tests: NUL-terminated UTF-8 text for the module's sbyte* arguments, and
// temporary paths.
internal static unsafe class TestText
{
    internal static byte[] Utf8(string s) => Encoding.UTF8.GetBytes(s + "\0");

    internal static string FromUtf16(char* p) => p == null ? null : new string(p);

    internal static string FromUtf8(sbyte* p) => p == null ? null : Marshal.PtrToStringAnsi((IntPtr)p);

    internal static string TempPath(string suffix) => Path.Combine(Path.GetTempPath(), "m1-" + Guid.NewGuid().ToString("N") + suffix);
}
