namespace ZalleNor.Engine.Tests
{
    using Xunit;
    using ZalleNor.Engine.Interface;

    public class InterfaceInfoTests
    {
        [Fact]
        public void BuildsTheMessageFromThePairs()
        {
            InterfaceInfo info = new InterfaceInfo();
            Assert.Equal(string.Empty, info.GetInfo());

            info.AddData("a", 2);
            info.AddData("b", "x");
            info.AddData("c", null);
            info.AddData("a", 1);

            Assert.Equal("{a:1}{b:x};", info.GetInfo());
        }

        [Fact]
        public void MessageReadsBackThroughCommandHelper()
        {
            InterfaceInfo info = new InterfaceInfo();
            info.AddData("cmd", "move");
            info.AddData("x", 3.25);

            CommandHelper helper = new CommandHelper(info.GetInfo());

            Assert.Equal("move", helper.GetString("cmd"));
            Assert.Equal(3.25, helper.GetDouble("x"));
        }
    }
}
