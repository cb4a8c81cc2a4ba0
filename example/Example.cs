/*
 * Runs an encrypt-then-decrypt round trip through Module1 on one file and exits 0 only when the
 * decrypted bytes equal the original. Strings and buffers are pinned for both calls because the
 * module takes raw pointers, and each call fills two 20-byte SHA-1 buffers that Report prints as
 * hex.
 */
using System;
using System.IO;
using System.Linq;

/// <summary>
/// Encrypts a file with the module's encryptFile into FILE.enc, decrypts that with decryptFile
/// into FILE.out, and shows what each call reports.
/// </summary>
internal static unsafe class Example
{
    private static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: mono Example.exe FILE PASSWORD");
            return 1;
        }
        string file = Path.GetFullPath(args[0]), encrypted = file + ".enc", decrypted = file + ".out";
        // Twenty bytes is the size of a SHA-1 digest, which is what each call writes into each
        // buffer.
        byte[] encryptSource = new byte[20], encryptTarget = new byte[20], decryptSource = new byte[20], decryptTarget = new byte[20];
        // 260 characters, because the stored name the module writes is cut to 259 plus a
        // terminator.
        char[] realname = new char[260];
        // The pointers are valid only inside this block, so both module calls and the reading of
        // realname happen within it.
        fixed (char* password = args[1], input = file, enc = encrypted, output = decrypted, name = Path.GetFileName(file), real = realname)
        fixed (byte* es = encryptSource, et = encryptTarget, ds = decryptSource, dt = decryptTarget)
        {
            var ini = new initstruct { password = password };
            int result = Module1.encryptFile(&ini, input, enc, es, et, 0, name, -1, 0);
            if (result != 0)
            {
                Console.WriteLine("encryptFile failed with error " + result);
                return 1;
            }
            Report("encryptFile", file, encrypted, encryptSource, encryptTarget);

            result = Module1.decryptFile(&ini, enc, output, ds, dt, 0, 0, real);
            if (result != 0)
            {
                Console.WriteLine("decryptFile failed with error " + result);
                return 1;
            }
            Report("decryptFile", encrypted, decrypted, decryptSource, decryptTarget);
            Console.WriteLine("stored name: " + new string(real));
        }
        bool same = File.ReadAllBytes(file).SequenceEqual(File.ReadAllBytes(decrypted));
        Console.WriteLine(Path.GetFileName(decrypted) + (same ? " equals " : " differs from ") + Path.GetFileName(file));
        return same ? 0 : 1;
    }

    private static void Report(string call, string from, string to, byte[] fromSha, byte[] toSha)
    {
        Console.WriteLine(call + " " + from + " -> " + to);
        Console.WriteLine("  SHA-1 of the file:      " + Hex(fromSha));
        Console.WriteLine("  SHA-1 of what it wrote: " + Hex(toSha));
    }

    private static string Hex(byte[] bytes)
    {
        // BitConverter gives "0A-FF" for the bytes 0x0A, 0xFF; dropping the dashes and lowering
        // the case gives "0aff".
        return BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
    }
}
