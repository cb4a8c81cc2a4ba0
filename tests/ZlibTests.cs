/*
 * Checks Module1's zlib-style routines against known values and against the system libz. The
 * imported libz functions supply reference checksums and the library version string, and they free
 * the streams that Module1 initialises.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

[Collection("Module1")]
public unsafe class ZlibTests
{
    [DllImport("libz.so.1")]
    static extern sbyte* zlibVersion();

    [DllImport("libz.so.1")]
    static extern ulong adler32(ulong adler, byte* buf, uint len);

    [DllImport("libz.so.1")]
    static extern int deflateEnd(z_stream_s* strm);

    [DllImport("libz.so.1")]
    static extern int inflateEnd(z_stream_s* strm);

    [Fact]
    public void Crc32OfTheCheckString()
    {
        fixed (byte* p = Encoding.ASCII.GetBytes("123456789"))
        {
            // This is the standard CRC-32 check value for "123456789".
            Assert.Equal(0xCBF43926u, Module1.crc32(0, p, 9));
        }
        // A null buffer gives 0 whatever the starting CRC.
        Assert.Equal(0u, Module1.crc32(5, null, 3));
    }

    [Fact]
    public void CompressFitsTheBoundAndNeedsRoom()
    {
        // The input is 16000 bytes of one repeating 8-byte pattern, so it compresses well below
        // its length.
        byte[] input = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("abcdefgh", 2000)));
        uint bound = Module1.compressBound((uint)input.Length);
        byte[] output = new byte[bound];
        uint size = bound;
        fixed (byte* src = input, dst = output)
        {
            // size is both an input and an output: it gives the room in dst and returns the
            // compressed length. 0 is Z_OK.
            Assert.Equal(0, Module1.compress(dst, &size, src, (uint)input.Length));
            Assert.True(size < input.Length && size <= bound);
            size = 10;
            // 10 bytes cannot hold the output, so zlib's Z_BUF_ERROR (-5) is returned.
            Assert.Equal(-5, Module1.compress(dst, &size, src, (uint)input.Length));
        }
    }

    [Fact]
    public void Adler32CombineOfTwoHalvesEqualsTheWhole()
    {
        byte[] data = Encoding.ASCII.GetBytes("Adler-32 of two halves, combined " + new string('z', 70000));
        int half = data.Length / 2;
        fixed (byte* p = data)
        {
            // 1 is Adler-32's starting value, and each half is summed on its own.
            uint first = (uint)adler32(1, p, (uint)half);
            uint second = (uint)adler32(1, p + half, (uint)(data.Length - half));
            // The combine step takes the length of the second half only.
            Assert.Equal((uint)adler32(1, p, (uint)data.Length), Module1.adler32_combine(first, second, data.Length - half));
        }
    }

    [Fact]
    public void StreamInitialisationPassesZlibsChecks()
    {
        z_stream_s strm = default;
        // The version string and struct size let the init check that caller and library agree on
        // the layout. Level 9 is accepted.
        Assert.Equal(0, Module1.deflateInit_(&strm, 9, zlibVersion(), sizeof(z_stream_s)));
        deflateEnd(&strm);
        // The stream is reset before reuse, because level 10 is out of range and gets
        // Z_STREAM_ERROR (-2).
        strm = default;
        Assert.Equal(-2, Module1.deflateInit_(&strm, 10, zlibVersion(), sizeof(z_stream_s)));
        strm = default;
        Assert.Equal(0, Module1.inflateInit_(&strm, zlibVersion(), sizeof(z_stream_s)));
        inflateEnd(&strm);
    }

    [Fact]
    public void BitReversal()
    {
        // Reversing the low 3 bits: 6 is 110 and becomes 011, which is 3, and 1 is 001 and becomes
        // 100, which is 4.
        Assert.Equal(3u, Module1.reverseBits(6, 3));
        Assert.Equal(3u, Module1.bi_reverse(6, 3));
        Assert.Equal(4u, Module1.bi_reverse(1, 3));
    }
}
