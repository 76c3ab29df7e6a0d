/*
 * Tears down Oracle ADO.NET objects: the adapter overload passes each non-null select, update,
 * delete and insert command to the command overload, which disposes every parameter before the
 * command, and then disposes the adapter itself.
 */
namespace ZalneZa.Repository.Oracle
{
    using global::Oracle.DataAccess.Client;

    internal static class OracleExtensions
    {
        /// <summary>
        /// The command must not be null, since its Parameters collection is read before anything is
        /// disposed.
        /// </summary>
        public static void DisposeAll(this OracleCommand command)
        {
            // Begin loop for command parameters
            foreach (OracleParameter parameter in command.Parameters)
            {
                parameter.Dispose();
            } // next parameter
            
            command.Dispose();
        }

        public static void DisposeAll(this OracleDataAdapter adapter)
        {
            if (adapter.SelectCommand != null)
            {
                adapter.SelectCommand.DisposeAll();
                // Clearing the property leaves the adapter holding no disposed command.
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
