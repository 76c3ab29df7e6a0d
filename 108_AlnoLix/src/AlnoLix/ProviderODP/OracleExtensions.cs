/*
 * Extension methods that dispose an Oracle command together with each of its parameters, and an
 * adapter together with all four of its commands.
 */
using Oracle.DataAccess.Client;

namespace AlnoLix.ProviderODP
{
  internal static class OracleExtensions
  {
    public static void DisposeAll(this OracleCommand command)
    {
      // Parameters are disposed before their command; the collection itself is not cleared.
      foreach (OracleParameter param in command.Parameters)
      {
        param.Dispose();
      }

      command.Dispose();
    }

    /// <summary>
    /// Each command slot is nulled after its DisposeAll, so the adapter is left holding no disposed
    /// command.
    /// </summary>
    public static void DisposeAll(this OracleDataAdapter adapter)
    {
      if (adapter.SelectCommand != null)
      {
        adapter.SelectCommand.DisposeAll();
        adapter.SelectCommand = null;
      }

      if (adapter.UpdateCommand != null)
      {
        adapter.UpdateCommand.DisposeAll();
        adapter.UpdateCommand = null;
      }

      if (adapter.DeleteCommand != null)
      {
        adapter.DeleteCommand.DisposeAll();
        adapter.DeleteCommand = null;
      }

      if (adapter.InsertCommand != null)
      {
        adapter.InsertCommand.DisposeAll();
        adapter.InsertCommand = null;
      }

      adapter.Dispose();
    }
  }
}
