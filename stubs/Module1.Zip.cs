// Stand-in for the zip utilities that were compiled into the original module, written from
// Module1's callers.
using System;

internal struct HZIP__
{
}

internal struct TZip
{
}

internal struct TState
{
}

internal partial class Module1
{
    internal static unsafe HZIP__* CreateZipInternal(void* z, uint len, uint flags, sbyte* password)
    {
        throw new NotImplementedException("issue 8");
    }

    internal static unsafe uint eat(TZip* zip, sbyte* buf, uint size)
    {
        throw new NotImplementedException("issue 8");
    }

    internal static unsafe uint ebc(long* state, sbyte* buf, uint size)
    {
        throw new NotImplementedException("issue 8");
    }

    internal static unsafe void eap(TZip* zip)
    {
        throw new NotImplementedException("issue 8");
    }
}
