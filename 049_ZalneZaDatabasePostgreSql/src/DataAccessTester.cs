/*
 * Constructing the class reads the Npgsql Refcursor enum value and formats it, discarding the
 * result.
 */
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Database.PostgreSql
{
    public class DataAccessTester
    {
        public DataAccessTester()
        {
            NpgsqlTypes.NpgsqlDbType value = NpgsqlTypes.NpgsqlDbType.Refcursor;
            value.ToString();
        }
    }
}
