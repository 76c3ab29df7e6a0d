using ZalneZa.Common.Console.Arguments;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents the password of database schema user argument
    /// </summary>
    public sealed class DbSchemaUserPasswordArg : PasswordArgument
    {
        /// <summary>
        /// Only supplies the id; masking comes from PasswordArgument.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("db-schema-user-password");
    }
}
