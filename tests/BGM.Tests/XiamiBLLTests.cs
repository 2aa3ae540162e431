using Xunit;

namespace BGM.Tests
{
    public class XiamiBLLTests
    {
        [Fact]
        public void FormatsSecondsWithHoursOnlyWhenThereAreAny()
        {
            Assert.Equal("02:05", XiamiBLL.FormatSecond(125));
            Assert.Equal("01:02:05", XiamiBLL.FormatSecond(3725));
            Assert.Equal("00:01", XiamiBLL.FormatMillisSecond(1999));
            // Half of a five-minute track: the progress is taken of the length in seconds.
            Assert.Equal("02:30", XiamiBLL.FormatProcess(300, 50));
        }
    }
}
