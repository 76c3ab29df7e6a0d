using ZalneZa.Common.Console.Arguments;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents database schema user id argument
    /// </summary>
    public sealed class DbSchemaUserNameArg : Argument
    {
        /// <summary>
        /// The ID field is not readonly, unlike the other arguments.
        /// </summary>
        public static ArgId ID = ArgId.Create("db-schema-user-name");
    }
}
