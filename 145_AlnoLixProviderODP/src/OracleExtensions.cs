/*
 * Extension methods that release ODP.NET command and adapter objects together with what they own.
 * A command disposes each of its parameters and then itself. An adapter disposes its select,
 * update, delete and insert commands the same way, clears each property, and then disposes itself.
 */
namespace AlnoLix.ProviderODP
{
    /// <summary>
    /// The class for extension methods
    /// </summary>
    public static class OracleExtensions
    {
        /// <summary>
        /// Disposes the all command.
        /// </summary>
        /// <param name="command">The command</param>
        public static void DisposeAll(this Oracle.DataAccess.Client.OracleCommand command)
        {
            // Parameters are disposed but stay in the command's collection.
            foreach (Oracle.DataAccess.Client.OracleParameter parameter in command.Parameters)
            {
                parameter.Dispose();
            }

            command.Dispose();
        }

        /// <summary>
        /// Disposes the all.
        /// </summary>
        /// <param name="adapter">The adapter.</param>
        public static void DisposeAll(this Oracle.DataAccess.Client.OracleDataAdapter adapter)
        {
            if (adapter.SelectCommand != null)
            {
                adapter.SelectCommand.DisposeAll();
                // Clearing the property after disposal leaves the adapter holding no disposed
                // command.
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
