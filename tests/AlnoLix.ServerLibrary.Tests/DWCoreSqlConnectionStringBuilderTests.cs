/*
 * Checks that the SQL connection string builder reads yes and no as true and false for its boolean
 * keywords.
 */
using Xunit;

namespace AlnoLix.ServerLibrary.Tests
{
    public class DWCoreSqlConnectionStringBuilderTests
    {
        [Fact]
        public void YesAndNoReadAsBooleans()
        {
            var builder = new DWCoreSqlConnectionStringBuilder("Data Source=db01;Initial Catalog=repo;Pooling=yes;Enlist=no");

            Assert.True(builder.Pooling);
            Assert.False(builder.Enlist);
        }
    }
}
