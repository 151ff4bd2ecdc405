/*
 * Checks a static cache that keeps three entries: Join inserts or refreshes a key as newest, Match
 * reads a value or yields the string "NULL" when absent, and Clean empties it. Each test calls
 * Clean first because the state is shared across tests.
 */
using Xunit;

namespace SelbeBex.Cache.Tests
{
    public class ContextTests
    {
        [Fact]
        public void MainSequenceKeepsTheThreeNewest()
        {
            Context.Clean();
            Context.Join("A", "a");
            Context.Join("B", "b");
            Context.Join("C", "c");
            Context.Join("D", "d");
            Context.Join("E", "e");
            // After E the cache holds C, D, E; rejoining C makes it newest, so joining A next
            // evicts D.
            Context.Join("C", "c");
            Context.Join("A", "a");
            Assert.Equal("a", Context.Match("A"));
            Assert.Equal("NULL", Context.Match("B"));
            Assert.Equal("c", Context.Match("C"));
            Assert.Equal("NULL", Context.Match("D"));
            Assert.Equal("e", Context.Match("E"));
        }

        [Fact]
        public void JoiningAMiddleKeyAgainTakesTheNewValueAndMakesItNewest()
        {
            Context.Clean();
            Context.Join("A", "a");
            Context.Join("B", "b");
            Context.Join("C", "c");
            Context.Join("B", "b2");
            Context.Join("D", "d");
            Assert.Equal("NULL", Context.Match("A"));
            // The tests expect this read not to refresh C: the order stays C, B, D, so joining E
            // evicts C.
            Assert.Equal("c", Context.Match("C"));
            Context.Join("E", "e");
            Assert.Equal("NULL", Context.Match("C"));
            Assert.Equal("b2", Context.Match("B"));
        }

        [Fact]
        public void CleanEmptiesTheCacheAndItWorksAfterwards()
        {
            Context.Clean();
            Context.Join("A", "a");
            Context.Join("B", "b");
            Context.Clean();
            Assert.Equal("NULL", Context.Match("A"));
            Assert.Equal("NULL", Context.Match("B"));
            Context.Join("W", "w");
            Context.Join("X", "x");
            Context.Join("Y", "y");
            // Z is the fourth entry after Clean, so the oldest, W, is evicted.
            Context.Join("Z", "z");
            Assert.Equal("NULL", Context.Match("W"));
            Assert.Equal("z", Context.Match("Z"));
        }
    }
}
