using System;

internal partial class Module1
{
    internal static unsafe int LocalEncryptFile(initstruct* ini, char* iFName, char* oFName, byte* src_sha, byte* dst_sha, int flags, int updatestatus, char* human_src, int compression_level, int efs_encrypted)
    {
        throw new NotImplementedException("issue 6");
    }

    internal static unsafe int LocalDecryptFile(initstruct* ini, char* iFName, char* oFName, byte* src_sha, byte* dst_sha, int flags, int updatestatus, int efs_encrypted, char* realname)
    {
        throw new NotImplementedException("issue 6");
    }
}
