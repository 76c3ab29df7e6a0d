using System;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Common.Exceptions;
using Xunit;

namespace ZalneZa.Common.Database.Tests
{
    /// <summary>
    /// No provider plug-in stands beside these tests, so loading one fails the way it does on a
    /// machine where the driver is not installed.
    /// </summary>
    public class DatabaseAccessFactoryTests
    {
        [Fact]
        public void AbsentPostgreSqlProviderEndsInDriverNotFound()
        {
            var error = Assert.Throws<DatabaseDriverNotFoundException>(() => DatabaseAccessFactory.GetByProviderType(ProviderType.PostgreSql));

            Assert.Equal(ProviderType.PostgreSql, error.Provider);
            Assert.Contains("PostgreSQL Server", error.Message);
            Assert.False(CommonDatabase.IsAvailable(ProviderType.PostgreSql));
        }

        [Fact]
        public void AbsentSqlServerProviderAssemblyIsReportedByTheLoader()
        {
            var error = Assert.Throws<CommonException>(() => DatabaseAccessFactory.GetByProviderType(ProviderType.SqlServer));

            Assert.Equal(LogId.AssemblyFileMissing, error.EventId);
            Assert.Contains("ZalneZa.Database.SqlServer", error.Message);
        }
    }
}
