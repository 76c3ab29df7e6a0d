using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using AlnoLix.ServerAPI.Provider;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.Replication
{
    /// <summary>
    /// Base class of CoreExport and CoreImport that offers the base functionality required for exporting and importing replicated 
    /// workingsets and processing the replicated data
    /// </summary>
    public abstract class ReplicationBase : IDisposable
    {
        #region Data Members

        /// <summary>
        /// The workingset of the class that holds the loaded, to be serialized or to be saved data
        /// </summary>
        private DataSet m_WorkingSet = new DataSet();

        private const string m_RelationView = "TableRelations";

        #endregion


        #region Events & Delegates

        /// <summary>
        /// Event handler definition of OnTransferProgress
        /// </summary>
        /// <param name="sender">The source object that sends the event</param>
        /// <param name="e">The additional information belonging to the event</param>
        public delegate void TransferProgress(object sender, TransferProgressEventArgs e);
        /// <summary>
        /// Event that is fired while export or import progress is made
        /// </summary>
        public event TransferProgress OnTransferProgress;

        /// <summary>
        /// Event handler definition of OnProcessExternalData
        /// </summary>
        /// <param name="sender">The source object that sends the event</param>
        /// <param name="e">The additional information belonging to the event</param>
        public delegate void ProcessExternalData(object sender, ProcessExternalDataEventArgs e);
        /// <summary>
        /// Event that is fired while importing or exporting, so implementors can export/import additional data to be exported/imported
        /// </summary>
        public event ProcessExternalData OnProcessExternalData;

        #endregion


        #region Abstract Methods

        /// <summary>
        /// Returns the identifier of the content stored in the replication file
        /// </summary>
        /// <returns>The file content identifier</returns>
        protected abstract string GetFileContentIdentifier();

        #endregion


        #region Transaction Methods

        /// <summary>
        /// Starts a transaction on source and target connection
        /// </summary>
        public void BeginTransaction()
        {
            // Both transactions are separate; nothing here makes the source and target commit or
            // roll back together.
            if (m_SourceConnect != null) m_SourceConnect.BeginTransaction();
            if (m_TargetConnect != null) m_TargetConnect.BeginTransaction();
        }

        /// <summary>
        /// Commits the current transaction on source and target connection
        /// </summary>
        public void CommitTransaction()
        {
            // If the source commit throws, the target commit is skipped and its transaction stays
            // open.
            if (m_SourceConnect != null) m_SourceConnect.CommitTransaction();
            if (m_TargetConnect != null) m_TargetConnect.CommitTransaction();
        }

        /// <summary>
        /// Restores the transaction of the current transaction on source and target connection
        /// </summary>
        public void RollbackTransaction()
        {
            try { if (m_SourceConnect != null) m_SourceConnect.RollbackTransaction(); }
            finally { if (m_TargetConnect != null) m_TargetConnect.RollbackTransaction(); }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Returns the scope identifier of the area
        /// </summary>
        /// <param name="area">The area which scope identifier to return</param>
        /// <returns>A scope identifier</returns>
        public static string ScopeIdentifier(ReplicationArea area)
        {
            // Areas not listed return null.
            switch (area)
            {
                case ReplicationArea.ReplicateBoth: return "CommonObjectStore";
                case ReplicationArea.ReplicateDWCore: return "Projects";
                case ReplicationArea.ReplicateSSO: return "SingleSignOn";
                case ReplicationArea.ReplicateDorverenRoles: return "DorverenRoles";
                case ReplicationArea.ReplicateMediaFiles: return "ProjectSharedMedia";
            }
            return null;
        }

        #endregion


        #region Source/Target Connections

        /// <summary>
        /// The ReplicationConnect that is the source of the export or import
        /// </summary>
        public IReplicationConnect SourceConnection
        {
            get { return m_SourceConnect; }
            set
            {
                // Each assignment clears only the dependency info that came from the old source,
                // recomputes any order info now missing, then loads source users and tables into
                // the workingset, in that order.
                m_SourceConnect = value;
                ResetSourceInfo();
                RefreshInternalInfo();
                LoadSourceInfo();
            }
        }

        /// <summary>
        /// Specifies if setting of the source connection database was checked for compatibility and is ready for export
        /// </summary>
        public bool SourceSettingChecked
        {
            get { return m_SourceSettingChecked; }
            set { m_SourceSettingChecked = value; }
        }

        /// <summary>
        /// Sets the source connection providing conn as new connection and newType as new database type
        /// </summary>
        /// <param name="conn">The connection to use as source</param>
        /// <param name="connType">The type of the connection to use as source</param>
        public void SetSourceConnection(IDbConnection conn, DatabaseProviderType connType)
        {
            SourceConnection = GetPreparedConnection(conn, connType);
        }

        /// <summary>
        /// Sets the source connection providing connString as new connection string and newType as new database type
        /// </summary>
        /// <param name="connString">The connection string to use as source</param>
        /// <param name="connType">The type of the connection to use as source</param>
        public void SetSourceConnection(string connString, DatabaseProviderType connType)
        {
            SourceConnection = GetPreparedConnection(connString, connType);
        }

        /// <summary>
        /// The ReplicationConnect that is the target of the export or import
        /// </summary>
        public IReplicationConnect TargetConnection
        {
            get { return m_TargetConnect; }
            set
            {
                // The target takes priority over the source as the basis for delete and import
                // order, so setting a target recomputes any order info that was taken from the
                // source or was never filled.
                m_TargetConnect = value;
                ResetSourceInfo();
                ResetTargetInfo();
                RefreshInternalInfo();
                LoadTargetInfo();
            }
        }

        /// <summary>
        /// Specifies if setting of the target connection database was checked for compatibility and is ready for import
        /// </summary>
        public bool TargetSettingChecked
        {
            get { return m_TargetSettingChecked; }
            set { m_TargetSettingChecked = value; }
        }

        /// <summary>
        /// Sets the target connection providing conn as new connection and newType as new database type
        /// </summary>
        /// <param name="conn">The connection to use as target</param>
        /// <param name="connType">the type of the connection to use as target</param>
        public void SetTargetConnection(IDbConnection conn, DatabaseProviderType connType)
        {
            TargetConnection = GetPreparedConnection(conn, connType);
        }

        /// <summary>
        /// Sets the target connection providing connString as new connection string and newType as new database type
        /// </summary>
        /// <param name="connString">The connection string to use as target</param>
        /// <param name="connType">The type of the connection to use as target</param>
        public void SetTargetConnection(string connString, DatabaseProviderType connType)
        {
            TargetConnection = GetPreparedConnection(connString, connType);
        }

        #endregion


        #region Properties

        /// <summary>
        /// The ReplicationArea that is used to indicate what data needs to be replicated
        /// </summary>
        public ReplicationArea Area
        {
            get { return m_ReplicationArea; }
            set
            {
                // Setting the same area again keeps the existing dependency info and does no
                // database work.
                if (m_ReplicationArea != value)
                {
                    // A new area makes both delete and import order info stale, so both are reset
                    // whatever connection they came from.
                    m_ReplicationArea = value;
                    ResetSourceInfo();
                    ResetTargetInfo();
                    // With neither connection set, GetDependencyConnection would throw
                    // BothConnectionsMissingException, so the refresh is skipped and runs later
                    // when a connection is assigned.
                    if (m_SourceConnect != null || m_TargetConnect != null)
                    {
                        RefreshInternalInfo();
                    }
                }
            }
        }

        /// <summary>
        /// The workingset of the class that holds the loaded, to be serialized or to be saved data
        /// </summary>
        protected DataSet WorkingSet
        {
            get { return m_WorkingSet; }
            set { m_WorkingSet = value; }
        }

        #endregion


        #region Protected Methods

        /// <summary>
        /// Resets the workingset of the class
        /// </summary>
        protected void Clear()
        {
            // Forces a collection after disposal to free the memory of a large workingset before
            // the next one is built.
            if (m_WorkingSet != null)
            {
                m_WorkingSet.Clear();
                m_WorkingSet.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            // A new empty set is always created, so WorkingSet is never null after Clear, even if
            // it was null before.
            m_WorkingSet = new DataSet();
        }

        /// <summary>
        /// Saves the workingset to file specified by the exportFile argument
        /// </summary>
        /// <param name="exportFile">The full file name of the destination file</param>
        protected void Save(string exportFile, ObjectReplicationInformation RepInfo)
        {
            // FileMode.Create overwrites an existing file of the same name.
            using (FileStream fs = new FileStream(exportFile, FileMode.Create))
            {
                Save(fs, RepInfo);
            }
        }

        /// <summary>
        /// Saves the workingset to file specified by the exportFile argument
        /// </summary>
        /// <param name="exportFile">The full file name of the destination file</param>
        protected void Save(string exportFile)
        {
            using (FileStream fs = new FileStream(exportFile, FileMode.Create))
            {
                Save(fs);
            }
        }

        /// <summary>
        /// Compresses a .file file to an .rep file
        /// </summary>
        /// <param name="tmpFile">The file name of the .file file</param>
        /// <param name="exportFile">The file name of the .rep file</param>
        /// <param name="RepInfo">The info to be stored with the files</param>
        protected void Save(string tmpFile, string exportFile, ObjectReplicationInformation RepInfo)
        {
            // The .rep file is opened before the temp file; if the temp file is missing, the .rep
            // file has already been created or truncated.
            using (FileStream dst = new FileStream(exportFile, FileMode.Create))
            {
                using (FileStream src = new FileStream(tmpFile, FileMode.Open))
                {
                    ReplicationTools.SaveCompressedStream(src, dst, GetFileContentIdentifier(), RepInfo);
                }
            }
        }

        /// <summary>
        /// Compresses a .file file to an .rep file
        /// </summary>
        /// <param name="tmpFile">The file name of the .file file</param>
        /// <param name="exportFile">The file name of the .rep file</param>
        protected void Save(string tmpFile, string exportFile)
        {
            using (FileStream dst = new FileStream(exportFile, FileMode.Create))
            {
                using (FileStream src = new FileStream(tmpFile, FileMode.Open))
                {
                    ReplicationTools.SaveCompressedStream(src, dst, GetFileContentIdentifier());
                }
            }
        }

        /// <summary>
        /// Stores the workingset as stream holding the compressed and serialized format of it
        /// </summary>
        /// <param name="exportStream">The stream to store the serialized data in</param>
        protected void Save(Stream exportStream)
        {
            // Stamps the source database type into the file so an import can choose the converter;
            // this throws SourceConnectionMissingException when the workingset has no stamp and no
            // source is set.
            AddSourceDatabaseType();
            ReplicationTools.SaveCompressedStream(m_WorkingSet, exportStream, GetFileContentIdentifier());
        }

        /// <summary>
        /// Stores the workingset as stream holding the compressed and serialized format of it
        /// </summary>
        /// <param name="exportStream">The stream to store the serialized data in</param>
        /// <param name="RepInfo">The info to be stored with the file</param>
        protected void Save(Stream exportStream, ObjectReplicationInformation RepInfo)
        {
            AddSourceDatabaseType();
            ReplicationTools.SaveCompressedStream(m_WorkingSet, exportStream, GetFileContentIdentifier(), RepInfo);
        }

        /// <summary>
        /// Loads the data in the specified file into the workingset of the class
        /// </summary>
        /// <param name="importFile">The file to load the data from</param>
        protected void Load(string importFile)
        {
            // The stream is closed even if the identifier or version check in Load(Stream) throws.
            FileStream fs = null;
            try
            {
                fs = new FileStream(importFile, FileMode.Open);
                Load(fs);
            }
            finally
            {
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// Loads the content of the an .rep file into an .file file
        /// </summary>
        /// <param name="importFile">The .rep filename</param>
        /// <param name="tmpFile">The .file filename</param>
        /// <param name="identifier">The identifier from the .rep file</param>
        protected void LoadFile(string importFile, string tmpFile, string identifier)
        {
            using (FileStream dst = new FileStream(tmpFile, FileMode.Create))
            {
                using (FileStream src = new FileStream(importFile, FileMode.Open))
                {
                    // Takes the identifier as given instead of GetFileContentIdentifier, so a file
                    // can be read for content that is not this class's own.
                    ReplicationTools.LoadFileCompressedStream(src, dst, identifier);
                }
            }
        }

        /// <summary>
        /// Loads the content of the an .rep file into an .file file
        /// </summary>
        /// <param name="importFile">The .rep filename</param>
        /// <param name="tmpFile">The .file filename</param>
        protected void Load(string importFile, string tmpFile)
        {
            using (FileStream dst = new FileStream(tmpFile, FileMode.Create))
            {
                using (FileStream src = new FileStream(importFile, FileMode.Open))
                {
                    ReplicationTools.LoadCompressedStream(src, dst, GetFileContentIdentifier());
                }
            }
        }

        /// <summary>
        /// Loads the serialized and compressed content of importStream into the workingset
        /// </summary>
        /// <param name="importStream">The stream that holds the igen file format</param>
        protected void Load(Stream importStream)
        {
            // The loaded set replaces the current workingset completely, so source info filled in
            // earlier is dropped and only the target info is loaded again afterwards.
            m_WorkingSet = ReplicationTools.LoadCompressedStream(importStream, GetFileContentIdentifier());
            // The version is checked against the target before target info is merged in; a null
            // target connection is passed through as is.
            ReplicationTools.CheckVersion(m_WorkingSet, m_TargetConnect);
            // Does nothing when no target connection is set.
            LoadTargetInfo();
        }

        /// <summary>
        /// Holds table info required for deletion of data
        /// </summary>
        protected StringCollection DeleteTableInfo
        {
            get { return m_DeleteOrderInfo; }
        }

        /// <summary>
        /// Holds table info required for importing data
        /// </summary>
        protected StringCollection ImportTableInfo
        {
            get { return m_ImportOrderInfo; }
        }

        /// <summary>
        /// Loads the external properties info from already set source connection
        /// </summary>
        protected void LoadExtPropInfoFromSource()
        {
            // Only checks that a source connection is set; nothing is loaded.
            if (SourceConnection == null) throw new SourceConnectionMissingException();
        }

        /// <summary>
        /// Creates missing external properties (tables and style columns) in the target database
        /// </summary>
        protected void CreateExtPropInfoInTarget()
        {
        }

        /// <summary>
        /// Initializes the database converter for conversion of data selected with field names of one database and inserted in the other one
        /// </summary>
        /// <param name="source">The database provider type from the selected data</param>
        /// <param name="target">The database provider type from the insert into database</param>
        protected void InitializeConverter(DatabaseProviderType source, DatabaseProviderType target)
        {
            m_Conv = new DataConverter(source, target);
        }

        /// <summary>
        /// Has to be the first call to get an empty row in the targetTable, because it sets the context of the guid converter
        /// </summary>
        /// <param name="targetTable">The table to get the empty row from</param>
        /// <param name="sourceRow">The source row, cause tables could have different structure</param>
        /// <returns>An empty row of the specified table</returns>
        protected DataRow GetTargetRow(DataTable targetTable, DataRow sourceRow)
        {
            // Columns missing from the source row raise ArgumentException in the copy below and
            // are left at their default unless the table name ends in X or Y.
            DataRow ret = targetTable.NewRow();

            //now proceed to copy date of all columns except for automatic generated ones
            foreach (DataColumn column in targetTable.Columns)
            {
                // Auto-increment columns are left for the target table to generate.
                if (!column.AutoIncrement)
                {
                    try
                    {
                        // With no converter set by InitializeConverter, values are copied
                        // unchanged by column name.
                        if (m_Conv == null)
                        {
                            ret[column.ColumnName] = sourceRow[column.ColumnName];
                        }
                        else
                        { //INT64 conversion

                            // This matches a column literally named Int64, not columns of type
                            // Int64.
                            if (column.ColumnName == "Int64")
                            {
                                // Int64 columns are now updated in post-import step.
                                ret[column.ColumnName] = DBNull.Value;
                            }
                            else
                            {
                                ret[column.ColumnName] = m_Conv.ConvertedValue(column, sourceRow[column.ColumnName]);
                            }

                        }
                    }
                    catch (ArgumentException)
                    {
                        // The X and Y tables of the project lock relations may have different column names,
                        // their values are set to null
                        if (targetTable.TableName.EndsWith("X") || targetTable.TableName.EndsWith("Y"))
                        {
                            ret[column.ColumnName] = DBNull.Value;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Adds the row to targetTable.Rows at once, so failures on constraints or types show up
        /// here and not when the data is sent to the database.
        /// </summary>
        protected DataRow AddRow(DataTable targetTable, DataRow sourceRow)
        {
            DataRow ret = GetTargetRow(targetTable, sourceRow);
            targetTable.Rows.Add(ret);
            return ret;
        }


        /// <summary>
        /// Converts a sourceValue of a particular field from the source Database Provider type to a value that can be used in the target Database Provider System
        /// </summary>
        /// <param name="targetColumn">The column where the value will be inserted later. This is used for specifying the types involved to </param>
        /// <param name="sourceValue"></param>
        /// <returns></returns>
        protected object ConvertField(DataColumn targetColumn, object sourceValue)
        {
            if (m_Conv != null)
                return m_Conv.ConvertedValue(targetColumn, sourceValue);
            else
                return sourceValue;
        }

        /// <summary>
        /// Converts a sourceguid to a guid string which the target system will understand
        /// </summary>
        /// <param name="sourceGuid">The sourceguid to convert to the target system</param>
        /// <returns>A converted guid that the target system can use (might be a microsoft guid or an oracle guid)</returns>
        protected string ConvertGuidString(string sourceGuid)
        {
            if (m_Conv != null)
                return m_Conv.ConvertGuid(sourceGuid);
            else
                return sourceGuid;
        }

        /// <summary>
        /// Converts a targetGuid back into a sourceguid
        /// </summary>
        /// <param name="targetGuid">The target guid to convert back into a sourceguid</param>
        /// <returns>The converted sourceguid</returns>
        protected object ConvertGuidToSource(string targetGuid)
        {
            if (m_Conv != null)
                return m_Conv.ConvertGuidToSource(targetGuid);
            else
                return targetGuid;
        }

        /// <summary>
        /// Converts the used parameter names into parameter names that the target database systems are able to handle
        /// </summary>
        /// <param name="columnName">The column name to convert to the target database system</param>
        /// <param name="columnPosition">The position of the columnname in the columnnamelist</param>
        /// <returns>A parameter name supported by the target system</returns>
        protected string ParNameInList(string columnName, int columnPosition)
        {
            if (m_Conv != null)
                return m_Conv.TargetParameterName(columnName, columnPosition);
            else
                return columnName;
        }

        /// <summary>
        /// Helper method for firing the OnTransferProgress event
        /// </summary>
        /// <param name="sender">The object sending the event</param>
        /// <param name="type">The progress area type</param>
        /// <param name="current">The current location of progress</param>
        /// <param name="max">The final location of progress</param>
        protected void FireTransferProgress(object sender, ProgressArea type, int current, int max)
        {
            // The check and the call read the event field twice, so a handler removed on another
            // thread in between can cause a NullReferenceException.
            if (OnTransferProgress != null)
                OnTransferProgress(sender, new TransferProgressEventArgs(type, current, max));
        }

        /// <summary>
        /// Helper method for firing the OnProcessExternalData
        /// </summary>
        /// <param name="sender">The object sending the event</param>
        /// <param name="externalDataType">The identifier of the external data type</param>
        /// <param name="externalData">The external data</param>
        protected void FireProcessExternalData(object sender, string externalDataType, object externalData)
        {
            if (OnProcessExternalData != null)
                OnProcessExternalData(sender, new ProcessExternalDataEventArgs(externalDataType, externalData));
        }

        /// <summary>
        /// Returns a single row of the table set definition table sTable from the TargetConnection
        /// </summary>
        /// <param name="tableBaseName">The basename which's tableset definition row to get</param>
        /// <returns>A row from the tableSet definition table or null</returns>
        protected DataRow GetTargetTableSetDefinition(string tableBaseName)
        {
            if (TargetConnection == null)
                throw new TargetConnectionMissingException();
            // An empty name always gives null. The quote doubling keeps a name containing an
            // apostrophe inside the SQL literal.
            if (tableBaseName != String.Empty)
            {
                using (IDbCommand cmd = TargetConnection.CreateCommand())
                {
                    cmd.CommandText = "select * from sTable where UPPER(Name)='" + tableBaseName.ToUpper().Replace("'", "''") + "'";
                }
            }
            // No row is ever read, so this returns null for any name.
            return null;
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Refreshes internal information required for dependency handling during export and import
        /// </summary>
        protected void RefreshInternalInfo()
        {
            // Only order info marked None is recomputed; info already taken from a connection
            // stays until a reset marks it None.
            if (m_InfoDelete == Infosource.None)
                FillTableDependcyInfo(DependencyTarget.DeleteDependecies);
            if (m_InfoImport == Infosource.None)
                FillTableDependcyInfo(DependencyTarget.ImportDependencies);
        }

        /// <summary>
        /// Fills source required information (dependencies, usernames, tableinformation) into the working set
        /// </summary>
        protected virtual void LoadSourceInfo()
        {
            if (m_SourceConnect == null)
                return;

            // Version info goes in before the user and table info, for the same workingset the
            // file is later saved from.
            ReplicationTools.AddVersionInfo(m_WorkingSet, m_SourceConnect);
            ReplicationTools.FillSourceUserInfo(m_WorkingSet, m_SourceConnect);
            ReplicationTools.FillTableInfo(m_WorkingSet, m_SourceConnect);

            try
            {
                // The source-target user relation needs both user tables; when the target side is
                // not loaded yet, it is built later from LoadTargetInfo.
                ReplicationTools.AddSourceTargetUserRel(m_WorkingSet);
            }
            catch (TargetUserTableMissingException)
            {
                //Fail silent here, because can be it was a call of ResetTargetInfo
            }
        }

        /// <summary>
        /// Fills target required information (dependencies, usernames, tableinformation) into the working set
        /// </summary>
        protected virtual void LoadTargetInfo()
        {
            if (m_TargetConnect == null)
                return;

            ReplicationTools.FillTargetUserInfo(m_WorkingSet, m_TargetConnect);
            ReplicationTools.FillTableInfo(m_WorkingSet, m_TargetConnect);

            try
            {
                //done in spite of second call in LoadSourceInfo, because this method is also called in Setxxxconnection methods
                ReplicationTools.AddSourceTargetUserRel(m_WorkingSet);
            }
            catch (SourceUserTableMissingException)
            {
                //Fail silent here, because can be it was a call of ResetSourceInfo
            }
        }

        /// <summary>
        /// Gets a preprepared connection from ConnectionHandler
        /// </summary>
        /// <param name="newConn">The connection used in prep for ConnectionHandler.GetConnection</param>
        /// <param name="newType">The type used in prep for ConnectionHandler.GetConnection</param>
        /// <returns>An initialized ReplicationConnect connection instance</returns>
        private IReplicationConnect GetPreparedConnection(IDbConnection newConn, DatabaseProviderType newType)
        {
            IReplicationConnect conn;
            conn = ConnectionHandler.GetConnection(newType);
            conn.Init(newConn);
            return conn;
        }

        /// <summary>
        /// Gets a preprepared connection from ConnectionHandler
        /// </summary>
        /// <param name="newConnString">The connection string used in prep for ConnectionHandler.GetConnection</param>
        /// <param name="newType">The type used in prep for ConnectionHandler.GetConnection</param>
        /// <returns>An initialized ReplicationConnect connection instance</returns>
        private IReplicationConnect GetPreparedConnection(string newConnString, DatabaseProviderType newType)
        {
            IReplicationConnect conn;
            conn = ConnectionHandler.GetConnection(newType);
            conn.Init(newConnString);
            return conn;
        }

        /// <summary>
        /// Fills the dependency info for delete or import tables
        /// </summary>
        /// <param name="target">Indicates dependence for delete or import tables</param>
        private void FillTableDependcyInfo(DependencyTarget target)
        {
            // Throws BothConnectionsMissingException when neither connection is set.
            IReplicationConnect actconn = GetDependencyConnection(target);

            if (target == DependencyTarget.ImportDependencies)
                m_ImportOrderInfo = ReplicationTools.FillImportDependencyInfo(m_ReplicationArea, actconn);
            else
                m_DeleteOrderInfo = ReplicationTools.FillDeleteDependencyInfo(m_ReplicationArea, actconn);
        }

        /// <summary>
        /// Gets the active connection (target or source) we will use to gather info about tables dependency
        /// </summary>
        /// <param name="target">The dependency table info the connection is for</param>
        /// <returns>The active connection (target or source) we will use to gather info about tables dependency</returns>
        private IReplicationConnect GetDependencyConnection(DependencyTarget target)
        {
            // Records which connection the order info came from, so ResetSourceInfo or
            // ResetTargetInfo clears only info tied to the connection being replaced.
            if (m_TargetConnect != null)
            {
                if (target == DependencyTarget.ImportDependencies)
                    m_InfoImport = Infosource.Target;
                else
                    m_InfoDelete = Infosource.Target;

                return m_TargetConnect;
            }
            else if (m_SourceConnect != null)
            {
                if (target == DependencyTarget.ImportDependencies)
                    m_InfoImport = Infosource.Source;
                else
                    m_InfoDelete = Infosource.Source;

                return m_SourceConnect;
            }
            else
                throw new BothConnectionsMissingException();
        }

        /// <summary>
        /// Resets all information (usernames etc) from the source connect from the internal workingset
        /// </summary>
        private void ResetSourceInfo()
        {
            // Info taken from the target is kept here, because the target stays valid when only
            // the source changes.
            if (m_InfoDelete == Infosource.Source)
                m_InfoDelete = Infosource.None;
            if (m_InfoImport == Infosource.Source)
                m_InfoImport = Infosource.None;
        }

        /// <summary>
        /// Resets all information (usernames etc) from the target connect from the internal workingset
        /// </summary>
        private void ResetTargetInfo()
        {
            // Info taken from the source is kept here, because the source stays valid when only
            // the target changes.
            if (m_InfoDelete == Infosource.Target)
                m_InfoDelete = Infosource.None;
            if (m_InfoImport == Infosource.Target)
                m_InfoImport = Infosource.None;
        }

        /// <summary>
        /// Returns the db type of the db the data in the working set was extracted from
        /// </summary>
        /// <returns>The db type</returns>
        protected DatabaseProviderType GetDBTypeFromWorkingset()
        {
            // Files without the SourceDatabaseType table are treated as coming from SqlServer2000.
            DataTable sourceTable = m_WorkingSet.Tables["SourceDatabaseType"];
            if (sourceTable != null)
                return (DatabaseProviderType)Enum.Parse(typeof(DatabaseProviderType), sourceTable.Rows[0]["TypeCol"].ToString(), true);
            return DatabaseProviderType.SqlServer2000;
        }

        /// <summary>
        /// Adds a table 'SourceDatabaseType' with single row and single column 'TypeCol' containing the name of the type of source db to the workingset
        /// NOTE: will only do so when it isn't there yet
        /// </summary>
        private void AddSourceDatabaseType()
        {
            // Checked first so a workingset that was loaded or saved before keeps its original
            // type and does not need a source connection.
            if (m_WorkingSet.Tables.Contains("SourceDatabaseType")) return;
            if (SourceConnection == null)
                throw new SourceConnectionMissingException();

            DataTable TablesRequiredByDataStructure = new DataTable("SourceDatabaseType");
            TablesRequiredByDataStructure.Columns.Add("TypeCol", typeof(string));
            m_WorkingSet.Tables.Add(TablesRequiredByDataStructure);
            DataRow tadr = TablesRequiredByDataStructure.NewRow();
            tadr["TypeCol"] = m_SourceConnect.Type.ToString();
            TablesRequiredByDataStructure.Rows.Add(tadr);
        }

        /// <summary>
        /// Disposes the fields of ReplicationBase
        /// </summary>
        public void Dispose()
        {
            // Disposes the connections first, then the workingset; calling Dispose again does
            // nothing, because the fields are set to null.
            if (m_SourceConnect != null)
            {
                m_SourceConnect.Dispose();
                m_SourceConnect = null;
            }
            if (m_TargetConnect != null)
            {
                m_TargetConnect.Dispose();
                m_TargetConnect = null;
            }
            if (m_WorkingSet != null)
            {
                m_WorkingSet.Clear();
                m_WorkingSet.Dispose();
                m_WorkingSet = null;
            }
            m_DeleteOrderInfo = null;
            m_ImportOrderInfo = null;
        }
        #endregion


        #region Internal Types

        private enum DependencyTarget
        {
            DeleteDependecies,
            ImportDependencies
        }

        private enum Infosource
        {
            None,
            Source,
            Target
        }

        #endregion

        private ReplicationArea m_ReplicationArea;
        private IReplicationConnect m_SourceConnect;
        private IReplicationConnect m_TargetConnect;
        private StringCollection m_DeleteOrderInfo;
        private StringCollection m_ImportOrderInfo;
        private Infosource m_InfoDelete;
        private Infosource m_InfoImport;
        private DataConverter m_Conv = null;
        private bool m_SourceSettingChecked = false;
        private bool m_TargetSettingChecked = false;
    }
}
