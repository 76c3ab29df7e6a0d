using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Arguments.Database;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents the argument that defines the drop mode during DB operation
    /// </summary>
    public sealed class DbDropModeArg : DbDropModeArgument
    {
        /// <summary>
        /// Only supplies the command-line id; behaviour comes from DbDropModeArgument.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("db-drop-mode");
    }
}
