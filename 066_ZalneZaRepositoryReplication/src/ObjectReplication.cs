/*
 * Exports repository objects into a tagged binary stream and imports such a stream into a target
 * database, together with each object's parents, referenced objects, stamp-actor users, child
 * objects and sObjInitial rows. A separate audit stream carries the whole sAudit and sAuditEx
 * tables. Export must begin with StartExport, which writes the header, version and database-info
 * records; SaveObject, SaveObjects and SaveAudit then append records, and Clear closes both
 * writers. Import checks header and version, replaces WorkingSet with the file's info tables plus
 * target info tables, checks database versions, and then LoadObject walks the tags, handing nested
 * blocks to LoadChildObject and LoadReferenceObject. Collections such as m_sOID, m_ParentOID,
 * m_mUserGuid, m_GuidTransfer, m_SourceTransfer, m_IDTransfer and m_UniqueImport carry
 * deduplication and old-to-new ID mappings across one whole run, and only Clear resets them.
 */
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Resources;
using ZalneZa.Log;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Replication;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using ZalneZa.Repository.Contracts;

namespace ZalneZa.Repository.Replication
{
    /// <summary>
    /// Object export/import functions
    /// </summary>
    internal sealed class ObjectReplication : ReplicationBase
    {
        #region Objektdeklarationen

        /// <summary>
        /// Export writes these header and version strings at the start of the object stream and of
        /// the audit stream. Import rejects a stream unless its header and version match exactly,
        /// so changing any of these values makes files written with the old value unreadable.
        /// </summary>
        private const string STREAM_HEADER = "COS-ObjectExport";
        private const string STREAM_VERSION = "0001";
        private const string STREAM_AUDIT_HEADER = "COS-ObjectExport-Audit";
        private const string STREAM_AUDIT_VERSION = "0001";

        /// <summary>
        /// A table that has a column named ID is treated as an identity table. SaveToDatabase
        /// chooses a target ID for it, and AddRecord writes that ID into the column in place of the
        /// source value.
        /// </summary>
        private const string IDENTITY_INSERT_COLUMN_ID = "ID";
        private const string IDENTITY_INSERT_COLUMN_INT64 = "Int64";

        /// <summary>
        /// Compared with the IDTableType column of TableInfo in GetReferencedObjectDefaultValue. A
        /// referenced table whose type equals this ID is treated as an enumeration table, and one
        /// of its rows then supplies a default value for a missing column.
        /// </summary>
        private readonly ObjectId EnumTypeObjectId = new ObjectId("E489B5CB-D861-4003-A79C-E917491DF1FD");

        /// <summary>
        /// These are names of DataTables inside WorkingSet. The source variants of ObjectInfo,
        /// TableInfo and ObjectExtInfo use the same string as the plain name. Lookups for the
        /// source side therefore read the tables that came from the source connection or the import
        /// file, and lookups for the target side read the Target-prefixed tables.
        /// </summary>
        private const string TABLE_OBJECTINFO = "ObjectInfo";
        private const string TABLE_SOURCEOBJECTINFO = "ObjectInfo";
        private const string TABLE_TARGETOBJECTINFO = "TargetObjectInfo";
        private const string TABLE_TABLEINFO = "TableInfo";
        private const string TABLE_SOURCETABLEINFO = "TableInfo";
        private const string TABLE_TARGETTABLEINFO = "TargetTableInfo";
        private const string TABLE_OBJECTEXTPROPINFO = "ObjectExtInfo";
        private const string TABLE_SOURCEOBJECTEXTPROPINFO = "ObjectExtInfo";
        private const string TABLE_TARGETOBJECTEXTPROPINFO = "TargetObjectExtInfo";
        private const string TABLE_OBJECTCHILDINFO = "ObjectChildInfo";
        private const string TABLE_OBJECTREFINFO = "ObjectRefInfo";
        private const string TABLE_TARGETOBJECTREFINFO = "TargetObjectRefInfo";
        private const string TABLE_OBJECTUNIQUEINFO = "ObjectUniqueInfo";
        private const string TABLE_TARGETOBJECTUNIQUEINFO = "TargetObjectUniqueInfo";
        private const string TABLE_SOBJSTATIC = "sObjStatic";
        private const string TABLE_TARGETSOBJSTATIC = "TargetsObjStatic";
        private const string TABLE_CHECKOUT = "sCheckout";
        private const string TABLE_CUSER = "cUser";
        private const string TABLE_CAUTHOBJ = "cAuthObj";

        /// <summary>
        /// These object type names are passed to GetObjectInfo by the public listing methods. Each
        /// must match exactly one ObjName value in the ObjectInfo table for the lookup to return an
        /// info object.
        /// </summary>
        private const string OBJTYPE_AUTHOBJ = "AuthorizationObject";
        private const string OBJTYPE_SSOROLE = "SsoRole";
        private const string OBJTYPE_REPOSITORYROLE = "RepositoryRole";
        private const string OBJTYPE_MANUALUSER = "SsoManualUser";
        private const string OBJTYPE_MANUALGROUP = "SsoManualGroup";
        private const string OBJTYPE_CUSTOMUSER = "SsoCustomUser";
        private const string OBJTYPE_CUSTOMGROUP = "SsoCustomGroup";
        private const string OBJTYPE_PROJECT = "Project";
        private const string OBJTYPE_SSOPROVIDER = "SsoProvider";

        /// <summary>
        /// These are column names read from exported rows. StampConstraint and UCParentID are also
        /// compared in upper case, because AddRecord meets them in target schemas under either
        /// spelling.
        /// </summary>
        private const string FIELD_STAMPACTOR = "StampActor";
        private const string FIELD_STAMPSTATUS = "StampStatus";
        private const string FIELD_STAMPCONSTRAINT = "StampConstraint";
        private const string FIELD_NAME = "Name";
        private const string FIELD_IDUSER = "IDUser";
        private const string FIELD_IDENTIFIER = "Identifier";
        private const string FIELD_ACTIVE = "Active";
        private const string FIELD_IDOBJECT = "IDObject";
        private const string FIELD_IDMODEL = "IDModel";
        private const string FIELD_UCPARENTID = "UCParentID";

        /// <summary>
        /// Separator placed between the object name, the field names and the values in the keys
        /// built by GenerateUniqueString.
        /// </summary>
        private const string DELIMITER = "|";

        /// <summary>
        /// AddAuditRecord handles these audit columns specially. IDAuditEx receives the row ID
        /// handed out by the target connection, IDAudit always gets a fresh GUID, and an empty User
        /// value is replaced by a placeholder.
        /// </summary>
        private const string IDENTITY_AUDITEX_ID_COLUMN = "IDAuditEx";
        private const string IDENTITY_AUDIT_ID_COLUMN = "IDAudit";
        private const string AUDIT_USER_COLUMN = "User";

        /// <summary>
        /// GetObjectInfo and both GetObjectRefInfo overloads compare against this list in upper
        /// case. An object type in the list is reported as unknown, and references to it are
        /// dropped, so it is never followed on export or on import.
        /// </summary>
        private static readonly List<string> NotExportedObjects = new List<string> { "PERMISSION", "SSOPERMISSION", "SETTING" };

        #endregion

        /// <summary>
        /// Initializes sObjInitial data
        /// </summary>
        private void InitializeObjInitial()
        {
            // Loads the whole sObjInitial table from the source into dsAllObjInitial.
            // SaveChildObject later copies the rows of exported objects from it into
            // dsUsedObjInitial, and SaveObject writes that set after each top-level object.
            string selectstatement = string.Format("select * from {0}", "sObjInitial");
            dsAllObjInitial = new DataSet();
            using (IDataAdapterProxy da = SourceConnection.GetDataAdapter(selectstatement))
            {
                da.MissingSchemaAction = MissingSchemaAction.Add;
                da.Fill(dsAllObjInitial, "sObjInitial");
            }
            // Clone copies only the schema, so ImportRow in SaveChildObject has an empty table
            // with matching columns to receive rows. Because SaveObject calls this method for
            // every object, the used set starts empty for each top-level object.
            dsUsedObjInitial = dsAllObjInitial.Clone();
        }

