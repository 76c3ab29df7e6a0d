namespace ZalneZa.Common.Database.Commands
{
    /// <summary>
    /// Describes a type which allows execution of scalar database commands
    /// </summary>
    public interface ICommandScalarExecutor : ICommandConvertible
    {
        /// <summary>
        /// Executes command using connection specified by the passed connection string.
        /// </summary>
        object ExecuteScalar(string connectionString);

        /// <summary>
        /// Executes command using specified database connector.
        /// </summary>
        object ExecuteScalar(ZalneZa.Common.Database.Connection.DatabaseConnector connector);
    }
}
