/*
 * Copies one object, with its ancestors' ids, referenced objects, children, users and initial
 * rows, from a source database into a tagged binary stream, and replays such a stream into a
 * target database inside one transaction. Export runs StartExport, which writes header, version
 * and working set to a temp file, then SaveObject, which walks the object graph through
 * SaveChildObject and SaveObjectReferences, then FinishExport, which hands the file to Save.
 * Import checks header and versions, and LoadObject with its nested loaders rebuilds each block
 * for SaveData, which inserts rows and remaps users, parents, guids and identities in shared
 * lists. Clear resets that shared state for each run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;

using AlnoLix.ServerAPI.Provider;
using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;

namespace AlnoLix.Replication
{
    /// <summary>
    /// Export lists of objects
    /// </summary>
    public sealed class ObjectReplication : ReplicationBase
    {
        #region Private const strings
        /// <summary>
        /// Header for data stream.
        /// </summary>
        private const string STREAM_HEADER = "COS-ObjectExport";

        /// <summary>
        /// Version for data stream
        /// PLEASE EDIT ME WHILE MODIFING IMPEX FILE!!
        /// </summary>
        private const string STREAM_VERSION = "0001";

        /// <summary>
        /// Used for identity insert
        /// </summary>
        private const string IDENTITY_INSERT_COLUMN_ID = "ID";
        private const string IDENTITY_INSERT_COLUMN_INT64 = "Int64";

        // table names
        private const string TABLE_OBJECTINFO = "ObjectInfo";
        /// <summary>
        /// Source and target lookups both go through the working set: source variants use the plain
        /// table names, which are filled at export and carried inside the file, while target
        /// variants use the Target-prefixed names, chosen by ObjectInfoType in GetObjectInfo and
        /// GetObjectExtPropInfo.
        /// </summary>
        private const string TABLE_SOURCEOBJECTINFO = "ObjectInfo";
        private const string TABLE_TARGETOBJECTINFO = "TargetObjectInfo";
        private const string TABLE_OBJECTEXTPROPINFO = "ObjectExtInfo";
        private const string TABLE_SOURCEOBJECTEXTPROPINFO = "ObjectExtInfo";
        private const string TABLE_TARGETOBJECTEXTPROPINFO = "TargetObjectExtInfo";
        private const string TABLE_OBJECTCHILDINFO = "ObjectChildInfo";
        private const string TABLE_OBJECTREFINFO = "ObjectRefInfo";
        private const string TABLE_OBJECTUNIQUEINFO = "ObjectUniqueInfo";
        private const string TABLE_TARGETOBJECTUNIQUEINFO = "TargetObjectUniqueInfo";
        /// <summary>
        /// The target variant of this table is what GetIsObjectStatic searches before a newly
        /// inserted authorization object is made inactive.
        /// </summary>
        private const string TABLE_SOBJSTATIC = "sObjStatic";
        private const string TABLE_TARGETSOBJSTATIC = "TargetsObjStatic";
        private const string TABLE_CHECKOUT = "sCheckout";
        private const string TABLE_CUSER = "cUser";
        private const string TABLE_CAUTHOBJ = "cAuthObj";

        // field names
        private const string FIELD_STAMPACTOR = "StampActor";
        private const string FIELD_STAMPSTATUS = "StampStatus";
        private const string FIELD_STAMPCONSTRAINT = "StampConstraint";
        private const string FIELD_NAME = "Name";
        private const string FIELD_IDUSER = "IDUser";
        private const string FIELD_IDENTIFIER = "Identifier";
        private const string FIELD_ACTIVE = "Active";
        private const string FIELD_IDOBJECT = "IDObject";
        /// <summary>
        /// Separates the parts of the uniqueness keys built by GenerateUniqueString, between field
        /// name and value as well as between fields.
        /// </summary>
        private const string DELIMITER = "|";
        private const string FIELD_IDMODEL = "IDModel";
        private const string FIELD_UCPARENTID = "UCParentID";
        #endregion Private const strings

        #region Private const strings
        /// <summary>
        /// Inner data type identifier
        /// </summary>
        private enum DataType
        {
            /// <summary>
            /// Each marker is written as an Int32 in front of its payload by the SaveData overloads
            /// and read back by LoadType, so these numbers are part of the stream format;
            /// renumbering one makes existing files unreadable.
            /// </summary>
            DatabaseInfo 	    = 0,
            UserRecord 		    = 1,

            /// <summary>
            /// Header and Version each carry one string and must be the first two blocks; Import
            /// rejects a stream that does not start with STREAM_HEADER followed by STREAM_VERSION.
            /// </summary>
            Header 			    = 2,
            Version 		    = 3,

            AuthorizationObject = 10,

            /// <summary>
            /// The Object, Child and Ref groups share one layout: Start, a name, any of the plain,
            /// O, X, H and Y tables, then Fini, nested blocks and End. Import saves a block's rows
            /// when it reads the Fini marker.
            /// </summary>
            ObjectStart 	    = 20,
            ObjectName 		    = 21,
            ObjectTable 	    = 22,
            ObjectTableO 	    = 23,
            ObjectTableX 	    = 24,
            ObjectTableH 	    = 25,
            ObjectTableY 	    = 26,

            /// <summary>
            /// ParentIDs carries a string list and ParentTypes an id-to-type map; both are written
            /// once, for the main object only.
            /// </summary>
            ParentTypes 	    = 40,
            ParentIDs 		    = 41,

            /// <summary>
            /// ObjectEnd stops the inner loop of LoadObject; anything after it, such as the
            /// initial-table block, is read in the next pass of the outer loop.
            /// </summary>
            ObjectFini 		    = 48,
            ObjectEnd 		    = 49,

            /// <summary>
            /// Child blocks nest: a ChildStart inside a child block opens the next level, which
            /// LoadChildObject reads by calling itself.
            /// </summary>
            ChildStart 		    = 50,
            ChildObject 	    = 51,
            ChildTable 		    = 52,
            ChildTableO 	    = 53,
            ChildTableX 	    = 54,
            ChildTableH 	    = 55,
            ChildTableY 	    = 56,
            ChildFini 		    = 78,
            ChildEnd 		    = 79,
            
            /// <summary>
            /// Reference blocks hold objects that the current rows point to; they nest like child
            /// blocks, and an AuthorizationObject marker inside one switches the save to identifier
            /// matching.
            /// </summary>
            ReferenceStart 	    = 80,
            RefObject 		    = 81,
            RefTable 		    = 82,
            RefTableO 		    = 83,
            RefTableX 		    = 84,
            RefTableH 		    = 85,
            RefTableY 		    = 86,
            ReferenceFini 	    = 108,
            ReferenceEnd 	    = 109,

            /// <summary>
            /// Carries the sObjInitial rows collected while SaveObject ran, written after
            /// ObjectEnd.
            /// </summary>
            TablesObjInitial    = 110,

            /// <summary>
            /// Carries a type-name string followed by either a string array or a list of
            /// ObjectData, as written by the SaveObjects overloads.
            /// </summary>
            ExternalData        = 120,
            
        }

        /// <summary>
        /// Object Info type
        /// </summary>
        private enum ObjectInfoType
        {
            /// <summary>
            /// Chooses whether a lookup uses the working-set tables and the connection of the
            /// source or of the target side.
            /// </summary>
            Source,
            Target
        }

        /// <summary>
        /// Table type 
        /// </summary>
        private enum TableType
        {
            /// <summary>
            /// Selects which pair of name columns in the working-set TableInfo table
            /// GetTargetTableName searches and returns.
            /// </summary>
            Table,
            TableO,
            TableX,
            TableH,
            TableY
        }

        /// <summary>
        /// References type
        /// </summary>
        private enum ReferenceType
        {
            /// <summary>
            /// Filters the reference info rows: All by object only, PK where PK='1', Parent where
            /// IsParent='1', Others where both are '0', OthersAndParent where PK='0'.
            /// </summary>
            All,
            PK,
            Parent,
            Others,
            OthersAndParent
        }

        /// <summary>
        /// Rule of import
        /// </summary>
        internal enum ImportRule
        {
            /// <summary>
            /// AllObjects saves only blocks of the requested type and throws when the main object
            /// already exists; UnknownObjects saves every block and treats existing or uniquely
            /// matching target objects as already present.
            /// </summary>
            AllObjects,
            UnknownObjects
        }
        #endregion Private const strings

        #region Private data
        /// <summary>
        /// When true, SaveData gives changeable objects fresh guids through ChangeIDs before they
        /// are inserted.
        /// </summary>
        private bool m_ReplaceIDs = false;
        private ImportRule m_ImportRule;
        /// <summary>
        /// Suffix for generated ReportingFolder names in CheckDataForFix; the import resets it to
        /// zero and within one import it only grows.
        /// </summary>
        private int folderIndex;
        /// <summary>
        /// The whole source sObjInitial table, reloaded by InitializeObjInitial on every SaveObject
        /// call and searched by GetObjectInitialRaw.
        /// </summary>
        private DataSet dsAllObjInitial = new DataSet();
        /// <summary>
        /// Same schema as dsAllObjInitial, but holding only the rows of exported children;
        /// SaveObject writes it as the TablesObjInitial block at its end.
        /// </summary>
        private DataSet dsUsedObjInitial = new DataSet();
        #endregion Private data

        #region Private fields
        /// <summary>
        /// File path for import or export
        /// </summary>
        private string m_FilePath = string.Empty;
        /// <summary>
        /// Object type name
        /// </summary>
        private string m_ObjectType = string.Empty;
        /// <summary>
        /// Object guid
        /// </summary>
        private Guid m_ObjectID = Guid.Empty;
        /// <summary>
        /// Name of the object
        /// </summary>
        private string m_ObjectName = string.Empty;
        /// <summary>
        /// New name of the object
        /// </summary>
        private string m_ObjectNewName = string.Empty;
        /// <summary>
        /// Object guid in the target
        /// </summary>
        private Guid m_targetObjectID = Guid.Empty;
        /// <summary>
        /// Parent objects collection
        /// </summary>
        private StringCollection m_ParentOID = new StringCollection();
        /// <summary>
        /// Parent object types 
        /// </summary>
        private SortedList m_ParentType = new SortedList();
        /// <summary>
        /// List of already processed objects
        /// </summary>
        private StringCollection m_sOID = new StringCollection();
        /// <summary>
        /// Actual depth of export
        /// </summary>
        private int m_exportDeepness;
        /// <summary>
        /// Parent object type
        /// </summary>
        private string m_ParentObjectType = string.Empty;
        /// <summary>
        /// List of users 
        /// </summary>
        private SortedList m_mUserGuid = new SortedList();
        /// <summary>
        /// List of different identifiers
        /// </summary>
        private SortedList m_IDTransfer = new SortedList();
        /// <summary>
        /// List of existing guids
        /// </summary>
        private StringCollection m_ExistingGuid = new StringCollection();
        /// <summary>
        /// Transfer between two guids systems
        /// </summary>
        private SortedList m_GuidTransfer = new SortedList();
        /// <summary>
        /// Transferbetween two accesses
        /// </summary>
        private SortedList m_SourceTransfer = new SortedList();
        /// <summary>
        /// Already imported objects using checking 
        /// </summary>
        private StringCollection m_ExtPropObject = new StringCollection();
        /// <summary>
        /// Unique data list
        /// </summary>
        private SortedList m_UniqueImport = new SortedList();
        /// <summary>
        /// Progress
        /// </summary>
        private ProgressArea m_Progress;
        /// <summary>
        /// Actual position of export progress
        /// </summary>
        private int m_current;
        /// <summary>
        /// Value of ending actual progress
        /// </summary>
        private int m_max = 1000;
        /// <summary>
        /// Temp file name
        /// </summary>
        private string m_tmpFilename = string.Empty;
        /// <summary>
        /// Binary writer for export
        /// </summary>
        private BinaryWriter m_writerExport;
        /// <summary>
        /// Filestream for export
        /// </summary>
        private FileStream m_writerFileStream;
        /// <summary>
        /// ReplicationInformation
        /// </summary>
        private ObjectReplicationInformation m_RepInfo = new ObjectReplicationInformation();
        /// <summary>
        /// UCParent GUID
        /// </summary>
        private string m_UCParentID = string.Empty;
        #endregion Private fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectReplication"/> class.
        /// </summary>
        public ObjectReplication()
        {
            // A new instance writes imported rows to the target and collects no external output;
            // setting ImportToDatabase to false or ExternalOutput to a list before importing turns
            // on a dry run or a copy of each saved table.
            Area = ReplicationArea.ReplicateObject;
            this.ImportToDatabase = true;
            this.ExternalOutput = null;
        }

        /// <summary>
        /// Initialize the table with initial gobj
        /// </summary>
        private void InitializeObjInitial()
        {
            // Loads every sObjInitial row of the source without a filter, so GetObjectInitialRaw
            // can find the row for any child id.
            string sqlstr = string.Format("select * from {0}", "sObjInitial");

            // A fresh DataSet on each call drops the rows loaded for an earlier SaveObject.
            dsAllObjInitial = new DataSet();
            using (IDataAdapterProxy adpater = this.SourceConnection.GetDataAdapter(sqlstr))
            {
                // MissingSchemaAction.Add lets Fill create the sObjInitial table and its columns
                // inside the empty DataSet.
                adpater.MissingSchemaAction = MissingSchemaAction.Add;
                adpater.Fill(dsAllObjInitial, "sObjInitial");
            }
            
            // Clone copies the schema without rows, so dsUsedObjInitial starts empty but with
            // columns that accept the rows passed to ImportRow.
            dsUsedObjInitial = dsAllObjInitial.Clone();
        }
        #endregion Constructor
        
        #region Protected methodes
        /// <summary>
        /// Clear data
        /// </summary>
        private void Clear()
        {
            // Resets the per-run lists, maps and counters so an export or import never sees ids,
            // user mappings or uniqueness keys of the previous run; m_FilePath, m_ObjectType and
            // m_ObjectID are set by the callers after this.
            m_ObjectName = string.Empty;
            m_ObjectNewName = string.Empty;
            m_ParentOID.Clear();
            m_ParentType.Clear();
            m_ImportRule = ImportRule.AllObjects;
            m_sOID.Clear();
            m_max = 1000;
            m_current = 0;
            m_ParentObjectType = string.Empty;
            m_mUserGuid.Clear();
            m_IDTransfer.Clear();
            m_ReplaceIDs = false;
            m_ExistingGuid.Clear();
            m_GuidTransfer.Clear();
            m_SourceTransfer.Clear();
            m_ExtPropObject.Clear();
            m_UniqueImport.Clear();
            m_exportDeepness = 0;
            m_tmpFilename = string.Empty;
            
            // Writers left open by an export that never reached FinishExport are flushed, closed
            // and dropped here, so the next StartExport opens its own.
            if (m_writerExport != null)
            {
                using (m_writerExport)
                {
                    m_writerExport.Flush();
                    m_writerExport.Close();
                }
                m_writerExport = null;
            }

            if (m_writerFileStream != null)
            {
                using (m_writerFileStream)
                {
                    m_writerFileStream.Flush();
                    m_writerFileStream.Close();
                }
                m_writerFileStream = null;
            }
            
            m_UCParentID = string.Empty;
            
            //PAR-4779 Designer-Application is stuck after creation of a new application via.
            //base.Clear() should been run at the end; otherwise the dbconnection would been closed to early
            base.Clear();
        }

        /// <summary>
        /// Get json identifer for this replication
        /// </summary>
        /// <returns>identifier</returns>
        protected override string GetFileContentIdentifier()
        {
            // Combines the replication area and the current object type, for example "DWCore
            // content: ReplicateObject:Project" when m_ObjectType is "Project".
            string jsonidentifier = string.Format("DWCore content: {0}:{1}", Area.ToString(), m_ObjectType);
            return jsonidentifier;
        }

        /// <summary>
        /// Load Source informations
        /// </summary>
        protected override void LoadSourceInfo()
        {
            // Without a source connection nothing is loaded; otherwise version, user and table
            // information of the source are added to the working set.
            if (this.SourceConnection == null)
            {
                return;
            }

            ReplicationTools.AddVersionInfo(this.WorkingSet, this.SourceConnection);

            ReplicationTools.FillSourceUserInfo(this.WorkingSet, this.SourceConnection);
            
            ReplicationTools.FillTableInfo(this.WorkingSet, this.SourceConnection);
        }

        /// <summary>
        /// Load Target informations
        /// </summary>
        protected override void LoadTargetInfo()
        {
            // Only the null check runs here; Import loads the target tables it needs itself.
            if (this.TargetConnection == null)
            {
                return;
            }
        }
        #endregion Protected methodes

        #region Public methodes
        /// <summary>
        /// Set connection to a source
        /// </summary>
        /// <param name="connString">connection string</param>
        /// <param name="connType">connection type</param>
        public void SetSourceConnection(string connString, DatabaseProviderType connType)
        {
            // Any failure of the base call is rethrown as a ReplicationException with the original
            // exception inside and a resource message for the source side.
            try
            {
                base.SetSourceConnection(connString, connType);
            }
            catch (Exception ex)
            {
                throw new ReplicationException(ex, Strings_Exceptions.Exp_SourceConnectionInitException);
            }
        }

        /// <summary>
        /// Set connection to Target
        /// </summary>
        /// <param name="connString">connection string</param>
        /// <param name="connType">connection type</param>
        public void SetTargetConnection(string connString, DatabaseProviderType connType)
        {
            // Same wrapping as for the source, with the message for the target side.
            try
            {
                base.SetTargetConnection(connString, connType);
            }
            catch (Exception ex)
            {
                throw new ReplicationException(ex, Strings_Exceptions.Exp_TargetConnectionInitException);
            }
        }
        
        /// <summary>
        /// Export Single Object
        /// </summary>
        /// <param name="RepInfo">ObjectReplicationInformation</param>
        /// <param name="exportFile">export file name</param>
        /// <returns>success</returns>
        public bool Export(ObjectReplicationInformation RepInfo, string exportFile)
        {
            // Keeps the caller's information object, so the schema version, build version and
            // timestamp filled during the export end up in the object the caller passed in.
            m_RepInfo = RepInfo;
            
            return this.Export(m_RepInfo.ObjectType, m_RepInfo.ObjectID, exportFile);
        }

        /// <summary>
        /// Export Single Object
        /// </summary>
        /// <param name="objectType">object type</param>
        /// <param name="objectID">object id[</param>
        /// <param name="exportFile">export file name</param>
        /// <returns>successs</returns>
        public bool Export(string objectType, Guid objectID, string exportFile)
        {
            // Runs StartExport, records the id as source and target id, exports through
            // ExportSingleObject and lets FinishExport write the file only when that reported
            // success; the returned flag is that same success value.
            bool ret = false;

            try
            {
                StartExport(exportFile);

                m_ObjectType = objectType;
                m_ObjectID = objectID;
                m_targetObjectID = objectID;

                m_RepInfo.ObjectType = objectType;
                m_RepInfo.ObjectID = objectID;

                ret = this.ExportSingleObject();
                this.FinishExport(ret, m_ObjectType);
            }
            catch (ObjectExportException eoe)
            {
                // ObjectExportException passes through unchanged; any other failure, including a
                // missing source connection, is wrapped in one.
                throw eoe;
            }
            catch (Exception ex)
            {
                throw new ObjectExportException(ex);
            }
            finally
            {
                // The temporary export file is deleted whether or not the export succeeded; a
                // failing delete is ignored so it cannot replace the export result or its
                // exception.
                try
                {
                    if ( File.Exists(m_tmpFilename))
                    {
                        File.Delete(m_tmpFilename);
                    }
                }
                catch (Exception)
                { }
            }
            
            return ret;

        }
        #endregion Public methodes

        #region Internal methods
        /// <summary>
        /// Start export before export begin. Setup arrays, objects, wokingset .... It need in build function.
        /// </summary>
        /// <param name="exportFile">export file</param>
        internal void StartExport(string exportFile)
        {
            // Clear runs first, so leftover writers and lists of an earlier run are gone before
            // the new file path and working set are prepared.
            Clear();
            m_FilePath = exportFile;

            LOG.WriteInfo(LogDWCore.STARTIMPEX, "Start exporting file {0}", exportFile);

            // Checked before any temporary file is created, so a missing connection leaves no file
            // behind.
            if (this.SourceConnection == null)
            {
                throw new SourceConnectionMissingException();
            }

            m_max = 1000;
            m_current = 0;

            // Progress starts at 0 of 1000, and every FireProgress call below advances it by one.
            m_Progress = ProgressArea.ExportProgress;

            this.FireProgress();

            // The working set must hold table info and the object, child, reference and extension
            // metadata before SaveObject runs, because GetObjectInfo, GetObjectChildInfo,
            // GetObjectRefInfo and GetObjectExtPropInfo only query these in-memory tables.
            ReplicationTools.FillTableInfo(this.WorkingSet, this.SourceConnection);
            this.FireProgress();


            // Versionsinfo
            ReplicationTools.AddVersionInfo(this.WorkingSet, this.SourceConnection);
            this.FireProgress();

            // load some source informations
            ReplicationTools.LoadSourceTableAsNew(this.WorkingSet, this.SourceConnection, TABLE_OBJECTINFO);
            this.FireProgress();
            ReplicationTools.LoadSourceTableAsNew(this.WorkingSet, this.SourceConnection, TABLE_OBJECTCHILDINFO);
            this.FireProgress();
            ReplicationTools.LoadSourceTableAsNew(this.WorkingSet, this.SourceConnection, TABLE_OBJECTREFINFO);
            this.FireProgress();
            ReplicationTools.LoadSourceTableAsNew(this.WorkingSet, this.SourceConnection, TABLE_OBJECTEXTPROPINFO);
            this.FireProgress();


            // The highest schema version of the source and the file version of the executing
            // assembly go into the replication information that is saved with the stream.
            m_RepInfo.SetSchemaDB = ReplicationTools.HighestSourceVersion(this.WorkingSet);
            this.FireProgress();
            
            m_RepInfo.SetCOSBuildVersion = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
            this.FireProgress();


            // The stream goes into a temporary file first; FinishExport passes that file to Save
            // to produce the export file at m_FilePath.
            m_tmpFilename = Path.GetTempFileName();
            m_writerFileStream = new FileStream(m_tmpFilename, FileMode.Create);
            m_writerExport = new BinaryWriter(m_writerFileStream);
            this.FireProgress();


            // Header, Version and DatabaseInfo must be the first three blocks in this order,
            // because Import checks exactly this sequence; the working set written here becomes
            // the working set of the import.
            SaveData(DataType.Header, STREAM_HEADER, m_writerExport);
            this.FireProgress();

            SaveData(DataType.Version, STREAM_VERSION, m_writerExport);
            this.FireProgress();

            SaveData(DataType.DatabaseInfo, this.WorkingSet, m_writerExport);
            this.FireProgress();
        }
        
        /// <summary>
        /// Store the current parent ID
        /// </summary>
        /// <param name="parentID">parent ID</param>
        public void StoreParentID(Guid parentID)
        {
            // Changes only the object id inside the replication information that FinishExport
            // saves; the ids used by the export queries stay as they are.
            m_RepInfo.ObjectID = parentID;
        }

        /// <summary>
        /// Finish export after build finished. It used for for closing writer and file. If save is true, export to a file
        /// </summary>
        /// <param name="save">if save is true, export to a file</param>
        /// <param name="manualIdentifer">RIF identification, which ObjectType will previous</param>
        internal void FinishExport(bool save, string manualIdentifer)
        {
            // Decided before the writers are closed and set to null below, after which the same
            // test would always fail.
            bool writereport = save && m_writerExport != null && m_writerFileStream != null;

            FireTransferProgress(this, ProgressArea.ExportProgress, this.m_max - 1, this.m_max);

            // Closing the writer before the stream makes its buffered bytes reach the temporary
            // file before Save reads it.
            if (m_writerExport != null)
            {
                using (m_writerExport)
                {
                    m_writerExport.Flush();
                    m_writerExport.Close();
                }
                m_writerExport = null;
            }
            if (m_writerFileStream != null)
            {
                using (m_writerFileStream)
                {
                    m_writerFileStream.Close();
                }
                m_writerFileStream = null;
            }

            if (writereport)
            {
                // A non-null identifier replaces the object type, except that identifier
                // "Projects" with type "Project" keeps "Project"; any other identifier, or
                // "Projects" with another type, becomes the type. A null identifier clears the
                // type.
                if (manualIdentifer != null)
                {
                    if ((manualIdentifer != "Projects") || (m_ObjectType != "Project"))
                    {
                        m_ObjectType = manualIdentifer;
                    }
                }
                else
                {
                    m_ObjectType = string.Empty;
                }
                // Save receives the temporary stream file, the final path and the filled
                // replication information.
                this.Save(m_tmpFilename, m_FilePath, m_RepInfo);
                LOG.WriteInfo(LogDWCore.STARTIMPEX, "Finished exporting file {0}", this.m_FilePath);
            }
            else
            { 
                LOG.WriteInfo(LogDWCore.STARTIMPEX, "Not storing exporting file {0}", this.m_FilePath);
            }

            // The temporary file is removed whether or not it was saved; a failing delete is
            // ignored.
            try
            {
                if (File.Exists(m_tmpFilename))
                {
                    File.Delete(m_tmpFilename);
                }
            }
            catch (Exception)
            { }
            // Reporting max of max tells listeners the export has finished.
            FireTransferProgress(this, ProgressArea.ExportProgress, this.m_max, this.m_max);
        }
        
        /// <summary>
        /// Export a single object
        /// </summary>
        /// <returns>successs</returns>
        private bool ExportSingleObject()
        {
            bool ret = false;

            using (IDbCommand command = this.SourceConnection.CreateCommand())
            {
                try
                {
                    // Reads StampTime of the cApp row with this id as the last timestamp. When no
                    // row matches, ExecuteScalar yields null, the cast to DateTime throws and the
                    // catch leaves the timestamp unset, so the export goes on for any object type.
                    command.CommandText = "Select StampTime from cApp where (UPPER(IDApp)='" + m_ObjectID.ToString().ToUpper() + "')";
                    m_RepInfo.SetLastTimestamp = (DateTime)command.ExecuteScalar();
                }
                catch (Exception)
                { }
            }

            // The result is SaveObject's success, which is true only when the O-table of the type
            // holds exactly one row for the id.
            ret = this.SaveObject(m_ObjectType, m_ObjectID);

            return ret;
        }

        /// <summary>
        /// Save a object
        /// </summary>
        /// <param name="objectType">object type</param>
        /// <param name="objectID">guid id</param>
        /// <returns>successs</returns>
        internal bool SaveObject(string objectType, Guid objectID)
        {
            bool success = false;
            string sqlstr;
            DataSet data;
            ObjectRefInfo[] refinfo;
            ObjectChildInfo[] objChildInfo;
            string objectIDStr;

            // Every save method increments the depth on entry and decrements it on every way out,
            // so the value equals the current recursion depth.
            m_exportDeepness++;

            m_ObjectType = objectType;
            m_ObjectID = objectID;

            // Reloaded on every call, which also empties dsUsedObjInitial, so the TablesObjInitial
            // block at the end carries only rows collected below this object.
            this.InitializeObjInitial();

            // GetObjectInfo returns null unless exactly one metadata row matches the type; then
            // nothing is written and the method returns false.
            ObjectInfo objinfo = this.GetObjectInfo(ObjectInfoType.Source, m_ObjectType);
            
            if (objinfo != null)
            {
                // ObjectStart is written before the existence check, so a missing object still
                // yields a start-end pair without a name, and import saves nothing for it.
                this.SaveData(DataType.ObjectStart, m_writerExport);

                // Ids are written in upper case throughout the export, so the quoted id here and
                // the entries of m_sOID and m_ParentOID compare equal.
                objectIDStr = string.Format("'{0}'", m_ObjectID.ToString().ToUpper());

                sqlstr = string.Format("select * from {0} where {1} in ({2})", objinfo.TableO, objinfo.PrimaryField, objectIDStr);

                using (DataSet data2 = ReplicationTools.LoadSourceTableAsNew(this.SourceConnection, objinfo.TableO, sqlstr))
                {
                    // Exactly one O-table row counts as existence; zero or several rows leave
                    // success false, and only the end markers follow.
                    if (data2.Tables.Count == 1 && data2.Tables[0].Rows.Count == 1)
                    {
                        success = true;

                        SaveData(DataType.ObjectName, m_ObjectType, m_writerExport);

                        SaveData(DataType.ObjectTableO, data2, m_writerExport);

                        // Recording the id stops SaveObjectReferences and SaveUserData from
                        // exporting this object again when a descendant points back to it.
                        m_sOID.Add(m_ObjectID.ToString().ToUpper());
                    }
                }

                if (success)
                {
                    sqlstr = string.Format("select * from {0} where {1} in ({2})", objinfo.Table, objinfo.PrimaryField, objectIDStr);
                    using (data = ReplicationTools.LoadSourceTableAsNew(this.SourceConnection, objinfo.Table, sqlstr))
                    {
                        if (data.Tables.Count == 1 && data.Tables[0].Rows.Count > 0)
                        {
                            // Every parent reference field of every row goes into m_ParentOID, and
                            // DetectSourceParents climbs the ancestor chain from there. A null
                            // field becomes an empty string, which DetectSourceParents ignores but
                            // which still enters m_ParentOID.
                            refinfo = this.GetObjectRefInfo(m_ObjectType, ReferenceType.Parent);

                            foreach (ObjectRefInfo info in refinfo)
                            {
                                foreach (DataRow row in data.Tables[0].Rows)
                                {
                                    string parentID = row[info.FieldName].ToString().ToUpper();
                                    if (!m_ParentOID.Contains(parentID))
                                    {
                                        m_ParentOID.Add(parentID);
                                        this.DetectSourceParents(parentID, info.RefObjectName);
                                    }
                                }
                            }

                            // Both parent blocks precede users, references and the table; on
                            // import they replace the parent lists, and ParentTypes triggers
                            // mapping these source parents to target parents before any row is
                            // inserted.
                            this.SaveData(DataType.ParentIDs, m_ParentOID, m_writerExport);
                            this.SaveData(DataType.ParentTypes, m_ParentType, m_writerExport);

                            // User records come before the table so that, on import,
                            // LoadUserObject has filled the user map before AddRecord rewrites
                            // StampActor columns.
                            this.SaveUserData(data.Tables[0], m_writerExport);

                            // References that are neither key nor parent are written as nested
                            // reference blocks before the object's own table, so on import the
                            // referenced objects are saved first and their id mappings exist when
                            // ReplaceIDs processes this object.
                            refinfo = this.GetObjectRefInfo(m_ObjectType, ReferenceType.Others);

                            foreach (ObjectRefInfo info in refinfo)
                            {
                                foreach (DataRow row in data.Tables[0].Rows)
                                {
                                    if (row[info.FieldName] != DBNull.Value)
                                    {
                                        string refId = row[info.FieldName].ToString().ToUpper();
                                        // A reference into cAuthObj is flagged as an authorization
                                        // object, which import matches by identifier instead of by
                                        // id.
                                        this.SaveObjectReferences(refId, info.RefObjectName, info.RefTableName == TABLE_CAUTHOBJ, m_writerExport);
                                    }
                                }
                            }

                            this.SaveData(DataType.ObjectTable, data, m_writerExport);
                        }

                        // Extension rows are joined to the object's main rows through the numeric
                        // ID column, not through the guid.
                        if (objinfo.TableX != null)
                        {
                            sqlstr = "select {0}.* from {0},{1} where {0}.ID={1}.ID and {1}.{2} in ({3})";
                            sqlstr = string.Format(sqlstr, objinfo.TableX, objinfo.Table, objinfo.PrimaryField, objectIDStr);

                            using (DataSet extprop = ReplicationTools.LoadSourceTableAsNew(this.SourceConnection, objinfo.TableX, sqlstr))
                            {
                                if (extprop.Tables.Count == 1 && extprop.Tables[0].Rows.Count > 0)
                                {
                                    this.SaveData(DataType.ObjectTableX, extprop, m_writerExport);
                                }
                            }
                        }
                    }

                    // History rows are exported even when the main table had no rows; their
                    // Y-table rows follow only when history rows exist.
                    if (objinfo.TableH != null)
                    {
                        sqlstr = string.Format("select * from {0} where {1} in ({2})", objinfo.TableH, objinfo.PrimaryField, objectIDStr);

                        using (DataSet data3 = ReplicationTools.LoadSourceTableAsNew(this.SourceConnection, objinfo.TableH, sqlstr))
                        {
                            if (data3.Tables.Count == 1 && data3.Tables[0].Rows.Count > 0)
                            {
                                this.SaveData(DataType.ObjectTableH, data3, m_writerExport);

                                if (objinfo.TableY != null)
                                {
                                    sqlstr = "select {0}.* from {0},{1} where {0}.ID={1}.ID and {1}.{2} in ({3})";
                                    sqlstr = string.Format(sqlstr, objinfo.TableY, objinfo.TableH, objinfo.PrimaryField, objectIDStr.ToString());

                                    using (DataSet prophistory = ReplicationTools.LoadSourceTableAsNew(this.SourceConnection, objinfo.TableY, sqlstr))
                                    {
                                        if (prophistory.Tables.Count == 1 && prophistory.Tables[0].Rows.Count > 0)
                                        {
                                            this.SaveData(DataType.ObjectTableY, prophistory, m_writerExport);
                                        }
                                    }

                                }
                            }
                        }
                    }

                    // ObjectFini closes the object's own tables; import saves the object at this
                    // marker, so it is in the target before any child block is read.
                    this.SaveData(DataType.ObjectFini, m_writerExport);

                    // Children are exported in SortOrder; each child type gets one block for the
                    // single quoted id of this object.
                    objChildInfo = this.GetObjectChildInfo(m_ObjectType);

                    for (int i = 0; i < objChildInfo.Length; i++)
                    {
                        this.SaveChildObject(objChildInfo[i].ChildObjectName, objChildInfo[i].ChildPKField, objectIDStr, m_writerExport);
                    }
                }

                // ObjectEnd ends the import's inner loop for this object.
                this.SaveData(DataType.ObjectEnd, m_writerExport);

                this.FireProgress();

                // Initial rows come after ObjectEnd, so import handles them in its next outer
                // pass, after the per-object parent map has been cleared.
                this.SaveObjInitial(dsUsedObjInitial, m_writerExport);
                
            }

            m_exportDeepness--;

            return success;
        }

        /// <summary>
        /// Save objects
        /// </summary>
        /// <param name="objects">object to save</param>
        /// <returns>success</returns>
        internal bool SaveObjects(string[] objects)
        {
            // Writes an ExternalData block followed by ObjectEnd, giving the block its own pass on
            // import; any failure is caught and reported as false.
            bool success = false;

            try
            {
                SaveData(DataType.ExternalData, objects, m_writerExport);
                this.SaveData(DataType.ObjectEnd, m_writerExport);
                success = true;
            }
            catch (Exception)
            { }

            return success;
        }

        /// <summary>
        /// Same layout as the string-array overload, except that each ObjectData entry writes its
        /// own payload.
        /// </summary>
        internal bool SaveObjects(List<ObjectData> objects)
        {
            bool success = false;
                        
            try
            {
                this.SaveData(DataType.ExternalData, objects, m_writerExport);
                this.SaveData(DataType.ObjectEnd, m_writerExport);
                success = true;
            }
            catch (Exception)
            { }
                        
            return success;
        }

        /// <summary>
        /// Save a child object
        /// </summary>
        /// <param name="objectname">Name of child object</param>
        /// <param name="parentfieldname">Field name in child object</param>
        /// <param name="OIDlist">Object guid list</param>
        /// <param name="writer">binary writer</param>
        /// <returns>success</returns>
        private bool SaveChildObject(string objectname, string parentfieldname, string OIDlist, BinaryWriter writer)
        {
            // OIDlist is a comma-separated list of quoted upper-case ids: one id when called from
            // SaveObject or SaveObjectReferences, a batch when called recursively.
            m_exportDeepness++;

            bool success = false;
            
            // Without metadata for the child type nothing is written, not even ChildStart, so the
            // stream stays balanced.
            ObjectInfo objinfo = this.GetObjectInfo(ObjectInfoType.Source, objectname);
            
            if (objinfo != null)
            {
                string sqlstr;
                DataSet data;
                DataSet data2;
                DataSet data3;
                DataSet data4;
                ArrayList listID;
                ObjectRefInfo[] refinfo;
                StringBuilder OIDList2 = new StringBuilder();
                string objectID;
                DataRow initialRow;
                    
                // Start define a child
                this.SaveData(DataType.ChildStart, writer);

                // Get tables from source
                sqlstr = "select * from {0} where {1} in ({2})";
                // Selects all child rows whose parent field holds one of the listed ids.
                sqlstr = string.Format(sqlstr, objinfo.Table, parentfieldname, OIDlist);

                using (data = ReplicationTools.LoadSourceTableAsNew(this.SourceConnection, objinfo.Table, sqlstr))
                {
                    if (data.Tables.Count == 1 && data.Tables[0].Rows.Count > 0)
                    {
                        // Any child row makes the call successful; without rows only ChildStart
                        // and ChildEnd are written.
                        success = true;

                        this.SaveUserData(data.Tables[0], writer);

                        // Only parent references into cAuthObj are exported here; the other parent
                        // references point to the object whose children are being written.
                        refinfo = this.GetObjectRefInfo(objectname, ReferenceType.Parent);

                        foreach (ObjectRefInfo info in refinfo)
                        {
                            if (info.RefTableName == TABLE_CAUTHOBJ)
                            {
                                foreach (DataRow row in data.Tables[0].Rows)
                                {
                                    if (row[info.FieldName] != DBNull.Value)
                                    {
                                        string refId = row[info.FieldName].ToString().ToUpper();
                                        this.SaveAuthorization(refId, info.RefObjectName, writer);
                                    }
                                }
                            }
                        }

                        // The condition keeps every reference except parent references into
                        // cAuthObj, which were handled above. Parents that are already exported
                        // are skipped inside SaveObjectReferences, because their ids are in
                        // m_sOID.
                        refinfo = this.GetObjectRefInfo(objectname, ReferenceType.OthersAndParent);

                        foreach (ObjectRefInfo info in refinfo)
                        {
                            if (info.RefTableName != TABLE_CAUTHOBJ || (info.RefTableName == TABLE_CAUTHOBJ && !info.IsParent))
                            {
                                foreach (DataRow row in data.Tables[0].Rows)
                                {
                                    if (row[info.FieldName] != DBNull.Value)
                                    {
                                        string refId = row[info.FieldName].ToString().ToUpper();
                                        this.SaveObjectReferences(refId, info.RefObjectName, info.RefTableName == TABLE_CAUTHOBJ, writer);
                                    }
                                }
                            }
                        }

                        // Users and references precede ChildObject, so on import they are read
                        // before the child's name and table and are saved before the child.
                        this.SaveData(DataType.ChildObject, objectname, writer);
                        this.SaveData(DataType.ChildTable, data, writer);

                        // Get guids
                        listID = new ArrayList();

                        // listID keeps the distinct child ids and OIDList2 the same ids quoted and
                        // comma-joined for the grandchild queries, e.g. 'A','B'; each id also
                        // enters m_sOID so references to it are not exported again.
                        foreach (DataRow row in data.Tables[0].Rows)
                        {
                            objectID = row[objinfo.PrimaryField].ToString().ToUpper();

                            if (!listID.Contains(objectID))
                            {
                                if (OIDList2.Length > 0)
                                {
                                    OIDList2.Append(",");
                                }
                                OIDList2.Append(string.Format("'{0}'", objectID));
                                listID.Add(objectID);
                            }

                            if (!m_sOID.Contains(objectID))
                            {
                                m_sOID.Add(objectID);
                            }
                        }

                        // Only tables listed in InitialObjectsTabs, compared in upper case, carry
                        // sObjInitial rows; the matching rows are copied into dsUsedObjInitial for
                        // the closing block of SaveObject.
                        if ((new List<string>(ReplicationTools.InitialObjectsTabs)).Contains(objinfo.Table.ToUpperInvariant()))
                        {
                            foreach (DataRow dataRow in data.Tables[0].Rows)
                            {
                                objectID = dataRow[objinfo.PrimaryField].ToString().ToUpper();

                                initialRow = this.GetObjectInitialRaw(objectID);
                                if (initialRow != null)
                                {
                                    dsUsedObjInitial.Tables["sObjInitial"].ImportRow(initialRow);
                                }
                            }
                        }

                        // Destination ID-Table
                        if (objinfo.TableO != null)
                        {
                            // distinct is needed because the join with the child table can repeat
                            // one O-table row for every matching child row.
                            sqlstr = "select distinct {0}.* from {0},{1} where {0}.{2}={1}.{2} and {1}.{3} in ({4})";
                            sqlstr = string.Format(sqlstr, objinfo.TableO, objinfo.Table, objinfo.PrimaryField, parentfieldname, OIDlist);

                            using (data2 = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableO, sqlstr))
                            {
                                if (data2.Tables.Count == 1 && data2.Tables[0].Rows.Count > 0)
                                {
                                    this.SaveData(DataType.ChildTableO, data2, writer);
                                }
                            }
                        }

                        // extension properties
                        if (objinfo.TableX != null)
                        {
                            sqlstr = "select {0}.* from {0},{1} where {0}.ID={1}.ID and {1}.{2} in ({3})";
                            // Extension rows join to the child rows through the numeric ID, while
                            // the parent list filters the child table.
                            sqlstr = string.Format(sqlstr, objinfo.TableX, objinfo.Table, parentfieldname, OIDlist);

                            using (DataSet data3x = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableX, sqlstr))
                            {
                                if (data3x.Tables.Count == 1 && data3x.Tables[0].Rows.Count > 0)
                                {
                                    this.SaveData(DataType.ChildTableX, data3x, writer);
                                }
                            }
                        }


                        if (objinfo.TableH != null)
                        {
                            sqlstr = "select {0}.* from {0},{1} where {0}.{2}={1}.{2} and {1}.{3} in ({4})";
                            sqlstr = string.Format(sqlstr, objinfo.TableH, objinfo.Table, objinfo.PrimaryField, parentfieldname, OIDlist);

                            using (data3 = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableH, sqlstr))
                            {
                                if (data3.Tables.Count == 1 && data3.Tables[0].Rows.Count > 0)
                                {
                                    this.SaveData(DataType.ChildTableH, data3, writer);

                                    if (objinfo.TableY != null)
                                    {
                                        // Y rows reach the parent list through two joins: by ID to
                                        // the history table and by primary field to the child
                                        // table.
                                        sqlstr = "select {0}.* from {0},{1},{2} where {0}.ID={1}.ID and {1}.{3}={2}.{3} and {2}.{4} in ({5})";
                                        sqlstr = string.Format(sqlstr, objinfo.TableY, objinfo.TableH, objinfo.Table, objinfo.PrimaryField, parentfieldname, OIDlist);

                                        using (data4 = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableY, sqlstr))
                                        {
                                            if (data4.Tables.Count == 1 && data4.Tables[0].Rows.Count > 0)
                                            {
                                                this.SaveData(DataType.ChildTableY, data4, writer);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // ChildFini closes this level's own tables; import saves the children
                        // here, before their grandchildren are read.
                        this.SaveData(DataType.ChildFini, writer);

                        // handle child objects
                        ObjectChildInfo[] childObjchildinfo = this.GetObjectChildInfo(objectname);

                        for (int i = 0; i < childObjchildinfo.Length; i++)
                        {
                            // Grandchild ids are split into batches of ten, or of two for
                            // ReportingReport children, and each batch gets its own recursive
                            // block. Example: 23 ids with divisor 10 give (23 + 10 - 1) / 10 = 3
                            // batches of 10, 10 and 3 ids.
                            int divisor = 10;
    
                            if (childObjchildinfo[i].ChildObjectName == "ReportingReport")
                            {
                                divisor = 2;
                            }

                            // Splitting on commas keeps the quotes, so every piece is already a
                            // quoted id ready to be rejoined.
                            string[] OIDTransferStrings = OIDList2.ToString().Split(',');
                            string[] OIDArray = new string[(OIDTransferStrings.Length + divisor - 1) / divisor]; //round up
                            StringBuilder actualArray = new StringBuilder();
                            int actualCount = 0;
                            int actualElement = 0;

                            for (int z = 0; z < OIDTransferStrings.Length; z++)
                            {
                                if (actualCount != 0)
                                {
                                    actualArray.Append(",");
                                }
                                actualArray.Append(OIDTransferStrings[z]);
                                actualCount++;

                                // A full batch is stored and a new builder started; the counter
                                // restarting at zero also suppresses the comma before the next
                                // first id.
                                if (actualCount == divisor)
                                {
                                    OIDArray[actualElement] = actualArray.ToString();
                                    actualElement++;
                                    actualCount = 0;
                                    actualArray = new StringBuilder();
                                }
                            }

                            // The remainder forms the last batch; when the count divides evenly
                            // nothing remains, and the array size then matches the number of full
                            // batches exactly.
                            if (actualArray.ToString().Length > 0)
                            {
                                OIDArray[actualElement] = actualArray.ToString();
                            }

                            for (int z = 0; z < OIDArray.Length; z++)
                            {
                                this.SaveChildObject(childObjchildinfo[i].ChildObjectName, childObjchildinfo[i].ChildPKField, OIDArray[z], writer);
                            }
                        }
                    }
                }
                // ChildEnd is written for every ChildStart, also when no rows were found, so the
                // import loop for this block always terminates.
                this.SaveData(DataType.ChildEnd, writer);

                this.FireProgress();
            }

            m_exportDeepness--;

            return success;
        }

        /// <summary>
        /// Save referenced objects
        /// </summary>
        /// <param name="objectid">guid id</param>
        /// <param name="objectname">object type</param>
        /// <param name="isAuthorizationObject">is object an authorizing object</param>
        /// <param name="writer">binary writer to export</param>
        private void SaveObjectReferences(string objectid, string objectname, bool isAuthorizationObject, BinaryWriter writer)
        {
            // Ids already exported or belonging to the ancestor chain are skipped without writing
            // anything; parents are resolved in the target on import instead of being copied.
            m_exportDeepness++;

            bool success = false;

            if (!m_sOID.Contains(objectid) && !m_ParentOID.Contains(objectid))
            {
                bool dataexists = false;

                // ReferenceStart is written before the metadata check, so an unknown type yields
                // an empty start-end pair.
                this.SaveData(DataType.ReferenceStart, writer);

                ObjectInfo objinfo = this.GetObjectInfo(ObjectInfoType.Source, objectname);
               
                if (objinfo != null)
                {
                    DataSet data;
                    ObjectRefInfo[] refinfo;
                    ObjectChildInfo[] objChildInfo;
                    string idstring;
                    string sqlstr = string.Empty;
                    
                    // idstring holds the single quoted upper-case id used in all queries below.
                    idstring = string.Format("'{0}'", objectid.ToString().ToUpper());

                    if (objinfo.TableO != null)
                    {
                        sqlstr = "select * from {0} where {1} in ({2})";
                        sqlstr = string.Format(sqlstr, objinfo.TableO, objinfo.PrimaryField, idstring);

                        using (DataSet dataoid = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableO, sqlstr))
                        {
                            // With exactly one O-table row the name is written at once and success
                            // records that, so the main-table branch does not write the name a
                            // second time.
                            if (dataoid.Tables.Count == 1 && dataoid.Tables[0].Rows.Count == 1)
                            {
                                dataexists = true;

                                this.SaveData(DataType.RefObject, objectname, writer);

                                success = true;

                                if (isAuthorizationObject)
                                {
                                    // The AuthorizationObject marker must come before
                                    // ReferenceFini, because import turns it into the flag that
                                    // SaveData receives at that marker.
                                    this.SaveData(DataType.AuthorizationObject, writer);
                                }

                                this.SaveData(DataType.RefTableO, dataoid, writer);
                            }
                        }
                    }

                    sqlstr = "select * from {0} where {1} in ({2})";
                    sqlstr = string.Format(sqlstr, objinfo.Table, objinfo.PrimaryField, idstring);

                    using (data = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.Table, sqlstr))
                    {
                        if (data.Tables.Count == 1 && data.Tables[0].Rows.Count > 0)
                        {
                            // Main-table rows alone are enough for the object to count as found,
                            // even without an O-table row.
                            dataexists = true;

                            if (!success)
                            {
                                this.SaveData(DataType.RefObject, objectname, writer);
                            }

                            this.SaveUserData(data.Tables[0], writer);

                            // Nested references are written before RefTable, recursively, so on
                            // import the deepest referenced objects are saved first.
                            refinfo = this.GetObjectRefInfo(objectname, ReferenceType.OthersAndParent);

                            foreach (ObjectRefInfo info in refinfo)
                            {
                                foreach (DataRow row in data.Tables[0].Rows)
                                {
                                    if (row[info.FieldName] != DBNull.Value)
                                    {
                                        string refId = row[info.FieldName].ToString().ToUpper();
                                        this.SaveObjectReferences(refId, info.RefObjectName, info.RefTableName == TABLE_CAUTHOBJ, writer);
                                    }
                                }
                            }

                            this.SaveData(DataType.RefTable, data, writer);
                        }

                        // extension properties
                        if (dataexists && objinfo.TableX != null && data.Tables[0].Rows.Count > 0)
                        {
                            // Extension rows are fetched only when main rows exist, because they
                            // join to them by ID.
                            sqlstr = "select {0}.* from {0},{1} where {0}.ID={1}.ID and {1}.{2} in ({3})";
                            sqlstr = string.Format(sqlstr, objinfo.TableX, objinfo.Table, objinfo.PrimaryField, idstring);

                            using (DataSet dataxid = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableX, sqlstr))
                            {
                                if (dataxid.Tables.Count == 1 && dataxid.Tables[0].Rows.Count > 0)
                                {
                                    this.SaveData(DataType.RefTableX, dataxid, writer);
                                }
                            }
                        }
                    }

                    if (dataexists)
                    {
                        // The id is marked as exported only after its nested references were
                        // written, and only when data was found.
                        m_sOID.Add(objectid);
                    }

                    if (dataexists && objinfo.TableH != null)
                    {
                        sqlstr = "select * from {0} where {1} in ({2})"; 
                        sqlstr = string.Format(sqlstr, objinfo.TableH, objinfo.PrimaryField, idstring);

                        using (DataSet datahistory = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableH, sqlstr))
                        {
                            if (datahistory.Tables.Count == 1 && datahistory.Tables[0].Rows.Count > 0)
                            {
                                this.SaveData(DataType.RefTableH, datahistory, writer);

                                if (objinfo.TableY != null)
                                {
                                    sqlstr = "select {0}.* from {0},{1} where {0}.ID={1}.ID and {1}.{2} in ({3})";
                                    sqlstr = string.Format(sqlstr, objinfo.TableY, objinfo.TableH, objinfo.PrimaryField, idstring);

                                    using (DataSet prophistory = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableY, sqlstr))
                                    {
                                        if (prophistory.Tables.Count == 1 && prophistory.Tables[0].Rows.Count > 0)
                                        {
                                            this.SaveData(DataType.RefTableY, prophistory, writer);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // ReferenceFini and child blocks are written only for objects found in the
                    // source; the ReferenceEnd below follows in every case.
                    if (dataexists)
                    {
                        this.SaveData(DataType.ReferenceFini, writer);
                        objChildInfo = this.GetObjectChildInfo(objectname);

                        for (int i = 0; i < objChildInfo.Length; i++)
                        {
                            this.SaveChildObject(objChildInfo[i].ChildObjectName, objChildInfo[i].ChildPKField, idstring, writer);
                        }
                    }
                }

                this.SaveData(DataType.ReferenceEnd, writer);
                
                this.FireProgress();
            }

            m_exportDeepness--;
        }

        /// <summary>
        /// Save object initial
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="writer"></param>
        private void SaveObjInitial(DataSet ds, BinaryWriter writer)
        {
            // A null set writes nothing; progress advances either way.
            if (ds != null)
            {
                this.SaveData(DataType.TablesObjInitial, ds, writer);
            }

            this.FireProgress();
        }

        /// <summary>
        /// Load object initial
        /// </summary>
        /// <param name="reader"></param>
        private void LoadObjInitial(BinaryReader reader)
        {
            DataSet data = new DataSet();
            // The empty DataSet created above is replaced by the one read from the stream.
            data = this.LoadDataSet(reader);
            if (data != null)
            {
                foreach (DataRow row in data.Tables[0].Rows)
                {
                    // When the import gave the object new ids, IDObject is rewritten to the new
                    // guid from m_GuidTransfer; otherwise the row keeps its source id.
                    string oldid = row[FIELD_IDOBJECT].ToString().ToUpper();
                    if (m_GuidTransfer.Contains(oldid))
                    {
                        Guid newid = (Guid)m_GuidTransfer[oldid];
                        row[FIELD_IDOBJECT] = newid;
                    }
                    // Each row is inserted into the target sObjInitial table without identity
                    // mapping.
                    this.SaveToDatabase(row, "sObjInitial", null, false);
                }
            }
        }
        #endregion Internal methods

        #region Private methods
        /// <summary>
        /// Detect Source parent
        /// </summary>
        /// <param name="objectid">object guid id</param>
        /// <param name="objectname">object type</param>
        private void DetectSourceParents(string objectid, string objectname)
        {
            // Empty ids, as produced from null parent fields, are ignored.
            if (objectid != null && objectid.Length > 0)
            {
                // SortedList.Add throws on a duplicate key; callers only pass ids they have just
                // added to m_ParentOID, which keeps the keys unique.
                m_ParentType.Add(objectid, objectname);

                ObjectInfo objinfo = this.GetObjectInfo(ObjectInfoType.Source, objectname);

                if (objinfo != null)
                {
                    string objectIDStr = string.Format("'{0}'", objectid);

                    // The parent's main row is read and each of its own parent references is
                    // followed, so m_ParentOID ends up with the whole ancestor chain and
                    // m_ParentType with the type of each ancestor.
                    string sqlstr = string.Format("select * from {0} where {1} in ({2})", objinfo.Table, objinfo.PrimaryField, objectIDStr);

                    using (DataSet data = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.Table, sqlstr))
                    {
                        if (data.Tables.Count == 1 && data.Tables[0].Rows.Count > 0)
                        {
                            ObjectRefInfo[] refinfo = this.GetObjectRefInfo(objectname, ReferenceType.Parent);

                            foreach (ObjectRefInfo info in refinfo)
                            {
                                foreach (DataRow row in data.Tables[0].Rows)
                                {
                                    string parentID = row[info.FieldName].ToString().ToUpper();
                                    if (parentID != null && parentID.Length > 0 && !m_ParentOID.Contains(parentID))
                                    {
                                        m_ParentOID.Add(parentID);
                                        this.DetectSourceParents(parentID, info.RefObjectName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Save user record
        /// </summary>
        /// <param name="table">user table</param>
        /// <param name="writer">binary writer</param>
        private void SaveUserData(DataTable table, BinaryWriter writer)
        {
            string userID;
            string sqlstr;
            DataSet data;
            string tableName;

            // For every row with a StampActor value the cUser row is exported once per user; the
            // id enters m_sOID even when no cUser row exists, so a missing user is not queried
            // again.
            foreach (DataRow row in table.Rows)
            {
                // stamp actor
                if (row.Table.Columns.Contains("StampActor") && row["StampActor"] != DBNull.Value)
                {
                    userID = row["StampActor"].ToString().ToUpper();

                    if (!m_sOID.Contains(userID) && !m_ParentOID.Contains(userID))
                    {
                        m_sOID.Add(userID);

                        tableName = "cUser";

                        sqlstr = string.Format("select * from {0} where IDUser in ('{1}')", tableName, userID);

                        using (data = ReplicationTools.LoadSourceTableAsNew(SourceConnection, tableName, sqlstr))
                        {
                            if (data.Tables.Count == 1 && data.Tables[0].Rows.Count > 0)
                            {
                                this.SaveData(DataType.UserRecord, data, writer);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Save authorization of object
        /// </summary>
        /// <param name="objectid">guid id of object</param>
        /// <param name="objectname">object name</param>
        /// <param name="writer">binary writer for export</param>
        private void SaveAuthorization(string objectid, string objectname, BinaryWriter writer)
        {
            // Applies the same skip rule as SaveObjectReferences and forces the authorization flag
            // to true.
            if (!m_sOID.Contains(objectid) && !m_ParentOID.Contains(objectid))
            {
                this.SaveObjectReferences(objectid, objectname, true, writer);
            }
        }
        #endregion Private methods
                
        #region Public methods
        /// <summary>
        /// Gets the object ID (mainly in case auf 'Import Next')
        /// </summary>
        /// <value>The object ID.</value>
        /// <remarks>The typ name of the replication gives you the information about the type of the object represented by this id</remarks>
        public Guid ObjectID
        {
            // Export sets this to the exported id; import sets it in SaveData from the first
            // column of an incoming row whose object already exists in the target.
            get { return this.m_targetObjectID; }
        }

        /// <summary>
        /// Import to database
        /// </summary>
        /// <returns>success value of function</returns>
        public bool ImportToDatabase
        {
            // When false, SaveData returns after updating ExternalOutput, and no row reaches the
            // target.
            get;
            set;
        }

        /// <summary>
        /// Output for upgrade process
        /// </summary>
        /// <returns>success value of function</returns>
        public List<KeyValuePair<string, DataSet>> ExternalOutput
        {
            // When set, SaveData adds a copy of each saved object's main DataSet, keyed by its
            // upper-case DataSet name.
            get;
            set;
        }

        /// <summary>
        /// Import a object
        /// </summary>
        /// <param name="parentobjectID">exist parent id</param>
        /// <param name="parentObjectType">exist parent type</param>
        /// <param name="importObjectType">object type</param>
        /// <param name="importFile">file to import</param>
        /// <returns>success</returns>
        public bool Import(Guid parentobjectID, string parentObjectType, string importObjectType, string importFile)
        {
            // Imports without replacing ids and without renaming.
            return this.Import(parentobjectID, parentObjectType, importObjectType, importFile, false, null);
        }

        /// <summary>
        /// Import a object
        /// </summary>
        /// <param name="parentobjectID">exist parent id</param>
        /// <param name="parentObjectType">exist parent type</param>
        /// <param name="importObjectType">object type</param>
        /// <param name="importFile">file to import</param>
        /// <param name="replaceIDs">replaceIDs</param>
        /// <param name="newName">new name of object</param>
        /// <returns>success</returns>
        public bool Import(Guid parentobjectID, string parentObjectType, string importObjectType, string importFile, bool replaceIDs, string newName)
        {
            try
            {
                // The first attempt uses AllObjects; any exception, which the inner Import has
                // already rolled back, starts a complete second attempt with UnknownObjects, which
                // merges with objects already present.
                return this.Import(parentobjectID, parentObjectType, importObjectType, importFile, replaceIDs, newName, ImportRule.AllObjects);
            }
            catch
            {
                return this.Import(parentobjectID, parentObjectType, importObjectType, importFile, replaceIDs, newName, ImportRule.UnknownObjects);
            }
        }

        internal bool MergeUnknownObjects(Guid parentobjectID, string parentObjectType, string importFile, string manualIdentifer)
        {
            // manualIdentifer takes the place of the import object type, and UnknownObjects always
            // applies.
            return this.Import(parentobjectID, parentObjectType, manualIdentifer, importFile, false, null,  ImportRule.UnknownObjects);
        }

        internal bool MergeUnknownObjects(Guid parentobjectID, string parentObjectType, string importFile, string manualIdentifer, bool replaceIDs)
        {
            return this.Import(parentobjectID, parentObjectType, manualIdentifer, importFile, replaceIDs, null, ImportRule.UnknownObjects);
        }
        
        /// <summary>
        /// Imports the specified parentobject ID.
        /// </summary>
        /// <param name="parentobjectID">exist parent id</param>
        /// <param name="parentObjectType">exist parent type</param>
        /// <param name="importObjectType">object type</param>
        /// <param name="importFile">file to import</param>
        /// <param name="replaceIDs">replaceIDs</param>
        /// <param name="newName">new name of object</param>
        /// <param name="importRule">import rule, if use allobjects, your object will throw a exception, if an other object already exist</param>
        /// <returns>success</returns>
        internal bool Import(Guid parentobjectID, string parentObjectType, string importObjectType, string importFile, bool replaceIDs, string newName, ImportRule importRule)
        {
            switch (importRule)
            {
                case ImportRule.AllObjects:
                    {
                        break;
                    }
                case ImportRule.UnknownObjects:
                    {
                        break;
                    }
            }

            // Clear resets lists and writers first; the settings of this run are assigned after
            // it.
            this.Clear();

            bool success = false;

            // During import m_ObjectID is the parent under which the object is placed; an empty
            // guid means no parent.
            m_ObjectID = parentobjectID;
            m_FilePath = importFile;
            m_ObjectType = importObjectType;
            m_ParentObjectType = parentObjectType;
            m_ReplaceIDs = replaceIDs;
            m_ObjectNewName = newName;
            m_ImportRule = importRule;
            this.folderIndex = 0;

            LOG.WriteInfo(LogDWCore.STARTIMPEX, "Start importing file {0}", importFile);

            // All inserts of the run go through this transaction, so a failure anywhere can roll
            // back every row written so far.
            if (!this.TargetConnection.InTransaction)
            {
                this.TargetConnection.BeginTransaction();
            }
            
            try
            {

                success = this.Import();

                // On SqlServer2000 targets a provider-specific statement from ReplicationTools
                // runs inside the transaction before the commit.
                if (this.TargetConnection.Type == DatabaseProviderType.SqlServer2000)
                {
                    string statement = ReplicationTools.PermissionCacheSynchronization(this.TargetConnection.Type);
                    ReplicationTools.RunSQLStatement(this.TargetConnection, statement);
                }

                if (this.TargetConnection.InTransaction)
                {
                    this.TargetConnection.CommitTransaction();
                }
                

            }
            catch (ObjectAlreadyExistImportException eaeie)
            {
                // ObjectAlreadyExistImportException is rethrown unchanged so the six-argument
                // Import can catch it and retry; every other failure is wrapped in
                // ObjectImportException. Both roll back first.
                this.TargetConnection.RollbackTransaction();
                throw eaeie;
            }
            catch (Exception ex)
            {
                this.TargetConnection.RollbackTransaction();
                throw new ObjectImportException(ex);
            }

            LOG.WriteInfo(LogDWCore.STARTIMPEX, "Finished importing file {0}", importFile);

            return success;
        }

        /// <summary>
        /// Gets the information about the replication file.
        /// </summary>
        /// <param name="filename">The name of the file to query.</param>
        /// <returns>returns an object replication information or null</returns>
        public ObjectReplicationInformation GetInformation(string filename)
        {
            LOG.WriteInfo(LogDWCore.STARTIMPEX, "Start reading information from file {0}", filename);

            ObjectReplicationInformation repInfo = null;

            try
            {
                // Reads only the replication information stored with the file, not the object
                // stream.
                repInfo = ObjectReplicationInformation.LoadInfo(filename);

                LOG.WriteInfo(LogDWCore.STARTIMPEX, "Finished reading information about file {0}", filename);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return repInfo;
        }
        #endregion Public methodes

        #region Protected methodes
        /// <summary>
        /// Import a file
        /// </summary>
        /// <returns>success value of function</returns>
        private bool Import()
        {
            bool success = false;

            // Checked before any temporary file is created.
            if (this.TargetConnection == null)
            {
                throw new TargetConnectionMissingException();
            }

            m_max = 1000;
            m_current = 0;

            m_Progress = ProgressArea.ImportProgress;

            this.FireProgress();

            // Load is given the import path and this temporary file; only the temporary file is
            // read afterwards.
            string tempfilename = Path.GetTempFileName();

            try
            {
                this.Load(m_FilePath, tempfilename);
                this.FireProgress();

                using (FileStream fs = new FileStream(tempfilename, FileMode.Open))
                {
                    using (BinaryReader reader = new BinaryReader(fs))
                    {
                        bool versioncorrect = false;

                        // check for head and version
                        DataType dataType = LoadType(reader);

                        // The stream must start with Header and STREAM_HEADER, then Version and
                        // STREAM_VERSION; anything else leaves versioncorrect false and the import
                        // fails with InvalidImportFileException.
                        if (dataType == DataType.Header)
                        {
                            string header = this.LoadString(reader);

                            if (header == STREAM_HEADER)
                            {
                                dataType = LoadType(reader);

                                if (dataType == DataType.Version)
                                {
                                    string version = this.LoadString(reader);

                                    versioncorrect = (version == STREAM_VERSION);
                                }
                            }
                        }

                        this.FireProgress();

                        if (!versioncorrect)
                        {
                            throw new InvalidImportFileException(string.Empty, string.Empty);
                        }
                        else
                        {
                            // A third block other than DatabaseInfo ends the import without
                            // writing anything, and the method returns false.
                            dataType = LoadType(reader);

                            if (dataType == (int)DataType.DatabaseInfo)
                            {
                                // The working set is replaced by the one from the file, so source
                                // metadata describes the exported database while target tables are
                                // loaded next to it.
                                this.WorkingSet = this.LoadDataSet(reader);
                                
                                this.FireProgress();

                                ReplicationTools.FillTableInfo(this.WorkingSet, this.TargetConnection);
                                this.FireProgress();

                                // load some target informations
                                ReplicationTools.LoadTargetTableAsNew(this.WorkingSet, this.TargetConnection, TABLE_OBJECTINFO);
                                this.FireProgress();
                                ReplicationTools.LoadTargetTableAsNew(this.WorkingSet, this.TargetConnection, TABLE_OBJECTEXTPROPINFO);
                                this.FireProgress();
                                ReplicationTools.LoadTargetTableAsNew(this.WorkingSet, this.TargetConnection, TABLE_OBJECTUNIQUEINFO);
                                this.FireProgress();
                                ReplicationTools.LoadTargetTableAsNew(this.WorkingSet, this.TargetConnection, TABLE_SOBJSTATIC);
                                this.FireProgress();

                                // Versions are checked after the metadata is loaded but before
                                // LoadObject, so a mismatch aborts the import before any row is
                                // written.
                                this.CheckVersion(this.WorkingSet, this.TargetConnection);
                                this.FireProgress();

                                success = this.LoadObject(reader);
                                FireTransferProgress(this, ProgressArea.ImportProgress, this.m_max, this.m_max);
                            }
                        }

                        reader.Close();
                    }

                    fs.Close();
                }
            }
            finally
            {
                // The temporary copy is removed in every case; a failing delete is ignored.
                try
                {
                    if (File.Exists(tempfilename))
                    {
                        File.Delete(tempfilename);
                    }
                }
                catch (Exception)
                { }
            }

            return success;
        }

        /// <summary>
        /// Check version of sourcedata and conn
        /// </summary>
        /// <param name="sourceInfo">source info</param>
        /// <param name="targetConn">target info</param>
        public void CheckVersion(DataSet sourceInfo, IReplicationConnect targetConn)
        {
            // The versions are aligned and then compared as strings. The import is refused when
            // the source lies below the fixed lowest version, when the source is newer than the
            // target, or when the one-part aligned forms differ; a source equal to the target and
            // not below the fixed version passes all three tests.
            string backupversion = DWConvertion.AlignVersion("1.2.5.3", 4);
            string sourceconnversion = DWConvertion.AlignVersion(ReplicationTools.HighestSourceVersion(sourceInfo), 4);
            string targetconnversion = DWConvertion.AlignVersion(ReplicationTools.HighestTargetVersion(targetConn), 4);
            string sourceconnversionaligned = DWConvertion.AlignVersion(ReplicationTools.HighestSourceVersion(sourceInfo), 1);
            string targetconnversionaligned = DWConvertion.AlignVersion(ReplicationTools.HighestTargetVersion(targetConn), 1);

            bool backupversionsmaller = string.Compare(backupversion, sourceconnversion) <= 0;
            bool sourceversionsmaller = string.Compare(sourceconnversion, targetconnversion) <= 0;
            bool samemainversion = string.Compare(sourceconnversionaligned, targetconnversionaligned) == 0;

            if (!backupversionsmaller || !sourceversionsmaller || !samemainversion)
            {
                throw new VersionMismatchException(string.Empty, ReplicationTools.HighestTargetVersion(targetConn), ReplicationTools.HighestSourceVersion(sourceInfo));
            }
        }

        /// <summary>
        /// Detect the target parent by using the childobject and the parent field informations
        /// </summary>
        /// <param name="objectid">object id</param>
        /// <param name="objectname">objecttype name</param>
        private void DetectTargetParents(string objectid, string objectname)
        {
            // The empty guid means the import has no parent, so no parent mapping is built.
            if (objectid == Guid.Empty.ToString())
            {
                return;
            }

            ObjectInfo objinfo = this.GetObjectInfo(ObjectInfoType.Target, objectname);
            
            if (objinfo != null)
            {
                // Quotes in the id are doubled before it goes into the SQL literal.
                string objectIDStr = string.Format("'{0}'", objectid.Replace("'", "''"));

                string sqlstr = string.Format("select * from {0} where {1} in ({2})", objinfo.Table, objinfo.PrimaryField, objectIDStr);

                // The row of this parent is read from the target connection.
                using (DataSet data = ReplicationTools.LoadSourceTableAsNew(TargetConnection, objinfo.Table, sqlstr))
                {
                    if (data.Tables.Count == 1 && data.Tables[0].Rows.Count > 0)
                    {
                        // Every source ancestor whose recorded type equals this type is mapped to
                        // this target id; the first mapping wins. Example: m_ParentType holds P1
                        // with type A and the import parent T1 has type A, so P1 maps to T1 and
                        // AddRecord later writes T1 wherever a column held P1.
                        for (int i = 0; i < m_ParentType.Count; i++)
                        {
                            if (objectname == (string)m_ParentType.GetByIndex(i))
                            {
                                string realParentname = (string)m_ParentType.GetKey(i);

                                if (!m_SourceTransfer.ContainsKey(realParentname))
                                {
                                    m_SourceTransfer.Add(realParentname, objectid);
                                }
                            }
                        }

                        // The climb continues through the target's parent references, skipping ids
                        // already used as a mapped value, so each level of the target chain is
                        // matched with the source ancestor of the same type.
                        ObjectRefInfo[] refinfo = this.GetObjectRefInfo(objectname, ReferenceType.Parent);

                        foreach (ObjectRefInfo info in refinfo)
                        {
                            foreach (DataRow row in data.Tables[0].Rows)
                            {
                                string parentID = row[info.FieldName].ToString().ToUpper();

                                if (!m_SourceTransfer.ContainsValue(parentID))
                                {
                                    this.DetectTargetParents(parentID, info.RefObjectName);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Load a object
        /// </summary>
        /// <param name="reader">binaryreader</param>
        /// <returns>success</returns>
        private bool LoadObject(BinaryReader reader)
        {
            bool success = false;

            bool save = false;

            ObjectRecords data = null;

            bool eof = false;
            // Each outer pass reads one group of blocks up to ObjectEnd; the pass that starts
            // after the last block reaches the end of the stream, and the EndOfStreamException
            // caught below is the normal way out.
            while (!eof)
            {
                // Result of saving the main object in this pass; nested reference and child blocks
                // are saved only while it is true.
                bool saveSuccess = true;

                try
                {
                    for (DataType dataType = this.LoadType(reader); dataType != DataType.ObjectEnd; dataType = this.LoadType(reader))
                    {
                        switch (dataType)
                        {
                            case DataType.ObjectStart:
                                // A new record holder per object; the tables read below are
                                // attached to it until ObjectFini.
                                data = new ObjectRecords();
                                break;

                            case DataType.ObjectFini:
                                // The main object is saved with mainObject true, which allows
                                // renaming and makes an existing object an error under AllObjects.
                                if (save)
                                {
                                    saveSuccess = this.SaveData(data, true, false);
                                }
                                break;

                            case DataType.ParentIDs:
                                // The parent lists from the file replace those of this instance.
                                m_ParentOID = this.LoadStringCollection(reader);
                                break;

                            case DataType.ParentTypes:
                                m_ParentType = this.LoadSortedList(reader);
                                // Source parents are mapped to target parents now, before any
                                // table row of the object is inserted.
                                this.DetectTargetParents(m_ObjectID.ToString().ToUpper(), m_ParentObjectType);
                                break;

                            case DataType.ObjectName:
                                data.ObjectType = this.LoadString(reader);

                                // Under AllObjects only blocks of the requested type are saved;
                                // under UnknownObjects every block is.
                                switch (m_ImportRule)
                                {
                                    case ImportRule.AllObjects:
                                        {
                                            save = (data.ObjectType == m_ObjectType);
                                            break;
                                        }
                                    case ImportRule.UnknownObjects:
                                        {
                                            save = true;
                                            break;
                                        }
                                }

                                if (save)
                                {
                                    // Without a parent id only root types, those with no parent
                                    // reference, are saved; with a parent id the requested type
                                    // must be listed as a child of the parent type. Example:
                                    // importing type B under an id of type A saves only if A's
                                    // child info names B.
                                    if (m_ObjectID == Guid.Empty)
                                    {
                                        ObjectRefInfo[] refinfo = this.GetObjectRefInfo(m_ObjectType, ReferenceType.Parent);
                                        save = refinfo.Length == 0;
                                    }
                                    else
                                    {
                                        save = false;

                                        ObjectChildInfo[] objChildInfo = this.GetObjectChildInfo(m_ParentObjectType);

                                        foreach (ObjectChildInfo info in objChildInfo)
                                        {
                                            if (info.ChildObjectName == m_ObjectType)
                                            {
                                                save = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                break;

                            case DataType.ObjectTable:
                                data.Table = this.LoadDataSet(reader);
                                break;

                            case DataType.ObjectTableO:
                                data.TableO = this.LoadDataSet(reader);
                                break;

                            case DataType.ObjectTableX:
                                data.TableX = this.LoadDataSet(reader);
                                break;

                            case DataType.ObjectTableH:
                                data.TableH = this.LoadDataSet(reader);
                                break;

                            case DataType.ObjectTableY:
                                data.TableY = this.LoadDataSet(reader);
                                break;

                            case DataType.UserRecord:
                                // When not saving, the user DataSet is still read so the stream
                                // stays aligned with the next marker.
                                if (save) this.LoadUserObject(reader); else this.LoadDataSet(reader);
                                break;

                            case DataType.ReferenceStart:
                                // Nested blocks always consume their full content; the flag only
                                // decides whether their rows are inserted.
                                this.LoadReferenceObject(reader, save && saveSuccess);
                                break;

                            case DataType.ChildStart:
                                this.LoadChildObject(reader, save && saveSuccess);
                                break;

                            case DataType.TablesObjInitial:
                                // Initial rows are inserted regardless of the save flag.
                                this.LoadObjInitial(reader);
                                break;

                            case DataType.ExternalData:
                                this.LoadExternalObjectData(reader);
                                break;
                            default:
                                break;

                        }
                    }
                    // The record holder of this pass is closed before the next pass begins.
                    if (data != null)
                    {
                        data.Close();
                    }

                    // Parent mappings apply only to the object just read; clearing them keeps them
                    // away from the initial rows and any later pass, while m_GuidTransfer keeps
                    // its entries for the whole run.
                    m_SourceTransfer.Clear();
                }
                catch (EndOfStreamException)
                {
                    eof = true;
                }
            }
            this.FireProgress();

            // Reaching the end of the stream always counts as success; failures surface as
            // exceptions instead.
            success = true;

            return success;
        }

        /// <summary>
        /// Loads the child object.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="save">if set to <c>true</c> [save].</param>
        private void LoadChildObject(BinaryReader reader, bool save)
        {
            ObjectRecords data = new ObjectRecords();
            // empty starts as the inherited flag and becomes the save result at ChildFini, so
            // blocks read before ChildFini follow the caller's decision and grandchild blocks
            // after it depend on whether this child was saved.
            bool empty = save;
            
            for (DataType dataType = this.LoadType(reader); dataType != DataType.ChildEnd; dataType = this.LoadType(reader))
            {
                switch (dataType)
                {
                    case DataType.ChildStart:
                        this.LoadChildObject(reader, empty);
                        break;

                    case DataType.ChildFini:
                        if (save)
                        {
                            // Children are saved as non-main objects: no renaming, and an existing
                            // row is never an error.
                            empty = this.SaveData(data, false, false);
                        }
                        break;

                    case DataType.ChildObject:
                        data.ObjectType = this.LoadString(reader);
                        break;

                    case DataType.ChildTable:
                        data.Table = this.LoadDataSet(reader);
                        break;

                    case DataType.ChildTableO:
                        data.TableO = this.LoadDataSet(reader);
                        break;

                    case DataType.ChildTableX:
                        data.TableX = this.LoadDataSet(reader);
                        break;

                    case DataType.ChildTableH:
                        data.TableH = this.LoadDataSet(reader);
                        break;

                    case DataType.ChildTableY:
                        data.TableY = this.LoadDataSet(reader);
                        break;

                    case DataType.UserRecord:
                        // Users are loaded here regardless of the save flag.
                        this.LoadUserObject(reader);
                        break;

                    case DataType.ReferenceStart:
                        this.LoadReferenceObject(reader, empty);
                        break;
                    default:
                        break;
                }
            }

            data.Close();

            this.FireProgress();
        }

        /// <summary>
        /// Loads the reference object.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="save">if set to <c>true</c> [save].</param>
        private void LoadReferenceObject(BinaryReader reader, bool save)
        {
            ObjectRecords data = new ObjectRecords();
            
            bool isAuthenticationObject = false;
            // As in LoadChildObject, empty holds the inherited flag until ReferenceFini and then
            // the save result, which governs the child blocks written after that marker.
            bool empty = save;
            
            for (DataType dataType = this.LoadType(reader); dataType != DataType.ReferenceEnd; dataType = this.LoadType(reader))
            {
                switch (dataType)
                {
                    case DataType.ReferenceStart:
                        this.LoadReferenceObject(reader, empty);
                        break;

                    case DataType.ReferenceFini:
                        if (save)
                        {
                            empty = this.SaveData(data, false, isAuthenticationObject);
                        }
                        break;

                    case DataType.AuthorizationObject:
                        // Set before ReferenceFini is read, so the save call at that marker uses
                        // identifier matching.
                        isAuthenticationObject = true;
                        break;

                    case DataType.RefObject:
                        data.ObjectType = this.LoadString(reader);
                        break;

                    case DataType.RefTable:
                        data.Table = this.LoadDataSet(reader);
                        break;

                    case DataType.RefTableO:
                        data.TableO = this.LoadDataSet(reader);
                        break;

                    case DataType.RefTableX:
                        data.TableX = this.LoadDataSet(reader);
                        break;

                    case DataType.RefTableH:
                        data.TableH = this.LoadDataSet(reader);
                        break;

                    case DataType.RefTableY:
                        data.TableY = this.LoadDataSet(reader);
                        break;

                    case DataType.UserRecord:
                        this.LoadUserObject(reader);
                        break;

                    case DataType.ChildStart:
                        this.LoadChildObject(reader, empty);
                        break;
                    default:
                        break;
                }
            }

            data.Close();

            this.FireProgress();
        }

        /// <summary>
        /// Load User, when user already exists, do nothing
        /// </summary>
        /// <param name="reader">Binary reader</param>
        private void LoadUserObject(BinaryReader reader)
        {
            using (DataSet ds = LoadDataSet(reader))
            {
                if (ds.Tables.Count == 1)
                {
                    string tableName = ds.Tables[0].TableName;

                    if (ds.Tables[0].Rows.Count == 1)
                    {
                        DataRow row = ds.Tables[0].Rows[0];

                        // Only a single-row user table is handled; the user's name and upper-case
                        // id come from that row.
                        string name = (string)row[FIELD_NAME];
                        string sourceUserid = row[FIELD_IDUSER].ToString().ToUpper();

                        // Each source user is resolved once per run; later records of the same
                        // user are read but ignored.
                        if (!m_mUserGuid.ContainsKey(sourceUserid))
                        {
                            // The real target table name comes from the TableInfo row whose Name
                            // equals the table name read from the stream.
                            tableName = this.GetTargetTableName(TableType.Table, tableName);

                            // A target user with the same name, compared case-insensitively, is
                            // reused; otherwise the record is inserted.
                            string sqlstr = string.Format("select * from {0} where upper(Name)=upper('{1}')", tableName, name.Replace("'", "''"));

                            using (DataSet data = ReplicationTools.LoadSourceTableAsNew(this.TargetConnection, tableName, sqlstr))
                            {
                                if (data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
                                {
                                    // Only the first matching target user is used for the mapping.
                                    string targetUserID = data.Tables[0].Rows[0][FIELD_IDUSER].ToString().ToUpper();
                                    m_mUserGuid.Add(sourceUserid, targetUserID);
                                }
                                else
                                {
                                    // The row keeps its source user id when inserted, which is why
                                    // the user then maps to itself.
                                    this.SaveToDatabase(row, tableName, null, false);
                                    m_mUserGuid.Add(sourceUserid, sourceUserid);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Load array datas from impex file for upgrades
        /// </summary>
        /// <param name="reader">Binary Reader</param>
        private void LoadExternalObjectData(BinaryReader reader)
        {
            string[] sdata = new string[0];
            List<ObjectData> ldata = new List<ObjectData>();
            // The type name written at export decides the payload: the name of string[] selects a
            // string array and that of List<ObjectData> a list of entries; either result goes to
            // listeners through FireExternalData.
            string dataType = LoadString(reader);

            if (sdata.GetType().ToString() == dataType)
            {
                sdata = this.LoadStrings(reader);
                this.FireExternalData(dataType, sdata);
            }
            if (ldata.GetType().ToString() == dataType)
            {
                ldata = this.LoadObjectDatas(reader);
                this.FireExternalData(dataType, ldata);
            }
        }

        /// <summary>
        /// Add records to table
        /// </summary>
        /// <param name="sourceRow">source row</param>
        /// <param name="targetTable">target table</param>
        /// <param name="id">identity</param>        
        /// <returns>success</returns>
        private bool AddRecord(DataRow sourceRow, DataTable targetTable, ref long id)
        {
            // Builds one row in the column order of targetTable from sourceRow and adds it to
            // targetTable. id returns the source ID column value, or -1 when that column is
            // absent, so SaveToDatabase can map identities. The method always returns true.
            id = -1;

            object[] cols = new object[targetTable.Columns.Count];
            
            for (int i = 0; i < targetTable.Columns.Count; i++)
            {
                string columnname = targetTable.Columns[i].ColumnName;

                if (sourceRow.Table.Columns.Contains(columnname))
                {
                    // The ID is captured before the autoincrement branch below replaces the column
                    // value with null.
                    if (columnname == IDENTITY_INSERT_COLUMN_ID)
                    {
                        id = Convert.ToInt64(sourceRow[columnname]);
                    }

                    if (sourceRow[columnname] == DBNull.Value)
                    {
                        // Null source values are copied unchanged, so none of the mappings below
                        // ever sees DBNull.
                        cols[i] = sourceRow[columnname];
                    }
                    else if (targetTable.Columns[i].AutoIncrement)
                    {
                        // Autoincrement columns get null so the database assigns the value;
                        // SaveToDatabase records how old and new values correspond.
                        cols[i] = null;
                    }
                    else if (columnname == FIELD_STAMPACTOR || columnname == FIELD_STAMPACTOR.ToUpper())
                    {
                        // The StampActor value is replaced by the target user that LoadUserObject
                        // mapped; without a mapping the SortedList indexer yields null and the
                        // source value is kept as a string.
                        string guid = (string)m_mUserGuid[sourceRow[FIELD_STAMPACTOR].ToString().ToUpper()];

                        if (targetTable.Columns[columnname].DataType == typeof(Guid) && guid != null)
                        {
                            cols[i] = new Guid(guid);
                        }
                        else if (guid != null)
                        {
                            cols[i] = guid;
                        }
                        else
                        {
                            cols[i] = sourceRow[FIELD_STAMPACTOR].ToString();
                        }
                    }
                    else
                    {
                        cols[i] = sourceRow[columnname];

                        // format problems due XMLDataSet
                        if (cols[i] != DBNull.Value)
                        {
                            // Values that travelled through the XML stream may arrive in another
                            // type and are converted to the target column's: string to Guid, Guid
                            // to upper-case string, bool to '1' or '0', and the string "1" to true
                            // with any other string false.
                            Type targetType = targetTable.Columns[columnname].DataType;
                            Type sourceType = cols[i].GetType();

                            if (targetType == typeof(Guid) && sourceType == typeof(string))
                            {
                                cols[i] = new Guid((string)cols[i]);
                            }
                            else if (targetType == typeof(string) && sourceType == typeof(Guid))
                            {
                                cols[i] = cols[i].ToString().ToUpper();
                            }
                            else if (targetType == typeof(string) && sourceType == typeof(bool))
                            {
                                //bit
                                cols[i] = (bool)cols[i] ? '1' : '0';
                            }
                            else if (targetType == typeof(bool) && sourceType == typeof(string))
                            {
                                cols[i] = ((cols[i].ToString() == "1" ? 1 : 0) == 1);
                            }
                        }

                        // After conversion, a value that is a source parent id is swapped for its
                        // target parent; e.g. a column holding P1 becomes T1 when
                        // DetectTargetParents mapped P1 to T1.
                        if (cols[i] is Guid)
                        {
                            string key = cols[i].ToString().ToUpper();

                            if (m_SourceTransfer.ContainsKey(key))
                            {
                                cols[i] = new Guid((string)m_SourceTransfer[key]);
                            }
                        }
                        else if (cols[i] is string)
                        {
                            string key = cols[i].ToString().ToUpper();

                            if (m_SourceTransfer.ContainsKey(key))
                            {
                                cols[i] = (string)m_SourceTransfer[key];
                            }
                        }

                    }
                }
                else if (columnname == FIELD_STAMPCONSTRAINT || columnname == FIELD_STAMPCONSTRAINT.ToUpper())
                {
                    // StampConstraint does not exist in the source and is derived from StampStatus
                    // in the same letter case, where 0 and 3 mean inactive. Example: status 2
                    // gives '1' for a string column or true for a bool column.
                    Type targetType = targetTable.Columns[columnname].DataType;

                    if (columnname == FIELD_STAMPCONSTRAINT)
                    {
                        cols[i] = sourceRow[FIELD_STAMPSTATUS];
                    }
                    else
                    {
                        cols[i] = sourceRow[FIELD_STAMPSTATUS.ToUpper()];
                    }

                    if (targetType == typeof(string))
                    {
                        cols[i] = ((int)cols[i] == 0 || (int)cols[i] == 3) ? '0' : '1';
                    }
                    else if (targetType == typeof(bool))
                    {
                        cols[i] = (((int)cols[i] == 0 || (int)cols[i] == 3) ? 0 : 1) == 1;
                    }
                }
                else if (columnname == FIELD_UCPARENTID || columnname == FIELD_UCPARENTID.ToUpper())
                {
                    // UCParentID, absent in the source, is filled from m_UCParentID, which
                    // CheckDataForFix set from the folder's IDModel.
                    Type targetType = targetTable.Columns[columnname].DataType;

                    if (targetType == typeof(string))
                    {
                        cols[i] = m_UCParentID.ToUpper();
                    }
                    else if (targetType == typeof(Guid))
                    {
                        cols[i] = new Guid(m_UCParentID);
                    }
                }
                else
                {
                        // Any other column missing in the source gets the target column's default
                        // value.
                        cols[i] = targetTable.Columns[columnname].DefaultValue;
                }
            }
            
            // The row is added as a new row, so the adapter's Update later inserts it.
            targetTable.Rows.Add(cols);

            return true;
        }

        /// <summary>
        /// Save to database
        /// </summary>
        /// <param name="sourceRow">source row</param>
        /// <param name="destTableName">destination table name</param>
        /// <param name="retrieveID">retrieve id</param>
        /// <param name="masterTable">master table</param>
        private void SaveToDatabase(DataRow sourceRow, string destTableName, string masterTable, bool retrieveID)
        {
            // Inserts one row into destTableName and keeps ID columns consistent across tables.
            // With retrieveID the new identity is stored in m_IDTransfer under "TABLE:sourceId";
            // without it, a row gets the identity stored for its master row. Example: a T row with
            // ID 42 inserted as 97 stores "T:42" = 97, and a TX row with ID 42 and master T then
            // gets ID 97.
            long newid = -1;
            long id = -1;

            if (destTableName != string.Empty)
            {
                // An empty updatable table with the target schema receives exactly the one row
                // built by AddRecord.
                using (DataSet targetDs = ReplicationTools.LoadEmptySourceTableForUpdate(this.TargetConnection, destTableName))
                {
                    if (targetDs.Tables.Count == 1)
                    {
                        if (this.AddRecord(sourceRow, targetDs.Tables[destTableName], ref id))
                        {
                            if (retrieveID)
                            {
                                // GetPostRowID is asked before the update and GetPastRowID after
                                // it; whichever succeeds supplies the mapping, and an existing key
                                // is kept, since SortedList.Add throws on duplicates and that
                                // exception is ignored.
                                if (this.TargetConnection.GetPostRowID(destTableName, ref newid))
                                {
                                    string key = string.Format("{0}:{1}", destTableName.ToUpper(), id.ToString());

                                    try
                                    {
                                        m_IDTransfer.Add(key, newid);
                                    }
                                    catch (ArgumentException)
                                    {
                                    }
                                }
                            }
                            else if (id != -1)
                            {
                                // The master table's key is used when one is given, because
                                // extension and Y rows carry the ID of their master row.
                                string key = string.Format("{0}:{1}", (masterTable ?? destTableName).ToUpper(), id.ToString());

                                try
                                {
                                    // A missing key makes the indexer return null, unboxing null
                                    // throws NullReferenceException, and the catch then keeps the
                                    // source ID.
                                    newid = (long)m_IDTransfer[key];
                                }
                                catch (NullReferenceException)
                                {
                                    newid = id;
                                }
                            }

                            // The ID column is only overwritten when both ids are known, they
                            // differ and the table holds just the single new row.
                            if (id != -1 && newid != -1 && id != newid && targetDs.Tables[destTableName].Columns.Contains(IDENTITY_INSERT_COLUMN_ID) && targetDs.Tables[destTableName].Rows.Count == 1)
                            {
                                targetDs.Tables[destTableName].Rows[0][IDENTITY_INSERT_COLUMN_ID] = newid;
                            }
                            
                            try
                            {
                                // The command builder attached to the adapter supplies the insert
                                // command that Update uses for the added row.
                                using (IDataAdapterProxy dataAdapterSource = this.TargetConnection.GetDataAdapter("select * from " + destTableName))
                                {
                                    using (ICommandBuilderProxy builderSource = this.TargetConnection.GetCommandBuilder(dataAdapterSource))
                                    {
                                        try
                                        {
                                            dataAdapterSource.Update(targetDs, destTableName);
                                        }
                                        catch (Exception ex1)
                                        {
                                            string s = ex1.Message;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                throw ex;
                            }

                            if (retrieveID)
                            {
                                if (this.TargetConnection.GetPastRowID(ref newid))
                                {
                                    string key = string.Format("{0}:{1}", destTableName.ToUpper(), id.ToString());

                                    try
                                    {
                                        m_IDTransfer.Add(key, newid);
                                    }
                                    catch (ArgumentException)
                                    {
                                    }
                                }
                            }
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Save to database
        /// </summary>
        /// <param name="guidID">guid id</param>
        /// <param name="destTableName">destination table name</param>
        /// <param name="fieldName">field name</param>
        private void SaveToDatabase(string guidID, string destTableName, string fieldName)
        {
            // Inserts a one-value row into a combination table: the named field gets the id,
            // mapped through m_SourceTransfer when it is a source parent, and all other columns
            // are null. Nothing happens when the table or field name is null.
            if (destTableName != null && fieldName != null)
            {
                string id = guidID;

                if (m_SourceTransfer.ContainsKey(id))
                {
                    id = (string)m_SourceTransfer[guidID];
                }

                using (DataSet targetDs = ReplicationTools.LoadEmptySourceTableForUpdate(this.TargetConnection, destTableName))
                {
                    if (targetDs.Tables.Count > 0)
                    {
                        DataTable targetTable = targetDs.Tables[destTableName];
                        object[] cols = new object[targetTable.Columns.Count];

                        for (int i = 0; i < targetTable.Columns.Count; i++)
                        {
                            // Field names match case-insensitively; the value becomes a Guid when
                            // the column is typed Guid.
                            if (targetTable.Columns[i].ColumnName.ToUpper() == fieldName.ToUpper())
                            {
                                if (targetTable.Columns[i].DataType == typeof(Guid))
                                {
                                    cols[i] = new Guid(id);
                                }
                                else
                                {
                                    cols[i] = id;
                                }
                            }
                            else
                            {
                                cols[i] = null;
                            }
                        }

                        targetTable.Rows.Add(cols);

                        try
                        {
                            using (IDataAdapterProxy dataAdapterSource = this.TargetConnection.GetDataAdapter("select * from " + destTableName))
                            {
                                using (ICommandBuilderProxy builderSource = this.TargetConnection.GetCommandBuilder(dataAdapterSource))
                                {
                                    try
                                    {
                                        dataAdapterSource.Update(targetDs, destTableName);
                                    }
                                    catch (Exception ex1)
                                    {
                                        throw ex1;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Save checkouts data
        /// </summary>
        /// <param name="row">data row</param>
        /// <param name="guidID">guid id</param>
        /// <param name="IDObject">IDObject)</param>
        private void SaveCheckoutToDatabase(DataRow row, string guidID, string IDObject)
        {
            // A row with a StampStatus other than zero also gets an sCheckout row linking the
            // object id, the object type id and the target user mapped from StampActor; rows with
            // status zero or without the column get none.
            if (row != null && guidID != null && IDObject != null && row.Table.Columns.Contains(FIELD_STAMPSTATUS))
            {
                int status = Convert.ToInt32(row[FIELD_STAMPSTATUS]);
                
                if (status != 0)
                {
                    string userid = row[FIELD_STAMPACTOR].ToString().ToUpper();
                    string tableName = TABLE_CHECKOUT;
    
                    using (DataSet targetDs = ReplicationTools.LoadEmptySourceTableForUpdate(this.TargetConnection, tableName))
                    {
                        if (targetDs.Tables.Count > 0)
                        {
                            DataTable targetTable = targetDs.Tables[tableName];
                            object[] cols = new object[targetTable.Columns.Count];
    
                            for (int i = 0; i < targetTable.Columns.Count; i++)
                            {
                                // Column names are matched in two spellings, as written and in
                                // upper case; all other columns stay null.
                                switch (targetTable.Columns[i].ColumnName)
                                {
                                    case "IDObject":
                                    case "IDOBJECT":
                                        if (targetTable.Columns[i].DataType == typeof(Guid))
                                        {
                                            cols[i] = new Guid(guidID);
                                        }
                                        else
                                        {
                                            cols[i] = guidID;
                                        }
                                        break;
                                    case "IDObjType":
                                    case "IDOBJTYPE":
                                        if (targetTable.Columns[i].DataType == typeof(Guid))
                                        {
                                            cols[i] = new Guid(IDObject);
                                        }
                                        else
                                        {
                                            cols[i] = IDObject;
                                        }
                                        break;
                                    case "IDUser":
                                    case "IDUSER":
                                        if (targetTable.Columns[i].DataType == typeof(Guid))
                                        {
                                            cols[i] = new Guid((string)m_mUserGuid[userid]);
                                        }
                                        else
                                        {
                                            cols[i] = (string)m_mUserGuid[userid];
                                        }
                                        break;
                                    default:
                                        cols[i] = null;
                                        break;
                                }
                            }
    
                            targetTable.Rows.Add(cols);
    
                            try
                            {
                                using (IDataAdapterProxy dataAdapterSource = this.TargetConnection.GetDataAdapter("select * from " + tableName))
                                {
                                    using (ICommandBuilderProxy builderSource = this.TargetConnection.GetCommandBuilder(dataAdapterSource))
                                    {
                                        try
                                        {
                                            dataAdapterSource.Update(targetDs, tableName);
                                        }
                                        catch (Exception ex1)
                                        {
                                            throw ex1;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                throw ex;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exist object in database
        /// </summary>
        /// <param name="destTableName">destination table name</param>
        /// <param name="fieldName">field name</param>
        /// <param name="id">id</param>
        /// <returns>true if object exist</returns>
        private bool ObjectExist(string destTableName, string fieldName, string id)
        {
            bool exist = false;

            // True when the target table holds any row whose field equals the id; quotes in the id
            // are doubled first.
            string sqlstr = string.Format("select * from {0} where {1} in ('{2}')", destTableName, fieldName, id.Replace("'", "''"));

            using (DataSet data = ReplicationTools.LoadSourceTableAsNew(this.TargetConnection, destTableName, sqlstr))
            {
                if (data != null && data.Tables.Count > 0)
                {
                    exist = data.Tables[0].Rows.Count > 0;
                }
            }

            return exist;
        }

        /// <summary>
        /// Get new key
        /// </summary>
        /// <param name="oldkey">old key</param>
        /// <returns>new key</returns>
        private object GetNewKey(object oldkey)
        {
            // Gives each old id one new guid for the whole run, keyed by its upper-case text, so
            // every table and later reference holding that old id gets the same new one. The
            // result keeps the old value's form: a Guid for a Guid, an upper-case string
            // otherwise.
            Guid newkey;

            string id = oldkey.ToString().ToUpper();

            if (m_GuidTransfer.ContainsKey(id))
            {
                newkey = (Guid)m_GuidTransfer[id];
            }
            else
            {
                newkey = Guid.NewGuid();
                m_GuidTransfer.Add(id, newkey);
            }

            if (oldkey.GetType() == newkey.GetType())
            {
                return newkey;
            }

            return newkey.ToString().ToUpper();
        }

        /// <summary>
        /// Set key explicit
        /// </summary>
        /// <param name="oldkey">given key</param>
        /// <param name="newkey">guid</param>
        /// <returns>true key</returns>
        private object AddKey(object oldkey, object newkey)
        {
            // Records a known target id for an old id instead of a fresh guid; a mapping that
            // already exists takes precedence over newkey. The return value follows the same
            // Guid-or-string rule as GetNewKey.
            Guid truekey; //was in client called a dirty key

            string id = oldkey.ToString().ToUpper();

            if (m_GuidTransfer.ContainsKey(id))
            {
                truekey = (Guid)m_GuidTransfer[id];
            }
            else
            {
                truekey = new Guid(newkey.ToString());
                m_GuidTransfer.Add(id, truekey);
            }
            
            if (oldkey.GetType() == truekey.GetType())
            {
                return truekey;
            }

            return truekey.ToString().ToUpper();
        }

        /// <summary>
        /// Get replaced key from changed object structur
        /// </summary>
        /// <param name="oldkey">key </param>
        /// <returns>new key</returns>
        private object GetReplacedKey(object oldkey)
        {
            // Looks up an old id without creating a mapping; values not in the map, such as names
            // or unmapped ids, come back unchanged.
            Guid truekey;

            string id = oldkey.ToString().ToUpper();

            if (m_GuidTransfer.ContainsKey(id))
            {
                truekey = (Guid)m_GuidTransfer[id];

                if (oldkey.GetType() == truekey.GetType())
                {
                    return truekey;
                }

                return truekey.ToString().ToUpper();
            }
            
            return oldkey;
        }

        /// <summary>
        /// Replace guid in whole data structure
        /// </summary>
        /// <param name="objinfo">object informations</param>
        private void ChangeIDs(ref ObjectRecords data, ObjectInfo objinfo)
        {
            // Gives new guids to the primary field in the O, main and history tables; extension
            // and Y rows are left alone because they link through the numeric ID.
            if (data.TableO != null && data.TableO.Tables.Count > 0)
            {
                DataTable table = data.TableO.Tables[0];
                
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    table.Rows[i][objinfo.PrimaryField] = this.GetNewKey(table.Rows[i][objinfo.PrimaryField]);
                }
            }

            if (data.Table != null && data.Table.Tables.Count > 0)
            {
                DataTable table = data.Table.Tables[0];

                for (int i = 0; i < table.Rows.Count; i++)
                {
                    table.Rows[i][objinfo.PrimaryField] = this.GetNewKey(table.Rows[i][objinfo.PrimaryField]);
                }
            }

            if (data.TableH != null && data.TableH.Tables.Count > 0)
            {
                DataTable table = data.TableH.Tables[0];

                for (int i = 0; i < table.Rows.Count; i++)
                {
                    table.Rows[i][objinfo.PrimaryField] = this.GetNewKey(table.Rows[i][objinfo.PrimaryField]);
                }
            }
        }

        /// <summary>
        /// Replace guids in whole data structure
        /// </summary>
        /// <param name="objinfo">object informations</param>
        private void ReplaceIDs(ref ObjectRecords data, ObjectInfo objinfo)
        {
            // Every Guid or string column except the primary field, in the main and history
            // tables, passes through GetReplacedKey, so references to objects that received new
            // ids or were matched to target objects follow them. It runs for every saved object,
            // not only when ids are replaced.
            if (data.Table != null && data.Table.Tables.Count > 0)
            {
                DataTable table = data.Table.Tables[0];

                for (int i = 0; i < table.Rows.Count; i++)
                {
                    for (int j = 0; j < table.Columns.Count; j++)
                    {
                        if (table.Columns[j].ColumnName.ToUpper() != objinfo.PrimaryField.ToUpper())
                        {
                            if (table.Columns[j].DataType == typeof(Guid))
                            {
                                if (table.Rows[i][j] != DBNull.Value)
                                {
                                    table.Rows[i][j] = this.GetReplacedKey(table.Rows[i][j]);
                                }
                            }
                            else if (table.Columns[j].DataType == typeof(string))
                            {
                                if (table.Rows[i][j] != DBNull.Value)
                                {
                                    table.Rows[i][j] = this.GetReplacedKey(table.Rows[i][j]);
                                }
                            }
                        }
                    }
                }
            }

            if (data.TableH != null && data.TableH.Tables.Count > 0)
            {
                DataTable table = data.TableH.Tables[0];

                for (int i = 0; i < table.Rows.Count; i++)
                {
                    for (int j = 0; j < table.Columns.Count; j++)
                    {
                        if (table.Columns[j].ColumnName.ToUpper() != objinfo.PrimaryField.ToUpper())
                        {
                            if (table.Columns[j].DataType == typeof(Guid))
                            {
                                if (table.Rows[i][j] != DBNull.Value)
                                {
                                    table.Rows[i][j] = this.GetReplacedKey(table.Rows[i][j]);
                                }
                            }
                            else if (table.Columns[j].DataType == typeof(string))
                            {
                                if (table.Rows[i][j] != DBNull.Value)
                                {
                                    table.Rows[i][j] = this.GetReplacedKey(table.Rows[i][j]);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Change name data structure
        /// </summary>
        /// <param name="objinfo">object informations</param>
        private void ChangeName(ref ObjectRecords data, ObjectInfo objinfo)
        {
            // Renames only when a new name is given and the main table has one or two rows; the
            // column is the property flagged as name for the type in the target, and an empty
            // result from GetNameField leaves the rows unchanged.
            if (data.Table != null && m_ObjectNewName != null && data.Table.Tables.Count > 0 && m_ObjectNewName.Length > 0)
            {
                DataTable table = data.Table.Tables[0];

                if (table.Rows.Count == 1 || table.Rows.Count == 2)
                {
                    for (int j = 0; j < table.Rows.Count; j++)
                    {
                        string namefield = this.GetNameField(ObjectInfoType.Target, objinfo.ObjectName);
                        
                        if (namefield != null && table.Columns.Contains(namefield))
                        {
                            table.Rows[j][namefield] = m_ObjectNewName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Save data
        /// </summary>
        /// <param name="data">data</param>
        /// <param name="mainObject">if this is the main object</param>
        /// <param name="isAuthenticationObject"></param>
        private bool SaveData(ObjectRecords data, bool mainObject, bool isAuthenticationObject)
        {
            // Decides for each main row whether to insert it, reuse a target object or skip it,
            // after id replacement and renaming. It returns true when at least one row counts as
            // added, and the loaders pass that result on to the nested blocks.
            bool success = false;

            if (data != null && data.ObjectType != null)
            {
                ObjectInfo objinfoSource = this.GetObjectInfo(ObjectInfoType.Source, data.ObjectType);
                ObjectInfo objinfoTarget = this.GetObjectInfo(ObjectInfoType.Target, data.ObjectType);

                if (objinfoSource != null && objinfoTarget != null)
                {
                    // Without main-table rows nothing happens and false is returned, so the nested
                    // blocks are not saved either.
                    if (this.ContainsData(data.Table))
                    {
                        if (m_ReplaceIDs)
                        {
                            if (objinfoSource.IsChangeableObject)
                            {
                                this.ChangeIDs(ref data, objinfoSource);
                            }
                        }
                        // ReplaceIDs runs after ChangeIDs, so any other column holding this
                        // object's old id already receives the new one.
                        this.ReplaceIDs(ref data, objinfoSource);
                        

                        if (m_ObjectNewName != null)
                        {
                            if (mainObject)
                            {
                                if (objinfoSource.IsChangeableObject)
                                {
                                    this.ChangeName(ref data, objinfoSource);
                                }
                            }
                        }

                        KeyValuePair<string, DataSet> datarow;
                        if (this.ExternalOutput != null)
                        {
                            // The copy is taken after ids were replaced and the name changed.
                            datarow = new KeyValuePair<string, DataSet>(data.Table.DataSetName.ToUpperInvariant(), data.Table.Copy());
                            this.ExternalOutput.Add(datarow);
                        }

                        if (!this.ImportToDatabase)
                        {
                            // Returning true lets nested blocks go on in the same mode without
                            // writing anything.
                            return true;
                        }

                        ArrayList addedGuids = new ArrayList();

                        for (int i = 0; i < data.Table.Tables[0].Rows.Count; i++)
                        {
                            DataRow row = data.Table.Tables[0].Rows[i];
                            string actualId = row[objinfoSource.PrimaryField].ToString().ToUpper();

                            // Ids already handled in this run are skipped, so a row met again in
                            // another block is neither inserted nor counted.
                            if (!m_ExistingGuid.Contains(actualId))
                            {
                                if (isAuthenticationObject)
                                {
                                    // Authorization objects are matched by Identifier,
                                    // case-insensitively. A match maps the source id to the target
                                    // id in m_SourceTransfer and nothing is inserted, so AddRecord
                                    // writes the target id into rows that refer to it.
                                    string identifier = row[FIELD_IDENTIFIER].ToString();

                                    string tableName = objinfoTarget.Table;
                                    string sqlstr = string.Format("select * from {0} where upper({1})=upper('{2}')", tableName, FIELD_IDENTIFIER, identifier.Replace("'", "''"));


                                    using (DataSet data2 = ReplicationTools.LoadSourceTableAsNew(this.TargetConnection, tableName, sqlstr))
                                    {
                                        if (data2.Tables.Count > 0 && data2.Tables[0].Rows.Count > 0)
                                        {
                                            string targetId = data2.Tables[0].Rows[0][objinfoTarget.PrimaryField].ToString().ToUpper();
                                            m_SourceTransfer.Add(actualId, targetId);
                                            m_ExistingGuid.Add(actualId);
                                        }
                                        else
                                        {
                                            // A new authorization object that the target does not
                                            // list as static is inserted inactive: Active is set
                                            // to 0 on every row of the table before saving.
                                            if (!this.GetIsObjectStatic(actualId))
                                            {
                                                foreach (DataRow item in data.Table.Tables[0].Rows)
                                                {
                                                    item[FIELD_ACTIVE] = 0;
                                                }
                                            }

                                            this.SaveData(data, objinfoSource, objinfoTarget, actualId);
                                            addedGuids.Add(actualId);
                                            m_ExistingGuid.Add(actualId);
                                        }
                                    }
                                }
                                else
                                {
                                    // All other objects are matched by primary id in the target.
                                    bool exist = this.ObjectExist(objinfoTarget.Table, objinfoTarget.PrimaryField, actualId);

                                    if (!exist)
                                    {
                                        bool save = false;

                                        // AllObjects inserts every new object. UnknownObjects
                                        // first looks for a target row with equal unique fields;
                                        // on a match the source id is mapped to that row's id and
                                        // nothing is inserted.
                                        switch (m_ImportRule)
                                        {
                                            case ImportRule.AllObjects:
                                                {
                                                    save = false;
                                                    break;
                                                }
                                            case ImportRule.UnknownObjects:
                                                {
                                                    string uniqueKey;
                                                    save = this.IsUnique(row, objinfoSource, objinfoTarget, out uniqueKey);

                                                    if (save)
                                                    {
                                                        this.AddKey(actualId, uniqueKey); // to the m_GuidTransfer list
                                                    }

                                                    break;
                                                }
                                        }

                                        if (!save)
                                        {
                                            this.SaveData(data, objinfoSource, objinfoTarget, actualId);
                                        }

                                        addedGuids.Add(actualId);
                                        m_ExistingGuid.Add(actualId);
                                    }
                                    else
                                    {
                                        // An object found in the target sets ObjectID from the
                                        // first column of the incoming row.
                                        m_targetObjectID = new Guid(row[0].ToString());

                                        m_ExistingGuid.Add(actualId);

                                        // Under AllObjects an existing main object aborts the
                                        // import, while existing nested objects are skipped
                                        // without counting; under UnknownObjects they count as
                                        // added so their nested blocks are still processed.
                                        switch (m_ImportRule)
                                        {
                                            case ImportRule.AllObjects:
                                                {
                                                    if (mainObject)
                                                    {
                                                        throw new ObjectAlreadyExistImportException();
                                                    }
                                                    break;
                                                }
                                            case ImportRule.UnknownObjects:
                                                {
                                                    addedGuids.Add(actualId);
                                                    break;
                                                }
                                            default:
                                                {
                                                    break;
                                                }
                                        }
                                    }
                                }
                            }
                        }

                        success = addedGuids.Count > 0;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Save data (generic)
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="sourceobjinfo">The sourceobjinfo.</param>
        /// <param name="targetobjinfo">The targetobjinfo.</param>
        /// <param name="guidID">The guidID.</param>
        private void SaveData(ObjectRecords data, ObjectInfo sourceobjinfo, ObjectInfo targetobjinfo, string guidID)
        {
            // Writes one object, identified by guidID, into all its target tables, but only when
            // its unique field values have not already been used during this run.
            bool usedata = false;

            if (data.Table != null)
            {
                DataRow[] rows = this.FilterData(data.Table, sourceobjinfo.PrimaryField, guidID);

                usedata = this.IsDataUnique(rows, sourceobjinfo, targetobjinfo);

                // CheckDataForFix may rename ReportingFolder rows until they are unique, and its
                // result replaces the uniqueness decision.
                usedata = this.CheckDataForFix(rows, sourceobjinfo, targetobjinfo, usedata);
            }

            if (usedata)
            {
                // O-table rows go first, then the combination row, the main rows with their
                // checkout rows, the extension rows, the history rows and finally the Y rows.
                if (data.TableO != null)
                {
                    DataRow[] rows = this.FilterData(data.TableO, sourceobjinfo.PrimaryField, guidID);
                    
                    for (int i = 0; i < rows.Length; i++)
                    {
                        this.SaveToDatabase(rows[i], targetobjinfo.TableO, null, false);
                    }
                }

                if (data.Table != null)
                {
                    if (targetobjinfo.CombTable != null && targetobjinfo.CombField != null)
                    {
                        this.SaveToDatabase(guidID, targetobjinfo.CombTable, targetobjinfo.CombField);
                    }

                    DataRow[] rows = this.FilterData(data.Table, sourceobjinfo.PrimaryField, guidID);

                    ArrayList listID = new ArrayList();

                    for (int i = 0; i < rows.Length; i++)
                    {
                        // With an ID column the source ID of each main row is collected and its
                        // new identity recorded, so extension rows can be filtered and renumbered
                        // to match.
                        if (data.Table.Tables[0].Columns.Contains(IDENTITY_INSERT_COLUMN_ID))
                        {
                            listID.Add(Convert.ToInt64(rows[i][IDENTITY_INSERT_COLUMN_ID]));
                            this.SaveToDatabase(rows[i], targetobjinfo.Table, null, true);
                        }
                        else
                        {
                            this.SaveToDatabase(rows[i], targetobjinfo.Table, null, false);
                        }

                        this.SaveCheckoutToDatabase(rows[i], guidID, targetobjinfo.IDObject);
                    }

                    if (data.TableX != null)
                    {
                        // Extension rows are selected by the collected source IDs, e.g. "ID in
                        // (5,7)", and saved with the main table as master so they take the new
                        // identities.
                        rows = this.FilterData(data.TableX, IDENTITY_INSERT_COLUMN_ID, listID);

                        // Missing extension properties are created in the target before the first
                        // extension row that has columns besides ID is inserted.
                        if (rows.Length > 0 && rows[0].Table.Columns.Count > 1)
                        {
                            this.CreateMissingExtProp(sourceobjinfo, targetobjinfo);
                        }
                        
                        for (int i = 0; i < rows.Length; i++)
                        {
                            this.SaveToDatabase(rows[i], targetobjinfo.TableX, targetobjinfo.Table, false);
                        }
                    }
                }

                if (data.TableH != null)
                {
                    DataRow[] rows = this.FilterData(data.TableH, sourceobjinfo.PrimaryField, guidID);

                    if (rows.Length > 0)
                    {
                        ArrayList listID = new ArrayList();

                        for (int i = 0; i < rows.Length; i++)
                        {
                            if (data.Table.Tables[0].Columns.Contains(IDENTITY_INSERT_COLUMN_ID))
                            {
                                listID.Add(Convert.ToInt64(rows[i][IDENTITY_INSERT_COLUMN_ID]));
                                // History rows always record their new identity, and Y rows then
                                // take it through the history table as their master.
                                this.SaveToDatabase(rows[i], targetobjinfo.TableH, null, true);
                            }
                            else
                            {
                                this.SaveToDatabase(rows[i], targetobjinfo.TableH, null, true);
                            }
                        }

                        if (data.TableY != null)
                        {
                            rows = this.FilterData(data.TableY, IDENTITY_INSERT_COLUMN_ID, listID);
                            
                            for (int i = 0; i < rows.Length; i++)
                            {
                                this.SaveToDatabase(rows[i], targetobjinfo.TableY, targetobjinfo.TableH, false);
                            }
                        }
                    }
                }
            }
        }

        #region 17.04 work around
        private bool CheckDataForFix(DataRow[] rows, ObjectInfo sourceobjinfo, ObjectInfo targetobjinfo, bool install)
        {
            // Only ReportingFolder rows are affected; for other types the incoming flag is
            // returned unchanged.
            bool returnvalue = install;

            if (sourceobjinfo.ObjectName == "ReportingFolder")
            {
                if (rows.Length > 0)
                {
                    // The folder's IDModel becomes m_UCParentID, which AddRecord writes into
                    // UCParentID and GenerateUniqueString uses for a missing UCParentID field.
                    this.m_UCParentID = rows[0][FIELD_IDMODEL].ToString();

                    //generic routine start
                    if (!(install) || (string.IsNullOrEmpty(rows[0][FIELD_NAME].ToString())))
                    {
                        // A folder that is not unique or has no name is renamed Folder0, Folder1
                        // and so on until IsDataUnique accepts the name. Example: with folderIndex
                        // 0 and Folder0 already registered in this run, Folder1 is tried next and
                        // kept. The index is not reset, so the next renamed folder starts from the
                        // last accepted number.
                        while (true)
                        {
                            string newValue = "Folder" + this.folderIndex;
                            for (int i = 0; i < rows.Length; i++)
                            {
                                rows[i][FIELD_NAME] = newValue;
                            }

                            returnvalue = this.IsDataUnique(rows, sourceobjinfo, targetobjinfo); //name is only allowed once                      
                            if (returnvalue)
                            {
                                break;
                            }

                            this.folderIndex++;
                        }
                    }
                    //generic routine end
                }
            }

            return returnvalue;
        }
        #endregion 17.04 work around

        #region 17.04 Fix uniqueness part 1
        /// <summary>
        /// Generates unique string for compairing
        /// </summary>
        /// <param name="row">source row</param>
        /// <param name="sourceobjinfo">source object</param>
        /// <param name="sourceobjuniqueinfo">object unique info</param>
        /// <returns>unique string</returns>
        private string GenerateUniqueString(DataRow row, ObjectInfo sourceobjinfo, ObjectUniqueInfo sourceobjuniqueinfo)
        {
            // Joins the object name and, for each unique field, the field name and value with the
            // delimiter; a UCParentID field absent from the row adds m_UCParentID without its
            // name. An empty result marks the row as not checkable. Example: fields Name and
            // UCParentID, name "Folder0", m_UCParentID "M" and status 1 give
            // "ReportingFolder|Name|Folder0|M|StampStatus|True".
            StringBuilder sb = new StringBuilder();

            sb.Append(sourceobjinfo.ObjectName);

            for (int i = 0; i < sourceobjuniqueinfo.Fields.Count; i++)
            {
                string fieldname = sourceobjuniqueinfo.Fields[i];

                sb.Append(DELIMITER);

                if (row.Table.Columns.Contains(fieldname))
                {
                    sb.Append(fieldname);
                    sb.Append(DELIMITER);
                    sb.Append(row[fieldname].ToString());
                }
                else
                {
                    if (fieldname == FIELD_UCPARENTID || fieldname == FIELD_UCPARENTID.ToUpper())
                    {
                        if (this.m_UCParentID.Length > 0)
                        {
                            sb.Append(this.m_UCParentID);
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }

            if (row.Table.Columns.Contains(FIELD_STAMPSTATUS))
            {
                sb.Append(DELIMITER);
                int val = Convert.ToInt16(row[FIELD_STAMPSTATUS]);
                // Status 0 and 3 count as inactive, so an active and an inactive row with equal
                // fields produce different keys.
                bool aktiv = (val != 0) && (val != 3);
                
                sb.Append(FIELD_STAMPSTATUS);
                sb.Append(DELIMITER);
                sb.Append(aktiv.ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Compare data uniqueness
        /// </summary>
        /// <param name="rows">source rows</param>
        /// <param name="sourceobjinfo">source object info</param>
        /// <param name="targetobjinfo">target objct info</param>
        /// <returns>true if unique</returns>
        private bool IsDataUnique(DataRow[] rows, ObjectInfo sourceobjinfo, ObjectInfo targetobjinfo)
        {
            // Uniqueness is judged only against keys registered earlier in this run, not against
            // rows in the target. The unique groups come from the type id; without any group every
            // row is unique.
            bool unique = true;

            ObjectUniqueInfo[] targetobjuniqueinfo = this.GetObjectUniqueInfo(sourceobjinfo.IDObject);
            
            if (targetobjuniqueinfo.Length > 0)
            {
                ArrayList uniqueList = new ArrayList();

                for (int i = 0; i < rows.Length; i++)
                {
                    for (int j = 0; j < targetobjuniqueinfo.Length; j++)
                    {
                        string genstr = this.GenerateUniqueString(rows[i], targetobjinfo, targetobjuniqueinfo[j]);

                        if (!string.IsNullOrEmpty(genstr))
                        {
                            // A single clash makes the whole set non-unique, and then none of its
                            // keys are registered.
                            if (m_UniqueImport.ContainsKey(genstr))
                            {
                                unique = false;
                            }
                            else
                            {
                                uniqueList.Add(genstr);
                            }
                        }
                    }
                }

                if (unique)
                {
                    for (int i = 0; i < uniqueList.Count; i++)
                    {
                        m_UniqueImport.Add((string)uniqueList[i], null);
                    }
                }
            }

            return unique;
        }

        /// <summary>
        /// Determines whether the specified row is unique.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="sourceobjinfo">The sourceobjinfo.</param>
        /// <param name="targetobjinfo">The targetobjinfo.</param>
        /// <param name="newID">The new ID.</param>
        /// <returns>
        /// 	<c>true</c> if the specified row is unique; otherwise, <c>false</c>.
        /// </returns>
        private bool IsUnique(DataRow row, ObjectInfo sourceobjinfo, ObjectInfo targetobjinfo, out string newID)
        {
            // Returns true when a target row matches all fields of some unique group and gives
            // that row's primary id in newID; groups are tried in order and the first match wins.
            newID = null;

            bool exist = false;

            ObjectUniqueInfo[] targetobjuniqueinfo = this.GetObjectUniqueInfo(targetobjinfo.IDObject);

            for (int j = 0; j < targetobjuniqueinfo.Length; j++)
            {
                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < targetobjuniqueinfo[j].Fields.Count; i++)
                {
                    string fieldName = targetobjuniqueinfo[j].Fields[i];

                    if (i != 0)
                    {
                        sb.Append(" AND ");
                    }

                    object rowValue = row[fieldName];

                    // Null values compare with is null, reference fields compare in upper case as
                    // ids are stored, and other values compare as they are, with quotes doubled.
                    // Example: Name "A" and a null IDParent give "(Name='A') AND (IDParent is
                    // null)".
                    if (rowValue is DBNull)
                    {
                        sb.Append(string.Format("({0} is null)", fieldName));
                    }
                    else
                    {
                        ObjectRefInfo[] refInfos = this.GetObjectRefInfo(targetobjinfo.ObjectName, fieldName, ReferenceType.All);

                        if (refInfos.Length > 0)
                        {
                            sb.Append(string.Format("({0}='{1}')", fieldName, rowValue.ToString().ToUpper().Replace("'", "''")));
                        }
                        else
                        {
                            sb.Append(string.Format("({0}='{1}')", fieldName, rowValue.ToString().Replace("'", "''")));
                        }
                    }
                }

                string sqlstr = string.Format("select {0} from {1} where {2}", targetobjinfo.PrimaryField, targetobjinfo.Table, sb.ToString());
                using (DataSet data = ReplicationTools.LoadSourceTableAsNew(this.TargetConnection, targetobjinfo.Table, sqlstr))
                {
                    if (data != null && data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
                    {
                        exist = true;
                        newID = data.Tables[0].Rows[0][targetobjinfo.PrimaryField].ToString();
                        
                        break;
                    }
                }
            }

            return exist;
        }
        #endregion 17.04 Fix uniqueness part 1

        /// <summary>
        /// Creates the missing ext prop.
        /// </summary>
        /// <param name="sourceobjinfo">The sourceobjinfo.</param>
        /// <param name="targetobjinfo">The targetobjinfo.</param>
        private void CreateMissingExtProp(ObjectInfo sourceobjinfo, ObjectInfo targetobjinfo)
        {
            // Runs once per object type per import, as m_ExtPropObject remembers the types already
            // done; each source extension field without a target field of the same name is created
            // through the target connection's CreateExtendedProperty.
            if (sourceobjinfo != null && targetobjinfo != null)
            {
                string key = sourceobjinfo.ObjectName;

                if (!m_ExtPropObject.Contains(key))
                {
                    ObjectExtPropInfo[] sobjprop = this.GetObjectExtPropInfo(ObjectInfoType.Source, key);
                    ObjectExtPropInfo[] tobjprop = this.GetObjectExtPropInfo(ObjectInfoType.Target, key);

                    for (int i = 0; i < sobjprop.Length; i++)
                    {
                        bool exist = false;

                        for (int j = 0; j < tobjprop.Length; j++)
                        {
                            if (sobjprop[i].ExtFieldName == tobjprop[j].ExtFieldName)
                            {
                                exist = true;
                                break;
                            }
                        }

                        if (!exist)
                        {
                            TargetConnection.CreateExtendedProperty(new Guid(sobjprop[i].IDObject), sobjprop[i].ExtFieldName, sobjprop[i].DataTypeName, sobjprop[i].ExtPropName, sobjprop[i].ExtPropDescription);
                        }
                    }

                    m_ExtPropObject.Add(key);
                }
            }
        }

        /// <summary>
        /// Fire progress
        /// </summary>
        private void FireProgress()
        {
            // Whenever the position comes within a tenth of the maximum, the maximum grows by
            // 1000, so the bar never fills before the final report. Example: at maximum 1000,
            // position 901 gives 901 + 100 > 1000 and the maximum becomes 2000.
            m_current++;

            if (m_current + m_max / 10 > m_max)
            {
                m_max += 1000;
            }

            FireTransferProgress(this, m_Progress, m_current, m_max);
        }

        /// <summary>
        /// Fire External Output
        /// </summary>
        /// <param name="externalDataType">external data type</param>
        /// <param name="externalData">external data</param>
        private void FireExternalData(string externalDataType, object externalData)
        {
            this.FireProcessExternalData(this, externalDataType, externalData);
        }

        /// <summary>
        /// Contains table data
        /// </summary>
        /// <param name="data">data set</param>
        /// <returns>success</returns>
        private bool ContainsData(DataSet data)
        {
            // Only a set whose first table has at least one row counts; null and table-less sets
            // give false.
            if (data != null && data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Filter data
        /// </summary>
        /// <param name="dataset">dataset to filter</param>
        /// <param name="OID">Object guid</param>
        /// <param name="fieldName">field to check</param>
        /// <returns>rows to export</returns>
        private DataRow[] FilterData(DataSet dataset, string fieldName, string ID)
        {
            if (dataset != null && dataset.Tables.Count > 0)
            {
                // Selects rows of the first table whose field equals the id through a DataTable
                // expression of the form Field='value'; without a table the result is an empty
                // array.
                string filterstr = string.Format("{0}='{1}'", fieldName, ID);
                DataRow[] rows = dataset.Tables[0].Select(filterstr);

                return rows;
            }
            return new DataRow[0];
        }

        /// <summary>
        /// Filter data
        /// </summary>
        /// <param name="dataset">dataset to filter</param>
        /// <param name="list">id list</param>
        /// <param name="fieldName">field name</param>
        /// <returns>filtered rows</returns>
        private DataRow[] FilterData(DataSet dataset, string fieldName, ArrayList list)
        {
            if (dataset != null && dataset.Tables.Count > 0)
            {
                // Joins the list values with commas into an in-expression; the values are not
                // quoted, matching the numeric ID lists passed in by SaveData.
                StringBuilder filterstr = new StringBuilder();

                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                    {
                        filterstr.Append(",");
                    }
                    filterstr.Append(list[i].ToString());
                }

                DataRow[] rows = dataset.Tables[0].Select(string.Format("{0} in ({1})", fieldName, filterstr.ToString()));
                return rows;
            }
            return new DataRow[0];
        }

        /// <summary>
        /// Get actual table name
        /// </summary>
        /// <param name="tableType">table type</param>
        /// <param name="tableName">name of orginal table</param>
        /// <returns>actual data</returns>
        private string GetTargetTableName(TableType tableType, string tableName)
        {
            // Finds the working-set TableInfo row whose Name, NameO, NameX, NameH or NameY column
            // equals the upper-case table name and returns the matching column with the CS suffix.
            // Example: Table type and "cUser" search Name='CUSER' and return NameCS. Without
            // exactly one match the result is an empty string.
            string ret = string.Empty;

            string fieldName = string.Empty; ;
            string newFieldName = string.Empty;
            string searchName = string.Empty;

            switch (tableType)
            {
                case TableType.Table:
                    {
                        searchName = FIELD_NAME;
                        newFieldName = "NameCS";
                        break;
                    }
                case TableType.TableO:
                    {
                        searchName = "NameO";
                        newFieldName = "NameOCS";
                        break;
                    }
                case TableType.TableX:
                    {
                        searchName = "NameX";
                        newFieldName = "NameXCS";
                        break;
                    }
                case TableType.TableH:
                    {
                        searchName = "NameH";
                        newFieldName = "NameHCS";
                        break;
                    }
                case TableType.TableY:
                    {
                        searchName = "NameY";
                        newFieldName = "NameYCS";
                        break;
                    }
            }

            fieldName = string.Format("{0}='{1}'", searchName, tableName.ToUpper());

            DataRow[] rows = this.WorkingSet.Tables["TableInfo"].Select(fieldName);

            if (rows.Length == 1)
            {
                ret = rows[0][newFieldName].ToString();
            }

            return ret;
        }

        /// <summary>
        /// Get datafield for name of object
        /// </summary>
        /// <param name="sourceInfo">source info</param>
        /// <param name="objectType">object information</param>
        /// <returns>datafield</returns>
        private string GetNameField(ObjectInfoType sourceInfo, string objectType)
        {
            // Asks the chosen database for the name of the property flagged IsName for the object
            // type; no connection, no row or any error give an empty string.
            string name = string.Empty;
            IReplicationConnect conn = null;

            switch (sourceInfo)
            {
                case ObjectInfoType.Source:
                    {
                        conn = this.SourceConnection;
                        break;
                    }
                case ObjectInfoType.Target:
                    {
                        conn = this.TargetConnection;
                        break;
                    }
            }
            
            if (conn != null)
            {
                try
                {
                    using (IDbCommand command = conn.CreateCommand())
                    {
                        string str = string.Format("select p.Name from sObjType o,sObjProp p where o.IDObjType=p.IDObjType and p.IsName = '1' and o.Name = '{0}'", objectType);
                        command.CommandText = str;
                        object result = command.ExecuteScalar();
                        if (result != null)
                        {
                            name = result.ToString();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return name;
        }

        /// <summary>
        /// Get object information
        /// </summary>
        /// <param name="sourceInfo">source destination</param>
        /// <param name="objectType">object type</param>
        /// <returns>object information</returns>
        private ObjectInfo GetObjectInfo(ObjectInfoType sourceInfo, string objectType)
        {
            string tableName = string.Empty;

            switch (sourceInfo)
            {
                case ObjectInfoType.Source:
                    {
                        tableName = TABLE_SOURCEOBJECTINFO;
                        break;
                    }
                case ObjectInfoType.Target:
                    {
                        tableName = TABLE_TARGETOBJECTINFO;
                        break;
                    }
            }

            // Matches ObjName in the table for the chosen side; exactly one match yields an
            // ObjectInfo, anything else null.
            DataRow[] rows = this.WorkingSet.Tables[tableName].Select(string.Format("{0}='{1}'", "ObjName", objectType));

            if (rows.Length == 1)
            {
                return new ObjectInfo(rows[0]);
            }

            return null;
        }

        /// <summary>
        /// Get object property informations
        /// </summary>
        /// <param name="sourceInfo">source information</param>
        /// <param name="objectType">object type</param>
        /// <returns>object property info</returns>        
        private ObjectExtPropInfo[] GetObjectExtPropInfo(ObjectInfoType sourceInfo, string objectType)
        {
            string tableName = string.Empty;

            switch (sourceInfo)
            {
                case ObjectInfoType.Source:
                    {
                        tableName = TABLE_SOURCEOBJECTEXTPROPINFO;
                        break;
                    }
                case ObjectInfoType.Target:
                    {
                        tableName = TABLE_TARGETOBJECTEXTPROPINFO;
                        break;
                    }
            }

            string searchString = string.Format("ObjName='{0}'", objectType);

            // Extension properties come back sorted by field name.
            DataRow[] rows = this.WorkingSet.Tables[tableName].Select(searchString, "ExtFieldName Asc");

            ObjectExtPropInfo[] info = new ObjectExtPropInfo[rows.Length];

            for (int i = 0; i < rows.Length; i++)
            {
                info[i] = new ObjectExtPropInfo(rows[i]);
            }

            return info;
        }

        /// <summary>
        /// Get Object information about childobjects
        /// </summary>
        /// <param name="objectType">object type</param>
        /// <returns>child object information</returns>
        private ObjectChildInfo[] GetObjectChildInfo(string objectType)
        {
            string searchString = string.Format("ObjName='{0}'", objectType);
            // Child types come back in SortOrder, which fixes the order of child blocks in the
            // stream.
            DataRow[] rows = this.WorkingSet.Tables[TABLE_OBJECTCHILDINFO].Select(searchString, "SortOrder Asc");
            ObjectChildInfo[] childinfo = new ObjectChildInfo[rows.Length];

            for (int i = 0; i < rows.Length; i++)
            {
                childinfo[i] = new ObjectChildInfo(rows[i]);
            }

            // exception for authorization making problems on export/import
            if (childinfo.Length > 0 && childinfo[0].ObjectName.ToUpper() == "AUTHORIZATIONOBJECT")
            {
                // Only the first entry is examined, and when it matches the whole list is dropped.
                childinfo = new ObjectChildInfo[0];
            }

            return childinfo;
        }
        
        /// <summary>
        /// Get Object information about childobjects
        /// </summary>
        /// <param name="objectID">object type</param>
        /// <returns>child object information</returns>
        private ObjectChildInfo[] GetObjectChildInfo(Guid objectID)
        {
            // Same lookup, keyed by the type id instead of the type name.
            string searchString = string.Format("IDObjType='{0}'", objectID.ToString().ToUpper());
            DataRow[] rows = this.WorkingSet.Tables[TABLE_OBJECTCHILDINFO].Select(searchString, "SortOrder Asc");
            ObjectChildInfo[] childinfo = new ObjectChildInfo[rows.Length];

            for (int i = 0; i < rows.Length; i++)
            {
                childinfo[i] = new ObjectChildInfo(rows[i]);
            }

            // exception for authorization making problems on export/import
            if (childinfo.Length > 0 && childinfo[0].ObjectName.ToUpper() == "AUTHORIZATIONOBJECT")
            {
                childinfo = new ObjectChildInfo[0];
            }

            return childinfo;
        }

        /// <summary>
        /// Get object reference info
        /// </summary>
        /// <param name="objectType">object type</param>
        /// <param name="refType">reference type</param>
        /// <returns>object reference info</returns>
        private ObjectRefInfo[] GetObjectRefInfo(string objectType, ReferenceType refType)
        {
            string searchString = string.Empty;

            switch (refType)
            {
                case ReferenceType.All:
                    {
                        searchString = string.Format("ObjName='{0}'", objectType);
                        break;
                    }
                case ReferenceType.PK:
                    {
                        searchString = string.Format("ObjName='{0}' AND PK='1'", objectType);
                        break;
                    }
                case ReferenceType.Parent:
                    {
                        searchString = string.Format("ObjName='{0}' AND IsParent='1'", objectType);
                        break;
                    }
                case ReferenceType.Others:
                    {
                        searchString = string.Format("ObjName='{0}' AND PK='0' AND IsParent='0'", objectType);
                        break;
                    }
                case ReferenceType.OthersAndParent:
                    {
                        searchString = string.Format("ObjName='{0}' AND PK='0'", objectType);
                        break;
                    }
                default:
                    {
                        // Unknown values select nothing through the always-false expression 0=1.
                        searchString = "0=1";
                        break;
                    }
            }

            DataRow[] rows = this.WorkingSet.Tables[TABLE_OBJECTREFINFO].Select(searchString);

            ObjectRefInfo[] refinfo = new ObjectRefInfo[rows.Length];

            for (int i = 0; i < rows.Length; i++)
            {
                refinfo[i] = new ObjectRefInfo(rows[i]);
            }

            return refinfo;
        }

        /// <summary>
        /// Get object reference info
        /// </summary>
        /// <param name="objectName">object type</param>
        /// <param name="fieldName">field name</param>
        /// <param name="refType">reference type</param>
        /// <returns>object reference info</returns>
        private ObjectRefInfo[] GetObjectRefInfo(string objectName, string fieldName, ReferenceType refType)
        {
            string searchString = string.Empty;

            switch (refType)
            {
                case ReferenceType.All:
                    {
                        // Same filters as the other overload, restricted to one field name.
                        searchString = string.Format("ObjName='{0}' AND FieldName='{1}'", objectName, fieldName);
                        break;
                    }
                case ReferenceType.PK:
                    {
                        searchString = string.Format("ObjName='{0}' AND FieldName='{1}' AND PK='1'", objectName, fieldName);
                        break;
                    }
                case ReferenceType.Parent:
                    {
                        searchString = string.Format("ObjName='{0}' AND FieldName='{1}' AND IsParent='1'", objectName, fieldName);
                        break;
                    }
                case ReferenceType.Others:
                    {
                        searchString = string.Format("ObjName='{0}' AND FieldName='{1}' AND PK='0' AND IsParent='0'", objectName, fieldName);
                        break;
                    }
                case ReferenceType.OthersAndParent:
                    {
                        searchString = string.Format("ObjName='{0}' AND FieldName='{1}' AND PK='0'", objectName, fieldName);
                        break;
                    }
                default:
                    {
                        searchString = "0=1";
                        break;
                    }
            }

            DataRow[] rows = this.WorkingSet.Tables[TABLE_OBJECTREFINFO].Select(searchString);

            ObjectRefInfo[] refinfo = new ObjectRefInfo[rows.Length];

            for (int i = 0; i < rows.Length; i++)
            {
                refinfo[i] = new ObjectRefInfo(rows[i]);
            }

            return refinfo;
        }

        /// <summary>
        /// Get object unique info
        /// </summary>
        /// <param name="objectID">object guid</param>
        /// <returns>information about uniqueness</returns>
        private ObjectUniqueInfo[] GetObjectUniqueInfo(string objectID)
        {
            // Groups the target unique-info rows of a type into up to three orders: the first row
            // of order j creates group j, and later rows of that order add their fields to it. The
            // result is cut to the highest order found; e.g. rows for orders 1 and 2 give two
            // groups.
            string searchString = string.Format("IDObjType='{0}'", objectID.ToUpper());
            DataRow[] rows = this.WorkingSet.Tables[TABLE_TARGETOBJECTUNIQUEINFO].Select(searchString, string.Empty);

            int max = 0;

            ObjectUniqueInfo[] info = new ObjectUniqueInfo[3];

            for (int j = 1; j <= 3; j++)
            {
                for (int i = 0; i < rows.Length; i++)
                {
                    if (ObjectUniqueInfo.IsOrder(rows[i], j))
                    {
                        if (info[j - 1] == null)
                        {
                            max = j;
                            info[j - 1] = new ObjectUniqueInfo(rows[i], j);
                        }
                        else
                        {
                            info[j - 1].AddField(rows[i]);
                        }
                    }
                }
            }

            ObjectUniqueInfo[] newInfo = new ObjectUniqueInfo[max];
            
            if (max > 0)
            {
                Array.Copy(info, newInfo, max);
            }

            return newInfo;
        }

        /// <summary>
        /// Check for static object
        /// </summary>
        /// <param name="objectID"></param>
        /// <returns>is object static</returns>
        private bool GetIsObjectStatic(string objectID)
        {
            // True when the target static-object table lists the id.
            string searchString = string.Format("IDObject='{0}'", objectID.ToUpper());
            DataRow[] rows = this.WorkingSet.Tables[TABLE_TARGETSOBJSTATIC].Select(searchString, string.Empty);

            return rows.Length > 0;
        }

        /// <summary>
        /// Get all initial info for a single object
        /// </summary>
        /// <param name="objectID"></param>
        /// <returns>object initial raw</returns>
        private DataRow GetObjectInitialRaw(string objectID)
        {
            // Linear scan of all source initial rows; the first row with the id wins, and null
            // means none.
            foreach (DataRow row in dsAllObjInitial.Tables[0].Rows)
            {
                string ID = row[FIELD_IDOBJECT].ToString().ToUpper();

                if (objectID == ID)
                {
                    return row;
                }
            }

            return null;
        }
        #endregion Private methods

        #region Private Stream handling methods
        /// <summary>
        /// Save data type
        /// </summary>
        /// <param name="dataType">data type</param>
        /// <param name="binarywriter">binary writer</param>
        private void SaveData(DataType dataType, BinaryWriter binarywriter)
        {
            // A marker takes four bytes, as written by BinaryWriter.Write(Int32).
            binarywriter.Write((Int32)dataType);
        }

        /// <summary>
        /// Load data type
        /// </summary>
        /// <param name="binaryreader">binary reader</param>
        /// <returns>Data type </returns>
        private DataType LoadType(BinaryReader binaryreader)
        {
            // Reading past the end throws EndOfStreamException, which LoadObject uses to detect
            // the end of the stream.
            Int32 temp = binaryreader.ReadInt32();

            return (DataType)temp;
        }

        /// <summary>
        /// Save lists data
        /// </summary>
        /// <param name="dataType">data type</param>
        /// <param name="objects">object collections</param>
        /// <param name="binarywriter">binary writer</param>
        private void SaveData(DataType dataType, List<ObjectData> objects, BinaryWriter binarywriter)
        {
            // Layout: marker, type name, count, then each entry's own data; import reads the
            // marker and type name first, then LoadObjectDatas reads count and entries.
            binarywriter.Write((Int32)dataType);

            string datatype = objects.GetType().ToString();

            binarywriter.Write(datatype);

            int amount = objects.Count;
            binarywriter.Write(amount);

            for (int i = 0; i < amount; i++)
            {
                objects[i].SaveData(binarywriter);
            }
        }

        /// <summary>
        /// Save strings data
        /// </summary>
        /// <param name="dataType">data type</param>
        /// <param name="objects">objects</param>
        /// <param name="binarywriter">binary writer</param>
        private void SaveData(DataType dataType, string[] objects, BinaryWriter binarywriter)
        {
            // Layout: marker, type name, count, then each string; LoadStrings reads the part after
            // the type name.
            binarywriter.Write((Int32)dataType);

            string datatype = objects.GetType().ToString();

            binarywriter.Write(datatype);

            int amount = objects.Length;
            binarywriter.Write(amount);

            for (int i = 0; i < amount; i++)
            {
                binarywriter.Write(objects[i]);
            }
        }

        /// <summary>
        /// Load string array
        /// </summary>
        /// <param name="binaryreader">binary reader</param>
        /// <returns>string array</returns>
        private string[] LoadStrings(BinaryReader binaryreader)
        {
            int amount= binaryreader.ReadInt32();
            string[] sdata = new string[amount];

            for (int i = 0; i < amount; i++)
            {
                sdata[i] = binaryreader.ReadString();
            }
            
            return sdata;
        }

        /// <summary>
        /// Reads a count and then that many entries, each restoring itself from the reader.
        /// </summary>
        private List<ObjectData> LoadObjectDatas(BinaryReader binaryreader)
        {
            List<ObjectData> ldata = new List<ObjectData>();

            int amount = binaryreader.ReadInt32();
            for(int i = 0; i < amount; i++)
            {
                ObjectData lentry = new ObjectData();
                lentry.LoadData(binaryreader);
                ldata.Add(lentry);
            }

            return ldata;
        }

        /// <summary>
        /// Save string data
        /// </summary>
        /// <param name="dataType">data type</param>
        /// <param name="text">string</param>
        /// <param name="binarywriter">binary writer</param>
        private void SaveData(DataType dataType, string text, BinaryWriter binarywriter)
        {
            // BinaryWriter writes the string with a length prefix, so LoadString reads it back
            // without any separator.
            binarywriter.Write((Int32)dataType);
            binarywriter.Write(text);
        }

        /// <summary>
        /// Load string
        /// </summary>
        /// <param name="binaryreader">binary reader</param>
        /// <returns></returns>
        private string LoadString(BinaryReader binaryreader)
        {
            string text = binaryreader.ReadString();
            return text;
        }

        /// <summary>
        /// Save data set
        /// </summary>
        /// <param name="dataType">data type</param>
        /// <param name="ds">DataSet</param>
        /// <param name="binarywriter">binary writer</param>
        private void SaveData(DataType dataType, DataSet ds, BinaryWriter binarywriter)
        {
            // Layout: marker, Int32 byte count, then the DataSet as XML with schema, copied in
            // chunks no larger than MaximumBuffersize. Example: 250 bytes with a 100-byte buffer
            // go out as 100, 100 and 50.
            binarywriter.Write((Int32)dataType);

            using (LargeMemoryStream buffer = new LargeMemoryStream())
            {
                // Writing the schema keeps the column types, which AddRecord relies on when it
                // converts values.
                ds.WriteXml(buffer, XmlWriteMode.WriteSchema);
                int totalSize = (int)buffer.Length;
                binarywriter.Write(totalSize);

                //write to stream compressed
                buffer.Seek(0, SeekOrigin.Begin);
                int sizeLeft = totalSize;
                int bufferSize = (int)buffer.MaximumBuffersize;

                if (sizeLeft < bufferSize)
                {
                    bufferSize = sizeLeft;
                }

                Byte[] exportArray = new Byte[bufferSize];

                while (sizeLeft > 0)
                {
                    int size = bufferSize;
                    if (size > sizeLeft)
                    {
                        size = sizeLeft;
                    }

                    buffer.Read(exportArray, 0, size);
                    binarywriter.Write(exportArray, 0, size);

                    sizeLeft -= size;
                }
            }
        }

        /// <summary>
        /// Load data set
        /// </summary>
        /// <param name="binaryreader">binary reader</param>
        /// <returns>data set</returns>
        private DataSet LoadDataSet(BinaryReader binaryreader)
        {
            DataSet dataset = new DataSet();

            // Reads the byte count written by SaveData and then that many bytes, in the same chunk
            // sizes.
            int exportCount = binaryreader.ReadInt32();

            using (LargeMemoryStream buffer = new LargeMemoryStream())
            {
                //read from streamsource compressed
                int sizeLeft = exportCount;

                int bufferSize = (int)buffer.MaximumBuffersize;
                if (sizeLeft < bufferSize)
                {
                    bufferSize = sizeLeft;
                }

                Byte[] exportArray = new Byte[bufferSize];

                while (sizeLeft > 0)
                {
                    int size = bufferSize;
                    if (size > sizeLeft)
                    {
                        size = sizeLeft;
                    }

                    exportArray = binaryreader.ReadBytes(size);
                    buffer.Write(exportArray, 0, size);

                    sizeLeft -= size;
                }

                // The buffer is rewound before ReadXml, which rebuilds the tables and column types
                // from the embedded schema.
                buffer.Position = 0;
                dataset.ReadXml(buffer, XmlReadMode.ReadSchema);
            }

            return dataset;
        }

        /// <summary>
        /// Save string collection
        /// </summary>
        /// <param name="dataType">data type</param>
        /// <param name="coll">StringCollection</param>
        /// <param name="binarywriter">binary writer</param>
        private void SaveData(DataType dataType, StringCollection coll, BinaryWriter binarywriter)
        {
            // Layout: marker, count, then the strings.
            binarywriter.Write((Int32)dataType);
            binarywriter.Write(coll.Count);

            for (int i = 0; i < coll.Count; i++)
            {
                binarywriter.Write(coll[i]);
            }
        }

        /// <summary>
        /// Load string collection
        /// </summary>
        /// <param name="binaryreader">binary reader</param>
        /// <returns>StringCollection</returns>
        private StringCollection LoadStringCollection(BinaryReader binaryreader)
        {
            StringCollection coll = new StringCollection();

            int count = binaryreader.ReadInt32();

            for (int i = 0; i < count; i++)
            {
                string text = binaryreader.ReadString();
                coll.Add(text);
            }

            return coll;
        }

        /// <summary>
        /// Save SortedList
        /// </summary>
        /// <param name="dataType">data type</param>
        /// <param name="list">SortedList</param>
        /// <param name="binarywriter">binary writer</param>
        private void SaveData(DataType dataType, SortedList list, BinaryWriter binarywriter)
        {
            // Layout: marker, count, then key and value of each entry, both cast to string, so
            // keys and values must be strings as in m_ParentType.
            binarywriter.Write((Int32)dataType);
            binarywriter.Write(list.Count);

            for (int i = 0; i < list.Count; i++)
            {
                binarywriter.Write((string)list.GetKey(i));
                binarywriter.Write((string)list.GetByIndex(i));
            }
        }

        /// <summary>
        /// Load sorted list
        /// </summary>
        /// <param name="binaryreader">binary reader</param>
        /// <returns>Sorted List</returns>
        private SortedList LoadSortedList(BinaryReader binaryreader)
        {
            // Keys written from a SortedList are unique, so Add does not meet a duplicate here.
            SortedList list = new SortedList();

            int count = binaryreader.ReadInt32();

            for (int i = 0; i < count; i++)
            {
                string key = binaryreader.ReadString();
                string value = binaryreader.ReadString();
                list.Add(key, value);
            }

            return list;
        }
        #endregion Private methods
    }
}
