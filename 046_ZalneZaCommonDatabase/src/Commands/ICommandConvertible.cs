using System.Data;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Common.Database.Commands
{
    /// <summary>
    /// Describes an entity which can be converted to DatabaseCommand instance.
    /// </summary>
    public interface ICommandConvertible
    {
        /// <summary>
        /// Converts this instance to DatabaseCommand.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="executionContext">The execution context.</param>
        /// <param name="type">The type of the command.</param>
        DatabaseCommand ConvertToDbCommand(string connectionString, ExecutionContext executionContext = null, CommandType type = CommandType.Text);

        /// <summary>
        /// Converts this instance to DatabaseCommand.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <param name="executionContext">The execution context.</param>
        /// <param name="type">The type of the command.</param>
        DatabaseCommand ConvertToDbCommand(DatabaseConnector connector, ExecutionContext executionContext = null, CommandType type = CommandType.Text);
    }
}
