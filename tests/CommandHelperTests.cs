/*
 * Checks how CommandHelper reads a message made of braced key:value pairs. The tests cover lookup
 * by name and by indexer, typed reads, the empty-string and zero defaults, and Set replacing
 * earlier content.
 */
namespace ZalleNor.Engine.Tests
{
    using Xunit;
    using ZalleNor.Engine.Interface;

    public class CommandHelperTests
    {
        [Fact]
        public void ReadsEachPairOfTheCommandLine()
        {
            // The value is expected to split only at the first colon, so "{at:12:30}" yields
            // "12:30". The trailing ';' forms no pair, which leaves a count of 4.
            CommandHelper helper = new CommandHelper("{cmd:move}{x:3.5}{n:7}{at:12:30};");

            Assert.Equal(4, helper.Count);
            Assert.Equal("move", helper.GetString("cmd"));
            Assert.Equal("move", helper["cmd"]);
            Assert.Equal(3.5, helper.GetDouble("x"));
            Assert.Equal(7, helper.GetInt("n"));
            Assert.Equal("12:30", helper["at"]);
        }

        [Fact]
        public void MissingOrUnreadableValuesGiveEmptyAndZero()
        {
            // "{bad}" has no colon and is not counted. "{n:x}" is kept as a pair whose value is
            // not a number, so Count is 2 and GetInt gives 0.
            CommandHelper helper = new CommandHelper("{cmd:move}{bad}{n:x}");

            Assert.Equal(2, helper.Count);
            Assert.Equal(string.Empty, helper.GetString("none"));
            Assert.Equal(string.Empty, helper["none"]);
            Assert.Equal(string.Empty, helper.GetString(null));
            Assert.Equal(0, helper.GetDouble("none"));
            Assert.Equal(0, helper.GetInt("n"));
        }

        [Fact]
        public void SetAgainDropsTheEarlierPairs()
        {
            CommandHelper helper = new CommandHelper("{a:1}{b:2}");

            // Set is expected to replace the pairs rather than merge with them, so "a" is gone and
            // only "c" remains.
            helper.Set("{c:3}");

            Assert.Equal(1, helper.Count);
            Assert.Equal(string.Empty, helper["a"]);
            Assert.Equal(3, helper.GetInt("c"));
        }
    }
}
