using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Help;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents the argument that defines the creation mode of database
    /// </summary>
    public sealed class DbCreateModeArg : DbCreateModeArgument
    {
        /// <summary>
        /// Only supplies the command-line id; all behaviour comes from DbCreateModeArgument.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("db-create-mode");
    }
}
