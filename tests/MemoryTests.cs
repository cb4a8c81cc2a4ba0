/*
 * Checks that each allocator pair hands out zero-filled blocks and that the realloc calls keep the
 * old bytes and zero the new tail.
 */
using Xunit;

[Collection("Module1")]
public unsafe class MemoryTests
{
    /// <summary>
    /// Checks that every byte in the half-open range from..to is zero.
    /// </summary>
    static void AssertZero(sbyte* p, int from, int to)
    {
        for (int i = from; i < to; i++)
        {
            Assert.Equal(0, p[i]);
        }
    }

    [Fact]
    public void ProcessHeapBlocksComeZeroFilledAndGrowKeepingTheirContents()
    {
        sbyte* block = (sbyte*)Module1.mymalloc(64);
        AssertZero(block, 0, 64);
        Module1.myfree(block);
        // Freeing null must not fail, for every free function here.
        Module1.myfree(null);

        sbyte* global = Module1.lorvilor_globalcalloc(4, 16, null, 0);
        AssertZero(global, 0, 64);
        for (int i = 0; i < 64; i++)
        {
            global[i] = (sbyte)(i + 1);
        }
        // Growing 64 bytes to 4096 keeps the values 1..64 and zero-fills bytes 64 to 4095.
        global = Module1.lorvilor_globalrealloc(global, 4096, null, 0);
        for (int i = 0; i < 64; i++)
        {
            Assert.Equal(i + 1, global[i]);
        }
        AssertZero(global, 64, 4096);
        Module1.lorvilor_globalfree(global, null, 0);
        Module1.lorvilor_globalfree(null, null, 0);

        sbyte* local = Module1.lorvilor_localmalloc(8, null, 0);
        AssertZero(local, 0, 8);
        local[7] = 9;
        local = Module1.lorvilor_localrealloc(local, 32, null, 0);
        Assert.Equal(9, local[7]);
        AssertZero(local, 8, 32);
        Module1.lorvilor_localfree(local, null, 0);
        Module1.lorvilor_localfree(null, null, 0);
    }
}
