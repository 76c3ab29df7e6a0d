/*
 * Adapts a SqlCommandBuilder to the ICommandBuilderProxy interface by forwarding each member to
 * one builder created from the given SqlDataAdapter. The quote strings, schema refresh and the
 * generated delete, insert and update commands all pass straight through to that builder, and
 * Dispose disposes it.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolviTix.Common
{
    /// <summary>
    /// Wraps a SqlCommandBuilder behind ICommandBuilderProxy.
    /// </summary>
    internal class SqlCommandBuilderProxy : ICommandBuilderProxy, IDisposable
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so every member acts on the same
        /// builder.
        /// </summary>
        private SqlCommandBuilder m_cmdBuild;

        public SqlCommandBuilderProxy(SqlDataAdapter da)
        {
            m_cmdBuild = new SqlCommandBuilder(da);
        }

        public IDbDataAdapter DataAdapter
        {
            set
            {
                // The cast means assigning an adapter that is not a SqlDataAdapter throws
                // InvalidCastException, while null passes the cast unchanged.
                m_cmdBuild.DataAdapter = (SqlDataAdapter)value;
            }
            get
            {
                return m_cmdBuild.DataAdapter;
            }
        }
        
        public void RefreshSchema()
        {
            m_cmdBuild.RefreshSchema();
        }

        public IDbCommand GetDeleteCommand()
        {
            return m_cmdBuild.GetDeleteCommand();
        }

        public IDbCommand GetInsertCommand()
        {
            return m_cmdBuild.GetInsertCommand();
        }

        public IDbCommand GetUpdateCommand()
        {
            return m_cmdBuild.GetUpdateCommand();
        }

        public String QuotePrefix
        {
            get
            {
                return m_cmdBuild.QuotePrefix;
            }
            set
            {
                m_cmdBuild.QuotePrefix = value;
            }
        }

        public String QuoteSuffix
        {
            get
            {
                return m_cmdBuild.QuoteSuffix;
            }
            set
            {
                m_cmdBuild.QuoteSuffix = value;
            }
        }

        public void Dispose()
        {
            m_cmdBuild.Dispose();
        }
    }
}
