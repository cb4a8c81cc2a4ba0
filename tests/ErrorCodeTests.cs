/*
 * Checks that HRESULT_FROM_WIN32 maps 5 to 0x80070005, keeps 0, and passes an HRESULT through
 * unchanged.
 */
using Xunit;

[Collection("Module1")]
public class ErrorCodeTests
{
    [Fact]
    public void Win32CodesBecomeHresultsAndHresultsPassThrough()
    {
        Assert.Equal(unchecked((int)0x80070005), Module1.HRESULT_FROM_WIN32(5));
        Assert.Equal(0, Module1.HRESULT_FROM_WIN32(0));
        Assert.Equal(unchecked((int)0x80004005), Module1.HRESULT_FROM_WIN32(0x80004005));
    }
}
