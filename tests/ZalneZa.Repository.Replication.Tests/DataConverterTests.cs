using System;
using System.Data;
using ZalneZa.Common.Database;
using Xunit;

namespace ZalneZa.Repository.Replication.Tests
{
    public class DataConverterTests
    {
        [Fact]
        public void AKeyReadFromTheTargetIsGivenBackInTheFormOfTheSourceDatabase()
        {
            // From SQL Server to Oracle: the Oracle key text goes back into the SQL Server source's Guid column.
            var source = new DataTable();
            source.Columns.Add("ID", typeof(Guid));
            var row = source.Rows.Add(Guid.Empty);
            row["ID"] = new DataConverter(ProviderType.SqlServer, ProviderType.Oracle).ConvertGuidToSource("0A1B2C3D-4E5F-4A6B-8C7D-9E0F1A2B3C4D");
            Assert.Equal(new Guid("0a1b2c3d-4e5f-4a6b-8c7d-9e0f1a2b3c4d"), row["ID"]);

            // From Oracle to SQL Server: the SQL Server key goes back as the upper-case text Oracle keeps.
            Assert.Equal("0A1B2C3D-4E5F-4A6B-8C7D-9E0F1A2B3C4D",
                new DataConverter(ProviderType.Oracle, ProviderType.SqlServer).ConvertGuidToSource("0a1b2c3d-4e5f-4a6b-8c7d-9e0f1a2b3c4d"));
        }
    }
}
