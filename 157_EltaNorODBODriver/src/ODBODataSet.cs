/*
 * Wraps the native interface block of one data set together with its connection and that
 * connection's exception builder. Disposal marks the data set closed on the explicit path and
 * calls ReleaseAccessors on both the explicit and the finalizer path. The public Dispose runs the
 * explicit path and suppresses finalization.
 */
using System;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.Common;
using EltaNor.Common.Exceptions;
using System.Runtime.InteropServices;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.Metadata;
using EltaNor.DatabaseInterfaces.MemberInfo;
using EltaNor.DatabaseInterfaces.Query;
using System.Runtime.InteropServices.ComTypes;
using EltaNor.Common.Tools;
using EltaNor.DatabaseInterfaces.CBinding;

using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using EltaNor.DatabaseInterfaces.Query.Exceptions;


namespace EltaNor.ODBODriver
{
    internal partial class ODBODataSet : IODBODataSet
    {
        private unsafe ODBODataSetPtrs* m_pIntfc;
        private bool m_isClosed;
        private ODBOConnection m_pConnection;
        private IReportingExceptionBuilder m_pExceptions;

        /// <summary>
        /// connection must not be null, since its ExceptionBuilder is read here.
        /// </summary>
        public unsafe ODBODataSet(ODBOConnection connection, ODBODataSetPtrs* pIntfc)
        {
            m_pIntfc = pIntfc;
            m_isClosed = false;
            m_pConnection = connection;
            m_pExceptions = connection.ExceptionBuilder;
        }

        /// <summary>
        /// m_isClosed is set only the first time, but ReleaseAccessors runs on every call, so
        /// repeated Dispose calls reach it again.
        /// </summary>
        private void DisposeHandle()
        {
            if (!m_isClosed)
            {
                m_isClosed = true;
            }
            ReleaseAccessors();
        }

        public virtual void Close()
        {
            if (this != null)
                (this as IDisposable).Dispose();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool p)
        {
            if (p)
            {
                #region Dispose.Body
                DisposeHandle();
                #endregion Dispose.Body
            }
            else
            {
                ReleaseAccessors();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
