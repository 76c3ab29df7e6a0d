using System;
using System.Collections.Generic;
using AlnoLix.Tools.Configuration;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Replication
{
    /// <summary>
    /// Export/Import data from/to databases and files
    /// </summary>
    public class ObjectsReplication:IDisposable
    {
        #region Private members
        private ObjectReplication m_objectReplication;
        #endregion

        #region Events and Delegates
        /// <summary>
        /// Occurs when the transfer progress needs to notify about their execution
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">A <see cref="TransferProgressEventArgs"/> that contains the event data</param>
        public delegate void TransferProgress(object sender, TransferProgressEventArgs e);
        /// <summary>
        /// Occurs when external data are available for processing
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">A <see cref="ProcessExternalDataEventArgs"/> that contains the event data</param>
        public delegate void ProcessExternalData(object sender, ProcessExternalDataEventArgs e);

        /// <summary>
        /// Occurs when the transaction progress needs to notify about their execution.
        /// </summary>
        public event TransferProgress OnTransferProgress;
        /// <summary>
        /// Re-raised with the original sender, so handlers see the inner ObjectReplication as the
        /// sender and not this wrapper.
        /// </summary>
        private void m_objectReplication_OnTransferProgress(object sender, TransferProgressEventArgs e)
        {
            if (OnTransferProgress != null)
                OnTransferProgress(sender, e);
        }

        /// <summary>
        /// Occurs when the external data are available for processing.
        /// </summary>
        public event ProcessExternalData OnProcessExternalData;
        private void m_objectReplication_OnProcessExternalData(object sender, ProcessExternalDataEventArgs e)
        {
            if (OnProcessExternalData != null)
                OnProcessExternalData(sender, e);
        }
        #endregion

        /// <summary>
        /// Initialize a new <see cref="ObjectsReplication"/>
        /// </summary>
        public ObjectsReplication()
        {
            this.m_objectReplication = new ObjectReplication();
            this.m_objectReplication.OnTransferProgress += new ReplicationBase.TransferProgress(this.m_objectReplication_OnTransferProgress);
            this.m_objectReplication.OnProcessExternalData += new ReplicationBase.ProcessExternalData(m_objectReplication_OnProcessExternalData);
        }

        /// <summary>
        /// Method to set a connection object.
        /// </summary>
        /// <param name="connString">Database connection string</param>
        /// <param name="connType">Database provider type</param>
        public void SetSourceConnection(string connString, DatabaseProviderType connType)
        {
            if (this.m_objectReplication != null)
                this.m_objectReplication.SetSourceConnection(connString, connType);
        }

        /// <summary>
        /// Method to set the target connection.
        /// </summary>
        /// <param name="connString">Database connection string</param>
        /// <param name="connType">Database provider type</param>
		public void SetTargetConnection(string connString,DatabaseProviderType connType)
        {
            if (this.m_objectReplication!=null)
                this.m_objectReplication.SetTargetConnection(connString, connType);
        }

        /// <summary>
        /// Starts a database transaction.
        /// </summary>
        public void BeginTransaction()
        {
            if (this.m_objectReplication!=null)
                this.m_objectReplication.BeginTransaction();
        }

        /// <summary>
        /// Rolls back a transaction from a pending state.
        /// </summary>
        public void RollbackTransaction()
        {
            if (this.m_objectReplication!=null)
                this.m_objectReplication.RollbackTransaction();
        }

        /// <summary>
        /// Commits the running database transaction.
        /// </summary>
        public void CommitTransaction()
        {
            if (this.m_objectReplication!=null)
                this.m_objectReplication.CommitTransaction();
        }

        /// <summary>
        /// Start a export process and create a file
        /// </summary>
        /// <param name="exportFile">Fullname of export file</param>
        public void StartExport(string exportFile)
        {
            if (this.m_objectReplication!=null)
                this.m_objectReplication.StartExport(exportFile);
        }
        /// <summary>
        /// Add objects to export file
        /// </summary>
        /// <param name="objects">List of <see cref="ObjectData"/></param>
        public bool ExportObjects(List<ObjectData> objects)
        {
            return (this.m_objectReplication!=null)&&
                    this.m_objectReplication.SaveObjects(objects);
        }
        /// <summary>
        /// Add objects to export file
        /// </summary>
        /// <param name="objects">Object keys</param>
        public bool ExportObjects(string[] objects)
        {
            return (this.m_objectReplication != null) &&
                    this.m_objectReplication.SaveObjects(objects);
        }
        /// <summary>
        /// Export an object by its access class
        /// </summary>
        /// <param name="objAccess">Access Class</param>
        /// <param name="objectType">Type of object</param>
        /// <param name="idColumnName">Name of Id column</param>
        /// <returns></returns>
        public bool ExportObject(IDWCoreDataObject objAccess, string objectType, string idColumnName)
        {
            bool returnValue = true;
            // Every row of the type is exported. The result stays false once any single export
            // fails, but the remaining rows are still tried.
            using (System.Data.DataTable dt = objAccess.SelectObjects(objectType, string.Empty, string.Empty, true))
            {
                if (dt != null)
                {
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        // The id column must hold text that parses as a Guid; otherwise
                        // FormatException stops the loop.
                        returnValue &= this.ExportObject(objectType, new Guid(dr[idColumnName].ToString()));
                    }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Add an object to export file
        /// </summary>
        /// <param name="objectType">Type of object</param>
        /// <param name="objectID">Object id</param>
        public bool ExportObject(string objectType, Guid objectID)
        {
            return (this.m_objectReplication != null) &&
                    this.m_objectReplication.SaveObject(objectType, objectID);
        }

        /// <summary>
        /// Merge import file to the current system
        /// </summary>
        /// <param name="parentobjectID">Set this parameter to Guid.Empty to synchronize all objects.
        /// Change this value to the root object's Id to add import objects to this object.</param>
        /// <param name="parentObjectType">Set this parameter to Guid.Empty to synchronize all objects.
        /// Change this value to the root object's Type to add import objects to this object.</param>
        /// <param name="importFile">The file name of import file</param>
        /// <param name="manualIdentifer">The manual identifer of user program</param>
        public bool Import(Guid parentobjectID, string parentObjectType, string importFile, string manualIdentifer)
        {
            return (this.m_objectReplication!=null)&&
                    this.m_objectReplication.MergeUnknownObjects(parentobjectID,parentObjectType,importFile,manualIdentifer);
        }

        /// <summary>
        /// Merge import file to the current system
        /// </summary>
        /// <param name="parentobjectID">Set this parameter to Guid.Empty to synchronize all objects. CHange this value to the root objects id to add import objects to this object.</param>
        /// <param name="parentObjectType">Set this parameter to Guid.Empty to synchronize all objects. CHange this value to the root object's  to add import objects to this object.</param>
        /// <param name="importFile">The file name of import file</param>
        /// <param name="manualIdentifer">The manual identifer of user program</param>
        /// <param name="replaceIDs">remove ID-Column-Restrictions and merge data independent of ID only</param>
        /// <returns>True, successfull</returns>
        public bool Import(Guid parentobjectID, string parentObjectType, string importFile, string manualIdentifer, bool replaceIDs)
        {
            if (this.m_objectReplication != null)
            {
                if (replaceIDs)
                {
                    // Note the argument order: manualIdentifer comes before importFile here,
                    // unlike in MergeUnknownObjects.
                    return this.m_objectReplication.Import(parentobjectID, parentObjectType, manualIdentifer, importFile, true, null, ObjectReplication.ImportRule.AllObjects);      
                }
                else
                {
                    return this.m_objectReplication.MergeUnknownObjects(parentobjectID, parentObjectType, importFile, manualIdentifer);
                }
            }

            return false;
        }

        /// <summary>
        /// Close export process
        /// </summary>
        /// <param name="save">Save the export file</param>
        /// <param name="manualIdentifer">User identifer</param>
        public void FinishExport(bool save, string manualIdentifer)
        {
            if (this.m_objectReplication!=null)
                this.m_objectReplication.FinishExport(save,manualIdentifer);
        }

        /// <summary>
        /// Add parent object ID to export file
        /// </summary>
        /// <param name="parentID">Parent objects id</param>
        public void StoreParentID(Guid parentID)
        {
            if (this.m_objectReplication!=null)
                this.m_objectReplication.StoreParentID(parentID);
        }

        /// <summary>
        /// Extracting the information from an COS exchange file
        /// </summary>
        /// <param name="filename">Fullname of exchange file</param>
        /// <returns>Information-Object</returns>
        public ObjectReplicationInformation GetInformation(string filename)
        {
            ObjectReplicationInformation returnValue = null;
            if (this.m_objectReplication!=null)
                returnValue = this.m_objectReplication.GetInformation(filename);
            return returnValue;
        }

        /// <summary>
        /// Close all databases connections
        /// </summary>
        public void Close()
        {
            // Disposes the inner replication and drops it, so later calls on the guarded members
            // do nothing.
            if(this.m_objectReplication!=null)
            {
                this.m_objectReplication.Dispose();
                this.m_objectReplication = null;
            }
        }

        /// <summary>
        /// Target connection object
        /// </summary>
        public AlnoLix.ServerAPI.Provider.IReplicationConnect TargetConnection
        {
            // These properties are not null-guarded and throw NullReferenceException after Close
            // or Dispose.
            get
            {
                return m_objectReplication.TargetConnection;
            }
            set
            {
                m_objectReplication.TargetConnection = value;
            }
        }

        /// <summary>
        /// Source database connection
        /// </summary>
        public AlnoLix.ServerAPI.Provider.IReplicationConnect SourceConnection
        {
            get
            {
                return m_objectReplication.SourceConnection;
            }
            set
            {
                m_objectReplication.SourceConnection = value;
            }
        }

        /// <summary>
        /// Indicate, that importing objects to database is active
        /// </summary>
        public bool ImportToDatabase
        {
            get { return m_objectReplication.ImportToDatabase; }
            set { m_objectReplication.ImportToDatabase = value; }
        }

        /// <summary>
        /// Named lists of DataSets, passed straight through to the inner replication.
        /// </summary>
        public List<KeyValuePair<string, System.Data.DataSet>> ExternalOutput
        {
            get
            {
                return m_objectReplication.ExternalOutput;
            }
            set
            {
                m_objectReplication.ExternalOutput = value;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this); //GC do not call object's finalizer
        }

        private bool disposed = false;

        /// <summary>
        /// Only managed resources are held, so nothing is released when disposing is false.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    //close all managed resources
                    this.Close();
                }
            }
            this.disposed = true;
        }

        #endregion
    }
}
