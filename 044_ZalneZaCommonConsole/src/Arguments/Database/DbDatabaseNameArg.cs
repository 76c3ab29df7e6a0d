using ZalneZa.Common.Console.Arguments;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents database name argument
    /// </summary>
    public sealed class DbDatabaseNameArg : Argument
    {
        /// <summary>
        /// No value validation beyond the base class.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("db-database-name");
    }
}
