namespace ZalneZa.Common.Database.Commands
{
    /// <summary>
    /// Describes a type which allows execution of database commands
    /// </summary>
    public interface ICommandExecutor : ICommandConvertible
    {
        /// <summary>
        /// Executes command using connection specified by the passed connection string.
        /// </summary>
        void Execute(string connectionString);

        /// <summary>
        /// Executes command using specified database connector.
        /// </summary>
        void Execute(ZalneZa.Common.Database.Connection.DatabaseConnector connector);
    }
}
