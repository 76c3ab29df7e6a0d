using System.Data;

namespace ZalneZa.Repository.Common.Metadata
{
  /// <summary>
  /// Represents the API used to execute raw SQL queries.
  /// </summary>
  public interface ISqlQueryExecutor
  {
    /// <summary>
    /// Executes the specified command and returns the first result.
    /// </summary>
    /// <param name="command">The SQL command to execute.</param>
    /// <returns>Result of the SQL command.</returns>
    object ExecuteScalar(string command);
    /// <summary>
    /// Executes the specified command and returns the output datatable.
    /// </summary>
    /// <param name="command">The SQL command to execute.</param>
    /// <returns>Datatable from the command.</returns>
    DataTable Execute(string command);
  }
}
