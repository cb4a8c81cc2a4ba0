using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

internal partial class Module1
{
    /// <summary>
    /// The mark at the start of an encrypted file. The header that follows holds the salt, the
    /// IV, the original length and the stored name; the AES-256-CBC ciphertext of the
    /// zlib-compressed contents comes after it.
    /// </summary>
    internal static readonly byte[] encryptedFileMark = Encoding.ASCII.GetBytes("M1EF");

    internal const int encryptionKeyIterations = 10000;

    // The sixth argument (0 from the wrappers), updatestatus (the program's status display is not
    // part of this module) and efs_encrypted (Windows' EFS, which this platform lacks) change
    // nothing in LocalEncryptFile and LocalDecryptFile.
    internal static unsafe int LocalEncryptFile(initstruct* ini, char* iFName, char* oFName, byte* src_sha, byte* dst_sha, int flags, int updatestatus, char* human_src, int compression_level, int efs_encrypted)
    {
        // 87 is ERROR_INVALID_PARAMETER.
        if (compression_level < -1 || compression_level > 9)
        {
            return 87;
        }
        byte[] plain;
        int status = readCipherInput(ini, iFName, src_sha, out plain);
        if (status != 0)
        {
            return status;
        }

        uint size = compressBound((uint)plain.Length);
        byte[] packed = new byte[size];
        fixed (byte* dest = packed, source = plain)
        {
            int result = compress2(dest, &size, source, (uint)plain.Length, compression_level);
            if (result != 0)
            {
                return 87;
            }
        }

        byte[] salt = new byte[16];
        using (var random = RandomNumberGenerator.Create())
        {
            random.GetBytes(salt);
        }
        var output = new MemoryStream();
        using (Aes aes = createFileCipher(ini, salt))
        {
            aes.GenerateIV();
            var header = new BinaryWriter(output, Encoding.Unicode);
            string name = human_src == null ? "" : new string(human_src);
            header.Write(encryptedFileMark);
            header.Write(salt);
            header.Write(aes.IV);
            header.Write((long)plain.Length);
            header.Write(name.Length);
            header.Write(name.ToCharArray());
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] cipher = encryptor.TransformFinalBlock(packed, 0, (int)size);
                output.Write(cipher, 0, cipher.Length);
            }
        }
        byte[] written = output.ToArray();
        File.WriteAllBytes(new string(oFName), written);
        copySha1(written, dst_sha);
        return 0;
    }

    internal static unsafe int LocalDecryptFile(initstruct* ini, char* iFName, char* oFName, byte* src_sha, byte* dst_sha, int flags, int updatestatus, int efs_encrypted, char* realname)
    {
        byte[] encrypted;
        int status = readCipherInput(ini, iFName, src_sha, out encrypted);
        if (status != 0)
        {
            return status;
        }

        // Anything that is not a whole file of this format under this password is ERROR_INVALID_DATA.
        byte[] plain;
        string name;
        try
        {
            var header = new BinaryReader(new MemoryStream(encrypted), Encoding.Unicode);
            if (!header.ReadBytes(encryptedFileMark.Length).SequenceEqual(encryptedFileMark))
            {
                return 13;
            }
            byte[] salt = header.ReadBytes(16);
            byte[] iv = header.ReadBytes(16);
            long length = header.ReadInt64();
            int nameLength = header.ReadInt32();
            if (length < 0 || length > int.MaxValue || nameLength < 0 || nameLength > encrypted.Length)
            {
                return 13;
            }
            name = new string(header.ReadChars(nameLength));
            int start = (int)header.BaseStream.Position;
            byte[] packed;
            using (Aes aes = createFileCipher(ini, salt))
            {
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    packed = decryptor.TransformFinalBlock(encrypted, start, encrypted.Length - start);
                }
            }
            plain = new byte[length];
            ulong size = (ulong)length;
            fixed (byte* dest = plain, source = packed)
            {
                if (uncompress(dest, &size, source, (ulong)packed.Length) != 0 || size != (ulong)length)
                {
                    return 13;
                }
            }
        }
        catch (Exception exception) when (exception is CryptographicException || exception is IOException || exception is ArgumentException)
        {
            return 13;
        }

        File.WriteAllBytes(new string(oFName), plain);
        copySha1(plain, dst_sha);
        if (realname != null)
        {
            // realname holds MAX_PATH (260) characters, its terminator included.
            int count = Math.Min(name.Length, 259);
            for (int i = 0; i < count; i++)
            {
                realname[i] = name[i];
            }
            realname[count] = '\0';
        }
        return 0;
    }

    /// <summary>
    /// Reads the file that encryptFile or decryptFile works on and gives sha its SHA-1. Returns 0,
    /// 87 (ERROR_INVALID_PARAMETER) when there is no password, or 2 (ERROR_FILE_NOT_FOUND).
    /// </summary>
    internal static unsafe int readCipherInput(initstruct* ini, char* iFName, byte* sha, out byte[] data)
    {
        data = null;
        if (ini == null || ini->password == null || *ini->password == '\0')
        {
            return 87;
        }
        string input = new string(iFName);
        if (!File.Exists(input))
        {
            return 2;
        }
        data = File.ReadAllBytes(input);
        copySha1(data, sha);
        return 0;
    }

    /// <summary>
    /// AES-256-CBC under a key derived from the settings' password and the salt (PBKDF2).
    /// </summary>
    internal static unsafe Aes createFileCipher(initstruct* ini, byte[] salt)
    {
        Aes aes = Aes.Create();
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        using (var derive = new Rfc2898DeriveBytes(new string(ini->password), salt, encryptionKeyIterations))
        {
            aes.Key = derive.GetBytes(32);
        }
        return aes;
    }

    internal static unsafe void copySha1(byte[] data, byte* sha)
    {
        if (sha == null)
        {
            return;
        }
        using (SHA1 sha1 = SHA1.Create())
        {
            byte[] hash = sha1.ComputeHash(data);
            for (int i = 0; i < hash.Length; i++)
            {
                sha[i] = hash[i];
            }
        }
    }
}
