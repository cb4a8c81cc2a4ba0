// Stand-in for the zip utilities that were compiled into the original module, written from
// Module1's callers: the zip's output (a caller's file handle, a file it creates, or a memory
// block) and the writes to it. Adding entries is not part of this module.
using System;

internal struct HZIP__
{
    /// <summary>
    /// 2: a zip being written, what IsZipHandleZ checks.
    /// </summary>
    internal int flag;

    internal unsafe TZip* zip;
}

internal unsafe struct TZip
{
    /// <summary>
    /// What the output is: 1 a caller's file handle, 2 a file opened by name, 3 a memory block.
    /// </summary>
    internal uint kind;

    internal void* hfout;

    internal sbyte* obuf;

    internal uint mapsize;

    internal uint opos;
}

internal unsafe struct TState
{
    internal TZip* zip;
}

internal partial class Module1
{
    internal static unsafe HZIP__* CreateZipInternal(void* z, uint len, uint flags, sbyte* password)
    {
        void* hfout = null;
        if (flags == 1)
        {
            hfout = z;
        }
        else if (flags == 2)
        {
            // GENERIC_WRITE, CREATE_ALWAYS, FILE_ATTRIBUTE_NORMAL.
            hfout = CreateFileW((char*)z, 0x40000000, 0, null, 2, 0x80, null);
            if (hfout == (void*)-1)
            {
                return null;
            }
        }
        else if (z == null || len == 0)
        {
            return null;
        }
        TZip* zip = (TZip*)@new((ulong)sizeof(TZip));
        zip->kind = flags;
        zip->hfout = hfout;
        zip->obuf = flags == 3 ? (sbyte*)z : null;
        zip->mapsize = flags == 3 ? len : 0;
        zip->opos = 0;
        HZIP__* handle = (HZIP__*)@new((ulong)sizeof(HZIP__));
        handle->flag = 2;
        handle->zip = zip;
        return handle;
    }

    internal static unsafe uint writeZipOutput(TZip* zip, sbyte* buf, uint size)
    {
        if (zip->kind == 3)
        {
            if (size > zip->mapsize - zip->opos)
            {
                return 0;
            }
            Buffer.MemoryCopy(buf, zip->obuf + zip->opos, size, size);
            zip->opos = zip->opos + size;
            return size;
        }
        uint written;
        if (WriteFile(zip->hfout, buf, size, &written, null) == 0)
        {
            return 0;
        }
        return written;
    }

    internal static unsafe uint writeStateOutput(TState* state, sbyte* buf, uint size)
    {
        return writeZipOutput(state->zip, buf, size);
    }

    internal static unsafe void closeZipOutput(TZip* zip)
    {
        // A file opened by name is closed; a caller's handle stays open.
        if (zip->kind == 2 && zip->hfout != null)
        {
            CloseHandle(zip->hfout);
            zip->hfout = null;
        }
    }
}
