using ZalneZa.Common.Console.Arguments;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents the password of the database system user argument
    /// </summary>
    public sealed class DbSystemUserPasswordArg : PasswordArgument
    {
        /// <summary>
        /// Only supplies the id; masking comes from PasswordArgument.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("db-system-user-password");
    }
}
