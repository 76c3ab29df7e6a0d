/*
 * Extension methods that translate between the console's enums and the database library's enums.
 * Each Convert maps members one to one by matching name in a switch. Any value without a case,
 * such as an integer cast to the enum, throws CommonConsoleException with the value and its type
 * name. The unqualified PostgreSqlSslMode is a different enum from the aliased
 * DatabasePostgreSqlSslMode, since otherwise the two Convert overloads would have the same
 * signature.
 */
using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Database.PostgreSql;
using ZalneZa.Common.Database.SqlServer;


using SqlServerDatabaseCollation = ZalneZa.Common.Database.SqlServer.SqlServerDatabaseCollation;
using DatabasePostgreSqlSslMode = ZalneZa.Common.Database.PostgreSql.PostgreSqlSslMode;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Each method is an extension, so callers write value.Convert(), and the compiler picks the
    /// overload by the value's enum type.
    /// </summary>
    public static class EnumsExtensions
    {
        /// <summary>
        /// Convert generic collation to specific one.
        /// </summary>
        /// <param name="source">Represents source value</param>
        /// <returns>Returns value of <see cref="SqlServerDatabaseCollation"/></returns>
        public static SqlServerDatabaseCollation Convert(this SqlServerCollation source)
        {
            switch (source)
            {
                case SqlServerCollation.CaseInsensitive:
                    return SqlServerDatabaseCollation.CaseInsensitive;
                case SqlServerCollation.CaseSensitive:
                    return SqlServerDatabaseCollation.CaseSensitive;
                case SqlServerCollation.ServerDefault:
                    return SqlServerDatabaseCollation.ServerDefault;
                default:
                    // This is reached for any value outside the three mapped members. A new
                    // SqlServerCollation member needs its own case here, or converting it will
                    // throw.
                    throw new CommonConsoleException(typeof(EnumsExtensions), "Unsupported value '{0}' of type '{1}'", source, source.GetType().Name);
            }
        }

        /// <summary>
        /// This goes from the console SSL mode to the database library's SSL mode. Only Allow,
        /// Disable, Prefer and Require are mapped.
        /// </summary>
        public static DatabasePostgreSqlSslMode Convert(this PostgreSqlSslMode value)
        {
            switch(value)
            {
                case PostgreSqlSslMode.Allow:
                    return DatabasePostgreSqlSslMode.Allow;
                case PostgreSqlSslMode.Disable:
                    return DatabasePostgreSqlSslMode.Disable;
                case PostgreSqlSslMode.Prefer:
                    return DatabasePostgreSqlSslMode.Prefer;
                case PostgreSqlSslMode.Require:
                    return DatabasePostgreSqlSslMode.Require;
                default: 
                    throw new CommonConsoleException(typeof(EnumsExtensions), "Unsupported value '{0}' of type {1}", value, typeof(PostgreSqlSslMode).Name);
            }
        }

        /// <summary>
        /// This is the reverse of the previous overload, with the same four members. Round-tripping
        /// one of them returns the value you started with.
        /// </summary>
        public static PostgreSqlSslMode Convert(this DatabasePostgreSqlSslMode value)
        {
            switch(value)
            {
                case DatabasePostgreSqlSslMode.Allow:
                    return PostgreSqlSslMode.Allow;
                case DatabasePostgreSqlSslMode.Disable:
                    return PostgreSqlSslMode.Disable;
                case DatabasePostgreSqlSslMode.Prefer:
                    return PostgreSqlSslMode.Prefer;
                case DatabasePostgreSqlSslMode.Require:
                    return PostgreSqlSslMode.Require;
                default: 
                    // Unmapped values fail here, just as in the forward conversion.
                    throw new CommonConsoleException(typeof(EnumsExtensions), "Unsupported value '{0}' of type {1}", value, typeof(DatabasePostgreSqlSslMode).Name);
            }
        }
    }
}