        private DataSet dsAllObjInitial = new DataSet();
        private DataSet dsUsedObjInitial = new DataSet();
        /// <summary>
        /// Returns the ID of an object that SaveData found already present in the target during
        /// import. It stays empty when every object was new, and Clear does not reset it, so the
        /// value from an earlier import remains until a new match is found.
        /// </summary>
        public ObjectId ObjectID
        {
            get
            {
                return m_targetObjectID;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether data is imported into the database.
        /// </summary>
        /// <value><c>true</c> if data is imported into the database; otherwise, <c>false</c>.</value>
        public bool ImportToDatabase { get; set; }

        /// <summary>
        /// Gets or sets the external output.
        /// </summary>
        /// <value>The external output.</value>
        public List<KeyValuePair<string, DataSet>> ExternalOutput { get; set; }

        #region Interne Variablen

        /// <summary>
        /// The current object's type, ID and names. Export sets the type and ID in each SaveObject
        /// call. Import stores the target parent ID in m_ObjectID, and a non-empty m_ObjectNewName
        /// replaces the name of a changeable main object.
        /// </summary>
        private string m_ObjectType = string.Empty;
        private ObjectId m_ObjectID = ObjectId.Empty;
        private string m_ObjectName = string.Empty;
        private string m_ObjectNewName = string.Empty;

        private ObjectId m_targetObjectID = ObjectId.Empty;

        /// <summary>
        /// m_ParentOID collects the upper-case IDs of parent objects during export, and on import
        /// it is replaced by the file's list. m_ParentType maps each of those parent IDs to its
        /// object type name. m_sOID records every object and user ID already written, so that a
        /// reference is exported only once.
        /// </summary>
        private StringCollection m_ParentOID = new StringCollection();
        private SortedList m_ParentType = new SortedList();
        private StringCollection m_sOID = new StringCollection();
        private string m_ParentObjectType = string.Empty;

        /// <summary>
        /// These are the import mappings. m_mUserGuid maps source user IDs to target user IDs.
        /// m_IDTransfer maps table-qualified source identity values to the identity produced on
        /// insert. m_ImportRule selects how objects that already exist in the target are handled.
        /// </summary>
        private SortedList m_mUserGuid = new SortedList();
        private SortedList m_IDTransfer = new SortedList();
        private ObjectReplication.ImportRule m_ImportRule;

        /// <summary>
        /// m_ExistingGuid lists source object IDs already handled in this import. m_GuidTransfer
        /// maps old IDs to new ones when IDs are replaced or a unique match is found.
        /// m_SourceTransfer maps source IDs to existing target IDs for parents and authorization
        /// objects, and it is emptied after each top-level object.
        /// </summary>
        private bool m_ReplaceIDs = false;
        private StringCollection m_ExistingGuid = new StringCollection();
        private SortedList m_GuidTransfer = new SortedList();
        private SortedList m_SourceTransfer = new SortedList();

        private StringCollection m_ExtPropObject = new StringCollection();

        /// <summary>
        /// Counter for generated folder names in CheckDataForFix. Import resets it, but Clear does
        /// not, and it keeps its value across folders of one import, so a later folder starts
        /// trying from the last name taken.
        /// </summary>
        private int folderIndex=0;
        /// <summary>
        /// m_UniqueImport holds the unique-constraint keys already claimed in this import, and
        /// IsDataUnique rejects a row whose key is already present. m_UCParentID holds the IDModel
        /// of the last ReportingFolder checked, which is used for UCParentID columns.
        /// </summary>
        private SortedList m_UniqueImport = new SortedList();
        private string m_UCParentID = string.Empty;

        /// <summary>
        /// The recursive export methods increment this on entry and decrement it on exit, so it
        /// reflects the current nesting depth.
        /// </summary>
        private int m_exportDeepness = 0;

        /// <summary>
        /// StartExport creates these writers for the object stream and the audit stream, and Clear
        /// closes and releases them. Every export record goes through them, so StartExport must run
        /// before SaveObject, SaveObjects or SaveAudit.
        /// </summary>
        private BinaryWriter m_writerExport = null;
        private BinaryWriter _auditExportWriter = null;
        #endregion

        #region Constructor

        /// <summary>
        /// By default imported rows are written to the database and no external copy is collected.
        /// Assign a list to ExternalOutput to receive a copy of every stored main table, and set
        /// ImportToDatabase to false to collect copies without writing anything.
        /// </summary>
        public ObjectReplication() : base()
        {
            Area = ReplicationArea.Objects;
            ImportToDatabase = true;
            ExternalOutput = null;
        }

        #endregion

        /// <summary>
        /// Löschen aller Variablen
        /// </summary>
        private void Clear()
        {
            // Resets all per-run state. StartExport and Import both call it first, so collections
            // from one run never affect the next. Closing the writers also closes the streams they
            // wrap.
            m_ObjectName = string.Empty;
            m_ObjectNewName = string.Empty;

            m_ParentOID.Clear();
            m_ParentType.Clear();
            m_ImportRule = ObjectReplication.ImportRule.AllObjects;
            m_sOID.Clear();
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
            if (m_writerExport != null)
            {
                // The using block disposes the writer even if Close throws. Setting the field to
                // null makes a second Clear call skip this block.
                using (m_writerExport)
                {
                    m_writerExport.Close(); //Auch nach Objektexport notwendig, nur bei fehler im IDisposable richtig.
                }
                m_writerExport = null;
            }
            if (_auditExportWriter != null)
            {
                using (_auditExportWriter)
                {
                    _auditExportWriter.Close(); //Auch nach Objektexport notwendig, nur bei fehler im IDisposable richtig.
                }
                _auditExportWriter = null;
            }
            m_UCParentID = string.Empty;
            base.Clear();
        }

        protected override string GetFileContentIdentifier()
        {
            // Combines the replication area with the object type saved last. Before any SaveObject
            // call, the type part is empty.
            return string.Format("DWCore content: {0}:{1}", Area.ToString(), this.m_ObjectType);
        }

        /// <summary>
        /// Loads available database tables in repository to export from
        /// </summary>
        protected override void LoadSourceInfo()
        {
            // Adds version, user and table info from the source to WorkingSet. Without a source
            // connection WorkingSet is left unchanged.
            if (SourceConnection == null)//not yet connected
                return;

            ReplicationTools.AddVersionInfo(WorkingSet, SourceConnection);
            ReplicationTools.FillSourceUserInfo(WorkingSet, SourceConnection);
            ReplicationTools.FillTableInfo(WorkingSet, SourceConnection);
        }

        /// <summary>
        /// Loads available database tables in repository to import to
        /// </summary>
        protected override void LoadTargetInfo()
        {
            // Target info tables are loaded later, inside Import, after the file's WorkingSet has
            // been read. This override only checks that a target connection exists.
            if (TargetConnection == null)//not yet connected
                return;
        }

        #region Export

        /// <summary>
        /// Each listing method resolves one fixed object type in the source ObjectInfo table and
        /// returns every primary key of that type's table, paired with the type name. The pairs
        /// suit SaveObject calls.
        /// </summary>
        public IEnumerable<Tuple<ObjectId, string>> GetAuthorizationObjects()
        {
            var objectInfo = GetObjectInfo(ObjectInfoType.Source, OBJTYPE_AUTHOBJ);
            return GetObjectsIds(objectInfo);
        }


        public IEnumerable<Tuple<ObjectId, string>> GetManualUsers()
        {
            var objectInfo = GetObjectInfo(ObjectInfoType.Source, OBJTYPE_MANUALUSER);
            return GetObjectsIds(objectInfo);
        }

        public IEnumerable<Tuple<ObjectId, string>> GetManualGroups()
        {
            var objectInfo = GetObjectInfo(ObjectInfoType.Source, OBJTYPE_MANUALGROUP);
            return GetObjectsIds(objectInfo);
        }

        public IEnumerable<Tuple<ObjectId, string>> GetCustomUsers()
        {
            var objectInfo = GetObjectInfo(ObjectInfoType.Source, OBJTYPE_CUSTOMUSER);
            return GetObjectsIds(objectInfo);
        }

        public IEnumerable<Tuple<ObjectId, string>> GetCustomGroups()
        {
            var objectInfo = GetObjectInfo(ObjectInfoType.Source, OBJTYPE_CUSTOMGROUP);
            return GetObjectsIds(objectInfo);
        }

        public IEnumerable<Tuple<ObjectId, string>> GetSsoRoles()
        {
            var objectInfo = GetObjectInfo(ObjectInfoType.Source, OBJTYPE_SSOROLE);
            return GetObjectsIds(objectInfo);
        }

        public IEnumerable<Tuple<ObjectId, string>> GetRepositoryRoles()
        {
            var objectInfo = GetObjectInfo(ObjectInfoType.Source, OBJTYPE_REPOSITORYROLE);
            return GetObjectsIds(objectInfo);
        }

        public IEnumerable<Tuple<ObjectId, string>> GetProjects()
        {
            var objectInfo = GetObjectInfo(ObjectInfoType.Source, OBJTYPE_PROJECT);
            return GetObjectsIds(objectInfo);
        }

        public IEnumerable<Tuple<ObjectId, string>> GetSsoProviders()
        {
            var objectInfo = GetObjectInfo(ObjectInfoType.Source, OBJTYPE_SSOPROVIDER);
            return GetObjectsIds(objectInfo);
        }

        /// <summary>
        /// Reads only the primary-key column of the type's table from the source, with no filter,
        /// and pairs each key with the type name. The list is fully built before it is returned, so
        /// the query runs once even when the caller enumerates the result several times.
        /// </summary>
        private IEnumerable<Tuple<ObjectId, string>> GetObjectsIds(ObjectInfo objectInfo)
        {
            var result = new List<Tuple<ObjectId, string>>();
            
            string selectstatement = string.Format("SELECT {0} FROM {1}", objectInfo.PrimaryField, objectInfo.Table);
            using (IDataAdapterProxy da = SourceConnection.GetDataAdapter(selectstatement))
            {
                using (DataSet ds = new DataSet())
                {
                    da.Fill(ds);
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        result.Add(new Tuple<ObjectId, string>(new ObjectId(row[0].ToString()), objectInfo.ObjectName));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Prepares for exporting objects
        /// </summary>
        internal void StartExport(Stream exportStream, Stream auditExportStream)
        {
            // Clear closes any writers left over from a previous export before the new ones are
            // created.
            Clear();
            ApplicationContext.Log.Info(this.GetType(), 2600, "Start exporting file.");

            if (SourceConnection == null)
            {
                throw new ReplicationSourceConnectionMissingException(this.GetType());
            }

            // ggf Infos laden
            ReplicationTools.FillTableInfo(WorkingSet, SourceConnection);
            // Version info is part of the DatabaseInfo record written below. Import compares it
            // with the target in CheckVersion.
            ReplicationTools.AddVersionInfo(WorkingSet, SourceConnection);

            // Reloads the object, child, reference and extended-property info tables from the
            // source into WorkingSet. The lookup helpers read these tables throughout the export.
            // The same WorkingSet is written into the file, so import interprets the data with the
            // source's metadata.
            ReplicationTools.LoadSourceTableAsNew(WorkingSet, SourceConnection, TABLE_OBJECTINFO);
            ReplicationTools.LoadSourceTableAsNew(WorkingSet, SourceConnection, TABLE_OBJECTCHILDINFO);
            ReplicationTools.LoadSourceTableAsNew(WorkingSet, SourceConnection, TABLE_OBJECTREFINFO);
            ReplicationTools.LoadSourceTableAsNew(WorkingSet, SourceConnection, TABLE_OBJECTEXTPROPINFO);

            m_writerExport = new BinaryWriter(exportStream);
            _auditExportWriter = new BinaryWriter(auditExportStream);

            // The order matters because import reads the header, then the version, and then
            // expects DatabaseInfo as the next tag. The audit stream receives only its header and
            // version here; its tables follow in SaveAudit.
            SaveData(DataType.Header, STREAM_HEADER, m_writerExport);
            SaveData(DataType.Version, STREAM_VERSION, m_writerExport);
            SaveData(DataType.Header, STREAM_AUDIT_HEADER, _auditExportWriter);
            SaveData(DataType.Version, STREAM_AUDIT_VERSION, _auditExportWriter);
            SaveData(DataType.DatabaseInfo, WorkingSet, m_writerExport);
        }

        /// <summary>
        /// Saves specified object to file
        /// </summary>
        internal bool SaveObject(string objectType, ObjectId objectID)
        {
            // Writes one top-level object as ObjectStart, ObjectName, ObjectTableO, the parent
            // lists, user records, references, ObjectTable, ObjectTableH, ObjectFini, the child
            // blocks and ObjectEnd. The collected sObjInitial rows follow after ObjectEnd. An
            // unknown type writes nothing and returns false.
            m_exportDeepness++;

            m_ObjectType = objectType;
            m_ObjectID = objectID;
            // Reloaded for every object, so dsUsedObjInitial holds only the rows collected for
            // this object's tree.
            InitializeObjInitial();
            bool result = false;

            //Object-Info bestimmen
            ObjectInfo objinfo = GetObjectInfo(ObjectInfoType.Source, m_ObjectType);
            if (objinfo != null)
            {
                SaveData(DataType.ObjectStart, m_writerExport);
                //Objekt laden
                string guidlist = String.Format("'{0}'", m_ObjectID.ToString().ToUpper());
                // The upper-cased ID becomes a quoted IN list with one entry, and this list also
                // filters the main table, the H table and the children. The O table decides
                // whether the object exists at all.
                string selectstatement = String.Format("select * from {0} where {1} in ({2})", objinfo.TableO, objinfo.PrimaryField, guidlist);
                using (DataSet ds = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableO, selectstatement))
                {
                    // Exactly one O row is required. With no row or several rows, result stays
                    // false, so the main table, the history rows and the children are skipped,
                    // while ObjectStart, ObjectEnd and sObjInitial are still written.
                    if (ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 1)
                    {
                        result = true;
                        SaveData(DataType.ObjectName, m_ObjectType, m_writerExport);
                        SaveData(DataType.ObjectTableO, ds, m_writerExport);

                        // Marks the object as written. SaveObjectReferences and SaveUserData then
                        // skip it when one of its own children or references points back to it.
                        m_sOID.Add(m_ObjectID.ToString().ToUpper());
                    }
                }
                if (result == true)
                {
                    //Tabelle laden
                    selectstatement = String.Format("select * from {0} where {1} in ({2})", objinfo.Table, objinfo.PrimaryField, guidlist);
                    using (DataSet dst = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.Table, selectstatement))
                    {
                        // Parents are collected before anything else is written from the main
                        // table. On import, ParentTypes triggers the search for existing target
                        // parents, which fills m_SourceTransfer before any rows that point at
                        // those parents are stored.
                        if (dst.Tables.Count == 1 && dst.Tables[0].Rows.Count > 0)
                        {
                            //Parent OIDs sammeln
                            ObjectRefInfo[] refinfos = GetObjectRefInfo(ObjectInfoType.Source, m_ObjectType, ReferenceType.Parent);
                            foreach (ObjectRefInfo refinfo in refinfos)
                            {
                                foreach (DataRow row in dst.Tables[0].Rows)
                                {
                                    // A DBNull parent becomes an empty string and is still added
                                    // to m_ParentOID. DetectSourceParents ignores empty IDs, so no
                                    // query runs for it.
                                    string parentid = row[refinfo.FieldName].ToString().ToUpper();
                                    if (!m_ParentOID.Contains(parentid))
                                    {
                                        m_ParentOID.Add(parentid);
                                        DetectSourceParents(parentid, refinfo.RefObjectName);
                                    }
                                }
                            }
                            // The parent lists grow over all SaveObject calls of one export,
                            // because only Clear empties them. Each object therefore writes every
                            // parent seen so far in the run.
                            SaveData(DataType.ParentIDs, m_ParentOID, m_writerExport);
                            SaveData(DataType.ParentTypes, m_ParentType, m_writerExport);

                            //IDUser der StampActors sammeln
                            SaveUserData(dst.Tables[0], m_writerExport);

                            //Andere OIDs sammeln
                            refinfos = GetObjectRefInfo(ObjectInfoType.Source, m_ObjectType, ReferenceType.Others);
                            foreach (ObjectRefInfo refinfo in refinfos)
                            {
                                foreach (DataRow row in dst.Tables[0].Rows)
                                {
                                    // Non-parent references are written before the ObjectTable
                                    // record. On import their blocks are stored, and their IDs
                                    // mapped, before the main rows that point at them are saved at
                                    // ObjectFini.
                                    if (row[refinfo.FieldName] != DBNull.Value)
                                    {
                                        string refid = row[refinfo.FieldName].ToString().ToUpper();
                                        // The flag marks a reference whose table is cAuthObj.
                                        // Import then matches such an object by its Identifier
                                        // rather than by its primary key.
                                        SaveObjectReferences(refid, refinfo.RefObjectName, refinfo.RefTableName == TABLE_CAUTHOBJ, m_writerExport);
                                    }
                                }
                            }

                            SaveData(DataType.ObjectTable, dst, m_writerExport);

                        }
                    }

                    // A type may have no H table. When it has one, history rows are written only
                    // if some exist for this ID.
                    if (objinfo.TableH != null)
                    {
                        selectstatement = String.Format("select * from {0} where {1} in ({2})", objinfo.TableH, objinfo.PrimaryField, guidlist);
                        using (DataSet dsh = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableH, selectstatement))
                        {
                            if (dsh.Tables.Count == 1 && dsh.Tables[0].Rows.Count > 0)
                            {
                                SaveData(DataType.ObjectTableH, dsh, m_writerExport);
                            }
                        }
                    }
                    // ObjectFini closes the object's own data. Import stores the collected tables
                    // when it reads this tag, before the child blocks that follow.
                    SaveData(DataType.ObjectFini, m_writerExport);

                    //ChildObject laden
                    ObjectChildInfo[] childinfos = GetObjectChildInfo(m_ObjectType);
                    for (int i = 0; i < childinfos.Length; i++)
                    {
                        // Each child type is queried with the quoted object ID as the filter on
                        // its parent key column. SaveChildObject then recurses into grandchildren.
                        SaveChildObject(childinfos[i].ChildObjectName, childinfos[i].ChildPKField, guidlist, m_writerExport);
                    }
                }
                SaveData(DataType.ObjectEnd, m_writerExport);
                // Written after ObjectEnd, so the import loop reads this TablesObjInitial record
                // in its next pass, after the object and its children are stored. By then the ID
                // mappings it needs are complete. The record is written even when it holds no
                // rows.
                SaveObjInitial(dsUsedObjInitial, m_writerExport);
            }
            m_exportDeepness--;
            return result;
        }

        internal bool SaveObjects(string[] objects)
        {
            // Writes a list of strings as one ExternalData record followed by ObjectEnd. On import
            // the list is passed to FireExternalData instead of the database. Any failure,
            // including a writer missing because StartExport was not called, shows up only as a
            // false result.
            bool result = false;
            try
            {
                SaveData(DataType.ExternalData, objects, m_writerExport);
                SaveData(DataType.ObjectEnd, m_writerExport);
                result = true;
            }
            catch (Exception)
            {
            }
            return result;
        }

        internal bool SaveObjects(List<ObjectData> objects)
        {
            // Same as the string overload, for ObjectData items. Each item serialises itself
            // through its own SaveData method.
            bool result = false;
            try
            {
                SaveData(DataType.ExternalData, objects, m_writerExport);
                SaveData(DataType.ObjectEnd, m_writerExport);
                result = true;
            }
            catch (Exception)
            {
            }
            return result;
        }


        /// <summary>
        /// Saves the audit
        /// </summary>
        internal void SaveAudit()
        {
            // Copies the entire sAudit and sAuditEx tables of the source, without a filter, to the
            // audit stream. AuditEnd closes the stream's content and is the tag LoadAudit stops
            // on.
            SaveAuditDataSet(DataType.AuditTable, "sAudit");
            SaveAuditDataSet(DataType.AuditExTable, "sAuditEx");

            SaveData(DataType.AuditEnd, _auditExportWriter);
        }

        private void SaveAuditDataSet(DataType auditType, string table)
        {
            // The table name passed to Fill becomes the DataTable name. ImportAuditData later uses
            // that name to find the table in the loaded DataSet.
            string selectstatement = string.Format("SELECT * FROM {0}", table);
            using (IDataAdapterProxy da = SourceConnection.GetDataAdapter(selectstatement))
            {
                using (DataSet ds = new DataSet())
                {
                    da.Fill(ds, table);

                    SaveData(auditType, ds, _auditExportWriter);
                }
            }
        }

        private bool SaveChildObject(string objectname, string parentfieldname, string OIDlist, BinaryWriter writer)
        {
            // Writes one ChildStart…ChildEnd block for all rows of a child type whose parent key
            // is in OIDlist. The block holds user records, authorization objects, other
            // references, ChildObject and ChildTable, then the O and H tables, ChildFini and the
            // nested child blocks. It returns true when at least one row matched; with no rows
            // only ChildStart and ChildEnd are written.
            m_exportDeepness++;
            bool result = false;

            //Object-Info bestimmen
            ObjectInfo objinfo = GetObjectInfo(ObjectInfoType.Source, objectname);
            if (objinfo != null)
            {
                SaveData(DataType.ChildStart, writer);
                //Tabelle laden
                string selectstatement = String.Format("select * from {0} where {1} in ({2})", objinfo.Table, parentfieldname, OIDlist);
                using (DataSet ds = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.Table, selectstatement))
                {
                    if (ds.Tables.Count == 1 && ds.Tables[0].Rows.Count > 0)
                    {
                        result = true;
                        SaveUserData(ds.Tables[0], writer);
                        // nicht alle Authorization Objects exportieren, sondern nur die, die durch ein Recht auf ein
                        // Objekt referenziert werden (OIDs in cAuthObj).
                        ObjectRefInfo[] refinfos = GetObjectRefInfo(ObjectInfoType.Source, objectname, ReferenceType.Parent);
                        // This loop follows only parent references whose table is cAuthObj, and it
                        // writes them as authorization objects through SaveAuthorization.
                        foreach (ObjectRefInfo refinfo in refinfos)
                        {
                            if (refinfo.RefTableName == TABLE_CAUTHOBJ)
                            {
                                foreach (DataRow row in ds.Tables[0].Rows)
                                {
                                    if (row[refinfo.FieldName] != DBNull.Value)
                                    {
                                        string refid = row[refinfo.FieldName].ToString().ToUpper();
                                        SaveAuthorization(refid, refinfo.RefObjectName, writer);
                                    }
                                }
                            }
                        }

                        refinfos = GetObjectRefInfo(ObjectInfoType.Source, objectname, ReferenceType.OthersAndParent);
                        foreach (ObjectRefInfo refinfo in refinfos)
                        {
                            // Excludes exactly the cAuthObj parent references handled above, so
                            // each reference is visited by one loop only. A parent reference back
                            // to the object being exported is skipped inside SaveObjectReferences,
                            // because that ID is already in m_sOID.
                            if (refinfo.RefTableName != TABLE_CAUTHOBJ || (refinfo.RefTableName == TABLE_CAUTHOBJ && !refinfo.IsParent))
                            {
                                foreach (DataRow row in ds.Tables[0].Rows)
                                {
                                    if (row[refinfo.FieldName] != DBNull.Value)
                                    {
                                        string refid = row[refinfo.FieldName].ToString().ToUpper();
                                        SaveObjectReferences(refid, refinfo.RefObjectName, refinfo.RefTableName == TABLE_CAUTHOBJ, writer);
                                    }
                                }
                            }
                        }

                        // The type name and the table come after the references. On import, the
                        // referenced objects are therefore stored before these rows.
                        SaveData(DataType.ChildObject, objectname, writer);
                        SaveData(DataType.ChildTable, ds, writer);
                    }
                    if (result == true)
                    {
                        // Builds a deduplicated, quoted, comma-separated list of this type's own
                        // IDs, such as 'A','B'. The list filters the grandchild queries, and each
                        // ID is also marked as written in m_sOID.
                        ArrayList list = new ArrayList();
                        StringBuilder oidlist = new StringBuilder();
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            string oid = row[objinfo.PrimaryField].ToString().ToUpper();
                            if (!list.Contains(oid))
                            {
                                if (oidlist.Length > 0)
                                    oidlist.Append(",");
                                oidlist.Append(String.Format("'{0}'", oid));
                                list.Add(oid);
                            }
                            if (!m_sOID.Contains(oid))
                            {
                                m_sOID.Add(oid);
                            }
                        }

                        // Only types whose table is listed in InitialObjectsTabs, compared in
                        // upper case, contribute sObjInitial rows. Each exported ID found in the
                        // loaded sObjInitial data is copied into the used set.
                        if (ReplicationTools.InitialObjectsTabs.Contains(objinfo.Table.ToUpperInvariant()))
                        {
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                string oid = row[objinfo.PrimaryField].ToString().ToUpper();
                                DataRow objinit = GetObjectInitialRaw(oid);
                                if (objinit != null)
                                {
                                    dsUsedObjInitial.Tables["sObjInitial"].ImportRow(objinit);
                                }
                            }
                        }


                        // O rows are joined to the child table on the primary key and filtered by
                        // the parent key list, so only O rows of the children just written are
                        // included. The distinct keyword removes duplicates that the join produces
                        // when a key has several child rows.
                        if (objinfo.TableO != null)
                        {
                            selectstatement = String.Format("select distinct {0}.* from {0},{1} where {0}.{2}={1}.{2} and {1}.{3} in ({4})",
                                objinfo.TableO, objinfo.Table, objinfo.PrimaryField, parentfieldname, OIDlist);
                            using (DataSet dso = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableO, selectstatement))
                            {
                                if (dso.Tables.Count == 1 && dso.Tables[0].Rows.Count > 0)
                                {
                                    SaveData(DataType.ChildTableO, dso, writer);
                                }
                            }
                        }

                        if (objinfo.TableH != null)
                        {
                            // History rows are limited to children whose StampStatus is neither 1
                            // nor 2.
                            string cstatus = String.Format("{0}.StampStatus not in ('1','2')", objinfo.Table);

                            selectstatement = String.Format("select {0}.* from {0},{1} where {0}.{2}={1}.{2} and {5} and {1}.{3} in ({4})",
                                objinfo.TableH, objinfo.Table, objinfo.PrimaryField, parentfieldname, OIDlist, cstatus);
                            using (DataSet dsh = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableH, selectstatement))
                            {
                                if (dsh.Tables.Count == 1 && dsh.Tables[0].Rows.Count > 0)
                                {
                                    SaveData(DataType.ChildTableH, dsh, writer);
                                }
                            }
                        }

                        // ChildFini makes import store this block's tables before it reads the
                        // grandchild blocks that follow.
                        SaveData(DataType.ChildFini, writer);

                        ObjectChildInfo[] childinfos = GetObjectChildInfo(objectname);
                        for (int i = 0; i < childinfos.Length; i++)
                        {
                            // Splits the ID list into groups of at most segl IDs and calls
                            // SaveChildObject once per group. This keeps each grandchild query and
                            // each written DataSet bounded. For ReportingReport children the group
                            // size is 2.
                            int segl = 10;
                            if (childinfos[i].ChildObjectName == "ReportingReport") //Fix: sSummary-Eintrag bei einem größeren Bericht überschreitet 1MB
                                segl = 2;
                            string[] oidsegments = oidlist.ToString().Split(',');
                            // Ceiling division sizes the array. For example, 23 IDs with segl 10
                            // give (23 + 9) / 10 = 3 slots, which are filled with groups of 10, 10
                            // and 3 IDs.
                            string[] oidseglist = new string[(oidsegments.Length + segl - 1) / segl];
                            StringBuilder oidcombi = new StringBuilder();
                            int count = 0;
                            int index = 0;
                            for (int oids = 0; oids < oidsegments.Length; oids++)
                            {
                                if (count != 0)
                                {
                                    oidcombi.Append(",");
                                }
                                oidcombi.Append(oidsegments[oids]);
                                count++;
                                if (count == segl)
                                {
                                    oidseglist[index] = oidcombi.ToString();
                                    index++;
                                    count = 0;
                                    oidcombi = new StringBuilder();
                                }
                            }
                            // When the ID count is an exact multiple of segl, oidcombi is empty
                            // here and the last slot was already filled inside the loop.
                            if (oidcombi.ToString().Length > 0)
                            {
                                oidseglist[index] = oidcombi.ToString();
                            }
                            for (int oidsegls = 0; oidsegls < oidseglist.Length; oidsegls++)
                            {
                                SaveChildObject(childinfos[i].ChildObjectName, childinfos[i].ChildPKField, oidseglist[oidsegls], writer);
                            }
                        }
                    }
                }
                SaveData(DataType.ChildEnd, writer);
            }
            m_exportDeepness--;
            return result;
        }

        private void SaveObjectReferences(string objectid, string objectname, bool isAuthorizationObject, BinaryWriter writer)
        {
            // Writes a ReferenceStart…ReferenceEnd block for one referenced object. When its ID is
            // already in m_sOID or m_ParentOID, nothing at all is written. The block holds
            // RefObject, an optional AuthorizationObject marker, RefTableO, user records, nested
            // references, RefTable, RefTableH, ReferenceFini and child blocks.
            m_exportDeepness++;
            bool connectedtodata = false;

            //Bereits bekannte Referenzen nicht nochmal laden
            if (!m_sOID.Contains(objectid) && !m_ParentOID.Contains(objectid))
            {
                bool addoid = false;
                SaveData(DataType.ReferenceStart, writer);
                //Object-Info bestimmen
                ObjectInfo objinfo = GetObjectInfo(ObjectInfoType.Source, objectname);
                if (objinfo != null)
                {
                    string selectstatement = string.Empty;
                    // Wenn es eine ObjektTabelle=Stammdate(objectname_) gibt, exportiere sie auch

                    string guidlist = String.Format("'{0}'", objectid.ToString().ToUpper());
                    // When the type has an O table, a single O row is enough to mark the reference
                    // as found. The type name is written before the O table.
                    if (objinfo.TableO != null)
                    {
                        selectstatement = String.Format("select * from {0} where {1} in ({2})", objinfo.TableO, objinfo.PrimaryField, guidlist);
                        using (DataSet ds = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableO, selectstatement))
                        {
                            if (ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 1)
                            {
                                addoid = true;
                                SaveData(DataType.RefObject, objectname, writer);
                                // This flag stops RefObject from being written a second time when
                                // the main table also has rows.
                                connectedtodata = true;
                                if (isAuthorizationObject)
                                    SaveData(DataType.AuthorizationObject, writer);
                                SaveData(DataType.RefTableO, ds, writer);
                            }
                        }
                    }

                    //Tabelle laden
                    selectstatement = String.Format("select * from {0} where {1} in ({2})", objinfo.Table, objinfo.PrimaryField, guidlist);
                    using (DataSet dst = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.Table, selectstatement))
                    {
                        if (dst.Tables.Count == 1 && dst.Tables[0].Rows.Count > 0)
                        {
                            addoid = true;
                            // When the type has no O table, or no O row was found, the type name
                            // is written here so that it still precedes the tables.
                            if (!connectedtodata)
                            {
                                SaveData(DataType.RefObject, objectname, writer);
                            }

                            //IDUser der StampActors sammeln
                            SaveUserData(dst.Tables[0], writer);

                            //Andere OIDs sammeln
                            ObjectRefInfo[] refinfos = GetObjectRefInfo(ObjectInfoType.Source, objectname, ReferenceType.OthersAndParent);
                            // Nested references are written inside this block, before its RefTable
                            // record, so import stores them first.
                            foreach (ObjectRefInfo refinfo in refinfos)
                            {
                                foreach (DataRow row in dst.Tables[0].Rows)
                                {
                                    if (row[refinfo.FieldName] != DBNull.Value)
                                    {
                                        string refid = row[refinfo.FieldName].ToString().ToUpper();
                                        SaveObjectReferences(refid, refinfo.RefObjectName, refinfo.RefTableName == TABLE_CAUTHOBJ, writer);
                                    }
                                }
                            }

                            SaveData(DataType.RefTable, dst, writer);

                        }
                    }

                    // The ID is marked as written only when an O or main row was found, so an ID
                    // without data is looked up again if it is referenced again.
                    if (addoid)
                    {
                        m_sOID.Add(objectid);
                    }

                    if (addoid && objinfo.TableH != null)
                    {
                        selectstatement = String.Format("select * from {0} where {1} in ({2})", objinfo.TableH, objinfo.PrimaryField, guidlist);
                        using (DataSet dsh = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.TableH, selectstatement))
                        {
                            if (dsh.Tables.Count == 1 && dsh.Tables[0].Rows.Count > 0)
                            {
                                SaveData(DataType.RefTableH, dsh, writer);
                            }
                        }
                    }
                    // When no row was found, the block contains only ReferenceStart and
                    // ReferenceEnd, and the reader finishes it without storing anything.
                    if (addoid)
                    {
                        SaveData(DataType.ReferenceFini, writer);
                        //ChildObject laden
                        ObjectChildInfo[] childinfos = GetObjectChildInfo(objectname);
                        for (int i = 0; i < childinfos.Length; i++)
                        {
                            // Children of a referenced object are exported with its single ID as
                            // the filter, just as for a top-level object.
                            SaveChildObject(childinfos[i].ChildObjectName, childinfos[i].ChildPKField, guidlist, writer);
                        }
                    }
                }
                SaveData(DataType.ReferenceEnd, writer);
            }

            m_exportDeepness--;
        }

        private void SaveObjInitial(DataSet ds, BinaryWriter writer)
        {
            // Writes the collected sObjInitial rows as one TablesObjInitial record.
            // InitializeObjInitial always sets the DataSet, so in practice this record is written
            // after every saved object.
            if (ds != null)
            {
                SaveData(DataType.TablesObjInitial, ds, writer);
            }
        }
        #endregion

        #region Import
        private void LoadObjInitial(BinaryReader reader)
        {
            DataSet ds = new DataSet();
            // Reads the TablesObjInitial DataSet and inserts each of its rows into the target's
            // sObjInitial table.
            ds = LoadDataSet(reader);
            if (ds != null)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    string oldGuid = row[FIELD_IDOBJECT].ToString().ToUpper();
                    // When IDs were replaced, or an object was matched to a target object earlier
                    // in this import, IDObject is rewritten to the new ID, so the row belongs to
                    // the object actually stored.
                    if (m_GuidTransfer.Contains(oldGuid))
                    {
                        string newGuid = (string)m_GuidTransfer[oldGuid];
                        row[FIELD_IDOBJECT] = newGuid;

                    }
                    // retrieveID is false, so an ID column, if there is one, takes a mapping from
                    // m_IDTransfer or keeps its source value.
                    SaveToDatabase(null, row, "sObjInitial", null, false);
                }
            }
        }

        /// <summary>
        /// Auswertung der ParentID-Tabellen, welche Objekte im Zielsystem schon vorhanden sind
        /// </summary>
        private void DetectSourceParents(string objectid, string objectname)
        {
            // Walks the parent chain of an object in the source. It records the type of each ID in
            // m_ParentType, loads the object's row and recurses into each parent reference not yet
            // in m_ParentOID. Empty IDs end the walk. Callers add an ID to m_ParentOID before
            // calling, so each ID reaches SortedList.Add only once, which Add requires.
            if (objectid != null && objectid.Length > 0)
            {
                m_ParentType.Add(objectid, objectname);

                //Object-Info bestimmen
                ObjectInfo objinfo = GetObjectInfo(ObjectInfoType.Source, objectname);
                if (objinfo != null)
                {
                    //Tabelle laden
                    string guidlist = String.Format("'{0}'", objectid);
                    string selectstatement = String.Format("select * from {0} where {1} in ({2})", objinfo.Table, objinfo.PrimaryField, guidlist);
                    using (DataSet ds = ReplicationTools.LoadSourceTableAsNew(SourceConnection, objinfo.Table, selectstatement))
                    {
                        if (ds.Tables.Count == 1 && ds.Tables[0].Rows.Count > 0)
                        {

                            //Parent OIDs sammeln
                            ObjectRefInfo[] refinfos = GetObjectRefInfo(ObjectInfoType.Source, objectname, ReferenceType.Parent);
                            foreach (ObjectRefInfo refinfo in refinfos)
                            {
                                foreach (DataRow row in ds.Tables[0].Rows)
                                {
                                    string parentid = row[refinfo.FieldName].ToString().ToUpper();
                                    if (parentid != null && parentid.Length > 0 && !m_ParentOID.Contains(parentid))
                                    {
                                        m_ParentOID.Add(parentid);
                                        DetectSourceParents(parentid, refinfo.RefObjectName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void SaveUserData(DataTable table, BinaryWriter writer)
        {
            // For every row with a StampActor value, writes the matching cUser record once per
            // user ID. The ID is marked in m_sOID before the query, so a user missing from cUser
            // is not queried again. LoadUserObject resolves these records by user name on import.
            foreach (DataRow row in table.Rows)
            {
                if (row.Table.Columns.Contains(FIELD_STAMPACTOR) && row[FIELD_STAMPACTOR] != DBNull.Value)
                {
                    string userid = row[FIELD_STAMPACTOR].ToString().ToUpper();
                    if (!m_sOID.Contains(userid) && !m_ParentOID.Contains(userid))
                    {
                        m_sOID.Add(userid);
                        string tablename = TABLE_CUSER;
                        string selectstatement = String.Format("select * from {0} where IDUser in ('{1}')", tablename, userid);
                        using (DataSet usr = ReplicationTools.LoadSourceTableAsNew(SourceConnection, tablename, selectstatement))
                        {
                            if (usr.Tables.Count == 1 && usr.Tables[0].Rows.Count > 0)
                            {
                                SaveData(DataType.UserRecord, usr, writer);
                            }
                        }
                    }
                }
            }
        }

        private void SaveAuthorization(string objectid, string objectname, BinaryWriter writer)
        {
            //Bereits bekannte Referenzen nicht nochmal laden
            if (!m_sOID.Contains(objectid) && !m_ParentOID.Contains(objectid))
            {
                // Writes the object as a reference flagged as an authorization object, so import
                // matches it by Identifier.
                SaveObjectReferences(objectid, objectname, true, writer);
            }
        }

        #endregion

        #region Transfer
        /// <summary>
        /// Import the objects
        /// </summary>
        internal bool Import(ObjectId parentobjectID, string parentObjectType, Stream importFile, bool replaceIDs, string newName, ObjectReplication.ImportRule importRule)
        {
            // Public entry point for an import. It resets state, stores the target parent, the
            // ID-replacement flag, an optional new name and the import rule, and then reads the
            // stream. On SQL Server the permission cache is synchronised afterwards.
            // ReplicationObjectAlreadyExistException is passed on to the caller; any other failure
            // is wrapped in ReplicationObjectImportException.
            Clear();
            bool res = false;
            // The parent under which the objects are placed. When it is not empty, LoadObject
            // stores only top-level objects whose type is listed as a child type of
            // parentObjectType.
            m_ObjectID = parentobjectID;
            m_ParentObjectType = parentObjectType;
            m_ReplaceIDs = replaceIDs;
            m_ObjectNewName = newName;
            m_ImportRule = importRule;
            // Each import starts generated folder names from Folder0 again.
            folderIndex = 0;
            ApplicationContext.Log.Info(this.GetType(), 2600, "Start importing file {0}", importFile);
            try
            {
                res = Import(importFile);
                // Runs only after a completed import. An exception thrown by Import skips the
                // synchronisation.
                if (TargetConnection.Type == ProviderType.SqlServer)
                {
                    string sql = ReplicationTools.PermissionCacheSynchronization(TargetConnection.Type);
                    ReplicationTools.RunSQLStatement(TargetConnection, sql);
                }
            }
            catch (ReplicationObjectAlreadyExistException exc)
            {
                throw exc;
            }
            catch (Exception exc)
            {
                throw new ReplicationObjectImportException(this.GetType(), exc);
            }
            ApplicationContext.Log.Info(this.GetType(), 2600, "Finished importing file {0}", importFile);
            return res;
        }
        private bool Import(Stream stream)
        {
            //sanity checks
            bool result = false;
            // Throws before the stream is touched, so a missing target connection leaves the
            // stream unread.
            if (TargetConnection == null)
            {
                throw new ReplicationTargetConnectionMissingException(this.GetType());
            }
            using (BinaryReader reader = new BinaryReader(stream))
            {
                // The stream must start with Header, the object header string, Version and the
                // version string, in that order. Anything else throws
                // ReplicationInvalidImportFileException before any object data is read.
                bool isValidImportFile = false;
                DataType type = LoadType(reader);
                if (type == DataType.Header) {
                    string streamheader = LoadString(reader);
                    if (streamheader == STREAM_HEADER)
                    {
                        type = LoadType(reader);
                        if (type == DataType.Version)
                        {
                            string streammajorversion = LoadString(reader);
                            isValidImportFile = streammajorversion == STREAM_VERSION;
                        }
                    }
                }

                if (!isValidImportFile)
                {
                    throw new ReplicationInvalidImportFileException(this.GetType());
                }
                // When the next tag is not DatabaseInfo, the method returns false without reading
                // any objects.
                type = LoadType(reader);

                if (type == DataType.DatabaseInfo)
                {
                    // WorkingSet is replaced by the file's info tables, so source lookups during
                    // import describe the exporting repository. The target info tables are then
                    // loaded beside them for the target lookups.
                    WorkingSet = LoadDataSet(reader);
                    // Info-Tabellen an Zielsystem anpassen
                    ReplicationTools.FillTableInfo(WorkingSet, TargetConnection);
                    ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, TABLE_OBJECTINFO);
                    ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, TABLE_OBJECTEXTPROPINFO);
                    ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, TABLE_OBJECTUNIQUEINFO);
                    ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, TABLE_SOBJSTATIC);
                    ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, TABLE_OBJECTREFINFO);
                    ReplicationTools.LoadTargetTableAsNew(WorkingSet, TargetConnection, TABLE_TABLEINFO);
                    // The version check runs before any data is written, so an incompatible file
                    // leaves the target unchanged.
                    CheckVersion(WorkingSet, TargetConnection);
                    // Objektdaten
                    result = LoadObject(reader);
                }
                // Closing the reader also closes the import stream passed in by the caller.
                reader.Close();
            }
            return result;
        }

        internal bool ImportAudit(Stream importAuditStream)
        {
            // Same exception handling as Import, applied to the audit stream. There is no
            // permission-cache step here.
            ApplicationContext.Log.Info(this.GetType(), 2627, "Start importing audit file {0}", importAuditStream);
            bool res;
            try
            {
                res = ImportAuditInternal(importAuditStream);
            }
            catch (ReplicationObjectAlreadyExistException exc)
            {
                throw exc;
            }
            catch (Exception exc)
            {
                throw new ReplicationObjectImportException(this.GetType(), exc);
            }
            ApplicationContext.Log.Info(this.GetType(), 2627, "Finished importing audit file {0}", importAuditStream);
            return res;
        }

        private bool ImportAuditInternal(Stream auditStream)
        {
            // sanity checks
            bool result = false;
            if (TargetConnection == null)
            {
                throw new ReplicationTargetConnectionMissingException(this.GetType());
            }

            // header und version prüfen
            using (BinaryReader reader = new BinaryReader(auditStream))
            {
                // Requires the audit header and version. A stream that starts with the object
                // header fails this check, so an object file is rejected here.
                bool isValidImportFile = false;
                DataType type = LoadType(reader);
                if (type == DataType.Header)
                {
                    string streamheader = LoadString(reader);
                    if (streamheader == STREAM_AUDIT_HEADER)
                    {
                        type = LoadType(reader);
                        if (type == DataType.Version)
                        {
                            string streammajorversion = LoadString(reader);
                            isValidImportFile = streammajorversion == STREAM_AUDIT_VERSION;
                        }
                    }
                }

                if (!isValidImportFile)
                {
                    throw new ReplicationInvalidImportFileException(this.GetType());
                }

                // Audit-Einträge
                result = LoadAudit(reader);
                reader.Close();
            }
            return result;
        }

        private bool LoadAudit(BinaryReader reader)
        {
            // Reads pairs of a tag and a DataSet until AuditEnd or the end of the stream, and
            // imports each DataSet at once. It always returns true; errors other than reaching the
            // end of the stream propagate to the caller.
            bool complete = false;
            while (!complete)
            {
                try
                {
                    DataType auditType = LoadType(reader);
                    if (auditType == DataType.AuditEnd)
                    {
                        complete = true;
                        continue;
                    }
                    using (DataSet auditEntryDataSet = LoadDataSet(reader))
                    {
                        ImportAuditData(auditType, auditEntryDataSet);
                    }
                }
                catch (EndOfStreamException)
                {
                    // noting to do because it is end of stream signal
                    complete = true;
                }
            }

            return true;
        }

        private void ImportAuditData(DataType auditType, DataSet dataSet)
        {
            // Any tag other than AuditTable is treated as sAuditEx.
            string tableName = auditType == DataType.AuditTable ? "sAudit" : "sAuditEx";

            // Rows are added to an empty table that has the target schema. An empty source table
            // returns before any audit ID is allocated.
            using (DataSet tempDataSet = ReplicationTools.LoadEmptySourceTableForUpdate(TargetConnection, tableName))
            {
                DataTable targetTable = tempDataSet.Tables[tableName];
                DataTable sourceTable = dataSet.Tables[tableName];
                if (sourceTable.Rows.Count == 0) return;

                var auditExId = 0L;
                // For sAuditEx the target connection hands out a starting ID, moves it forward for
                // each row through GetNextAuditExRowId, and is given the final value by
                // EndAuditExImport. For sAudit the value passed on stays 0.
                if (auditType == DataType.AuditExTable)
                {
                    auditExId = TargetConnection.StartAuditExStartImport();
                }

                foreach (DataRow row in sourceTable.Rows)
                {
                    if (auditType == DataType.AuditExTable)
                    {
                        auditExId = TargetConnection.GetNextAuditExRowId(auditExId);
                    }
                    AddAuditRecord(row, targetTable, auditExId);

                    // The adapter update runs after every added row. DataAdapter.Update accepts
                    // the changes of rows already sent, so each call inserts only the row just
                    // added.
                    using (IDataAdapterProxy tempDa = TargetConnection.GetDataAdapter("SELECT * FROM " + tableName))
                    {
                        using (TargetConnection.GetCommandBuilder(tempDa))
                        {
                            tempDa.Update(tempDataSet, tableName);
                        }
                    }
                }

                if (auditType == DataType.AuditExTable)
                {
                    TargetConnection.EndAuditExImport(auditExId);
                }
            }
        }

        private void AddAuditRecord(DataRow sourceRow, DataTable targetTable, long newIdentity)
        {
            // Builds a target row column by column from the target schema. Columns missing in the
            // source receive the connection's default for their type and nullability. IDAuditEx
            // takes the allocated ID and IDAudit a new GUID, whatever the source holds. Other
            // values are converted between Guid and string as the target column requires.
            DataRow newRow = targetTable.NewRow();

            for (int i = 0; i < targetTable.Columns.Count; i++)
            {
                object value = DBNull.Value;
                string columnName = targetTable.Columns[i].ColumnName;

                if (sourceRow.Table.Columns.Contains(columnName))
                {

                    // Identity in Ziel setzen
                    if (columnName.Equals(IDENTITY_AUDITEX_ID_COLUMN, StringComparison.InvariantCultureIgnoreCase))
                    {
                        value = newIdentity;
                    }
                    // IDAudit-Spalte in Ziel setzen
                    else if (columnName.Equals(IDENTITY_AUDIT_ID_COLUMN, StringComparison.InvariantCultureIgnoreCase))
                    {
                        value = Guid.NewGuid();

                        Type targetType = targetTable.Columns[columnName].DataType;
                        Type fromType = value.GetType();
                        // A GUID generated here is converted to an upper-case string when the
                        // target column is a string column.
                        value = CheckConvertGuid(value, targetType, fromType);
                    }
                    else
                    {
                        value = sourceRow[columnName];
                        if (value != DBNull.Value)
                        {
                            Type targetType = targetTable.Columns[columnName].DataType;
                            Type fromType = value.GetType();
                            value = CheckConvertGuid(value, targetType, fromType);

                            // „User“ darf nicht leer sein
                            if (columnName.Equals(AUDIT_USER_COLUMN, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // A null, empty or whitespace-only User value is stored as <NA>.
                                var user = value != null ? value.ToString() : null;
                                if (string.IsNullOrWhiteSpace(user))
                                {
                                    value = "<NA>";
                                }
                            }
                        }
                    }
                }
                else
                {
                    bool isNullable = targetTable.Columns[columnName].AllowDBNull;
                    Type targetType = targetTable.Columns[columnName].DataType;
                    value = TargetConnection.GetDefaultValue(targetType, isNullable);
                }
                newRow[columnName] = value;
            }

            targetTable.Rows.Add(newRow);
        }

        private object CheckConvertGuid(object newValue, Type targetType, Type sourceType)
        {
            // Converts a string to a Guid, or a Guid to an upper-case string, when the source and
            // target types differ in exactly that way. All other values pass through unchanged. A
            // string that is not a valid GUID makes the Guid constructor throw FormatException.
            if (targetType == typeof(Guid) && sourceType == typeof(string))
            {
                newValue = new Guid((string)newValue);
            }
            else if (targetType == typeof(string) && sourceType == typeof(Guid))
            {
                newValue = newValue.ToString().ToUpper();
            }

            return newValue;
        }

        /// <summary>
        /// Prüft, ob die Version der zu importierenden Daten mit dem Zielsystem in der selben Version ist. Zwar sind rückwärts-Importe 
        /// möglich, aber werden als nicht unterstützt erachtet.
        /// </summary>
        /// <param name="sourceInfo">Info-Tabellen der Quelldatei</param>
        /// <param name="targetConn">Ziel-Datenbank-Verbindung</param>
        /// <exception cref="ZalneZa.Repository.Common.Exceptions.ReplicationVersionMismatchException">Daten sind nicht kompatibel</exception>
        public void CheckVersion(DataSet sourceInfo, IReplicationConnect targetConn)
        {
            // Vor dieser Version konnten noch Daten von/auf höhere Versionen importiert bzw. exportiert werden
            var minSafeVersion = new DatabaseVersion(1, 2, 5, 3); // Revision 10881 wurden die Forms-Sachen in den Core vorgezogen; deswegen kann ab dieser Revision gefahrlos aktualiosiert (und importiert) werden
            DatabaseVersion fileVersion = ReplicationTools.HighestSourceVersion(sourceInfo);
            DatabaseVersion currentRepoVersion = ReplicationTools.HighestTargetVersion(targetConn);
            // Import ermöglichen, wenn Version auf oder über minSafeVersion und Import- und Repo-Version in der selben Version sind
            if (!(fileVersion >= minSafeVersion && currentRepoVersion >= minSafeVersion && fileVersion.Major == currentRepoVersion.Major))
            {
                throw new ReplicationVersionMismatchException(this.GetType(), string.Empty, currentRepoVersion, fileVersion);
            }
        }

        private void DetectTargetParents(string objectid, string objectname)
        {
            // The comparison is made on strings, so the empty parent ID that Import passes when no
            // target parent is given ends the walk here.
            if (objectid == ObjectId.Empty.ToString()) { return; }

            //Object-Info bestimmen
            ObjectInfo objinfo = GetObjectInfo(ObjectInfoType.Target, objectname);
            if (objinfo != null)
            {
                //Tabelle laden
                string guidlist = String.Format("'{0}'", ReplicationTools.DoubleQuotation(objectid));
                // Starting at the target parent, walks up the target's parent chain. For each
                // existing target object, every source parent ID of the same type in m_ParentType
                // is mapped to this target ID, and the first mapping for a source ID wins.
                // AddRecord later rewrites references to those source parents, so imported rows
                // point at target parents.
                string selectstatement = String.Format("select * from {0} where {1} in ({2})", objinfo.Table, objinfo.PrimaryField, guidlist);
                using (DataSet ds = ReplicationTools.LoadSourceTableAsNew(TargetConnection, objinfo.Table, selectstatement))
                {
                    if (ds.Tables.Count == 1 && ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < m_ParentType.Count; i++)
                        {
                            if (objectname == (string)m_ParentType.GetByIndex(i))
                            {
                                string key = (string)m_ParentType.GetKey(i);
                                if (!m_SourceTransfer.ContainsKey(key))
                                {
                                    m_SourceTransfer.Add(key, objectid);
                                }
                            }
                        }

                        //Parent OIDs sammeln
                        ObjectRefInfo[] refinfos = GetObjectRefInfo(ObjectInfoType.Source, objectname, ReferenceType.Parent);
                        // The reference definitions come from the source-side info table, while
                        // the row values come from the target object just loaded.
                        foreach (ObjectRefInfo refinfo in refinfos)
                        {
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                string parentid = row[refinfo.FieldName].ToString().ToUpper();
                                // Recursion stops at IDs that are already mapping targets. This
                                // ends the walk at parents that were visited before.
                                if (!m_SourceTransfer.ContainsValue(parentid))
                                {
                                    DetectTargetParents(parentid, refinfo.RefObjectName);
                                }
                            }
                        }
                    }
                }
            }
        }

        private bool LoadObject(BinaryReader reader)
        {
            // Main import loop. Each pass of the outer loop reads tags until ObjectEnd, so one
            // pass covers one top-level object, or a trailing TablesObjInitial or ExternalData
            // record. The loop ends only when EndOfStreamException signals the end of the stream,
            // and the method then always returns true.
            bool result = false;
            // save carries over between objects. It changes only when an ObjectName tag arrives
            // while a target parent is set.
            bool save = true;
            ObjectRecords data = null;
            bool forceExit = false;
            while (!forceExit)
            {
                // Records whether the current main object was stored, reset on each pass. Nested
                // blocks receive save && save2, so children after ObjectFini are stored only if
                // their owner was. References read before ObjectFini still see true.
                var save2 = true;
                try
                {
                    DataType type = LoadType(reader);
                    while (type != DataType.ObjectEnd)
                    {
                        switch (type)
                        {
                            case DataType.ObjectStart:
                                data = new ObjectRecords();
                                break;
                            case DataType.ObjectFini:
                                if (save)//Only if necessary
                                    save2 = SaveData(data, true, false);
                                break;
                            case DataType.ParentIDs:
                                // The file's parent list replaces any list from this run.
                                m_ParentOID = LoadStringCollection(reader);
                                break;
                            case DataType.ParentTypes:
                                m_ParentType = LoadSortedList(reader);
                                // ParentTypes follows ParentIDs in the stream, so both lists are
                                // loaded when the target's parent chain is searched.
                                DetectTargetParents(m_ObjectID.ToString(), m_ParentObjectType);
                                break;
                            case DataType.ObjectName:
                                data.ObjectType = LoadString(reader);
                                // With a target parent set, the object is stored only if its type
                                // appears among the child types of the parent's type; otherwise
                                // save turns false for it and for what it passes down.
                                if (m_ObjectID != ObjectId.Empty)//Soll ein Objekt importiert werden?
                                {
                                    save = false;
                                    ObjectChildInfo[] childinfos = GetObjectChildInfo(m_ParentObjectType);
                                    foreach (ObjectChildInfo inf in childinfos)
                                    {
                                        if (inf.ChildObjectName == data.ObjectType)
                                        {
                                            save = true;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case DataType.ObjectTable:
                                data.Table = LoadDataSet(reader);
                                break;
                            case DataType.ObjectTableO:
                                data.TableO = LoadDataSet(reader);
                                break;
                            case DataType.ObjectTableX:
                                data.TableX = LoadDataSet(reader);
                                break;
                            case DataType.ObjectTableH:
                                data.TableH = LoadDataSet(reader);
                                break;
                            case DataType.ObjectTableY:
                                data.TableY = LoadDataSet(reader);
                                break;
                            // A skipped user record must still be read, so the reader reaches the
                            // next tag.
                            case DataType.UserRecord:
                                if (save)
                                    LoadUserObject(reader);
                                else
                                    LoadDataSet(reader);
                                break;
                            case DataType.ReferenceStart:
                                LoadReferenceObject(reader, save && save2);
                                break;
                            case DataType.ChildStart:
                                LoadChildObject(reader, save && save2);//Saves only if necessary
                                break;
                            case DataType.TablesObjInitial:
                                // Reached in the pass that follows an object's ObjectEnd. By then
                                // the mappings made while storing that object are available to
                                // rewrite IDObject.
                                LoadObjInitial(reader);
                                break;
                            case DataType.ExternalData:
                                // External data is passed to the event and not stored in the
                                // database.
                                LoadExternalObjectData(reader);
                                break;
                        }
                        type = LoadType(reader);

                    }
                    // Closes the collected records and empties m_SourceTransfer, so parent and
                    // authorization mappings of one object don't apply to the next one.
                    if (data != null)
                        data.Close();
                    m_SourceTransfer.Clear();
                }
                catch (EndOfStreamException)
                {
                    // Reaching the end of the stream is the only way to leave the outer loop.
                    forceExit = true;
                }
            }
            result = true;
            return result;
        }

        private void LoadChildObject(BinaryReader reader, bool save)
        {
            // Reads one child block up to ChildEnd. Its tables are stored at ChildFini only when
            // the owner was stored, and the result of that store decides whether nested references
            // and grandchildren are stored.
            ObjectRecords data = new ObjectRecords();
            bool save2 = save;
            DataType type = LoadType(reader);
            while (type != DataType.ChildEnd)
            {
                switch (type)
                {
                    case DataType.ChildFini:
                        if (save)//Only if necessary
                            save2 = SaveData(data, false, false);
                        break;
                    case DataType.ChildObject:
                        data.ObjectType = LoadString(reader);
                        break;
                    case DataType.ChildTable:
                        data.Table = LoadDataSet(reader);
                        break;
                    case DataType.ChildTableO:
                        data.TableO = LoadDataSet(reader);
                        break;
                    case DataType.ChildTableX:
                        data.TableX = LoadDataSet(reader);
                        break;
                    case DataType.ChildTableH:
                        data.TableH = LoadDataSet(reader);
                        break;
                    case DataType.ChildTableY:
                        data.TableY = LoadDataSet(reader);
                        break;
                    case DataType.UserRecord:
                        // User records are imported here even when save is false, because the user
                        // mapping is needed by any later row that names the same user.
                        LoadUserObject(reader);
                        break;
                    case DataType.ReferenceStart:
                        LoadReferenceObject(reader, save2);
                        break;
                    case DataType.ChildStart:
                        LoadChildObject(reader, save2);
                        break;
                }
                type = LoadType(reader);
            }
            data.Close();
        }

        private void LoadReferenceObject(BinaryReader reader, bool save)
        {
            // Reads one reference block up to ReferenceEnd. The tables are stored at ReferenceFini
            // when save is true, and that result controls the nested blocks read afterwards.
            ObjectRecords data = new ObjectRecords();
            bool authorizationObject = false;
            bool save2 = save;
            DataType type = LoadType(reader);
            while (type != DataType.ReferenceEnd)
            {
                switch (type)
                {
                    case DataType.ReferenceFini:
                        if (save)//Only if necessary
                            save2 = SaveData(data, false, authorizationObject);
                        break;
                    case DataType.AuthorizationObject:
                        // This tag only sets a flag. SaveData uses the flag at ReferenceFini to
                        // match the object by Identifier.
                        authorizationObject = true;
                        break;
                    case DataType.RefObject:
                        data.ObjectType = LoadString(reader);
                        break;
                    case DataType.RefTable:
                        data.Table = LoadDataSet(reader);
                        break;
                    case DataType.RefTableO:
                        data.TableO = LoadDataSet(reader);
                        break;
                    case DataType.RefTableX:
                        data.TableX = LoadDataSet(reader);
                        break;
                    case DataType.RefTableH:
                        data.TableH = LoadDataSet(reader);
                        break;
                    case DataType.RefTableY:
                        data.TableY = LoadDataSet(reader);
                        break;
                    case DataType.UserRecord:
                        LoadUserObject(reader);
                        break;
                    case DataType.ChildStart:
                        LoadChildObject(reader, save2);
                        break;
                    case DataType.ReferenceStart:
                        LoadReferenceObject(reader, save2);
                        break;
                }
                type = LoadType(reader);
            }
            data.Close();
        }

        private void LoadUserObject(BinaryReader reader)
        {
            // Maps a source user to a target user by a case-insensitive comparison of names. An
            // existing target user supplies the new ID; otherwise the record is inserted under its
            // source ID, which then maps to itself. Each source user ID is resolved once per
            // import.
            using (DataSet ds = LoadDataSet(reader))
            {
                if (ds.Tables.Count == 1)
                {
                    string tablename = ds.Tables[0].TableName;
                    if (ds.Tables[0].Rows.Count == 1)
                    {
                        DataRow row = ds.Tables[0].Rows[0];
                        // The record must carry a Name and an IDUser column, because both are read
                        // without a check.
                        string username = (string)row[FIELD_NAME];
                        string oldUserGuid = row[FIELD_IDUSER].ToString().ToUpper();
                        if (!m_mUserGuid.ContainsKey(oldUserGuid))
                        {
                            // The target table name is read from the NameCS column of the
                            // TableInfo row whose Name matches the exported table name.
                            tablename = GetTargetTableName(TableType.Table, tablename);
                            string selectstatement = string.Format("select * from {0} where upper(Name)=upper('{1}')", tablename, ReplicationTools.DoubleQuotation(username));
                            using (DataSet ds2 = ReplicationTools.LoadSourceTableAsNew(TargetConnection, tablename, selectstatement))
                            {
                                if (ds2.Tables.Count > 0 && ds2.Tables[0].Rows.Count > 0)
                                {
                                    string newUserGuid = ds2.Tables[0].Rows[0][FIELD_IDUSER].ToString().ToUpper();
                                    m_mUserGuid.Add(oldUserGuid, newUserGuid);
                                }
                                else
                                {
                                    SaveToDatabase(null, row, tablename, null, false);
                                    m_mUserGuid.Add(oldUserGuid, oldUserGuid);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        private void LoadExternalObjectData(BinaryReader reader)
        {
            // The record stores the runtime type name of the collection written by SaveObjects.
            // Comparing it with the type names of a string array and of a List<ObjectData> selects
            // the reader. Any other type name reads no payload.
            var dataStrings = new String[0];
            var dataObjects = new List<ObjectData>();
            string type = LoadString(reader);
            if (dataStrings.GetType().ToString() == type)
            {
                dataStrings = LoadStrings(reader);
                FireExternalData(type, dataStrings);
            }
            if (dataObjects.GetType().ToString() == type)
            {
                dataObjects = LoadObjectDatas(reader);
                FireExternalData(type, dataObjects);
            }
        }

        private void AddRecord(string objectName, DataRow sourceRow, DataTable targetTable, long newIdentity)
        {
            // Creates one row of targetTable from sourceRow, following the target schema. Columns
            // present in the source are copied, converted and mapped. Missing columns are derived,
            // as StampConstraint and UCParentID are, or receive a default value.
            DataRow newRow = targetTable.NewRow();
            for (int i = 0; i < targetTable.Columns.Count; i++)
            {
                object value = DBNull.Value;
                string columnName = targetTable.Columns[i].ColumnName;
                if (sourceRow.Table.Columns.Contains(columnName))
                {

                    // Identity in Ziel setzen
                    if (columnName.Equals(IDENTITY_INSERT_COLUMN_ID, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The ID column always takes the identity chosen by SaveToDatabase,
                        // whatever the source row holds.
                        value = newIdentity;
                    }
                    else
                    {
                        value = sourceRow[columnName];
                        if (value != DBNull.Value)
                        {
                            //Replace TableID's
                            Type tType = targetTable.Columns[columnName].DataType;
                            Type fType = value.GetType();
                            if (tType == typeof(System.Guid) && fType == typeof(string))
                            {
                                value = new Guid((string)value);
                            }
                            else if (tType == typeof(string) && fType == typeof(System.Guid))
                            {
                                value = value.ToString().ToUpper();
                            }
                            else if (tType == typeof(string) && fType == typeof(bool))
                            {
                                // A bool becomes the char '1' or '0'. A string becomes true only
                                // when it is exactly "1", so "true" would become false.
                                value = (bool)value ? '1' : '0';
                            }
                            else if (tType == typeof(bool) && fType == typeof(string))
                            {
                                value = value.ToString() == "1" ? true : false;
                            }

                            //Replace User-ID's
                            if (columnName.Equals(FIELD_STAMPACTOR, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // StampActor is mapped only through the user mapping, never
                                // through m_SourceTransfer. The result keeps the value's type,
                                // either Guid or string.
                                string key = value.ToString().ToUpper();
                                if (value is Guid && m_mUserGuid.ContainsKey(key))
                                {
                                    value = new Guid((string)m_mUserGuid[key]);
                                }
                                else if (m_mUserGuid.ContainsKey(key))
                                {
                                    value = (string)m_mUserGuid[key];
                                }
                            }
                            else if (value is Guid)
                            {
                                // Any other Guid value equal to a key of m_SourceTransfer is
                                // replaced by the mapped target ID, so rows point at existing
                                // target parents and authorization objects.
                                string key = value.ToString().ToUpper();
                                if (m_SourceTransfer.ContainsKey(key))
                                {
                                    value = new Guid((string)m_SourceTransfer[key]);
                                }
                            }
                            else if (value is String)
                            {
                                // Every string column is checked, not only key columns. A text
                                // value that equals a mapped source ID, compared in upper case, is
                                // therefore replaced as well.
                                string key = value.ToString().ToUpper();
                                if (m_SourceTransfer.ContainsKey(key))
                                {
                                    value = (string)m_SourceTransfer[key];
                                }
                            }
                        }
                    }
                }
                else if (columnName == FIELD_STAMPCONSTRAINT || columnName == FIELD_STAMPCONSTRAINT.ToUpper())
                {
                    // Derived from StampStatus. For example, StampStatus 0 or 3 gives '0' or
                    // false, and any other value, such as 1, gives '1' or true; without a
                    // StampStatus column the status counts as 0. The unboxing cast requires
                    // StampStatus to be stored as Int32.
                    Type tType = targetTable.Columns[columnName].DataType;
                    if (sourceRow.Table.Columns.Contains(FIELD_STAMPSTATUS) || sourceRow.Table.Columns.Contains(FIELD_STAMPSTATUS.ToUpper()))
                    {
                        if (columnName == FIELD_STAMPCONSTRAINT)
                        {
                            value = sourceRow[FIELD_STAMPSTATUS];
                        }
                        else
                        {
                            value = sourceRow[FIELD_STAMPSTATUS.ToUpper()];
                        }
                    }
                    else
                    {
                        value = 0;
                    }
                    if ((int)value == 0 || (int)value == 3)
                    {
                        if (tType == typeof(string))
                            value = '0';
                        else if (tType == typeof(bool))
                            value = false;
                    }
                    else
                    {
                        if (tType == typeof(string))
                            value = '1';
                        else if (tType == typeof(bool))
                            value = true;
                    }
                }
                else if (columnName == FIELD_UCPARENTID || columnName == FIELD_UCPARENTID.ToUpper())
                {
                    // Uses the IDModel of the last ReportingFolder seen in CheckDataForFix,
                    // converted to match the column type.
                    Type tType = targetTable.Columns[columnName].DataType;
                    if (tType == typeof(string))
                    {
                        value = m_UCParentID.ToUpper();
                    }
                    else if (tType == typeof(Guid))
                    {
                        value = new Guid(m_UCParentID);
                    }
                }
                else
                {
                    bool isNullable = targetTable.Columns[columnName].AllowDBNull;
                    Type targetType = targetTable.Columns[columnName].DataType;
                    // The connection's default is used unless the object type is known. A
                    // reference column then takes a value from the referenced enumeration table. A
                    // column in a unique constraint gets a distinct generated value: a new Guid,
                    // newIdentity for integer types, or the type name followed by newIdentity, so
                    // type X with 42 gives X42.
                    value = TargetConnection.GetDefaultValue(targetType, isNullable);

                    if (!string.IsNullOrEmpty(objectName))
                    {
                        var refObj = GetObjectRefInfo(ObjectInfoType.Target, objectName, columnName, ReferenceType.Others);
                        if (refObj != null && refObj.Any())
                        {
                            // The null-coalescing operator keeps the default when the enumeration
                            // table supplied no value.
                            value = GetReferencedObjectDefaultValue(refObj.First()) ?? value;
                        }
                        else
                        {
                            var objInfo = GetObjectInfo(ObjectInfoType.Target, objectName);
                            if (objInfo != null && HasUniqueConstraint(ObjectInfoType.Target, objInfo.IDObject, columnName))
                            {
                                if (targetType == typeof(Guid))
                                {
                                    value = Guid.NewGuid();
                                }
                                else if (targetType == typeof(int) || targetType == typeof(short) || targetType == typeof(long))
                                {
                                    value = newIdentity;
                                }
                                else
                                {
                                    value = objInfo.ObjectName + newIdentity;
                                }
                            }
                        }
                    }
                }
                newRow[columnName] = value;
            }
            targetTable.Rows.Add(newRow);
        }

        private string GenerateTransferIdKey(string targetTableName, long originalId)
        {
            // Keys identity mappings by upper-case table name and source ID; for example,
            // sObjInitial with 17 gives SOBJINITIAL:17. Equal IDs in different tables therefore
            // never share a key.
            return string.Format("{0}:{1}", targetTableName.ToUpper(), originalId);
        }

        private void SaveToDatabase(string objectName, DataRow sourceRow, string destTableName, string masterTable, bool retrieveID)
        {
            // Inserts one source row into destTableName on the target. An empty table name does
            // nothing.
            if (destTableName != string.Empty)
            {
                using (DataSet dstable = ReplicationTools.LoadEmptySourceTableForUpdate(TargetConnection, destTableName))
                {
                    if (dstable.Tables.Count == 1)
                    {
                        // For a table with an ID column, the target ID is chosen first. With
                        // retrieveID, the connection supplies it before the insert and it is
                        // recorded afterwards. Without retrieveID, an earlier mapping of the
                        // source ID is reused, or else the source ID is kept. A source row without
                        // an ID takes a newly allocated one.
                        bool isIdentityTable = dstable.Tables[destTableName].Columns.Contains(IDENTITY_INSERT_COLUMN_ID);
                        long targetId = -1;
                        long sourceId = -1;
                        if (isIdentityTable)
                        {
                            if (sourceRow.Table.Columns.Contains(IDENTITY_INSERT_COLUMN_ID))
                            {
                                sourceId = Convert.ToInt64(sourceRow[IDENTITY_INSERT_COLUMN_ID]);
                                if (retrieveID)
                                {
                                    targetId = TargetConnection.GetPostRowId(destTableName);
                                }
                                else
                                {
                                    string idKey = GenerateTransferIdKey(masterTable ?? destTableName, sourceId);
                                    // For example, if an earlier insert mapped ID 5 of this table
                                    // to 12, a later row carrying 5 is stored as 12; with no
                                    // mapping it stays 5.
                                    targetId = m_IDTransfer.ContainsKey(idKey) ? (long)m_IDTransfer[idKey] : sourceId;
                                }
                            }
                            else
                            {
                                sourceId = TargetConnection.GetPostRowId(destTableName);
                                targetId = sourceId;
                            }
                        }
                        AddRecord(objectName, sourceRow, dstable.Tables[destTableName], targetId);
                        //Update target database
                        try
                        {
                            using (IDataAdapterProxy da = TargetConnection.GetDataAdapter("select * from " + destTableName))
                            {
                                using (TargetConnection.GetCommandBuilder(da))
                                {
                                    // A failing Update is ignored and the import goes on with the
                                    // next row. Errors while creating the adapter or the command
                                    // builder still propagate.
                                    try
                                    {
                                        da.Update(dstable, destTableName);
                                    }
                                    catch
                                    {
                                        //Meist richtig, weil v.a. bei den Properties einfach überschrieben wird
                                    }
                                }
                            }

                            if (retrieveID && isIdentityTable)
                            {
                                // The ID is read again after the insert, and that value is
                                // recorded in m_IDTransfer. Only the first mapping of a source ID
                                // is kept.
                                TargetConnection.GetPastRowId(ref targetId);
                                string idKey = GenerateTransferIdKey(destTableName, sourceId);
                                if (!m_IDTransfer.ContainsKey(idKey))
                                {
                                    m_IDTransfer.Add(idKey, targetId);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fix für Kreuztabellen
        /// </summary>
        private void SaveToDatabase(string guidID, string destTableName, string fieldName)
        {
            // Inserts a single row into a combination table. Only fieldName is filled, with the
            // object ID mapped through m_SourceTransfer when a mapping exists, and converted to a
            // Guid when the column needs one. All other columns are null.
            if (destTableName != null && fieldName != null)
            {
                string action = guidID;
                if (m_SourceTransfer.ContainsKey(guidID))
                {
                    action = (string)m_SourceTransfer[guidID];
                }
                using (DataSet dstable = ReplicationTools.LoadEmptySourceTableForUpdate(TargetConnection, destTableName))
                {
                    if (dstable.Tables.Count > 0)
                    {
                        DataTable table = dstable.Tables[destTableName];
                        object[] row = new object[table.Columns.Count];
                        for (int i = 0; i < table.Columns.Count; i++)
                        {
                            if (table.Columns[i].ColumnName.ToUpper() == fieldName.ToUpper())
                            {
                                if (table.Columns[i].DataType == typeof(System.Guid))
                                {
                                    row[i] = new Guid(action);
                                }
                                else
                                {
                                    row[i] = action;
                                }
                            }
                            else
                            {
                                row[i] = null;
                            }
                        }
                        table.Rows.Add(row);
                        //Update target database
                        using (IDataAdapterProxy da = TargetConnection.GetDataAdapter("select * from " + destTableName))
                        {
                            using (TargetConnection.GetCommandBuilder(da))
                            {
                                try
                                {
                                    da.Update(dstable, destTableName);
                                }
                                catch (Exception ex)
                                {
                                    // An insert error is ignored only when TableInfo marks the
                                    // table as a combination table; otherwise it is rethrown.
                                    if (!IsCombinationTable(ObjectInfoType.Target, destTableName))
                                    {
                                        throw ex;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void SaveCheckoutToDatabase(DataRow row, string guidID, string IDObject)
        {
            // When a row's StampStatus is not zero, records a checkout in sCheckout with the
            // object ID, its type ID and the mapped target user of StampActor. The user must
            // already be in m_mUserGuid. Export writes UserRecord records before the tables, so
            // import maps the user before this runs.
            if (row != null && guidID != null && IDObject != null)
            {
                if (row.Table.Columns.Contains(FIELD_STAMPSTATUS))
                {
                    int stamp = Convert.ToInt32(row[FIELD_STAMPSTATUS]);
                    if (stamp != 0)
                    {
                        string IDUser = row[FIELD_STAMPACTOR].ToString().ToUpper();
                        string checkouttable = TABLE_CHECKOUT;
                        using (DataSet dstable = ReplicationTools.LoadEmptySourceTableForUpdate(TargetConnection, checkouttable))
                        {
                            if (dstable.Tables.Count > 0)
                            {
                                System.Data.DataTable table = dstable.Tables[checkouttable];
                                object[] cols = new object[table.Columns.Count];
                                for (int i = 0; i < table.Columns.Count; i++)
                                {

                                    switch (table.Columns[i].ColumnName.ToUpper())
                                    {
                                        case "IDOBJECT":
                                            if (table.Columns[i].DataType == typeof(Guid))
                                            {
                                                cols[i] = new Guid(guidID);
                                            }
                                            else
                                            {
                                                cols[i] = guidID;
                                            }
                                            break;
                                        case "IDOBJTYPE":
                                            if (table.Columns[i].DataType == typeof(Guid))
                                            {
                                                cols[i] = new Guid(IDObject);
                                            }
                                            else
                                            {
                                                cols[i] = IDObject;
                                            }
                                            break;
                                        case "IDUSER":
                                            if (table.Columns[i].DataType == typeof(Guid))
                                            {
                                                cols[i] = new Guid((string)m_mUserGuid[IDUser]);
                                            }
                                            else
                                            {
                                                cols[i] = (string)m_mUserGuid[IDUser];
                                            }
                                            break;
                                        default:
                                            cols[i] = null;
                                            break;
                                    }
                                }
                                table.Rows.Add(cols);
                                try
                                {
                                    using (IDataAdapterProxy da = TargetConnection.GetDataAdapter("select * from " + checkouttable))
                                    {
                                        using (TargetConnection.GetCommandBuilder(da))
                                        {
                                            da.Update(dstable, checkouttable);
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
        }

        private bool ObjectExist(string destTableName, string fieldName, string id)
        {
            // Returns true when the target table has at least one row whose field equals the ID.
            bool result = false;
            string selectstatement = string.Format("select * from {0} where {1} in ('{2}')", destTableName, fieldName, ReplicationTools.DoubleQuotation(id));
            using (DataSet ds = ReplicationTools.LoadSourceTableAsNew(TargetConnection, destTableName, selectstatement))
            {
                if (ds != null && ds.Tables.Count > 0)
                {
                    result = ds.Tables[0].Rows.Count > 0;
                }
            }
            return result;
        }

        private object GetNewKey(object oldkey)
        {
            // Returns the replacement for an old key, creating and recording a new ObjectId on
            // first use. Every occurrence of the same source ID, across tables and objects,
            // therefore gets the same new ID. Keys are compared in upper case, and the result is
            // upper-cased when the old value was not a string, such as a Guid.
            string newkey;
            string oldkeyString = oldkey.ToString().ToUpper();
            if (m_GuidTransfer.ContainsKey(oldkeyString))
            {
                newkey = (string)m_GuidTransfer[oldkeyString];
            }
            else
            {
                newkey = ObjectId.NewId().ToString();
                m_GuidTransfer.Add(oldkeyString, newkey);
            }
            if (oldkey.GetType() == newkey.GetType())
            {
                return newkey;
            }
            else
            {
                return newkey.ToUpper();
            }
        }

        private object AddKey(object oldkey, object newkey)
        {
            // Records newkey as the replacement for oldkey unless a mapping exists already, in
            // which case the existing mapping wins. UnknownObjects uses this when a matching
            // target object is found, so later references to the source ID are redirected. newkey
            // must be a string, because of the cast.
            string key;
            string oldkeyString = oldkey.ToString().ToUpper();
            if (m_GuidTransfer.ContainsKey(oldkeyString))
            {
                key = (string)m_GuidTransfer[oldkeyString];
            }
            else
            {
                key = (string)newkey;
                m_GuidTransfer.Add(oldkeyString, key);
            }
            if (oldkey.GetType() == key.GetType())
            {
                return key;
            }
            else
            {
                return key.ToUpper();
            }
        }

        private object GetReplacedKey(object oldkey)
        {
            // Looks up a mapping without creating one. A value with no mapping is returned
            // unchanged.
            string newkey;
            string oldkeyString = oldkey.ToString().ToUpper();
            if (m_GuidTransfer.ContainsKey(oldkeyString))
            {
                newkey = (string)m_GuidTransfer[oldkeyString];
                if (oldkey.GetType() == newkey.GetType())
                {
                    return newkey;
                }
                else
                {
                    return newkey.ToUpper();
                }
            }
            else
            {
                return oldkey;
            }
        }

        private void ChangeIDs(ref ObjectRecords data, ObjectInfo objinfo)
        {
            //Change Guid's
            if (data.TableO != null && data.TableO.Tables.Count > 0)
            {
                // Gives the object's own primary keys new IDs in the O, main and H tables. Because
                // GetNewKey reuses mappings, all three tables receive the same new ID for a given
                // object.
                DataTable table = data.TableO.Tables[0];
                for (int row = 0; row < table.Rows.Count; row++)
                {
                    table.Rows[row][objinfo.PrimaryField] = GetNewKey(table.Rows[row][objinfo.PrimaryField]);
                }
            }

            if (data.Table != null && data.Table.Tables.Count > 0)
            {
                DataTable table = data.Table.Tables[0];
                for (int row = 0; row < table.Rows.Count; row++)
                {
                    table.Rows[row][objinfo.PrimaryField] = GetNewKey(table.Rows[row][objinfo.PrimaryField]);
                }
            }

            if (data.TableH != null && data.TableH.Tables.Count > 0)
            {
                DataTable table = data.TableH.Tables[0];
                for (int row = 0; row < table.Rows.Count; row++)
                {
                    table.Rows[row][objinfo.PrimaryField] = GetNewKey(table.Rows[row][objinfo.PrimaryField]);
                }
            }
        }
        private void ReplaceIDs(ref ObjectRecords data, ObjectInfo objinfo)
        {
            //replace Guid's
            if (data.Table != null && data.Table.Tables.Count > 0)
            {
                // Rewrites every Guid and string column except the primary key through the
                // existing mappings. References to objects that already got new IDs in this
                // import, including parents and earlier references, then follow those objects. The
                // O table is not rewritten.
                DataTable table = data.Table.Tables[0];
                for (int row = 0; row < table.Rows.Count; row++)
                {
                    for (int i = 0; i < table.Columns.Count; i++)
                    {
                        if (table.Columns[i].ColumnName.ToUpper() != objinfo.PrimaryField.ToUpper())
                        {
                            if (table.Columns[i].DataType == typeof(Guid))
                            {
                                if (table.Rows[row][i] != DBNull.Value)
                                {
                                    table.Rows[row][i] = GetReplacedKey(table.Rows[row][i]);
                                }
                            }
                            else if (table.Columns[i].DataType == typeof(string))
                            {
                                if (table.Rows[row][i] != DBNull.Value)
                                {
                                    table.Rows[row][i] = GetReplacedKey(table.Rows[row][i]);
                                }
                            }
                        }
                    }
                }
            }

            if (data.TableH != null && data.TableH.Tables.Count > 0)
            {
                DataTable table = data.TableH.Tables[0];
                for (int row = 0; row < table.Rows.Count; row++)
                {
                    for (int i = 0; i < table.Columns.Count; i++)
                    {
                        if (table.Columns[i].ColumnName.ToUpper() != objinfo.PrimaryField.ToUpper())
                        {
                            if (table.Columns[i].DataType == typeof(Guid))
                            {
                                if (table.Rows[row][i] != DBNull.Value)
                                {
                                    table.Rows[row][i] = GetReplacedKey(table.Rows[row][i]);
                                }
                            }
                            else if (table.Columns[i].DataType == typeof(string))
                            {
                                if (table.Rows[row][i] != DBNull.Value)
                                {
                                    table.Rows[row][i] = GetReplacedKey(table.Rows[row][i]);
                                }
                            }
                        }
                    }
                }
            }
        }
        private void ChangeName(ref ObjectRecords data, ObjectInfo objinfo)
        {
            // Writes m_ObjectNewName into the name field of a main table holding one or two rows.
            // The field is found through sObjType and sObjProp on the target. With more rows, or
            // when no name field is found, nothing changes.
            if (data.Table != null && m_ObjectNewName != null)
            {
                if (data.Table.Tables.Count > 0 && m_ObjectNewName.Length > 0)
                {
                    DataTable table = data.Table.Tables[0];
                    if (table.Rows.Count == 1 || table.Rows.Count == 2)
                    {
                        //For Query Objects two tables have to be referenced
                        for (int row = 0; row < table.Rows.Count; row++)
                        {
                            string namefield = GetNameField(ObjectInfoType.Target, objinfo.ObjectName);
                            if (namefield != null)
                            {
                                if (table.Columns.Contains(namefield))
                                {
                                    table.Rows[row][namefield] = m_ObjectNewName;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="mainObject">if set to <c>true</c> [main object].</param>
        /// <param name="isAuthenticationObject">if set to <c>true</c> [is authentication object].</param>
        /// <returns></returns>
        private bool SaveData(ObjectRecords data, bool mainObject, bool isAuthenticationObject)
        {
            // Decides for each row of the main table whether and how the object is stored. Both
            // source and target must know the type, and the table must have rows. It returns true
            // when at least one row was stored or counted as existing, and also when
            // ImportToDatabase is false.
            bool result = false;
            if (data != null)
            {
                if (data.ObjectType != null)
                {
                    ObjectInfo sourceobjinfo = GetObjectInfo(ObjectInfoType.Source, data.ObjectType);
                    ObjectInfo targetobjinfo = GetObjectInfo(ObjectInfoType.Target, data.ObjectType);
                    if (sourceobjinfo != null && targetobjinfo != null)
                    {
                        if (ContainsData(data.Table))
                        {
                            // ChangeIDs runs before ReplaceIDs, so the object's own new key is
                            // already mapped when the other columns are rewritten.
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

                            if (this.ExternalOutput != null)
                            {
                                // The copy is keyed by the upper-case DataSet name and is taken
                                // after the ID and name changes.
                                var outputdata = new KeyValuePair<string, DataSet>(data.Table.DataSetName.ToUpperInvariant(), data.Table.Copy());
                                this.ExternalOutput.Add(outputdata);
                            }

                            if (!this.ImportToDatabase)
                            {
                                // exportiere Daten nicht in die Datenbank
                                return true;
                            }

                            ArrayList existingOIDs = new ArrayList();
                            for (int i = 0; i < data.Table.Tables[0].Rows.Count; i++)
                            {
                                DataRow row = data.Table.Tables[0].Rows[i];
                                string oid = row[sourceobjinfo.PrimaryField].ToString().ToUpper();
                                // Rows of objects already handled in this import are skipped, so
                                // an object repeated in the stream is stored only once.
                                if (!m_ExistingGuid.Contains(oid))
                                {
                                    if (isAuthenticationObject)
                                    {
                                        //check for Identifier 
                                        string identifier = row[FIELD_IDENTIFIER].ToString();
                                        // An authorization object that the target already holds
                                        // under the same Identifier, compared case-insensitively,
                                        // is not inserted. Its source ID is mapped to the target
                                        // ID, so rows read later point at it.
                                        string tablename = targetobjinfo.Table;
                                        string selectstatement = string.Format("select * from {0} where upper({1})=upper('{2}')", tablename, FIELD_IDENTIFIER, ReplicationTools.DoubleQuotation(identifier));
                                        using (DataSet ds = ReplicationTools.LoadSourceTableAsNew(TargetConnection, tablename, selectstatement))
                                        {
                                            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                                            {
                                                string targetID = ds.Tables[0].Rows[0][targetobjinfo.PrimaryField].ToString().ToUpper();
                                                m_SourceTransfer.Add(oid, targetID);
                                                m_ExistingGuid.Add(oid);
                                            }
                                            else
                                            {
                                                //Objekt ist static, ignore Active column
                                                if (!GetIsObjectStatic(oid))
                                                {
                                                    // A new authorization object that is not listed in
                                                    // sObjStatic is inserted with Active set to 0 on
                                                    // every row of the table.
                                                    foreach (DataRow rw in data.Table.Tables[0].Rows)
                                                    {
                                                        rw[FIELD_ACTIVE] = 0;
                                                    }
                                                }
                                                // A SqlException leaves the object unmarked, so it
                                                // is neither counted nor skipped when it appears
                                                // again.
                                                try
                                                {
                                                    SaveData(data, sourceobjinfo, targetobjinfo, oid);
                                                    existingOIDs.Add(oid);
                                                    m_ExistingGuid.Add(oid);
                                                }
                                                catch (SqlException)
                                                {
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //Default Objects
                                        bool exists = ObjectExist(targetobjinfo.Table, targetobjinfo.PrimaryField, oid);
                                        // Ordinary objects are matched by primary key in the
                                        // target.
                                        if (!exists)
                                        {
                                            bool found = false;
                                            // AllObjects always inserts a missing object.
                                            // UnknownObjects first looks for a target object with
                                            // the same unique-constraint values and, if one is
                                            // found, maps the source ID to it instead of
                                            // inserting. Either way the object counts as handled.
                                            switch (m_ImportRule)
                                            {
                                                case ImportRule.AllObjects:
                                                    found = false;
                                                    break;
                                                case ImportRule.UnknownObjects:
                                                    string newID;
                                                    found = IsUnique(row, sourceobjinfo, targetobjinfo, out newID);
                                                    if (found)
                                                        AddKey(oid, newID);
                                                    break;
                                            }
                                            if (!found)
                                                SaveData(data, sourceobjinfo, targetobjinfo, oid);
                                            existingOIDs.Add(oid);
                                            m_ExistingGuid.Add(oid);
                                        }
                                        else
                                        {
                                            // The first column of the row is taken as the existing
                                            // object's ID and published through the ObjectID
                                            // property.
                                            m_targetObjectID = new ObjectId(row[0].ToString());
                                            m_ExistingGuid.Add(oid);
                                            switch (m_ImportRule)
                                            {
                                                // With AllObjects, an existing top-level object
                                                // aborts the import. Existing children and
                                                // references are left as they are and are not
                                                // counted, so their nested blocks are not stored.
                                                case ImportRule.AllObjects:
                                                    if (mainObject)//Wenn Objekttransfer
                                                        throw new ReplicationObjectAlreadyExistException(this.GetType());
                                                    break;
                                                case ImportRule.UnknownObjects:
                                                    // With UnknownObjects, an existing object counts as
                                                    // handled, so its children and references are still
                                                    // imported.
                                                    existingOIDs.Add(oid);
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                            result = existingOIDs.Count > 0;
                        }
                    }
                }
            }
            return result;
        }

        private void SaveData(ObjectRecords data, ObjectInfo sourceobjinfo, ObjectInfo targetobjinfo, string guidID)
        {
            // Stores one object. The unique-constraint test and the folder check decide first.
            // When they pass, the O rows are written, then the combination-table entry, then the
            // main rows with their checkouts, then the history rows.
            bool uniqueData = false;
            // *******************Begin Unique Test Parts***********************
            if (data.Table != null)
            {
                // The rows of each table are selected by primary key, so a table that holds
                // several objects is split per object.
                DataRow[] rows = FilterData(data.Table, sourceobjinfo.PrimaryField, guidID);
                // ****************Begin Unique
                uniqueData = IsDataUnique(rows, sourceobjinfo, targetobjinfo);
                // ********************End Unique

                // ****************Begin Special Fix
                uniqueData = CheckDataForFix(rows, sourceobjinfo, targetobjinfo, uniqueData);
                // ******************End Special Fix
            }
            // ***********************End Unique Test Parts***********************

            if (uniqueData)
            {
                // Save Order here
                // objectid ist geändert: Voraussetzung im Source-Repository ist, dass alle Objekte im Selction-Dialog berücksichtigt wurden, da sonst Child im Target-Rep keine Parents vorfinden.
                if (data.TableO != null)
                {
                    // O rows go in before the main rows, so a main row's key reference to the O
                    // table finds its target row.
                    DataRow[] Orows = FilterData(data.TableO, sourceobjinfo.PrimaryField, guidID);
                    for (int i = 0; i < Orows.Length; i++)
                    {
                        SaveToDatabase(targetobjinfo.ObjectName, Orows[i], targetobjinfo.TableO, null, false);
                    }
                }
                if (data.Table != null)
                {
                    if (targetobjinfo.CombTable != null && targetobjinfo.CombField != null)
                    {
                        SaveToDatabase(guidID, targetobjinfo.CombTable, targetobjinfo.CombField);
                    }
                    DataRow[] rows = FilterData(data.Table, sourceobjinfo.PrimaryField, guidID);
                    ArrayList ids = new ArrayList();
                    for (int row = 0; row < rows.Length; row++)
                    {
                        // A main table with an ID column is inserted with retrieveID, so a new
                        // target identity is allocated and recorded in m_IDTransfer. Tables
                        // without an ID column are copied as they are.
                        if (data.Table.Tables[0].Columns.Contains(IDENTITY_INSERT_COLUMN_ID))
                        {
                            ids.Add(Convert.ToInt64(rows[row][IDENTITY_INSERT_COLUMN_ID]));
                            SaveToDatabase(targetobjinfo.ObjectName, rows[row], targetobjinfo.Table, null, true);
                        }
                        else
                        {
                            SaveToDatabase(targetobjinfo.ObjectName, rows[row], targetobjinfo.Table, null, false);
                        }
                        SaveCheckoutToDatabase(rows[row], guidID, targetobjinfo.IDObject);
                    }
                }
                if (data.TableH != null)
                {
                    DataRow[] rows = FilterData(data.TableH, sourceobjinfo.PrimaryField, guidID);
                    if (rows.Length > 0)
                    {
                        ArrayList ids = new ArrayList();
                        for (int row = 0; row < rows.Length; row++)
                        {
                            // This check reads the main table's schema. History rows are always
                            // inserted with retrieveID.
                            if (data.Table.Tables[0].Columns.Contains(IDENTITY_INSERT_COLUMN_ID))
                            {
                                 ids.Add(Convert.ToInt64(rows[row][IDENTITY_INSERT_COLUMN_ID]));
                            }


                            SaveToDatabase(targetobjinfo.ObjectName, rows[row], targetobjinfo.TableH, null, true);
                        }
                    }
                }
            }
        }

        private bool CheckDataForFix(DataRow[] rows, ObjectInfo sourceobjinfo, ObjectInfo targetobjinfo, bool install)
        {
            // For ReportingFolder rows, records the IDModel as m_UCParentID. When the folder
            // failed the unique test, or its name is empty, all its rows are renamed Folder0,
            // Folder1 and so on until IsDataUnique accepts one, and the folder is then stored. For
            // other types the unique result passes through unchanged.
            if (sourceobjinfo.ObjectName == "ReportingFolder" && rows.Length > 0)
            {
                m_UCParentID = rows[0][FIELD_IDMODEL].ToString();
                // UNIT-Import-Bug TitleFIX: Doppelte Titel im Report-Tree
                if (!install || string.IsNullOrEmpty(rows[0][FIELD_NAME].ToString()))
                {
                    // For example, if Folder0 and Folder1 are already claimed, the loop tries
                    // both, accepts Folder2 and returns true, leaving folderIndex at 2 for the
                    // next folder.
                    while (true)
                    {
                        string newname = "Folder" + folderIndex;
                        for (int i = 0; i < rows.Length; i++)
                        {
                            rows[i][FIELD_NAME] = newname;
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

        private string GenerateUniqueString(DataRow row, ObjectInfo sourceobjinfo, ObjectUniqueInfo sourceobjuniqueinfo)
        {
            // Builds the key for one unique constraint: the object name, then for each field the
            // delimiter, the field, the delimiter and the value, and, when the row has
            // StampStatus, whether that status is active. For example, type F, field Name with
            // value A and StampStatus 1 give F|Name|A|StampStatus|True.
            StringBuilder b = new StringBuilder();
            b.Append(sourceobjinfo.ObjectName);
            for (int i = 0; i < sourceobjuniqueinfo.Fields.Count; i++)
            {
                string field = sourceobjuniqueinfo.Fields[i];
                b.Append(DELIMITER);
                if (row.Table.Columns.Contains(field))
                {
                    b.Append(field);
                    b.Append(DELIMITER);
                    b.Append(row[field].ToString());
                }
                else
                {
                    // A field missing from the row gives an empty key, which disables the
                    // constraint for this row. The exception is UCParentID, for which the
                    // delimiter and m_UCParentID are appended when it is set.
                    if (field == FIELD_UCPARENTID || field == FIELD_UCPARENTID.ToUpper())
                    {
                        if (m_UCParentID.Length > 0)
                        {
                            b.Append(m_UCParentID);
                            continue;
                        }
                    }
                    return string.Empty;
                }
            }
            if (row.Table.Columns.Contains(FIELD_STAMPSTATUS))
            {
                b.Append(DELIMITER);
                short stampstatus = Convert.ToInt16(row[FIELD_STAMPSTATUS]);
                // StampStatus 0 or 3 counts as False; every other value counts as True.
                bool valid = (stampstatus != 0) && (stampstatus != 3);
                b.Append(FIELD_STAMPSTATUS);
                b.Append(DELIMITER);
                b.Append(valid.ToString());
            }
            return b.ToString();
        }

        private bool IsDataUnique(DataRow[] rows, ObjectInfo sourceobjinfo, ObjectInfo targetobjinfo)
        {
            // Checks every row against every unique constraint of the type. A key already in
            // m_UniqueImport makes the data not unique. Only when all keys are new are they
            // claimed, so a rejected object reserves nothing. With no constraints everything
            // counts as unique. Uniqueness is tracked only among rows of this import, not against
            // the target.
            bool unique = true;
            ObjectUniqueInfo[] uniqueinfos = GetObjectUniqueInfo(sourceobjinfo.IDObject);
            if (uniqueinfos.Length > 0)
            {
                ArrayList cals = new ArrayList();
                for (int i = 0; i < rows.Length; i++)
                {
                    for (int j = 0; j < uniqueinfos.Length; j++)
                    {
                        string str = GenerateUniqueString(rows[i], targetobjinfo, uniqueinfos[j]);
                        if (str.Length > 0)
                        {
                            if (m_UniqueImport.ContainsKey(str))
                            {
                                unique = false;
                            }
                            else
                            {
                                cals.Add(str);
                            }
                        }
                    }
                }
                if (unique)
                {
                    for (int i = 0; i < cals.Count; i++)
                    {
                        m_UniqueImport.Add((string)cals[i], null);
                    }
                }
            }
            return unique;
        }

        private bool IsUnique(DataRow row, ObjectInfo sourceobjinfo, ObjectInfo targetobjinfo, out string newID)
        {
            // Returns true when a target row already has the same values in every field of some
            // unique constraint, and returns that row's primary key in newID. Constraints are
            // tried in order and the first match wins.
            newID = null;
            bool found = false;
            ObjectUniqueInfo[] uniqueinfos = GetObjectUniqueInfo(targetobjinfo.IDObject);
            for (int i = 0; i < uniqueinfos.Length; i++)
            {
                StringBuilder whereclause = new StringBuilder();
                for (int j = 0; j < uniqueinfos[i].Fields.Count; j++)
                {
                    string tablefield = uniqueinfos[i].Fields[j];
                    //Target-Table has all Fields
                    if (!row.Table.Columns.Contains(tablefield))
                        return false;
                    // If the row lacks a field of any constraint, the method returns false at
                    // once, so the constraints after it are not tried.
                    object fieldvalue = row[tablefield];
                    if (j != 0)
                        whereclause.Append(" AND ");

                    if (fieldvalue is DBNull)
                    {
                        // DBNull becomes an IS NULL test. Fields that reference other objects are
                        // compared in upper case and all others as stored, giving a condition such
                        // as (Name='A') AND (IDParent='B1').
                        whereclause.Append(string.Format("({0} is null)", tablefield));
                    }
                    else
                    {
                        ObjectRefInfo[] references = GetObjectRefInfo(ObjectInfoType.Source, targetobjinfo.ObjectName, tablefield, ReferenceType.All);
                        if (references.Length > 0)
                        {
                            string fieldstr = ReplicationTools.DoubleQuotation(fieldvalue.ToString().ToUpper());
                            whereclause.Append(string.Format("({0}='{1}')", tablefield, fieldstr));
                        }
                        else
                        {
                            string fieldstr = ReplicationTools.DoubleQuotation(fieldvalue.ToString());
                            whereclause.Append(string.Format("({0}='{1}')", tablefield, fieldstr));
                        }
                    }
                }
                if (whereclause.Length > 0)
                {
                    string selectstatement = String.Format("select {0} from {1} where {2}", targetobjinfo.PrimaryField, targetobjinfo.Table, whereclause.ToString());
                    using (DataSet ds = ReplicationTools.LoadSourceTableAsNew(TargetConnection, targetobjinfo.Table, selectstatement))
                    {
                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                        {
                            found = true;
                            newID = ds.Tables[0].Rows[0][targetobjinfo.PrimaryField].ToString();
                            break;
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// true, falls die Objekt-Tabelle ein Unique Constraint aufweist
        /// </summary>
        /// <param name="sourceInfo">Quelle oder Ziel</param>
        /// <param name="objectTypeId">ID des Objekttyps</param>
        /// <param name="columnName">Name des zu prüfenden Felds</param>
        /// <returns>true, falls die Objekt-Tabelle ein Unique Constraint auf dem angegebenen Feld aufweist</returns>
        private bool HasUniqueConstraint(ObjectInfoType sourceInfo, string objectTypeId, string columnName)
        {
            // Get the constraint info and compare each element; true if match any
            var uniqueInfo = GetObjectUniqueInfo(objectTypeId);
            // Compares the column name case-insensitively with every field of every constraint of
            // the type. The sourceInfo argument does not affect the result.
            return uniqueInfo.Any(c => c.Fields.Any(f => f.Equals(columnName, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Column of TableInfo holding a table's type ID. IsCombinationTable and
        /// GetReferencedObjectDefaultValue read it.
        /// </summary>
        private const string TableTypeColumn = "IDTableType";

        /// <summary>
        /// Gibt an, ob die benannte Tabelle die Eigenschaft Kreuztabelle hat
        /// </summary>
        private bool IsCombinationTable(ObjectInfoType sourceInfo, string tableName)
        {
            // Looks up the table by its upper-case name in TableInfo or TargetTableInfo and
            // compares its type ID with a fixed ID. Any failure, such as an unknown table, counts
            // as false.
            var tableList = string.Empty;
            switch (sourceInfo)
            {
                case ObjectInfoType.Source:
                    tableList = "TableInfo";
                    break;
                case ObjectInfoType.Target:
                    tableList = TABLE_TARGETTABLEINFO;
                    break;
            }

            try
            {
                var tableRow = WorkingSet.Tables[tableList].Select(string.Format("Name='{0}'", tableName.ToUpper()));
                return tableRow[0][TableTypeColumn].ToString().ToUpper() == "CE096112-923B-458F-894F-EF63D3E9B7E9";
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Streams
        private void SaveData(DataType dataType, BinaryWriter binarywriter)
        {
            // Writes a bare tag as a little-endian Int32. Marker tags such as ObjectStart or
            // ChildEnd carry no payload.
            binarywriter.Write((int)dataType);
        }

        private DataType LoadType(BinaryReader binaryreader)
        {
            // Reads the next tag. At the end of the stream ReadInt32 throws EndOfStreamException,
            // which LoadObject and LoadAudit use as their end signal. Values not defined in
            // DataType are cast without a check.
            int result = binaryreader.ReadInt32();
            return (DataType)result;
        }

        private void SaveData(DataType dataType, List<ObjectData> objects, BinaryWriter binarywriter)
        {
            // Layout: the tag, the list's runtime type name as a length-prefixed string, an Int32
            // count, then each item as written by ObjectData.SaveData. LoadExternalObjectData
            // reads the type name to choose the matching reader.
            binarywriter.Write((int)dataType);
            string type = objects.GetType().ToString();
            binarywriter.Write(type);
            int count = objects.Count;
            binarywriter.Write(count);
            for (int index = 0; index < count; index++)
            {
                objects[index].SaveData(binarywriter);
            }
        }

        private void SaveData(DataType dataType, string[] objects, BinaryWriter binarywriter)
        {
            // Same layout for a string array: tag, type name, count, then each string with its
            // length prefix.
            binarywriter.Write((int)dataType);
            string type = objects.GetType().ToString();
            binarywriter.Write(type);
            int count = objects.Length;
            binarywriter.Write(count);
            for (int index = 0; index < count; index++)
            {
                binarywriter.Write(objects[index]);
            }
        }

        private string[] LoadStrings(BinaryReader binaryreader)
        {
            // Reads a count followed by that many length-prefixed strings, matching the
            // string-array layout.
            int count = binaryreader.ReadInt32();
            string[] result = new string[count];
            for (int index = 0; index < count; index++)
            {
                result[index] = binaryreader.ReadString();
            }
            return result;
        }

        private List<ObjectData> LoadObjectDatas(BinaryReader binaryreader)
        {
            // Reads a count and then lets each new ObjectData read itself, matching the
            // List<ObjectData> layout.
            List<ObjectData> result = new List<ObjectData>();
            int count = binaryreader.ReadInt32();
            for (int index = 0; index < count; index++)
            {
                ObjectData data = new ObjectData();
                data.LoadData(binaryreader);
                result.Add(data);
            }
            return result;
        }

        private void SaveData(DataType dataType, string text, BinaryWriter binarywriter)
        {
            // BinaryWriter writes strings with a length prefix, so the reader needs no terminator.
            binarywriter.Write((int)dataType);
            binarywriter.Write(text);
        }

        private string LoadString(BinaryReader binaryreader)
        {
            return binaryreader.ReadString();
        }

        private void SaveData(DataType dataType, DataSet ds, BinaryWriter binarywriter)
        {
            // Serialises the DataSet as XML with its schema into a memory stream, writes the byte
            // length as an Int32, and copies the bytes in chunks no larger than MaximumBuffersize.
            // The length is cast to int, so the XML must be under 2 GB.
            binarywriter.Write((int)dataType);
            using (LargeMemoryStream memorystream = new LargeMemoryStream())
            {
                ds.WriteXml(memorystream, XmlWriteMode.WriteSchema);
                int length = (int)memorystream.Length;
                binarywriter.Write(length);
                memorystream.Seek(0, SeekOrigin.Begin);
                int rest = length;
                int buffersize = (int)memorystream.MaximumBuffersize;
                // A DataSet smaller than the buffer size gets a buffer of exactly its length. For
                // example, with a buffer size of 1,000,000 and 2,500,000 bytes, chunks of
                // 1,000,000, 1,000,000 and 500,000 bytes are written.
                if (rest < buffersize)
                    buffersize = rest;
                byte[] buffer = new byte[buffersize];
                while (rest > 0)
                {
                    int readsize = buffersize;
                    if (readsize > rest)
                        readsize = rest;
                    memorystream.Read(buffer, 0, readsize);
                    binarywriter.Write(buffer, 0, readsize);
                    rest -= readsize;
                }
            }
        }

        private DataSet LoadDataSet(BinaryReader binaryreader)
        {
            // Reverses the DataSet writer: it reads the length, copies that many bytes in chunks
            // into a memory stream, and reads the DataSet together with its schema.
            DataSet ds = new DataSet();
            int length = binaryreader.ReadInt32();
            using (LargeMemoryStream memorystream = new LargeMemoryStream())
            {
                int rest = length;
                int buffersize = (int)memorystream.MaximumBuffersize;
                if (rest < buffersize)
                    buffersize = rest;
                byte[] buffer = new byte[buffersize];
                while (rest > 0)
                {
                    int readsize = buffersize;
                    if (readsize > rest)
                        readsize = rest;
                    // ReadBytes returns a new array for each chunk, which replaces the buffer
                    // allocated above.
                    buffer = binaryreader.ReadBytes(readsize);
                    memorystream.Write(buffer, 0, readsize);
                    rest -= readsize;
                }
                memorystream.Position = 0;
                // DTD processing is prohibited and no resolver is set, so the embedded XML cannot
                // pull in external entities or documents while it is read.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader xmlreader = XmlReader.Create(memorystream, settings))
                {
                    ds.ReadXml(xmlreader, XmlReadMode.ReadSchema);
                }
            }
            return ds;
        }

        private void SaveData(DataType dataType, StringCollection coll, BinaryWriter binarywriter)
        {
            // Layout: the tag, an Int32 count, then each string with its length prefix.
            binarywriter.Write((int)dataType);
            binarywriter.Write(coll.Count);
            for (int index = 0; index < coll.Count; index++)
            {
                binarywriter.Write(coll[index]);
            }
        }

        private StringCollection LoadStringCollection(BinaryReader binaryreader)
        {
            // Reads the count and then that many strings, matching the StringCollection writer.
            StringCollection coll = new StringCollection();
            int count = binaryreader.ReadInt32();
            for (int index = 0; index < count; index++)
            {
                string str = binaryreader.ReadString();
                coll.Add(str);
            }
            return coll;
        }

        private void SaveData(DataType dataType, SortedList list, BinaryWriter binarywriter)
        {
            // Writes the count, then key and value pairs in sorted key order. Keys and values must
            // be strings, as the casts require.
            binarywriter.Write((int)dataType);
            binarywriter.Write(list.Count);
            for (int index = 0; index < list.Count; index++)
            {
                binarywriter.Write((string)list.GetKey(index));
                binarywriter.Write((string)list.GetByIndex(index));
            }
        }

        /// <summary>
        /// LoadSortedList transforms a stream to a Sortedlist. The stream has to include first a key and after this the value.
        /// </summary>
        /// <param name="binaryreader"></param>
        /// <returns></returns>
        private SortedList LoadSortedList(BinaryReader binaryreader)
        {
            // SortedList.Add throws on a duplicate key. Data written from a SortedList cannot
            // contain one.
            SortedList list = new SortedList();
            int count = binaryreader.ReadInt32();
            for (int index = 0; index < count; index++)
            {
                string key = binaryreader.ReadString();
                string value = binaryreader.ReadString();
                list.Add(key, value);
            }
            return list;
        }

        private void FireExternalData(string externalDataType, Object externalData)
        {
            // Passes the data to the base class's event with this instance as the sender.
            FireProcessExternalData(this, externalDataType, externalData);
        }

        #endregion

        #region Private Functions

        private bool ContainsData(DataSet data)
        {
            // True only when the first table exists and has at least one row.
            if (data != null && data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        private DataRow[] FilterData(DataSet dataset, string fieldName, string ID)
        {
            if (dataset != null && dataset.Tables.Count > 0)
            {
                // Selects the rows of the first table whose field equals ID through a
                // DataTable.Select filter; for example, IDObject='AB12' returns all rows of that
                // object. A missing DataSet or table gives an empty array.
                DataRow[] rows = dataset.Tables[0].Select(string.Format("{0}='{1}'", fieldName, ID));
                return rows;
            }
            return new DataRow[0];
        }

        private DataRow[] FilterData(DataSet dataset, string fieldName, ArrayList list)
        {
            if (dataset != null && dataset.Tables.Count > 0)
            {
                // The values are joined without quotes into a filter such as ID in (1,2,3), which
                // suits numeric values.
                StringBuilder sb = new StringBuilder();
                int counter;
                for (counter = 0; counter < list.Count; counter++)
                {
                    if (counter > 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append(list[counter].ToString());
                }
                DataRow[] rows = dataset.Tables[0].Select(string.Format("{0} in ({1})", fieldName, sb.ToString()));
                return rows;
            }
            return new DataRow[0];
        }

        private string GetTargetTableName(TableType tableType, string tableName)
        {
            // Maps a source table name to the name stored in the matching CS column of TableInfo,
            // looking the name up in upper case in the name column for the table kind. Exactly one
            // match is required; otherwise the result is empty.
            string result = string.Empty;
            string targetfield = string.Empty;
            string sourcefield = string.Empty;
            switch (tableType)
            {
                case TableType.Table:
                    sourcefield = FIELD_NAME;
                    targetfield = "NameCS";
                    break;
                case TableType.TableO:
                    sourcefield = "NameO";
                    targetfield = "NameOCS";
                    break;
                case TableType.TableX:
                    sourcefield = "NameX";
                    targetfield = "NameXCS";
                    break;
                case TableType.TableH:
                    sourcefield = "NameH";
                    targetfield = "NameHCS";
                    break;
                case TableType.TableY:
                    sourcefield = "NameY";
                    targetfield = "NameYCS";
                    break;
            }
            string filter = string.Format("{0}='{1}'", sourcefield, tableName.ToUpper());
            DataRow[] rows = WorkingSet.Tables[TABLE_TABLEINFO].Select(filter);
            if (rows.Length == 1)
            {
                result = rows[0][targetfield].ToString();
            }
            return result;
        }

        /// <summary>
        /// Ermittelt den Namen des Namensfelds
        /// </summary>
        /// <param name="objectType">z.B. objectdefinition</param>
        /// <returns>z.B. objectname</returns>
        private string GetNameField(ObjectInfoType sourceInfo, string objectType)
        {
            // Reads the name of the property flagged IsName = '1' for the type from sObjType and
            // sObjProp on the chosen connection. An error, or the lack of a row, yields an empty
            // string.
            string namefield = string.Empty;
            IReplicationConnect conn = null;
            switch (sourceInfo)
            {
                case ObjectInfoType.Source:
                    conn = SourceConnection;
                    break;
                case ObjectInfoType.Target:
                    conn = TargetConnection;
                    break;
            }
            if (conn != null)
            {
                try
                {
                    string sql = string.Format("select p.Name from sObjType o,sObjProp p where o.IDObjType=p.IDObjType and p.IsName = '1' and o.Name = '{0}'", ReplicationTools.DoubleQuotation(objectType));
                    using (DatabaseCommand sqlcmd = conn.CreateCommand(sql, CommandType.Text))
                    {
                        Object result = sqlcmd.ExecuteScalar();
                        if (result != null)
                        {
                            namefield = result.ToString();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return namefield;
        }

        private ObjectInfo GetObjectInfo(ObjectInfoType sourceInfo, string objectType)
        {
            // Returns the info only when exactly one row matches ObjName and the type is not in
            // NotExportedObjects; otherwise it returns null. Callers treat null as an unknown type
            // and skip it.
            string tableinfo = string.Empty;
            switch (sourceInfo)
            {
                case ObjectInfoType.Source:
                    tableinfo = TABLE_SOURCEOBJECTINFO;
                    break;
                case ObjectInfoType.Target:
                    tableinfo = TABLE_TARGETOBJECTINFO;
                    break;
            }
            DataRow[] rows = WorkingSet.Tables[tableinfo].Select(string.Format("ObjName='{0}'", objectType));
            if (rows.Length == 1)
            {
                var objectInfo = new ObjectInfo(rows[0]);
                if (!NotExportedObjects.Contains(objectInfo.ObjectName.ToUpperInvariant()))
                {
                    return objectInfo;
                }
            }
            return null;
        }

        private ObjectExtPropInfo[] GetObjectExtPropInfo(ObjectInfoType sourceInfo, string objectType)
        {
            // Returns the extended-property rows of the type, sorted by ExtFieldName.
            string tableinfo = string.Empty;
            switch (sourceInfo)
            {
                case ObjectInfoType.Source:
                    tableinfo = TABLE_SOURCEOBJECTEXTPROPINFO;
                    break;
                case ObjectInfoType.Target:
                    tableinfo = TABLE_TARGETOBJECTEXTPROPINFO;
                    break;
            }
            string selectstatement = string.Format("ObjName='{0}'", objectType);
            DataRow[] rows = WorkingSet.Tables[tableinfo].Select(selectstatement, "ExtFieldName Asc");
            ObjectExtPropInfo[] result = new ObjectExtPropInfo[rows.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                result[i] = new ObjectExtPropInfo(rows[i]);
            }
            return result;
        }

        private ObjectChildInfo[] GetObjectChildInfo(string objectType)
        {
            // Returns child definitions sorted by SortOrder. When the first entry's ObjectName is
            // AuthorizationObject, compared case-insensitively, the list is emptied, so
            // authorization objects are handled without children.
            string selectstatement = string.Format("ObjName='{0}'", objectType);
            DataRow[] rows = WorkingSet.Tables[TABLE_OBJECTCHILDINFO].Select(selectstatement, "SortOrder Asc");
            ObjectChildInfo[] infos = new ObjectChildInfo[rows.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                infos[i] = new ObjectChildInfo(rows[i]);
            }
            if (infos.Length > 0 && infos[0].ObjectName.ToUpper() == "AUTHORIZATIONOBJECT")
            {
                infos = new ObjectChildInfo[0];
            }
            return infos;
        }

        private ObjectRefInfo[] GetObjectRefInfo(ObjectInfoType infoType, string objectType, ReferenceType refType)
        {
            // Selects reference definitions of a type by kind. Parent means IsParent='1'. Others
            // excludes primary-key and parent fields, while OthersAndParent excludes only
            // primary-key fields. All takes every row, and an unknown kind selects nothing through
            // the filter 0=1. References to types in NotExportedObjects are dropped.
            string tableinfo = string.Empty;
            switch (infoType)
            {
                case ObjectInfoType.Source:
                    tableinfo = TABLE_OBJECTREFINFO;
                    break;
                case ObjectInfoType.Target:
                    tableinfo = TABLE_TARGETOBJECTREFINFO;
                    break;
            }
            string selectstatement = string.Empty;
            switch (refType)
            {
                case ReferenceType.All:
                    selectstatement = string.Format("ObjName='{0}'", objectType);
                    break;
                case ReferenceType.PK:
                    selectstatement = string.Format("ObjName='{0}' AND PK='1'", objectType);
                    break;
                case ReferenceType.Parent:
                    selectstatement = string.Format("ObjName='{0}' AND IsParent='1'", objectType);
                    break;
                case ReferenceType.Others:
                    selectstatement = string.Format("ObjName='{0}' AND PK='0' AND IsParent='0'", objectType);
                    break;
                case ReferenceType.OthersAndParent:
                    selectstatement = string.Format("ObjName='{0}' AND PK='0'", objectType);
                    break;
                default:
                    selectstatement = "0=1";
                    break;
            }
            DataRow[] rows = WorkingSet.Tables[tableinfo].Select(selectstatement);
            List<ObjectRefInfo> result = new List<ObjectRefInfo>();
            for (int i = 0; i < rows.Length; i++)
            {
                var refInfo = new ObjectRefInfo(rows[i]);
                if (!NotExportedObjects.Contains(refInfo.RefObjectName.ToUpperInvariant()))
                {
                    result.Add(refInfo);
                }
            }
            return result.ToArray();
        }

        private ObjectRefInfo[] GetObjectRefInfo(ObjectInfoType infoType, string objectName, string fieldName, ReferenceType refType)
        {
            // Same selection, limited to one field. It tells whether a given column refers to
            // another object.
            string tableinfo = string.Empty;
            switch (infoType)
            {
                case ObjectInfoType.Source:
                    tableinfo = TABLE_OBJECTREFINFO;
                    break;
                case ObjectInfoType.Target:
                    tableinfo = TABLE_TARGETOBJECTREFINFO;
                    break;
            }
            string selectstatement = string.Empty;
            switch (refType)
            {
                case ReferenceType.All:
                    selectstatement = string.Format("ObjName='{0}' AND FieldName='{1}'", objectName, fieldName);
                    break;
                case ReferenceType.PK:
                    selectstatement = string.Format("ObjName='{0}' AND FieldName='{1}' AND PK='1'", objectName, fieldName);
                    break;
                case ReferenceType.Parent:
                    selectstatement = string.Format("ObjName='{0}' AND FieldName='{1}' AND IsParent='1'", objectName, fieldName);
                    break;
                case ReferenceType.Others:
                    selectstatement = string.Format("ObjName='{0}' AND FieldName='{1}' AND PK='0' AND IsParent='0'", objectName, fieldName);
                    break;
                case ReferenceType.OthersAndParent:
                    selectstatement = string.Format("ObjName='{0}' AND FieldName='{1}' AND PK='0'", objectName, fieldName);
                    break;
                default:
                    selectstatement = "0=1";
                    break;
            }
            DataRow[] rows = WorkingSet.Tables[tableinfo].Select(selectstatement);
            var result = new List<ObjectRefInfo>();
            for (int i = 0; i < rows.Length; i++)
            {
                var refInfo = new ObjectRefInfo(rows[i]);
                if (!NotExportedObjects.Contains(refInfo.RefObjectName.ToUpperInvariant()))
                {
                    result.Add(refInfo);
                }
            }
            return result.ToArray();
        }

        private ObjectUniqueInfo[] GetObjectUniqueInfo(string objectID)
        {
            // Builds up to three unique constraints for a type ID from TargetObjectUniqueInfo, one
            // per order level from 1 to 3, adding the field of every matching row to its level.
            // The result is cut to the highest level found, and with no rows it is empty.
            string selectstatement = string.Format("IDObjType='{0}'", objectID.ToUpper());
            DataRow[] rows = WorkingSet.Tables[TABLE_TARGETOBJECTUNIQUEINFO].Select(selectstatement, string.Empty);
            int maxlevel = 0;
            ObjectUniqueInfo[] objuniqueinfos = new ObjectUniqueInfo[3];
            for (int i = 1; i <= 3; i++)
            {
                for (int j = 0; j < rows.Length; j++)
                {
                    if (ObjectUniqueInfo.IsOrder(rows[j], i))
                    {
                        if (objuniqueinfos[i - 1] == null)
                        {
                            maxlevel = i;
                            objuniqueinfos[i - 1] = new ObjectUniqueInfo(rows[j], i);
                        }
                        else
                        {
                            objuniqueinfos[i - 1].AddField(rows[j]);
                        }
                    }
                }
            }
            ObjectUniqueInfo[] objuniqueinfos2 = new ObjectUniqueInfo[maxlevel];
            if (maxlevel > 0)
            {
                Array.Copy(objuniqueinfos, objuniqueinfos2, maxlevel);
            }
            return objuniqueinfos2;
        }

        private bool GetIsObjectStatic(string objectID)
        {
            // True when the target's sObjStatic table, as loaded into WorkingSet, lists the ID.
            string selectstatement = string.Format("IDObject='{0}'", objectID.ToUpper());
            DataRow[] rows = WorkingSet.Tables[TABLE_TARGETSOBJSTATIC].Select(selectstatement, string.Empty);
            return rows.Length > 0;
        }

        private DataRow GetObjectInitialRaw(string objectID)
        {
            // Linear search by upper-case IDObject. The caller passes an upper-case ID, so
            // differences in case don't prevent a match.
            foreach (DataRow row in dsAllObjInitial.Tables[0].Rows)
            {
                string id = row[FIELD_IDOBJECT].ToString().ToUpper();
                if (objectID == id)
                {
                    return row;
                }
            }
            return null;
        }

        private object GetReferencedObjectDefaultValue(ObjectRefInfo refObjInfo)
        {
            // For a reference into an enumeration table, identified by its TableInfo type ID,
            // loads that table from the target. It returns the referenced field of the row named
            // UNKNOWN, compared case-insensitively, or of the first row if there is no such row.
            // Other tables, and empty ones, yield null, so the caller keeps its default.
            using (DataSet tableNames = new DataSet())
            {
                var refRow = WorkingSet.Tables[TABLE_TABLEINFO].Select(string.Format("Name = '{0}'", refObjInfo.RefTableName.ToUpper()));
                var count = refRow.Length;
                var tableType = new ObjectId(refRow[0][TableTypeColumn].ToString());
                var isEnumTable = tableType == EnumTypeObjectId;
                if (isEnumTable)
                {
                    ReplicationTools.LoadSourceTableAsNew(tableNames, TargetConnection, refObjInfo.RefTableName);
                    if (tableNames.Tables.Count > 0 && tableNames.Tables[0].Rows.Count > 0)
                    {
                        var unknownEntry = tableNames.Tables[0].Rows.Cast<DataRow>().FirstOrDefault(r => r[FIELD_NAME].ToString().ToUpper() == "UNKNOWN");
                        if (unknownEntry != null)
                        {
                            return unknownEntry[refObjInfo.RefFieldName];
                        }
                        return tableNames.Tables[0].Rows[0][refObjInfo.RefFieldName];
                    }
                }
            }
            return null;
        }
        #endregion

        #region Object Members - DataType
        /// <summary>
        /// Tags written as Int32 values before each record. The numbers are part of the file
        /// format, so changing or reusing one breaks existing files. Object, child and reference
        /// blocks each follow the same pattern of a Start tag, a name tag, table tags, a Fini tag
        /// at which the collected tables are stored, and an End tag.
        /// </summary>
        private enum DataType
        {
            DatabaseInfo = 0,
            UserRecord = 1,
            Header = 2,
            Version = 3,
            AuthorizationObject = 10,
            ObjectStart = 20,
            ObjectName = 21,
            ObjectTable = 22,
            ObjectTableO = 23,
            ObjectTableX = 24,
            ObjectTableH = 25,
            ObjectTableY = 26,
            ParentTypes = 40,
            ParentIDs = 41,
            ObjectFini = 48,
            ObjectEnd = 49,
            ChildStart = 50,
            ChildObject = 51,
            ChildTable = 52,
            ChildTableO = 53,
            ChildTableX = 54,
            ChildTableH = 55,
            ChildTableY = 56,
            ChildFini = 78,
            ChildEnd = 79,
            ReferenceStart = 80,
            RefObject = 81,
            RefTable = 82,
            RefTableO = 83,
            RefTableX = 84,
            RefTableH = 85,
            RefTableY = 86,
            ReferenceFini = 108,
            ReferenceEnd = 109,
            TablesObjInitial = 110,
            ExternalData = 120,
            AuditTable = 121,
            AuditExTable = 122,
            AuditEnd = 123

        }
        #endregion

        #region Object Members - ImportRule
        /// <summary>
        /// AllObjects inserts every missing object and fails when the main object already exists.
        /// UnknownObjects maps objects to target objects that share their ID or their unique
        /// values, and inserts only the rest.
        /// </summary>
        internal enum ImportRule
        {
            AllObjects = 0, UnknownObjects = 1
        }
        #endregion

        #region Object Members - ObjectInfoType
        /// <summary>
        /// Selects whether a lookup reads the tables of the exporting side or the Target-prefixed
        /// tables of the target.
        /// </summary>
        private enum ObjectInfoType
        {
            Source = 0, Target = 1
        }
        #endregion

        #region Object Members - ReferenceType
        /// <summary>
        /// Selects which reference definitions GetObjectRefInfo returns, by the PK and IsParent
        /// flags.
        /// </summary>
        private enum ReferenceType
        {
            All = 0, PK = 1, Parent = 2, Others = 3, OthersAndParent = 4
        }
        #endregion

        #region Object Members - TableType
        /// <summary>
        /// Selects the pair of TableInfo name columns used by GetTargetTableName.
        /// </summary>
        private enum TableType
        {
            Table = 0, TableO = 1, TableX = 2, TableH = 3, TableY = 4
        }
        #endregion

    }
}
