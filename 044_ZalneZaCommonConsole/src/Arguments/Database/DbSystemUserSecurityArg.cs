using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Arguments.Database;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents database system user security argument
    /// </summary>
    public sealed class DbSystemUserSecurityArg : DbUserSecurityArgument
    {
        /// <summary>
        /// Only supplies the id; shares all behaviour with DbUserSecurityArgument.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("db-system-user-security");
    }
}
