using Xunit;

public class SmokeTests : WorldTest
{
    [Fact]
    public void HomeLoadsAndAnswersTree()
    {
        var output = Run("load home\ntree");
        Assert.Contains("Canvas/homePanel/root/start_btn", output);
    }
}
