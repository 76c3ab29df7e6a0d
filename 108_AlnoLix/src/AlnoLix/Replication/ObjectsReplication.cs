/*
 * Wraps one ObjectReplication instance and forwards connection setup, transactions, export, import
 * and information queries to it, while re-raising its transfer-progress and external-data events
 * to this object's own subscribers. The constructor creates the inner instance and hooks both
 * events, so notifications travel from the inner object through a private handler to the matching
 * public event. Every forwarding method first checks the inner field, which Close and Dispose set
 * to null; after that those methods do nothing or return false or null. The properties skip that
 * check and throw NullReferenceException once the instance is closed.
 */
namespace AlnoLix.Replication
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using AlnoLix.Tools.Configuration;
    using AlnoLix.Tools.Interfaces;
    using AlnoLix.Security.Interfaces;
    using AlnoLix.Data;
    using AlnoLix.ServerAPI.Provider;
    using AlnoLix.ServerAPI.Database;

    public class ObjectsReplication : IDisposable
    {
        #region Delegates

        public delegate void ProcessExternalData(object sender, ProcessExternalDataEventArgs e);
        public delegate void TransferProgress(object sender, TransferProgressEventArgs e);

        #endregion

        #region Events

        public event TransferProgress OnTransferProgress;
        private void m_objectReplication_OnTransferProgress(object sender, TransferProgressEventArgs e)
        {
            // Raising an event with no subscribers would throw, so the event is only invoked when
            // someone has attached a handler.
            if (OnTransferProgress != null) OnTransferProgress(sender, e);
        }

        public event ProcessExternalData OnProcessExternalData;
        private void m_objectReplication_OnProcessExternalData(object sender, ProcessExternalDataEventArgs e)
        {
            if (OnProcessExternalData != null) OnProcessExternalData(sender, e);
        }

        #endregion

        #region Member Variablen

        private ObjectReplication m_objectReplication = null;

        #endregion

        #region Kontructor

        public ObjectsReplication()
        {
            m_objectReplication = new ObjectReplication();
            // The handlers pass the original sender through unchanged, so subscribers receive the
            // inner ObjectReplication as sender rather than this wrapper.
            m_objectReplication.OnTransferProgress += new ReplicationBase.TransferProgress(m_objectReplication_OnTransferProgress);
            m_objectReplication.OnProcessExternalData += new ReplicationBase.ProcessExternalData(m_objectReplication_OnProcessExternalData);
        }

        #endregion

        #region Methods

        public void SetSourceConnection(string connString, DatabaseProviderType connType)
        {
            // A closed instance has a null field, so this call becomes a silent no-op instead of
            // throwing.
            if (m_objectReplication != null)
                m_objectReplication.SetSourceConnection(connString, connType);
        }

        public void SetTargetConnection(string connString, DatabaseProviderType connType)
        {
            if (m_objectReplication != null)
                m_objectReplication.SetTargetConnection(connString, connType);
        }

        public void BeginTransaction()
        {
            if (m_objectReplication != null)
                m_objectReplication.BeginTransaction();
        }

        public void RollbackTransaction()
        {
            if (m_objectReplication != null)
                m_objectReplication.RollbackTransaction();
        }

        public void CommitTransaction()
        {
            if (m_objectReplication != null)
                m_objectReplication.CommitTransaction();
        }

        public void StartExport(String exportFile)
        {
            if (m_objectReplication != null)
                m_objectReplication.StartExport(exportFile);
        }

        public Boolean ExportObjects(List<ObjectData> objects)
        {
            if (m_objectReplication != null)
                return m_objectReplication.SaveObjects(objects);
            return false;
        }

        public Boolean ExportObjects(String[] objects)
        {
            if (m_objectReplication != null)
                return m_objectReplication.SaveObjects(objects);
            return false;
        }

        /// <summary>
        /// Exports every object of one type: it selects all rows of objectType through objAccess,
        /// reads the GUID from the idColumnName column of each row and exports it through the
        /// single-object overload.
        /// </summary>
        public Boolean ExportObject(IDWCoreDataObject objAccess, String objectType, String idColumnName)
        {
            Boolean result = true;
            // The using block disposes the selected table once all rows have been exported.
            using (DataTable objects = objAccess.SelectObjects(objectType, String.Empty, String.Empty, true))
            {
                // A null or empty table exports nothing and yields true.
                if (objects != null)
                {
                    foreach (DataRow o in objects.Rows)
                    {
                        // The &= operator keeps looping after a failure, so every row is attempted
                        // and the result is false if any row failed. For example, with three rows
                        // returning true, false and true, the result is false. A value that is not
                        // a GUID string, including DBNull, which ToString turns into an empty
                        // string, makes the Guid constructor throw FormatException and ends the
                        // loop.
                        result &= ExportObject(objectType, new Guid(o[idColumnName].ToString()));
                    }
                }
            }
            return result;
        }

        public Boolean ExportObject(String objectType, Guid objectID)
        {
            if (m_objectReplication != null)
                return m_objectReplication.SaveObject(objectType, objectID);
            return false;
        }
        public Boolean Import(Guid parentobjectID, String parentObjectType, String importFile, String manualIdentifer)
        {
            if (m_objectReplication != null)
                return m_objectReplication.MergeUnknownObjects(parentobjectID, parentObjectType, importFile, manualIdentifer);
            return false;
        }

        /// <summary>
        /// With replaceIDs false this behaves exactly like the four-argument overload.
        /// </summary>
        public Boolean Import(Guid parentobjectID, String parentObjectType, String importFile, String manualIdentifer, Boolean replaceIDs)
        {
            if (m_objectReplication != null)
            {
                if (replaceIDs)
                {
                    // The inner Import takes manualIdentifer before importFile, the reverse of the
                    // MergeUnknownObjects order, with true, a null argument and the AllObjects
                    // rule passed as fixed values.
                    return m_objectReplication.Import(parentobjectID, parentObjectType, manualIdentifer, importFile, true, null, ObjectReplication.ImportRule.AllObjects);
                }
                return m_objectReplication.MergeUnknownObjects(parentobjectID, parentObjectType, importFile, manualIdentifer);
            }
            return false;
        }

        public void FinishExport(Boolean save, String manualIdentifer)
        {
            if (m_objectReplication != null)
                m_objectReplication.FinishExport(save, manualIdentifer);
        }

        public void StoreParentID(Guid parentID)
        {
            if (m_objectReplication != null)
                m_objectReplication.StoreParentID(parentID);
        }

        public ObjectReplicationInformation GetInformation(String filename)
        {
            // Starts as null so a closed instance returns null instead of throwing.
            ObjectReplicationInformation result = null;
            if (m_objectReplication != null)
                result = m_objectReplication.GetInformation(filename);
            return result;
        }

        public void Close()
        {
            // Disposing the inner instance and then clearing the field means a second Close finds
            // null and does nothing.
            if (m_objectReplication != null)
            {
                m_objectReplication.Dispose();
                m_objectReplication = null;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// These properties use the inner field without a null check, so reading or writing them
        /// after Close throws NullReferenceException.
        /// </summary>
        public IReplicationConnect TargetConnection
        {
            get { return m_objectReplication.TargetConnection; }
            set { m_objectReplication.TargetConnection = value; }
        }

        public IReplicationConnect SourceConnection
        {
            get { return m_objectReplication.SourceConnection; }
            set { m_objectReplication.SourceConnection = value; }
        }

        public Boolean ImportToDatabase
        {
            get { return m_objectReplication.ImportToDatabase; }
            set { m_objectReplication.ImportToDatabase = value; }
        }

        public List<KeyValuePair<String, DataSet>> ExternalOutput
        {
            get { return m_objectReplication.ExternalOutput; }
            set { m_objectReplication.ExternalOutput = value; }
        }
        #endregion

        #region IDisposable Member

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            // The object has already been cleaned up, so finalization is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called only from Dispose with true; the disposed flag stops a repeated Dispose from
        /// calling Close again, and Close on a closed instance would do nothing anyway.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                if (disposing)
                {
                    Close();
                }
            }
            disposed = true;
        }
        #endregion
    }
}
