using System;
using ZalneZa.Repository.Connector;

namespace ZalneZa.Repository.Oracle
{
	using global::Oracle.DataAccess.Client;

	/// <summary>
	/// Class implements a proxy for OracleCommandBuilder.
    /// Purpose of this class is to implement the common API on top
    /// Of each supported Database Provider
	/// </summary>
    internal class OracleCommandBuilderProxy : ICommandBuilderProxy, IDisposable
	{
		private OracleCommandBuilder m_CommandBuilder;
		private OracleDataAdapter _dataAdapter;

		/// <summary>
		/// Constructor for the OracleCommandBuilderProxy.
		/// </summary>
		/// <param name="adapt">An instance of an OracleDataAdapter</param>
		public OracleCommandBuilderProxy(OracleDataAdapter adapt)
		{
			_dataAdapter = adapt;
			// The builder derives its statements from the adapter's SelectCommand, so the adapter
			// must already have one; a null SelectCommand fails in GenerateCommands.
			this.m_CommandBuilder = new OracleCommandBuilder(adapt);
			GenerateCommands();
		}

		/// <summary>
		/// Assigns the generated commands to the adapter explicitly, so Update uses these instances
		/// with the copied timeout.
		/// </summary>
		private void GenerateCommands()
		{
			// generate UPDATE, INSERT and DELETE commands with same
			// timeout as our SELECT command
			int timeout = this._dataAdapter.SelectCommand.CommandTimeout;


			OracleCommand OC = this.m_CommandBuilder.GetUpdateCommand();
			OC.CommandTimeout = timeout;
			this._dataAdapter.UpdateCommand = OC;


			OracleCommand OC1 = this.m_CommandBuilder.GetInsertCommand();
			OC1.CommandTimeout = timeout;
			this._dataAdapter.InsertCommand = OC1;

			OracleCommand OC2 = this.m_CommandBuilder.GetDeleteCommand();
			OC2.CommandTimeout = timeout;
			this._dataAdapter.DeleteCommand = OC2;
		}

		/// <summary>
		/// Refreshes the schema
		/// </summary>
		public void RefreshSchema()
		{
			// Refreshing discards cached metadata, so the commands assigned earlier no longer
			// reflect the schema and are regenerated below.
			this.m_CommandBuilder.RefreshSchema();

			// we need to re-create the commands because refreshing the schema changes base type names
			// e.g. from "int" to "varcher" (or the other way around); when the schema changes, we need
			// to generate new commands to make sure that they take these changes into consideration and
			// create adequate SQL statements
			GenerateCommands();
		}

		/// <summary>
		/// Description of IDisposable.Dispose
		/// </summary>
		public void Dispose()
		{
			// The null check and reset make a second Dispose call a no-op.
			if (this.m_CommandBuilder != null)
			{
				this.m_CommandBuilder.Dispose();
				this.m_CommandBuilder = null;
			}
			GC.SuppressFinalize(this);
		}
	}
}
