/*
 * Checks that InterfaceInfo yields empty text with no pairs, and otherwise joins the pairs as
 * {key:value} followed by ';'.
 */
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
            // The null value is expected to be left out. Re-adding "a" replaces its value in
            // place, so "a" stays first with 1.
            info.AddData("c", null);
            info.AddData("a", 1);

            Assert.Equal("{a:1}{b:x};", info.GetInfo());
        }
    }
}
