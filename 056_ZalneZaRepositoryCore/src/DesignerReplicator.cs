using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using ZalneZa.Log;

using System.Runtime.Serialization.Formatters.Binary;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Core.Objects;
using ZalneZa.Repository.Core.Sso;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Serializable so a loaded instance can be turned into bytes by Serialize and rebuilt by
    /// Create. Fields marked NonSerialized, including the repository and every id map, are not
    /// carried over; only the auto-properties survive, such as the version data, the ids and the
    /// CopyData objects with their Data.
    /// </summary>
    [Serializable]
    internal class DesignerReplicator
    {
        /// <summary>
        /// Base container for one snapshot: Data maps each requested ObjectDescriptor to the rows
        /// read for it, each row an ArrayList of property values in the layout that
        /// ObjectType.GetPropertyValue indexes. Subclasses fill Data from their constructors.
        /// GetDataTable needs the live Repository, while GetValues and Data also work on a
        /// deserialized copy.
        /// </summary>
        [Serializable]
        internal class CopyDataBaseObject
        {
            /// <summary>
            /// Excluded from serialization, so after Create this is null and only the cached Data
            /// survives; GetDataTable on such an object has no repository to query.
            /// </summary>
            [NonSerialized]
            private RepositoryBase _repository = null;

            /// <summary>
            /// Data is created here, before any subclass constructor body runs, so the LoadData
            /// calls in the subclasses can always add to it.
            /// </summary>
            public CopyDataBaseObject(RepositoryBase repository)
            {
                this.Repository = repository;

                this.Data = new Dictionary<ObjectDescriptor, List<ArrayList>>();
            }

            /// <summary>
            /// Keys are the descriptors passed in LoadData, not the stored types that
            /// GetSsoRoleAuthenticationObjectNameByOperation maps them to; ImportData looks source
            /// rows up here by that same descriptor.
            /// </summary>
            public Dictionary<ObjectDescriptor, List<ArrayList>> Data
            {
                get;
                set;
            }

            public RepositoryBase Repository
            {
                get { return _repository; }
                private set { _repository = value; }
            }

            /// <summary>
            /// Returns null instead of throwing when the descriptor was never loaded, for example
            /// for every key of an ApmCopyData built with an empty AleaId. Callers that read Count
            /// straight away depend on the descriptor having been loaded.
            /// </summary>
            public List<ArrayList> GetValues(ObjectDescriptor type)
            {
                if (Data.ContainsKey(type))
                {
                    return Data[type];
                }
                else
                {
                    return null;
                }
            }

            public List<ArrayList> GetDataTable(ObjectDescriptor copyObjectType, ObjectId id = null)
            {
                string where = string.Empty;

                // Example: ProjectOrModelRole with id A gives "@@IDProjectOrModel = 'A'".
                // AuthorizationObject ignores id and keeps only active rows. Role permission and
                // role authorization object rows share GetRolePermissionWhereClause, and
                // RegisterredModelRolePermission keeps rows whose role permission belongs to a
                // role of model id through a nested subquery.
                if (copyObjectType == ObjectDescriptors.ApplicationBookingStore)
                {
                    where = "@@ID = '" + id + "'";
                }
                else if (copyObjectType == ObjectDescriptors.AuthorizationObject)
                {
                    where = "@@Active = 1 ";
                }
                else if (copyObjectType == ObjectDescriptors.ProjectOrModelRole)
                {
                    where = "@@IDProjectOrModel = '" + id + "'";
                }
                else if (copyObjectType == ObjectDescriptors.ProjectOrModelRolePermission)
                {
                    where = GetRolePermissionWhereClause(id);
                }
                else if (copyObjectType == ObjectDescriptors.ProjectOrModelRoleAuthorizationObject)
                {
                    where = GetRolePermissionWhereClause(id);
                }
                else if (copyObjectType == ObjectDescriptors.RegisterredModelRolePermission)
                {
                    where = "@@IDRolePerm in (select IDCMRolePerm from cCMRolePerm " + " where IDCombModelRole in " + "(select IDCombModelRole from cCombModelRole " + " where IDCombModel = '" + id + "'))";
                }

                // The descriptor passes through GetSsoRoleAuthenticationObjectNameByOperation
                // first, so the four SSO user and group role types all read the same
                // SsoRoleAuthenticationObj rows with no filter, and each of their Data entries
                // holds that full set.
                return Repository.SelectObjects(GetSsoRoleAuthenticationObjectNameByOperation(copyObjectType), where, DataLoadingType.Eager, DataReturnType.SimpleLists);
            }

            /// <summary>
            /// Maps the four SSO role link descriptors to the single stored type
            /// SsoRoleAuthenticationObj and returns every other descriptor unchanged. GetDataTable
            /// uses it for reading. ImportData uses it in the Sso section to choose the type that
            /// is inserted, updated and deleted, while the original descriptor still drives key and
            /// field handling.
            /// </summary>
            public static ObjectDescriptor GetSsoRoleAuthenticationObjectNameByOperation(ObjectDescriptor copyObjectType)
            {
                if (copyObjectType == ObjectDescriptors.SsoManualUserRole)
                {
                    return ObjectDescriptors.SsoRoleAuthenticationObj;
                }
                else if (copyObjectType == ObjectDescriptors.SsoCustomUserRole)
                {
                    return ObjectDescriptors.SsoRoleAuthenticationObj;
                }
                else if (copyObjectType == ObjectDescriptors.SsoManualGroupRole)
                {
                    return ObjectDescriptors.SsoRoleAuthenticationObj;
                }
                else if (copyObjectType == ObjectDescriptors.SsoCustomGroupRole)
                {
                    return ObjectDescriptors.SsoRoleAuthenticationObj;
                }

                return copyObjectType;
            }

            /// <summary>
            /// Yields the role subquery limited to model id only once Data already holds a
            /// ProjectOrModelRole entry; otherwise whereIn stays empty and an empty clause, which
            /// adds no narrowing, is returned. This makes the LoadData order matter:
            /// ProjectOrModelRole has to be added before the role permission and role authorization
            /// object entries.
            /// </summary>
            private string GetRolePermissionWhereClause(ObjectId id)
            {
                string whereIn = string.Empty;

                try
                {
                    if (Data.ContainsKey(ObjectDescriptors.ProjectOrModelRole))
                    {
                        return "@@IDRole in (select IDCombModelRole from cCombModelRole " + "where IDCombModel='" + id + "')";
                    }

                    if (whereIn.Length > 0)
                    {
                        whereIn = whereIn.Substring(0, whereIn.Length - 1);

                        whereIn = "@@IDRole in (" + whereIn + ")";
                    }
                }
                catch
                {
                    whereIn = string.Empty;
                }
                return whereIn;
            }
        }

        /// <summary>
        /// Snapshot of all SSO tables. None is narrowed by an id, so the whole user, group, role,
        /// permission, membership and property data of the repository is loaded as soon as the
        /// object is constructed.
        /// </summary>
        [Serializable]
        internal class SsoCopyData : CopyDataBaseObject
        {
            public SsoCopyData(RepositoryBase repository)
                : base(repository)
            {
                LoadData();
            }

            /// <summary>
            /// Clearing first lets LoadData run on a filled Data without Dictionary.Add throwing
            /// for an existing key; each Add then stores a fresh GetDataTable result.
            /// </summary>
            private void LoadData()
            {
                if (Data.Count > 0)
                {
                    Data.Clear();
                }

                Data.Add(ObjectDescriptors.SsoManualUser, this.GetDataTable(ObjectDescriptors.SsoManualUser));
                Data.Add(ObjectDescriptors.SsoManualGroup, this.GetDataTable(ObjectDescriptors.SsoManualGroup));
                Data.Add(ObjectDescriptors.SsoCustomUser, this.GetDataTable(ObjectDescriptors.SsoCustomUser));
                Data.Add(ObjectDescriptors.SsoCustomGroup, this.GetDataTable(ObjectDescriptors.SsoCustomGroup));
                Data.Add(ObjectDescriptors.SsoRole, this.GetDataTable(ObjectDescriptors.SsoRole));
                Data.Add(ObjectDescriptors.SsoPermission, this.GetDataTable(ObjectDescriptors.SsoPermission));
                Data.Add(ObjectDescriptors.SsoRolePermission, this.GetDataTable(ObjectDescriptors.SsoRolePermission));
                // These four entries each receive the same unfiltered SsoRoleAuthenticationObj
                // rows, because GetDataTable reads the mapped stored type for them.
                Data.Add(ObjectDescriptors.SsoManualUserRole, this.GetDataTable(ObjectDescriptors.SsoManualUserRole));
                Data.Add(ObjectDescriptors.SsoCustomUserRole, this.GetDataTable(ObjectDescriptors.SsoCustomUserRole));
                Data.Add(ObjectDescriptors.SsoManualGroupRole, this.GetDataTable(ObjectDescriptors.SsoManualGroupRole));
                Data.Add(ObjectDescriptors.SsoCustomGroupRole, this.GetDataTable(ObjectDescriptors.SsoCustomGroupRole));
                Data.Add(ObjectDescriptors.SsoManualUserManualGroup, this.GetDataTable(ObjectDescriptors.SsoManualUserManualGroup));
                Data.Add(ObjectDescriptors.SsoCustomUserManualGroup, this.GetDataTable(ObjectDescriptors.SsoCustomUserManualGroup));
                Data.Add(ObjectDescriptors.SsoCustomGroupManualGroup, this.GetDataTable(ObjectDescriptors.SsoCustomGroupManualGroup));
                Data.Add(ObjectDescriptors.SsoPropertyDefinitionSet, this.GetDataTable(ObjectDescriptors.SsoPropertyDefinitionSet));
                Data.Add(ObjectDescriptors.SsoPropertyDefinition, this.GetDataTable(ObjectDescriptors.SsoPropertyDefinition));
                Data.Add(ObjectDescriptors.SsoPropertyValue, this.GetDataTable(ObjectDescriptors.SsoPropertyValue));
            }
        }

        /// <summary>
        /// Snapshot of repository level security: authorization objects, repository roles and their
        /// links, registered applications and permissions, all loaded unfiltered apart from the
        /// Active condition on authorization objects.
        /// </summary>
        [Serializable]
        internal class CosCopyData : CopyDataBaseObject
        {
            public CosCopyData(RepositoryBase repository)
                : base(repository)
            {
                LoadData();
            }

            private void LoadData()
            {
                if (Data.Count > 0)
                {
                    Data.Clear();
                }
                Data.Add(ObjectDescriptors.AuthorizationObject, this.GetDataTable(ObjectDescriptors.AuthorizationObject));
                Data.Add(ObjectDescriptors.AuthorizationObjectRepositoryRole, this.GetDataTable(ObjectDescriptors.AuthorizationObjectRepositoryRole));
                Data.Add(ObjectDescriptors.RepositoryRole, this.GetDataTable(ObjectDescriptors.RepositoryRole));
                Data.Add(ObjectDescriptors.RepositoryRolePermission, this.GetDataTable(ObjectDescriptors.RepositoryRolePermission));
                Data.Add(ObjectDescriptors.RegisterredApplication, this.GetDataTable(ObjectDescriptors.RegisterredApplication));
                Data.Add(ObjectDescriptors.RegisterredRolePermission, this.GetDataTable(ObjectDescriptors.RegisterredRolePermission));
                Data.Add(ObjectDescriptors.Permission, this.GetDataTable(ObjectDescriptors.Permission));
            }
        }
        /// <summary>
        /// Snapshot scoped to one project or model id. When AleaId is null or empty nothing is
        /// loaded and Data stays empty, so GetValues returns null for every descriptor.
        /// </summary>
        [Serializable]
        internal class ApmCopyData : CopyDataBaseObject
        {
            public ObjectId AleaId { get; set; }

            /// <summary>
            /// The id is stored before LoadData runs so that every read inside it can pass the id
            /// along.
            /// </summary>
            public ApmCopyData(RepositoryBase repository, ObjectId aleaId)
                : base(repository)
            {
                this.AleaId = aleaId;

                if (!ObjectId.IsNullOrEmpty(AleaId))
                {
                    LoadData();
                }
            }

            private void LoadData()
            {
                if (Data.Count > 0)
                {
                    Data.Clear();
                }

                // Every read passes AleaId, but GetDataTable narrows only ProjectOrModelRole, the
                // two role link types and RegisterredModelRolePermission by it; Alea, Permission,
                // AuthorizationObject and RegisterredApplication come back as their full sets,
                // with only active rows for AuthorizationObject.
                Data.Add(ObjectDescriptors.Alea, this.GetDataTable(ObjectDescriptors.Alea, AleaId));
                Data.Add(ObjectDescriptors.Permission, this.GetDataTable(ObjectDescriptors.Permission, AleaId));
                Data.Add(ObjectDescriptors.AuthorizationObject, this.GetDataTable(ObjectDescriptors.AuthorizationObject, AleaId));
                // ProjectOrModelRole is added before the two entries that follow, so
                // GetRolePermissionWhereClause finds it in Data and returns the narrowing clause
                // for them.
                Data.Add(ObjectDescriptors.ProjectOrModelRole, this.GetDataTable(ObjectDescriptors.ProjectOrModelRole, AleaId));
                Data.Add(ObjectDescriptors.ProjectOrModelRoleAuthorizationObject, this.GetDataTable(ObjectDescriptors.ProjectOrModelRoleAuthorizationObject, AleaId));
                Data.Add(ObjectDescriptors.ProjectOrModelRolePermission, this.GetDataTable(ObjectDescriptors.ProjectOrModelRolePermission, AleaId));
                Data.Add(ObjectDescriptors.RegisterredApplication, this.GetDataTable(ObjectDescriptors.RegisterredApplication, AleaId));
                Data.Add(ObjectDescriptors.RegisterredModelRolePermission, this.GetDataTable(ObjectDescriptors.RegisterredModelRolePermission, AleaId));
            }
        }

        [Serializable]
        internal class ApplicationBookingStoreCopyData : CopyDataBaseObject
        {
            public ApplicationBookingStoreCopyData(RepositoryBase dataObject, ObjectId applicationBookingStoreId)
                : base(dataObject)
            {
                this.ApplicationBookingStoreId = applicationBookingStoreId;

                if (!ObjectId.IsNullOrEmpty(ApplicationBookingStoreId))
                {
                    LoadData();
                }
            }

            public ObjectId ApplicationBookingStoreId { get; set; }

            private void LoadData()
            {
                if (Data.Count > 0)
                {
                    Data.Clear();
                }

                // Order mirrors ApmCopyData: ProjectOrModelRole is loaded before the role
                // permission and role authorization object entries, whose where clause depends on
                // it being present in Data.
                Data.Add(ObjectDescriptors.ApplicationBookingStore, this.GetDataTable(ObjectDescriptors.ApplicationBookingStore, ApplicationBookingStoreId));
                Data.Add(ObjectDescriptors.AuthorizationObject, this.GetDataTable(ObjectDescriptors.AuthorizationObject, ApplicationBookingStoreId));
                Data.Add(ObjectDescriptors.Permission, this.GetDataTable(ObjectDescriptors.Permission, ApplicationBookingStoreId));
                Data.Add(ObjectDescriptors.ProjectOrModelRole, this.GetDataTable(ObjectDescriptors.ProjectOrModelRole, ApplicationBookingStoreId));
                Data.Add(ObjectDescriptors.ProjectOrModelRoleAuthorizationObject, this.GetDataTable(ObjectDescriptors.ProjectOrModelRoleAuthorizationObject, ApplicationBookingStoreId));
                Data.Add(ObjectDescriptors.ProjectOrModelRolePermission, this.GetDataTable(ObjectDescriptors.ProjectOrModelRolePermission, ApplicationBookingStoreId));
                Data.Add(ObjectDescriptors.RegisterredApplication, this.GetDataTable(ObjectDescriptors.RegisterredApplication, ApplicationBookingStoreId));
                Data.Add(ObjectDescriptors.RegisterredModelRolePermission, this.GetDataTable(ObjectDescriptors.RegisterredModelRolePermission, ApplicationBookingStoreId));
            }
        }

        /// <summary>
        /// Event id passed to every ApplicationContext.Log.Info call made while replicating.
        /// </summary>
        private const int ReplicationLogEvent = 2622;

        /// <summary>
        /// Repository this replicator reads from and writes to. It is NonSerialized, so an instance
        /// rebuilt by Create has no repository and can serve only as a data source.
        /// </summary>
        [NonSerialized]
        private readonly RepositoryBase _repository;
        /// <summary>
        /// Maps an upper-cased source ProjectOrModelRole id to the target id of the role with the
        /// same name. GetObjectMappings fills it, and ImportData extends it with the ids it
        /// generates for newly inserted roles, so later link rows in the same section point at the
        /// new role.
        /// </summary>
        [NonSerialized]
        readonly Dictionary<string, string> _projectRoleModelMap = new Dictionary<string,string>();
        /// <summary>
        /// Upper-cased source RegisterredApplication id to target id, matched by application name;
        /// used to rewrite IDRegisterredApplication on inserts and updates.
        /// </summary>
        [NonSerialized]
        readonly Dictionary<string, string> _regAppMap = new Dictionary<string,string>();
        /// <summary>
        /// Upper-cased source Permission id to target id, matched by name. It also feeds the role
        /// and permission pair keys from which _compRolePermMap is built.
        /// </summary>
        [NonSerialized]
        readonly Dictionary<string, string> _permissionMap = new Dictionary<string,string>();
        /// <summary>
        /// Upper-cased source manual user id to target id, matched by name without regard to case.
        /// When manual groups are mapped their pairs are merged in without overwriting, so this one
        /// map resolves IDCombAuthObj values that point at either a user or a group.
        /// </summary>
        [NonSerialized]
        readonly Dictionary<string, string> _manualUserMap = new Dictionary<string,string>();
        /// <summary>
        /// Upper-cased source manual group id to target id, matched by name; used for IDManualGroup
        /// fields, and its pairs are also copied into _manualUserMap.
        /// </summary>
        [NonSerialized]
        readonly Dictionary<string, string> _manualGroupMap = new Dictionary<string,string>();
        /// <summary>
        /// Upper-cased source custom user id to target id, matched by Identifier; custom group
        /// pairs are merged in the same way manual groups are merged into _manualUserMap.
        /// </summary>
        [NonSerialized]
        readonly Dictionary<string, string> _customUserMap = new Dictionary<string,string>();
        /// <summary>
        /// Upper-cased source custom group id to target id, matched by Identifier.
        /// </summary>
        [NonSerialized]
        readonly Dictionary<string, string> _customGroupMap = new Dictionary<string,string>();
        /// <summary>
        /// Upper-cased source authorization object id to upper-cased target id, matched by
        /// Identity. Unlike the other maps, the Identity comparison is case-sensitive.
        /// </summary>
        [NonSerialized]
        readonly Dictionary<string, string> _authorizationObjectMap = new Dictionary<string,string>();
        /// <summary>
        /// Source ProjectOrModelRolePermission id to target id for rows whose role and permission
        /// pair matches after remapping; target rows without a match map their own id to itself.
        /// Used to rewrite IDRolePerm of RegisterredModelRolePermission rows.
        /// </summary>
        [NonSerialized]
        readonly Dictionary<string, string> _compRolePermMap = new Dictionary<string,string>();
        /// <summary>
        /// Deserialized snapshot whose CopyData objects supply the source rows; every Compare
        /// section throws CopyDataToDesignerSourceDataNotSetException when it is null.
        /// </summary>
        [NonSerialized]
        private DesignerReplicator _sourceDesignerReplicator = null;
        /// <summary>
        /// Primary keys of the source rows per logical descriptor in the current section. Cleared
        /// when a section starts, and read by the Copy delete rules to check that the owning object
        /// of a target link row is part of the source.
        /// </summary>
        [NonSerialized]
        readonly Dictionary<ObjectDescriptor, List<ObjectId>> _allSourceObjects = new Dictionary<ObjectDescriptor, List<ObjectId>>();
        /// <summary>
        /// Primary keys of the target rows per logical descriptor in the current section. Inserts
        /// of rows that reference an authorization object are dropped when the remapped id is
        /// missing from the AuthorizationObject list here.
        /// </summary>
        [NonSerialized]
        readonly Dictionary<ObjectDescriptor, List<ObjectId>> _allTargetObjects = new Dictionary<ObjectDescriptor, List<ObjectId>>();
        /// <summary>
        /// Operations per section. TransferData stores its arguments here and copies the one for
        /// the running section into _transferOperation.
        /// </summary>
        [NonSerialized]
        private TransferOperation _cosTransferOperation;
        [NonSerialized]
        private TransferOperation _apmTransferOperation;
        [NonSerialized]
        private TransferOperation _absTransferOperation;
        /// <summary>
        /// Operation in effect for the section being processed; ImportData reads only this field to
        /// decide between inserting, updating and deleting.
        /// </summary>
        [NonSerialized]
        private TransferOperation _transferOperation;
        /// <summary>
        /// Section being processed. It chooses which CopyData pair ImportData reads and how
        /// GetObjectMappings and the IDProjectOrModel handling behave, and TransferData sets it
        /// before each section.
        /// </summary>
        [NonSerialized]
        private TransferSection _transferSection = TransferSection.Sso;




        /// <summary>
        /// The repository must not be null, since its Connector is read at once. The schema version
        /// and ObjectVersion recorded here travel with Serialize, and TransferData on the receiving
        /// side compares them with its own.
        /// </summary>
        public DesignerReplicator(RepositoryBase repository)
        {
            this.SsoDataObject = null;
            this.CosDataObject = null;
            this.ApplicationBookingStoreDataObject = null;
            this.SsoTransferOperation = TransferOperation.None;

            this.ApmDataObject = null;
            this.AlwaysUpdatePassword = false;


            this.DataBaseSchemaVersion = RepositoryDefinition.DatabaseVersion.ToString();
            this.ObjectVersion = 1;
            this.ProviderType = repository.Connector.ProviderType;
            _repository = repository;

        }

        /// <summary>
        /// Always 1 for instances made by this constructor; TransferData rejects a source whose
        /// value is lower than the target's.
        /// </summary>
        public int ObjectVersion { get; private set; }

        /// <summary>
        /// String form of RepositoryDefinition.DatabaseVersion at construction. TransferData parses
        /// it back into a DatabaseVersion and refuses a source that is newer than the target.
        /// </summary>
        public string DataBaseSchemaVersion { get; private set; }

        /// <summary>
        /// Must be set before LoadTargetData for the Apm section to have data. It is also the scope
        /// used for ProjectOrModelRole rows in the Apm section, both in compare keys and as the
        /// IDProjectOrModel that is written.
        /// </summary>
        public ObjectId AleaId { get; set; }

        /// <summary>
        /// Counterpart of AleaId for the ApplicationBookingStore section; with a null or empty
        /// value no booking store data is loaded.
        /// </summary>
        public ObjectId ApplicationBookingStoreId { get; set; }

        public DesignerReplicator SourceDesignerReplicator
        {
            get
            {
                return _sourceDesignerReplicator;
            }
            set
            {
                _sourceDesignerReplicator = value;
            }
        }

        /// <summary>
        /// When false, a changed PASSWORD of a manual user is written only if CanUpdateField allows
        /// it; when true the password is always written.
        /// </summary>
        public bool AlwaysUpdatePassword { get; set; }

        /// <summary>
        /// The CopyData objects are ordinary serialized auto-properties, so rows loaded on one
        /// instance survive Serialize and Create and are read from the SourceDesignerReplicator
        /// during ImportData.
        /// </summary>
        internal SsoCopyData SsoDataObject { get; set; }

        internal CosCopyData CosDataObject { get; set; }

        internal ApmCopyData ApmDataObject { get; set; }

        internal ApplicationBookingStoreCopyData ApplicationBookingStoreDataObject { get; set; }

        /// <summary>
        /// Unlike the other three operations this one is an auto-property without a NonSerialized
        /// backing field, so Serialize carries its value.
        /// </summary>
        public TransferOperation SsoTransferOperation { get; set; }

        public TransferOperation CosTransferOperation
        {
            get
            {
                return _cosTransferOperation;
            }
            set
            {
                _cosTransferOperation = value;
            }
        }

        public TransferOperation ApmTransferOperation
        {
            get
            {
                return _apmTransferOperation;
            }
            set
            {
                _apmTransferOperation = value;
            }
        }

        public TransferOperation AbsTransferOperation
        {
            get
            {
                return _absTransferOperation;
            }
            set
            {
                _absTransferOperation = value;
            }
        }

        /// <summary>
        /// TransferData overwrites this as it moves through the sections, so a value set from
        /// outside only holds until the next TransferData call.
        /// </summary>
        public TransferSection CurrentTransferSection
        {
            get
            {
                return _transferSection;
            }
            set
            {
                _transferSection = value;
            }
        }

        /// <summary>
        /// Copied from the connector at construction and serialized with the replicator.
        /// </summary>
        public ProviderType ProviderType { get; private set; }

        /// <summary>
        /// Snapshots the repository into CopyData objects: Sso and Cos always, Apm and
        /// ApplicationBookingStore only when their ids are set; otherwise those properties keep
        /// their current value, which is null after construction. TransferData skips a section
        /// whose target CopyData is null. Always returns true.
        /// </summary>
        public bool LoadTargetData()
        {
          
            SsoDataObject = new SsoCopyData(_repository);

            CosDataObject = new CosCopyData(_repository);

            if (!ObjectId.IsNullOrEmpty(AleaId))
            {
                ApmDataObject = new ApmCopyData(_repository, AleaId);
            }

            if (!ObjectId.IsNullOrEmpty(ApplicationBookingStoreId))
            {
                ApplicationBookingStoreDataObject = new ApplicationBookingStoreCopyData(_repository, ApplicationBookingStoreId);
            }

            return true;
        }

        /// <summary>
        /// Runs a transfer with the operations currently stored in the properties.
        /// </summary>
        public bool TransferData()
        {
            return TransferData(SsoTransferOperation, _cosTransferOperation, _apmTransferOperation, _absTransferOperation);
        }

        /// <summary>
        /// Validates before touching any data: a missing source, a lower ObjectVersion, unparsable
        /// schema versions or a source schema newer than the target each throw. It then runs the
        /// four sections in fixed order. A section runs only when its operation is not None and the
        /// target has its CopyData, and the source needs the matching CopyData too, since
        /// ImportData reads it.
        /// </summary>
        public bool TransferData(TransferOperation ssoTransferOperation, TransferOperation cosTransferOperation, TransferOperation apmTransferOperation, TransferOperation absTransferOperation)
        {
            // Each section that runs overwrites this, so the return value is the result of the
            // last section that ran, or false when none did.
            bool commit = false;


            if (SourceDesignerReplicator == null)
            {
                throw new CopyDataToDesignerSourceDataNotSetException(GetType());
            }

            if (SourceDesignerReplicator.ObjectVersion < this.ObjectVersion)
            {
                throw new CopyDataToDesignerWrongSourceDataVersionException(GetType());
            }

            DatabaseVersion sourceVersion;
            DatabaseVersion targetVersion;
            // A parse failure of either string is reported as one InvalidOperationException that
            // names both raw values.
            try
            {
                sourceVersion = new DatabaseVersion(SourceDesignerReplicator.DataBaseSchemaVersion);
                targetVersion = new DatabaseVersion(this.DataBaseSchemaVersion);
            }
            catch
            {
                throw new InvalidOperationException(string.Format("Failed to compare database versions. Source version: {0}, Target Version: {1}", SourceDesignerReplicator.DataBaseSchemaVersion, this.DataBaseSchemaVersion));
            }
            // An equal or older source schema is accepted; only a strictly newer one is rejected.
            if (sourceVersion > targetVersion)
            {
                throw new ReplicationVersionMismatchException(GetType(), string.Empty, targetVersion, sourceVersion);
            }

            SsoTransferOperation = ssoTransferOperation;
            _cosTransferOperation = cosTransferOperation;
            _apmTransferOperation = apmTransferOperation;
            _absTransferOperation = absTransferOperation;

            // Each section follows the same pattern: set _transferSection even if its operation is
            // None, copy the operation into _transferOperation, and clear both key lists so the
            // delete rules see only objects of this section.
            _transferSection = TransferSection.Sso;
            if (SsoTransferOperation != TransferOperation.None)
            {
                _transferOperation = SsoTransferOperation;
                _allSourceObjects.Clear();
                _allTargetObjects.Clear();
             
                if (SsoDataObject != null)
                {
                    commit = CompareSsoData();
                }
            }

            // Runs after the SSO section on every call, whatever SsoTransferOperation is, against
            // the target repository.
            TransferSsoObjects ssoObjects=new TransferSsoObjects(_repository);
            ssoObjects.Transfer();
          
            _transferSection = TransferSection.Cos;
            if (_cosTransferOperation != TransferOperation.None)
            {
                _transferOperation = cosTransferOperation;
                _allSourceObjects.Clear();
                _allTargetObjects.Clear();
                if (CosDataObject != null)
                {
                    commit = CompareCosData();
                }
            }

            // Apm and ApplicationBookingStore both write ProjectOrModelRole rows, each under its
            // own scope id, which ImportData chooses by _transferSection.
            _transferSection = TransferSection.Apm;
            if (_apmTransferOperation != TransferOperation.None)
            {
                _transferOperation = apmTransferOperation;
                _allSourceObjects.Clear();
                _allTargetObjects.Clear();
                if (ApmDataObject != null)
                {
                    commit = CompareApmData();
                }
            }

            _transferSection = TransferSection.ApplicationBookingStore;
            if (_absTransferOperation != TransferOperation.None)
            {
                _transferOperation = absTransferOperation;
                _allSourceObjects.Clear();
                _allTargetObjects.Clear();
                if (ApplicationBookingStoreDataObject != null)
                {
                    commit = CompareAbsData();
                }
            }
            
            return commit;
        }

        /// <summary>
        /// Runs the SSO steps in dependency order: users and groups first, so their id maps exist
        /// before role links, memberships and property values remap IDCombAuthObj and similar
        /// fields, and roles and permissions before role permissions. The &amp;= operator on bool
        /// always evaluates its right side, so every step runs even if an earlier one returned
        /// false.
        /// </summary>
        private bool CompareSsoData()
        {
            bool done;

            if (SourceDesignerReplicator == null)
            {
                throw new CopyDataToDesignerSourceDataNotSetException(GetType());
            }

            done = CompareSsoManualUser();
            done &= CompareSsoManualGroup();
            done &= CompareSsoCustomUser();
            done &= CompareSsoCustomGroup();
            done &= CompareSsoRole();
            done &= CompareSsoPermission();
            done &= CompareSsoRolePermission();
            done &= CompareSsoManualUserToRole();
            done &= CompareSsoCustomUserToRole();
            done &= CompareSsoManualGroupToRole();
            done &= CompareSsoCustomGroupToRole();
            done &= CompareSsoManualUserToManualGroup();
            done &= CompareSsoCustomUserToManualGroup();
            done &= CompareSsoCustomGroupToManualGroup();
            done &= CompareSsoPropertyDefenitionSet();
            done &= CompareSsoPropertyDefenition();
            done &= CompareSsoPropertyValue();
            done &= CompareSsoManualUser();


            return done;
        }

        /// <summary>
        /// Manual users match on ID plus Name, where the source ID is first mapped to the target id
        /// of the same-named user. The excluded fields only shrink the list of fields a Replace
        /// update may change; inserted rows still take every value from the source.
        /// </summary>
        private bool CompareSsoManualUser()
        {
            List<string> excludedFieldList = new List<string>();
            excludedFieldList.Add("AccountDisabled");
            excludedFieldList.Add("BadLoginCount");
            return ImportData(ObjectDescriptors.SsoManualUser, "ID", new string[] { "ID", "Name" }, excludedFieldList);
        }

        private bool CompareSsoManualGroup()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.SsoManualGroup, "ID", new string[] { "ID", "Name" }, excludedFieldList);
        }

        private bool CompareSsoCustomUser()
        {
            List<string> excludedFieldList = new List<string>();
            // Custom users and groups match on Identifier alone, so a source and a target row with
            // equal Identifier count as one object even when their ids differ.
            return ImportData(ObjectDescriptors.SsoCustomUser, "ID", new string[] { "Identifier" }, excludedFieldList);
        }

        private bool CompareSsoCustomGroup()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.SsoCustomGroup, "ID", new string[] { "Identifier" }, excludedFieldList);
        }

        /// <summary>
        /// Roles and permissions match on Name only. GetObjectMappings builds no id map for SsoRole
        /// or SsoPermission, so link rows keep the source role and permission ids.
        /// </summary>
        private bool CompareSsoRole()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.SsoRole, "ID", new string[] { "Name" }, excludedFieldList);
        }

        private bool CompareSsoPermission()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.SsoPermission, "ID", new string[] { "Name" }, excludedFieldList);
        }

        /// <summary>
        /// Role permissions match on the permission and role id pair as stored, with no remapping
        /// in ImportData.
        /// </summary>
        private bool CompareSsoRolePermission()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.SsoRolePermission, "ID", new string[] { "IDPerm", "IDRole" }, excludedFieldList);
        }

        /// <summary>
        /// Role link rows match on IDCombAuthObj plus IDRole, and ImportData remaps IDCombAuthObj
        /// through _manualUserMap for all four link types, which is why manual groups are merged
        /// into that map. ID is also left out of the updatable field list.
        /// </summary>
        private bool CompareSsoManualUserToRole()
        {
            List<string> excludedFieldList = new List<string>();
            excludedFieldList.Add("ID");
            return ImportData(ObjectDescriptors.SsoManualUserRole, "ID", new string[] { "IDCombAuthObj", "IDRole" }, excludedFieldList);
        }

        private bool CompareSsoCustomUserToRole()
        {
            List<string> excludedFieldList = new List<string>();
            excludedFieldList.Add("ID");
            return ImportData(ObjectDescriptors.SsoCustomUserRole, "ID", new string[] { "IDCombAuthObj", "IDRole" }, excludedFieldList);
        }

        private bool CompareSsoManualGroupToRole()
        {
            List<string> excludedFieldList = new List<string>();
            excludedFieldList.Add("ID");
            return ImportData(ObjectDescriptors.SsoManualGroupRole, "ID", new string[] { "IDCombAuthObj", "IDRole" }, excludedFieldList);
        }

        private bool CompareSsoCustomGroupToRole()
        {
            List<string> excludedFieldList = new List<string>();
            excludedFieldList.Add("ID");
            return ImportData(ObjectDescriptors.SsoCustomGroupRole, "ID", new string[] { "IDCombAuthObj", "IDRole" }, excludedFieldList);
        }

        /// <summary>
        /// Membership rows match on the user and group pair after both ends are remapped to target
        /// ids.
        /// </summary>
        private bool CompareSsoManualUserToManualGroup()
        {
            List<string> excludedFieldList = new List<string>();
            excludedFieldList.Add("ID");
            return ImportData(ObjectDescriptors.SsoManualUserManualGroup, "ID", new string[] { "IDManualUser", "IDManualGroup" }, excludedFieldList);
        }

        /// <summary>
        /// Custom user and custom group memberships build their keys without remapping in
        /// ImportData, while inserts and updates still rewrite IDCustomUser, IDCustomGroup and
        /// IDManualGroup through the custom and manual maps.
        /// </summary>
        private bool CompareSsoCustomUserToManualGroup()
        {
            List<string> excludedFieldList = new List<string>();
            excludedFieldList.Add("ID");
            return ImportData(ObjectDescriptors.SsoCustomUserManualGroup, "ID", new string[] { "IDCustomUser", "IDManualGroup" }, excludedFieldList);
        }

        private bool CompareSsoCustomGroupToManualGroup()
        {
            List<string> excludedFieldList = new List<string>();
            excludedFieldList.Add("ID");
            return ImportData(ObjectDescriptors.SsoCustomGroupManualGroup, "ID", new string[] { "IDCustomGroup", "IDManualGroup" }, excludedFieldList);
        }

        private bool CompareSsoPropertyDefenitionSet()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.SsoPropertyDefinitionSet, "ID", new string[] { "Name" }, excludedFieldList);
        }

        private bool CompareSsoPropertyDefenition()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.SsoPropertyDefinition, "ID", new string[] { "Name" }, excludedFieldList);
        }

        /// <summary>
        /// Property values match on IDCombAuthObj alone, remapped through _manualUserMap, so only
        /// the first source row per owner takes part in the comparison.
        /// </summary>
        private bool CompareSsoPropertyValue()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.SsoPropertyValue, "ID", new string[] { "IDCombAuthObj" }, excludedFieldList);
        }

        /// <summary>
        /// Authorization objects match on Identity. ImportData returns before any write for this
        /// type, so the step only fills _authorizationObjectMap and the AuthorizationObject key
        /// lists that later link steps check.
        /// </summary>
        private bool CompareAuthorizationObject()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.AuthorizationObject, "ID", new string[] { "Identity" }, excludedFieldList);
        }

        private bool ComparePermission()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.Permission, "ID", new string[] { "Name" }, excludedFieldList);
        }


        private bool CompareRegisterredApplication()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.RegisterredApplication, "ID", new string[] { "Name" }, excludedFieldList);
        }

        /// <summary>
        /// Roles match on scope id plus Name. ImportData replaces the source IDProjectOrModel with
        /// AleaId or ApplicationBookingStoreId, so a source role still matches the same-named role
        /// in the target scope.
        /// </summary>
        private bool CompareProjectOrModelRole()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.ProjectOrModelRole, "ID", new string[] { "IDProjectOrModel", "Name" }, excludedFieldList);
        }

        /// <summary>
        /// Role authorization object rows match on the authorization object and role after both are
        /// remapped, so they must run after the roles and authorization objects of the same
        /// section.
        /// </summary>
        private bool CompareModelRoleAuthorizationObject()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.ProjectOrModelRoleAuthorizationObject, "ID", new string[] { "IDAuthorizationObject", "IDRole" }, excludedFieldList);
        }

        /// <summary>
        /// Only IDRole is remapped in the key; IDPermission is compared as read, so it matches only
        /// when the permission has the same id on both sides.
        /// </summary>
        private bool CompareProjectOrModelRolePermission()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.ProjectOrModelRolePermission, "ID", new string[] { "IDRole", "IDPermission" }, excludedFieldList);
        }

        /// <summary>
        /// Matches on IDRolePerm resolved through _compRolePermMap plus IDRegisterredApplication;
        /// the map is filled only in the Apm and ApplicationBookingStore sections.
        /// </summary>
        private bool CompareRegisterredModelRolePermission()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.RegisterredModelRolePermission, "ID", new string[] { "IDRolePerm", "IDRegisterredApplication" }, excludedFieldList);
        }

        /// <summary>
        /// Starts at true and ANDs every step. Authorization objects come first only to build their
        /// id map; roles and permissions precede the links that reference them, and applications
        /// precede their role permission links, whose IDRegisterredApplication is remapped through
        /// _regAppMap.
        /// </summary>
        private bool CompareCosData()
        {
            bool done = true;

            if (SourceDesignerReplicator == null)
            {
                throw new CopyDataToDesignerSourceDataNotSetException(GetType());
            }

            done &= CompareAuthorizationObject();
            done &= CompareRepositoryRole();
            done &= ComparePermission();
            done &= CompareAuthorizationObjectRepositoryRole();
            done &= CompareRepositoryRolePermission();
            done &= CompareRegisterredApplication();
            done &= CompareRegisterredRolePermission();

            return done;
        }

        /// <summary>
        /// Repository roles match on Name. No id map is built for them, so links keep the source
        /// role ids.
        /// </summary>
        private bool CompareRepositoryRole()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.RepositoryRole, "ID", new string[] { "Name" }, excludedFieldList);
        }

        private bool CompareAuthorizationObjectRepositoryRole()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.AuthorizationObjectRepositoryRole, "ID", new string[] { "IDAuthorizationObject", "IDRepositoryRole" }, excludedFieldList);
        }

        private bool CompareRepositoryRolePermission()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.RepositoryRolePermission, "ID", new string[] { "IDPermission", "IDRepositoryRole" }, excludedFieldList);
        }

        private bool CompareRegisterredRolePermission()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.RegisterredRolePermission, "ID", new string[] { "IDRegisterredApplication", "IDRepositoryRolePermission" }, excludedFieldList);
        }

        /// <summary>
        /// Returns true without doing anything when the target snapshot holds no Alea rows. Roles
        /// and permissions run before role permissions because their maps feed the pair keys of
        /// _compRolePermMap, and applications run before RegisterredModelRolePermission so that
        /// _regAppMap is ready.
        /// </summary>
        private bool CompareApmData()
        {
            
            bool done;

            if (SourceDesignerReplicator == null)
            {
                throw new CopyDataToDesignerSourceDataNotSetException(GetType());
            }

            if (ApmDataObject.GetValues(ObjectDescriptors.Alea).Count == 0)
            {
                return true;
            }

            done = CompareAlea();
            done &= CompareAuthorizationObject();
            done &= CompareProjectOrModelRole();
            done &= ComparePermission();
            done &= CompareModelRoleAuthorizationObject();
            done &= CompareProjectOrModelRolePermission();
            done &= CompareRegisterredApplication();
            done &= CompareRegisterredModelRolePermission();

            return done;
        }

        /// <summary>
        /// Alea rows are keyed but never written: ImportData returns right after collecting keys
        /// for this type.
        /// </summary>
        private bool CompareAlea()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.Alea, "ID", new string[] { "ID", "Name" }, excludedFieldList);
        }

        /// <summary>
        /// Same flow as CompareApmData for the booking store scope; an empty
        /// ApplicationBookingStore list in the target snapshot ends the section with true.
        /// </summary>
        private bool CompareAbsData()
        {
            
            bool done;

            if (SourceDesignerReplicator == null)
            {
                throw new CopyDataToDesignerSourceDataNotSetException(GetType());
            }

            if (ApplicationBookingStoreDataObject.GetValues(ObjectDescriptors.ApplicationBookingStore).Count == 0)
            {
                return true;
            }

            done = CompareApplicationBookingStore();
            done &= CompareAuthorizationObject();
            done &= CompareProjectOrModelRole();
            done &= ComparePermission();
            done &= CompareModelRoleAuthorizationObject();
            done &= CompareProjectOrModelRolePermission();
            done &= CompareRegisterredApplication();
            done &= CompareRegisterredModelRolePermission();

            return done;
        }

        private bool CompareApplicationBookingStore()
        {
            List<string> excludedFieldList = new List<string>();
            return ImportData(ObjectDescriptors.ApplicationBookingStore, "ID", new string[] { "ID", "Name" }, excludedFieldList);
        }

        /// <summary>
        /// Builds the id map for one descriptor by pairing source and target rows that share a
        /// natural key: first natural key to source id from the source rows, then source id to
        /// target id for each target row whose natural key is present. On duplicate names the first
        /// source row wins, while a second target row for the same source id makes Dictionary.Add
        /// throw. Descriptors without a branch leave every map untouched.
        /// </summary>
        private void GetObjectMappings(ObjectType type, List<ArrayList> sourceData, List<ArrayList> targetData)
        {
            Dictionary<string, string> mapping = new Dictionary<string, string>();
            Func<string, ArrayList, ObjectType, string> fun = (n, r, t) => t.GetPropertyValue(n, r).ToString();

            // Example: a source row with ID s1 and Name "Ops" and a target row with ID t7 and Name
            // "OPS" both key on "OPS", so _manualUserMap gets "S1" mapped to "T7".
            if (type.Descriptor == ObjectDescriptors.SsoManualUser)
            {
                _manualUserMap.Clear();
                foreach (ArrayList row in sourceData)
                {
                    string sId = fun("ID", row, type);
                    string sName = fun("Name", row, type);
                    if (!mapping.ContainsKey(sName.ToUpperInvariant()))
                        mapping.Add(sName.ToUpperInvariant(), sId.ToUpperInvariant());
                }
                foreach (ArrayList row1 in targetData)
                {
                    string sId = fun("ID", row1, type);
                    string sName = fun("Name", row1, type);
                    if (mapping.ContainsKey(sName.ToUpperInvariant()))
                        _manualUserMap.Add(mapping[sName.ToUpperInvariant()].ToUpperInvariant(), sId.ToUpperInvariant());
                }
            }
            else if (type.Descriptor == ObjectDescriptors.SsoManualGroup)
            {
                _manualGroupMap.Clear();
                foreach (ArrayList row in sourceData)
                {
                    string sId = fun("ID", row, type);
                    string sName = fun("Name", row, type);
                    if (!mapping.ContainsKey(sName.ToUpperInvariant()))
                        mapping.Add(sName.ToUpperInvariant(), sId.ToUpperInvariant());
                }
                foreach (ArrayList row1 in targetData)
                {
                    string sId = fun("ID", row1, type);
                    string sName = fun("Name", row1, type);
                    if (mapping.ContainsKey(sName.ToUpperInvariant()))
                        _manualGroupMap.Add(mapping[sName.ToUpperInvariant()].ToUpperInvariant(), sId.ToUpperInvariant());
                }
                // Merges group pairs into the user map without overwriting, so one lookup resolves
                // an IDCombAuthObj naming either a user or a group. It relies on the manual user
                // step having filled _manualUserMap earlier in the section, since only that step
                // clears it.
                foreach (var key in _manualGroupMap.Keys)
                {
                    if (!_manualUserMap.ContainsKey(key))
                        _manualUserMap.Add(key, _manualGroupMap[key]);
                }
            }
            else if (type.Descriptor == ObjectDescriptors.SsoCustomUser)
            {
                _customUserMap.Clear();
                foreach (ArrayList row in sourceData)
                {
                    string sId = fun("ID", row, type);
                    string sName = fun("Identifier", row, type);
                    if (!mapping.ContainsKey(sName.ToUpperInvariant()))
                        mapping.Add(sName.ToUpperInvariant(), sId.ToUpperInvariant());
                }
                foreach (ArrayList row1 in targetData)
                {
                    string sId = fun("ID", row1, type);
                    string sName = fun("Identifier", row1, type);
                    if (mapping.ContainsKey(sName.ToUpperInvariant()))
                        _customUserMap.Add(mapping[sName.ToUpperInvariant()].ToUpperInvariant(), sId.ToUpperInvariant());
                }
            }
            else if (type.Descriptor == ObjectDescriptors.SsoCustomGroup)
            {
                _customGroupMap.Clear();
                foreach (ArrayList row in sourceData)
                {
                    string sId = fun("ID", row, type);
                    string sName = fun("Identifier", row, type);
                    if (!mapping.ContainsKey(sName.ToUpperInvariant()))
                        mapping.Add(sName.ToUpperInvariant(), sId.ToUpperInvariant());
                }
                foreach (ArrayList row1 in targetData)
                {
                    string sId = fun("ID", row1, type);
                    string sName = fun("Identifier", row1, type);
                    if (mapping.ContainsKey(sName.ToUpperInvariant()))
                        _customGroupMap.Add(mapping[sName.ToUpperInvariant()].ToUpperInvariant(), sId.ToUpperInvariant());
                }
                // Same merge for custom groups into _customUserMap.
                foreach (var key in _customGroupMap.Keys)
                {
                    if (!_customUserMap.ContainsKey(key))
                        _customUserMap.Add(key, _customGroupMap[key]);
                }
            }
            else if (type.Descriptor == ObjectDescriptors.ProjectOrModelRole)
            {
                // Source ids are stored as read here and upper-cased only when the pair is added
                // below, so the keys of _projectRoleModelMap are upper-cased like those of the
                // other maps.
                _projectRoleModelMap.Clear();
                foreach (ArrayList row in sourceData)
                {
                    string sId = fun("ID", row, type);
                    string sName = fun("Name", row, type);
                    if (!mapping.ContainsKey(sName.ToUpperInvariant()))
                        mapping.Add(sName.ToUpperInvariant(), sId);
                }
                foreach (ArrayList row1 in targetData)
                {
                    string sId = fun("ID", row1, type);
                    string sName = fun("Name", row1, type);
                    if (mapping.ContainsKey(sName.ToUpperInvariant()))
                        _projectRoleModelMap.Add(mapping[sName.ToUpperInvariant()].ToUpperInvariant(), sId.ToUpperInvariant());
                }
            }
            else if (type.Descriptor == ObjectDescriptors.RegisterredApplication)
            {
                _regAppMap.Clear();
                foreach (ArrayList row in sourceData)
                {
                    string sId = fun("ID", row, type);
                    string sName = fun("Name", row, type);
                    if (!mapping.ContainsKey(sName.ToUpperInvariant()))
                        mapping.Add(sName.ToUpperInvariant(), sId);
                }
                foreach (ArrayList row1 in targetData)
                {
                    string sId = fun("ID", row1, type);
                    string sName = fun("Name", row1, type);
                    if (mapping.ContainsKey(sName.ToUpperInvariant()))
                        _regAppMap.Add(mapping[sName.ToUpperInvariant()].ToUpperInvariant(), sId.ToUpperInvariant());
                }
            }
            else if (type.Descriptor == ObjectDescriptors.Permission)
            {
                _permissionMap.Clear();
                foreach (ArrayList row in sourceData)
                {
                    string sId = fun("ID", row, type);
                    string sName = fun("Name", row, type);
                    if (!mapping.ContainsKey(sName.ToUpperInvariant()))
                        mapping.Add(sName.ToUpperInvariant(), sId.ToUpperInvariant());
                }
                foreach (ArrayList row1 in targetData)
                {
                    string sId = fun("ID", row1, type);
                    string sName = fun("Name", row1, type);
                    if (mapping.ContainsKey(sName.ToUpperInvariant()))
                        _permissionMap.Add(mapping[sName.ToUpperInvariant()].ToUpperInvariant(), sId.ToUpperInvariant());
                }
            }
            else if (type.Descriptor == ObjectDescriptors.AuthorizationObject)
            {
                // Ignores the sourceData and targetData arguments: source rows come from the
                // section's CopyData on the snapshot, and target rows are read again through
                // GetDataTable. Identity is compared as written, without upper-casing, and in the
                // Sso section the map is left empty.
                _authorizationObjectMap.Clear();
                // маппинг для целевой базы
                if (_transferSection == TransferSection.Cos)
                {
                    // The branch is chosen by _transferSection, which TransferData sets before
                    // each section starts.
                    var aoType = ToObjectType(ObjectDescriptors.AuthorizationObject);
                    foreach (ArrayList row in SourceDesignerReplicator.CosDataObject.GetValues(ObjectDescriptors.AuthorizationObject))
                    {
                        string sId = fun("ID", row, aoType);
                        string sIdentity = fun("Identity", row, aoType);
                        if (!mapping.ContainsKey(sIdentity))
                            mapping.Add(sIdentity, sId);
                    }
                    foreach (ArrayList row1 in CosDataObject.GetDataTable(type.Descriptor))
                    {
                        string sId = fun("ID", row1, type);
                        string sIdentity = fun("Identity", row1, type);
                        if (mapping.ContainsKey(sIdentity))
                            _authorizationObjectMap.Add(mapping[sIdentity].ToUpperInvariant(), sId.ToUpperInvariant());
                    }
                }
                else if (_transferSection == TransferSection.Apm)
                {
                    var aoType = ToObjectType(ObjectDescriptors.AuthorizationObject);
                    foreach (ArrayList row in SourceDesignerReplicator.ApmDataObject.GetValues(ObjectDescriptors.AuthorizationObject))
                    {
                        string sId = fun("ID", row, aoType);
                        string sIdentity = fun("Identity", row, aoType);
                        if (!mapping.ContainsKey(sIdentity))
                            mapping.Add(sIdentity, sId);
                    }
                    // The target read for this type passes the scope id, but GetDataTable only
                    // keeps active rows for it and does not narrow by the id.
                    foreach (ArrayList row1 in ApmDataObject.GetDataTable(type.Descriptor, AleaId))
                    {
                        string sId = fun("ID", row1, type);
                        string sIdentity = fun("Identity", row1, type);
                        if (mapping.ContainsKey(sIdentity))
                            _authorizationObjectMap.Add(mapping[sIdentity].ToUpperInvariant(), sId.ToUpperInvariant());
                    }
                }
                else if (_transferSection == TransferSection.ApplicationBookingStore)
                {
                    var aoType = ToObjectType(ObjectDescriptors.AuthorizationObject);
                    foreach (ArrayList row in SourceDesignerReplicator.ApplicationBookingStoreDataObject.GetValues(ObjectDescriptors.AuthorizationObject))
                    {
                        string sId = fun("ID", row, aoType);
                        string sIdentity = fun("Identity", row, aoType);
                        if (!mapping.ContainsKey(sIdentity))
                            mapping.Add(sIdentity, sId);
                    }
                    foreach (ArrayList row1 in ApplicationBookingStoreDataObject.GetDataTable(type.Descriptor, ApplicationBookingStoreId))
                    {
                        string sId = fun("ID", row1, type);
                        string sIdentity = fun("Identity", row1, type);
                        if (mapping.ContainsKey(sIdentity))
                            _authorizationObjectMap.Add(mapping[sIdentity].ToUpperInvariant(), sId.ToUpperInvariant());
                    }
                }
            }
            else if (type.Descriptor == ObjectDescriptors.ProjectOrModelRolePermission || type.Descriptor == ObjectDescriptors.RegisterredModelRolePermission)
            {
                
                // Both descriptors are mapped from ProjectOrModelRolePermission rows, so one
                // property layout reads them. Outside the Apm and ApplicationBookingStore sections
                // the map is only cleared.
                var rpType = ToObjectType(ObjectDescriptors.ProjectOrModelRolePermission);

                _compRolePermMap.Clear();
                if (_transferSection == TransferSection.Apm)
                {
                    foreach (ArrayList row in SourceDesignerReplicator.ApmDataObject.GetValues(ObjectDescriptors.ProjectOrModelRolePermission))
                    {
                        string sId = fun("ID", row, rpType);
                        // do key from name
                        string rId = fun("IDRole", row, rpType);
                        // Example: source row S1 with role R1 and permission P1, where
                        // _projectRoleModelMap maps R1 to R2 and _permissionMap maps P1 to P2,
                        // gives the key "R2_P2" for "S1"; a target row T1 with role R2 and
                        // permission P2 then adds S1 mapped to T1.
                        string pId = fun("IDPermission", row, rpType);
                        // load target maps
                        if (_permissionMap.ContainsKey(pId.ToUpperInvariant()))
                            pId = _permissionMap[pId.ToUpperInvariant()].ToUpperInvariant();
                        if (_projectRoleModelMap.ContainsKey(rId.ToUpperInvariant()))
                            rId = _projectRoleModelMap[rId.ToUpperInvariant()];
                        if (!mapping.ContainsKey((rId.ToUpperInvariant() + "_" + pId.ToUpperInvariant()))) // second will be readed from target
                            mapping.Add((rId.ToUpperInvariant() + "_" + pId.ToUpperInvariant()), sId.ToUpperInvariant());
                    }
                    foreach (ArrayList row1 in ApmDataObject.GetDataTable(ObjectDescriptors.ProjectOrModelRolePermission, AleaId))
                    {
                        string sId = fun("ID", row1, rpType);
                        // do key from name
                        string rlId = fun("IDRole", row1, rpType);
                        string pId = fun("IDPermission", row1, rpType);
                        // A target row without a matching source pair maps its own id to itself,
                        // and the first entry for a given value is kept.
                        string value = sId;
                        if (mapping.ContainsKey((rlId.ToUpperInvariant() + "_" + pId.ToUpperInvariant())))
                            value = mapping[rlId.ToUpperInvariant() + "_" + pId.ToUpperInvariant()];
                        if (!_compRolePermMap.ContainsKey(value.ToUpperInvariant()))
                            _compRolePermMap.Add(value.ToUpperInvariant(), sId.ToUpperInvariant());
                    }
                }
                else if (_transferSection == TransferSection.ApplicationBookingStore)
                {
                    foreach (ArrayList row in SourceDesignerReplicator.ApplicationBookingStoreDataObject.GetValues(ObjectDescriptors.ProjectOrModelRolePermission))
                    {
                        string sId = fun("ID", row, rpType);
                        // do key from name
                        string rId = fun("IDRole", row, rpType);
                        string pId = fun("IDPermission", row, rpType);
                        // load target maps
                        if (_permissionMap.ContainsKey(pId.ToUpperInvariant()))
                            pId = _permissionMap[pId.ToUpperInvariant()].ToUpperInvariant();
                        if (_projectRoleModelMap.ContainsKey(rId.ToUpperInvariant()))
                            rId = _projectRoleModelMap[rId.ToUpperInvariant()];
                        if (!mapping.ContainsKey((rId.ToUpperInvariant() + "_" + pId.ToUpperInvariant()))) // second will be readed from target
                            mapping.Add((rId.ToUpperInvariant() + "_" + pId.ToUpperInvariant()), sId.ToUpperInvariant());
                    }
                    foreach (ArrayList row1 in ApplicationBookingStoreDataObject.GetDataTable(ObjectDescriptors.ProjectOrModelRolePermission, ApplicationBookingStoreId))
                    {
                        string sId = fun("ID", row1, rpType);
                        // do key from name
                        string rlId = fun("IDRole", row1, rpType);
                        string pId = fun("IDPermission", row1, rpType);
                        string value = sId;
                        if (mapping.ContainsKey((rlId.ToUpperInvariant() + "_" + pId.ToUpperInvariant())))
                            value = mapping[rlId.ToUpperInvariant() + "_" + pId.ToUpperInvariant()];
                        if (!_compRolePermMap.ContainsKey(value.ToUpperInvariant()))
                            _compRolePermMap.Add(value.ToUpperInvariant(), sId.ToUpperInvariant());
                    }
                }
            }

            mapping.Clear();
        }
        

        /// <summary>
        /// Returns the mapped target id for the cell at index, looked up by the upper-cased text of
        /// the value. Without a mapping the cell itself is cast back to ObjectId, so the cell must
        /// hold an ObjectId.
        /// </summary>
        private ObjectId GetMappedObject(Dictionary<string, string> objMap, ArrayList data, int index)
        {
            string mapped;
            if (objMap.TryGetValue(data[index].ToString().ToUpperInvariant(), out mapped))
                return new ObjectId(mapped);
            else
                return (ObjectId)data[index];
        }

        /// <summary>
        /// Plain lookup that returns the key unchanged when it is unmapped. Map keys are
        /// upper-cased, and callers pass the upper-cased values that rd produces.
        /// </summary>
        private string GetMappedObject(Dictionary<string, string> objMap, string key)
        {
            if (!objMap.ContainsKey(key))
                return key;
            else
                return objMap[key];
        }

        /// <summary>
        /// Reads from the metadata tables the property names defined for the type's MetadataType at
        /// the current database version, drops those in excludedFieldList, compared
        /// case-sensitively against the stored names, and returns the rest upper-cased to match the
        /// upper-cased property names used in the Replace update.
        /// </summary>
        private List<string> GetIncludedFieldNamesByObjectName(ObjectDescriptor copyObjectType, List<string> excludedFieldList)
        {
            List<string> includedFieldList = new List<string>();

            string sql = "SELECT sObjProp.Name PropName FROM sObjType, sObjProp, sVersion, sVerObjProp " + "WHERE sObjType.IDObjType = sObjProp.IDObjType " + "AND sObjProp.IDObjProp = sVerObjProp.IDObjProp " + "AND sVerObjProp.IDVersion = sVersion.IDVersion " + "AND sVersion.Version = '" + RepositoryDefinition.DatabaseVersion.DbVersion + "' " + "AND sObjType.Name = '" + copyObjectType.MetadataType + "'";

            DataTable dt = _repository.Connector.RunSql(sql);
            try
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string name = dt.Rows[i][0].ToString();
                    if (!excludedFieldList.Contains(name))
                    {
                        includedFieldList.Add(name.ToUpper());
                    }
                }
            }
            finally
            {
                // The DataTable is disposed even when reading its rows throws.
                if (dt != null)
                    dt.Dispose();
            }
            return includedFieldList;
        }

        /// <summary>
        /// Returns true when the user, directly or through a manual group it belongs to, holds a
        /// role that grants one fixed permission id. Single quotes in userId are doubled before it
        /// is placed in the SQL text, and any returned row counts as a match.
        /// </summary>
        private bool HasUserPasswordEditPermission(string userId)
        {
            bool hasEditPermission = false;

            string safeUserId = userId == null ? null : userId.Replace("'", "''");

            string sql = "SELECT DISTINCT oRolePerm.IDPerm FROM oRoleAuthObj, oRolePerm WHERE oRoleAuthObj.IDCombAuthObj IN " + " (" + "	SELECT oManualUser.IDManualUser FROM" + "	oManualUser" + "	WHERE (oManualUser.IDManualUser='" + safeUserId + "')" + "	UNION" + "	SELECT oMUserMGroup.IDManualGroup FROM" + "	oManualUser, oMUserMGroup " + "	WHERE (oManualUser.IDManualUser=oMUserMGroup.IDManualUser)" + "	AND (oManualUser.IDManualUser='" + safeUserId + "')" + " ) " + "AND(oRoleAuthObj.IDRole=oRolePerm.IDRole) " + "AND(oRolePerm.IDPerm='C02E701D-4A93-422A-B81E-8BB6A1250B50')";

            DataTable dt = _repository.Connector.RunSql(sql);
            try
            {
                if (dt.Rows.Count > 0)
                {
                    hasEditPermission = true;
                }
            }
            finally
            {
                if (dt != null)
                    dt.Dispose();
            }
            return hasEditPermission;
        }

        /// <summary>
        /// Only the PASSWORD field of a manual user is guarded, and only while AlwaysUpdatePassword
        /// is false: the update is then allowed when HasUserPasswordEditPermission is false for the
        /// user id in param. Every other field is always allowed.
        /// </summary>
        private bool CanUpdateField(ObjectDescriptor copyObjectType, string fieldName, string param)
        {
            bool returnStatus = true;

            if (copyObjectType == ObjectDescriptors.SsoManualUser &&
                fieldName.ToUpper() == "PASSWORD" &&
                !AlwaysUpdatePassword)
            {
                returnStatus = !HasUserPasswordEditPermission(param);
            }

            return returnStatus;
        }

        /// <summary>
        /// Resolves the descriptor through the repository's ObjectTypes indexer.
        /// </summary>
        private ObjectType ToObjectType(ObjectDescriptor objType)
        {
            return _repository.ObjectTypes[objType];         
        }

        /// <summary>
        /// Synchronizes one descriptor in the current section under the current operation. It reads
        /// source rows from the snapshot and target rows fresh from the repository, fills the id
        /// maps, and keys both sides by compareFields joined with "_", rewriting source values to
        /// target ids. Then Copy or Replace inserts source rows whose key and primary key are both
        /// absent from the target; Replace updates changed fields of matched target rows and
        /// deletes unmatched ones; Copy deletes unmatched link rows whose owner is in the source.
        /// Every path that does not throw returns true.
        /// </summary>
        private bool ImportData(ObjectDescriptor copyObjectType, string primaryKeyField, string[] compareFields, List<string> excludedFieldList)
        {
            // source and compare field list
            Dictionary<string, ArrayList> sourceValues = new Dictionary<string, ArrayList>();

            // target and compare field list
            Dictionary<string, ArrayList> targetValues = new Dictionary<string, ArrayList>();

            List<ArrayList> sourceData = null;

            List<ArrayList> targetData = null;

            // Source rows come from the snapshot's cached Data, while target rows are read again
            // on each call, so rows inserted or deleted by earlier steps of the same run are
            // visible here.
            switch (CurrentTransferSection)
            {
                case TransferSection.Sso:
                    {
                        if (!SourceDesignerReplicator.SsoDataObject.Data.ContainsKey(copyObjectType))
                        {
                            throw new CopyDataToDesignerSourceDataNotFoundException(GetType(), copyObjectType);
                        }

                        sourceData = SourceDesignerReplicator.SsoDataObject.Data[copyObjectType];

                        targetData = this.SsoDataObject.GetDataTable(copyObjectType);

                        break;
                    }
                case TransferSection.Cos:
                    {
                        if (!SourceDesignerReplicator.CosDataObject.Data.ContainsKey(copyObjectType))
                        {
                            throw new CopyDataToDesignerSourceDataNotFoundException(GetType(), copyObjectType);
                        }

                        sourceData = SourceDesignerReplicator.CosDataObject.Data[copyObjectType];

                        targetData = this.CosDataObject.GetDataTable(copyObjectType);

                        break;
                    }
                case TransferSection.Apm:
                    {
                        if (!SourceDesignerReplicator.ApmDataObject.Data.ContainsKey(copyObjectType))
                        {
                            throw new CopyDataToDesignerSourceDataNotFoundException(GetType(), copyObjectType);
                        }

                        sourceData = SourceDesignerReplicator.ApmDataObject.Data[copyObjectType];

                        targetData = this.ApmDataObject.GetDataTable(copyObjectType, AleaId);

                        break;
                    }
                case TransferSection.ApplicationBookingStore:
                    {
                        if (!SourceDesignerReplicator.ApplicationBookingStoreDataObject.Data.ContainsKey(copyObjectType))
                        {
                            throw new CopyDataToDesignerSourceDataNotFoundException(GetType(), copyObjectType);
                        }

                        sourceData = SourceDesignerReplicator.ApplicationBookingStoreDataObject.Data[copyObjectType];

                        targetData = this.ApplicationBookingStoreDataObject.GetDataTable(copyObjectType, ApplicationBookingStoreId);

                        break;
                    }
            }

            // Only the target read is checked here; a missing source descriptor has already thrown
            // inside the switch.
            if (targetData == null)
            {
                throw new CopyDataToDesignerTargetDataNotFoundException(GetType(), copyObjectType);
            }

            // Computed from the logical descriptor before it is swapped below, so the SSO link
            // types use their own metadata field list.
            var fieldList = GetIncludedFieldNamesByObjectName(copyObjectType, excludedFieldList);

            // remType keeps the logical descriptor for branching, mapping and the key lists;
            // copyObjectType becomes the stored type that is read, inserted, updated and deleted,
            // which differs only for the four SSO role link types.
            ObjectDescriptor remType = copyObjectType;

            if (CurrentTransferSection == TransferSection.Sso)
            {
                copyObjectType = CopyDataBaseObject.GetSsoRoleAuthenticationObjectNameByOperation(copyObjectType);
            }

            // Must run before the keys are built, because the source compare keys below are
            // rewritten through the maps it fills.
            GetObjectMappings(_repository.ObjectTypes[remType], sourceData, targetData);

            List<ObjectId> sourceAllIds = new List<ObjectId>();

            var objectType = _repository.ObjectTypes[copyObjectType];
            // Both helpers return upper-cased text, so every key comparison ignores case.
            Func<string, int, string> rd = (n, i) => objectType.GetPropertyValue(n, sourceData[i]).ToString().ToUpperInvariant();
            Func<string, int, string> td = (n, i) => objectType.GetPropertyValue(n, targetData[i]).ToString().ToUpperInvariant();

            for (int index = 0; index < sourceData.Count; index++)
            {
                ObjectId pkey = objectType.GetPropertyValue(primaryKeyField, sourceData[index]) as ObjectId;

                // Each source primary key is gathered once for _allSourceObjects.
                if (!sourceAllIds.Contains(pkey))
                {
                    sourceAllIds.Add(pkey);
                }

                // Example for SsoManualUserRole: a source row with IDCombAuthObj s1 and IDRole r,
                // where _manualUserMap maps S1 to T7, gets the key "T7_R", which equals the key of
                // a target row linking T7 to r.
                string compKey = string.Empty;

                if (compareFields.Length > 0)
                {
                    foreach (string compareField in compareFields)
                    {
                        string sourceValue = rd(compareField, index);
                        string s;
                        // For manual users and groups the ID part of the key is the mapped target
                        // id, so a same-named object matches even when the ids differ; an unmapped
                        // id matches only a target row with the same id.
                        if (remType == ObjectDescriptors.SsoManualUser) // remType user/planner etc
                            s = compareField == "ID" ? GetMappedObject(_manualUserMap, sourceValue) : sourceValue;
                        else if (remType == ObjectDescriptors.SsoManualGroup) // remType Admin group
                            s = compareField == "ID" ? GetMappedObject(_manualGroupMap, sourceValue) : sourceValue;
                        else if (remType == ObjectDescriptors.SsoManualUserRole)
                            s = compareField == "IDCombAuthObj" ? GetMappedObject(_manualUserMap, sourceValue) : sourceValue; // is for any user no mather what
                        else if (remType == ObjectDescriptors.SsoManualGroupRole)
                            // is for any user no mather what
                            s = compareField == "IDCombAuthObj" ? GetMappedObject(_manualUserMap, sourceValue) : sourceValue;
						else if (remType == ObjectDescriptors.SsoCustomGroupRole)
                            // is for any user no mather what
                            s = compareField == "IDCombAuthObj" ? GetMappedObject(_manualUserMap, sourceValue) : sourceValue;
                        else if (remType == ObjectDescriptors.SsoCustomUserRole)
                            // is for any user no mather what
                            s = compareField == "IDCombAuthObj" ? GetMappedObject(_manualUserMap, sourceValue) : sourceValue;
                        else if (remType == ObjectDescriptors.SsoManualUserManualGroup)
                        { // user-group relation
                            // Both ends of the membership are mapped, so the key uses target ids
                            // just as the target rows do.
                            if (compareField == "IDManualUser")
                                s = GetMappedObject(_manualUserMap, sourceValue);
                            else if (compareField == "IDManualGroup")
                                s = GetMappedObject(_manualGroupMap, sourceValue);
                            else
                                s = sourceValue;
                        }
                        else if (remType == ObjectDescriptors.AuthorizationObjectRepositoryRole)
                        {
                            // Only the authorization object end is mapped; IDRepositoryRole is
                            // compared as read.
                            s = compareField == "IDAuthorizationObject" ? GetMappedObject(_authorizationObjectMap, sourceValue) : sourceValue; // is for any user no mather what
                        }
                        else if (remType == ObjectDescriptors.ProjectOrModelRole)
                        {
                            if (compareField == "IDProjectOrModel")
                            {
                                // The section's scope id replaces the source value, so roles are
                                // compared by Name inside the target scope only.
                                if (_transferSection == TransferSection.Apm)
                                    s = AleaId.ToString().ToUpperInvariant();
                                else
                                    s = ApplicationBookingStoreId.ToString().ToUpperInvariant();
                            }
                            else
                                s = sourceValue;

                        }
                        else if (remType == ObjectDescriptors.ProjectOrModelRoleAuthorizationObject)
                        {
                            // Role and authorization object are both mapped so the key can match
                            // target link rows.
                            if (compareField == "IDRole")
                                s = GetMappedObject(_projectRoleModelMap, sourceValue);
                            else if (compareField == "IDAuthorizationObject")
                                s = GetMappedObject(_authorizationObjectMap, sourceValue);
                            else
                                s = sourceValue;

                        }
                        else if (remType == ObjectDescriptors.ProjectOrModelRolePermission)
                        {
                            // Only the role is mapped; IDPermission stays as read, so a permission
                            // with a different target id does not match.
                            s = compareField == "IDRole" ? GetMappedObject(_projectRoleModelMap, sourceValue) : sourceValue;
                        }
                        else if (remType == ObjectDescriptors.RegisterredModelRolePermission)
                        {
                            // IDRolePerm is resolved in three steps: the value mapped in
                            // _compRolePermMap; else, if the target row at the same index has the
                            // same ID and application, that row's IDRolePerm; else the source
                            // value as read. The positional check only runs while targetData has a
                            // row at this index.
                            if (compareField == "IDRolePerm")
                            {
                                var sid = rd("ID", index);
                                var sapp = rd("IDRegisterredApplication", index);
                                string tid = string.Empty;
                                string tapp = string.Empty;
                                string tvalue = string.Empty;
                                if (targetData.Count > index) // fi somethign is wrong and sizes differ!!!
                                {
                                    tid = td("ID", index);
                                    tapp = td("IDRegisterredApplication", index);
                                    tvalue = td(compareField, index);
                                }
                                if (_compRolePermMap.ContainsKey(rd(compareField, index)))
                                {// from map relations comb_role_perm
                                    s = _compRolePermMap[rd(compareField, index)];
                                }
                                // lets try to compare again
                                else if (sid == tid && sapp == tapp)
                                    s = tvalue;
                                else
                                    s = rd(compareField, index);
                            }
                            else
                                s = rd(compareField, index);
                        }
                        else if (remType == ObjectDescriptors.SsoPropertyValue)
                        {
                            s = compareField == "IDCombAuthObj" ? GetMappedObject(_manualUserMap, sourceValue) : sourceValue; // is for any user no mather what
                        }
                        else
                            s = sourceValue;

                        // Parts are joined with "_", as in "T7_R". With no compare fields every
                        // row gets the empty key, so only the first row of each side is kept.
                        if (compKey.Length == 0)
                            compKey = s;
                        else
                            compKey = compKey + "_" + s;
                    }
                }

                // Only the first source row per key is kept; later rows with the same key take no
                // further part.
                if (!(sourceValues.ContainsKey(compKey)))
                {
                    sourceValues.Add(compKey, sourceData[index]);
                }
            }

            // Only the first ImportData call for a descriptor in a section records its ids; a
            // later call for the same descriptor keeps the earlier list.
            if (!_allSourceObjects.ContainsKey(remType))
            {
                _allSourceObjects.Add(remType, sourceAllIds);
            }

            List<ObjectId> allTargetObjects = new List<ObjectId>();
            for (int index = 0; index < targetData.Count; index++)
            {
                // Target primary keys are rebuilt from upper-cased text, and target compare keys
                // use the raw target values, which are already target ids, with no mapping.
                ObjectId pkey = new ObjectId(td(primaryKeyField, index));

                if (!allTargetObjects.Contains(pkey))
                {
                    allTargetObjects.Add(pkey);
                }

                string compKey = string.Empty;
                if (compareFields.Length > 0)
                {
                    // create compare key
                    foreach (string compareField in compareFields)
                    {
                        if (compKey.Length == 0)
                            compKey = td(compareField, index);
                        else
                            compKey = compKey + "_" + td(compareField, index);
                    }
                }

                if (!(targetValues.ContainsKey(compKey)))
                {
                    targetValues.Add(compKey, targetData[index]);
                }
            }

            if (!_allTargetObjects.ContainsKey(remType))
            {
                _allTargetObjects.Add(remType, allTargetObjects);
            }
            // These types only contribute keys and maps; nothing is inserted, updated or deleted
            // for them.
            if (remType == ObjectDescriptors.AuthorizationObject
                ||
                remType == ObjectDescriptors.Alea || remType == ObjectDescriptors.ApplicationBookingStore)
            {// no detele
                return true; // skip any operation for Authorization Object split to two phases by user request
            }
            // Insert phase, shared by Copy and Replace.
            if (_transferOperation == TransferOperation.Copy || _transferOperation == TransferOperation.Replace)
            {
                // create new objects
                List<string> newTargetObjects = new List<string>();
                foreach (string compKey in sourceValues.Keys)
                {
                    ArrayList sourceDataRow = sourceValues[compKey];
                    // The copy starts with every source value; only the fields handled below are
                    // changed.
                    ArrayList newDataRow = new ArrayList(sourceDataRow);
                    ObjectId sourceKey = (ObjectId)objectType.GetPropertyValue(primaryKeyField, sourceDataRow);
                    ObjectId newSystemKey;
                    // The new row keeps the source ID unless a branch below generates a fresh one,
                    // so newSystemKey is the id used for the insert, the log entry and Checkin.
                    newSystemKey = objectType.GetPropertyValue<ObjectId>("ID", sourceDataRow);
                    // Stops the same id from being inserted twice within one call.
                    if (!newTargetObjects.Contains(newSystemKey.ToString().ToUpperInvariant()))
                    {
                        if (!targetValues.ContainsKey(compKey))
                        {
                            bool create = true;
                            // A source row is inserted only when neither its compare key nor its
                            // primary key exists in the target; a row whose id already exists
                            // under a different key is not inserted.
                            if (!_allTargetObjects[remType].Contains(sourceKey))
                            {

                                // update foreign fields
                                foreach (ObjectProperty field in objectType.AllProperties)
                                {
                                    string name = field.Name.ToUpper();
                                    // Link rows get a new id and the remapped authorization
                                    // object; if that id is missing from the target's
                                    // authorization objects, the whole insert is dropped. When no
                                    // AuthorizationObject keys were recorded in this section the
                                    // check is skipped, and continue only moves on to the next
                                    // property.
                                    if (remType == ObjectDescriptors.AuthorizationObjectRepositoryRole)
                                    {
                                            if (name.ToUpper() == "ID")
                                            {
                                                newSystemKey = ObjectId.NewId();
                                                newDataRow[field.Index] = newSystemKey;
                                            }
                                            else if (name.ToUpper() == "IDAUTHORIZATIONOBJECT")
                                            {
                                                newDataRow[field.Index] = GetMappedObject(_authorizationObjectMap, sourceDataRow, field.Index);

                                                if (!_allTargetObjects.ContainsKey(ObjectDescriptors.AuthorizationObject))
                                                    continue;
                                                if (_allTargetObjects[ObjectDescriptors.AuthorizationObject].Contains((ObjectId)newDataRow[field.Index]))
                                                    continue;
                                                else
                                                {
                                                    // Setting create to false and breaking out of the
                                                    // property loop discards the partly filled row.
                                                    create = false;
                                                    break;

                                                }
                                            }
                                            else
                                            {
                                                newDataRow[field.Index] = sourceDataRow[field.Index];
                                            }
                                    }
                                    else if (remType == ObjectDescriptors.ProjectOrModelRole)
                                    {
                                        if (name.ToUpper() == "ID")
                                        {
                                            // A fresh role id is recorded against the source id in
                                            // _projectRoleModelMap, so role authorization object
                                            // and role permission rows of the same section point
                                            // at the new role.
                                            newSystemKey = ObjectId.NewId();
                                            newDataRow[field.Index] = newSystemKey;
                                            if (!_projectRoleModelMap.ContainsKey(sourceKey.ToString().ToUpperInvariant()))
                                                _projectRoleModelMap.Add(sourceKey.ToString().ToUpperInvariant(), newSystemKey.ToString());
                                        }
                                        else if (name.ToUpper() == "IDPROJECTORMODEL")
                                        {
                                            // The role is attached to the current section's scope
                                            // id, not to the scope in the source row.
                                            if (_transferSection == TransferSection.Apm)
                                                newDataRow[field.Index] = AleaId;
                                            else
                                                newDataRow[field.Index] = ApplicationBookingStoreId;
                                        }
                                        else
                                        {
                                            newDataRow[field.Index] = sourceDataRow[field.Index];
                                        }
                                    }
                                    else if (remType == ObjectDescriptors.ProjectOrModelRoleAuthorizationObject)
                                    {
                                        if (name.ToUpper() == "ID")
                                        {
                                            newSystemKey = ObjectId.NewId();
                                            newDataRow[field.Index] = newSystemKey;
                                        }
                                        else if (name.ToUpper() == "IDROLE")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_projectRoleModelMap, sourceDataRow, field.Index);
                                        }
                                        else if (name.ToUpper() == "IDAUTHORIZATIONOBJECT")
                                        {
                                            // Same rule as for repository role links: an
                                            // authorization object missing from the target cancels
                                            // this insert.
                                            newDataRow[field.Index] = GetMappedObject(_authorizationObjectMap, sourceDataRow, field.Index);

                                            if (!_allTargetObjects.ContainsKey(ObjectDescriptors.AuthorizationObject))
                                                continue;
                                            if (_allTargetObjects[ObjectDescriptors.AuthorizationObject].Contains((ObjectId)newDataRow[field.Index]))
                                                continue;
                                            else
                                            {

                                                create = false;
                                                break;

                                            }
                                        }
                                        else
                                        {
                                            newDataRow[field.Index] = sourceDataRow[field.Index];
                                        }
                                    }
                                    else if (remType == ObjectDescriptors.ProjectOrModelRolePermission)
                                    {
                                        // Role permission rows get a new id and the mapped role;
                                        // IDPermission keeps its source value.
                                        if (name.ToUpper() == "ID")
                                        {
                                            newSystemKey = ObjectId.NewId();
                                            newDataRow[field.Index] = newSystemKey;

                                        }
                                        else if (name.ToUpper() == "IDROLE")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_projectRoleModelMap, sourceDataRow, field.Index);
                                        }
                                        else
                                        {
                                            newDataRow[field.Index] = sourceDataRow[field.Index];
                                        }
                                    }
                                    else if (remType == ObjectDescriptors.RegisterredRolePermission)
                                    {
                                        // Keeps the source ID and remaps only the application.
                                        if (name.ToUpper() == "IDREGISTERREDAPPLICATION")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_regAppMap, sourceDataRow, field.Index);
                                        }
                                        else
                                        {
                                            newDataRow[field.Index] = sourceDataRow[field.Index];
                                        }
                                    }
                                    else if (remType == ObjectDescriptors.RegisterredModelRolePermission)
                                    {
                                        if (name.ToUpper() == "IDROLEPERM")
                                        {
                                            // IDRolePerm goes through _compRolePermMap, and
                                            // IDRegisterredApplication through _regAppMap.
                                            newDataRow[field.Index] = GetMappedObject(_compRolePermMap, sourceDataRow, field.Index);
                                        }
                                        else if (name.ToUpper() == "IDREGISTERREDAPPLICATION")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_regAppMap, sourceDataRow, field.Index);
                                        }
                                        else
                                        {
                                            newDataRow[field.Index] = sourceDataRow[field.Index];
                                        }
                                    }
                                    else if (remType == ObjectDescriptors.SsoManualUserRole)
                                    {
                                        // For the SSO role link types and property values,
                                        // IDCombAuthObj is remapped through _manualUserMap.
                                        if (name == "IDCOMBAUTHOBJ")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_manualUserMap, sourceDataRow, field.Index);
                                        }
                                        else
                                        {
                                            newDataRow[field.Index] = sourceDataRow[field.Index];
                                        }
                                    }
                                    else if (remType == ObjectDescriptors.SsoCustomGroupRole)
                                    {
                                        if (name == "IDCOMBAUTHOBJ")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_manualUserMap, sourceDataRow, field.Index);
                                        }
                                        else
                                        {
                                            newDataRow[field.Index] = sourceDataRow[field.Index];
                                        }
                                    }
                                    else if (remType == ObjectDescriptors.SsoCustomUserRole)
                                    {
                                        if (name == "IDCOMBAUTHOBJ")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_manualUserMap, sourceDataRow, field.Index);
                                        }
                                        else
                                        {
                                            newDataRow[field.Index] = sourceDataRow[field.Index];
                                        }
                                    }
                                    else if (remType == ObjectDescriptors.SsoPropertyValue)
                                    {
                                        if (name == "IDCOMBAUTHOBJ")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_manualUserMap, sourceDataRow, field.Index);
                                        }
                                        else
                                        {
                                            newDataRow[field.Index] = sourceDataRow[field.Index];
                                        }
                                    }
                                    else if (remType == ObjectDescriptors.SsoManualUserManualGroup)
                                    {
                                        // Membership rows remap both ends; the custom variants
                                        // below use _customUserMap or _customGroupMap for their
                                        // own end and _manualGroupMap for the group.
                                        if (name == "IDMANUALUSER")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_manualUserMap, sourceDataRow, field.Index);
                                        }
                                        else if (name == "IDMANUALGROUP")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_manualGroupMap, sourceDataRow, field.Index);
                                        }
                                        else
                                        {
                                            newDataRow[field.Index] = sourceDataRow[field.Index];
                                        }
                                    }
                                    else if (remType == ObjectDescriptors.SsoManualUser)
                                    {
                                        // Only a property named IDMANUALUSER is remapped; all
                                        // others, ID included, keep the source value.
                                        if (name == "IDMANUALUSER")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_manualUserMap, sourceDataRow, field.Index);
                                        }
                                        else
                                        {
                                            newDataRow[field.Index] = sourceDataRow[field.Index];
                                        }
                                    }
                                    else if (remType == ObjectDescriptors.SsoManualGroup)
                                    {
                                        if (name == "IDMANUALGROUP")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_manualGroupMap, sourceDataRow, field.Index);
                                        }
                                        else
                                        {
                                            newDataRow[field.Index] = sourceDataRow[field.Index];
                                        }
                                    }
                                    else if (remType == ObjectDescriptors.SsoCustomUserManualGroup)
                                    {
                                        if (name == "IDCUSTOMUSER")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_customUserMap, sourceDataRow, field.Index);
                                        }
                                        else if (name == "IDMANUALGROUP")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_manualGroupMap, sourceDataRow, field.Index);
                                        }
                                        else
                                        {
                                            newDataRow[field.Index] = sourceDataRow[field.Index];
                                        }
                                    }
                                    else if (remType == ObjectDescriptors.SsoCustomGroupManualGroup)
                                    {
                                        if (name == "IDCUSTOMGROUP")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_customGroupMap, sourceDataRow, field.Index);
                                        }
                                        else if (name == "IDMANUALGROUP")
                                        {
                                            newDataRow[field.Index] = GetMappedObject(_manualGroupMap, sourceDataRow, field.Index);
                                        }
                                        else
                                        {
                                            newDataRow[field.Index] = sourceDataRow[field.Index];
                                        }
                                    }
                                    else
                                    {
                                        // Types without a branch are inserted as exact copies of
                                        // the source row.
                                        newDataRow[field.Index] = sourceDataRow[field.Index];
                                    }
                                }

                                if (create)
                                {
                                    // The row passes through RemoveSystemValues of the stored type
                                    // and is then inserted as that stored type, not as the logical
                                    // descriptor.
                                    newDataRow = ToObjectType(copyObjectType).RemoveSystemValues(newDataRow);
                                    _repository.Insert(copyObjectType, newDataRow, true);

                                    // Remembered so that another source key producing the same id
                                    // is skipped.
                                    newTargetObjects.Add(newSystemKey.ToString());
                                    if (_transferOperation == TransferOperation.Copy)
                                        ApplicationContext.Log.Info(GetType(), ReplicationLogEvent, "Copy Operation -> Insert {0}\n ID {1}", copyObjectType, newSystemKey);
                                    else if (_transferOperation == TransferOperation.Replace)
                                        ApplicationContext.Log.Info(GetType(), ReplicationLogEvent, "Replace Operation -> Insert {0}\n ID {1}", copyObjectType, newSystemKey);
                                    // Checkin follows the insert; for types with generated ids it
                                    // uses the new id.
                                    _repository.Checkin(copyObjectType, newSystemKey);
                                }
                            }
                        }
                    }
                }
            }

            // Update and delete phase over the target rows, one per compare key; it runs for every
            // operation, but each branch acts only under Copy or Replace.
            foreach (string compKey in targetValues.Keys)
            {
                bool checkout = false;

                ArrayList dataRow = targetValues[compKey];

                // Reads a typed id from the current target row using the stored type's layout.
                Func<string, ObjectId> fnk = (n) => ToObjectType(copyObjectType).GetPropertyValue<ObjectId>(n, dataRow);

                ObjectId sourceKey;

                // This is the target row's primary key, used for the static check, checkout,
                // update and delete.
                sourceKey = fnk(primaryKeyField);

                // Static objects are never updated or deleted.
                if (_repository.IsObjectStatic(sourceKey))
                {
                    continue;
                }

                if (sourceValues.ContainsKey(compKey))
                {

                    // Only Replace updates matched rows; under Copy a matched target row is left
                    // as it is.
                    if (_transferOperation == TransferOperation.Replace)
                    {
                        ArrayList sourceDataRow = sourceValues[compKey];
                        try
                        {
                            // Checkout precedes the reload and the update; the flag makes the
                            // finally block check in only after a checkout that succeeded.
                            _repository.Checkout(copyObjectType, sourceKey);
                            checkout = true;

                            // The row is reloaded from the repository, so the comparison uses its
                            // current values and not the earlier snapshot.
                            var rowData = _repository.SelectObject(copyObjectType, sourceKey, DataLoadingType.Eager, DataReturnType.SimpleLists);

                            bool fieldValueChanged = false;

                            foreach (ObjectProperty remField in objectType.AllProperties)
                            {
                                var name = remField.Name.ToUpper();

                                // A field is considered when it is in the metadata field list, is
                                // not ID, and differs from the source value as read. The
                                // comparison uses the unmapped source value, so a foreign key that
                                // differs only by id mapping counts as changed and is then written
                                // with its mapped value.
                                if (fieldList.Contains(name.ToUpper()) && name != "ID" && !object.Equals(rowData[remField.Index], sourceDataRow[remField.Index]))
                                {
                                    // sourceKey holds the target id here, so the password
                                    // permission check looks at the target user.
                                    if (CanUpdateField(copyObjectType, name, sourceKey.ToString()))
                                    {
                                        // Same remapping rules as in the insert phase, applied
                                        // only to fields that differ.
                                        if (remType == ObjectDescriptors.AuthorizationObjectRepositoryRole)
                                        {
                                            if (name.ToUpper() == "IDAUTHORIZATIONOBJECT")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_authorizationObjectMap, sourceDataRow, remField.Index);
                                            }
                                            else
                                            {
                                                rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                        }
                                        else if (remType == ObjectDescriptors.ProjectOrModelRole)
                                        {
                                            if (name.ToUpper() == "IDPROJECTORMODEL")
                                            {
                                                if (_transferSection == TransferSection.Apm)
                                                    rowData[remField.Index] = AleaId;
                                                else
                                                    rowData[remField.Index] = ApplicationBookingStoreId;
                                            }
                                            else
                                            {
                                                rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                        }
                                        else if (remType == ObjectDescriptors.ProjectOrModelRoleAuthorizationObject)
                                        {
                                            if (name.ToUpper() == "IDROLE")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_projectRoleModelMap, sourceDataRow, remField.Index);
                                            }
                                            else if (name.ToUpper() == "IDAUTHORIZATIONOBJECT")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_authorizationObjectMap, sourceDataRow, remField.Index);
                                            }
                                            else
                                            {
                                                rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                        }
                                        else if (remType == ObjectDescriptors.ProjectOrModelRolePermission)
                                        {
                                            if (name.ToUpper() == "IDROLE")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_projectRoleModelMap, sourceDataRow, remField.Index);
                                            }
                                            else
                                            {
                                                rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                        }
                                        else if (remType == ObjectDescriptors.RegisterredRolePermission)
                                        {
                                            if (name.ToUpper() == "IDREGISTERREDAPPLICATION")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_regAppMap, sourceDataRow, remField.Index);
                                            }
                                            else
                                            {
                                                rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                        }
                                        else if (remType == ObjectDescriptors.RegisterredModelRolePermission)
                                        {
                                            if (name.ToUpper() == "IDROLEPERM")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_compRolePermMap, sourceDataRow, remField.Index);
                                            }
                                            else if (name.ToUpper() == "IDREGISTERREDAPPLICATION")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_regAppMap, sourceDataRow, remField.Index);
                                            }
                                            else
                                            {
                                                rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                        }
                                        else if (remType == ObjectDescriptors.SsoManualUser)
                                        {
                                            if (name == "IDMANUALUSER")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_manualUserMap, sourceDataRow, remField.Index);
                                            }
                                            else
                                            {
                                                rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                        }
                                        else if (remType == ObjectDescriptors.SsoManualGroup)
                                        {
                                            if (name == "IDMANUALGROUP")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_manualGroupMap, sourceDataRow, remField.Index);
                                            }
                                            else
                                            {
                                                rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                        }
										else if (remType == ObjectDescriptors.SsoManualUserRole)
                                        {
                                            if (name == "IDCOMBAUTHOBJ")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_manualUserMap, sourceDataRow, remField.Index);
                                            }
                                            else
                                            {
                                                rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                        }
                                        else if (remType == ObjectDescriptors.SsoCustomGroupRole)
                                        {
                                            if (name == "IDCOMBAUTHOBJ")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_manualUserMap, sourceDataRow, remField.Index);
                                            }
                                            else
                                            {
                                                rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                        }
                                        else if (remType == ObjectDescriptors.SsoCustomUserRole)
                                        {
                                            if (name == "IDCOMBAUTHOBJ")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_manualUserMap, sourceDataRow, remField.Index);
                                            }
                                            else
                                            {
                                                rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                        }
                                        else if (remType == ObjectDescriptors.SsoPropertyValue)
                                        {
                                            if (name == "IDCOMBAUTHOBJ")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_manualUserMap, sourceDataRow, remField.Index);
                                            }
                                            else
                                            {
                                                rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                        }
                                        else if (remType == ObjectDescriptors.SsoManualUserManualGroup)
                                        {
                                            if (name == "IDMANUALUSER")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_manualUserMap, sourceDataRow, remField.Index);
                                            }
                                            else if (name == "IDMANUALGROUP")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_manualGroupMap, sourceDataRow, remField.Index);
                                            }
                                            else
                                            {
                                                rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                        }
                                        else if (remType == ObjectDescriptors.SsoCustomUserManualGroup)
                                        {
                                            if (name == "IDCUSTOMUSER")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_customUserMap, sourceDataRow, remField.Index);
                                            }
                                            else if (name == "IDMANUALGROUP")
                                            {
                                                rowData[remField.Index] = GetMappedObject(_manualGroupMap, sourceDataRow, remField.Index);
                                            }
                                            else
                                            {
                                                rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                        }
                                        else if (remType == ObjectDescriptors.SsoCustomGroupManualGroup)
                                        {
                                            if (name == "IDCUSTOMGROUP")
                                            {
                                                // Same lookups as GetMappedObject, written out
                                                // inline.
                                                if (_customGroupMap.ContainsKey(sourceDataRow[remField.Index].ToString().ToUpperInvariant()))
                                                    rowData[remField.Index] = new ObjectId(_customGroupMap[sourceDataRow[remField.Index].ToString().ToUpperInvariant()]);
                                                else
                                                    rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                            else if (name == "IDMANUALGROUP")
                                            {
                                                if (_manualGroupMap.ContainsKey(sourceDataRow[remField.Index].ToString().ToUpperInvariant()))
                                                    rowData[remField.Index] = new ObjectId(_manualGroupMap[sourceDataRow[remField.Index].ToString().ToUpperInvariant()]);
                                                else
                                                    rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                            else
                                            {
                                                rowData[remField.Index] = sourceDataRow[remField.Index];
                                            }
                                        }
                                        else
                                        {
                                            rowData[remField.Index] = sourceDataRow[remField.Index];
                                        }
                                    }
                                    // Set whenever a difference is found, also when CanUpdateField
                                    // declined the assignment, so Update can run with that field
                                    // left unchanged.
                                    fieldValueChanged = true;
                                }
                            }

                            // Writes only when at least one difference was found, passing the row
                            // through RemoveSystemValues first as inserts do.
                            if (fieldValueChanged)
                            {
                                rowData = ToObjectType(copyObjectType).RemoveSystemValues(rowData);
                                // Update receives the target id of the matched row.
                                _repository.Update(copyObjectType, sourceKey, rowData, true, true);
                                string msg;
                                if (_transferOperation == TransferOperation.Replace)
                                    msg = "Replace Operation -> Update " + copyObjectType.ToString() + "\n ID " + sourceKey.ToString().ToUpperInvariant();
                                else
                                    msg = "Copy Operation -> Update " + copyObjectType.ToString() + "\n ID " + sourceKey.ToString().ToUpperInvariant();
                                ApplicationContext.Log.Info(GetType(), ReplicationLogEvent, msg);
                            }
                        }
                        finally 
                        {
                            if (checkout) _repository.Checkin(copyObjectType, sourceKey);
                        }
                    }
                }
                else
                {
                    // Copy removes only link rows whose key has no source match, and only when the
                    // owning object of the row is among this section's source ids and, for most
                    // types, the other end is not static. Example: the source links user u to role
                    // a, the target links u to a and b; the u to b row has no source key and u is
                    // in the source ids, so it is deleted unless b is static.
                    if (_transferOperation == TransferOperation.Copy)
                    {
                        // The _allSourceObjects indexers below need the owning type to have been
                        // imported earlier in the same section, since the lists are cleared per
                        // section; the order of the Compare methods imports owners before their
                        // links.
                        var sn = new List<string>(); // target rows to delete
                        // Role permission rows are removed when their permission is part of the
                        // source, with no static check on the role.
                        if (remType == ObjectDescriptors.SsoRolePermission)
                        {
                            ObjectId idPerm = fnk("IDPerm");
                            if (_allSourceObjects[ObjectDescriptors.SsoPermission].Contains(idPerm))
                                sn.Add(sourceKey.ToString().ToUpperInvariant());
                        }
                        else if (remType == ObjectDescriptors.SsoManualUserRole)
                        {
                            ObjectId idCombAuthObj = fnk("IDCombAuthObj");
                            ObjectId idRole = fnk("IDRole");
                            if (!_repository.IsObjectStatic(idRole) && _allSourceObjects[ObjectDescriptors.SsoManualUser].Contains(idCombAuthObj))
                                sn.Add(sourceKey.ToString().ToUpperInvariant());
                        }
                        else if (remType == ObjectDescriptors.SsoManualGroupRole)
                        {
                            ObjectId idCombAuthObj = fnk("IDCombAuthObj");
                            ObjectId idRole = fnk("IDRole");
                            if (!_repository.IsObjectStatic(idRole) && _allSourceObjects[ObjectDescriptors.SsoManualGroup].Contains(idCombAuthObj))
                                sn.Add(sourceKey.ToString().ToUpperInvariant());
                        }
                        else if (remType == ObjectDescriptors.SsoCustomUserRole)
                        {
                            ObjectId idCombAuthObj = fnk("IDCombAuthObj");
                            ObjectId idRole = fnk("IDRole");
                            if (!_repository.IsObjectStatic(idRole) && _allSourceObjects[ObjectDescriptors.SsoCustomUser].Contains(idCombAuthObj))
                                sn.Add(sourceKey.ToString().ToUpperInvariant());
                        }
                        else if (remType == ObjectDescriptors.SsoCustomGroupRole)
                        {
                            ObjectId idCombAuthObj = fnk("IDCombAuthObj");
                            ObjectId idRole = fnk("IDRole");
                            if (!_repository.IsObjectStatic(idRole) && _allSourceObjects[ObjectDescriptors.SsoCustomGroup].Contains(idCombAuthObj))
                                sn.Add(sourceKey.ToString().ToUpperInvariant());
                        }
                        else if (remType == ObjectDescriptors.SsoManualUserManualGroup)
                        {
                            ObjectId idManualUser = fnk("IDManualUser");
                            ObjectId idManualGroup = fnk("IDManualGroup");
                            // Memberships are removed when the user is in the source and the group
                            // is not static.
                            if (!_repository.IsObjectStatic(idManualGroup) && _allSourceObjects[ObjectDescriptors.SsoManualUser].Contains(idManualUser))
                                sn.Add(sourceKey.ToString().ToUpperInvariant());
                        }
                        else if (remType == ObjectDescriptors.SsoCustomUserManualGroup)
                        {
                            ObjectId idCustomUser = fnk("IDCustomUser");
                            ObjectId idManualGroup = fnk("IDManualGroup");
                            if (!_repository.IsObjectStatic(idManualGroup) && _allSourceObjects[ObjectDescriptors.SsoCustomUser].Contains(idCustomUser))
                                sn.Add(sourceKey.ToString().ToUpperInvariant());
                        }
                        else if (remType == ObjectDescriptors.SsoCustomGroupManualGroup)
                        {
                            ObjectId idCustomGroup = fnk("IDCustomGroup");
                            ObjectId idManualGroup = fnk("IDManualGroup");
                            if (!_repository.IsObjectStatic(idManualGroup) && _allSourceObjects[ObjectDescriptors.SsoCustomGroup].Contains(idCustomGroup))
                                sn.Add(sourceKey.ToString().ToUpperInvariant());
                        }
                        else if (remType == ObjectDescriptors.AuthorizationObjectRepositoryRole)
                        {
                            ObjectId idAuthObj = fnk("IDAuthorizationObject");
                            ObjectId idRepositoryRole = fnk("IDRepositoryRole");
                            // Repository role links are removed when the authorization object is
                            // in the source and the role is not static.
                            if (!_repository.IsObjectStatic(idRepositoryRole) && _allSourceObjects[ObjectDescriptors.AuthorizationObject].Contains(idAuthObj))
                                sn.Add(sourceKey.ToString().ToUpperInvariant());
                        }
                        else if (remType == ObjectDescriptors.RepositoryRolePermission)
                        {
                            ObjectId idPerm = fnk("IDPermission");
                            ObjectId idRepositoryRole = fnk("IDRepositoryRole");
                            if (!_repository.IsObjectStatic(idRepositoryRole) && _allSourceObjects[ObjectDescriptors.Permission].Contains(idPerm))
                                sn.Add(sourceKey.ToString().ToUpperInvariant());
                        }
                        else if (remType == ObjectDescriptors.RegisterredRolePermission)
                        {
                            ObjectId idRegApp = fnk("IDRegisterredApplication");
                            ObjectId idRepositoryRolePermission = fnk("IDRepositoryRolePermission");
                            // Registered role permissions are removed when the application is in
                            // the source and the repository role permission is not static.
                            if (!_repository.IsObjectStatic(idRepositoryRolePermission) && _allSourceObjects[ObjectDescriptors.RegisterredApplication].Contains(idRegApp))
                                sn.Add(sourceKey.ToString().ToUpperInvariant());
                        }
                        else if (remType == ObjectDescriptors.ProjectOrModelRoleAuthorizationObject)
                        {
                            ObjectId idAuthObj = fnk("IDAuthorizationObject");
                            ObjectId idRole = fnk("IDRole");
                            if (!_repository.IsObjectStatic(idRole) && _allSourceObjects[ObjectDescriptors.AuthorizationObject].Contains(idAuthObj))
                                sn.Add(sourceKey.ToString().ToUpperInvariant());
                        }
                        else if (remType == ObjectDescriptors.ProjectOrModelRolePermission)
                        {
                            ObjectId idPerm = fnk("IDPermission");
                            // Project or model role permissions are removed when their permission
                            // is in the source, with no static check.
                            if (_allSourceObjects[ObjectDescriptors.Permission].Contains(idPerm))
                                sn.Add(sourceKey.ToString().ToUpperInvariant());
                        }
                        else if (remType == ObjectDescriptors.RegisterredModelRolePermission)
                        {
                            ObjectId idRegApp = fnk("IDRegisterredApplication");
                            if (_allSourceObjects[ObjectDescriptors.RegisterredApplication].Contains(idRegApp))
                                sn.Add(sourceKey.ToString().ToUpperInvariant());
                        }

                        // sn holds at most the current row's id, turned back into an ObjectId for
                        // checkout and delete.
                        if (sn.Count > 0)
                        {
                            foreach (var rowId in sn.Select(s => new ObjectId(s)))
                            {// delete all sn

                                try
                                {
                                    // checkout is set before Delete, so the finally block checks
                                    // in the deleted id as well.
                                    _repository.Checkout(copyObjectType, rowId, true);
                                    checkout = true; // to prevent clean after auto delete
                                    // Any exception from checkout or delete,
                                    // DeleteAdminPermissionException included, is swallowed, so a
                                    // row that cannot be deleted stays in place and processing
                                    // goes on.
                                    _repository.Delete(copyObjectType, rowId, true);
                                    ApplicationContext.Log.Info(GetType(), ReplicationLogEvent, "Copy Operation -> Delete {0}\nID {1}", remType, rowId);

                                }
                                catch (DeleteAdminPermissionException)
                                { // silent
                                }
                                catch  
                                {// silent
                                }
                                finally
                                {
                                    if (checkout) // to not clean after delete and delete information storage from session
                                    {
                                            try{
                                                // A failing Checkin is ignored for Permission and
                                                // RepositoryRole and rethrown for every other type.
                                                _repository.Checkin(copyObjectType, rowId, true);
                                            }
                                            catch(Exception)
                                            {//silent
                                                if(copyObjectType == ObjectDescriptors.Permission ||
                                                    copyObjectType == ObjectDescriptors.RepositoryRole)
                                                {
                                                        // do nothing when it is too late
                                                }
                                                else throw; // rethrow
                                            }
                                    }
                                  
                                }
                            }
                        }
                    }
                    else if (_transferOperation == TransferOperation.Replace)
                    {


                        // Replace deletes every unmatched, non-static target row of the type, link
                        // rows and standalone objects alike.
                        try
                        {
                           _repository.Checkout(copyObjectType, sourceKey, true);
                            checkout = true; // to prevent clean after auto delete
                            // Only DeleteAdminPermissionException is swallowed here; other
                            // exceptions from checkout or delete propagate once the finally block
                            // has run.
                            _repository.Delete(copyObjectType, sourceKey, true);
                            ApplicationContext.Log.Info(GetType(), ReplicationLogEvent, "Replace Operation -> Delete {0}\n ID {1}", copyObjectType, sourceKey.ToString().ToUpperInvariant());
                        }
                        catch (DeleteAdminPermissionException)
                        { // silent
                        }
                        finally
                        {
                            if (checkout) // to not clean after delete and delete information storage from session
                            {
                                    try{
                                        _repository.Checkin(copyObjectType, sourceKey, true);
                                    }
                                    catch(Exception)
                                    {//silent
                                        // As in the Copy branch, a failed Checkin is tolerated
                                        // only for Permission and RepositoryRole.
                                        if(copyObjectType == ObjectDescriptors.Permission ||
                                            copyObjectType == ObjectDescriptors.RepositoryRole)
                                        {
                                            // do nothing when it is too late
                                        }
                                        else throw; // rethrow
                                    }
                            }
                        }
                    }
                }
            }
            // Reached after all phases; every path that does not throw returns true.
            return true;
        }

        /// <summary>
        /// Turns the replicator into bytes: BinaryFormatter writes every field not marked
        /// NonSerialized, the raw buffer is read as a code page 1252 string, passed through
        /// Cryptography.CodeTwoWay, and returned as UTF-8 bytes. Create runs these steps in
        /// reverse.
        /// </summary>
        public byte[] Serialize()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, this);
                // GetBuffer returns the whole underlying buffer, which can be longer than the
                // written data, so any unused trailing bytes are carried along.
                string encBuffer = Cryptography.CodeTwoWay(Encoding.GetEncoding(1252).GetString(ms.GetBuffer()));
                return Encoding.UTF8.GetBytes(encBuffer);
            }
        }

        /// <summary>
        /// Reverses Serialize: UTF-8 text, DecodeTwoWay, code page 1252 bytes, then
        /// deserialization. No constructor or field initializer runs, so NonSerialized fields such
        /// as _repository and the id maps are null; the result can supply Data and version fields,
        /// for example as SourceDesignerReplicator of a replicator built on a live repository, but
        /// cannot itself load or transfer.
        /// </summary>
        public static DesignerReplicator Create(byte[] data)
        {
            var encodedBuffer = Cryptography.DecodeTwoWay(Encoding.UTF8.GetString(data));
            byte[] encBuffer = Encoding.GetEncoding(1252).GetBytes(encodedBuffer);
            using (MemoryStream ms = new MemoryStream(encBuffer))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // The cast throws InvalidCastException when the decoded graph is not a
                // DesignerReplicator.
                return (DesignerReplicator)formatter.Deserialize(ms);
            }
        }
    }
}
