using SolviTix.Common;
using Xunit;

namespace SolviTix.Common.Tests
{
    public class SelectSqlStatementBuilderTests
    {
        [Fact]
        public void HavingIsWrittenBeforeOrderBy()
        {
            SelectSqlStatementBuilder select = new SelectSqlStatementBuilder(new SqlServerSqlStringHelper())
                .AddColumn("Caption").AddFromClause("Category").AddGroupByClause("Caption")
                .AddHavingClause("Caption").AddOrderByClause("Caption");

            Assert.Equal("SELECT [Caption] FROM [Category] GROUP BY [Caption] HAVING [Caption] ORDER BY [Caption]", select.ToString());
        }
    }
}
