/*
 * Wraps an OracleCommandBuilder bound to one data adapter behind ICommandBuilderProxy, exposing
 * schema refresh and disposal.
 */
using AlnoLix.ServerAPI.Provider;
using Oracle.DataAccess.Client;
using System;

namespace AlnoLix.ProviderODP
{
  internal class OracleCommandBuilderProxy : ICommandBuilderProxy
  {
    private OracleCommandBuilder m_CommandBuilder;

    public OracleCommandBuilderProxy(OracleDataAdapter adapt)
    {
      m_CommandBuilder = new OracleCommandBuilder(adapt);
    }

    public void RefreshSchema()
    {
      m_CommandBuilder.RefreshSchema();
    }

    #region IDisposable Members

    public void Dispose()
    {
      // Nulling the field makes repeat Dispose calls no-ops.
      if (m_CommandBuilder != null)
      {
        m_CommandBuilder.Dispose();
        m_CommandBuilder = null;
			}

			GC.SuppressFinalize(this);
    }

    #endregion
  }
}
