using Xunit;

public class RuleTests
{
    [Fact]
    public void FormatTimeSplitsSecondsIntoHoursMinutesSeconds()
    {
        Assert.Equal("1時2分5秒", 3725.ExFormatTime());
        Assert.Equal("0秒", 0.ExFormatTime());
    }
}
