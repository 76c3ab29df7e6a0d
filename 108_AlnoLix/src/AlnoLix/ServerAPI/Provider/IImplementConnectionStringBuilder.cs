/*
 * Gives a connection string builder, either empty or parsed from a given string.
 */
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.ServerAPI.Provider
{
  public interface IImplementConnectionStringBuilder
  {
    IConnectionStringBuilder GetConnectionStringBuilder();
    IConnectionStringBuilder GetConnectionStringBuilder(string connectionString);
  }
}
