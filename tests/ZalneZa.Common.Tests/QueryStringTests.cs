/*
 * Checks that the QueryString indexer decodes percent-encoded values and that assigning through it
 * replaces an existing key.
 */
using ZalneZa.Common.Utils;
using Xunit;

namespace ZalneZa.Common.Tests
{
    public class QueryStringTests
    {
        [Fact]
        public void ParsedValuesReadBackAsSent()
        {
            // %2B must decode to a literal '+' and not to a space, and %2F to '/'.
            var query = new QueryString("?q=a%2Bb&path=%2Fhome");

            Assert.Equal("a+b", query["q"]);
            Assert.Equal("/home", query["path"]);
        }

        [Fact]
        public void AValueSetThroughTheIndexerReplacesTheOldOne()
        {
            var query = new QueryString("?page=1");

            query["page"] = "2";

            Assert.Equal("2", query["page"]);
        }
    }
}
