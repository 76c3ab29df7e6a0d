/*
 * Checks that Parse keeps a field whole when quotes sit inside an unquoted value.
 */
using ZalneZa.Common.Utils;
using Xunit;

namespace ZalneZa.Common.Tests
{
    public class CsvHelperTests
    {
        [Fact]
        public void AQuoteInsideAnUnquotedValueKeepsTheTextBeforeIt()
        {
            Assert.Equal(new[] { "111", "b\"1\"c", "abc" }, new CsvHelper().Parse("111,b\"1\"c,abc"));
        }
    }
}
