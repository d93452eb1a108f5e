using TalkSDK;
using Xunit;

public class TalkTests
{
    [Fact]
    public void InitReturnsZero()
    {
        Assert.Equal(0, Talk.Init());
    }
}
