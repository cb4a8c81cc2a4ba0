/*
 * Round-trips files through encryptFile and decryptFile. Both take the password from an initstruct
 * and fill two 20-byte SHA-1 buffers, one for the file read and one for the file written. The
 * tests compare those digests with ones computed here. They also check that output differs between
 * runs, that it shrinks with compression, and which codes come back for wrong passwords, damaged
 * or foreign input, missing files and bad levels.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;
using static TestText;

[Collection("Module1")]
public unsafe class EncryptionTests
{
    /// <summary>
    /// Encrypts with report.txt as the stored name; level defaults to -1.
    /// </summary>
    static int Encrypt(string password, string input, string output, byte[] srcSha, byte[] dstSha, int level = -1)
    {
        fixed (char* pw = password, i = input, o = output, name = "report.txt")
        fixed (byte* s = srcSha, d = dstSha)
        {
            var ini = new initstruct { password = pw };
            return Module1.encryptFile(&ini, i, o, s, d, 0, name, level, 0);
        }
    }

    /// <summary>
    /// realname receives the stored file name, NUL-terminated.
    /// </summary>
    static int Decrypt(string password, string input, string output, byte[] srcSha, byte[] dstSha, char[] realname)
    {
        fixed (char* pw = password, i = input, o = output, r = realname)
        fixed (byte* s = srcSha, d = dstSha)
        {
            var ini = new initstruct { password = pw };
            return Module1.decryptFile(&ini, i, o, s, d, 0, 0, r);
        }
    }

    static byte[] Sha1(string path)
    {
        using (SHA1 sha = SHA1.Create())
        {
            return sha.ComputeHash(File.ReadAllBytes(path));
        }
    }

    [Fact]
    public void RoundTripGivesBackTheFileAndItsName()
    {
        string plain = TempPath(".txt"), encrypted = plain + ".enc", decrypted = plain + ".out";
        File.WriteAllText(plain, "the quarterly figures, the quarterly figures");
        byte[] encSrc = new byte[20], encDst = new byte[20], decSrc = new byte[20], decDst = new byte[20];
        var realname = new char[260];
        Assert.Equal(0, Encrypt("secret", plain, encrypted, encSrc, encDst));
        Assert.Equal(0, Decrypt("secret", encrypted, decrypted, decSrc, decDst, realname));

        Assert.Equal(File.ReadAllBytes(plain), File.ReadAllBytes(decrypted));
        Assert.Equal("report.txt", new string(realname, 0, Array.IndexOf(realname, '\0')));
        // The digests chain across the round trip. The encrypter's source digest equals the
        // decrypter's output digest, and the encrypted file's digest is both the encrypter's
        // output digest and the decrypter's source digest.
        Assert.Equal(Sha1(plain), encSrc);
        Assert.Equal(encSrc, decDst);
        Assert.Equal(Sha1(encrypted), encDst);
        Assert.Equal(encDst, decSrc);
    }

    [Fact]
    public void OutputIsEncryptedSaltedAndCompressed()
    {
        string plain = TempPath(".txt");
        File.WriteAllText(plain, string.Concat(Enumerable.Repeat("a very repetitive line of text\n", 400)));
        byte[] sha = new byte[20];
        // One buffer serves both digest slots because this test ignores the digests.
        Assert.Equal(0, Encrypt("secret", plain, plain + ".1", sha, sha, 9));
        Assert.Equal(0, Encrypt("secret", plain, plain + ".2", sha, sha, 9));
        Assert.Equal(0, Encrypt("secret", plain, plain + ".0", sha, sha, 0));
        byte[] first = File.ReadAllBytes(plain + ".1");
        Assert.DoesNotContain("repetitive", Encoding.ASCII.GetString(File.ReadAllBytes(plain + ".0")));
        // Two runs with the same password and input must still give different bytes, as salted
        // output does.
        Assert.NotEqual(first, File.ReadAllBytes(plain + ".2"));
        // The input is 31 bytes times 400 lines, 12,400 bytes. Level 9 must be over ten times
        // smaller than level 0, and level 0 must still not show the plain words.
        Assert.True(first.Length * 10 < new FileInfo(plain + ".0").Length);
        // Level 10 lies outside 0 to 9 and is rejected with 87.
        Assert.Equal(87, Encrypt("secret", plain, plain + ".x", sha, sha, 10));
    }

    [Fact]
    public void WrongPasswordsDamageAndMissingInputsAreRefused()
    {
        string plain = TempPath(".txt"), encrypted = plain + ".enc", output = plain + ".out";
        File.WriteAllText(plain, "private");
        byte[] sha = new byte[20];
        var realname = new char[260];
        Assert.Equal(0, Encrypt("secret", plain, encrypted, sha, sha));

        // A password that differs only in case is refused with 13.
        Assert.Equal(13, Decrypt("Secret", encrypted, output, sha, sha, realname));
        byte[] damaged = File.ReadAllBytes(encrypted);
        // Flips one bit near the end of the file, and decryption must refuse the result.
        damaged[damaged.Length - 5] ^= 0x40;
        File.WriteAllBytes(encrypted, damaged);
        Assert.Equal(13, Decrypt("secret", encrypted, output, sha, sha, realname));
        // The plain file is refused as encrypted input, and so is the two-byte file written next.
        // None of these refusals leaves an output file.
        Assert.Equal(13, Decrypt("secret", plain, output, sha, sha, realname));
        File.WriteAllText(plain, "M1");
        Assert.Equal(13, Decrypt("secret", plain, output, sha, sha, realname));
        Assert.False(File.Exists(output));

        // A missing input gives 2 in both directions.
        Assert.Equal(2, Encrypt("secret", plain + ".missing", encrypted, sha, sha));
        Assert.Equal(2, Decrypt("secret", plain + ".missing", output, sha, sha, realname));
        fixed (char* i = plain, o = output)
        {
            // An initstruct with no password, and null digest buffers, is rejected with 87.
            var ini = new initstruct();
            Assert.Equal(87, Module1.encryptFile(&ini, i, o, null, null, 0, null, -1, 0));
        }
    }
}
