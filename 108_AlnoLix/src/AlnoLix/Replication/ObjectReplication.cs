namespace AlnoLix.Replication
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI.Provider;
    using AlnoLix.Tools;
    using AlnoLix.Tools.Configuration;
    using AlnoLix.Resource;

    /// <summary>
    /// All run state lives in instance fields shared by the recursive export and import methods, so
    /// one instance can serve only one export or import at a time. Every public entry point calls
    /// Clear before it starts.
    /// </summary>
    public sealed class ObjectReplication : ReplicationBase
    {
        /// <summary>
        /// Written as the first string record of every stream. On import it must match exactly, and
        /// the version string must follow it, or InvalidImportFileException is thrown before any
        /// row is read.
        /// </summary>
        private const string STREAM_HEADER = "COS-ObjectExport";
        private const string STREAM_VERSION = "0001";

        /// <summary>
        /// Name of the integer identity column. AddRecord remembers its source value so
        /// SaveToDatabase can map it to the identity the target assigns. TableX and TableY rows are
        /// matched to their Table and TableH rows through this column.
        /// </summary>
        private const string IDENTITY_INSERT_COLUMN_ID = "ID";
        private const string IDENTITY_INSERT_COLUMN_INT64 = "Int64";

        /// <summary>
        /// The plain and Source names share a value. At export the source metadata is loaded under
        /// this name, and at import the same table arrives inside the file's DatabaseInfo record.
        /// The Target-prefixed names are the tables that target-side lookups such as
        /// GetObjectInfo(Target) read from WorkingSet.
        /// </summary>
        private const string TABLE_OBJECTINFO = "ObjectInfo";
        private const string TABLE_SOURCEOBJECTINFO = "ObjectInfo";
        private const string TABLE_TARGETOBJECTINFO = "TargetObjectInfo";
        private const string TABLE_OBJECTEXTPROPINFO = "ObjectExtInfo";
        private const string TABLE_SOURCEOBJECTEXTPROPINFO = "ObjectExtInfo";
        private const string TABLE_TARGETOBJECTEXTPROPINFO = "TargetObjectExtInfo";
        private const string TABLE_OBJECTCHILDINFO = "ObjectChildInfo";
        private const string TABLE_OBJECTREFINFO = "ObjectRefInfo";
        private const string TABLE_OBJECTUNIQUEINFO = "ObjectUniqueInfo";
        private const string TABLE_TARGETOBJECTUNIQUEINFO = "TargetObjectUniqueInfo";
        private const string TABLE_SOBJSTATIC = "sObjStatic";
        private const string TABLE_TARGETSOBJSTATIC = "TargetsObjStatic";

        /// <summary>
        /// Table that receives one row per imported row whose StampStatus is non-zero; see
        /// SaveCheckoutToDatabase.
        /// </summary>
        private const string TABLE_CHECKOUT = "sCheckout";

        private const string TABLE_CUSER = "cUser";
        /// <summary>
        /// References whose RefTableName equals this value are authorization links. They are
        /// exported with an AuthorizationObject flag, and on import they are matched by Identifier
        /// instead of by key.
        /// </summary>
        private const string TABLE_CAUTHOBJ = "cAuthObj";

        /// <summary>
        /// StampActor holds a user ID that is remapped through m_mUserGuid on import. StampStatus
        /// is a status flag read by AddRecord, SaveCheckoutToDatabase and GenerateUniqueString.
        /// StampConstraint is never copied from the file; AddRecord derives it from StampStatus.
        /// </summary>
        private const string FIELD_STAMPACTOR = "StampActor";
        private const string FIELD_STAMPSTATUS = "StampStatus";
        private const string FIELD_STAMPCONSTRAINT = "StampConstraint";
        private const string FIELD_NAME = "Name";
        private const string FIELD_IDUSER = "IDUser";
        private const string FIELD_IDENTIFIER = "Identifier";
        private const string FIELD_ACTIVE = "Active";
        private const string FIELD_IDOBJECT = "IDObject";

        /// <summary>
        /// Separates the parts of the keys built by GenerateUniqueString, so a field name and its
        /// value cannot run together.
        /// </summary>
        private const string DELIMITER = "|";
        /// <summary>
        /// Object types that are hidden entirely. GetObjectInfo returns null for them and
        /// GetObjectRefInfo drops references to them, so they are neither exported nor imported.
        /// Names are compared in upper case.
        /// </summary>
        private static readonly List<string> NotExportedObjects = new List<string> { "PERMISSION", "SSOPERMISSION", "SETTING" };
        /// <summary>
        /// When set by Import, SaveData gives every changeable object from the file new primary
        /// keys through ChangeIDs.
        /// </summary>
        private bool m_ReplaceIDs;
        private const string FIELD_IDMODEL = "IDModel";
        private const string FIELD_UCPARENTID = "UCParentID";
        /// <summary>
        /// Chosen per import; it decides which groups LoadObject accepts and how SaveData treats
        /// rows that already exist in the target.
        /// </summary>
        private ImportRule m_ImportRule;

        /// <summary>
        /// Tag written as an Int32 before every record. Start, Fini and End tags bracket an object,
        /// child or reference group. Rows between Start and Fini belong to the group, the importer
        /// saves them when it reads Fini, and nested groups may come before or after Fini. The
        /// numeric values are part of the file format, so existing values must not change.
        /// </summary>
        enum DataType
        {
            DatabaseInfo = 0x00,
            UserRecord = 0x01,
            Header = 0x02,
            Version = 0x03,
            AuthorizationObject = 0x0A,
            ObjectStart = 0x14,
            ObjectName = 0x15,
            ObjectTable = 0x16,
            ObjectTableO = 0x17,
            ObjectTableX = 0x18,
            ObjectTableH = 0x19,
            ObjectTableY = 0x1A,
            ParentTypes = 0x28,
            ParentIDs = 0x29,
            ObjectFini = 0x30,
            ObjectEnd = 0x31,
            ChildStart = 0x32,
            ChildObject = 0x33,
            ChildTable = 0x34,
            ChildTableO = 0x35,
            ChildTableX = 0x36,
            ChildTableH = 0x37,
            ChildTableY = 0x38,
            ChildFini = 0x4E,
            ChildEnd = 0x4F,
            ReferenceStart = 0x50,
            RefObject = 0x51,
            RefTable = 0x52,
            RefTableO = 0x53,
            RefTableX = 0x54,
            RefTableH = 0x55,
            RefTableY = 0x56,
            ReferenceFini = 0x6C,
            ReferenceEnd = 0x6D,
            TablesObjInitial = 0x6E,
            ExternalData = 0x78,
        }

        /// <summary>
        /// AllObjects inserts everything not yet in the target and refuses a main object that
        /// already exists. UnknownObjects counts existing objects as handled, and maps an object
        /// that matches a target row on a unique field set onto that row instead of inserting it.
        /// </summary>
        internal enum ImportRule
        {
            AllObjects = 0,
            UnknownObjects = 1,
        }

        /// <summary>
        /// Selects whether metadata lookups read the source tables or the Target-prefixed tables in
        /// WorkingSet, and which connection GetNameField queries.
        /// </summary>
        enum ObjectInfoType
        {
            Source = 0x00,
            Target = 0x01,
        }

        /// <summary>
        /// Filters used by GetObjectRefInfo on the PK and IsParent columns of ObjectRefInfo. All
        /// applies no filter beyond the object name, and OthersAndParent excludes only PK links.
        /// </summary>
        enum ReferenceType
        {
            All = 0x00,
            PK = 0x01,
            Parent = 0x02,
            Others = 0x03,
            OthersAndParent = 0x04,
        }

        /// <summary>
        /// Selects which pair of TableInfo columns GetTargetTableName uses, for example NameO and
        /// NameOCS for TableO.
        /// </summary>
        enum TableType
        {
            Table = 0x00,
            TableO = 0x01,
            TableX = 0x02,
            TableH = 0x03,
            TableY = 0x04,
        }

        /// <summary>
        /// Next number CheckDataForFix tries when it renames a folder to "Folder{n}". Import resets
        /// it to 0, and it only grows during one import, so names are tried in ascending order.
        /// </summary>
        int folderIndex = 0;
        /// <summary>
        /// Set by CheckDataForFix from the IDModel of the ReportingFolder rows being saved.
        /// AddRecord fills UCParentID columns from it, and GenerateUniqueString uses it when a
        /// unique field is missing from the row.
        /// </summary>
        private string m_UCParentID = string.Empty;

        /// <summary>
        /// dsAllObjInitial holds every source sObjInitial row. dsUsedObjInitial has the same schema
        /// and collects only the rows that belong to children exported for the current top-level
        /// object.
        /// </summary>
        private DataSet dsAllObjInitial = new DataSet();
        private DataSet dsUsedObjInitial = new DataSet();

        private string m_FilePath = string.Empty;
        private string m_ObjectType = string.Empty;
        /// <summary>
        /// m_ObjectID is the object being exported on the export side. On the import side it is the
        /// target parent the import goes under, and Guid.Empty means a top-level import.
        /// </summary>
        private Guid m_ObjectID = Guid.Empty;
        private string m_ObjectName = string.Empty;
        private string m_ObjectNewName = string.Empty;
        /// <summary>
        /// Backing field of the ObjectID property.
        /// </summary>
        private Guid m_targetObjectID = Guid.Empty;

        /// <summary>
        /// Upper-case source IDs of the exported object's ancestors. They are written only as IDs,
        /// never as rows, and SaveObjectReferences and SaveUserData skip them.
        /// </summary>
        private StringCollection m_ParentOID = new StringCollection();
        /// <summary>
        /// Maps each ancestor ID to its object type name. It is written as ParentTypes and read
        /// back on import so DetectTargetParents can map ancestors by type.
        /// </summary>
        private SortedList m_ParentType = new SortedList();
        /// <summary>
        /// Upper-case IDs of objects and users already written to the stream. Every export path
        /// checks it so that an ID is written once.
        /// </summary>
        private StringCollection m_sOID = new StringCollection();
        private string m_ParentObjectType = string.Empty;
        /// <summary>
        /// On import, maps a user ID from the file to the matching target user ID, or to itself
        /// when the user was inserted.
        /// </summary>
        private SortedList m_mUserGuid = new SortedList();
        /// <summary>
        /// Maps "TABLENAME:sourceIdentity" to the identity the target assigned to that row.
        /// SaveToDatabase uses it to give TableX and TableY rows the new ID of their master row.
        /// </summary>
        private SortedList m_IDTransfer = new SortedList();
        /// <summary>
        /// Primary IDs already handled by SaveData in this import. A later record with the same ID
        /// is skipped.
        /// </summary>
        private StringCollection m_ExistingGuid = new StringCollection();

        /// <summary>
        /// Maps an upper-case old key to the Guid that replaces it. It is filled by ChangeIDs when
        /// IDs are replaced and by AddKey when an unknown object matched an existing target row.
        /// </summary>
        private SortedList m_GuidTransfer = new SortedList();
        /// <summary>
        /// Maps source parent IDs and matched authorization object IDs to target IDs. AddRecord
        /// rewrites field values through it, and LoadObject clears it after each top-level group.
        /// </summary>
        private SortedList m_SourceTransfer = new SortedList();

        /// <summary>
        /// Object type names whose extended property definitions were already compared with the
        /// target, so each type is checked once per run.
        /// </summary>
        private StringCollection m_ExtPropObject = new StringCollection();
        /// <summary>
        /// Unique keys from GenerateUniqueString already taken by rows saved in this import; only
        /// the keys are used, and the values stay null.
        /// </summary>
        private SortedList m_UniqueImport = new SortedList();

        /// <summary>
        /// Progress counters. FireProgress raises m_max whenever m_current comes within a tenth of
        /// it.
        /// </summary>
        private int m_max = 1000;
        private int m_current = 0;
        /// <summary>
        /// Counts how deep the export recursion currently is; each export method raises it on entry
        /// and lowers it on exit.
        /// </summary>
        private int m_exportDeepness = 0;
        private ProgressArea m_Progress;
        private string m_tmpFilename = string.Empty;

        /// <summary>
        /// Writer over m_writerFileStream for the temp export file. It exists between StartExport
        /// and FinishExport, and every SaveData overload writes through it.
        /// </summary>
        private BinaryWriter m_writerExport = null;
        private FileStream m_writerFileStream = null;

        /// <summary>
        /// Information block passed to Save with the exported file. Export fills its object type,
        /// ID, schema version, build version and timestamp.
        /// </summary>
        private ObjectReplicationInformation m_RepInfo = new ObjectReplicationInformation();

        /// <summary>
        /// A new instance writes imported rows to the database and produces no external output
        /// until the caller changes these properties.
        /// </summary>
        public ObjectReplication()
        {
            Area = ReplicationArea.ReplicateObject;
            ImportToDatabase = true;
            ExternalOutput = null;
        }

        /// <summary>
        /// Reloads every source sObjInitial row and resets dsUsedObjInitial to an empty table with
        /// the same schema. SaveObject calls it for each top-level object, so the used set never
        /// carries rows over from a previous object.
        /// </summary>
        private void InitializeObjInitial()
        {
            string sqlCmdStr = string.Format("select * from {0}", "sObjInitial");
            dsAllObjInitial = new DataSet();
            using (IDataAdapterProxy dA = SourceConnection.GetDataAdapter(sqlCmdStr))
            {
                dA.MissingSchemaAction = MissingSchemaAction.Add;
                dA.Fill(dsAllObjInitial, "sObjInitial");
            }
            dsUsedObjInitial = dsAllObjInitial.Clone();
        }

        /// <summary>
        /// Resets all per-run state: mappings, parent lists, the import rule, the ID replacement
        /// flag, progress and the export depth. It also closes a writer left open by an earlier
        /// run. m_RepInfo and the ObjInitial data sets are left alone; InitializeObjInitial reloads
        /// the latter.
        /// </summary>
        private void Clear()
        {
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
            base.Clear();
        }

        /// <summary>
        /// Combines the replication area with m_ObjectType. FinishExport may set m_ObjectType just
        /// before it calls Save.
        /// </summary>
        protected override string GetFileContentIdentifier()
        {
            return string.Format("DWCore content: {0}:{1}", Area.ToString(), m_ObjectType);
        }

        /// <summary>
        /// Load source information
        /// Subclasses should override this function to initialize source database information.
        /// </summary>
        protected override void LoadSourceInfo()
        {
            // Source metadata is loaded only when a source connection exists. Version, user and
            // table information go into WorkingSet.
            if (SourceConnection == null)
                return;
            ReplicationTools.AddVersionInfo(WorkingSet, SourceConnection);
            ReplicationTools.FillSourceUserInfo(WorkingSet, SourceConnection);
            ReplicationTools.FillTableInfo(WorkingSet, SourceConnection);
        }

        /// <summary>
        /// Load target information
        /// Subclasses should override this function to initialize target database information.
        /// </summary>
        protected override void LoadTargetInfo()
        {
            // Target metadata is loaded by Import from the file's metadata and the target
            // connection, so nothing more is done here.
            if (TargetConnection == null)
                return;
        }

        public void SetSourceConnection(string connString, DatabaseProviderType connType)
        {
            try
            {
                // Connection failures are rethrown as ReplicationException carrying the original
                // exception and a localized message; SetTargetConnection below does the same for
                // the target.
                base.SetSourceConnection(connString, connType);
            }
            catch (Exception ex)
            {
                throw new ReplicationException(ex, Strings_Exceptions.Exp_SourceConnectionInitException);
            }
        }

        public void SetTargetConnection(string connString, DatabaseProviderType connType)
        {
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
        /// Exports an DWCore object to an file
        /// </summary>
        public bool Export(ObjectReplicationInformation RepInfo, string exportFile)
        {
            // Keeps the caller's information object, so the versions and timestamp filled during
            // the export end up in it.
            m_RepInfo = RepInfo;
            return Export(m_RepInfo.ObjectType, m_RepInfo.ObjectID, exportFile);
        }

        /// <summary>
        /// Exports an DWCore object to an file
        /// </summary>
        public bool Export(string objectType, Guid objectID, string exportFile)
        {
            // Runs the three export phases in a fixed order. StartExport must come first because
            // it opens m_writerExport and writes the header that SaveObject appends to. Any
            // failure other than ObjectExportException is wrapped in one.
            bool success = false;
            try
            {
                StartExport(exportFile);
                m_ObjectType = objectType;
                m_ObjectID = objectID;
                // Set so that the ObjectID property reports the exported object after an export.
                m_targetObjectID = objectID;
                m_RepInfo.ObjectType = objectType;
                m_RepInfo.ObjectID = objectID;
                success = ExportSingleObject();
                FinishExport(success, m_ObjectType);
            }
            catch (ObjectExportException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw new ObjectExportException(exp);
            }
            finally
            {
                // Cleanup the temp file if we failed for any reason
                try
                {
                    // FinishExport already deletes the temp file on the normal path. This covers
                    // exceptions thrown before it, and a failed delete is ignored.
                    if (File.Exists(m_tmpFilename))
                    {
                        File.Delete(m_tmpFilename);
                    }
                }
                catch(Exception)
                { }
            }
            return success;
        }

        /// <summary>
        /// Prepares an export: it clears state, requires a source connection, loads the source
        /// metadata into WorkingSet, fills the version fields of m_RepInfo, opens the temp file and
        /// writes the Header, Version and DatabaseInfo records. It throws
        /// SourceConnectionMissingException before touching any file when no source connection is
        /// set.
        /// </summary>
        internal void StartExport(string exportFile)
        {
            Clear();
            m_FilePath = exportFile;
            ApplicationContext.Log.Info(this.GetType(), 205, "Start exporting file {0}", new object[] { exportFile });

            if (SourceConnection == null)
            {
                throw new SourceConnectionMissingException();
            }

            // For the progress bar
            m_max = 1000;
            // Each FireProgress call below advances the progress bar by one step.
            m_current = 0;
            m_Progress = ProgressArea.ExportProgress;
            FireProgress();
            ReplicationTools.FillTableInfo(WorkingSet, SourceConnection);
            FireProgress();
            ReplicationTools.AddVersionInfo(WorkingSet, SourceConnection);
            FireProgress();
            // These tables drive GetObjectInfo, GetObjectChildInfo, GetObjectRefInfo and
            // GetObjectExtPropInfo during export. Because WorkingSet is then written as the
            // DatabaseInfo record, they also become the source metadata the importer reads.
            ReplicationTools.LoadSourceTableAsNew(WorkingSet, SourceConnection, TABLE_SOURCEOBJECTINFO);
            FireProgress();
            ReplicationTools.LoadSourceTableAsNew(WorkingSet, SourceConnection, TABLE_OBJECTCHILDINFO);
            FireProgress();
            ReplicationTools.LoadSourceTableAsNew(WorkingSet, SourceConnection, TABLE_OBJECTREFINFO);
            FireProgress();
            ReplicationTools.LoadSourceTableAsNew(WorkingSet, SourceConnection, TABLE_SOURCEOBJECTEXTPROPINFO);
            FireProgress();

            // The highest schema version of the source and the file version of the running
            // assembly are stored in the information block written with the file.
            m_RepInfo.SetSchemaDB = ReplicationTools.HighestSourceVersion(WorkingSet);
            FireProgress();
            m_RepInfo.SetCOSBuildVersion = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
            FireProgress();

            // Open the stream and write the header
            m_tmpFilename = Path.GetTempFileName();
            // The stream goes to a temp file; nothing is written to exportFile until FinishExport
            // calls Save.
            m_writerFileStream = new FileStream(m_tmpFilename, FileMode.Create);
            m_writerExport = new BinaryWriter(m_writerFileStream);
            FireProgress();

            // Import reads these three records in exactly this order: the header string, the
            // version string, then the WorkingSet data set with its schema.
            SaveData(DataType.Header, STREAM_HEADER, m_writerExport);
            FireProgress();
            SaveData(DataType.Version, STREAM_VERSION, m_writerExport);
            FireProgress();
            SaveData(DataType.DatabaseInfo, WorkingSet, m_writerExport);
            FireProgress();
        }

        /// <summary>
        /// Overwrites the object ID in the information block. Export also writes the exported ID
        /// there, so a value stored before Export is replaced.
        /// </summary>
        public void StoreParentID(Guid parentID)
        {
            m_RepInfo.ObjectID = parentID;
        }

        /// <summary>
        /// Closes the export stream. Only when save is true and a writer was open does it pass the
        /// temp file to Save with m_RepInfo; in every case it then deletes the temp file. The
        /// progress bar is driven to one step short of full first and to full at the end.
        /// </summary>
        internal void FinishExport(bool save, string manualIdentifer)
        {
            // saveFile is computed before the writers are closed and set to null, because the null
            // checks would fail afterwards.
            bool saveFile = save && m_writerExport != null && m_writerFileStream != null;
            FireTransferProgress(this, ProgressArea.ExportProgress, m_max - 1, m_max);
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
            if (saveFile)
            {
                // A non-null identifier replaces m_ObjectType, except that "Projects" does not
                // overwrite the type "Project". A null identifier clears it. Export passes
                // m_ObjectType itself, so that path leaves the value as it is.
                if (manualIdentifer != null)
                {
                    if (manualIdentifer != "Projects" || m_ObjectType != "Project")
                    {
                        m_ObjectType = manualIdentifer;
                    }
                }
                else
                {
                    m_ObjectType = string.Empty;
                }
                Save(m_tmpFilename, m_FilePath, m_RepInfo);
                ApplicationContext.Log.Info(this.GetType(), 205, "Finished exporting file {0}", new object[] { m_FilePath });
            }
            else
            {
                ApplicationContext.Log.Info(this.GetType(), 205, "Not storing exporting file {0}", new object[] { m_FilePath });
            }

            // Cleanup the temp file
            try
            {
                if (File.Exists(m_tmpFilename))
                {
                    File.Delete(m_tmpFilename);
                }
            }
            catch(Exception)
            { }
            FireTransferProgress(this, ProgressArea.ExportProgress, m_max, m_max);
        }

        /// <summary>
        /// Exports the object held in m_ObjectType and m_ObjectID, recording its cApp StampTime as
        /// the last timestamp when one exists.
        /// </summary>
        private bool ExportSingleObject()
        {
            bool success = false;
            using (IDbCommand cmd = SourceConnection.CreateCommand())
            {
                try
                {
                    // When there is no cApp row the scalar is null and the cast throws. Every
                    // exception here is swallowed, so SetLastTimestamp keeps its previous value
                    // and the export continues.
                    cmd.CommandText = "Select StampTime from cApp where (UPPER(IDApp)='"+ m_ObjectID + "')";
                    m_RepInfo.SetLastTimestamp = (DateTime)cmd.ExecuteScalar();
                }
                catch (Exception)
                { }
            }

            // Save the object to the file and all its dependants (parent object are always taken from target, not exported to the file).
            success = SaveObject(m_ObjectType, m_ObjectID);
            return success;
        }

        /// <summary>
        /// Writes one top-level group: ObjectStart, the type name and TableO row, the parent IDs
        /// and types, the stamp users, referenced objects, the Table, TableX, TableH and TableY
        /// rows, ObjectFini, the children, ObjectEnd, and then the collected ObjInitial rows. It
        /// returns false, writing only ObjectStart, ObjectEnd and the ObjInitial record, when
        /// TableO does not give exactly one row. A type without source info writes nothing.
        /// </summary>
        internal bool SaveObject(string objectType, Guid objectID)
        {
            m_exportDeepness++;
            m_ObjectType = objectType;
            m_ObjectID = objectID;
            // Resets the used ObjInitial set here, so the record written after ObjectEnd holds
            // only rows for this object's children.
            InitializeObjInitial();
            bool success = false;
            ObjectInfo objinfo = GetObjectInfo(ObjectInfoType.Source, m_ObjectType);

            if (objinfo != null)
            {
                SaveData(DataType.ObjectStart, m_writerExport);
                // IDs are written upper case inside single quotes. Every export query uses this
                // form, and m_sOID stores the same upper-case form so Contains checks match.
                string oidstr = string.Format("'{0}'", m_ObjectID.ToString().ToUpper());

                string sqlCmdStr = string.Format("select * from {0} where {1} in ({2})", objinfo.TableO, objinfo.PrimaryField, oidstr);
                using (DataSet datasetTableO = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableO, sqlCmdStr))
                {
                    if ((datasetTableO.Tables.Count == 1) && (datasetTableO.Tables[0].Rows.Count == 1))
                    {
                        success = true;
                        SaveData(DataType.ObjectName, m_ObjectType, m_writerExport);
                        SaveData(DataType.ObjectTableO, datasetTableO, m_writerExport);
                        // The main ID is marked as written before any reference is followed, so a
                        // reference that leads back to it does not export it a second time.
                        m_sOID.Add(m_ObjectID.ToString().ToUpper());
                    }
                }

                if (success == true)
                {
                    sqlCmdStr = string.Format("select * from {0} where {1} in ({2})", objinfo.Table, objinfo.PrimaryField, oidstr);
                    using (DataSet datasetTable = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.Table, sqlCmdStr))
                    {
                        if ((datasetTable.Tables.Count == 1) && (datasetTable.Tables[0].Rows.Count > 0))
                        {
                            // Each distinct parent ID is added to m_ParentOID and its own
                            // ancestors are followed by DetectSourceParents. Parents are written
                            // only as IDs and types so the importer can map them onto an existing
                            // target parent.
                            ObjectRefInfo[] parents = GetObjectRefInfo(m_ObjectType, ReferenceType.Parent);
                            foreach (ObjectRefInfo parent in parents)
                            {
                                foreach (DataRow row in datasetTable.Tables[0].Rows)
                                {
                                    string oid = row[parent.FieldName].ToString().ToUpper();
                                    if (!m_ParentOID.Contains(oid))
                                    {
                                        m_ParentOID.Add(oid);
                                        DetectSourceParents(oid, parent.RefObjectName);
                                    }
                                }
                            }
                            // On import, reading ParentTypes triggers DetectTargetParents. Both
                            // records therefore precede the object's rows, and the parent mapping
                            // is in place when ObjectFini saves them.
                            SaveData(DataType.ParentIDs, m_ParentOID, m_writerExport);
                            SaveData(DataType.ParentTypes, m_ParentType, m_writerExport);
                            // User records precede the rows that carry their IDs because the
                            // importer maps StampActor through m_mUserGuid, which LoadUserObject
                            // fills as each UserRecord is read.
                            SaveUserData(datasetTable.Tables[0], m_writerExport);

                            // References that are neither PK nor parent links become nested
                            // reference groups written before the ObjectTable record. The importer
                            // therefore saves the referenced objects, and records their key
                            // mappings, before the object that points at them.
                            ObjectRefInfo[] others = GetObjectRefInfo(m_ObjectType, ReferenceType.Others);
                            foreach (ObjectRefInfo other in others)
                            {
                                foreach (DataRow row in datasetTable.Tables[0].Rows)
                                {
                                    if (row[other.FieldName] != System.DBNull.Value)
                                    {
                                        string oid = row[other.FieldName].ToString().ToUpper();
                                        SaveObjectReferences(oid, other.RefObjectName, (other.RefTableName == TABLE_CAUTHOBJ), m_writerExport);
                                    }
                                }
                            }
                            SaveData(DataType.ObjectTable, datasetTable, m_writerExport);
                        }

                        // TableX rows are joined to Table on the integer ID column, not on the
                        // object key, so they follow the identity of each Table row.
                        if (objinfo.TableX != null)
                        {
                            sqlCmdStr = string.Format("select {0}.* from {0},{1} where {0}.ID={1}.ID and {1}.{2} in ({3})", objinfo.TableX, objinfo.Table, objinfo.PrimaryField, oidstr);
                            using (DataSet datasetTableX = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableX, sqlCmdStr))
                            {
                                if ((datasetTableX.Tables.Count == 1) && (datasetTableX.Tables[0].Rows.Count > 0))
                                {
                                    SaveData(DataType.ObjectTableX, datasetTableX, m_writerExport);
                                }
                            }
                        }
                    }

                    // TableH is read whenever the TableO row was found, even if Table had no rows.
                    // TableY is fetched only when TableH has rows, joined on ID as with TableX.
                    if (objinfo.TableH != null)
                    {
                        sqlCmdStr = string.Format("select * from {0} where {1} in ({2})", objinfo.TableH, objinfo.PrimaryField, oidstr);
                        using (DataSet datasetTableH = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableH, sqlCmdStr))
                        {
                            if ((datasetTableH.Tables.Count == 1) && (datasetTableH.Tables[0].Rows.Count > 0))
                            {
                                SaveData(DataType.ObjectTableH, datasetTableH, m_writerExport);
                                if (objinfo.TableY != null)
                                {
                                    sqlCmdStr = string.Format("select {0}.* from {0},{1} where {0}.ID={1}.ID and {1}.{2} in ({3})", objinfo.TableY, objinfo.TableH,  objinfo.PrimaryField, oidstr);
                                    using (DataSet datasetTableY = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableY, sqlCmdStr))
                                    {
                                        if ((datasetTableY.Tables.Count == 1) && (datasetTableY.Tables[0].Rows.Count > 0))
                                        {
                                            SaveData(DataType.ObjectTableY, datasetTableY, m_writerExport);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Closes the main object's rows. The importer saves them when it reads this
                    // tag, so the children written afterwards are inserted after their parent.
                    SaveData(DataType.ObjectFini, m_writerExport);

                    // Save the children of the object
                    ObjectChildInfo[] children = GetObjectChildInfo(m_ObjectType);
                    // Each child type is queried by its parent key field against this one quoted
                    // ID, in SortOrder order, and SaveChildObject descends into grandchildren.
                    for (int i = 0; i < children.Length; i++)
                    {
                        SaveChildObject(children[i].ChildObjectName, children[i].ChildPKField, oidstr, m_writerExport);
                    }
                }
                // Written even when the TableO row was missing, so the reader always finds the
                // ObjectEnd that closes the group.
                SaveData(DataType.ObjectEnd, m_writerExport);
                FireProgress();
                // The ObjInitial record follows ObjectEnd, so LoadObject reads it at the start of
                // its next pass, after this object's rows and key mappings exist.
                SaveObjInitial(dsUsedObjInitial, m_writerExport);                
            }
            m_exportDeepness--;
            return success;
        }

        /// <summary>
        /// Writes a string list as an ExternalData record followed by ObjectEnd, so LoadObject sees
        /// a complete group and raises FireExternalData instead of saving rows. Any exception is
        /// swallowed and reported only as false; the List&lt;ObjectData&gt; overload below behaves
        /// the same.
        /// </summary>
        internal bool SaveObjects(string[] objects)
        {
            bool success = false;

            try
            {
                SaveData(DataType.ExternalData, objects, m_writerExport);
                SaveData(DataType.ObjectEnd, m_writerExport);
                success = true;
            }
            catch (Exception)
            { }
            return success;
        }

        internal bool SaveObjects(List<ObjectData> objects)
        {
            bool success = false;

            try
            {
                SaveData(DataType.ExternalData, objects, m_writerExport);
                SaveData(DataType.ObjectEnd, m_writerExport);
                success = true;
            }
            catch (Exception)
            { }
            return success;
        }

        /// <summary>
        /// Writes one child group for every row of objectname whose parentfieldname is in OIDlist,
        /// a comma-separated list of quoted IDs. The group holds the stamp users, the authorization
        /// and other references, ChildObject with ChildTable, the TableO/X/H/Y rows, ChildFini, the
        /// grandchildren and ChildEnd. It returns true when at least one child row exists;
        /// otherwise only ChildStart and ChildEnd are written.
        /// </summary>
        private bool SaveChildObject(string objectname, string parentfieldname, string OIDlist, BinaryWriter writer)
        {
            m_exportDeepness++;
            bool success = false;
            ObjectInfo objinfo = GetObjectInfo(ObjectInfoType.Source, objectname);
            if (objinfo != null)
            {
                SaveData(DataType.ChildStart, writer);
                string sqlCmdStr = string.Format("select * from {0} where {1} in ({2})", objinfo.Table, parentfieldname, OIDlist);
                using (DataSet dataTable = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.Table, sqlCmdStr))
                {
                    if ((dataTable.Tables.Count == 1) && (dataTable.Tables[0].Rows.Count > 0))
                    {
                        success = true;
                        SaveUserData(dataTable.Tables[0], writer);

                        // Parent links that point at cAuthObj are written first through
                        // SaveAuthorization, which skips IDs already written or known as
                        // ancestors.
                        ObjectRefInfo[] authorizationObjects = GetObjectRefInfo(objectname, ReferenceType.Parent);
                        foreach (ObjectRefInfo other in authorizationObjects)
                        {
                            if (other.RefTableName == TABLE_CAUTHOBJ)
                            {
                                foreach (DataRow row in dataTable.Tables[0].Rows)
                                {
                                    if (row[other.FieldName] != System.DBNull.Value)
                                    {
                                        string oid = row[other.FieldName].ToString().ToUpper();
                                        SaveAuthorization(oid, other.RefObjectName, writer);
                                    }
                                }
                            }
                        }

                        // The second pass covers every non-PK link except the cAuthObj parent
                        // links handled above. A link back to the parent being exported ends at
                        // once in SaveObjectReferences, because that ID is already in m_sOID.
                        authorizationObjects = GetObjectRefInfo(objectname, ReferenceType.OthersAndParent);
                        foreach (ObjectRefInfo other in authorizationObjects)
                        {
                            if (other.RefTableName != TABLE_CAUTHOBJ || (other.RefTableName == TABLE_CAUTHOBJ && !other.IsParent))
                            {
                                foreach (DataRow row in dataTable.Tables[0].Rows)
                                {
                                    if (row[other.FieldName] != System.DBNull.Value)
                                    {
                                        string oid = row[other.FieldName].ToString().ToUpper();
                                        SaveObjectReferences(oid, other.RefObjectName, (other.RefTableName == TABLE_CAUTHOBJ), writer);
                                    }
                                }
                            }
                        }

                        // The child's own type and Table rows come after its references, so the
                        // importer saves referenced objects first.
                        SaveData(DataType.ChildObject, objectname, writer);
                        SaveData(DataType.ChildTable, dataTable, writer);
                    }

                    if (success)
                    {
                        // Collects the distinct child IDs, quoted, for the grandchild queries, and
                        // marks every child ID as written.
                        ArrayList pks = new ArrayList();
                        StringBuilder OIDlist2 = new StringBuilder();
                        foreach (DataRow row in dataTable.Tables[0].Rows)
                        {
                            string OID = row[objinfo.PrimaryField].ToString().ToUpper();
                            if (!pks.Contains(OID))
                            {
                                if (OIDlist2.Length > 0)
                                    OIDlist2.Append(",");
                                OIDlist2.Append(string.Format("'{0}'", OID));
                                pks.Add(OID);
                            }
                            if (!m_sOID.Contains(OID))
                            {
                                m_sOID.Add(OID);
                            }
                        }

                        // For tables listed in ReplicationTools.InitialObjectsTabs, each child's
                        // sObjInitial row, when there is one, is copied into the used set that
                        // SaveObject writes after ObjectEnd.
                        if (ReplicationTools.InitialObjectsTabs.Contains(objinfo.Table.ToUpperInvariant()))
                        {
                            foreach (DataRow row in dataTable.Tables[0].Rows)
                            {
                                string OID = row[objinfo.PrimaryField].ToString().ToUpper();
                                DataRow newRow = GetObjectInitialRaw(OID);
                                if (newRow != null)
                                {
                                    dsUsedObjInitial.Tables["sObjInitial"].ImportRow(newRow);
                                }
                            }
                        }

                        if (objinfo.TableO != null)
                        {
                            // DISTINCT keeps one TableO row per object when several Table rows
                            // carry the same primary key.
                            sqlCmdStr = string.Format("select distinct {0}.* from {0},{1} where {0}.{2}={1}.{2} and {1}.{3} in ({4})", objinfo.TableO, objinfo.Table, objinfo.PrimaryField, parentfieldname, OIDlist);

                            using (DataSet datasetTableO = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableO, sqlCmdStr))
                            {
                                if ((datasetTableO.Tables.Count == 1) && (datasetTableO.Tables[0].Rows.Count > 0))
                                {
                                    SaveData(DataType.ChildTableO, datasetTableO, writer);
                                }
                            }
                        }

                        if (objinfo.TableX != null)
                        {
                            // TableX rows are found through the ID column of the child Table rows
                            // that belong to the listed parents.
                            sqlCmdStr = string.Format("select {0}.* from {0},{1} where {0}.ID={1}.ID and {1}.{2} in ({3})", objinfo.TableX, objinfo.Table, parentfieldname, OIDlist);
                            using (DataSet datasetTableX = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableX, sqlCmdStr))
                            {
                                if ((datasetTableX.Tables.Count == 1) && (datasetTableX.Tables[0].Rows.Count > 0))
                                {
                                    SaveData(DataType.ChildTableX, datasetTableX, writer);
                                }
                            }
                        }

                        if (objinfo.TableH != null)
                        {
                            // TableH rows are joined to Table on the child's primary key. TableY
                            // then needs a three-way join: on ID to TableH, and through TableH's
                            // key to the Table rows of the listed parents.
                            sqlCmdStr = string.Format("select {0}.* from {0},{1} where {0}.{2}={1}.{2} and {1}.{3} in ({4})", objinfo.TableH, objinfo.Table, objinfo.PrimaryField, parentfieldname, OIDlist);

                            using (DataSet datasetTableH = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableH, sqlCmdStr))
                            {
                                if ((datasetTableH.Tables.Count == 1) && (datasetTableH.Tables[0].Rows.Count > 0))
                                {
                                    SaveData(DataType.ChildTableH, datasetTableH, writer);
                                    if (objinfo.TableY != null)
                                    {
                                        sqlCmdStr = string.Format("select {0}.* from {0},{1},{2} where {0}.ID={1}.ID and {1}.{3}={2}.{3} and {2}.{4} in ({5})", objinfo.TableY, objinfo.TableH, objinfo.Table, objinfo.PrimaryField, parentfieldname, OIDlist);
                                        using (DataSet datasetTableY = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableY, sqlCmdStr))
                                        {
                                            if ((datasetTableY.Tables.Count == 1) && (datasetTableY.Tables[0].Rows.Count > 0))
                                            {
                                                SaveData(DataType.ChildTableY, datasetTableY, writer);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        SaveData(DataType.ChildFini, writer);

                        // Save the references and children of the object
                        ObjectChildInfo[] children = GetObjectChildInfo(objectname);
                        for (int i = 0; i < children.Length; i++)
                        {
                            // Grandchildren are queried in batches of at most 10 parent IDs, or 2
                            // for ReportingReport. With 23 IDs and a batch of 10, idList gets
                            // (23+10-1)/10 = 3 slots holding 10, 10 and 3 IDs. With exactly 20 IDs
                            // both slots are filled inside the loop, and the leftover check finds
                            // an empty builder.
                            int iiter = 10;
                            if (children[i].ChildObjectName == "ReportingReport")
                            {
                                iiter = 2;
                            }
                            string[] ids = OIDlist2.ToString().Split(new char[] { ','});
                            string[] idList = new string[((ids.Length + iiter) - 1) / iiter];
                            StringBuilder idLine = new StringBuilder();
                            int idCount = 0;
                            int idIndex = 0;
                            for (int j = 0; j < (ids.Length); j++)
                            {
                                if (idCount != 0)
                                {
                                    idLine.Append(",");
                                }
                                idLine.Append(ids[j]);
                                idCount++;
                                if (idCount == iiter)
                                {
                                    idList[idIndex] = idLine.ToString();
                                    idIndex++;
                                    idCount = 0;
                                    idLine = new StringBuilder();
                                }
                            }
                            if (idLine.ToString().Length > 0)
                            {
                                idList[idIndex] = idLine.ToString();
                            }

                            for (int j = 0; j < idList.Length; j++)
                            {
                                // Each batch produces its own ChildStart and ChildEnd group in the
                                // stream.
                                SaveChildObject(children[i].ChildObjectName, children[i].ChildPKField, idList[j], writer);
                            }
                        }
                    }
                }
                SaveData(DataType.ChildEnd, writer);
                FireProgress();
            }
            m_exportDeepness--;

            return success;
        }

        /// <summary>
        /// Writes a reference group for objectid unless it is already written or is a known
        /// ancestor, in which case nothing is written. RefObject, followed by the
        /// AuthorizationObject flag when requested, is written once, for whichever of the TableO or
        /// Table rows is found first. The referenced object's own references are written before its
        /// RefTable record, and its children follow ReferenceFini.
        /// </summary>
        private void SaveObjectReferences(string objectid, string objectname, bool isAuthorizationObject, BinaryWriter writer)
        {
            m_exportDeepness++;
            bool isAuthorizationObjectFound = false;
            if (!m_sOID.Contains(objectid) && !m_ParentOID.Contains(objectid))
            {
                bool success = false;

                SaveData(DataType.ReferenceStart, writer);
                ObjectInfo objinfo = GetObjectInfo(ObjectInfoType.Source, objectname);
                if (objinfo != null)
                {
                    string sqlCmdStr = string.Empty;
                    // objectid arrives in upper case from every caller, so this quoted form
                    // matches the form used in m_sOID.
                    string oidstr = string.Format("'{0}'", objectid.ToString().ToUpper());

                    if (objinfo.TableO != null)
                    {
                        sqlCmdStr = string.Format("select * from {0} where {1} in ({2})", objinfo.TableO, objinfo.PrimaryField, oidstr);
                        using (DataSet datasetTableO = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableO, sqlCmdStr))
                        {
                            if ((datasetTableO.Tables.Count == 1) && (datasetTableO.Tables[0].Rows.Count == 1))
                            {
                                success = true;
                                SaveData(DataType.RefObject, objectname, writer);
                                isAuthorizationObjectFound = true;
                                // The flag tells the importer to match this object on Identifier
                                // against the target instead of inserting it under its own key.
                                if (isAuthorizationObject)
                                {
                                    SaveData(DataType.AuthorizationObject, writer);
                                }
                                SaveData(DataType.RefTableO, datasetTableO, writer);
                            }
                        }
                    }

                    sqlCmdStr = string.Format("select * from {0} where {1} in ({2})", objinfo.Table, objinfo.PrimaryField, oidstr);
                    using (DataSet datasetTable = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.Table, sqlCmdStr))
                    {
                        if ((datasetTable.Tables.Count == 1) && (datasetTable.Tables[0].Rows.Count > 0))
                        {
                            success = true;
                            if (!isAuthorizationObjectFound)
                            {
                                SaveData(DataType.RefObject, objectname, writer);
                            }
                            SaveUserData(datasetTable.Tables[0], writer);

                            ObjectRefInfo[] all = GetObjectRefInfo(objectname, ReferenceType.OthersAndParent);
                            foreach (ObjectRefInfo other in all)
                            {
                                foreach (DataRow row in datasetTable.Tables[0].Rows)
                                {
                                    if (row[other.FieldName] != System.DBNull.Value)
                                    {
                                        string oid = row[other.FieldName].ToString().ToUpper();
                                        SaveObjectReferences(oid, other.RefObjectName, (other.RefTableName == TABLE_CAUTHOBJ), writer);
                                    }
                                }
                            }
                            SaveData(DataType.RefTable, datasetTable, writer);
                        }

                        // TableX is read only after the referenced object's Table rows were found.
                        if (success && objinfo.TableX != null && datasetTable.Tables[0].Rows.Count > 0)
                        {
                            sqlCmdStr = string.Format("select {0}.* from {0},{1} where {0}.ID={1}.ID and {1}.{2} in ({3})", objinfo.TableX, objinfo.Table, objinfo.PrimaryField, oidstr);
                            using (DataSet datasetTableX = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableX, sqlCmdStr))
                            {
                                if ((datasetTableX.Tables.Count == 1) && (datasetTableX.Tables[0].Rows.Count > 0))
                                {
                                    SaveData(DataType.RefTableX, datasetTableX, writer);
                                }
                            }
                        }
                    }

                    if (success)
                    {
                        // The ID joins m_sOID only once its rows were found, so an ID without rows
                        // may be tried again from another path.
                        m_sOID.Add(objectid);
                    }

                    if (success && objinfo.TableH != null)
                    {
                        sqlCmdStr = string.Format("select * from {0} where {1} in ({2})", objinfo.TableH, objinfo.PrimaryField, oidstr);
                        using (DataSet dsTableH = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableH, sqlCmdStr))
                        {
                            if ((dsTableH.Tables.Count == 1) && (dsTableH.Tables[0].Rows.Count > 0))
                            {
                                SaveData(DataType.RefTableH, dsTableH, writer);
                                if (objinfo.TableY != null)
                                {
                                    sqlCmdStr = string.Format("select {0}.* from {0},{1} where {0}.ID={1}.ID and {1}.{2} in ({3})", objinfo.TableY, objinfo.TableH, objinfo.PrimaryField, oidstr);
                                    using (DataSet datasetTableY = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableY, sqlCmdStr))
                                    {
                                        if ((datasetTableY.Tables.Count == 1) && (datasetTableY.Tables[0].Rows.Count > 0))
                                        {
                                            SaveData(DataType.RefTableY, datasetTableY, writer);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Without rows, only ReferenceStart and ReferenceEnd are written and the
                    // children are skipped.
                    if (success)
                    {
                        SaveData(DataType.ReferenceFini, writer);
                        // Save the references and children of the object
                        ObjectChildInfo[] children = GetObjectChildInfo(objectname);
                        for (int i = 0; i < children.Length; i++)
                        {
                            SaveChildObject(children[i].ChildObjectName, children[i].ChildPKField, oidstr, writer);
                        }
                    }
                }
                SaveData(DataType.ReferenceEnd, writer);
                FireProgress();
            }
            m_exportDeepness--;
        }

        /// <summary>
        /// Writes the collected sObjInitial rows as one TablesObjInitial record when a data set is
        /// given; progress advances either way.
        /// </summary>
        private void SaveObjInitial(DataSet ds, BinaryWriter writer)
        {
            if (ds != null)
            {
                SaveData(DataType.TablesObjInitial, ds, writer);
            }
            FireProgress();
        }

        /// <summary>
        /// Reads a TablesObjInitial record and inserts each row into the target's sObjInitial.
        /// IDObject is first replaced by the new key from m_GuidTransfer when that object got a new
        /// key or was matched to an existing target object earlier in the import.
        /// </summary>
        private void LoadObjInitial(BinaryReader reader)
        {

            DataSet ds = new DataSet();
            ds = LoadDataSet(reader);

            if (ds != null)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    string OID = row[FIELD_IDOBJECT].ToString().ToUpper();
                    if (m_GuidTransfer.Contains(OID))
                    {
                        Guid newOID = (Guid)m_GuidTransfer[OID];
                        row[FIELD_IDOBJECT] = newOID;
                    }
                    SaveToDatabase(row, "sObjInitial",null, false);
                }
            }
        }

        /// <summary>
        /// Records the type of objectid in m_ParentType and walks up its parent links in the
        /// source, adding each new ancestor to m_ParentOID and recursing. The Contains check on
        /// m_ParentOID stops a revisit. Empty IDs, which DBNull produces through ToString, are
        /// skipped.
        /// </summary>
        private void DetectSourceParents(string objectid, string objectname)
        {
            if (objectid != null && objectid.Length > 0)
            {
                // SortedList.Add throws on a duplicate key. Callers add an ID to m_ParentOID and
                // call this method only when the ID was absent from m_ParentOID, which keeps the
                // two collections in step.
                m_ParentType.Add(objectid, objectname);

                ObjectInfo objinfo = GetObjectInfo(ObjectInfoType.Source, objectname);
                if (objinfo != null)
                {
                    string oidstr = string.Format("'{0}'", EscapeSqlLiteral(objectid));
                    string sqlCmdStr = string.Format("select * from {0} where {1} in ({2})", objinfo.Table, objinfo.PrimaryField, oidstr);
                    using (DataSet dataTable = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.Table, sqlCmdStr))
                    {
                        if ((dataTable.Tables.Count == 1) && (dataTable.Tables[0].Rows.Count > 0))
                        {
                            ObjectRefInfo[] parents = GetObjectRefInfo(objectname, ReferenceType.Parent);
                            foreach (ObjectRefInfo parent in parents)
                            {
                                foreach (DataRow row in dataTable.Tables[0].Rows)
                                {
                                    string oid = row[parent.FieldName].ToString().ToUpper();

                                    if (oid != null && oid.Length > 0)
                                    {
                                        if (!m_ParentOID.Contains(oid))
                                        {
                                            m_ParentOID.Add(oid);
                                            DetectSourceParents(oid, parent.RefObjectName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For every row with a StampActor, writes that user's cUser row as a UserRecord. User IDs
        /// share m_sOID with object IDs, so each user is written once per export even when many
        /// rows carry it.
        /// </summary>
        private void SaveUserData(DataTable table, BinaryWriter writer)
        {
            foreach (DataRow row in table.Rows)
            {
                if (row.Table.Columns.Contains(FIELD_STAMPACTOR) && row[FIELD_STAMPACTOR] != System.DBNull.Value)
                {
                    string oid = row[FIELD_STAMPACTOR].ToString().ToUpper();
                    if (!m_sOID.Contains(oid) && !m_ParentOID.Contains(oid))
                    {
                        m_sOID.Add(oid);
                        string tablename = TABLE_CUSER;
                        string sqlCmdStr = string.Format("select * from {0} where IDUser in ('{1}')", tablename, oid);
                        using (DataSet dataTable = ReplicationTools.LoadSourceTableAsNew(SourceConnection, tablename, sqlCmdStr))
                        {
                            if ((dataTable.Tables.Count == 1) && (dataTable.Tables[0].Rows.Count > 0))
                            {
                                SaveData(DataType.UserRecord, dataTable, writer);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows an authorization link as a reference group marked as an authorization object,
        /// unless the ID was already written or is an ancestor.
        /// </summary>
        private void SaveAuthorization(string objectid, string objectname, BinaryWriter writer)
        {
            if (!m_sOID.Contains(objectid) && !m_ParentOID.Contains(objectid))
            {
                SaveObjectReferences(objectid, objectname, true, writer);
            }
        }


        /// <summary>
        /// Imports with IDs kept and no renaming, under the same fallback as the overload below.
        /// </summary>
        public bool Import(Guid parentobjectID, string parentObjectType, string importObjectType, string importFile)
        {
            return Import(parentobjectID, parentObjectType, importObjectType, importFile, false, null);
        }

        /// <summary>
        /// Tries an AllObjects import first. Any exception, including
        /// ObjectAlreadyExistImportException for a main object already in the target, makes it
        /// retry the whole file under UnknownObjects, which merges onto existing target objects.
        /// The inner Import has rolled back the first attempt before the retry.
        /// </summary>
        public bool Import(Guid parentobjectID, string parentObjectType, string importObjectType, string importFile, bool replaceIDs, string newName)
        {
            try
            {
                return Import(parentobjectID, parentObjectType, importObjectType, importFile, replaceIDs, newName, ImportRule.AllObjects);
            }
            catch
            {
                return Import(parentobjectID, parentObjectType, importObjectType, importFile, replaceIDs, newName, ImportRule.UnknownObjects);
            }
        }
        /// <summary>
        /// Imports directly under UnknownObjects. manualIdentifer is used as the expected import
        /// type, and IDs are replaced only when the second overload asks for it.
        /// </summary>
        internal bool MergeUnknownObjects(Guid parentobjectID, string parentObjectType, string importFile, string manualIdentifer)
        {
            return Import(parentobjectID, parentObjectType, manualIdentifer, importFile, false, null, ImportRule.UnknownObjects);
        }
        internal bool MergeUnknownObjects(Guid parentobjectID, string parentObjectType, string importFile, string manualIdentifer, bool replaceIDs)
        {
            return Import(parentobjectID, parentObjectType, manualIdentifer, importFile, replaceIDs, null, ImportRule.UnknownObjects);
        }

        /// <summary>
        /// Runs a whole import inside one target transaction, beginning one only when none is open,
        /// so a failure rolls back every row written. State is cleared and the arguments are copied
        /// into the fields that LoadObject and SaveData read.
        /// </summary>
        internal bool Import(Guid parentobjectID, string parentObjectType, string importObjectType, string importFile, bool replaceIDs, string newName, ImportRule importRule)
        {
            switch (importRule)
            {
                case ImportRule.AllObjects:
                    break;
                case ImportRule.UnknownObjects:
                    break;
            }

            Clear();
            bool success = false;
            m_ObjectID = parentobjectID;
            m_FilePath = importFile;
            m_ObjectType = importObjectType;
            m_ParentObjectType = parentObjectType;
            m_ReplaceIDs = replaceIDs;
            m_ObjectNewName = newName;
            m_ImportRule = importRule;
            folderIndex = 0;

            ApplicationContext.Log.Info(this.GetType(), 205, "Start importing file {0}", new object[] { importFile });

            if (!TargetConnection.InTransaction)
            {
                TargetConnection.BeginTransaction();
            }

            try
            {
                success = Import();

                // On MSSQL targets, a statement from
                // ReplicationTools.PermissionCacheSynchronization runs inside the transaction
                // after the rows are written.
                if (TargetConnection.Type == DatabaseProviderType.MSSQL)
                {
                    string sqlCmdStr = ReplicationTools.PermissionCacheSynchronization(TargetConnection.Type);
                    ReplicationTools.RunSQLStatement(TargetConnection, sqlCmdStr);
                }

                // Commits whenever a transaction is open at this point, including one the caller
                // had begun before the call.
                if (TargetConnection.InTransaction)
                {
                    TargetConnection.CommitTransaction();
                }
            }
            catch (ObjectAlreadyExistImportException exp)
            {
                // Rethrown unwrapped so callers can tell an existing main object from other
                // failures, which are wrapped in ObjectImportException.
                TargetConnection.RollbackTransaction();
                throw exp;
            }
            catch (Exception exp)
            {
                TargetConnection.RollbackTransaction();
                throw new ObjectImportException(exp);
            }
            ApplicationContext.Log.Info(this.GetType(), 205, "Finished importing file {0}", new object[] { importFile });
            return success;
        }

        /// <summary>
        /// Reads only the information block of an export file through
        /// ObjectReplicationInformation.LoadInfo; no database is touched.
        /// </summary>
        public ObjectReplicationInformation GetInformation(string filename)
        {
            ApplicationContext.Log.Info(this.GetType(), 205, "Start reading information from file {0}", new object[] { filename });
            ObjectReplicationInformation repInfo = null;
            try
            {
                repInfo = ObjectReplicationInformation.LoadInfo(filename);
                ApplicationContext.Log.Info(this.GetType(), 205, "Finished reading information about file {0}", new object[] { filename });
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return repInfo;
        }

        /// <summary>
        /// Import an DWCore object from an file
        /// </summary>
        private bool Import()
        {
            // Unpacks the file to a temp file with Load and checks the Header and Version records.
            // It then replaces WorkingSet with the DatabaseInfo record, so source-side metadata
            // lookups now use the exporting database's metadata, and loads the target's metadata
            // tables next to it. CheckVersion runs before any row is read, and LoadObject consumes
            // the rest. If the third record is not DatabaseInfo, nothing is imported and false is
            // returned.
            bool success = false;
            // Thrown before the temp file is created.
            if (TargetConnection == null)
                throw new TargetConnectionMissingException();

            // For the progress bar
            m_max = 1000;
            m_current = 0;
            m_Progress = ProgressArea.ImportProgress;
            FireProgress();

            string tempFile = Path.GetTempFileName();
            try
            {
                Load(m_FilePath, tempFile);
                FireProgress();
                using (FileStream filereader = new FileStream(tempFile, FileMode.Open))
                {
                    using (BinaryReader reader = new BinaryReader(filereader))
                    {
                        bool headerfound = false;
                        DataType first = LoadType(reader);
                        // The file must start with the Header tag and the exact header string,
                        // followed by the Version tag and the exact version string.
                        if (first == DataType.Header)
                        {
                            string head = LoadString(reader);
                            if (head == STREAM_HEADER)
                            {
                                first = LoadType(reader);
                                if (first == DataType.Version)
                                {
                                    string version = LoadString(reader);
                                    headerfound = (version == STREAM_VERSION);
                                }
                            }
                        }
                        FireProgress();
                        if (!headerfound)
                        {
                            throw new InvalidImportFileException(string.Empty, string.Empty);
                        }

                        first = LoadType(reader);
                        if (first == DataType.DatabaseInfo)
                        {
                            WorkingSet = LoadDataSet(reader);
                            FireProgress();
                            ReplicationTools.FillTableInfo(WorkingSet, TargetConnection);
                            FireProgress();
                            ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, TABLE_OBJECTINFO);
                            FireProgress();
                            ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, TABLE_OBJECTEXTPROPINFO);
                            FireProgress();
                            ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, TABLE_OBJECTUNIQUEINFO);
                            FireProgress();
                            ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, TABLE_SOBJSTATIC);
                            FireProgress();
                            // A version mismatch throws here, before any row is written.
                            CheckVersion(WorkingSet, TargetConnection);
                            FireProgress();
                            success = LoadObject(reader);
                            FireTransferProgress(this, ProgressArea.ImportProgress, m_max, m_max);
                        }
                        reader.Close();
                    }
                    filereader.Close();
                }
            }
            finally
            {
                // Cleanup the temp file if we failed for any reason
                try
                {
                    if (File.Exists(tempFile))
                    {
                        File.Delete(tempFile);
                    }
                }
                catch (Exception)
                { }
            }
            return success;
        }

        /// <summary>
        /// Allows an import only when three checks pass on versions passed through
        /// DWConvertion.AlignVersion. The fixed code version must not compare greater than the
        /// source version, the source must not compare greater than the target, and the one-part
        /// forms of source and target must be equal. The checks use string.Compare on the aligned
        /// strings, and any failure throws VersionMismatchException with both versions.
        /// </summary>
        public void CheckVersion(DataSet sourceInfo, IReplicationConnect targetConn)
        {
            string codeVer = DWConvertion.AlignVersion("1.2.5.3", 4);
            string sourceVer = DWConvertion.AlignVersion(ReplicationTools.HighestSourceVersion(sourceInfo), 4);
            string targetVer = DWConvertion.AlignVersion(ReplicationTools.HighestTargetVersion(targetConn), 4);

            string sourceMajorVer = DWConvertion.AlignVersion(ReplicationTools.HighestSourceVersion(sourceInfo), 1);
            string targetMajorVer = DWConvertion.AlignVersion(ReplicationTools.HighestTargetVersion(targetConn), 1);

            bool sourceAllowed = string.Compare(codeVer, sourceVer) <= 0;
            bool targetAllowed = string.Compare(sourceVer, targetVer) <= 0;
            bool upgrade = string.Compare(sourceMajorVer, targetMajorVer) == 0;

            if (!sourceAllowed || !targetAllowed || !upgrade)
            {
                throw new VersionMismatchException(string.Empty, ReplicationTools.HighestTargetVersion(targetConn), ReplicationTools.HighestSourceVersion(sourceInfo));
            }
        }

        /// <summary>
        /// Maps the file's parent IDs onto existing target objects. objectid is the target object
        /// the import goes under and objectname is its type. When that object exists, every source
        /// parent of the same type in m_ParentType is mapped to it in m_SourceTransfer, and the
        /// method then climbs to the target object's own parents.
        /// </summary>
        private void DetectTargetParents(string objectid, string objectname)
        {
            // A top-level import passes the empty Guid, so no parent is mapped.
            if (objectid == Guid.Empty.ToString())
                return;
            ObjectInfo objinfo = GetObjectInfo(ObjectInfoType.Target, objectname);
            if (objinfo != null)
            {
                string oidstr = string.Format("'{0}'", EscapeSqlLiteral(objectid));
                string sqlCmdStr = string.Format("select * from {0} where {1} in ({2})", objinfo.Table, objinfo.PrimaryField, oidstr);
                using (DataSet dataTable = ReplicationTools.LoadSourceTableAsNew(TargetConnection, objinfo.Table, sqlCmdStr))
                {
                    if ((dataTable.Tables.Count == 1) && (dataTable.Tables[0].Rows.Count > 0))
                    {
                        int index;
                        // Example: the file lists parent "P1" of type Folder and the import goes
                        // under target folder "T9", so m_SourceTransfer["P1"] = "T9". AddRecord
                        // later rewrites every field equal to "P1" to "T9". The first mapping of a
                        // key wins.
                        for (index = 0; index < m_ParentType.Count; index++)
                        {
                            if (objectname == (string)m_ParentType.GetByIndex(index))
                            {
                                string key = (string)m_ParentType.GetKey(index);
                                if (!m_SourceTransfer.ContainsKey(key))
                                {
                                    m_SourceTransfer.Add(key, objectid);
                                }
                            }
                        }

                        // Recursion moves one level up through the target object's parent links.
                        // An ID already used as a mapping value is not visited again.
                        ObjectRefInfo[] parents = GetObjectRefInfo(objectname, ReferenceType.Parent);
                        foreach (ObjectRefInfo parent in parents)
                        {
                            foreach (DataRow row in dataTable.Tables[0].Rows)
                            {
                                string oid = row[parent.FieldName].ToString().ToUpper();
                                if (!m_SourceTransfer.ContainsValue(oid))
                                {
                                    DetectTargetParents(oid, parent.RefObjectName);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads groups until the stream ends. Each pass of the while loop runs the inner for loop
        /// up to the next ObjectEnd, so one pass handles one top-level group, an ExternalData
        /// group, or a TablesObjInitial record followed by the next group. The end of the file
        /// shows up only as the EndOfStreamException thrown by LoadType. The result is always true
        /// once the stream is exhausted.
        /// </summary>
        private bool LoadObject(BinaryReader reader)
        {
            bool success = false;
            bool loadObject = false;
            ObjectRecords loadedData = null;
            bool eof = false;
            while (!eof)
            {
                // save starts as true for each group. References read before ObjectFini are
                // therefore saved unconditionally, while children and references read after it are
                // saved only when the main object was saved.
                bool save = true;
                try
                {
                    for (DataType type = LoadType(reader); type != DataType.ObjectEnd; type = LoadType(reader))
                    {
                        switch (type)
                        {
                            case DataType.ObjectStart:
                                {
                                    loadedData = new ObjectRecords();
                                    break;
                                }
                            case DataType.ObjectFini:
                                {
                                    if (loadObject)
                                    {
                                        // loadObject keeps its value across passes, so a group is
                                        // saved only if its own ObjectName record set the flag.
                                        save = SaveData(loadedData, true, false);
                                    }
                                    break;
                                }
                            case DataType.ParentIDs:
                                {
                                    // Replaces m_ParentOID with the exporter's list of parent IDs.
                                    m_ParentOID = LoadStringCollection(reader);
                                    break;
                                }
                            case DataType.ParentTypes:
                                {
                                    m_ParentType = LoadSortedList(reader);
                                    // Starts from the target parent of this import, m_ObjectID,
                                    // and its type, so the file's parents are mapped before any
                                    // row of the group is saved.
                                    DetectTargetParents(m_ObjectID.ToString().ToUpper(), m_ParentObjectType);
                                    break;
                                }
                            case DataType.ObjectName:
                                {
                                    // Under AllObjects only a group whose type equals the
                                    // requested import type is loaded; under UnknownObjects any
                                    // group is. Both follow-up checks test the requested type
                                    // m_ObjectType. Under a target parent, that type must be one
                                    // of the parent type's child types; at top level, it must have
                                    // no parent references.
                                    loadedData.ObjectType = LoadString(reader);
                                    switch (m_ImportRule)
                                    {
                                        case ImportRule.AllObjects:
                                            loadObject = (loadedData.ObjectType == m_ObjectType);
                                            break;
                                        case ImportRule.UnknownObjects:
                                            loadObject = true;
                                            break;
                                    }

                                    if (loadObject)
                                    {
                                        if (m_ObjectID != Guid.Empty)
                                        {
                                            loadObject = false;
                                            ObjectChildInfo[] children = GetObjectChildInfo(m_ParentObjectType);
                                            foreach (ObjectChildInfo child in children)
                                            {
                                                if (child.ChildObjectName == m_ObjectType)
                                                {
                                                    loadObject = true;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ObjectRefInfo[] parents = GetObjectRefInfo(m_ObjectType, ReferenceType.Parent);
                                            loadObject = (parents.Length == 0);
                                        }
                                    }
                                    break;
                                }
                            case DataType.ObjectTable:
                                {
                                    loadedData.Table = LoadDataSet(reader);
                                    break;
                                }
                            case DataType.ObjectTableO:
                                {
                                    loadedData.TableO = LoadDataSet(reader);
                                    break;
                                }
                            case DataType.ObjectTableX:
                                {
                                    loadedData.TableX = LoadDataSet(reader);
                                    break;
                                }
                            case DataType.ObjectTableH:
                                {
                                    loadedData.TableH = LoadDataSet(reader);
                                    break;
                                }
                            case DataType.ObjectTableY:
                                {
                                    loadedData.TableY = LoadDataSet(reader);
                                    break;
                                }
                            case DataType.UserRecord:
                                {
                                    if (loadObject)
                                    {
                                        LoadUserObject(reader);
                                    }
                                    break;
                                }
                            case DataType.ReferenceStart:
                                {
                                    if (loadObject)
                                    {
                                        LoadReferenceObject(reader, save);
                                    }
                                    break;
                                }
                            case DataType.ChildStart:
                                {
                                    if (loadObject)
                                    {
                                        LoadChildObject(reader, save);
                                    }
                                    break;
                                }
                            case DataType.TablesObjInitial:
                                {
                                    // sObjInitial rows are loaded whether or not the current group
                                    // was accepted.
                                    LoadObjInitial(reader);
                                    break;
                                }
                            case DataType.ExternalData:
                                {
                                    LoadExternalObjectData(reader);
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                    }
                    if (loadedData != null)
                    {
                        loadedData.Close();
                    }
                    // Closing the records and clearing m_SourceTransfer end the group, so parent
                    // mappings apply only to the group whose ParentTypes record set them.
                    m_SourceTransfer.Clear();
                }
                catch (EndOfStreamException)
                {
                    // The only exit from the loop: LoadType runs out of data at the end of the
                    // file.
                    eof = true;
                }
            }
            FireProgress();
            success = true;
            return success;
        }

        /// <summary>
        /// Reads one child group up to ChildEnd into a fresh record set. At ChildFini the rows are
        /// saved only when the caller's save flag is set, and the result becomes the flag for the
        /// grandchildren and nested references that follow. A child that is not saved therefore
        /// keeps its own children out too. User records are always loaded.
        /// </summary>
        private void LoadChildObject(BinaryReader reader, bool save)
        {
            ObjectRecords loadedData = new ObjectRecords();

            bool savelocal = save;
            for (DataType type = LoadType(reader); type != DataType.ChildEnd; type = LoadType(reader))
            {
                switch (type)
                {
                    case DataType.ChildFini:
                        {
                            if (save)
                            {
                                savelocal = SaveData(loadedData, false, false);
                            }
                            break;
                        }
                    case DataType.ChildObject:
                        {
                            loadedData.ObjectType = LoadString(reader);
                            break;
                        }
                    case DataType.ChildTable:
                        {
                            loadedData.Table = LoadDataSet(reader);
                            break;
                        }
                    case DataType.ChildTableO:
                        {
                            loadedData.TableO = LoadDataSet(reader);
                            break;
                        }
                    case DataType.ChildTableX:
                        {
                            loadedData.TableX = LoadDataSet(reader);
                            break;
                        }
                    case DataType.ChildTableH:
                        {
                            loadedData.TableH = LoadDataSet(reader);
                            break;
                        }
                    case DataType.ChildTableY:
                        {
                            loadedData.TableY = LoadDataSet(reader);
                            break;
                        }
                    case DataType.UserRecord:
                        {
                            LoadUserObject(reader);
                            break;
                        }
                    case DataType.ReferenceStart:
                        {
                            LoadReferenceObject(reader, savelocal);
                            break;
                        }
                    case DataType.ChildStart:
                        {
                            LoadChildObject(reader, savelocal);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            loadedData.Close();
            FireProgress();
        }

        /// <summary>
        /// Reads one reference group up to ReferenceEnd. The AuthorizationObject tag follows
        /// RefObject and arrives before ReferenceFini, so the flag is known when the rows are
        /// saved. Nested groups before ReferenceFini get the caller's flag, and those after it get
        /// the result of this save.
        /// </summary>
        private void LoadReferenceObject(BinaryReader reader, bool save)
        {
            ObjectRecords loadedData = new ObjectRecords();
            bool isAuthorizationObject = false;
            bool savelocal = save;

            for (DataType type = LoadType(reader); type != DataType.ReferenceEnd; type = LoadType(reader))
            {
                switch (type)
                {
                    case DataType.ReferenceFini:
                        {
                            if (save)
                            {
                                savelocal = SaveData(loadedData, false, isAuthorizationObject);
                            }
                            break;
                        }
                    case DataType.AuthorizationObject:
                        {
                            isAuthorizationObject = true;
                            break;
                        }
                    case DataType.RefObject:
                        {
                            loadedData.ObjectType = LoadString(reader);
                            break;
                        }
                    case DataType.RefTable:
                        {
                            loadedData.Table = LoadDataSet(reader);
                            break;
                        }
                    case DataType.RefTableO:
                        {
                            loadedData.TableO = LoadDataSet(reader);
                            break;
                        }
                    case DataType.RefTableX:
                        {
                            loadedData.TableX = LoadDataSet(reader);
                            break;
                        }
                    case DataType.RefTableH:
                        {
                            loadedData.TableH = LoadDataSet(reader);
                            break;
                        }
                    case DataType.RefTableY:
                        {
                            loadedData.TableY = LoadDataSet(reader);
                            break;
                        }
                    case DataType.UserRecord:
                        {
                            LoadUserObject(reader);
                            break;
                        }
                    case DataType.ChildStart:
                        {
                            LoadChildObject(reader, savelocal);
                            break;
                        }
                    case DataType.ReferenceStart:
                        {
                            LoadReferenceObject(reader, savelocal);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            loadedData.Close();
            FireProgress();
        }

        /// <summary>
        /// Maps one UserRecord onto the target. A target user with the same Name, compared without
        /// regard to case, is reused. Otherwise the row is inserted under its own ID and mapped to
        /// itself. A user ID already in m_mUserGuid is not looked up again.
        /// </summary>
        private void LoadUserObject(BinaryReader reader)
        {
            using (DataSet dSource = LoadDataSet(reader))
            {
                if (dSource.Tables.Count == 1)
                {
                    string userTableNameO = dSource.Tables[0].TableName;
                    if (dSource.Tables[0].Rows.Count == 1)
                    {
                        DataRow row = dSource.Tables[0].Rows[0];
                        string userName = (string)row[FIELD_NAME];
                        string userGuid = row[FIELD_IDUSER].ToString().ToUpper();
                        if (!m_mUserGuid.ContainsKey(userGuid))
                        {
                            // The exporter's user table name is translated to the target table
                            // name through the TableInfo metadata.
                            string destTablename = GetTargetTableName(TableType.Table, userTableNameO);
                            string sqlCmdStr = string.Format("select * from {0} where upper(Name)=upper('{1}')", destTablename, EscapeSqlLiteral(userName));
                            using (DataSet dTarget = ReplicationTools.LoadSourceTableAsNew(TargetConnection, destTablename, sqlCmdStr))
                            {
                                if (dTarget.Tables.Count > 0 && dTarget.Tables[0].Rows.Count > 0)
                                {
                                    string newGuid = dTarget.Tables[0].Rows[0][FIELD_IDUSER].ToString().ToUpper();
                                    m_mUserGuid.Add(userGuid, newGuid);
                                }
                                else
                                {
                                    SaveToDatabase(row, destTablename,null, false);
                                    m_mUserGuid.Add(userGuid, userGuid);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The first string of an ExternalData record is the GetType().ToString() name written by
        /// the exporter. It selects whether a string array or a List&lt;ObjectData&gt; follows, and
        /// the decoded data is handed to FireExternalData.
        /// </summary>
        private void LoadExternalObjectData(BinaryReader reader)
        {
            string[] extList = new string[0];
            List<ObjectData> dataObjectList = new List<ObjectData>();
            string type = LoadString(reader);
            if (extList.GetType().ToString() == type)
            {
                extList = LoadStrings(reader);
                FireExternalData(type, extList);
            }
            if (dataObjectList.GetType().ToString() == type)
            {
                dataObjectList = LoadObjectDatas(reader);
                FireExternalData(type, dataObjectList);
            }
        }

        /// <summary>
        /// Builds one new row in targetTable, in the target's column order, from a file row. The ID
        /// column's source value is returned through id, or -1 when the source has none. Null
        /// values are copied as they are, auto-increment columns are left for the database,
        /// StampActor is remapped to the target user, and other values are converted between Guid,
        /// string and bool where the column types differ and then redirected through
        /// m_SourceTransfer. It always returns true.
        /// </summary>
        private bool AddRecord(DataRow sourceRow, DataTable targetTable, ref long id)
        {
            id = -1;
            object[] record = new object[targetTable.Columns.Count];
            for (int i = 0; i < targetTable.Columns.Count; i++)
            {
                string colname = targetTable.Columns[i].ColumnName;
                if (sourceRow.Table.Columns.Contains(colname))
                {
                    // Remember source Primary ID
                    if (colname == IDENTITY_INSERT_COLUMN_ID)
                    {
                        id = Convert.ToInt64(sourceRow[colname]);
                    }
                    if (sourceRow[colname] == System.DBNull.Value)
                    {
                        record[i] = sourceRow[colname];
                    }
                    else if (targetTable.Columns[i].AutoIncrement)
                    {
                        record[i] = null;
                    }
                    else if (colname == FIELD_STAMPACTOR || colname == FIELD_STAMPACTOR.ToUpper())
                    {
                        // A user missing from m_mUserGuid gives null; a string column then keeps
                        // the source value of StampActor.
                        string colguid = (string)m_mUserGuid[sourceRow[FIELD_STAMPACTOR].ToString().ToUpper()];
                        if (targetTable.Columns[colname].DataType == typeof(Guid))
                        {
                            record[i] = new Guid(colguid);
                        }
                        else if (colguid != null)
                        {
                            record[i] = colguid;
                        }
                        else
                        {
                            record[i] = sourceRow[FIELD_STAMPACTOR].ToString();
                        }
                    }
                    else
                    {
                        record[i] = sourceRow[colname];
                        if (record[i] != System.DBNull.Value)
                        {
                            Type typeRecordTable = targetTable.Columns[colname].DataType;
                            Type typeData = record[i].GetType();
                            if (typeRecordTable == typeof(Guid) && typeData == typeof(string))
                            {
                                record[i] = new Guid((string)record[i]);
                            }
                            else if (typeRecordTable == typeof(string) && typeData == typeof(Guid))
                            {
                                record[i] = record[i].ToString().ToUpper();
                            }
                            else if (typeRecordTable == typeof(string) && typeData == typeof(bool))
                            {
                                // A bool from the file is stored into a string column as the char
                                // '1' or '0', and a string "1" read into a bool column becomes
                                // true; any other string becomes false.
                                record[i] = ((bool)record[i] == true ? '1' : '0');
                            }
                            else if (typeRecordTable == typeof(bool) && typeData == typeof(string))
                            {
                                record[i] = ((((string)record[i] == "1") ? 1 : 0) == 1);
                            }
                        }

                        // After conversion, every Guid or string value that matches a mapped
                        // source ID in upper case is replaced by the target ID. This redirects
                        // parent links and matched authorization objects.
                        if (record[i] is Guid)
                        {
                            string guidId = record[i].ToString().ToUpper();
                            if (m_SourceTransfer.ContainsKey(guidId))
                            {
                                record[i] = new Guid((string)m_SourceTransfer[guidId]);
                            }
                        }
                        else if (record[i] is string)
                        {
                            string key = record[i].ToString().ToUpper();
                            if (m_SourceTransfer.ContainsKey(key))
                            {
                                record[i] = (string)m_SourceTransfer[key];
                            }
                        }
                    }
                }
                else if (colname == FIELD_STAMPCONSTRAINT || colname == FIELD_STAMPCONSTRAINT.ToUpper())
                {
                    // StampConstraint is derived from StampStatus in the same case spelling. A
                    // status of 0 or 3 gives '0' or false, and any other gives '1' or true; for
                    // example, status 3 gives '0' and status 1 gives '1'. StampStatus must hold an
                    // Int32, because it is unboxed with an int cast.
                    Type typeData = targetTable.Columns[colname].DataType;
                    if (colname == FIELD_STAMPCONSTRAINT)
                    {
                        record[i] = sourceRow[FIELD_STAMPSTATUS];
                    }
                    else
                    {
                        record[i] = sourceRow[FIELD_STAMPSTATUS.ToUpper()];
                    }

                    if (typeData == typeof(string))
                    {
                        record[i] = ((int)record[i] == 0 || (int)record[i] == 3) ? '0' : '1';
                    }
                    else if (typeData == typeof(bool))
                    {
                        record[i] = (((int)record[i] == 0 || (int)record[i] == 3) ? 0 : 1) == 1;
                    }
                }
                else if (colname == FIELD_UCPARENTID || colname == FIELD_UCPARENTID.ToUpper())
                {
                    // Filled from m_UCParentID, the IDModel taken from the ReportingFolder rows
                    // most recently passed through CheckDataForFix.
                    Type typeData = targetTable.Columns[colname].DataType;
                    if (typeData == typeof(string))
                    {
                        record[i] = m_UCParentID.ToUpper();
                    }
                    else if (typeData == typeof(Guid))
                    {
                        record[i] = new Guid(m_UCParentID);
                    }
                }
                else
                {
                    // A target column that the file does not have, and that is not derived, gets
                    // the column's default value.
                    record[i] = targetTable.Columns[colname].DefaultValue;
                }
            }

            targetTable.Rows.Add(record);
            return true;
        }

        /// <summary>
        /// Inserts one file row into destTableName through AddRecord and an adapter update. With
        /// retrieveID, the identity the target assigns is stored in m_IDTransfer under
        /// "DESTTABLE:sourceId". Without it, a row whose source ID was recorded under masterTable
        /// gets that new ID instead, which keeps TableX and TableY rows attached to their master
        /// rows. An empty table name writes nothing.
        /// </summary>
        private void SaveToDatabase(DataRow sourceRow, string destTableName, string masterTable, bool retrieveID)
        {
            if (destTableName != string.Empty)
            {
                using (DataSet dataset = ReplicationTools.LoadEmptySourceTableForUpdate(TargetConnection, destTableName))
                {
                    if (dataset.Tables.Count == 1)
                    {
                        long id = -1;
                        long sourceId = -1;

                        if (AddRecord(sourceRow, dataset.Tables[destTableName], ref sourceId))
                        {
                            // GetPostRowId is asked before the update and GetPastRowId after it.
                            // SortedList.Add throws ArgumentException on a repeated key, which is
                            // ignored, so the first value stored for a key wins.
                            if (retrieveID)
                            {
                                // This is the current Primary ID that is given from the Database on insert
                                if (TargetConnection.GetPostRowId(destTableName, ref id))
                                {
                                    string key = string.Format("{0}:{1}", destTableName.ToUpper(), sourceId.ToString());
                                    try
                                    {
                                        m_IDTransfer.Add(key, id);
                                    }
                                    catch (ArgumentException)
                                    { }
                                }
                            }
                            else
                            {
                                // If the key is absent, unboxing the null entry throws
                                // NullReferenceException, as does ToUpper on a null masterTable.
                                // Either way id falls back to sourceId and the row keeps its own
                                // ID.
                                if (sourceId != -1)
                                {
                                    string key = string.Format("{0}:{1}", masterTable.ToUpper(), sourceId.ToString());
                                    try
                                    {
                                        id = (long)m_IDTransfer[key];
                                    }
                                    catch (NullReferenceException)
                                    {
                                        id = sourceId;
                                    }
                                }
                            }
                            // Reset to correct sourcedatabase ID:
                            if (sourceId != -1
                                && id != -1
                                && sourceId != id
                                && dataset.Tables[destTableName].Columns.Contains(IDENTITY_INSERT_COLUMN_ID)
                                && dataset.Tables[destTableName].Rows.Count == 1)
                            {
                                // Example: Table row 42 was inserted and the target assigned 107,
                                // so m_IDTransfer["T:42"] = 107. A TableX row with ID 42 saved
                                // with master T is written with ID 107. Only a single new row with
                                // an ID column is rewritten.
                                dataset.Tables[destTableName].Rows[0][IDENTITY_INSERT_COLUMN_ID] = id;
                            }

                            try
                            {
                                // The command builder is kept alive around Update, following the
                                // ADO.NET pattern in which it generates the insert command for the
                                // adapter.
                                using (IDataAdapterProxy dA = TargetConnection.GetDataAdapter("select * from " + destTableName))
                                {
                                    using (IDataCommandBuilderProxy cB = TargetConnection.GetCommandBuilder(dA))
                                    {
                                        try
                                        {
                                            dA.Update(dataset, destTableName);
                                        }
                                        catch (Exception exp)
                                        {
                                            string e = exp.Message;
                                        }
                                    }
                                }
                            }
                            catch (Exception exp)
                            {
                                throw exp;
                            }

                            if (retrieveID && TargetConnection.GetPastRowId(ref id))
                            {
                                string key = string.Format("{0}:{1}", destTableName.ToUpper(), sourceId.ToString());
                                try
                                {
                                    m_IDTransfer.Add(key, id);
                                }
                                catch (ArgumentException)
                                { }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a row into destTableName that sets only fieldName, to guidID mapped through
        /// m_SourceTransfer, and leaves every other column null. SaveData uses it for the object's
        /// CombTable and CombField before inserting the Table rows.
        /// </summary>
        private void SaveToDatabase(string guidID, string destTableName, string fieldName)
        {
            if (destTableName != null && fieldName != null)
            {
                string newGuidID = guidID;
                if (m_SourceTransfer.ContainsKey(guidID))
                {
                    newGuidID = (string)m_SourceTransfer[guidID];
                }

                using (DataSet dataset = ReplicationTools.LoadEmptySourceTableForUpdate(TargetConnection, destTableName))
                {
                    if (dataset.Tables.Count > 0)
                    {
                        DataTable dataTable = dataset.Tables[destTableName];
                        object[] record = new object[dataTable.Columns.Count];
                        for (int i = 0; i < dataTable.Columns.Count; i++)
                        {
                            if (dataTable.Columns[i].ColumnName.ToUpper() == fieldName.ToUpper())
                            {
                                if (dataTable.Columns[i].DataType == typeof(Guid))
                                {
                                    record[i] = new Guid(newGuidID);
                                }
                                else
                                {
                                    record[i] = newGuidID;
                                }
                            }
                            else
                            {
                                record[i] = null;
                            }
                        }
                        dataTable.Rows.Add(record);
                        try
                        {
                            using (IDataAdapterProxy dA = TargetConnection.GetDataAdapter("select * from " + destTableName))
                            using (IDataCommandBuilderProxy cB = TargetConnection.GetCommandBuilder(dA))
                            {
                                try
                                {
                                    dA.Update(dataset, destTableName);
                                }
                                catch (Exception exp)
                                {
                                    throw exp;
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            throw exp;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds an sCheckout row for a file row whose StampStatus is non-zero. IDObject receives
        /// the object ID, IDObjType the type ID passed as IDObject, and IDUser the StampActor
        /// mapped through m_mUserGuid. Each column name is matched in both its mixed-case and
        /// upper-case spelling, and all other columns stay null.
        /// </summary>
        private void SaveCheckoutToDatabase(DataRow row, string guidID, string IDObject)
        {
            if (row != null && guidID != null && IDObject != null && row.Table.Columns.Contains(FIELD_STAMPSTATUS))
            {
                int flagCheckout = Convert.ToInt32(row[FIELD_STAMPSTATUS]);

                if (flagCheckout != 0)
                {
                    string checkoutUser = row[FIELD_STAMPACTOR].ToString().ToUpper();
                    string destTableName = TABLE_CHECKOUT;
                    using (DataSet dataset = ReplicationTools.LoadEmptySourceTableForUpdate(TargetConnection, destTableName))
                    {
                        if (dataset.Tables.Count > 0)
                        {
                            DataTable dataTable = dataset.Tables[destTableName];
                            object[] record = new object[dataTable.Columns.Count];
                            for (int i = 0; i < dataTable.Columns.Count; i++)
                            {
                                switch (dataTable.Columns[i].ColumnName)
                                {
                                    case FIELD_IDOBJECT:
                                    case "IDOBJECT":
                                        {
                                            if (dataTable.Columns[i].DataType == typeof(Guid))
                                            {
                                                record[i] = new Guid(guidID);
                                            }
                                            else
                                            {
                                                record[i] = guidID;
                                            }
                                            break;
                                        }
                                    case "IDObjType":
                                    case "IDOBJTYPE":
                                        {
                                            if (dataTable.Columns[i].DataType == typeof(Guid))
                                            {
                                                record[i] = new Guid(IDObject);
                                            }
                                            else
                                            {
                                                record[i] = IDObject;
                                            }
                                            break;
                                        }
                                    case FIELD_IDUSER:
                                    case "IDUSER":
                                        {
                                            if (dataTable.Columns[i].DataType == typeof(Guid))
                                            {
                                                record[i] = new Guid((string)m_mUserGuid[checkoutUser]);
                                            }
                                            else
                                            {
                                                record[i] = (string)m_mUserGuid[checkoutUser];
                                            }
                                            break;
                                        }
                                    default:
                                        {
                                            record[i] = null;
                                            break;
                                        }
                                }
                            }
                            dataTable.Rows.Add(record);
                            try
                            {
                                using (IDataAdapterProxy dA = TargetConnection.GetDataAdapter("select * from " + destTableName))
                                using (IDataCommandBuilderProxy cB = TargetConnection.GetCommandBuilder(dA))
                                {
                                    dA.Update(dataset, destTableName);
                                }
                            }
                            catch (Exception exp)
                            {
                                throw exp;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the target table has at least one row whose fieldName equals id.
        /// </summary>
        private bool ObjectExist(string destTableName, string fieldName, string id)
        {
            bool ret = false;
            string sqlCmdStr = string.Format("select * from {0} where {1} in ('{2}')", destTableName, fieldName, EscapeSqlLiteral(id));
            using (DataSet dataTable = ReplicationTools.LoadSourceTableAsNew(TargetConnection, destTableName, sqlCmdStr))
            {
                if (dataTable != null && dataTable.Tables.Count > 0)
                {
                    ret = (dataTable.Tables[0].Rows.Count > 0);
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the replacement key for oldkey, creating a new Guid the first time an upper-case
        /// key is seen, so every occurrence of one old key gets the same new key. The result keeps
        /// the caller's type: a Guid for a Guid value, an upper-case string otherwise. Example: a
        /// string key "k1" is stored as "K1" with new Guid G, and the caller gets G's upper-case
        /// text.
        /// </summary>
        private object GetNewKey(object oldkey)
        {
            string id = oldkey.ToString().ToUpper();

            Guid newkey;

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
        /// Like GetNewKey, but the new key is the given target ID instead of a fresh Guid. An
        /// existing mapping for oldkey is kept, and the given newkey is then ignored.
        /// </summary>
        private object AddKey(object oldkey, object newkey)
        {
            string id = oldkey.ToString().ToUpper();
            Guid key;
            if (m_GuidTransfer.ContainsKey(id))
            {
                key = (Guid)m_GuidTransfer[id];
            }
            else
            {
                key = new Guid(newkey.ToString());
                m_GuidTransfer.Add(id, key);
            }
            if (oldkey.GetType() == key.GetType())
            {
                return key;
            }
            return key.ToString().ToUpper();
        }

        /// <summary>
        /// Returns the mapped key in the caller's type, or the value unchanged when it has no
        /// mapping, so ReplaceIDs can pass every string column through it.
        /// </summary>
        private object GetReplacedKey(object oldkey)
        {
            string id = oldkey.ToString().ToUpper();
            if (m_GuidTransfer.ContainsKey(id))
            {
                Guid key = (Guid)m_GuidTransfer[id];
                if (oldkey.GetType() == key.GetType())
                {
                    return key;
                }
                return key.ToString().ToUpper();
            }
            return oldkey;
        }

        /// <summary>
        /// Gives the primary key in TableO, Table and TableH new Guids. Because GetNewKey caches by
        /// old key, one object gets the same new key in all three tables and in every later record
        /// that refers to it. TableX and TableY link by integer ID and are not touched.
        /// </summary>
        private void ChangeIDs(ref ObjectRecords data, ObjectInfo objinfo)
        {
            if ((data.TableO != null) && (data.TableO.Tables.Count > 0))
            {
                DataTable table1 = data.TableO.Tables[0];
                for (int index1 = 0; index1 < table1.Rows.Count; index1++)
                {
                    table1.Rows[index1][objinfo.PrimaryField] = GetNewKey(table1.Rows[index1][objinfo.PrimaryField]);
                }
            }
            if ((data.Table != null) && (data.Table.Tables.Count > 0))
            {
                DataTable table2 = data.Table.Tables[0];
                for (int index2 = 0; index2 < table2.Rows.Count; index2++)
                {
                    table2.Rows[index2][objinfo.PrimaryField] = GetNewKey(table2.Rows[index2][objinfo.PrimaryField]);
                }
            }
            if ((data.TableH != null) && (data.TableH.Tables.Count > 0))
            {
                DataTable table3 = data.TableH.Tables[0];
                for (int index3 = 0; index3 < table3.Rows.Count; index3++)
                {
                    table3.Rows[index3][objinfo.PrimaryField] = GetNewKey(table3.Rows[index3][objinfo.PrimaryField]);
                }
            }
        }

        /// <summary>
        /// Rewrites every non-primary Guid or string column of Table and TableH whose value already
        /// has a new key, so links to objects given new keys follow them. Only mappings made
        /// earlier count. The stream places referenced objects before the objects that use them,
        /// which provides that order.
        /// </summary>
        private void ReplaceIDs(ref ObjectRecords data, ObjectInfo objinfo)
        {
            if ((data.Table != null) && (data.Table.Tables.Count > 0))
            {
                DataTable table1 = data.Table.Tables[0];
                for (int index1 = 0; index1 < table1.Rows.Count; index1++)
                {
                    for (int index2 = 0; index2 < table1.Columns.Count; index2++)
                    {
                        if (table1.Columns[index2].ColumnName.ToUpper() != objinfo.PrimaryField.ToUpper())
                        {
                            if (table1.Columns[index2].DataType == typeof(Guid))
                            {
                                if (table1.Rows[index1][index2] != System.DBNull.Value)
                                {
                                    table1.Rows[index1][index2] = GetReplacedKey(table1.Rows[index1][index2]);
                                }
                            }
                            else if (table1.Columns[index2].DataType == typeof(string))
                            {
                                if (table1.Rows[index1][index2] != System.DBNull.Value)
                                {
                                    table1.Rows[index1][index2] = GetReplacedKey(table1.Rows[index1][index2]);
                                }
                            }
                        }
                    }
                }
            }
            if ((data.TableH != null) && (data.TableH.Tables.Count > 0))
            {
                DataTable table2 = data.TableH.Tables[0];
                for (int index3 = 0; index3 < table2.Rows.Count; index3++)
                {
                    for (int index4 = 0; index4 < table2.Columns.Count; index4++)
                    {
                        if (table2.Columns[index4].ColumnName.ToUpper() != objinfo.PrimaryField.ToUpper())
                        {
                            if (table2.Columns[index4].DataType == typeof(Guid))
                            {
                                if (table2.Rows[index3][index4] != System.DBNull.Value)
                                {
                                    table2.Rows[index3][index4] = GetReplacedKey(table2.Rows[index3][index4]);
                                }
                            }
                            else if (table2.Columns[index4].DataType == typeof(string))
                            {
                                if (table2.Rows[index3][index4] != System.DBNull.Value)
                                {
                                    table2.Rows[index3][index4] = GetReplacedKey(table2.Rows[index3][index4]);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts m_ObjectNewName into the name field of the main object's Table rows, only when
        /// there are one or two rows. The field name comes from the target's sObjProp row flagged
        /// IsName for this object type.
        /// </summary>
        private void ChangeName(ref ObjectRecords data, ObjectInfo objinfo)
        {
            if ((data.Table != null) && m_ObjectNewName != null && (data.Table.Tables.Count > 0) && (m_ObjectNewName.Length > 0))
            {
                DataTable table1 = data.Table.Tables[0];
                if (table1.Rows.Count == 1 || table1.Rows.Count == 2)
                {
                    for (int index1 = 0; index1 < table1.Rows.Count; index1++)
                    {
                        string namefield = GetNameField(ObjectInfoType.Target, objinfo.ObjectName);
                        if (namefield != null && table1.Columns.Contains(namefield))
                        {
                            table1.Rows[index1][namefield] = m_ObjectNewName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides, per primary ID in the record set, whether to insert, map or skip it. It returns
        /// true when at least one ID was inserted or, under UnknownObjects, counted as found. A
        /// record set without type, metadata on both sides or Table rows returns false.
        /// </summary>
        private bool SaveData(ObjectRecords data, bool mainObject, bool isAuthenticationObject)
        {
            bool ret = false;

            if (data != null && data.ObjectType != null)
            {
                ObjectInfo sourceobjinfo = GetObjectInfo(ObjectInfoType.Source, data.ObjectType);
                ObjectInfo targetobjinfo = GetObjectInfo(ObjectInfoType.Target, data.ObjectType);

                if (sourceobjinfo != null && targetobjinfo != null && ContainsData(data.Table))
                {
                    // Primary keys are changed before ReplaceIDs, so a column that refers to the
                    // object itself also gets the new key.
                    if (m_ReplaceIDs && sourceobjinfo.IsChangeableObject)
                    {
                        ChangeIDs(ref data, sourceobjinfo);
                    }
                    ReplaceIDs(ref data, sourceobjinfo);

                    if (m_ObjectNewName != null)
                    {
                        if (mainObject && sourceobjinfo.IsChangeableObject)
                        {
                            ChangeName(ref data, sourceobjinfo);
                        }
                    }

                    // A copy keyed by the upper-case name of the Table data set is added after all
                    // key and name changes. With ImportToDatabase false, that copy is the whole
                    // effect and true is returned.
                    if (ExternalOutput != null)
                    {
                        KeyValuePair<string, DataSet> kvp = new KeyValuePair<string, DataSet>(data.Table.DataSetName.ToUpperInvariant(), data.Table.Copy());
                        ExternalOutput.Add(kvp);
                    }
                    if (ImportToDatabase == false)
                    {
                        return true;
                    }

                    ArrayList workingguids = new ArrayList();
                    for (int i = 0; i < data.Table.Tables[0].Rows.Count; i++)
                    {
                        DataRow row = data.Table.Tables[0].Rows[i];
                        string id = row[sourceobjinfo.PrimaryField].ToString().ToUpper();

                        // Each primary ID is handled once per import; a repeated ID in a later
                        // record is skipped and is not counted.
                        if (!m_ExistingGuid.Contains(id))
                        {
                            // Authorization objects are matched on Identifier, ignoring case. A
                            // match maps the file's ID to the existing target ID in
                            // m_SourceTransfer, so rows saved later in the same group refer to the
                            // existing object. Otherwise the object is inserted, deactivated first
                            // unless its ID is listed in TargetsObjStatic.
                            if (isAuthenticationObject)
                            {
                                string checkvalue = row[FIELD_IDENTIFIER].ToString();
                                string tablename = targetobjinfo.Table;
                                string sqlCmdStr = string.Format("select * from {0} where upper({1})=upper('{2}')", tablename, FIELD_IDENTIFIER, EscapeSqlLiteral(checkvalue));
                                using (DataSet dataTable = ReplicationTools.LoadSourceTableAsNew(TargetConnection, tablename, sqlCmdStr))
                                {
                                    if (dataTable.Tables.Count > 0 && dataTable.Tables[0].Rows.Count > 0)
                                    {
                                        string valueObject = dataTable.Tables[0].Rows[0][targetobjinfo.PrimaryField].ToString().ToUpper();
                                        m_SourceTransfer.Add(id, valueObject);
                                        m_ExistingGuid.Add(id);
                                    }
                                    else
                                    {
                                        if (!GetIsObjectStatic(id))
                                        {
                                            // Active is cleared on every row of the set, not only
                                            // the current one.
                                            foreach (DataRow row_value in data.Table.Tables[0].Rows)
                                            {
                                                row_value[FIELD_ACTIVE] = 0;
                                            }
                                        }

                                        try
                                        {
                                            // A SqlException from the insert is swallowed, and the
                                            // ID is then not recorded as handled.
                                            SaveData(data, sourceobjinfo, targetobjinfo, id);
                                            workingguids.Add(id);
                                            m_ExistingGuid.Add(id);
                                        }
                                        catch (System.Data.SqlClient.SqlException)
                                        {
                                        }//ignore it if a record with the same identifier but with a different GUID exist

                                    }
                                }
                            }
                            else
                            {
                                // An ID absent from the target is inserted under AllObjects. Under
                                // UnknownObjects, IsUnique first looks for a target row that
                                // matches on a unique field set. On a match, AddKey maps the
                                // file's ID to that row's ID for later records and nothing is
                                // inserted. Either way the ID counts as handled.
                                bool exist = ObjectExist(targetobjinfo.Table, targetobjinfo.PrimaryField, id);
                                if (!exist)
                                {
                                    bool importToSource = false;
                                    switch (m_ImportRule)
                                    {
                                        case ImportRule.AllObjects:
                                            {
                                                importToSource = false;
                                                break;
                                            }
                                        case ImportRule.UnknownObjects:
                                            {
                                                string valueObject = null;
                                                importToSource = IsUnique(row, sourceobjinfo, targetobjinfo, out valueObject);
                                                if (importToSource)
                                                {
                                                    AddKey(id, valueObject);
                                                }
                                                break;
                                            }
                                    }
                                    if (!importToSource)
                                    {
                                        SaveData(data, sourceobjinfo, targetobjinfo, id);
                                    }
                                    workingguids.Add(id);
                                    m_ExistingGuid.Add(id);
                                }
                                else
                                {
                                    // The first column of the row is taken as the object ID and
                                    // reported through the ObjectID property.
                                    m_targetObjectID = new Guid(row[0].ToString());
                                    m_ExistingGuid.Add(id);
                                    switch (m_ImportRule)
                                    {
                                        // Under AllObjects, an existing main object aborts the
                                        // whole import, and an existing dependent object is
                                        // skipped without being counted. Under UnknownObjects it
                                        // counts as handled, so the result can be true even when
                                        // nothing was written.
                                        case ImportRule.AllObjects:
                                            {
                                                if (mainObject)
                                                {
                                                    throw new ObjectAlreadyExistImportException();
                                                }
                                                continue;
                                            }
                                        case ImportRule.UnknownObjects:
                                            workingguids.Add(id);
                                            break;

                                    }
                                }
                            }
                        }
                    }
                    ret = (workingguids.Count > 0);
                }
            }
            return ret;
        }

        /// <summary>
        /// Inserts all rows of one object, identified by guidID, in dependency order: TableO, the
        /// comb row, the Table rows with their checkout rows, TableX, TableH and TableY. Before
        /// anything is written, IsDataUnique and CheckDataForFix must agree that the Table rows may
        /// be installed; otherwise nothing is written for this object.
        /// </summary>
        private void SaveData(ObjectRecords data, ObjectInfo sourceobjinfo, ObjectInfo targetobjinfo, string guidID)
        {
            bool installData = false;

            if (data.Table != null)
            {
				System.Data.DataRow[] rows = FilterData(data.Table, sourceobjinfo.PrimaryField, guidID);
                installData = IsDataUnique(rows, sourceobjinfo, targetobjinfo);
                installData = CheckDataForFix(rows, sourceobjinfo, targetobjinfo, installData);
            }

            if (installData == true)
            {
                if (data.TableO != null)
                {
                    System.Data.DataRow[] findrows = FilterData(data.TableO, sourceobjinfo.PrimaryField, guidID);
                    for (int i = 0; i < findrows.Length; i++)
                    {
                        SaveToDatabase(findrows[i], targetobjinfo.TableO,null, false);
                    }
                }

                if (data.Table != null)
                {
                    if (targetobjinfo.CombTable != null && targetobjinfo.CombField != null)
                    {
                        SaveToDatabase(guidID, targetobjinfo.CombTable, targetobjinfo.CombField);
                    }

					// Table rows with an ID column are inserted with retrieveID, so their new
					// identities are recorded for TableX, and their source IDs are collected to
					// find the TableX rows.
					System.Data.DataRow[] findrows = FilterData(data.Table, sourceobjinfo.PrimaryField, guidID);
                    ArrayList ids = new ArrayList();
                    for (int i = 0; i < findrows.Length; i++)
                    {
                        if (data.Table.Tables[0].Columns.Contains(IDENTITY_INSERT_COLUMN_ID))
                        {
                            ids.Add(Convert.ToInt64(findrows[i][IDENTITY_INSERT_COLUMN_ID]));
                            SaveToDatabase(findrows[i], targetobjinfo.Table, null, true);
                        }
                        else
                        {
                            SaveToDatabase(findrows[i], targetobjinfo.Table, null, false);
                        }
                        // A checkout row is added for each Table row whose StampStatus is set.
                        SaveCheckoutToDatabase(findrows[i], guidID, targetobjinfo.IDObject);
                    }

                    if (data.TableX != null)
                    {
                        // Only TableX rows whose ID belongs to this object's Table rows are saved.
                        // Each is saved with Table as master, so its ID is rewritten to the
                        // identity assigned in the target.
                        findrows = FilterData(data.TableX, IDENTITY_INSERT_COLUMN_ID, ids);
                        if (findrows.Length > 0)
                        {
                            // When the TableX rows have more than one column, missing extended
                            // property definitions are created on the target before the rows are
                            // inserted.
                            if (findrows[0].Table.Columns.Count > 1)
                            {
                                CreateMissingExtProp(sourceobjinfo, targetobjinfo);
                            }
                        }
                        for (int i = 0; i < findrows.Length; i++)
                        {
                            SaveToDatabase(findrows[i], targetobjinfo.TableX, targetobjinfo.Table, false);
                        }
                    }
                }
                // TableH rows are inserted with retrieveID so each source ID maps to its new
                // identity under TableH's name, and TableY rows then use TableH as their master.
                if (data.TableH != null)
                {
					System.Data.DataRow[] findrows = FilterData(data.TableH, sourceobjinfo.PrimaryField, guidID);
                    if (findrows.Length > 0)
                    {
                        ArrayList ids = new ArrayList();
                        for (int i = 0; i < findrows.Length; i++)
                        {
                            if (data.Table.Tables[0].Columns.Contains(IDENTITY_INSERT_COLUMN_ID))
                            {
                                ids.Add(Convert.ToInt64(findrows[i][IDENTITY_INSERT_COLUMN_ID]));
                            }
                            SaveToDatabase(findrows[i], targetobjinfo.TableH, null, true);
                        }
                        if (data.TableY != null)
                        {
                            findrows = FilterData(data.TableY, IDENTITY_INSERT_COLUMN_ID, ids);
                            for (int i = 0; i < findrows.Length; i++)
                            {
                                SaveToDatabase(findrows[i], targetobjinfo.TableY, targetobjinfo.TableH, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Special handling for ReportingFolder. It records the folder's IDModel in m_UCParentID
        /// and, when the rows are not unique or have no name, renames them to "Folder{n}" until
        /// IsDataUnique accepts them; the renamed rows are then always installed. Example:
        /// "Folder0" is already registered in this import, so folderIndex becomes 1, and "Folder1"
        /// is registered and returned as installable. Other objects keep the result they were
        /// given.
        /// </summary>
        private bool CheckDataForFix(DataRow[] rows, ObjectInfo sourceobjinfo, ObjectInfo targetobjinfo, bool install)
        {
            if (sourceobjinfo.ObjectName == "ReportingFolder" && rows.Length > 0)
            {
                m_UCParentID = rows[0][FIELD_IDMODEL].ToString();
                if (install == false || string.IsNullOrEmpty(rows[0][FIELD_NAME].ToString()))
                {
                    while (true)
                    {
                        string name = "Folder" + folderIndex.ToString();
                        for (int i = 0; i < rows.Length; i++)
                        {
                            rows[i][FIELD_NAME] = name;
                        }
                        if (IsDataUnique(rows, sourceobjinfo, targetobjinfo))
                        {
                            return true;
                        }
                        folderIndex++;
                    }
                }
            }
            return install;
        }

        /// <summary>
        /// Builds the key for one unique field set as the object name, then delimiter, field name,
        /// delimiter and value for each field, and finally the StampStatus state. Example: type Doc
        /// with field Name "R1" and status 0 gives "Doc|Name|R1|StampStatus|False". A missing
        /// UCParentID field adds m_UCParentID without a field name. Any other missing field gives
        /// an empty string, which callers ignore.
        /// </summary>
        private string GenerateUniqueString(DataRow row, ObjectInfo sourceobjinfo, ObjectUniqueInfo sourceobjuniqueinfo)
        {
            StringBuilder uniqueString = new StringBuilder();
            uniqueString.Append(sourceobjinfo.ObjectName);
            for (int i = 0; i < sourceobjuniqueinfo.Fields.Count; i++)
            {
                string fieldname = sourceobjuniqueinfo.Fields[i];
                uniqueString.Append(DELIMITER);
                if (row.Table.Columns.Contains(fieldname))
                {
                    uniqueString.Append(fieldname);
                    uniqueString.Append(DELIMITER);
                    uniqueString.Append(row[fieldname].ToString());
                }
                else
                {
                    if (fieldname == FIELD_UCPARENTID || fieldname == FIELD_UCPARENTID.ToUpper())
                    {
                        if (m_UCParentID.Length > 0)
                        {
                            uniqueString.Append(m_UCParentID);
                            continue;
                        }
                    }
                    return string.Empty;
                }
            }

            if (row.Table.Columns.Contains(FIELD_STAMPSTATUS))
            {
                uniqueString.Append(DELIMITER);
                int flagCheckout = Convert.ToInt16(row[FIELD_STAMPSTATUS]);
                // Status 0 and 3 count as not set, matching how AddRecord derives StampConstraint.
                bool checktout = flagCheckout != 0 && flagCheckout != 3;
                uniqueString.Append(FIELD_STAMPSTATUS);
                uniqueString.Append(DELIMITER);
                uniqueString.Append(checktout.ToString());
            }

            return uniqueString.ToString();
        }

        /// <summary>
        /// Checks the rows against unique keys already taken within this import only; the target
        /// database is not consulted. All keys of all rows are checked before any is registered, so
        /// a rejected set leaves m_UniqueImport unchanged. With no unique field sets defined for
        /// the type, the rows are always unique.
        /// </summary>
        private bool IsDataUnique(DataRow[] rows, ObjectInfo sourceobjinfo, ObjectInfo targetobjinfo)
        {
            bool success = true;
            ObjectUniqueInfo[] objuniqueinfoList = GetObjectUniqueInfo(sourceobjinfo.IDObject);
            if (objuniqueinfoList.Length > 0)
            {
                ArrayList uniquestring = new ArrayList();

                for (int i = 0; i < rows.Length; i++)
                {
                    for (int j = 0; j < objuniqueinfoList.Length; j++)
                    {
                        string row = GenerateUniqueString(rows[i], targetobjinfo, objuniqueinfoList[j]);
                        if (!string.IsNullOrEmpty(row))
                        {
                            if (m_UniqueImport.ContainsKey(row))
                            {
                                success = false;
                            }
                            else
                            {
                                uniquestring.Add(row);
                            }
                        }
                    }
                }

                if (success == true)
                {
                    for (int i = 0; i < uniquestring.Count; i++)
                    {
                        m_UniqueImport.Add((string)uniquestring[i], null);
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Looks in the target for a row that matches the file row on any unique field set of the
        /// type. Each set becomes an AND of equality tests, with "is null" for null values, and
        /// values of reference fields in upper case, for example "(Name='X') AND (IDParent='ABC')".
        /// The first set that finds a row returns true, with that row's primary key in newID.
        /// </summary>
        private bool IsUnique(DataRow row, ObjectInfo sourceobjinfo, ObjectInfo targetobjinfo, out string newID)
        {
            newID = null;
            bool success = false;
            ObjectUniqueInfo[] objuniqueinfoList = GetObjectUniqueInfo(targetobjinfo.IDObject);

            for (int j = 0; j < objuniqueinfoList.Length; j++)
            {
                StringBuilder uniqueString = new StringBuilder();
                for (int k = 0; k < objuniqueinfoList[j].Fields.Count; k++)
                {
                    string fieldname = objuniqueinfoList[j].Fields[k];
                    if (k != 0)
                    {
                        uniqueString.Append(" AND ");
                    }
                    object val = row[fieldname];
                    if (val is DBNull)
                    {
                        uniqueString.Append(string.Format("({0} is null)", fieldname));
                    }
                    else
                    {
                        // Reference fields hold IDs, which are stored and compared in upper case.
                        var referenceInfos = GetObjectRefInfo(targetobjinfo.ObjectName, fieldname, ReferenceType.All);
                        if (referenceInfos.Length > 0)
                        {
                            uniqueString.Append(string.Format("({0}='{1}')", fieldname, EscapeSqlLiteral(val.ToString().ToUpper())));
                        }
                        else
                        {
                            uniqueString.Append(string.Format("({0}='{1}')", fieldname, EscapeSqlLiteral(val.ToString())));
                        }
                    }
                }
                string sqlCmdStr = string.Format("select {0} from {1} where {2}", targetobjinfo.PrimaryField, targetobjinfo.Table, uniqueString.ToString());

                using (DataSet dataTable = ReplicationTools.LoadSourceTableAsNew(TargetConnection, targetobjinfo.Table, sqlCmdStr))
                {
                    if ((dataTable != null) && (dataTable.Tables.Count > 0) && (dataTable.Tables[0].Rows.Count > 0))
                    {
                        success = true;

                        newID = dataTable.Tables[0].Rows[0][targetobjinfo.PrimaryField].ToString();
                        break;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Once per object type, creates on the target every extended property the source defines
        /// and the target lacks, matching on ExtFieldName.
        /// </summary>
        private void CreateMissingExtProp(ObjectInfo sourceobjinfo, ObjectInfo targetobjinfo)
        {
            if (sourceobjinfo != null && targetobjinfo != null)
            {
                string objectName = sourceobjinfo.ObjectName;
                if (!m_ExtPropObject.Contains(objectName))
                {
                    ObjectExtPropInfo[] sourceExtProps = GetObjectExtPropInfo(ObjectInfoType.Source, objectName);
                    ObjectExtPropInfo[] targetExtProps = GetObjectExtPropInfo(ObjectInfoType.Target, objectName);

                    for (int i = 0; i < sourceExtProps.Length; i++)
                    {
                        bool findMissingExtProp = false;
                        for (int j = 0; j < targetExtProps.Length; j++)
                        {
                            if (sourceExtProps[i].ExtFieldName == targetExtProps[j].ExtFieldName)
                            {
                                findMissingExtProp = true;
                                break;
                            }
                        }
                        if (!findMissingExtProp)
                        {
                            TargetConnection.CreateExtendedProperty(new Guid(sourceExtProps[i].IDObject), sourceExtProps[i].ExtFieldName, sourceExtProps[i].DataTypeName, sourceExtProps[i].ExtPropName, sourceExtProps[i].ExtPropDescription);
                        }
                    }

                    m_ExtPropObject.Add(objectName);
                }
            }
        }
        #region Properties



        /// <summary>
        /// Gets the objectid of the imported object
        /// </summary>
        public Guid ObjectID
        {
            // After an export this holds the exported ID. After an import it holds the ID of the
            // last row SaveData found already present in the target; otherwise it keeps its
            // previous value.
            get
            {
                return m_targetObjectID;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating if data should be stored in database.
        /// </summary>
        public bool ImportToDatabase
        {
            // When false, SaveData stops after copying the prepared data to ExternalOutput, and no
            // rows are written.
            get;
            set;
        }

        /// <summary>
        /// During an import this property can be set to a list of DataSets (one for each database table).
        /// To access the data for a specific table, e.g. cos.tCurr, you can get the proper DataSet with:
        /// KeyValuePair&lt;DataSet&gt; k = List.Find(delegate (KeyValuePair&lt;DataSet&gt; kvp) { return kvp.key.EndsWith("CURR");});
        /// </summary>
        public List<KeyValuePair<String, DataSet>> ExternalOutput { get; set; }

        #endregion

        #region Progressbar

        /// <summary>
        /// Advances one step and stretches the scale so the bar never reaches its end early. With
        /// m_max 1000, step 901 gives 901 + 100 &gt; 1000, so m_max becomes 2000 and the bar drops
        /// to about 45%.
        /// </summary>
        private void FireProgress()
        {
            m_current++;
            if (m_current + m_max / 10 > m_max)
            {
                m_max += 1000;
            }
            FireTransferProgress(this, m_Progress, m_current, m_max);
        }

        /// <summary>
        /// Passes a decoded ExternalData payload to subscribers through the base class event
        /// helper.
        /// </summary>
        private void FireExternalData(string externalDataType, object externalData)
        {
            FireProcessExternalData(this, externalDataType, externalData);
        }
        #endregion

        #region utility

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL or DataTable filter
        /// literal; for example it's becomes it''s. A null value stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// True only when the first table of the set exists and has at least one row.
        /// </summary>
        private bool ContainsData(DataSet data)
        {
            if (data != null && data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

		/// <summary>
		/// Returns the rows of the first table whose field equals ID, compared as a quoted literal,
		/// or an empty array when there is no table.
		/// </summary>
		private System.Data.DataRow[] FilterData(System.Data.DataSet dataset, string fieldName, string ID)
		{
			if (dataset != null && dataset.Tables.Count > 0)
			{
				System.Data.DataRow[] foundRows = dataset.Tables[0].Select(string.Format("{0}='{1}'", fieldName, ID));
                return foundRows;
            }
            return new DataRow[0];
        }

		/// <summary>
		/// Selects rows whose field is in the list, joined unquoted, for example "ID in (42,43)",
		/// which suits the integer identity column it is used with.
		/// </summary>
		private System.Data.DataRow[] FilterData(System.Data.DataSet dataset, string fieldName, System.Collections.ArrayList list)
		{
			if (dataset != null && dataset.Tables.Count > 0)
			{
				StringBuilder ids = new StringBuilder();
				for (int i = 0; i < list.Count; i++)
				{
					if (i > 0)
					{
						ids.Append(",");
					}
					ids.Append(list[i].ToString());
				}

				System.Data.DataRow[] foundRows = dataset.Tables[0].Select(string.Format("{0} in ({1})", fieldName, ids.ToString()));
				return foundRows;
			}
			return new System.Data.DataRow[0];
		}

        /// <summary>
        /// Finds the single TableInfo row whose name column, such as Name or NameO, equals
        /// tableName in upper case, and returns its paired CS column. Zero or several matches give
        /// an empty string, which SaveToDatabase treats as nothing to write.
        /// </summary>
        private string GetTargetTableName(TableType tableType, string tableName)
        {
            string ret = string.Empty;
            string tableField = string.Empty;
            string CSField = string.Empty;
            switch (tableType)
            {
                case TableType.Table:
                    CSField = FIELD_NAME;
                    tableField = "NameCS";
                    break;
                case TableType.TableO:
                    CSField = "NameO";
                    tableField = "NameOCS";
                    break;
                case TableType.TableX:
                    CSField = "NameX";
                    tableField = "NameXCS";
                    break;
                case TableType.TableH:
                    CSField = "NameH";
                    tableField = "NameHCS";
                    break;
                case TableType.TableY:
                    CSField = "NameY";
                    tableField = "NameYCS";
                    break;
            }
            string filterString = string.Format("{0}='{1}'", CSField, tableName.ToUpper());
			System.Data.DataRow[] found = WorkingSet.Tables["TableInfo"].Select(filterString);
            if (found.Length == 1)
            {
                ret = found[0][tableField].ToString();
            }
            return ret;
        }

        /// <summary>
        /// Asks the chosen connection for the property flagged IsName on the object type. Any
        /// failure or missing row gives an empty string, which matches no column in ChangeName.
        /// </summary>
        private string GetNameField(ObjectInfoType sourceInfo, string objectType)
        {
            string ret = string.Empty;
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
                    using (IDbCommand dC = conn.CreateCommand())
                    {
                        string sqlCmdStr = string.Format("select p.Name from sObjType o,sObjProp p where o.IDObjType=p.IDObjType and p.IsName = '1' and o.Name = '{0}'", EscapeSqlLiteral(objectType));
                        dC.CommandText = sqlCmdStr;
                        object retobj = dC.ExecuteScalar();
                        if (retobj != null)
                        {
                            ret = retobj.ToString();
                        }
                    }
                }
                catch (Exception exp)
                {
                    string exceptionMsg = exp.Message;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the metadata of objectType from the source or target ObjectInfo table. It
        /// returns null when there is not exactly one match or when the type is in
        /// NotExportedObjects, and every caller then skips the object.
        /// </summary>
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
			System.Data.DataRow[] found = WorkingSet.Tables[tableName].Select(string.Format("ObjName='{0}'", objectType));
            if (found.Length == 1)
            {
                ObjectInfo objInfo = new ObjectInfo(found[0]);

                if (NotExportedObjects.Contains(objInfo.ObjectName.ToUpperInvariant()) == false)
                    return objInfo;
            }
            return null;
        }

        /// <summary>
        /// Returns the extended property definitions of objectType from the source or target table,
        /// ordered by ExtFieldName.
        /// </summary>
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
            string findStatement = string.Format("ObjName='{0}'", objectType);
			System.Data.DataRow[] found = WorkingSet.Tables[tableName].Select(findStatement, "ExtFieldName Asc");
            ObjectExtPropInfo[] ret = new ObjectExtPropInfo[found.Length];
            for (int i = 0; i < found.Length; i++)
            {
                ret[i] = new ObjectExtPropInfo(found[i]);
            }
            return ret;
        }

        /// <summary>
        /// Returns the child types of objectType ordered by SortOrder. When the first entry's
        /// object name is AuthorizationObject the list is emptied, so authorization objects never
        /// export or import children.
        /// </summary>
        private ObjectChildInfo[] GetObjectChildInfo(string objectType)
        {
            string findStatement = string.Format("ObjName='{0}'", objectType);
            DataRow[] found = WorkingSet.Tables[TABLE_OBJECTCHILDINFO].Select(findStatement, "SortOrder Asc");
            ObjectChildInfo[] ret = new ObjectChildInfo[found.Length];
            for (int i = 0; i < found.Length; i++)
            {
                ret[i] = new ObjectChildInfo(found[i]);
            }
            if (ret.Length > 0 && ret[0].ObjectName.ToUpper() == "AUTHORIZATIONOBJECT")
            {
                ret = new ObjectChildInfo[0];
            }
            return ret;
        }

        /// <summary>
        /// Same lookup keyed by the type's ID instead of its name.
        /// </summary>
        private ObjectChildInfo[] GetObjectChildInfo(Guid objectID) 
        {
            string findStatement = string.Format("IDObjType='{0}'", objectID.ToString().ToUpper());
            DataRow[] found = WorkingSet.Tables[TABLE_OBJECTCHILDINFO].Select(findStatement, "SortOrder Asc");
            ObjectChildInfo[] ret = new ObjectChildInfo[found.Length];
            for (int i = 0; i < found.Length; i++)
            {
                ret[i] = new ObjectChildInfo(found[i]);
            }
            if (ret.Length > 0 && ret[0].ObjectName.ToUpper() == "AUTHORIZATIONOBJECT")
            {
                ret = new ObjectChildInfo[0];
            }
            return ret;
        }

        /// <summary>
        /// Get all the references to "objectType:refType".
        /// </summary>
        /// <param name="objectType">Object type you are interested in.</param>
        /// <param name="refType">"All": Get all the references to "objectType".
        /// "PK": Get all references to "objectType" via the PK field.
        /// "Parent": Get all references to "objectType" from its parent objects (e.g. it's only called ones for an objecttype in a single import as the object can only have one parent).
        /// "Others": Get all references to "objectType" which is not a PK field or a parent reference.</param>
        /// <returns>Array of ObjectRefInfo containing references to the specified objectType.</returns>
        private ObjectRefInfo[] GetObjectRefInfo(string objectType, ReferenceType refType)
        {
            // Builds a DataTable filter on the string flags PK and IsParent. An unknown value
            // yields "0=1", which matches nothing.
            string findStatement = string.Empty;
            switch (refType)
            {
                case ReferenceType.All:
                    findStatement = string.Format("ObjName='{0}'", objectType);
                    break;
                case ReferenceType.PK:
                    findStatement = string.Format("ObjName='{0}' AND PK='1'", objectType);
                    break;
                case ReferenceType.Parent:
                    findStatement = string.Format("ObjName='{0}' AND IsParent='1'", objectType);
                    break;
                case ReferenceType.Others:
                    findStatement = string.Format("ObjName='{0}' AND PK='0' AND IsParent='0'", objectType);
                    break;
                case ReferenceType.OthersAndParent:
                    findStatement = string.Format("ObjName='{0}' AND PK='0'", objectType);
                    break;
                default:
                    findStatement = "0=1";
                    break;
            }
            DataRow[] found = WorkingSet.Tables[TABLE_OBJECTREFINFO].Select(findStatement);

            List<ObjectRefInfo> fList = new List<ObjectRefInfo>();
            for (int i = 0; i < found.Length; i++)
            {
                ObjectRefInfo returnedRef = new ObjectRefInfo(found[i]);
                // References to NotExportedObjects types are dropped, so those types are never
                // followed.
                if (NotExportedObjects.Contains(returnedRef.RefObjectName.ToUpperInvariant()) == false)
                {
                    fList.Add(returnedRef);
                }
            }
            ObjectRefInfo[] ret = fList.ToArray();
            return ret;
        }

        /// <summary>
        /// Same filters, narrowed to a single field of the object; IsUnique uses it to tell whether
        /// a unique field is a reference.
        /// </summary>
        private ObjectRefInfo[] GetObjectRefInfo(string objectName, string fieldName, ReferenceType refType)
        {
            string findStatement = string.Empty;
            switch (refType)
            {
                case ReferenceType.All:
                    findStatement = string.Format("ObjName='{0}' AND FieldName='{1}'", objectName, fieldName);
                    break;
                case ReferenceType.PK:
                    findStatement = string.Format("ObjName='{0}' AND FieldName='{1}' AND PK='1'", objectName, fieldName);
                    break;
                case ReferenceType.Parent:
                    findStatement = string.Format("ObjName='{0}' AND FieldName='{1}' AND IsParent='1'", objectName, fieldName);
                    break;
                case ReferenceType.Others:
                    findStatement = string.Format("ObjName='{0}' AND FieldName='{1}' AND PK='0' AND IsParent='0'", objectName, fieldName);
                    break;
                case ReferenceType.OthersAndParent:
                    findStatement = string.Format("ObjName='{0}' AND FieldName='{1}' AND PK='0'", objectName, fieldName);
                    break;
                default:
                    findStatement = "0=1";
                    break;
            }
            DataRow[] found = WorkingSet.Tables[TABLE_OBJECTREFINFO].Select(findStatement);

            List<ObjectRefInfo> fList = new List<ObjectRefInfo>();
            for (int i = 0; i < found.Length; i++)
            {
                ObjectRefInfo returnedRef = new ObjectRefInfo(found[i]);
                if (NotExportedObjects.Contains(returnedRef.RefObjectName.ToUpperInvariant()) == false)
                {
                    fList.Add(returnedRef);
                }
            }
            ObjectRefInfo[] ret = fList.ToArray();

            return ret;
        }

        /// <summary>
        /// Groups the target's unique field rows for a type by their order, 1 to 3, into one
        /// ObjectUniqueInfo per order. The result runs from order 1 to the highest order present;
        /// for example, rows of orders 1 and 2 give two groups.
        /// </summary>
        private ObjectUniqueInfo[] GetObjectUniqueInfo(string objectID)
        {
            string findStatement = string.Format("IDObjType='{0}'", objectID.ToUpper());
            DataRow[] found = WorkingSet.Tables[TABLE_TARGETOBJECTUNIQUEINFO].Select(findStatement, string.Empty);
            int wheremaxvalue = 0;
            ObjectUniqueInfo[] tmpans = new ObjectUniqueInfo[3];
            for (int i = 1; i <= 3; i++)
            {
                for (int j = 0; j < found.Length; j++)
                {
                    if (ObjectUniqueInfo.IsOrder(found[j], i))
                    {
                        if (tmpans[i - 1] == null)
                        {
                            wheremaxvalue = i;
                            tmpans[i - 1] = new ObjectUniqueInfo(found[j], i);
                        }
                        else
                        {
                            tmpans[i - 1].AddField(found[j]);
                        }
                    }
                }
            }
            ObjectUniqueInfo[] ret = new ObjectUniqueInfo[wheremaxvalue];
            if (wheremaxvalue > 0)
            {
                Array.Copy(tmpans, ret, wheremaxvalue);
            }
            return ret;
        }

        /// <summary>
        /// True when the target's TargetsObjStatic table lists the ID.
        /// </summary>
        private bool GetIsObjectStatic(string objectID)
        {
            string findStatement = string.Format("IDObject='{0}'", objectID.ToUpper());
            DataRow[] found = WorkingSet.Tables[TABLE_TARGETSOBJSTATIC].Select(findStatement, string.Empty);

            return found.Length > 0;
        }

        /// <summary>
        /// Linear search of all source sObjInitial rows for an upper-case IDObject; returns null
        /// when none matches.
        /// </summary>
        private System.Data.DataRow GetObjectInitialRaw(string objectID)
        {
            foreach (System.Data.DataRow row in dsAllObjInitial.Tables[0].Rows)
            {
                string id = row[FIELD_IDOBJECT].ToString().ToUpper();
                if (objectID == id)
                {
                    return row;
                }
            }
            return null;
        }
        #endregion

        #region Read write to streams
        /// <summary>
        /// Writes a tag with no payload, used for the Start, Fini and End markers and the
        /// AuthorizationObject flag.
        /// </summary>
        private void SaveData(DataType dataType, BinaryWriter binarywriter)
        {
            binarywriter.Write((int)dataType);
        }

        /// <summary>
        /// Reads the next tag. At the end of the stream ReadInt32 throws EndOfStreamException,
        /// which is how LoadObject detects the end of the file; unknown values reach the default
        /// case of the readers and are ignored.
        /// </summary>
        private DataType LoadType(BinaryReader binaryreader)
        {
            Int32 tzero = binaryreader.ReadInt32();
            DataType dtype = (DataType)tzero;
            return dtype;
        }

        /// <summary>
        /// Writes the tag, the list's type name, a count, and each item in its own SaveData format;
        /// LoadExternalObjectData uses the type name to pick the matching reader.
        /// </summary>
        private void SaveData(DataType dataType, List<ObjectData> objects, BinaryWriter binarywriter)
        {
            binarywriter.Write((int)dataType);
            string type = objects.GetType().ToString();
            binarywriter.Write(type);
            int count = objects.Count;
            binarywriter.Write(count);
            for (int i = 0; i < count; i++)
            {
                objects[i].SaveData(binarywriter);
            }
        }

        /// <summary>
        /// String array variant: tag, type name, count, then each string length-prefixed by
        /// BinaryWriter.
        /// </summary>
        private void SaveData(DataType dataType, string[] objects, BinaryWriter binarywriter)
        {
            binarywriter.Write((int)dataType);
            string type = objects.GetType().ToString();
            binarywriter.Write(type);
            int count = objects.Length;
            binarywriter.Write(count);
            for (int i = 0; i < count; i++)
            {
                binarywriter.Write(objects[i]);
            }
        }

        /// <summary>
        /// Reads a count followed by that many length-prefixed strings.
        /// </summary>
        private string[] LoadStrings(BinaryReader binaryreader)
        {
            int count = binaryreader.ReadInt32();
            string[] strings = new string[count];
            for (int i = 0; i < count; i++)
            {
                strings[i] = binaryreader.ReadString();
            }
            return strings;
        }

        private List<ObjectData> LoadObjectDatas(BinaryReader binaryreader)
        {
            List<ObjectData> objects = new List<ObjectData>();
            int count = binaryreader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                ObjectData od = new ObjectData();
                od.LoadData(binaryreader);
                objects.Add(od);
            }
            return objects;
        }

        /// <summary>
        /// Writes the tag followed by a length-prefixed string, which LoadString reads back.
        /// </summary>
        private void SaveData(DataType dataType, string text, BinaryWriter binarywriter)
        {
            binarywriter.Write((int)dataType);
            binarywriter.Write(text);
        }

        private string LoadString(BinaryReader binaryreader)
        {
            string ret = binaryreader.ReadString();

            return ret;

        }

        /// <summary>
        /// Writes the tag, the byte length of the data set serialized as XML with schema, and the
        /// bytes themselves, copied in blocks no larger than the stream's MaximumBuffersize.
        /// Writing the schema lets LoadDataSet rebuild column types such as Guid and identity
        /// columns.
        /// </summary>
        private void SaveData(DataType dataType, DataSet ds, BinaryWriter binarywriter)
        {
            binarywriter.Write((int)dataType);
            using (LargeMemoryStream ms = new LargeMemoryStream())
            {
                ds.WriteXml(ms, XmlWriteMode.WriteSchema);
                Int32 size = (Int32)ms.Length;
                binarywriter.Write(size);
                ms.Seek(0, SeekOrigin.Begin);

                int length = size;
                int blockSize = (int)ms.MaximumBuffersize;
                if (length < blockSize)
                {
                    blockSize = length;
                }
                byte[] buffer = new byte[blockSize];

                while (length > 0)
                {
                    int readbytes = blockSize;
                    if (readbytes > length)
                    {
                        readbytes = length;
                    }
                    ms.Read(buffer, 0, readbytes);
                    binarywriter.Write(buffer, 0, readbytes);

                    length = length - readbytes;
                }
            }
        }

        /// <summary>
        /// Reads the byte length and then the XML in blocks of the same size as when writing, and
        /// rebuilds the data set with its schema.
        /// </summary>
        private DataSet LoadDataSet(BinaryReader binaryreader)
        {
            DataSet ret = new DataSet();
            int size = binaryreader.ReadInt32();
            using (LargeMemoryStream ms = new LargeMemoryStream())
            {
                int length = size;
                int blockSize = (int)ms.MaximumBuffersize;
                if (length < blockSize)
                {
                    blockSize = length;
                }
                byte[] buffer = new byte[blockSize];
                while (length > 0)
                {
                    int readbytes = blockSize;
                    if (readbytes > length)
                    {
                        readbytes = length;
                    }
                    buffer = binaryreader.ReadBytes(readbytes);
                    ms.Write(buffer, 0, readbytes);

                    length = length - readbytes;
                }

                ms.Position = 0;
                ret.ReadXml(ms, XmlReadMode.ReadSchema);
            }
            return ret;
        }

        /// <summary>
        /// Writes the tag, a count and each string; LoadStringCollection reads the same layout.
        /// </summary>
        private void SaveData(DataType dataType, StringCollection coll, BinaryWriter binarywriter)
        {
            binarywriter.Write((int)dataType);
            int count = coll.Count;
            binarywriter.Write(count);
            for (int i = 0; i < coll.Count; i++)
            {
                binarywriter.Write(coll[i]);
            }
        }

        private StringCollection LoadStringCollection(BinaryReader binaryreader)
        {
            StringCollection ret = new StringCollection();
            int count = binaryreader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string str = binaryreader.ReadString();
                ret.Add(str);
            }
            return ret;
        }

        /// <summary>
        /// Writes the tag, a count and then key and value strings in sorted key order. Both keys
        /// and values must be strings, as the casts require.
        /// </summary>
        private void SaveData(DataType dataType, SortedList list, BinaryWriter binarywriter)
        {
            binarywriter.Write((int)dataType);
            int count = list.Count;
            binarywriter.Write(count);
            for (int i = 0; i < list.Count; i++)
            {
                binarywriter.Write((string)list.GetKey(i));
                binarywriter.Write((string)list.GetByIndex(i));
            }
        }

        private SortedList LoadSortedList(BinaryReader binaryreader)
        {
            SortedList ret = new SortedList();
            int count = binaryreader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string key = binaryreader.ReadString();
                string value = binaryreader.ReadString();
                // SortedList.Add throws on a repeated key; the exporter wrote each key once.
                ret.Add(key, value);
            }
            return ret;
        }
        #endregion
    }
}
