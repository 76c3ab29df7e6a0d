/*
 * Copies security and authorization data from one repository into another by comparing two sets of
 * DataTable snapshots. One DWCoreCopyData instance loads snapshots of its own repository through
 * LoadTargetData, and Serialize can write them to an encoded file that DeSerialize turns back into
 * an instance. A live target instance then takes a source instance through SourceDwCoreCopyData,
 * and TransferData walks the SSO, COS, APM and application booking store sections in that order.
 * Each section calls ImportData once per object type in a fixed dependency order, and ImportData
 * matches source and target rows on composed keys before inserting, updating or deleting target
 * objects. The id maps filled by GetObjectMappings and the per-type id lists are instance state
 * shared across those calls, so later object types depend on maps that earlier ones built in the
 * same section.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary.Properties;
using System.Runtime.Serialization.Formatters.Binary;
using ZalneZa.Log;
using ZalneZa.Common;
using System.Text;
using ZalneZa.Common.Application;
using AlnoLix.Global;
using AlnoLix.Global.ServerSideConstants.ObjectNames;
using AlnoLix.Tools;
using AlnoLix.Resource;
using System.Data.SqlClient;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Holds one repository's snapshots and settings for a copy run. Only fields without
    /// NonSerialized are written by Serialize: the two version strings, the four snapshot objects,
    /// the two ids and the password flag. BinaryFormatter runs no constructor or field initializer
    /// when it rebuilds an object, so a deserialized instance has null maps, a null data object and
    /// no source. Such an instance can act as SourceDwCoreCopyData, where only its versions and
    /// snapshot tables are read. The target side must be built with the constructor.
    /// </summary>
    [Serializable]
    public class DWCoreCopyData
    {
        /// <summary>
        /// Repository access used for every query, insert, update, delete, checkout and checkin on
        /// the target side. The constructor sets it once from the SsoDataObject() call on its
        /// argument.
        /// </summary>
        [NonSerialized]
        private readonly IDWCoreDataObject _dataObject;
        /// <summary>
        /// Instance whose snapshot tables are compared against this one. TransferData and every
        /// Compare*Data method throw while it is null.
        /// </summary>
        [NonSerialized]
        private DWCoreCopyData _sourceDwCoreCopyData;

        /// <summary>
        /// Maps upper-case source ProjectOrModelRole ids to target ids. GetObjectMappings fills it
        /// from roles whose names match, and ImportData adds every freshly generated role id during
        /// an insert. Because of that, later link tables in the same section point at the newly
        /// inserted role instead of the source id.
        /// </summary>
        [NonSerialized]
        private readonly Dictionary<string, string> _projectRoleModelMap = new Dictionary<string, string>();
        /// <summary>
        /// Maps source RegisterredApplication ids to the target ids of applications with the same
        /// name, both upper-case. It is read when the IDRegisterredApplication column of the two
        /// role-permission link types is written.
        /// </summary>
        [NonSerialized]
        private readonly Dictionary<string, string> _regAppMap = new Dictionary<string, string>();
        /// <summary>
        /// Maps source Permission ids to the target ids of permissions with the same name. Only
        /// GetObjectMappings reads it, when it builds _compRolePermMap. Permission must therefore
        /// be processed before ProjectOrModelRolePermission in a section.
        /// </summary>
        [NonSerialized]
        private readonly Dictionary<string, string> _permissionMap = new Dictionary<string, string>();
        /// <summary>
        /// Maps source manual user ids to target ids by matching name. While SsoManualGroup is
        /// processed, group entries are merged in as well. IDCombAuthObj columns can hold either a
        /// user or a group id, and the code resolves them all through this one map.
        /// </summary>
        [NonSerialized]
        private readonly Dictionary<string, string> _manualUserMap = new Dictionary<string, string>();
        /// <summary>
        /// Maps source manual group ids to target ids by matching name. It is also copied into
        /// _manualUserMap when it is built.
        /// </summary>
        [NonSerialized]
        private readonly Dictionary<string, string> _manualGroupMap = new Dictionary<string, string>();
        /// <summary>
        /// Maps source custom user ids to target ids by matching Identifier. Custom group entries
        /// are merged in while SsoCustomGroup runs, for the same reason as the manual map.
        /// </summary>
        [NonSerialized]
        private readonly Dictionary<string, string> _customUserMap = new Dictionary<string, string>();
        /// <summary>
        /// Maps source custom group ids to target ids by matching Identifier. It is read directly
        /// only for the IDCustomGroup column of SsoCustomGroupManualGroup.
        /// </summary>
        [NonSerialized]
        private readonly Dictionary<string, string> _customGroupMap = new Dictionary<string, string>();
        /// <summary>
        /// Maps source authorization object ids to target ids with the same Identity, compared
        /// case-sensitively. The pair of tables it is built from depends on the current section.
        /// </summary>
        [NonSerialized]
        private readonly Dictionary<string, string> _authorizationObjectMap = new Dictionary<string, string>();
        /// <summary>
        /// Maps source ProjectOrModelRolePermission ids to target ids whose role and permission ids
        /// match once translated. Unmatched target rows map to themselves. It is rebuilt both for
        /// ProjectOrModelRolePermission and for RegisterredModelRolePermission.
        /// </summary>
        [NonSerialized]
        private readonly Dictionary<string, string> _compRolePermMap = new Dictionary<string, string>();
        /// <summary>
        /// Holds, per logical object type, the distinct GUIDs of source primary keys seen in the
        /// current section. The Copy delete rules use it to decide whether the owning object exists
        /// in the source. Each section clears it first, and ImportData adds a type only when the
        /// type is absent.
        /// </summary>
        [NonSerialized]
        private readonly Dictionary<CopyObjectNames, List<Guid>> _allSourceObjects = new Dictionary<CopyObjectNames, List<Guid>>();
        /// <summary>
        /// Holds the target primary-key GUIDs per logical object type for the current section. The
        /// insert phase uses it to skip source objects whose id already exists in the target, and
        /// to check that a referenced authorization object exists.
        /// </summary>
        [NonSerialized]
        private readonly Dictionary<CopyObjectNames, List<Guid>> _allTargetObjects = new Dictionary<CopyObjectNames, List<Guid>>();
        /// <summary>
        /// Holds the requested operation for each section. The parameterless TransferData reads
        /// these, the four-argument overload overwrites them, and DoNothing skips that section
        /// entirely.
        /// </summary>
        [NonSerialized]
        private TransferOperation _ssoTransferOperation;
        [NonSerialized]
        private TransferOperation _cosTransferOperation;
        [NonSerialized]
        private TransferOperation _apmTransferOperation;
        [NonSerialized]
        private TransferOperation _absTransferOperation;
        /// <summary>
        /// Holds the operation of the section that is currently running. ImportData reads it to
        /// decide between inserting only, updating, and which delete rules apply.
        /// </summary>
        [NonSerialized]
        private TransferOperation _transferOperation;
        /// <summary>
        /// Holds the section that is currently running. ImportData and GetObjectMappings branch on
        /// it to pick the snapshot pair and the project-or-model id, so TransferData sets it before
        /// each section's comparisons.
        /// </summary>
        [NonSerialized]
        private TransferSection _transferSection;

        /// <summary>
        /// TransferData parses this value and the source's value with int.Parse and rejects a
        /// source whose number is lower.
        /// </summary>
        private string _objectVersion = "1"; // Increase number of format of this object  
        /// <summary>
        /// The constructor always replaces this with DWCoreDefinition's schema version, so a
        /// serialized file records the schema of the repository it was read from.
        /// </summary>
        private string _dataBaseSchemaVersion = "-1";
        /// <summary>
        /// Snapshot objects for each section. On a live instance they are set by LoadTargetData; on
        /// a deserialized instance they come from the file. The APM and booking store objects stay
        /// null when their ids were empty at load time.
        /// </summary>
        private SsoCopyData _ssoDataObject;
        private CosCopyData _cosDataObject;
        private ApmCopyData _apmDataObject;
        private ApplicationBookingStoreCopyData _absDataObject;
        /// <summary>
        /// Id of the model whose APM data is loaded and into which role rows are written. It must
        /// be set before LoadTargetData for the APM snapshot to exist.
        /// </summary>
        private string _aleaId = String.Empty;
        /// <summary>
        /// Id of the application booking store. It is used like _aleaId for the last section and
        /// must also be set before LoadTargetData.
        /// </summary>
        private string _absId = String.Empty;
        /// <summary>
        /// When true, manual user passwords are always overwritten during Replace updates. When
        /// false, CanUpdateField first checks a permission of the target user.
        /// </summary>
        private bool _alwaysUpdatePassword;

        /// <summary>
        /// Keeps the object returned by SsoDataObject() on the argument, not the argument itself,
        /// and records the current schema version. No tables are read until LoadTargetData is
        /// called.
        /// </summary>
        public DWCoreCopyData(IDWCoreDataObject dataObject)
        {
            _dataObject = dataObject.SsoDataObject();
            _dataBaseSchemaVersion = DWCoreDefinition.DatabaseVersion.SchemaVersion;
        }

        /// <summary>
        /// Gets version number for this object
        /// </summary>
        public string ObjectVersion
        {
            get
            {
                return _objectVersion;
            }
        }

        /// <summary>
        /// Gets version number for DWCore object schema
        /// </summary>
        public string DataBaseSchemaVersion
        {
            get
            {
                return _dataBaseSchemaVersion;
            }
        }

        /// <summary>
        /// Read when APM data is loaded and when the IDProjectOrModel column is rewritten. Setting
        /// it after LoadTargetData does not reload the APM snapshot.
        /// </summary>
        public string AleaId
        {
            get
            {
                return _aleaId;
            }
            set
            {
                _aleaId = value;
            }
        }

        /// <summary>
        /// Read when booking store data is loaded and for IDProjectOrModel in that section.
        /// Changing it later does not reload the snapshot.
        /// </summary>
        public string ApplicationBookingStoreId
        {
            get
            {
                return _absId;
            }
            set
            {
                _absId = value;
            }
        } 

        /// <summary>
        /// Must be assigned before TransferData. It is typically an instance produced by
        /// DeSerialize.
        /// </summary>
        public DWCoreCopyData SourceDwCoreCopyData
        {
            get
            { return _sourceDwCoreCopyData; }
            set
            { _sourceDwCoreCopyData = value; }
        }

        /// <summary>
        /// Read only by CanUpdateField, and there only for the PASSWORD column of manual users.
        /// </summary>
        public bool AlwaysUpdatePassword
        {
            get { return _alwaysUpdatePassword; }
            set { _alwaysUpdatePassword = value; }
        }

        /// <summary>
        /// Internal so that a target instance can reach the source's snapshot tables through
        /// SourceDwCoreCopyData.SsoDataObject.Data.
        /// </summary>
        internal SsoCopyData SsoDataObject
        {
            get
            {
                return _ssoDataObject;
            }
            set
            {
                _ssoDataObject = value;
            }
        }
        internal CosCopyData CosDataObject
        {
            get
            {
                return _cosDataObject;
            }
            set
            {
                _cosDataObject = value;
            }
        }
        internal ApmCopyData ApmDataObject
        {
            get
            {
                return _apmDataObject;
            }
            set
            {
                _apmDataObject = value;
            }
        }
        internal ApplicationBookingStoreCopyData ApplicationBookingStoreDataObject
        {
            get
            {
                return _absDataObject;
            }
            set
            {
                _absDataObject = value;
            }
        }

        /// <summary>
        /// Public per-section operations, read by the parameterless TransferData. Set them before
        /// calling it.
        /// </summary>
        public TransferOperation SsoTransferOperation
        {
            get
            {
                return _ssoTransferOperation;
            }
            set
            {
                _ssoTransferOperation = value;
            }
        }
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
        /// Wraps the same field the transfer sets directly. ImportData reads the section through
        /// this property.
        /// </summary>
        public TransferSection CurrentTransferSection
        {
            get { return _transferSection; }
            set { _transferSection = value; }
        }

        /// <summary>
        /// Queries fresh snapshots through this instance's data object. SSO and COS data are always
        /// loaded; APM and booking store data load only for non-empty ids. It returns true unless a
        /// query throws, in which case the exception propagates. On the source side the same call
        /// prepares the tables that Serialize writes.
        /// </summary>
        public bool LoadTargetData()
        {
                _ssoDataObject = new SsoCopyData(_dataObject);
                _cosDataObject = new CosCopyData(_dataObject);

                // With an empty AleaId the previous _apmDataObject is kept, which is null on a new
                // instance. TransferData then skips the APM comparison.
                if (AleaId.Length > 0)
                {
                    _apmDataObject = new ApmCopyData(_dataObject, AleaId);
                }

                // The booking store snapshot follows the same rule, keyed on
                // ApplicationBookingStoreId.
                if (ApplicationBookingStoreId.Length > 0)
                {
                    _absDataObject = new ApplicationBookingStoreCopyData(_dataObject, ApplicationBookingStoreId);
                }

            // Always true, since any failure surfaces as an exception from the snapshot
            // constructors.
            return true;
        }

        /// <summary>
        /// Transfer data
        /// </summary>
        /// <returns></returns>
        public bool TransferData()
        {
            // Reuses the operations stored on this instance. The four-argument overload writes
            // them back unchanged.
            return TransferData(_ssoTransferOperation,_cosTransferOperation,_apmTransferOperation, _absTransferOperation);
        }

        /// <summary>
        /// Validates the source, then runs the four sections in a fixed order. Each section that is
        /// not DoNothing and has a loaded target snapshot runs its comparisons with that section's
        /// operation. The data object's own SSO transfer runs in between the SSO and COS sections.
        /// </summary>
        public bool TransferData(TransferOperation ssoTransferOperation,TransferOperation cosTransferOperation, TransferOperation apmTransferOperation, TransferOperation absTransferOperation)
        {
            // Each section assigns to this value instead of combining with it. The return value is
            // therefore the result of the last section that ran with data, and it stays false if
            // none ran.
            bool transferSucess = false;

            // Failing here, before any state changes, leaves this instance's operations untouched.
            if (SourceDwCoreCopyData == null)
            {
                throw new DWCoreCopyDataToDesignerSourceDataNotSetException();
            }

            // int.Parse throws FormatException on non-numeric text. For example, source "1"
            // against target "1" passes, while source "0" against "1" throws the wrong-version
            // exception.
            if (int.Parse(SourceDwCoreCopyData.ObjectVersion) < int.Parse(this.ObjectVersion))
            {
                throw new DWCoreCopyDataToDesignerWrongSourcedataVersionException();
            }

            //Check if database versions are equal 
            if (!CheckDatabaseVersion(SourceDwCoreCopyData.DataBaseSchemaVersion, this.DataBaseSchemaVersion))
            {
                // CheckDatabaseVersion demands an exact four-part match. A source read from a
                // repository with another schema version stops the whole transfer here.
                throw new DWCoreNotSupportedDatabaseVersionException(String.Empty, String.Empty, String.Empty, this.DataBaseSchemaVersion, string.Empty);
            }

            // Stores the requested operations so that the parameterless overload and the public
            // properties report what the last run used.
            _ssoTransferOperation = ssoTransferOperation;
            _cosTransferOperation = cosTransferOperation;
            _apmTransferOperation = apmTransferOperation;
            _absTransferOperation = absTransferOperation;

            // Must be set before any comparison, because ImportData picks the source and target
            // tables from it.
            _transferSection = TransferSection.Sso;

            // Skipping the section leaves the maps and id lists from an earlier run as they are.
            // The next running section clears only the id lists.
            if (_ssoTransferOperation != TransferOperation.DoNothing)
            {
                // Transfer Sso data.
                _transferOperation = _ssoTransferOperation;

                // The lists are cleared per section because ImportData adds a type only when it is
                // missing. Permission, AuthorizationObject and RegisterredApplication occur in
                // several sections, and without clearing they would keep the previous section's
                // ids.
                _allSourceObjects.Clear();
                _allTargetObjects.Clear();

                // The target snapshot is null when LoadTargetData has not run on this instance.
                // The section is then skipped without error.
                if (SsoDataObject != null)
                {
                    transferSucess = CompareSsoData();
                }
            }

            // Runs whatever the SSO operation is, and the cast requires _dataObject to be a
            // DWCoreDataObject. Its place between the SSO and COS sections is fixed by this call
            // order.
            TransferSsoObjects transferSso = new TransferSsoObjects((DWCoreDataObject)_dataObject);
            transferSso.Transfer();

            // Transfer COS data.
            _transferSection = TransferSection.Cos;
            // COS passes use the same clear-then-compare pattern. Permission and
            // RegisterredApplication lists rebuilt here are not reused by the APM section.
            if (_cosTransferOperation != TransferOperation.DoNothing)
            {
                _transferOperation = cosTransferOperation;
                _allSourceObjects.Clear();
                _allTargetObjects.Clear();

                if (CosDataObject != null)
                {
                    transferSucess = CompareCosData();
                }

            }

            // Sets the same field through the property. APM comparisons need it, because
            // GetObjectMappings and ImportData choose the APM branch and use AleaId from it.
            this.CurrentTransferSection = TransferSection.Apm;
            if (_apmTransferOperation != TransferOperation.DoNothing)
            {
                _transferOperation = apmTransferOperation;
                _allSourceObjects.Clear();
                _allTargetObjects.Clear();

                if (ApmDataObject != null)
                {
                    transferSucess = CompareApmData();
                }
            }

            // In the booking store section, the IDProjectOrModel values use
            // ApplicationBookingStoreId instead of AleaId.
            _transferSection = TransferSection.ApplicationBookingStore;
            if (_absTransferOperation != TransferOperation.DoNothing)
            {
                _transferOperation = absTransferOperation;
                _allSourceObjects.Clear();
                _allTargetObjects.Clear();

                if (ApplicationBookingStoreDataObject != null)
                {
                    transferSucess = CompareAbsData();
                }
            }

            // Reports only the last section that ran. An earlier section's result is not carried
            // forward.
            return transferSucess;
        }

        #region Sso Transfer ##########################################################################################

        /// <summary>
        /// Runs the SSO object types in dependency order. Users and groups come first so that their
        /// id maps exist before any link table that references them. Roles and permissions come
        /// before their links, so the Copy delete rules find their id lists.
        /// </summary>
        private bool CompareSsoData()
        {
            if (SourceDwCoreCopyData == null)
            {
                throw new DWCoreCopyDataToDesignerSourceDataNotSetException();
            }

            // Manual users run first because their mapping step clears and rebuilds
            // _manualUserMap.
            bool transferSucess = CompareSsoManualUser(CopyObjectNames.SsoManualUser);
            // Must follow manual users, because this step merges group ids into _manualUserMap
            // rather than clearing it.
            transferSucess &= CompareSsoManualGroup(CopyObjectNames.SsoManualGroup);
            // Custom users clear _customUserMap; custom groups then merge into it.
            transferSucess &= CompareSsoCustomUser(CopyObjectNames.SsoCustomUser);
            transferSucess &= CompareSsoCustomGroup(CopyObjectNames.SsoCustomGroup);
            // Roles are keyed by name only, and permissions follow, so the role-permission links
            // below can rely on both id lists.
            transferSucess &= CompareSsoRole(CopyObjectNames.SsoRole);
            transferSucess &= CompareSsoPermission(CopyObjectNames.SsoPermission);
            // The Copy delete rule for role-permission links reads _allSourceObjects for
            // SsoPermission, which exists only after CompareSsoPermission has run in this section.
            transferSucess &= CompareSsoRolePermission(CopyObjectNames.SsoRolePermission);
            // The four ToRole types resolve IDCombAuthObj through the merged user maps built
            // above. They are written as SsoRoleAuthenticationObj.
            transferSucess &= CompareSsoManualUserToRole(CopyObjectNames.SsoManualUserToRole);
            transferSucess &= CompareSsoCustomUserToRole(CopyObjectNames.SsoCustomUserToRole);
            transferSucess &= CompareSsoManualGroupToRole(CopyObjectNames.SsoManualGroupToRole);
            transferSucess &= CompareSsoCustomGroupToRole(CopyObjectNames.SsoCustomGroupToRole);
            // User-to-group links read both the manual user and manual group maps, so both must be
            // built first.
            transferSucess &= CompareSsoManualUserToManualGroup(CopyObjectNames.SsoManualUserManualGroup);
            transferSucess &= CompareSsoCustomUserToManualGroup(CopyObjectNames.SsoCustomUserManualGroup);
            transferSucess &= CompareSsoCustomGroupToManualGroup(CopyObjectNames.SsoCustomGroupManualGroup);
            // Property definition sets, definitions and values are compared with no id
            // translation, except for IDCombAuthObj on values.
            transferSucess &= CompareSsoPropertyDefenitionSet(CopyObjectNames.SsoPropertyDefinitionSet);
            transferSucess &= CompareSsoPropertyDefenition(CopyObjectNames.SsoPropertyDefinition);
            transferSucess &= CompareSsoPropertyValue(CopyObjectNames.SsoPropertyValue);

            // Runs manual users a second time. Its mapping step rebuilds _manualUserMap from users
            // only, so the group entries merged in earlier are no longer present afterwards.
            transferSucess &= CompareSsoManualUser(CopyObjectNames.SsoManualUser);

            // True only when every step returned true. ImportData itself returns true or throws.
            return transferSucess;
        }

        /// <summary>
        /// Keys manual users on ID plus Name, with the ID rewritten through _manualUserMap.
        /// Example: source {ID A, Name bob} and target {ID B, Name BOB} give the map A to B. Both
        /// keys become "B_BOB", so the pair is treated as the same user.
        /// </summary>
        private bool CompareSsoManualUser(CopyObjectNames copyObjectNames)
        {
            // These columns are dropped from the update field list, so Replace never overwrites
            // them on an existing user. An inserted user still gets every column copied from the
            // source row.
            List<string> excludedFieldList = new List<string> { "AccountDisabled", "BadLoginCount" };
            return ImportData(copyObjectNames, "ID", new string[] { "ID", "Name"}, excludedFieldList);
        }

        /// <summary>
        /// Keys manual groups the same way as users, using ID translated through _manualGroupMap
        /// plus Name.
        /// </summary>
        private bool CompareSsoManualGroup(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new string[] { "ID", "Name"}, excludedFieldList);
        }

        /// <summary>
        /// Keys custom users on Identifier only. The primary key column still feeds the id lists
        /// used for insert and delete decisions.
        /// </summary>
        private bool CompareSsoCustomUser(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new string[] { "Identifier"}, excludedFieldList);
        }

        /// <summary>
        /// Keys custom groups on Identifier, like custom users.
        /// </summary>
        private bool CompareSsoCustomGroup(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new string[] { "Identifier"}, excludedFieldList);
        }

        /// <summary>
        /// Keys roles on name only, with no id map. A source role with no same-named target role is
        /// inserted with its own source id.
        /// </summary>
        private bool CompareSsoRole(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "Name"}, excludedFieldList);
        }

        /// <summary>
        /// Keys SSO permissions on name only.
        /// </summary>
        private bool CompareSsoPermission(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "Name"}, excludedFieldList);
        }

        /// <summary>
        /// Keys role-permission links on the raw permission and role ids. No map is applied, so a
        /// link matches only when both ids are identical in both repositories.
        /// </summary>
        private bool CompareSsoRolePermission(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            
            return ImportData(copyObjectNames, "ID", new[] { "IDPerm", "IDRole" }, excludedFieldList);
        }

        /// <summary>
        /// Keys on the user-or-group id translated through _manualUserMap plus the raw role id. For
        /// example, source link {IDCombAuthObj A, IDRole R} with A mapped to B matches target link
        /// {B, R}.
        /// </summary>
        private bool CompareSsoManualUserToRole(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { "ID" };
            
            return ImportData(copyObjectNames, "ID", new[] { "IDCombAuthObj", "IDRole" }, excludedFieldList);
        }

        /// <summary>
        /// Same key scheme, translated through _customUserMap.
        /// </summary>
        private bool CompareSsoCustomUserToRole(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { "ID" };
            return ImportData(copyObjectNames, "ID", new[] { "IDCombAuthObj", "IDRole" }, excludedFieldList);
        }

        /// <summary>
        /// Also translated through _manualUserMap, which holds the merged manual group ids.
        /// </summary>
        private bool CompareSsoManualGroupToRole(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { "ID" };
            return ImportData(copyObjectNames, "ID", new[] { "IDCombAuthObj", "IDRole" }, excludedFieldList);
        }

        /// <summary>
        /// Translated through _customUserMap, which holds the merged custom group ids.
        /// </summary>
        private bool CompareSsoCustomGroupToRole(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { "ID" };
            return ImportData(copyObjectNames, "ID", new[] { "IDCombAuthObj", "IDRole" }, excludedFieldList);
        }

        /// <summary>
        /// Both ends are translated, the user through _manualUserMap and the group through
        /// _manualGroupMap.
        /// </summary>
        private bool CompareSsoManualUserToManualGroup(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { "ID" };
            return ImportData(copyObjectNames, "ID", new[] { "IDManualUser", "IDManualGroup" }, excludedFieldList);
        }

        /// <summary>
        /// The key uses the raw custom user id and the raw manual group id. Only inserts and
        /// updates translate these columns.
        /// </summary>
        private bool CompareSsoCustomUserToManualGroup(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { "ID" };
            return ImportData(copyObjectNames, "ID", new[] { "IDCustomUser", "IDManualGroup" }, excludedFieldList);
        }

        /// <summary>
        /// The key uses raw ids. Writes translate IDCustomGroup through _customGroupMap and
        /// IDManualGroup through _manualGroupMap.
        /// </summary>
        private bool CompareSsoCustomGroupToManualGroup(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { "ID" };
            return ImportData(copyObjectNames, "ID", new[] { "IDCustomGroup", "IDManualGroup" }, excludedFieldList);
        }

        /// <summary>
        /// Keys property definition sets on name only.
        /// </summary>
        private bool CompareSsoPropertyDefenitionSet(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "Name"}, excludedFieldList);
        }

        private bool CompareSsoPropertyDefenition(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "Name"}, excludedFieldList);
        }

        /// <summary>
        /// Keys property values on the owning object id alone, translated through _manualUserMap.
        /// Two values for the same owner collapse to the first one found.
        /// </summary>
        private bool CompareSsoPropertyValue(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "IDCombAuthObj" }, excludedFieldList);
        }


        #endregion Sso Transfer ##########################################################################################

        #region Cos Transfer #########################################################################################
        /// <summary>
        /// Keys on Identity. ImportData stops after building the map and id lists for this type and
        /// never writes authorization objects.
        /// </summary>
        private bool CompareAuthorizationObject(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "Identity" }, excludedFieldList);
        }

        /// <summary>
        /// Keys on name and fills _permissionMap as a side effect. The APM and booking store
        /// sections need that map before role-permission links are processed.
        /// </summary>
        private bool ComparePermission(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };

            return ImportData(copyObjectNames, "ID", new[] { "Name" }, excludedFieldList);
        }

        /// <summary>
        /// Keys repository roles on name, with no id map.
        /// </summary>
        private bool CompareRepositoryRole(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "Name" }, excludedFieldList);
        }

        /// <summary>
        /// Keys on the translated authorization object id plus the raw repository role id. Inserted
        /// rows get a new id and are dropped when their authorization object is missing in the
        /// target.
        /// </summary>
        private bool CompareAuthorizationObjectRepositoryRole(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "IDAuthorizationObject", "IDRepositoryRole" }, excludedFieldList);
        }

        /// <summary>
        /// Keys on raw permission and repository role ids.
        /// </summary>
        private bool CompareRepositoryRolePermission(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "IDPermission", "IDRepositoryRole" }, excludedFieldList);
        }

        /// <summary>
        /// Keys on raw ids. Inserts and updates translate IDRegisterredApplication through
        /// _regAppMap.
        /// </summary>
        private bool CompareRegisterredRolePermission(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "IDRegisterredApplication", "IDRepositoryRolePermission" }, excludedFieldList);
        }

        /// <summary>
        /// Runs COS object types in dependency order. It starts at true and ANDs each step, so the
        /// result is true only if no step reported false.
        /// </summary>
        private bool CompareCosData()
        {
            bool transferSucess = true;
            if (SourceDwCoreCopyData == null)
            {
                throw new DWCoreCopyDataToDesignerSourceDataNotSetException();
            }

            // Must run first, because it fills _authorizationObjectMap and the AuthorizationObject
            // id list that the link insert checks read.
            transferSucess &= CompareAuthorizationObject(CopyObjectNames.AuthorizationObject);
            transferSucess &= CompareRepositoryRole(CopyObjectNames.RepositoryRole);
            // Permission must precede RepositoryRolePermission, whose Copy delete rule reads the
            // Permission id list.
            transferSucess &= ComparePermission(CopyObjectNames.Permission);
            // Inserted links get new ids, and a link whose authorization object is absent in the
            // target is not inserted.
            transferSucess &= CompareAuthorizationObjectRepositoryRole(CopyObjectNames.AuthorizationObjectRepositoryRole);
            transferSucess &= CompareRepositoryRolePermission(CopyObjectNames.RepositoryRolePermission);
            // Must come before RegisterredRolePermission, whose IDRegisterredApplication column is
            // rewritten through _regAppMap and whose delete rule reads this type's id list.
            transferSucess &= CompareRegisterredApplication(CopyObjectNames.RegisterredApplication);
            transferSucess &= CompareRegisterredRolePermission(CopyObjectNames.RegisterredRolePermission);
            return transferSucess;
        }
        #endregion

        #region Apm Tranfer ##########################################################################################

        /// <summary>
        /// Keys registered applications on name and fills _regAppMap. It is shared by the COS, APM
        /// and booking store sections.
        /// </summary>
        private bool CompareRegisterredApplication(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "Name" }, excludedFieldList);
        }

        /// <summary>
        /// Keys on IDProjectOrModel and Name. ImportData replaces the source's IDProjectOrModel
        /// with the configured model id, so roles match by name within the target model. Example:
        /// model id M and role "Admin" give "M_ADMIN" on both sides.
        /// </summary>
        private bool CompareProjectOrModelRole(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "IDProjectOrModel", "Name" }, excludedFieldList);
        }

        /// <summary>
        /// Keys on the translated authorization object and role ids.
        /// </summary>
        private bool CompareModelRoleAuthorizationObject(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "IDAuthorizationObject", "IDRole" }, excludedFieldList);
        }

        /// <summary>
        /// Keys on the role translated through _projectRoleModelMap and the raw permission id.
        /// </summary>
        private bool CompareProjectOrModelRolePermission(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "IDRole", "IDPermission" }, excludedFieldList);
        }

        /// <summary>
        /// Keys on IDRolePerm resolved through _compRolePermMap or the positional rule in
        /// ImportData, plus the raw IDRegisterredApplication.
        /// </summary>
        private bool CompareRegisterredModelRolePermission(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "IDRolePerm", "IDRegisterredApplication" }, excludedFieldList);
        }

        /// <summary>
        /// Compare Apm data for transfer.
        /// </summary>
        /// <returns></returns>
        private bool CompareApmData()
        {
            // Compares the APM data of one model. The caller has already ensured ApmDataObject is
            // not null.
            if (SourceDwCoreCopyData == null)
            {
                throw new DWCoreCopyDataToDesignerSourceDataNotSetException();
            }

            // Alea is the target snapshot's table. When it is empty, the section ends with success
            // without querying or writing anything.
            if(ApmDataObject.Alea.Rows.Count == 0)
            {
                return true;
            }

            // Alea and AuthorizationObject only build id lists and maps. ImportData returns before
            // writing either.
            bool transferSucess = CompareAlea(CopyObjectNames.Alea);
            transferSucess &= CompareAuthorizationObject(CopyObjectNames.AuthorizationObject);
            // Roles before permissions and links: inserts here add their new ids to
            // _projectRoleModelMap for the link tables below.
            transferSucess &= CompareProjectOrModelRole(CopyObjectNames.ProjectOrModelRole);
            transferSucess &= ComparePermission(CopyObjectNames.Permission);
            transferSucess &= CompareModelRoleAuthorizationObject(CopyObjectNames.ModelRoleAuthorizationObject);
            // Its mapping step builds _compRolePermMap from _permissionMap and
            // _projectRoleModelMap, so both Permission and ProjectOrModelRole must already have
            // run.
            transferSucess &= CompareProjectOrModelRolePermission(CopyObjectNames.ProjectOrModelRolePermission);
            transferSucess &= CompareRegisterredApplication(CopyObjectNames.RegisterredApplication);
            // Runs last because it reads _compRolePermMap, rebuilt against the freshly queried
            // target, and _regAppMap.
            transferSucess &= CompareRegisterredModelRolePermission(CopyObjectNames.RegisterredModelRolePermission);
            return transferSucess;
        }

        /// <summary>
        /// Keys on ID and Name. Only id bookkeeping happens for this type.
        /// </summary>
        private bool CompareAlea(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "ID", "Name" }, excludedFieldList);
        }

        #endregion Apm Tranfer ##########################################################################################

        #region Application Booking Store Tranfer

        /// <summary>
        /// Mirrors CompareApmData for one application booking store. The store id replaces AleaId
        /// in filters and IDProjectOrModel values.
        /// </summary>
        private bool CompareAbsData()
        {
            if (SourceDwCoreCopyData == null)
            {
                throw new DWCoreCopyDataToDesignerSourceDataNotSetException();
            }

            // Reads the target's store table. An empty table ends the section with success and no
            // writes.
            if (ApplicationBookingStoreDataObject.ApplicationBookingStore.Rows.Count == 0)
            {
                return true;
            }

            // The step order matches the APM section for the same dependency reasons.
            bool transferSucess = CompareApplicationBookingStore(CopyObjectNames.ApplicationBookingStore);
            transferSucess &= CompareAuthorizationObject(CopyObjectNames.AuthorizationObject);
            transferSucess &= CompareProjectOrModelRole(CopyObjectNames.ProjectOrModelRole);
            transferSucess &= ComparePermission(CopyObjectNames.Permission);
            transferSucess &= CompareModelRoleAuthorizationObject(CopyObjectNames.ModelRoleAuthorizationObject);
            transferSucess &= CompareProjectOrModelRolePermission(CopyObjectNames.ProjectOrModelRolePermission);
            transferSucess &= CompareRegisterredApplication(CopyObjectNames.RegisterredApplication);
            transferSucess &= CompareRegisterredModelRolePermission(CopyObjectNames.RegisterredModelRolePermission);
            return transferSucess;
        }

        /// <summary>
        /// Keys on ID and Name. Like Alea, it only records ids.
        /// </summary>
        private bool CompareApplicationBookingStore(CopyObjectNames copyObjectNames)
        {
            List<string> excludedFieldList = new List<string> { };
            return ImportData(copyObjectNames, "ID", new[] { "ID", "Name" }, excludedFieldList);
        }
        
        #endregion Application Booking Store Tranfer

        /// <summary>
        /// Fills the id map of one object type by pairing source and target rows on a natural field
        /// such as Name or Identifier. It first indexes the source rows by that field, then looks
        /// up each target row. Types without a branch here leave every map untouched.
        /// </summary>
        private void GetObjectMappings(CopyObjectNames copyObjectNames, DataTable sourceData, DataTable targetData)
        {
            // Local index from upper-case natural key to source id. It is rebuilt on every call.
            Dictionary<string, string> matchHelperMap = new Dictionary<string, string>();
            if (copyObjectNames == CopyObjectNames.SsoManualUser)
            {
                _manualUserMap.Clear();
                foreach (DataRow item in sourceData.Rows)
                {
                    string id = item["ID"].ToString();
                    string param1 = item["Name"].ToString();
                    // When several source rows share a name, only the first one is indexed.
                    if (!matchHelperMap.ContainsKey(param1.ToUpperInvariant()))
                    {
                        matchHelperMap.Add(param1.ToUpperInvariant(), id.ToUpperInvariant());
                    }
                }

                foreach (DataRow item in targetData.Rows)
                {
                    string id = item["ID"].ToString();
                    string name = item["Name"].ToString();
                    // Target names must be unique ignoring case. A second target row with the same
                    // name would repeat the source id key and make Dictionary.Add throw
                    // ArgumentException.
                    if (matchHelperMap.ContainsKey(name.ToUpperInvariant()))
                    {
                        // Keys and values are stored upper-case, and every lookup elsewhere
                        // upper-cases before reading.
                        _manualUserMap.Add(matchHelperMap[name.ToUpperInvariant()].ToUpperInvariant(), id.ToUpperInvariant());
                    }
                }
            }
            else if (copyObjectNames == CopyObjectNames.SsoManualGroup)
            {
                _manualGroupMap.Clear();
                foreach (DataRow item in sourceData.Rows)
                {
                    string id = item["ID"].ToString();
                    string param1 = item["Name"].ToString();
                    if (!matchHelperMap.ContainsKey(param1.ToUpperInvariant()))
                    {
                        matchHelperMap.Add(param1.ToUpperInvariant(), id.ToUpperInvariant());
                    }
                }

                foreach (DataRow item in targetData.Rows)
                {
                    string id = item["ID"].ToString();
                    string name = item["Name"].ToString();
                    if (matchHelperMap.ContainsKey(name.ToUpperInvariant()))
                    {
                        _manualGroupMap.Add(matchHelperMap[name.ToUpperInvariant()].ToUpperInvariant(), id.ToUpperInvariant());
                    }
                }

                // Copies group pairs into _manualUserMap unless the key is already there, so
                // IDCombAuthObj values holding group ids can be translated through the user map.
                foreach (string key in _manualGroupMap.Keys)
                {
                    if (!_manualUserMap.ContainsKey(key))
                    {
                        _manualUserMap.Add(key, _manualGroupMap[key]);
                    }
                }
            }
            else if (copyObjectNames == CopyObjectNames.SsoCustomUser)
            {
                // Custom users match on Identifier instead of Name.
                _customUserMap.Clear();
                foreach (DataRow item in sourceData.Rows)
                {
                    string id = item["ID"].ToString();
                    string param1 = item["Identifier"].ToString();
                    if (!matchHelperMap.ContainsKey(param1.ToUpperInvariant()))
                    {
                        matchHelperMap.Add(param1.ToUpperInvariant(), id.ToUpperInvariant());
                    }
                }

                foreach (DataRow item in targetData.Rows)
                {
                    string id = item["ID"].ToString();
                    string name = item["Identifier"].ToString();
                    if (matchHelperMap.ContainsKey(name.ToUpperInvariant()))
                    {
                        _customUserMap.Add(matchHelperMap[name.ToUpperInvariant()].ToUpperInvariant(), id.ToUpperInvariant());
                    }
                }
            }
            else if (copyObjectNames == CopyObjectNames.SsoCustomGroup)
            {
                _customGroupMap.Clear();
                foreach (DataRow item in sourceData.Rows)
                {
                    string id = item["ID"].ToString();
                    string param1 = item["Identifier"].ToString();
                    if (!matchHelperMap.ContainsKey(param1.ToUpperInvariant()))
                    {
                        matchHelperMap.Add(param1.ToUpperInvariant(), id.ToUpperInvariant());
                    }
                }

                foreach (DataRow item in targetData.Rows)
                {
                    string id = item["ID"].ToString();
                    string name = item["Identifier"].ToString();
                    if (matchHelperMap.ContainsKey(name.ToUpperInvariant()))
                    {
                        _customGroupMap.Add(matchHelperMap[name.ToUpperInvariant()].ToUpperInvariant(), id.ToUpperInvariant());
                    }
                }

                // Merges custom group pairs into _customUserMap, mirroring the manual group merge.
                foreach (string key in _customGroupMap.Keys)
                {
                    if (!_customUserMap.ContainsKey(key))
                    {
                        _customUserMap.Add(key, _customGroupMap[key]);
                    }
                }
            }
            else if (copyObjectNames == CopyObjectNames.ProjectOrModelRole)
            {
                // Role pairs found here are later joined by pairs ImportData adds for freshly
                // inserted roles.
                _projectRoleModelMap.Clear();
                foreach (DataRow item in sourceData.Rows)
                {
                    string id = item["ID"].ToString();
                    string param1 = item["Name"].ToString();
                    if (!matchHelperMap.ContainsKey(param1.ToUpperInvariant()))
                    {
                        // The source id is stored as read and upper-cased when it is copied into
                        // the map.
                        matchHelperMap.Add(param1.ToUpperInvariant(), id);
                    }
                }

                foreach (DataRow item in targetData.Rows)
                {
                    string id = item["ID"].ToString();
                    string name = item["Name"].ToString();
                    if (matchHelperMap.ContainsKey(name.ToUpperInvariant()))
                    {
                        _projectRoleModelMap.Add(matchHelperMap[name.ToUpperInvariant()].ToUpperInvariant(),id.ToUpperInvariant());
                    }
                }
            }
            else if (copyObjectNames == CopyObjectNames.RegisterredApplication)
            {
                // Registered applications pair on name, case ignored.
                _regAppMap.Clear();
                foreach (DataRow item in sourceData.Rows)
                {
                    string id = item["ID"].ToString();
                    string param1 = item["Name"].ToString();
                    if (!matchHelperMap.ContainsKey(param1.ToUpperInvariant()))
                    {
                        matchHelperMap.Add(param1.ToUpperInvariant(), id);
                    }
                }

                foreach (DataRow item in targetData.Rows)
                {
                    string id = item["ID"].ToString();
                    string name = item["Name"].ToString();
                    if (matchHelperMap.ContainsKey(name.ToUpperInvariant()))
                    {
                        _regAppMap.Add(matchHelperMap[name.ToUpperInvariant()].ToUpperInvariant(), id.ToUpperInvariant());
                    }
                }
            }
            else if (copyObjectNames == CopyObjectNames.Permission)
            {
                // Permissions pair on name. In the APM and booking store sections this must happen
                // before the role-permission mapping below.
                _permissionMap.Clear();
                foreach (DataRow item in sourceData.Rows)
                {
                    string id = item["ID"].ToString();
                    string param1 = item["Name"].ToString();
                    if (!matchHelperMap.ContainsKey(param1.ToUpperInvariant()))
                    {
                        matchHelperMap.Add(param1.ToUpperInvariant(), id.ToUpperInvariant());
                    }
                }

                foreach (DataRow item in targetData.Rows)
                {
                    string id = item["ID"].ToString();
                    string name = item["Name"].ToString();
                    if (matchHelperMap.ContainsKey(name.ToUpperInvariant()))
                    {
                        _permissionMap.Add(matchHelperMap[name.ToUpperInvariant()].ToUpperInvariant(), id.ToUpperInvariant());
                    }
                }
            }
            else if (copyObjectNames == CopyObjectNames.AuthorizationObject)
            {
                // Ignores the passed tables and reads the section's own AuthorizationObject
                // tables. In the SSO section no branch matches, so the map is only cleared.
                _authorizationObjectMap.Clear();
                // Identity is compared exactly, without upper-casing, unlike the other natural
                // keys.
                if (_transferSection == TransferSection.Cos)
                {
                    // The source rows come from the snapshot property, which is null on a source
                    // instance that never loaded COS data.
                    foreach (DataRow item in SourceDwCoreCopyData.CosDataObject.AuthorizationObject.Rows)
                    {
                        string id = item["ID"].ToString();
                        string param2 = item["Identity"].ToString(); 

                        if (!matchHelperMap.ContainsKey(param2))
                        {
                            matchHelperMap.Add(param2, id);
                        }
                    }

                    // Re-queries the target so that authorization objects are read with the same
                    // Active filter the snapshot uses.
                    foreach (DataRow item in CosDataObject.GetDataTable(copyObjectNames, String.Empty).Rows)
                    {
                        string id = item["ID"].ToString();
                        string param2 = item["Identity"].ToString();

                        if (matchHelperMap.ContainsKey(param2))
                        {
                            _authorizationObjectMap.Add(matchHelperMap[param2].ToUpperInvariant(), id.ToUpperInvariant());
                        }
                    }
                }
                else if (_transferSection == TransferSection.Apm)
                {
                    // Same pairing on the APM snapshot pair, with the target re-queried for the
                    // configured model id.
                    foreach (DataRow item in SourceDwCoreCopyData.ApmDataObject.AuthorizationObject.Rows)
                    {
                        string id = item["ID"].ToString();
                        string param2 = item["Identity"].ToString();

                        if (!matchHelperMap.ContainsKey(param2))
                        {
                            matchHelperMap.Add(param2, id);
                        }
                    }

                    // AleaId is passed through, but the AuthorizationObject filter in GetDataTable
                    // does not use it.
                    foreach (DataRow item in ApmDataObject.GetDataTable(copyObjectNames, AleaId).Rows)
                    {
                        string id = item["ID"].ToString();
                        string param2 = item["Identity"].ToString();

                        if (matchHelperMap.ContainsKey(param2))
                        {
                            _authorizationObjectMap.Add(matchHelperMap[param2].ToUpperInvariant(), id.ToUpperInvariant());                        
                        }
                    }
                }
                else if (_transferSection == TransferSection.ApplicationBookingStore)
                {
                    // Same pairing for the booking store snapshots.
                    foreach (DataRow item in SourceDwCoreCopyData.ApplicationBookingStoreDataObject.AuthorizationObject.Rows)
                    {
                        string id = item["ID"].ToString();
                        string param2 = item["Identity"].ToString();

                        if (!matchHelperMap.ContainsKey(param2))
                        {
                            matchHelperMap.Add(param2, id);
                        }
                    }

                    foreach (DataRow item in ApplicationBookingStoreDataObject.GetDataTable(copyObjectNames, ApplicationBookingStoreId).Rows)
                    {
                        string id = item["ID"].ToString();
                        string param2 = item["Identity"].ToString();

                        if (matchHelperMap.ContainsKey(param2))
                        {
                            _authorizationObjectMap.Add(matchHelperMap[param2].ToUpperInvariant(), id.ToUpperInvariant());
                        }
                    }
                }
            }
            else if (copyObjectNames == CopyObjectNames.ProjectOrModelRolePermission ||
                copyObjectNames == CopyObjectNames.RegisterredModelRolePermission)
            {
                // Pairs role-permission rows by what they connect rather than by name. Each source
                // row's role and permission ids are translated into target ids, and target rows
                // carrying the same pair are matched to it.
                _compRolePermMap.Clear();

                if (_transferSection == TransferSection.Apm)
                {
                    // Example: source row {ID S1, IDRole R1, IDPermission P1}, with R1 mapped to
                    // R2 and P1 mapped to P2, indexes key "R2_P2" to S1. Target row {ID T1, IDRole
                    // R2, IDPermission P2} then yields S1 mapped to T1.
                    foreach (DataRow item in SourceDwCoreCopyData.ApmDataObject.ProjectOrModelRolePermission.Rows)
                    {
                        string id = item["ID"].ToString();
                        string role = item["IDRole"].ToString();
                        string permission = item["IDPermission"].ToString();

                        // Overwrite permission with the matching permission from target database (if equal permission name found)
                        if (_permissionMap.ContainsKey(permission.ToUpperInvariant()))
                        {
                            permission = _permissionMap[permission.ToUpperInvariant()].ToUpperInvariant();
                        }

                        // Overwrite role with the matching role from target database (if equal role name found)
                        if (_projectRoleModelMap.ContainsKey(role.ToUpperInvariant()))
                        {
                            role = _projectRoleModelMap[role.ToUpperInvariant()];
                        }

                        // The first source row wins when two rows translate to the same role and
                        // permission pair.
                        if (!matchHelperMap.ContainsKey(role.ToUpperInvariant() + '_' + permission.ToUpperInvariant()))
                        {
                            matchHelperMap.Add(role.ToUpperInvariant() + '_' + permission.ToUpperInvariant(), id.ToUpperInvariant());
                        }
                    }

                    // Target rows always come from ProjectOrModelRolePermission, even when this is
                    // called for RegisterredModelRolePermission. The map therefore always relates
                    // role-permission ids.
                    foreach (DataRow item in ApmDataObject.GetDataTable(CopyObjectNames.ProjectOrModelRolePermission, AleaId).Rows)
                    {
                        string id = item["ID"].ToString();
                        string role = item["IDRole"].ToString();
                        string permission = item["IDPermission"].ToString();
                        // A target row with no matching source pair maps its own id to itself.
                        string matchHelperId = id;

                        // Keys are built from upper-cased target ids, matching the upper-case
                        // translated ids on the source side.
                        if (matchHelperMap.ContainsKey(role.ToUpperInvariant() + '_' + permission.ToUpperInvariant()))
                        {
                            matchHelperId = matchHelperMap[role.ToUpperInvariant() + '_' + permission.ToUpperInvariant()];
                        }

                        // Only the first target row per source id is recorded.
                        if (!_compRolePermMap.ContainsKey(matchHelperId.ToUpperInvariant()))
                        {
                            _compRolePermMap.Add(matchHelperId.ToUpperInvariant(), id.ToUpperInvariant());
                        }

                    }
                }
                else if (_transferSection == TransferSection.ApplicationBookingStore)
                {
                    foreach (DataRow item in SourceDwCoreCopyData.ApplicationBookingStoreDataObject.ProjectOrModelRolePermission.Rows)
                    {
                        string id = item["ID"].ToString();
                        string role = item["IDRole"].ToString();
                        string permission = item["IDPermission"].ToString();

                        // Overwrite permission with the matching permission from target database (if equal permission name found)
                        if (_permissionMap.ContainsKey(permission.ToUpperInvariant()))
                        {
                            permission = _permissionMap[permission.ToUpperInvariant()].ToUpperInvariant();
                        }

                        // Overwrite role with the matching role from target database (if equal role name found)
                        if (_projectRoleModelMap.ContainsKey(role.ToUpperInvariant()))
                        {
                            role = _projectRoleModelMap[role.ToUpperInvariant()];
                        }

                        if (!matchHelperMap.ContainsKey(role.ToUpperInvariant() + '_' + permission.ToUpperInvariant()))
                        {
                            matchHelperMap.Add(role.ToUpperInvariant() + '_' + permission.ToUpperInvariant(), id.ToUpperInvariant());
                        }
                    }

                    foreach (DataRow item in ApplicationBookingStoreDataObject.GetDataTable(CopyObjectNames.ProjectOrModelRolePermission, ApplicationBookingStoreId).Rows)
                    {
                        string id = item["ID"].ToString();
                        string role = item["IDRole"].ToString();
                        string permission = item["IDPermission"].ToString();
                        string matchHelperId = id;

                        if (matchHelperMap.ContainsKey(role.ToUpperInvariant() + '_' + permission.ToUpperInvariant()))
                        {
                            matchHelperId = matchHelperMap[role.ToUpperInvariant() + '_' + permission.ToUpperInvariant()];
                        }

                        if (!_compRolePermMap.ContainsKey(matchHelperId.ToUpperInvariant()))
                        {
                            _compRolePermMap.Add(matchHelperId.ToUpperInvariant(), id.ToUpperInvariant());
                        }

                    }
                }
            }

            // Releases the local index. The field maps keep the result.
            matchHelperMap.Clear();
            matchHelperMap = null;

        }
        /// <summary>
        /// Reads a column from a row, translates its upper-case text through the map, and formats
        /// it with GetFormatedIdValue. Values missing from the map pass through in their original
        /// form.
        /// </summary>
        private object GetMappedObject(Dictionary<string, string> objMap, DataRow dataRow, DataColumn column, string fieldName)
        {
            object retObject;
            // Map keys are upper-case, so the row value is upper-cased before the lookup.
            if (objMap.ContainsKey(dataRow[fieldName].ToString().ToUpperInvariant()))
            {
                retObject = GetFormatedIdValue(column, objMap[dataRow[fieldName].ToString().ToUpperInvariant()]);
            }
            else
            {
                retObject = GetFormatedIdValue(column, dataRow[fieldName]);
            }

            return retObject;
        }

        /// <summary>
        /// Returns the mapped value, or the key itself when it is not mapped. Callers pass keys
        /// that are already upper-case, since the maps store only upper-case keys.
        /// </summary>
        private string GetMappedObject(Dictionary<string, string> objMap, string key)
        {
            string retString;
            if (objMap.ContainsKey(key))
            {
                retString = objMap[key];
            }
            else
            {
                retString = key;
            }
            return retString;
        }

        private bool CheckDatabaseVersion(string sourceVersion, string targetVersion)
        {
            bool versionSupported = true;
            try
            {
                string[] s = sourceVersion.Split('.');
                string[] t = targetVersion.Split('.');
                Version sV = new Version(int.Parse(s[0]), int.Parse(s[1]), int.Parse(s[2]), int.Parse(s[3]));
                Version tV = new Version(int.Parse(t[0]), int.Parse(t[1]), int.Parse(t[2]), int.Parse(t[3]));
                int compareResult = sV.CompareTo(tV);
                // Any difference, higher or lower, counts as unsupported.
                if (compareResult != 0)
                {
                    versionSupported = false;
                }
            }
            catch
            {
                // Parse errors, missing parts and negative numbers rejected by Version all end
                // here as unsupported.
                versionSupported = false;
            }
            return versionSupported;
        }

        /// <summary>
        /// Lists, in upper case, the property names registered for an object type in the current
        /// database version, minus the excluded fields. ImportData updates only columns in this
        /// list. It is called with the logical name, before the SSO ToRole names are collapsed.
        /// </summary>
        private List<string> GetIncludedFieldNamesByObjectName(CopyObjectNames copyObjectNames, List<string> excludedFieldList)
        {
            List<string> retObj = new List<string>();
            // Joins object types, their properties and the version link so that only properties of
            // DbVersion are returned. The object type name is the enum name text.
            string query = "SELECT sObjProp.Name PropName " +
                            "FROM sObjType, sObjProp, sVersion, sVerObjProp " +
                            "WHERE sObjType.IDObjType = sObjProp.IDObjType " +
                            "AND sObjProp.IDObjProp = sVerObjProp.IDObjProp " +
                            "AND sVerObjProp.IDVersion = sVersion.IDVersion " +
                            "AND sVersion.Version = '" + DWCoreDefinition.DatabaseVersion.DbVersion + "' " +
                            "AND sObjType.Name = '" + copyObjectNames + "'";
            // Requires _dataObject to implement ISqlExec, because the as cast yields null
            // otherwise.
            using (DataTable resultTable = (_dataObject as ISqlExec).Execute(query))
            {
                for (int n = 0; n < resultTable.Rows.Count; n++)
                {
                    string tokenValue = resultTable.Rows[n][0].ToString();
                    // Exclusion is compared case-sensitively against the names as stored, before
                    // upper-casing.
                    if (!excludedFieldList.Contains(tokenValue))
                    {
                        // Upper-cased so that ImportData can compare with ColumnName.ToUpper().
                        retObj.Add(tokenValue.ToUpper());
                    }
                }
            }
            return retObj;
        }

        /// <summary>
        /// Returns true when the manual user, directly or through a manual group it belongs to, is
        /// assigned to a role that holds the fixed permission id in the query.
        /// </summary>
        private bool HasUserPasswordEditPermission(string userId)
        {
            bool hasPermission = false;
            // The inner UNION collects the user's own id and its manual group ids as
            // role-assignment owners. The outer query keeps role permissions with the fixed id.
            string checkQuery = "SELECT DISTINCT oRolePerm.IDPerm " +
                                "FROM oRoleAuthObj, oRolePerm " +
                                "WHERE oRoleAuthObj.IDCombAuthObj " +
                                "IN  " +
                                "(\t" +
                                "SELECT oManualUser.IDManualUser FROM\t" +
                                "oManualUser\t" +
                                "WHERE (oManualUser.IDManualUser='" + userId + "')\t" +

                                "UNION\t" +

                                "SELECT oMUserMGroup.IDManualGroup FROM\t" +
                                "oManualUser, oMUserMGroup \t" +
                                "WHERE (oManualUser.IDManualUser=oMUserMGroup.IDManualUser)\t" +

                                "AND (oManualUser.IDManualUser='" + userId + "') " +
                                ") " +
                                "AND(oRoleAuthObj.IDRole=oRolePerm.IDRole) " +
                                "AND(oRolePerm.IDPerm='C02E701D-4A93-422A-B81E-8BB6A1250B50')";
            using (DataTable resultTable = (_dataObject as ISqlExec).Execute(checkQuery))
            {
                // Any row at all means the permission is present. DISTINCT makes the count at most
                // one.
                if (resultTable.Rows.Count > 0)
                {
                    hasPermission = true;
                }
            }
            return hasPermission;
        }

        /// <summary>
        /// Decides whether a differing column may be overwritten during a Replace update. Every
        /// column passes except a manual user's PASSWORD. Here param is the target object id.
        /// </summary>
        private bool CanUpdateField(CopyObjectNames copyObjectNames, string fieldName, string param)
        {
            bool retVal = true;
            if (copyObjectNames == CopyObjectNames.SsoManualUser)
            {
                // Compared upper-case, so the column name may arrive in any casing.
                if ((fieldName.ToUpper() == "PASSWORD") && !AlwaysUpdatePassword)
                {
                    // The password is kept when the target user holds the permission checked by
                    // HasUserPasswordEditPermission, and overwritten otherwise.
                    retVal = !(HasUserPasswordEditPermission(param));
                }
            }
            return retVal;

        }

        /// <summary>
        /// Compares one object type between source and target snapshots. Each row gets a key made
        /// of its compare fields, with source ids translated through the maps. Missing source keys
        /// are inserted under Copy and Replace, and matched keys are updated under Replace.
        /// Unmatched target keys are deleted, selectively under Copy and always under Replace. It
        /// returns true or throws.
        /// </summary>
        private bool ImportData(CopyObjectNames copyObjectNames, string primaryKeyField, string[] compareFields, List<string> excludedFieldList)
        {
            // Keyed by the composed compare key, such as "B_BOB". The first row per key is kept.
            Dictionary<string, DataRow> sourceDataMap = new Dictionary<string, DataRow>();
            Dictionary<string, DataRow> targetDataMap = new Dictionary<string, DataRow>();
            DataTable sourceData = null;
            DataTable targetData = null;

            // Source tables come from the source snapshot's Data. Target tables are re-queried, so
            // rows inserted earlier in the same section are visible.
            if (CurrentTransferSection == TransferSection.Sso)
            {
                // A source snapshot without this type means the file or source instance does not
                // carry it. The transfer stops with the type named.
                if (!SourceDwCoreCopyData.SsoDataObject.Data.ContainsKey(copyObjectNames))
                {
                    throw new DWCoreCopyDataToDesignerSourceDataNoFoundException(copyObjectNames.ToString());
                }
                sourceData = SourceDwCoreCopyData.SsoDataObject.Data[copyObjectNames];
                // The SSO target ignores the id argument.
                targetData = SsoDataObject.GetDataTable(copyObjectNames, string.Empty);
            }
            else if (CurrentTransferSection == TransferSection.Cos)
            {
                if (!SourceDwCoreCopyData.CosDataObject.Data.ContainsKey(copyObjectNames))
                {
                    throw new DWCoreCopyDataToDesignerSourceDataNoFoundException(copyObjectNames.ToString());
                }
                sourceData = SourceDwCoreCopyData.CosDataObject.Data[copyObjectNames];
                targetData = CosDataObject.GetDataTable(copyObjectNames, string.Empty);
            }
            else if (CurrentTransferSection == TransferSection.Apm)
            {
                if (!SourceDwCoreCopyData.ApmDataObject.Data.ContainsKey(copyObjectNames))
                {
                    throw new DWCoreCopyDataToDesignerSourceDataNoFoundException(copyObjectNames.ToString());
                }
                sourceData = SourceDwCoreCopyData.ApmDataObject.Data[copyObjectNames];
                targetData = ApmDataObject.GetDataTable(copyObjectNames, AleaId);
            }
            else if (CurrentTransferSection == TransferSection.ApplicationBookingStore)
            {
                if (!SourceDwCoreCopyData.ApplicationBookingStoreDataObject.Data.ContainsKey(copyObjectNames))
                {
                    throw new DWCoreCopyDataToDesignerSourceDataNoFoundException(copyObjectNames.ToString());
                }
                sourceData = SourceDwCoreCopyData.ApplicationBookingStoreDataObject.Data[copyObjectNames];
                targetData = ApplicationBookingStoreDataObject.GetDataTable(copyObjectNames, ApplicationBookingStoreId);
            }
            
            // Also reached when the section matches none of the four branches, since targetData
            // then stays null.
            if (targetData == null)
            {
                throw new DWCoreCopyDataToDesignerTargetDataNoFoundException(copyObjectNames.ToString());
            }

            // Loaded before the name is collapsed, so SSO link types look up fields under their
            // own names.
            List<string> includedFieldList = GetIncludedFieldNamesByObjectName(copyObjectNames, excludedFieldList);

            // The logical name drives mapping, key translation and delete rules. copyObjectNames
            // becomes the stored object name used for every database write.
            CopyObjectNames sourceCopyObjectName = copyObjectNames;
            if (CurrentTransferSection == TransferSection.Sso)
            {
                // The four SSO ToRole types are all stored as SsoRoleAuthenticationObj. Inserts,
                // updates, deletes and checkouts therefore address that object type.
                copyObjectNames = SsoDataObject.GetSsoRoleAuthenticationObjectNameByOperation(copyObjectNames);
            }

            // Must run before the key loop, because the keys are translated through the maps built
            // here.
            GetObjectMappings(sourceCopyObjectName, sourceData, targetData);

            // Collects distinct source primary keys. The Copy delete rules read these lists later,
            // sometimes for other types.
            List<Guid> allSourceObjects = new List<Guid>();
            for (int i = 0; i < sourceData.Rows.Count; i++)
            {
                // Every object type here uses "ID" as primary key, so that column must hold a
                // value DWConvertion.ToGuid accepts.
                Guid objectId = DWConvertion.ToGuid(sourceData.Rows[i][primaryKeyField]);
                if (!allSourceObjects.Contains(objectId))
                {
                    allSourceObjects.Add(objectId);
                }

                // With no compare fields, every row gets the empty key, and only the first row
                // survives.
                string values = string.Empty;
                if (compareFields.Length > 0)
                {
                    foreach (string cField in compareFields)
                    {
                        // Each compare value is upper-cased before translation, matching the
                        // upper-case keys of every map.
                        string matchHelperString = sourceData.Rows[i][cField].ToString().ToUpperInvariant();

                        string param = string.Empty;
                        // Selects a translation per logical type so that the source key carries
                        // target ids wherever a pairing is known. Untranslated values stay as they
                        // are.
                        if (sourceCopyObjectName == CopyObjectNames.SsoManualUser)
                        {
                            param = cField == "ID" ? GetMappedObject(_manualUserMap, matchHelperString) : matchHelperString;
                        }
                        else if (sourceCopyObjectName == CopyObjectNames.SsoManualGroup)
                        {
                            param = cField == "ID" ? GetMappedObject(_manualGroupMap, matchHelperString) : matchHelperString;
                        }
                        else if (sourceCopyObjectName == CopyObjectNames.SsoManualUserToRole)
                        {
                            // IDCombAuthObj holds a user or group id. It is resolved through
                            // _manualUserMap, which also contains merged group pairs.
                            param = cField == "IDCombAuthObj" ? GetMappedObject(_manualUserMap, matchHelperString) : matchHelperString;
                        }
                        else if (sourceCopyObjectName == CopyObjectNames.SsoManualGroupToRole)
                        {
                            // Manual group links use the user map as well, relying on the group
                            // pairs merged into it.
                            param = cField == "IDCombAuthObj" ? GetMappedObject(_manualUserMap, matchHelperString) : matchHelperString;
                        }
                        else if (sourceCopyObjectName == CopyObjectNames.SsoCustomGroupToRole)
                        {
                            // Custom group links resolve through _customUserMap, which holds the
                            // merged custom group pairs.
                            param = cField == "IDCombAuthObj" ? GetMappedObject(_customUserMap, matchHelperString) : matchHelperString;
                        }
                        else if (sourceCopyObjectName == CopyObjectNames.SsoCustomUserToRole)
                        {
                            param = cField == "IDCombAuthObj" ? GetMappedObject(_customUserMap, matchHelperString) : matchHelperString;
                        }
                        else if (sourceCopyObjectName == CopyObjectNames.SsoManualUserManualGroup)
                        {
                            // Both ends of the link are translated, each through its own map.
                            if (cField == "IDManualUser")
                            {
                                param = GetMappedObject(_manualUserMap, matchHelperString);
                            }
                            else if (cField == "IDManualGroup")
                            {
                                param = GetMappedObject(_manualGroupMap, matchHelperString);
                            }
                            else
                            {
                                param = matchHelperString;
                            }
                        }
                        else if (sourceCopyObjectName == CopyObjectNames.AuthorizationObjectRepositoryRole)
                        {
                            // Only the authorization object side is translated. The repository
                            // role id stays raw.
                            param = cField == "IDAuthorizationObject" ? GetMappedObject(_authorizationObjectMap, matchHelperString) : matchHelperString;
                        }
                        else if (sourceCopyObjectName == CopyObjectNames.ProjectOrModelRole)
                        {
                            // The source's project-or-model id is replaced, so roles from another
                            // model key against the configured target model.
                            if (cField == "IDProjectOrModel")
                            {
                                if (_transferSection == TransferSection.Apm)
                                {
                                    // Formatted through ToGuid and upper-cased, which gives the
                                    // same text as a target row's IDProjectOrModel after
                                    // ToString().ToUpperInvariant().
                                    param = DWConvertion.ToGuid(AleaId).ToString().ToUpperInvariant();
                                }
                                else
                                {
                                    param = DWConvertion.ToGuid(ApplicationBookingStoreId).ToString().ToUpperInvariant();
                                }
                            }
                            else
                            {
                                param = matchHelperString;
                            }
                        }
                        else if (sourceCopyObjectName == CopyObjectNames.ModelRoleAuthorizationObject)
                        {
                            // Both the role and the authorization object are translated. Roles
                            // inserted earlier in this section are already in
                            // _projectRoleModelMap.
                            if (cField == "IDRole")
                            {
                                param = GetMappedObject(_projectRoleModelMap, matchHelperString);
                            }
                            else if (cField == "IDAuthorizationObject")
                            {
                                param = GetMappedObject(_authorizationObjectMap, matchHelperString);
                            }
                            else
                            {
                                param = matchHelperString;
                            }
                        }
                        else if (sourceCopyObjectName == CopyObjectNames.ProjectOrModelRolePermission)
                        {
                            // Only the role is translated. The permission id stays raw.
                            param = cField == "IDRole" ? GetMappedObject(_projectRoleModelMap, matchHelperString) : matchHelperString;
                        }
                        else if (sourceCopyObjectName == CopyObjectNames.RegisterredModelRolePermission)
                        {
                            // IDRolePerm is resolved in three steps: through _compRolePermMap when
                            // possible; otherwise from the target row at the same index when that
                            // row has the same ID and IDRegisterredApplication; otherwise the
                            // source value is kept.
                            if (cField == "IDRolePerm")
                            {
                                // This row's own id and application id drive the positional
                                // comparison below.
                                string sourceRegRolePermId = sourceData.Rows[i]["ID"].ToString().ToUpperInvariant();
                                string sourceRegRolePermCombModelId = sourceData.Rows[i]["IDRegisterredApplication"].ToString().ToUpperInvariant();


                                string targetRegRolePermId = string.Empty;
                                string targetRegRolePermCombModelId = string.Empty;
                                string targetRegRolePermValue = string.Empty;
                                // The positional check compares against the row with the same
                                // index i in the target table, so it depends on both tables
                                // listing rows in the same order.
                                if (targetData.Rows.Count > i)
                                {
                                    targetRegRolePermId = targetData.Rows[i]["ID"].ToString().ToUpperInvariant();
                                    targetRegRolePermCombModelId = targetData.Rows[i]["IDRegisterredApplication"].ToString().ToUpperInvariant();
                                    targetRegRolePermValue = targetData.Rows[i][cField].ToString().ToUpperInvariant();
                                }

                                // Example: source IDRolePerm S1 with S1 mapped to T1 gives key
                                // part "T1", which then matches a target link that points at T1.
                                if (_compRolePermMap.ContainsKey(sourceData.Rows[i][cField].ToString().ToUpperInvariant()))
                                {
                                    param = _compRolePermMap[sourceData.Rows[i][cField].ToString().ToUpperInvariant()];
                                }
                                else if (sourceRegRolePermId == targetRegRolePermId && sourceRegRolePermCombModelId == targetRegRolePermCombModelId)
                                {
                                    param = targetRegRolePermValue;
                                }
                                else
                                {
                                    // The raw source value, upper-cased, keeps the key in the same
                                    // form as target keys.
                                    param = sourceData.Rows[i][cField].ToString().ToUpperInvariant();
                                }

                            }
                            else
                            {
                                param = sourceData.Rows[i][cField].ToString().ToUpperInvariant();
                            }
                        }
                        else if (sourceCopyObjectName == CopyObjectNames.SsoPropertyValue)
                        {
                            // Property values are owned by users or groups, resolved through the
                            // merged user map.
                            param = (cField == "IDCombAuthObj" ? GetMappedObject(_manualUserMap, matchHelperString) : matchHelperString);
                        }
                        else
                        {
                            // Types with no translation, such as roles, permissions and property
                            // definitions, key on their raw upper-cased values.
                            param = matchHelperString;
                        }
                        // Parts are joined with underscores. For example, "B" and "BOB" give
                        // "B_BOB", and the target loop builds its key the same way.
                        if (values.Length == 0)
                        {
                            values = param;
                        }
                        else
                        {
                            values = values + '_' + param;
                        }
                    }
                }
                // A later source row with the same key is ignored, both for inserts and as an
                // update source.
                if (!sourceDataMap.ContainsKey(values))
                {
                    sourceDataMap.Add(values, sourceData.Rows[i]);
                }
            }

            // Added only when missing. Clearing at each section start keeps a later section from
            // reading an earlier section's list.
            if (!_allSourceObjects.ContainsKey(sourceCopyObjectName))
            {
                _allSourceObjects.Add(sourceCopyObjectName, allSourceObjects);
            }

            // Target keys are built from raw upper-cased values with no translation, since target
            // rows already carry target ids.
            List<Guid> allTargetObjects = new List<Guid>();
            for (int i = 0; i < targetData.Rows.Count; i++)
            {
                Guid objectId = DWConvertion.ToGuid(targetData.Rows[i][primaryKeyField]);
                if (!allTargetObjects.Contains(objectId))
                {
                    allTargetObjects.Add(objectId);
                }

                string values = string.Empty;
                if (compareFields.Length > 0)
                {
                    foreach (string cField in compareFields)
                    {
                        // The field order follows compareFields, matching the source key layout.
                        if (values.Length == 0)
                        {
                            values = targetData.Rows[i][cField].ToString().ToUpperInvariant();
                        }
                        else
                        {
                            values = values + '_' + targetData.Rows[i][cField].ToString().ToUpperInvariant();
                        }
                    }
                }
                // The first target row per key is the one updated or deleted. Duplicates are left
                // alone.
                if (!targetDataMap.ContainsKey(values))
                {
                    targetDataMap.Add(values, targetData.Rows[i]);
                }
            }

            // Inserts check source ids against this list, and the link checks read the
            // AuthorizationObject entry.
            if (!_allTargetObjects.ContainsKey(sourceCopyObjectName))
            {
                _allTargetObjects.Add(sourceCopyObjectName, allTargetObjects);
            }

            // Skip not used objects
            if (sourceCopyObjectName == CopyObjectNames.AuthorizationObject || 
                sourceCopyObjectName == CopyObjectNames.Alea ||
                sourceCopyObjectName == CopyObjectNames.ApplicationBookingStore)
            {
                // These types exist only to fill maps and id lists for later types, so nothing is
                // written for them.
                return true;
            }

            #region Transfer Data
            // Insert phase. Copy and Replace both add source objects whose key has no target match
            // and whose id is not already in the target.
            if (_transferOperation == TransferOperation.Copy || _transferOperation == TransferOperation.Replace)
            {
                // Collects ids inserted during this call, so a source id reached under another key
                // is not inserted twice.
                List<string> copyOperationTargetObjects = new List<string>();
                foreach (string sourceKey in sourceDataMap.Keys)
                {
                    DataRow sourceRow = sourceDataMap[sourceKey];
                    Guid sourceId = DWConvertion.ToGuid(sourceRow[primaryKeyField]);
                    // Starts as the source id. For types that get a fresh GUID it is replaced with
                    // the new id, which the log and checkin then use.
                    string copyOperationId = sourceRow["ID"].ToString();

                    // Check for duplicated insert
                    if (copyOperationTargetObjects.Contains(copyOperationId))
                    {
                        // A second key pointing to an id inserted earlier is skipped.
                        continue;
                    }

                    // A key present in the target is left to the update phase.
                    if (!targetDataMap.ContainsKey(sourceKey))
                    {
                        // Cleared when a link would point to a missing authorization object, which
                        // cancels the insert.
                        bool objectUpdated = true;
                        // A source id already present in the target under another key is not
                        // inserted.
                        if (!_allTargetObjects[sourceCopyObjectName].Contains(sourceId))
                        {
                            // Model, table design, add new design to target model
                            using (DataTable newTable = _dataObject.SelectBlanco(copyObjectNames.ToString()))
                            {
                            // SelectBlanco returns an empty table shaped like the stored object
                            // type, and one new row is filled column by column from the source
                            // row.
                            DataRow newRow = newTable.NewRow();
                            for (int colNr = 0; colNr < newTable.Columns.Count; colNr++)
                            {
                                // Upper-cased names still find mixed-case source columns, because
                                // DataColumnCollection lookups fall back to a case-insensitive
                                // match.
                                string colName = newTable.Columns[colNr].ColumnName.ToUpper();
                                // Columns without a source counterpart keep whatever defaults the
                                // blank table provides.
                                if (sourceRow.Table.Columns.Contains(colName))
                                {
                                    // Branches test copyObjectNames for COS and APM types, where
                                    // it equals the logical name. SSO link types are tested
                                    // further down by logical name.
                                    if (copyObjectNames == CopyObjectNames.AuthorizationObjectRepositoryRole)
                                    {
                                        if (colName.ToUpper() == "ID")
                                        {
                                            // Links of this type always get a new id rather than
                                            // the source id. The new id is logged and checked in
                                            // below.
                                            newRow[colName] = GetFormatedIdValue(newTable.Columns[colNr], Guid.NewGuid());
                                            // Keeps the new id, so copyOperationTargetObjects, the
                                            // log line and Checkin all refer to it.
                                            copyOperationId = newRow[colName].ToString().ToUpperInvariant();
                                        }
                                        else if (colName.ToUpper() == "IDAUTHORIZATIONOBJECT")
                                        {
                                            // Written before the check, so the translated id is
                                            // what the AuthorizationObject id list is searched
                                            // for.
                                            newRow[colNr] = GetMappedObject(_authorizationObjectMap, sourceRow, newTable.Columns[colNr], colName);
                                            // The insert continues when no AuthorizationObject
                                            // list exists for the section or when the translated
                                            // id is present in the target. Any other case abandons
                                            // the row.
                                            if (!_allTargetObjects.ContainsKey(CopyObjectNames.AuthorizationObject) ||
                                                _allTargetObjects[CopyObjectNames.AuthorizationObject].Contains(DWConvertion.ToGuid(newRow[colNr])))
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                // Leaving the column loop with objectUpdated false
                                                // means the row is neither inserted nor checked in.
                                                objectUpdated = false;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                        }
                                    }
                                    else if (copyObjectNames == CopyObjectNames.ProjectOrModelRole)
                                    {
                                        // New roles get a fresh id rather than the source id.
                                        if (colName.ToUpper() == "ID")
                                        {
                                            newRow[colName] = GetFormatedIdValue(newTable.Columns[colNr], Guid.NewGuid());
                                            copyOperationId = newRow[colName].ToString().ToUpperInvariant();

                                            // Records the source id against the new id, so
                                            // ModelRoleAuthorizationObject and
                                            // ProjectOrModelRolePermission rows inserted later
                                            // point at this role.
                                            if (!_projectRoleModelMap.ContainsKey(sourceId.ToString().ToUpperInvariant()))
                                            {
                                                _projectRoleModelMap.Add(sourceId.ToString().ToUpperInvariant(), copyOperationId.ToUpperInvariant());
                                            }
                                        }
                                        else if (colName.ToUpper() == "IDPROJECTORMODEL")
                                        {
                                            // The role is attached to the configured model: AleaId
                                            // in APM, otherwise the booking store id.
                                            if (_transferSection == TransferSection.Apm)
                                            {
                                                newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], AleaId);
                                            }
                                            else
                                            {
                                                newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], ApplicationBookingStoreId);
                                            }
                                        }
                                        else
                                        {
                                            newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                        }
                                    }
                                    else if (copyObjectNames == CopyObjectNames.ModelRoleAuthorizationObject)
                                    {
                                        // New id, translated role and authorization object, and
                                        // the same missing-authorization-object check as the
                                        // repository role links.
                                        if (colName.ToUpper() == "ID")
                                        {
                                            newRow[colName] = GetFormatedIdValue(newTable.Columns[colNr], Guid.NewGuid());
                                            copyOperationId = newRow[colName].ToString().ToUpperInvariant();
                                        }
                                        else if (colName.ToUpper() == "IDROLE")
                                        {
                                            // The role translation also finds roles inserted
                                            // earlier in this section through the ids added to
                                            // _projectRoleModelMap.
                                            newRow[colNr] = GetMappedObject(_projectRoleModelMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else if (colName.ToUpper() == "IDAUTHORIZATIONOBJECT")
                                        {
                                            // A target lacking the authorization object skips the
                                            // row, as with the repository role links.
                                            newRow[colNr] = GetMappedObject(_authorizationObjectMap, sourceRow, newTable.Columns[colNr], colName);
                                            if (!_allTargetObjects.ContainsKey(CopyObjectNames.AuthorizationObject) ||
                                                _allTargetObjects[CopyObjectNames.AuthorizationObject].Contains(DWConvertion.ToGuid(newRow[colNr])))
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                objectUpdated = false;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                        }
                                    }
                                    else if (copyObjectNames == CopyObjectNames.ProjectOrModelRolePermission)
                                    {
                                        // New id plus translated role. The permission id is copied
                                        // as given.
                                        if (colName.ToUpper() == "ID")
                                        {
                                            newRow[colName] = GetFormatedIdValue(newTable.Columns[colNr], Guid.NewGuid());
                                            copyOperationId = newRow[colName].ToString().ToUpperInvariant();
                                        }
                                        else if (colName.ToUpper() == "IDROLE")
                                        {
                                            newRow[colNr] = GetMappedObject(_projectRoleModelMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else
                                        {
                                            newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                        }
                                    }
                                    else if (copyObjectNames == CopyObjectNames.RegisterredRolePermission)
                                    {
                                        // Only the registered application column is translated.
                                        // The row keeps its source id.
                                        if (colName.ToUpper() == "IDREGISTERREDAPPLICATION")
                                        {
                                            newRow[colNr] = GetMappedObject(_regAppMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else
                                        {
                                            newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                        }
                                    }
                                    else if (copyObjectNames == CopyObjectNames.RegisterredModelRolePermission)
                                    {
                                        // The role-permission reference goes through
                                        // _compRolePermMap and the application through _regAppMap.
                                        // Ids that are not mapped are written unchanged.
                                        if (colName.ToUpper() == "IDROLEPERM")
                                        {
                                            // _compRolePermMap was rebuilt at the start of this
                                            // call against a re-queried target, so it reflects
                                            // role permissions inserted earlier in the section.
                                            newRow[colNr] = GetMappedObject(_compRolePermMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else if (colName.ToUpper() == "IDREGISTERREDAPPLICATION")
                                        {
                                            newRow[colNr] = GetMappedObject(_regAppMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else
                                        {
                                            newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                        }
                                    }
                                    else if (sourceCopyObjectName == CopyObjectNames.SsoManualUserToRole)
                                    {
                                        // SSO link types are tested by logical name, because
                                        // copyObjectNames for the ToRole types is now
                                        // SsoRoleAuthenticationObj.
                                        if (colName == "IDCOMBAUTHOBJ")
                                        {
                                            newRow[colNr] = GetMappedObject(_manualUserMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else
                                        {
                                            newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                        }
                                    }
                                    else if (sourceCopyObjectName == CopyObjectNames.SsoCustomGroupToRole)
                                    {
                                        // Custom group assignments translate through
                                        // _customUserMap, which holds the merged custom group
                                        // pairs.
                                        if (colName == "IDCOMBAUTHOBJ")
                                        {
                                            newRow[colNr] = GetMappedObject(_customUserMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else
                                        {
                                            newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                        }
                                    }
                                    else if (sourceCopyObjectName == CopyObjectNames.SsoCustomUserToRole)
                                    {
                                        if (colName == "IDCOMBAUTHOBJ")
                                        {
                                            newRow[colNr] = GetMappedObject(_customUserMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else
                                        {
                                            newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                        }
                                    }
                                    else if (sourceCopyObjectName == CopyObjectNames.SsoPropertyValue)
                                    {
                                        if (colName == "IDCOMBAUTHOBJ")
                                        {
                                            newRow[colNr] = GetMappedObject(_manualUserMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else
                                        {
                                            newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                        }
                                    }
                                    else if (sourceCopyObjectName == CopyObjectNames.SsoManualUserManualGroup)
                                    {
                                        // Both ends of a user-group link are translated into
                                        // target ids.
                                        if (colName == "IDMANUALUSER")
                                        {
                                            newRow[colNr] = GetMappedObject(_manualUserMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else if (colName == "IDMANUALGROUP")
                                        {
                                            newRow[colNr] = GetMappedObject(_manualGroupMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else
                                        {
                                            newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                        }
                                    }
                                    else if (sourceCopyObjectName == CopyObjectNames.SsoManualUser)
                                    {
                                        // Translates an IDMANUALUSER column if the user table has
                                        // one. The primary key itself is copied unchanged.
                                        if (colName == "IDMANUALUSER")
                                        {
                                            newRow[colNr] = GetMappedObject(_manualUserMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else
                                        {
                                            newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                        }
                                    }
                                    else if (sourceCopyObjectName == CopyObjectNames.SsoManualGroup)
                                    {
                                        if (colName == "IDMANUALGROUP")
                                        {
                                            newRow[colNr] = GetMappedObject(_manualGroupMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else
                                        {
                                            newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                        }
                                    }
                                    else if (sourceCopyObjectName == CopyObjectNames.SsoCustomUserManualGroup)
                                    {
                                        // The custom user goes through _customUserMap and the
                                        // manual group through _manualGroupMap.
                                        if (colName == "IDCUSTOMUSER")
                                        {
                                            newRow[colNr] = GetMappedObject(_customUserMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else if (colName == "IDMANUALGROUP")
                                        {
                                            newRow[colNr] = GetMappedObject(_manualGroupMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else
                                        {
                                            newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                        }
                                    }
                                    else if (sourceCopyObjectName == CopyObjectNames.SsoCustomGroupManualGroup)
                                    {
                                        if (colName == "IDCUSTOMGROUP")
                                        {
                                            newRow[colNr] = GetMappedObject(_customGroupMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else if (colName == "IDMANUALGROUP")
                                        {
                                            newRow[colNr] = GetMappedObject(_manualGroupMap, sourceRow, newTable.Columns[colNr], colName);
                                        }
                                        else
                                        {
                                            newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                        }
                                    }
                                    else
                                    {
                                        // Any other column or type is copied, formatted by
                                        // GetFormatedIdValue.
                                        newRow[colNr] = GetFormatedIdValue(newTable.Columns[colNr], sourceRow[colName]);
                                    }
                                }
                            }

                            // A row abandoned by the authorization object check is neither
                            // inserted, logged nor checked in.
                            if (objectUpdated)
                            {
                                newTable.Rows.Add(newRow);

                                // Inserts the one-row table under the stored object name. The
                                // following Checkin uses the same name and id.
                                _dataObject.Insert(copyObjectNames.ToString(), newTable);
                                // Recorded only after a successful insert, so a failed insert
                                // throws before the id is marked as done.
                                copyOperationTargetObjects.Add(copyOperationId);
                                // The log text differs by operation only. Both take the same
                                // insert path.
                                if (_transferOperation == TransferOperation.Copy)
                                {
                                    ApplicationContext.Log.Info(GetType(), 700, "Copy Operation -> Insert {0}\n ID {1}",
                                                                                                                copyObjectNames.ToString(),
                                                                                                                                       copyOperationId.ToUpperInvariant());
                                }
                                else if (_transferOperation == TransferOperation.Replace)
                                {
                                    ApplicationContext.Log.Info(GetType(), 700, "Replace Operation -> Insert {0}\n ID {1}",
                                                                                                                copyObjectNames.ToString(),
                                                                                                                                       copyOperationId.ToUpperInvariant());
                                }
                                // Inserted objects are checked in right away with the id that was
                                // inserted.
                                _dataObject.Checkin(copyObjectNames.ToString(), copyOperationId.ToUpperInvariant(), false, string.Empty);
                            }
                            }
                        }
                    }
                }
            }

            // Update and delete phase. Each distinct target key is matched against the source
            // keys.
            foreach (string targetKey in targetDataMap.Keys)
            {
                // Tracks checkout per target object, so the finally block checks in only what was
                // checked out.
                bool isCheckOut = false;
                DataRow targetRow = targetDataMap[targetKey];

                // The primary key GUID identifies the object for the static check, checkout,
                // select, update and delete.
                Guid objectId = DWConvertion.ToGuid(targetRow[primaryKeyField]);
                
                // Skip static object since they cannot be updated
                if (_dataObject.IsObjectStatic(objectId.ToString())) 
                    continue;

                // A matching source key means the same logical object exists on both sides.
                if (sourceDataMap.ContainsKey(targetKey))
                {
                    #region Update

                    // Only Replace updates matched objects. Under Copy, objects existing on both
                    // sides are left as they are in the target.
                    if (_transferOperation == TransferOperation.Replace)
                    {
                        // Picks the source row with the same key, which is the first source row
                        // that produced that key.
                        DataRow sourceRow = sourceDataMap[targetKey];
                        try
                        {
                            // Checkout precedes reading and writing. If it throws, isCheckOut
                            // stays false and the finally block skips Checkin.
                            _dataObject.Checkout(copyObjectNames.ToString(), objectId.ToString().ToUpperInvariant(), false, false);
                            isCheckOut = true;

                            // Set when any column differed, which is what triggers the Update
                            // call.
                            bool isNewValueSet = false;

                            // Reads the stored object as a one-row table. Only row 0 is inspected
                            // and modified.
                            using (DataTable updateTable = _dataObject.SelectObject(copyObjectNames.ToString(), objectId.ToString(), true))
                            {
                                for (int colNr = 0; colNr < updateTable.Columns.Count; colNr++)
                                {
                                    string colName = updateTable.Columns[colNr].ColumnName.ToUpper();
                                   // A column is written when it is in the included list, present
                                   // in the source, not ID, and differs as upper-case text. The
                                   // raw source value is compared, so a translated id column
                                   // differs whenever the source id differs from the target id.
                                   if (includedFieldList.Contains(colName.ToUpper()) &&
                                       sourceRow.Table.Columns.Contains(colName) &&
                                       (colName != "ID") &&
                                       (updateTable.Rows[0][colNr].ToString().ToUpperInvariant().CompareTo(sourceRow[colName].ToString().ToUpperInvariant()) != 0))
                                    {
                                        // A refused column keeps its target value, but the column
                                        // still counts as differing below.
                                        if (CanUpdateField(copyObjectNames, colName, objectId.ToString()))
                                        {

                                            // The translation branches mirror the insert phase,
                                            // except that no new ids are generated and the
                                            // authorization object existence check is not applied.
                                            if (copyObjectNames == CopyObjectNames.AuthorizationObjectRepositoryRole)
                                            {
                                                if (colName.ToUpper() == "IDAUTHORIZATIONOBJECT")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_authorizationObjectMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else
                                                {
                                                    updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                }
                                            }
                                            else if (copyObjectNames == CopyObjectNames.ProjectOrModelRole)
                                            {
                                                // Re-points the role at the configured model, AleaId
                                                // in APM and otherwise the booking store id.
                                                if (colName.ToUpper() == "IDPROJECTORMODEL")
                                                {
                                                    if (_transferSection == TransferSection.Apm)
                                                    {
                                                        updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], AleaId);
                                                    }
                                                    else
                                                    {
                                                        updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], ApplicationBookingStoreId);
                                                    }
                                                }
                                                else
                                                {
                                                    updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                }
                                            }
                                            else if (copyObjectNames == CopyObjectNames.ModelRoleAuthorizationObject)
                                            {
                                                if (colName.ToUpper() == "IDROLE")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_projectRoleModelMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else if (colName.ToUpper() == "IDAUTHORIZATIONOBJECT")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_authorizationObjectMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else
                                                {
                                                    updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                }
                                            }
                                            else if (copyObjectNames == CopyObjectNames.ProjectOrModelRolePermission)
                                            {
                                                if (colName.ToUpper() == "IDROLE")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_projectRoleModelMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else
                                                {
                                                    updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                }
                                            }
                                            else if (copyObjectNames == CopyObjectNames.RegisterredRolePermission)
                                            {
                                                if (colName.ToUpper() == "IDREGISTERREDAPPLICATION")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_regAppMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else
                                                {
                                                    updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                }
                                            }
                                            else if (copyObjectNames == CopyObjectNames.RegisterredModelRolePermission)
                                            {
                                                if (colName.ToUpper() == "IDROLEPERM")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_compRolePermMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else if (colName.ToUpper() == "IDREGISTERREDAPPLICATION")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_regAppMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else
                                                {
                                                    updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                }
                                            }
                                            else if (sourceCopyObjectName == CopyObjectNames.SsoManualUser)
                                            {
                                                // SSO types again branch on the logical name,
                                                // because copyObjectNames may be the collapsed
                                                // storage name.
                                                if (colName == "IDMANUALUSER")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_manualUserMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else
                                                {
                                                    updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                }
                                            }
                                            else if (sourceCopyObjectName == CopyObjectNames.SsoManualGroup)
                                            {
                                                if (colName == "IDMANUALGROUP")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_manualGroupMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else
                                                {
                                                    updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                }
                                            }
                                            else if (sourceCopyObjectName == CopyObjectNames.SsoManualUserToRole)
                                            {
                                                if (colName == "IDCOMBAUTHOBJ")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_manualUserMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else
                                                {
                                                    updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                }
                                            }
                                            else if (sourceCopyObjectName == CopyObjectNames.SsoCustomGroupToRole)
                                            {
                                                if (colName == "IDCOMBAUTHOBJ")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_customUserMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else
                                                {
                                                    updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                }
                                            }
                                            else if (sourceCopyObjectName == CopyObjectNames.SsoCustomUserToRole)
                                            {
                                                if (colName == "IDCOMBAUTHOBJ")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_customUserMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else
                                                {
                                                    updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                }
                                            }
                                            else if (sourceCopyObjectName == CopyObjectNames.SsoPropertyValue)
                                            {
                                                if (colName == "IDCOMBAUTHOBJ")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_manualUserMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else
                                                {
                                                    updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                }
                                            }
                                            else if (sourceCopyObjectName == CopyObjectNames.SsoManualUserManualGroup)
                                            {
                                                if (colName == "IDMANUALUSER")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_manualUserMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else if (colName == "IDMANUALGROUP")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_manualGroupMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else
                                                {
                                                    updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                }
                                            }
                                            else if (sourceCopyObjectName == CopyObjectNames.SsoCustomUserManualGroup)
                                            {
                                                if (colName == "IDCUSTOMUSER")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_customUserMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else if (colName == "IDMANUALGROUP")
                                                {
                                                    updateTable.Rows[0][colNr] = GetMappedObject(_manualGroupMap, sourceRow, updateTable.Columns[colNr], colName);
                                                }
                                                else
                                                {
                                                    updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                }
                                            }
                                            else if (sourceCopyObjectName == CopyObjectNames.SsoCustomGroupManualGroup)
                                            {

                                                // Translates inline instead of through
                                                // GetMappedObject, with the same result: a mapped id
                                                // when one exists, otherwise the source value.
                                                if (colName == "IDCUSTOMGROUP")
                                                {
                                                    // Map keys are upper-case, so the source value is
                                                    // upper-cased before the lookup.
                                                    if (_customGroupMap.ContainsKey(sourceRow[colName].ToString().ToUpperInvariant()))
                                                    {
                                                        updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], _customGroupMap[sourceRow[colName].ToString().ToUpperInvariant()]);
                                                    }
                                                    else
                                                    {
                                                        updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                    }
                                                }
                                                else if (colName == "IDMANUALGROUP")
                                                {
                                                    if (_manualGroupMap.ContainsKey(sourceRow[colName].ToString().ToUpperInvariant()))
                                                    {
                                                        updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], _manualGroupMap[sourceRow[colName].ToString().ToUpperInvariant()]);
                                                    }
                                                    else
                                                    {
                                                        updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                    }
                                                }
                                                else
                                                {
                                                    updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                                }
                                            }
                                            else
                                            {
                                                updateTable.Rows[0][colNr] = GetFormatedIdValue(updateTable.Columns[colNr], sourceRow[colName]);
                                            }
                                        }
                                        // Set for every differing column, even one that
                                        // CanUpdateField refused. Update may therefore run with
                                        // that column left at its target value.
                                        isNewValueSet = true;
                                    }
                                }
                                // When no column differed, nothing is written. The object is still
                                // checked in by the finally block.
                                if (isNewValueSet)
                                {
                                    // Writes the whole modified row back under the stored object
                                    // name.
                                    _dataObject.Update(copyObjectNames.ToString(), objectId.ToString(), updateTable);
                                    if (_transferOperation == TransferOperation.Replace)
                                    {
                                        ApplicationContext.Log.Info(GetType(), 700, "Replace Operation -> Update " + copyObjectNames +
                                                                                               "\n ID " + objectId.ToString().ToUpperInvariant());
                                    }
                                    else
                                    {
                                        ApplicationContext.Log.Info(GetType(), 700, "Copy Operation -> Update " + copyObjectNames +
                                                                                               "\n ID " + objectId.ToString().ToUpperInvariant());
                                    }


                                }
                            }
                        }
                        finally
                        {
                            // Runs whether the update succeeded or threw, so the checkout is
                            // always released once it was taken.
                            if (isCheckOut)
                            {
                                _dataObject.Checkin(copyObjectNames.ToString(), objectId.ToString().ToUpperInvariant(), false, String.Empty);
                            }
                        }
                    }

                    #endregion Update
                }
                else if (_transferOperation == TransferOperation.Copy)
                {
                    // Copy deletes only target links tied to an object the source also contains,
                    // identified by GUID in _allSourceObjects. Links of objects that exist only in
                    // the target are kept. Only the link types listed below are ever deleted under
                    // Copy.
                    List<string> deleteKeyList = new List<string>();
                    // Switches on the logical name, so the SSO ToRole types keep their separate
                    // rules.
                    switch (sourceCopyObjectName)
                    {
                        // Deletes a role-permission link when its permission exists in the source.
                        // The source then defines that permission's full set of links.
                        case CopyObjectNames.SsoRolePermission:
                            {
                                if (!sourceDataMap.ContainsKey(targetKey))
                                {
                                    Guid sIDPerm = DWConvertion.ToGuid(targetRow["IDPerm"]);
                                    // The SsoPermission list exists because CompareSsoPermission
                                    // runs earlier in the section. A missing entry would throw
                                    // KeyNotFoundException.
                                    if (_allSourceObjects[CopyObjectNames.SsoPermission].Contains(sIDPerm))
                                    {
                                        if (!deleteKeyList.Contains(objectId.ToString()))
                                        {
                                            deleteKeyList.Add(objectId.ToString().ToUpperInvariant());
                                        }
                                    }
                                }
                                break;
                            }
                        // Example: source user U has links only to role R1, and the target has U
                        // linked to R2. The R2 link has no source key, U is in the source list, so
                        // the link is deleted unless R2 is static.
                        case CopyObjectNames.SsoManualUserToRole:
                            {
                                if (!sourceDataMap.ContainsKey(targetKey))
                                {
                                    Guid sIDCombAuthObj = DWConvertion.ToGuid(targetRow["IDCombAuthObj"]);
                                    Guid sIdRole = DWConvertion.ToGuid(targetRow["IDRole"]);
                                    // Links to static roles are never deleted.
                                    if (!_dataObject.IsObjectStatic(sIdRole.ToString()))
                                    {
                                        // The owner is looked up by its target-side GUID in the
                                        // source id list, so only ids identical on both sides
                                        // qualify.
                                        if (_allSourceObjects[CopyObjectNames.SsoManualUser].Contains(sIDCombAuthObj))
                                        {
                                            if (!deleteKeyList.Contains(objectId.ToString()))
                                            {
                                                deleteKeyList.Add(objectId.ToString().ToUpperInvariant());
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        case CopyObjectNames.SsoManualGroupToRole:
                            {
                                if (!sourceDataMap.ContainsKey(targetKey))
                                {
                                    Guid sIDCombAuthObj = DWConvertion.ToGuid(targetRow["IDCombAuthObj"]);
                                    Guid sIdRole = DWConvertion.ToGuid(targetRow["IDRole"]);
                                    if (!_dataObject.IsObjectStatic(sIdRole.ToString()))
                                    {
                                        if (_allSourceObjects[CopyObjectNames.SsoManualGroup].Contains(sIDCombAuthObj))
                                        {
                                            if (!deleteKeyList.Contains(objectId.ToString()))
                                            {
                                                deleteKeyList.Add(objectId.ToString().ToUpperInvariant());
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        case CopyObjectNames.SsoCustomUserToRole:
                            {
                                if (!sourceDataMap.ContainsKey(targetKey))
                                {
                                    Guid sIDCombAuthObj = DWConvertion.ToGuid(targetRow["IDCombAuthObj"]);
                                    Guid sIdRole = DWConvertion.ToGuid(targetRow["IDRole"]);
                                    if (!_dataObject.IsObjectStatic(sIdRole.ToString()))
                                    {
                                        if (_allSourceObjects[CopyObjectNames.SsoCustomUser].Contains(sIDCombAuthObj))
                                        {
                                            if (!deleteKeyList.Contains(objectId.ToString()))
                                            {
                                                deleteKeyList.Add(objectId.ToString().ToUpperInvariant());
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        case CopyObjectNames.SsoCustomGroupToRole:
                            {
                                if (!sourceDataMap.ContainsKey(targetKey))
                                {
                                    Guid sIDCombAuthObj = DWConvertion.ToGuid(targetRow["IDCombAuthObj"]);
                                    Guid sIdRole = DWConvertion.ToGuid(targetRow["IDRole"]);
                                    if (!_dataObject.IsObjectStatic(sIdRole.ToString()))
                                    {
                                        if (_allSourceObjects[CopyObjectNames.SsoCustomGroup].Contains(sIDCombAuthObj))
                                        {
                                            if (!deleteKeyList.Contains(objectId.ToString()))
                                            {
                                                deleteKeyList.Add(objectId.ToString().ToUpperInvariant());
                                            }
                                        }
                                    }

                                }
                                break;
                            }
                        // User-group links go when the user is in the source and the group is not
                        // static.
                        case CopyObjectNames.SsoManualUserManualGroup:
                            {
                                if (!sourceDataMap.ContainsKey(targetKey))
                                {
                                    Guid sIDManualUser = DWConvertion.ToGuid(targetRow["IDManualUser"]);
                                    Guid sIDManualGroup = DWConvertion.ToGuid(targetRow["IDManualGroup"]);
                                    // The static check applies to the group end of the link.
                                    if (!_dataObject.IsObjectStatic(sIDManualGroup.ToString()))
                                    {
                                        if (_allSourceObjects[CopyObjectNames.SsoManualUser].Contains(sIDManualUser))
                                        {
                                            if (!deleteKeyList.Contains(objectId.ToString()))
                                            {
                                                deleteKeyList.Add(objectId.ToString().ToUpperInvariant());
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        case CopyObjectNames.SsoCustomUserManualGroup:
                            {
                                if (!sourceDataMap.ContainsKey(targetKey))
                                {
                                    Guid sIDCustomUser = DWConvertion.ToGuid(targetRow["IDCustomUser"]);
                                    Guid sIDManualGroup = DWConvertion.ToGuid(targetRow["IDManualGroup"]);
                                    if (!_dataObject.IsObjectStatic(sIDManualGroup.ToString()))
                                    {
                                        if (_allSourceObjects[CopyObjectNames.SsoCustomUser].Contains(sIDCustomUser))
                                        {
                                            if (!deleteKeyList.Contains(objectId.ToString()))
                                            {
                                                deleteKeyList.Add(objectId.ToString().ToUpperInvariant());
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        case CopyObjectNames.SsoCustomGroupManualGroup:
                            {
                                if (!sourceDataMap.ContainsKey(targetKey))
                                {
                                    Guid sIDCustomGroup = DWConvertion.ToGuid(targetRow["IDCustomGroup"]);
                                    Guid sIDManualGroup = DWConvertion.ToGuid(targetRow["IDManualGroup"]);
                                    if (!_dataObject.IsObjectStatic(sIDManualGroup.ToString()))
                                    {
                                        if (_allSourceObjects[CopyObjectNames.SsoCustomGroup].Contains(sIDCustomGroup))
                                        {
                                            if (!deleteKeyList.Contains(objectId.ToString()))
                                            {
                                                deleteKeyList.Add(objectId.ToString().ToUpperInvariant());
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        // Repository role links go when the authorization object exists in the
                        // source and the role is not static.
                        case CopyObjectNames.AuthorizationObjectRepositoryRole:
                            {
                                if (!sourceDataMap.ContainsKey(targetKey))
                                {
                                    Guid sIDAuthorizationObject = DWConvertion.ToGuid(targetRow["IDAuthorizationObject"]);
                                    Guid sIDRepositoryRole = DWConvertion.ToGuid(targetRow["IDRepositoryRole"]);

                                    if (!_dataObject.IsObjectStatic(sIDRepositoryRole.ToString()))
                                    {
                                        // Reads the AuthorizationObject list recorded when that
                                        // type ran at the start of the section.
                                        if (_allSourceObjects[CopyObjectNames.AuthorizationObject].Contains(sIDAuthorizationObject))
                                        {
                                            if (!deleteKeyList.Contains(objectId.ToString()))
                                            {
                                                deleteKeyList.Add(objectId.ToString().ToUpperInvariant());
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        // Repository role permissions go when the permission exists in the source
                        // and the role is not static.
                        case CopyObjectNames.RepositoryRolePermission:
                            {
                                if (!sourceDataMap.ContainsKey(targetKey))
                                {
                                    Guid sIDPermission = DWConvertion.ToGuid(targetRow["IDPermission"]);
                                    Guid sIDRepositoryRole = DWConvertion.ToGuid(targetRow["IDRepositoryRole"]);
                                    if (!_dataObject.IsObjectStatic(sIDRepositoryRole.ToString()))
                                    {
                                        if (_allSourceObjects[CopyObjectNames.Permission].Contains(sIDPermission))
                                        {
                                            if (!deleteKeyList.Contains(objectId.ToString()))
                                            {
                                                deleteKeyList.Add(objectId.ToString().ToUpperInvariant());
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        // Registered role permissions go when the application exists in the source
                        // and the referenced repository role permission is not static.
                        case CopyObjectNames.RegisterredRolePermission:
                            {
                                if (!sourceDataMap.ContainsKey(targetKey))
                                {
                                    Guid sIDRegisterredApplication = DWConvertion.ToGuid(targetRow["IDRegisterredApplication"]);
                                    Guid sIDRepositoryRolePermission = DWConvertion.ToGuid(targetRow["IDRepositoryRolePermission"]);
                                    // The static check here looks at the referenced role
                                    // permission, not at the link itself.
                                    if (!_dataObject.IsObjectStatic(sIDRepositoryRolePermission.ToString()))
                                    {
                                        if (_allSourceObjects[CopyObjectNames.RegisterredApplication].Contains(sIDRegisterredApplication))
                                        {
                                            if (!deleteKeyList.Contains(objectId.ToString()))
                                            {
                                                deleteKeyList.Add(objectId.ToString().ToUpperInvariant());
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        // Model role links to authorization objects go when the authorization
                        // object exists in the source and the role is not static.
                        case CopyObjectNames.ModelRoleAuthorizationObject:
                            {
                                if (!sourceDataMap.ContainsKey(targetKey))
                                {
                                    Guid sIDAuthorizationObject = DWConvertion.ToGuid(targetRow["IDAuthorizationObject"]);
                                    Guid sIDRole = DWConvertion.ToGuid(targetRow["IDRole"]);
                                    if (!_dataObject.IsObjectStatic(sIDRole.ToString()))
                                    {
                                        if (_allSourceObjects[CopyObjectNames.AuthorizationObject].Contains(sIDAuthorizationObject))
                                        {
                                            if (!deleteKeyList.Contains(objectId.ToString()))
                                            {
                                                deleteKeyList.Add(objectId.ToString().ToUpperInvariant());
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        // Model role permissions go whenever their permission exists in the
                        // source. There is no static check on the role.
                        case CopyObjectNames.ProjectOrModelRolePermission:
                            {
                                if (!sourceDataMap.ContainsKey(targetKey))
                                {
                                    Guid sIDPermission = DWConvertion.ToGuid(targetRow["IDPermission"]);

                                    if (_allSourceObjects[CopyObjectNames.Permission].Contains(sIDPermission))
                                    {
                                        if (!deleteKeyList.Contains(objectId.ToString()))
                                        {
                                            deleteKeyList.Add(objectId.ToString().ToUpperInvariant());
                                        }
                                    }
                                }
                                break;
                            }
                        // Registered model role permissions go whenever their application exists
                        // in the source.
                        case CopyObjectNames.RegisterredModelRolePermission:
                            {
                                if (!sourceDataMap.ContainsKey(targetKey))
                                {
                                    Guid sIDRegisterredApplication = DWConvertion.ToGuid(targetRow["IDRegisterredApplication"]);

                                    if (_allSourceObjects[CopyObjectNames.RegisterredApplication].Contains(sIDRegisterredApplication))
                                    {
                                        if (!deleteKeyList.Contains(objectId.ToString()))
                                        {
                                            deleteKeyList.Add(objectId.ToString().ToUpperInvariant());
                                        }
                                    }
                                }
                                break;
                            }
                    }

                    // The list holds at most one id, this target object, because it is rebuilt for
                    // every target key.
                    if (deleteKeyList.Count > 0)
                    {
                        foreach (string deleteKey in deleteKeyList)
                        {
                            try
                            {
                                // Checkout with the true flag precedes deletion. Any exception in
                                // checkout or delete is swallowed, so a failed delete does not
                                // stop the transfer.
                                _dataObject.Checkout(copyObjectNames.ToString(), deleteKey.ToUpperInvariant() , true, false);
                                isCheckOut = true;
                                // Deletes under the stored object name, so SSO ToRole links are
                                // removed from SsoRoleAuthenticationObj.
                                _dataObject.Delete(copyObjectNames.ToString(), deleteKey.ToUpperInvariant(), true);

                                ApplicationContext.Log.Info(GetType(), 700, "Copy Operation -> Delete {0}\nID {1}", sourceCopyObjectName.ToString(), deleteKey.ToUpperInvariant());
                            }
                            catch (DWCoreDeleteAdminPermissionException)
                            {
                            }
                            catch
                            {
                            }
                            finally
                            {
                                // Checks in after a delete attempt. A checkin failure is rethrown
                                // except for Permission and RepositoryRole.
                                if (isCheckOut)
                                {
                                    try
                                    {
                                        _dataObject.Checkin(copyObjectNames.ToString(), deleteKey.ToUpperInvariant(), true, String.Empty);
                                    }
                                    catch (Exception)
                                    {
                                        // For Permission and RepositoryRole a failing checkin is
                                        // ignored. The code's existing comment attributes this to
                                        // the object having been removed.
                                        if (copyObjectNames == CopyObjectNames.Permission || copyObjectNames == CopyObjectNames.RepositoryRole)
                                        {
                                            // Skip checkin of permission and repository because rule may have been deleted
                                        }
                                        else
                                        {
                                            throw;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (_transferOperation == TransferOperation.Replace)
                {
                    // Replace deletes every non-static target object whose key has no source
                    // match, regardless of where it came from.
                    try
                    {
                        // Only the admin-permission delete exception is swallowed. Any other
                        // failure propagates after the finally block runs.
                        _dataObject.Checkout(copyObjectNames.ToString(), objectId.ToString().ToUpperInvariant(), true, false);
                        isCheckOut = true;
                        // The log and checkin below use the same upper-case id that was deleted.
                        _dataObject.Delete(copyObjectNames.ToString(), objectId.ToString().ToUpperInvariant(), true);

                        ApplicationContext.Log.Info(GetType(), 700, "Replace Operation -> Delete {0}\n ID {1}", copyObjectNames.ToString(), objectId.ToString().ToUpperInvariant());
                    }
                    catch (DWCoreDeleteAdminPermissionException)
                    {

                    }
                    finally
                    {
                        // Checkin follows the same tolerance as the Copy delete path.
                        if (isCheckOut)
                        {
                            try
                            {
                                _dataObject.Checkin(copyObjectNames.ToString(), objectId.ToString().ToUpperInvariant(), true, String.Empty);
                            }
                            catch (Exception)
                            {
                                // Only Permission and RepositoryRole checkin failures are
                                // tolerated; all others are rethrown.
                                if (copyObjectNames == CopyObjectNames.Permission || copyObjectNames == CopyObjectNames.RepositoryRole)
                                {
                                    // Skip checkin of permission and repository because rule may have been deleted
                                }
                                else
                                {
                                    throw;
                                }
                            }
                        }
                    }
                }
            } // targetDataMap

            #endregion Transfer Data
            // Returns true whenever it completes. Failures surface as exceptions instead.
            return true;
        }

        /// <summary>
        /// Prepares a value for writing. Non-empty values are passed through DWConvertion.ToGuid
        /// and returned as upper-case GUID text. If that conversion throws FormatException, the
        /// original value comes back unchanged. A string result of exactly "0" or "1" becomes false
        /// or true.
        /// </summary>
        private object GetFormatedIdValue(DataColumn column, object value)
        {
            // DBNull and empty strings have empty text, so they skip the conversion and come back
            // as they are.
            object returnValue = value;

            try
            {
                // Only a FormatException from the conversion is caught. Other exceptions propagate
                // to the caller.
                if (returnValue.ToString().Length > 0)
                {
                    returnValue = DWConvertion.ToGuid(returnValue.ToString().ToUpperInvariant()).ToString().ToUpperInvariant();
                }
                // Checked after the conversion, so it only sees the string that the conversion
                // produced.
                if (returnValue is string)
                {
                    if (returnValue.ToString() == "0")
                    {
                        return false;
                    }
                    else if (returnValue.ToString() == "1")
                    {
                        return true;
                    }
                }
            }
            catch (FormatException)
            {
                // Continue to return original value
            }
            // Either the converted GUID text or the untouched original value.
            return returnValue;
        }

        /// <summary>
        /// Copies the first row of the source Alea table into a new blank row, inserts and checks
        /// it in, then points AleaId at that id and reloads the APM target snapshot for it.
        /// </summary>
        private bool CreateNewAlea()
        {
            string id = string.Empty;
            // A null table skips everything, and the method still returns true.
            DataTable aleaTable = SourceDwCoreCopyData.ApmDataObject.Alea;
            if (aleaTable != null)
            {
                using (DataTable sourceData = _dataObject.SelectBlanco(CopyObjectNames.Alea.ToString()))
                {

                    // Rows[0] requires at least one source Alea row, and every column of the blank
                    // table must exist in the source table.
                    DataRow newRow = sourceData.NewRow();
                    for (int i = 0; i < sourceData.Columns.Count; i++)
                    {
                        string colName = sourceData.Columns[i].ColumnName;
                        if (colName == "ID")
                        {
                            // The id is taken from the source row, so the new Alea keeps the
                            // source id.
                            id = aleaTable.Rows[0][colName].ToString();
                        }
                        newRow[i] = aleaTable.Rows[0][colName];
                    }
                    sourceData.Rows.Add(newRow);

                    // Inserts under the Alea object name. The following Checkin uses the same
                    // upper-cased id.
                    _dataObject.Insert(CopyObjectNames.Alea.ToString(), sourceData);
                    ApplicationContext.Log.Info(GetType(), 700, "Copy Operation -> Insert {0}\n ID {1}",
                                                                                                 CopyObjectNames.Alea.ToString(),
                                                                                                                    id);

                    _dataObject.Checkin(CopyObjectNames.Alea.ToString(), id.ToUpper(), false, string.Empty);
                }
                // Updating AleaId before rebuilding the snapshot makes the reload query use the
                // new id.
                AleaId = id;

                // Replaces the APM target snapshot so that later comparisons see the inserted
                // Alea.
                _apmDataObject = new ApmCopyData(_dataObject, AleaId);
            }
            // True on every path that does not throw.
            return true;
        }

        #region Serialize and DeSerialize

        /// <summary>
        /// Serializes this object and saves it encoded to a file
        /// </summary>
        /// <param name="fullFilePath">The file path where to store the encoded serialized content</param>
        public void Serialize(string fullFilePath)
        {
            //Create file to store the serialized data
            //Create a new file with path and created file name i.e. "DataFile.dat" on the path specied in the function argument. 

            FileStream serializationStream = null;

            // Writes the serialized object, then re-reads those bytes, encodes them, and writes
            // the result from the start of the same file.
            try
            {
                // FileMode.Create truncates an existing file, so earlier content does not mix with
                // the new data.
                serializationStream = new FileStream(fullFilePath, FileMode.Create); //Create the file 
                BinaryFormatter serializer = new BinaryFormatter();
                // Writes every field not marked NonSerialized, including the snapshot objects and
                // their tables.
                serializer.Serialize(serializationStream, this); //Serialize the object

                // Reads the serialized bytes back from the start of the stream into one array.
                var serializationLngth = serializationStream.Length;
                var encodedString = new byte[serializationLngth];

                // Rewinds to read what was just written.
                serializationStream.Position = 0;
                serializationStream.Read(encodedString, 0, (int)serializationLngth);

                //Encode Stream;
                encodedString = Encoding.UTF8.GetBytes(ah.CodeTwoWay(Encoding.GetEncoding(1252).GetString(encodedString)));

                // Rewinds again, so the encoded bytes are written from the beginning of the file.
                serializationStream.Position = 0;

                // The file ends up holding the UTF-8 bytes of the ah.CodeTwoWay result.
                // DeSerialize reads them back as text.
                serializationStream.Write(encodedString, 0, encodedString.Length);

            }//End try
            finally
            {
                // Closing in finally also runs when serialization throws, so the file handle is
                // released.
                if (serializationStream != null)
                {
                    serializationStream.Close();
                }// End if
            } // End finally


        } //End function Serialize()

        /// <summary>
        /// Decodes and deserializes file content back to the DWCoreCopyData object
        /// </summary>
        /// <param name="filePath">The location of the file which has to be DeSerialized i.e. "D:\DataFile.dat"</param>
        /// <returns>Object DWCoreCopyData in the same state when it was serialized</returns>
        public static DWCoreCopyData DeSerialize(string filePath)
        {
            // Reverses Serialize: reads the file as text, hands it to ah.DecodeTwoWay, converts
            // the result to bytes with code page 1252, and deserializes those bytes.
            FileInfo selectasqlFile = null;
            MemoryStream encodedSTream = null; ;

            // Nothing is caught. A missing file, bad content or a wrong type propagates to the
            // caller.
            try
            {
                //After serialization the binary data is encoded, read the content of that file as string

                if (!File.Exists(filePath))
                {
                    // The message comes from a resource string, and the path goes with the
                    // exception.
                    throw new FileNotFoundException(Strings_Controls.Msg_FileDoesNotExist, filePath);
                }

                // FileInfo only supplies OpenText.
                selectasqlFile = new FileInfo(filePath);

                string sqlCommandText;

                // OpenText reads UTF-8, matching the UTF-8 bytes Serialize wrote.
                using (StreamReader sr = selectasqlFile.OpenText())
                {
                    sqlCommandText = sr.ReadToEnd();
                }


                // Encode string to binary
                encodedSTream = new MemoryStream(Encoding.GetEncoding(1252).GetBytes(ah.DecodeTwoWay(sqlCommandText)));

                // The result has no data object, maps or source, because those fields were not
                // written. It can serve as a source but not as a target.
                BinaryFormatter serializer = new BinaryFormatter();
                // The cast throws InvalidCastException if the file holds a different root type.
                return (DWCoreCopyData)serializer.Deserialize(encodedSTream);
            }
            finally
            {
                // Dropping the FileInfo reference releases nothing; only the memory stream needs
                // closing.
                if (selectasqlFile != null)
                {
                    selectasqlFile = null;
                }
                if (encodedSTream != null)
                {
                    encodedSTream.Close();
                }
            }

        }

        #endregion

        #region CopyDataBase
        /// <summary>
        /// Base for the snapshot classes. It holds one DataTable per object type and knows how to
        /// query a type with the filter that type needs. Subclasses override Data and
        /// DWCoreDataObject with their own fields, so every base method works on the subclass's
        /// dictionary and data object.
        /// </summary>
        [Serializable]
        internal class CopyDataBaseObject
        {
            /// <summary>
            /// Unused by the subclasses, which override Data with their own dictionary.
            /// </summary>
            private readonly Dictionary<CopyObjectNames, DataTable> _data = new Dictionary<CopyObjectNames, DataTable>();
            private readonly IDWCoreDataObject _dataObject;

            /// <summary>
            /// Virtual so that subclasses expose their own dictionary. GetRolePermissionWhereClause
            /// reads it through this property.
            /// </summary>
            public virtual Dictionary<CopyObjectNames, DataTable> Data
            {
                get { return _data; }
            }

            /// <summary>
            /// Virtual so that GetDataTable queries through the subclass's data object. A
            /// deserialized snapshot returns null here, since that field is not serialized.
            /// </summary>
            public virtual IDWCoreDataObject DWCoreDataObject
            {
                get { return _dataObject; }
            }
           
            /// <summary>
            /// Builds a where clause for the object type and selects its rows through the data
            /// object. Object types without a branch, such as Alea, Permission and
            /// RegisterredApplication, are read with an empty where clause.
            /// </summary>
            public DataTable GetDataTable(CopyObjectNames copyObjectNames, string id)
            {
                string whereClause = string.Empty;
                // The booking store row is selected by its own id.
                if (copyObjectNames == CopyObjectNames.ApplicationBookingStore)
                {
                    whereClause = "@@ID = '" + (DWConvertion.ToGuid(id)).ToString().ToUpper() + "'";
                }
                else if (copyObjectNames == CopyObjectNames.AuthorizationObject)
                {
                    // Only active authorization objects are read, both for snapshots and for the
                    // target re-queries in GetObjectMappings.
                    whereClause = "@@Active = 1 ";
                }
                else if (copyObjectNames == CopyObjectNames.ProjectOrModelRole)
                {
                    // Roles are limited to the given project or model id.
                    whereClause = "@@IDProjectOrModel = '" + (DWConvertion.ToGuid(id)).ToString().ToUpper() + "'";
                }
                else if (copyObjectNames == CopyObjectNames.ProjectOrModelRolePermission)
                {
                    // The role-permission filter depends on whether this snapshot already holds
                    // roles. LoadData adds roles first, so the filter applies.
                    whereClause = GetRolePermissionWhereClause(id);
                }
                else if (copyObjectNames == CopyObjectNames.ModelRoleAuthorizationObject)
                {
                    whereClause = GetRolePermissionWhereClause(id);
                }
                else if (copyObjectNames == CopyObjectNames.RegisterredModelRolePermission)
                {
                    // Keeps rows whose IDRolePerm belongs to a role-permission of a role in the
                    // given model, using a two-level subquery.
                    whereClause = "@@IDRolePerm in " +
                                "(" +
                                "select IDCMRolePerm from cCMRolePerm " +
                                " where IDCombModelRole in " +
                                "(" +
                                "select IDCombModelRole from cCombModelRole " + 
                                " where IDCombModel = '" + (DWConvertion.ToGuid(id)).ToString().ToUpper() + "'" +
                                ")" +
                                ")";
                }

                // The SSO ToRole names are collapsed before the query. All four of those snapshots
                // therefore run the same query and hold the same rows.
                return DWCoreDataObject.SelectObjects(GetSsoRoleAuthenticationObjectNameByOperation(copyObjectNames).ToString(), whereClause, string.Empty, true);
            }

            /// <summary>
            /// Maps the four SSO ToRole names to the single stored object name and returns every
            /// other name unchanged. ImportData uses the same mapping to choose the name for
            /// writes.
            /// </summary>
            public CopyObjectNames GetSsoRoleAuthenticationObjectNameByOperation(CopyObjectNames copyObjectNames)
            {
                switch (copyObjectNames)
                {
                    case CopyObjectNames.SsoManualUserToRole:
                        return CopyObjectNames.SsoRoleAuthenticationObj;
                    case CopyObjectNames.SsoCustomUserToRole:
                        return CopyObjectNames.SsoRoleAuthenticationObj;
                    case CopyObjectNames.SsoManualGroupToRole:
                        return CopyObjectNames.SsoRoleAuthenticationObj;
                    case CopyObjectNames.SsoCustomGroupToRole:
                        return CopyObjectNames.SsoRoleAuthenticationObj;
                    default:
                        return copyObjectNames;
                }
            }

            /// <summary>
            /// Returns a filter limiting role rows to roles of the given model. It returns an empty
            /// string when Data does not yet hold ProjectOrModelRole, which means no filter at all.
            /// </summary>
            private string GetRolePermissionWhereClause(string id)
            {
                string whereClause = string.Empty;
                try
                {
                    // LoadData adds ProjectOrModelRole before the two types that call this, so the
                    // key is present whenever a snapshot is being filled or re-queried.
                    if (this.Data.ContainsKey(CopyObjectNames.ProjectOrModelRole)) 
                    {
                        return "@@IDRole in (select IDCombModelRole from cCombModelRole where IDCombModel='" + DWConvertion.ToGuid(id).ToString().ToUpper() + "')";
                    }

                    if (whereClause.Length > 0)
                    { 
                        whereClause = whereClause.Substring(0, whereClause.Length - 1);
                        whereClause = "@@IDRole in (" + whereClause + ")";
                    }
                }
                catch
                {
                    whereClause = string.Empty;
                }
                return whereClause;
            }
        }

        /// <summary>
        /// Snapshot of the SSO object types, read without any id. It is built by LoadTargetData and
        /// restored from the file on a source instance.
        /// </summary>
        [Serializable]
        internal class SsoCopyData : CopyDataBaseObject
        {
            /// <summary>
            /// Excluded from serialization, so a deserialized SSO snapshot cannot run queries. Its
            /// tables remain readable.
            /// </summary>
            [NonSerialized]
            private readonly IDWCoreDataObject _dataObject;

            /// <summary>
            /// Serialized with the object, which is how the SSO tables travel in the file.
            /// </summary>
            private readonly Dictionary<CopyObjectNames, DataTable> _ssoData = new Dictionary<CopyObjectNames, DataTable>();

            /// <summary>
            /// The data object must be assigned before LoadData, because GetDataTable reaches it
            /// through the overridden DWCoreDataObject property.
            /// </summary>
            public SsoCopyData(IDWCoreDataObject dataObject)
            {
                _dataObject = dataObject;
                LoadData();
            }

            /// <summary>
            /// Replaces the base dictionary so that lookups by ImportData and
            /// GetRolePermissionWhereClause see the SSO tables.
            /// </summary>
            public override Dictionary<CopyObjectNames, DataTable> Data
            {
                get { return _ssoData; }
            }

            public override IDWCoreDataObject DWCoreDataObject
            {
                get { return _dataObject; }
            }

            /// <summary>
            /// Returns null instead of throwing when the table is absent. The same pattern repeats
            /// for every table property below.
            /// </summary>
            public DataTable SsoManualUser
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoManualUser))
                    {
                        return _ssoData[CopyObjectNames.SsoManualUser];
                    }
                    return null;
                }
            }

            public DataTable SsoManualGroup
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoManualGroup))
                    {
                        return _ssoData[CopyObjectNames.SsoManualGroup];
                    }
                    return null;
                }
            }

            public DataTable SsoCustomUser
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoCustomUser))
                    {
                        return _ssoData[CopyObjectNames.SsoCustomUser];
                    }
                    return null;
                }
            }

            public DataTable SsoCustomGroup
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoCustomGroup))
                    {
                        return _ssoData[CopyObjectNames.SsoCustomGroup];
                    }
                    return null;
                }
            }

            public DataTable SsoRole
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoRole))
                    {
                        return _ssoData[CopyObjectNames.SsoRole];
                    }
                    return null;
                }
            }

            public DataTable SsoPermission
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoPermission))
                    {
                        return _ssoData[CopyObjectNames.SsoPermission];
                    }
                    return null;
                }
            }

            public DataTable SsoRolePermission
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoRolePermission))
                    {
                        return _ssoData[CopyObjectNames.SsoRolePermission];
                    }
                    return null;
                }
            }

            public DataTable SsoManualUserToRole
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoManualUserToRole))
                    {
                        return _ssoData[CopyObjectNames.SsoManualUserToRole];
                    }
                    return null;
                }
            }

            public DataTable SsoCustomUserToRole
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoCustomUserToRole))
                    {
                        return _ssoData[CopyObjectNames.SsoCustomUserToRole];
                    }
                    return null;
                }
            }

            public DataTable SsoManualGroupToRole
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoManualGroupToRole))
                    {
                        return _ssoData[CopyObjectNames.SsoManualGroupToRole];
                    }
                    return null;
                }
            }

            public DataTable SsoCustomGroupToRole
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoCustomGroupToRole))
                    {
                        return _ssoData[CopyObjectNames.SsoCustomGroupToRole];
                    }
                    return null;
                }
            }

            public DataTable SsoManualUserManualGroup
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoManualUserManualGroup))
                    {
                        return _ssoData[CopyObjectNames.SsoManualUserManualGroup];
                    }
                    return null;
                }
            }

            public DataTable SsoCustomUserManualGroup
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoCustomUserManualGroup))
                    {
                        return _ssoData[CopyObjectNames.SsoCustomUserManualGroup];
                    }
                    return null;
                }
            }

            public DataTable SsoCustomGroupManualGroup
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoCustomGroupManualGroup))
                    {
                        return _ssoData[CopyObjectNames.SsoCustomGroupManualGroup];
                    }
                    return null;
                }
            }

            public DataTable SsoPropertyDefinitionSet
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoPropertyDefinitionSet))
                    {
                        return _ssoData[CopyObjectNames.SsoPropertyDefinitionSet];
                    }
                    return null;
                }
            }

            public DataTable SsoPropertyDefinition
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoPropertyDefinition))
                    {
                        return _ssoData[CopyObjectNames.SsoPropertyDefinition];
                    }
                    return null;
                }
            }

            public DataTable SsoPropertyValue
            {
                get
                {
                    if (_ssoData.ContainsKey(CopyObjectNames.SsoPropertyValue))
                    {
                        return _ssoData[CopyObjectNames.SsoPropertyValue];
                    }
                    return null;
                }
            }

            /// <summary>
            /// Fills one table per SSO type, in the order the dictionary is populated.
            /// </summary>
            private void LoadData()
            {
                // Clearing allows a reload. Without it, Add would throw for keys that already
                // exist.
                if (_ssoData.Count > 0)
                {
                    _ssoData.Clear();
                }
                // SSO types take no id, so every query uses its type's default filter only.
                _ssoData.Add(CopyObjectNames.SsoManualUser, GetDataTable(CopyObjectNames.SsoManualUser, string.Empty));
                _ssoData.Add(CopyObjectNames.SsoManualGroup, GetDataTable(CopyObjectNames.SsoManualGroup, string.Empty));
                _ssoData.Add(CopyObjectNames.SsoCustomUser, GetDataTable(CopyObjectNames.SsoCustomUser, string.Empty));
                _ssoData.Add(CopyObjectNames.SsoCustomGroup, GetDataTable(CopyObjectNames.SsoCustomGroup, string.Empty));
                _ssoData.Add(CopyObjectNames.SsoRole, GetDataTable(CopyObjectNames.SsoRole, string.Empty));
                _ssoData.Add(CopyObjectNames.SsoPermission, GetDataTable(CopyObjectNames.SsoPermission, string.Empty));
                _ssoData.Add(CopyObjectNames.SsoRolePermission, GetDataTable(CopyObjectNames.SsoRolePermission, string.Empty));
                // These four ToRole entries all hold rows of SsoRoleAuthenticationObj, because
                // GetDataTable collapses the name.
                _ssoData.Add(CopyObjectNames.SsoManualUserToRole, GetDataTable(CopyObjectNames.SsoManualUserToRole, string.Empty));
                _ssoData.Add(CopyObjectNames.SsoCustomUserToRole, GetDataTable(CopyObjectNames.SsoCustomUserToRole, string.Empty));
                _ssoData.Add(CopyObjectNames.SsoManualGroupToRole, GetDataTable(CopyObjectNames.SsoManualGroupToRole, string.Empty));
                _ssoData.Add(CopyObjectNames.SsoCustomGroupToRole, GetDataTable(CopyObjectNames.SsoCustomGroupToRole, string.Empty));
                _ssoData.Add(CopyObjectNames.SsoManualUserManualGroup, GetDataTable(CopyObjectNames.SsoManualUserManualGroup, string.Empty));
                _ssoData.Add(CopyObjectNames.SsoCustomUserManualGroup, GetDataTable(CopyObjectNames.SsoCustomUserManualGroup, string.Empty));
                _ssoData.Add(CopyObjectNames.SsoCustomGroupManualGroup, GetDataTable(CopyObjectNames.SsoCustomGroupManualGroup, string.Empty));
                _ssoData.Add(CopyObjectNames.SsoPropertyDefinitionSet, GetDataTable(CopyObjectNames.SsoPropertyDefinitionSet, string.Empty));
                _ssoData.Add(CopyObjectNames.SsoPropertyDefinition, GetDataTable(CopyObjectNames.SsoPropertyDefinition, string.Empty));
                _ssoData.Add(CopyObjectNames.SsoPropertyValue, GetDataTable(CopyObjectNames.SsoPropertyValue, string.Empty));
            }
        }

        /// <summary>
        /// Snapshot of the COS object types, read without any id.
        /// </summary>
        [Serializable]
        internal class CosCopyData : CopyDataBaseObject
        {
            [NonSerialized]
            private readonly IDWCoreDataObject _dataObject;

            private readonly Dictionary<CopyObjectNames, DataTable> _cosData = new Dictionary<CopyObjectNames, DataTable>();

            /// <summary>
            /// Assigns the data object before loading, as required by GetDataTable.
            /// </summary>
            public CosCopyData(IDWCoreDataObject dataObject)
            {
                _dataObject = dataObject;
                LoadData();
            }

            public override Dictionary<CopyObjectNames, DataTable> Data
            {
                get { return _cosData; }
            }

            public override IDWCoreDataObject DWCoreDataObject
            {
                get { return _dataObject; }
            }

            /// <summary>
            /// GetObjectMappings reads this property on the source instance during the COS section.
            /// </summary>
            public DataTable AuthorizationObject
            {
                get
                {
                    if (_cosData.ContainsKey(CopyObjectNames.AuthorizationObject))
                    {
                        return _cosData[CopyObjectNames.AuthorizationObject];
                    }
                    return null;
                }
            }

            public DataTable AuthorizationObjectRepositoryRole
            {
                get
                {
                    if (_cosData.ContainsKey(CopyObjectNames.AuthorizationObjectRepositoryRole))
                    {
                        return _cosData[CopyObjectNames.AuthorizationObjectRepositoryRole];
                    }
                    return null;
                }
            }

            public DataTable RepositoryRole
            {
                get
                {
                    if (_cosData.ContainsKey(CopyObjectNames.RepositoryRole))
                    {
                        return _cosData[CopyObjectNames.RepositoryRole];
                    }
                    return null;
                }
            }

            public DataTable RepositoryRolePermission
            {
                get
                {
                    if (_cosData.ContainsKey(CopyObjectNames.RepositoryRolePermission))
                    {
                        return _cosData[CopyObjectNames.RepositoryRolePermission];
                    }
                    return null;
                }
            }

            public DataTable RegisterredApplication
            {
                get
                {
                    if (_cosData.ContainsKey(CopyObjectNames.RegisterredApplication))
                    {
                        return _cosData[CopyObjectNames.RegisterredApplication];
                    }
                    return null;
                }
            }

            public DataTable RegisterredRolePermission
            {
                get
                {
                    if (_cosData.ContainsKey(CopyObjectNames.RegisterredRolePermission))
                    {
                        return _cosData[CopyObjectNames.RegisterredRolePermission];
                    }
                    return null;
                }
            }

            public DataTable Permission
            {
                get
                {
                    if (_cosData.ContainsKey(CopyObjectNames.Permission))
                    {
                        return _cosData[CopyObjectNames.Permission];
                    }
                    return null;
                }
            }

            /// <summary>
            /// Clears and refills the seven COS tables.
            /// </summary>
            private void LoadData()
            {
                if (_cosData.Count > 0)
                {
                    _cosData.Clear();
                }
                // Authorization objects come filtered to active ones. The other COS types use an
                // empty filter.
                _cosData.Add(CopyObjectNames.AuthorizationObject, GetDataTable(CopyObjectNames.AuthorizationObject, string.Empty));
                _cosData.Add(CopyObjectNames.AuthorizationObjectRepositoryRole, GetDataTable(CopyObjectNames.AuthorizationObjectRepositoryRole, string.Empty));
                _cosData.Add(CopyObjectNames.RepositoryRole, GetDataTable(CopyObjectNames.RepositoryRole, string.Empty));
                _cosData.Add(CopyObjectNames.RepositoryRolePermission, GetDataTable(CopyObjectNames.RepositoryRolePermission, string.Empty));
                _cosData.Add(CopyObjectNames.RegisterredApplication, GetDataTable(CopyObjectNames.RegisterredApplication, string.Empty));
                _cosData.Add(CopyObjectNames.RegisterredRolePermission, GetDataTable(CopyObjectNames.RegisterredRolePermission, string.Empty));
                _cosData.Add(CopyObjectNames.Permission, GetDataTable(CopyObjectNames.Permission, string.Empty));
            }
        }

        /// <summary>
        /// Snapshot of one model's APM data, keyed by AleaId. It stays empty when constructed with
        /// an empty id.
        /// </summary>
        [Serializable]
        internal class ApmCopyData : CopyDataBaseObject
        {
            [NonSerialized]
            private readonly IDWCoreDataObject _dataObject;
            /// <summary>
            /// Stored only when non-empty, so an instance built with an empty id keeps an empty
            /// string and no tables.
            /// </summary>
            private string _aleaId = string.Empty;
            private readonly Dictionary<CopyObjectNames, DataTable> _apmData = new Dictionary<CopyObjectNames, DataTable>();

            /// <summary>
            /// An empty id skips loading, and Data then holds no entries.
            /// </summary>
            public ApmCopyData(IDWCoreDataObject dataObject, string aleaId)
            {
                _dataObject = dataObject;
                // A null aleaId would throw NullReferenceException here, before any data is read.
                if (aleaId.Length > 0)
                {
                    _aleaId = aleaId;
                    LoadData();
                }
            }

            public override Dictionary<CopyObjectNames, DataTable> Data
            {
                get { return _apmData; }
            }

            public override IDWCoreDataObject DWCoreDataObject
            {
                get { return _dataObject; }
            }

            /// <summary>
            /// Changing this later does not reload the tables.
            /// </summary>
            public string AleaId
            {
                get
                {
                    return _aleaId;
                }
                set
                {
                    _aleaId = value;
                }
            }

            /// <summary>
            /// CompareApmData reads this on the target instance to decide whether the section has
            /// anything to do.
            /// </summary>
            public DataTable Alea
            {
                get
                {
                    if (_apmData.ContainsKey(CopyObjectNames.Alea))
                    {
                        return _apmData[CopyObjectNames.Alea];
                    }
                    return null;
                }
            }

            public DataTable AuthorizationObject
            {
                get
                {
                    if (_apmData.ContainsKey(CopyObjectNames.AuthorizationObject))
                    {
                        return _apmData[CopyObjectNames.AuthorizationObject];
                    }
                    return null;
                }
            }

            public DataTable ModelRoleAuthorizationObject
            {
                get
                {
                    if (_apmData.ContainsKey(CopyObjectNames.ModelRoleAuthorizationObject))
                    {
                        return _apmData[CopyObjectNames.ModelRoleAuthorizationObject];
                    }
                    return null;
                }
            }

            public DataTable ProjectOrModelRole
            {
                get
                {
                    if (_apmData.ContainsKey(CopyObjectNames.ProjectOrModelRole))
                    {
                        return _apmData[CopyObjectNames.ProjectOrModelRole];
                    }
                    return null;
                }
            }

            public DataTable ProjectOrModelRolePermission
            {
                get
                {
                    if (_apmData.ContainsKey(CopyObjectNames.ProjectOrModelRolePermission))
                    {
                        return _apmData[CopyObjectNames.ProjectOrModelRolePermission];
                    }
                    return null;
                }
            }

            public DataTable RegisterredApplication
            {
                get
                {
                    if (_apmData.ContainsKey(CopyObjectNames.RegisterredApplication))
                    {
                        return _apmData[CopyObjectNames.RegisterredApplication];
                    }
                    return null;
                }
            }

            public DataTable RegisterredModelRolePermission
            {
                get
                {
                    if (_apmData.ContainsKey(CopyObjectNames.RegisterredModelRolePermission))
                    {
                        return _apmData[CopyObjectNames.RegisterredModelRolePermission];
                    }
                    return null;
                }
            }

            public DataTable Permission
            {
                get
                {
                    if (_apmData.ContainsKey(CopyObjectNames.Permission))
                    {
                        return _apmData[CopyObjectNames.Permission];
                    }
                    return null;
                }
            }

            /// <summary>
            /// Loads the APM tables for AleaId. The order matters because the role-permission
            /// filters check for roles in Data.
            /// </summary>
            private void LoadData()
            {
                if (_apmData.Count > 0)
                {
                    _apmData.Clear();
                }
                // Alea has no branch in GetDataTable, so it is read without a filter.
                _apmData.Add(CopyObjectNames.Alea, GetDataTable(CopyObjectNames.Alea, AleaId));
                _apmData.Add(CopyObjectNames.Permission, GetDataTable(CopyObjectNames.Permission, AleaId));
                _apmData.Add(CopyObjectNames.AuthorizationObject, GetDataTable(CopyObjectNames.AuthorizationObject, AleaId));
                // Roles are added before the two role-dependent types below, which makes
                // GetRolePermissionWhereClause return the model filter for them.
                _apmData.Add(CopyObjectNames.ProjectOrModelRole, GetDataTable(CopyObjectNames.ProjectOrModelRole, AleaId));
                // Filtered to roles of this model through the role-permission where clause.
                _apmData.Add(CopyObjectNames.ModelRoleAuthorizationObject, GetDataTable(CopyObjectNames.ModelRoleAuthorizationObject, AleaId));
                // Also filtered to this model's roles, now that ProjectOrModelRole is present.
                _apmData.Add(CopyObjectNames.ProjectOrModelRolePermission, GetDataTable(CopyObjectNames.ProjectOrModelRolePermission, AleaId));
                _apmData.Add(CopyObjectNames.RegisterredApplication, GetDataTable(CopyObjectNames.RegisterredApplication, AleaId));
                _apmData.Add(CopyObjectNames.RegisterredModelRolePermission, GetDataTable(CopyObjectNames.RegisterredModelRolePermission, AleaId));
            }
        }

        /// <summary>
        /// Snapshot of one application booking store's data, built the same way as ApmCopyData.
        /// </summary>
        [Serializable]
        internal class ApplicationBookingStoreCopyData : CopyDataBaseObject
        {
            [NonSerialized]
            private readonly IDWCoreDataObject _dataObject;
            private string _applicationBookingStoreId = string.Empty;
            private readonly Dictionary<CopyObjectNames, DataTable> _applicationBookingStoreData = new Dictionary<CopyObjectNames, DataTable>();

            /// <summary>
            /// Loads only for a non-empty id, and assigns the data object first so that
            /// GetDataTable can query.
            /// </summary>
            public ApplicationBookingStoreCopyData(IDWCoreDataObject dataObject, string applicationBookingStoreId)
            {
                _dataObject = dataObject;
                // Stored even when empty, unlike ApmCopyData, which keeps its default in that
                // case.
                _applicationBookingStoreId = applicationBookingStoreId;
                if (_applicationBookingStoreId.Length > 0)
                {
                    
                    LoadData();
                }
            }

            /// <summary>
            /// Changing this later does not reload the tables.
            /// </summary>
            public string ApplicationBookingStoreId
            {
                get
                {
                    return _applicationBookingStoreId;
                }
                set
                {
                    _applicationBookingStoreId = value;
                }
            }

            public override Dictionary<CopyObjectNames, DataTable> Data
            {
                get { return _applicationBookingStoreData; }
            }

            public override IDWCoreDataObject DWCoreDataObject
            {
                get { return _dataObject; }
            }

            /// <summary>
            /// CompareAbsData reads this on the target instance. An empty table ends the section
            /// early.
            /// </summary>
            public DataTable ApplicationBookingStore
            {
                get
                {
                    if (_applicationBookingStoreData.ContainsKey(CopyObjectNames.ApplicationBookingStore))
                    {
                        return _applicationBookingStoreData[CopyObjectNames.ApplicationBookingStore];
                    }
                    return null;
                }
            }

            public DataTable AuthorizationObject
            {
                get
                {
                    if (_applicationBookingStoreData.ContainsKey(CopyObjectNames.AuthorizationObject))
                    {
                        return _applicationBookingStoreData[CopyObjectNames.AuthorizationObject];
                    }
                    return null;
                }
            }

            public DataTable ModelRoleAuthorizationObject
            {
                get
                {
                    if (_applicationBookingStoreData.ContainsKey(CopyObjectNames.ModelRoleAuthorizationObject))
                    {
                        return _applicationBookingStoreData[CopyObjectNames.ModelRoleAuthorizationObject];
                    }
                    return null;
                }
            }

            public DataTable ProjectOrModelRole
            {
                get
                {
                    if (_applicationBookingStoreData.ContainsKey(CopyObjectNames.ProjectOrModelRole))
                    {
                        return _applicationBookingStoreData[CopyObjectNames.ProjectOrModelRole];
                    }
                    return null;
                }
            }

            public DataTable ProjectOrModelRolePermission
            {
                get
                {
                    if (_applicationBookingStoreData.ContainsKey(CopyObjectNames.ProjectOrModelRolePermission))
                    {
                        return _applicationBookingStoreData[CopyObjectNames.ProjectOrModelRolePermission];
                    }
                    return null;
                }
            }

            public DataTable RegisterredApplication
            {
                get
                {
                    if (_applicationBookingStoreData.ContainsKey(CopyObjectNames.RegisterredApplication))
                    {
                        return _applicationBookingStoreData[CopyObjectNames.RegisterredApplication];
                    }
                    return null;
                }
            }

            public DataTable RegisterredModelRolePermission
            {
                get
                {
                    if (_applicationBookingStoreData.ContainsKey(CopyObjectNames.RegisterredModelRolePermission))
                    {
                        return _applicationBookingStoreData[CopyObjectNames.RegisterredModelRolePermission];
                    }
                    return null;
                }
            }

            public DataTable Permission
            {
                get
                {
                    if (_applicationBookingStoreData.ContainsKey(CopyObjectNames.Permission))
                    {
                        return _applicationBookingStoreData[CopyObjectNames.Permission];
                    }
                    return null;
                }
            }
            /// <summary>
            /// Loads the booking store tables, with the store row first and roles before their
            /// dependent link types.
            /// </summary>
            private void LoadData()
            {
                
                if (_applicationBookingStoreData.Count > 0)
                {
                    _applicationBookingStoreData.Clear();
                }
                // This row is the only one filtered by the store's own id.
                _applicationBookingStoreData.Add(CopyObjectNames.ApplicationBookingStore, GetDataTable(CopyObjectNames.ApplicationBookingStore, ApplicationBookingStoreId));
                _applicationBookingStoreData.Add(CopyObjectNames.AuthorizationObject, GetDataTable(CopyObjectNames.AuthorizationObject, ApplicationBookingStoreId));
                _applicationBookingStoreData.Add(CopyObjectNames.Permission, GetDataTable(CopyObjectNames.Permission, ApplicationBookingStoreId));
                // Roles are added here so that the next two types receive the role filter from
                // GetRolePermissionWhereClause.
                _applicationBookingStoreData.Add(CopyObjectNames.ProjectOrModelRole, GetDataTable(CopyObjectNames.ProjectOrModelRole, ApplicationBookingStoreId));
                _applicationBookingStoreData.Add(CopyObjectNames.ModelRoleAuthorizationObject, GetDataTable(CopyObjectNames.ModelRoleAuthorizationObject, ApplicationBookingStoreId));
                _applicationBookingStoreData.Add(CopyObjectNames.ProjectOrModelRolePermission, GetDataTable(CopyObjectNames.ProjectOrModelRolePermission, ApplicationBookingStoreId));
                _applicationBookingStoreData.Add(CopyObjectNames.RegisterredApplication, GetDataTable(CopyObjectNames.RegisterredApplication, ApplicationBookingStoreId));
                _applicationBookingStoreData.Add(CopyObjectNames.RegisterredModelRolePermission, GetDataTable(CopyObjectNames.RegisterredModelRolePermission, ApplicationBookingStoreId));
            }
        }
        #endregion
    }
}
