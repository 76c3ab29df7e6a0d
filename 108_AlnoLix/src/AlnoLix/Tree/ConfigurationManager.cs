/*
 * Defines repository tree collections, read-only history snapshots and one link object, each
 * filled from `System.Data.DataRow` values. The four collection classes create members through
 * `Root().Factory`, either from a row in `CreateMember` or as new `Inserted` members in `Add`.
 * Their `RummageTrashcan` serves deleted members, from the in-memory `TrashCan` when it has any
 * and otherwise from a `Refresh(true)` of a trash collection. The history classes copy one row
 * into private fields in `RefreshMember`, and each property getter calls `GetMembers` while
 * `Loaded` is false before returning its field. `ReportingReportUserPermission` stores three
 * foreign-key Guids and resolves each to an object through `Root().Cache` first, then through a
 * collection filtered on that ID.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Security.Cryptography;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
    /// <summary>
    /// Collection of `SsoGlobalPropertyValue` objects. It reports itself as an SSO member with
    /// checkout enabled, and it takes each member's status from the row's `StampStatus` column.
    /// </summary>
    public class SsoGlobalPropertyValues : DataCollectionBase<SsoGlobalPropertyValue> {

        protected internal SsoGlobalPropertyValues(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns the deleted members as a detached read-only collection marked `IsTrash`.
        /// Non-null `TrashCan` entries are copied in first. Only when there are none is the store
        /// queried through `Refresh(true)`, and each loaded member is then written back into
        /// `TrashCan` so the next call is served from memory. Refresh errors are logged, not
        /// thrown. An empty result is returned as null, never as an empty collection.
        /// </summary>
        public SsoGlobalPropertyValues RummageTrashcan() {
            CheckTimeStamp();
            OnAccess();

            // A null parent and `ReadOnly` true, so calling `Add` on the returned trash collection
            // throws `CollectionIsReadOnlyException`.
            SsoGlobalPropertyValues col = new SsoGlobalPropertyValues(null, true);
            
            col.IsTrash = true;
            // Root and `WhereClause` are copied from this collection so the trash collection works
            // against the same root and filter.
            col.Root(this.Root());
            col.WhereClause = WhereClause;

            foreach (KeyValuePair<Guid, SsoGlobalPropertyValue> kvp in TrashCan) {
                if (kvp.Value != null) {
                    // Entries are keyed by each member's own `Identification()`, not by the
                    // `TrashCan` key, and `Dictionary.Add` throws if two members report the same
                    // id.
                    col.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
                }
            }

            if (col.Count == 0) {
                try {
                    col.Refresh(true);
                    foreach (SsoGlobalPropertyValue obj in col) {
                        // Indexer assignment overwrites an existing entry with the same id instead
                        // of throwing.
                        TrashCan[obj.Identification()] = obj;
                    }
                }
                catch (Exception ex) {
                    // The exception is logged with a null message and swallowed. If the refresh
                    // left the collection empty, the method goes on to return null.
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, (string)null);
                }
            }

            if (col.Count == 0) return null;

            return col;
        }

        public override string ObjectType() {
            return "SsoGlobalPropertyValue";
        }
        internal override string IdentificationColumn() {
            return "ID";
        }
        internal override bool IsSsoMember() {
            return true;
        }
        internal override bool MultipleParentType() {
            return true;
        }
        internal override bool CheckoutEnabled() {
            return true;
        }
        /// <summary>
        /// Builds one member from a row. The `ID` column text is parsed as a Guid outside the try,
        /// so a malformed value throws `FormatException` to the caller. Row values are applied only
        /// to an object that is neither valid nor checked out, so a checked-out object keeps its
        /// local state.
        /// </summary>
        protected internal override SsoGlobalPropertyValue CreateMember(System.Data.DataRow dr) {
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            SsoGlobalPropertyValue obj = Root().Factory.CreateSsoGlobalPropertyValue(id, this, IsReadOnly);
            if (obj != null && !obj.IsValid && !obj.IsCheckedout) {
                obj.Refresh(dr);
            }

            try {
                // `StampStatus` is read as an integer and cast to `EObjectStatus`. A missing
                // column or DBNull throws here, the empty catch swallows it, and both `InitStatus`
                // and `PostInitialize` are then skipped for this member.
                ServerAPI.Database.EObjectStatus objectStatus = (ServerAPI.Database.EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);

                obj.InitStatus(objectStatus, false);
                obj.PostInitialize();

            }
            catch (Exception) {
            }

            return obj;
        }
        /// <summary>
        /// Convenience overload that adds a member under a freshly generated Guid.
        /// </summary>
        public SsoGlobalPropertyValue Add() {
            return Add(Guid.NewGuid());
        }
        /// <summary>
        /// Creates a member with the given id, marks it `Inserted`, runs `PostInitialize`, then
        /// adds it to this collection. `OnAccess` runs before the read-only check, so a read-only
        /// collection is still accessed before it throws. If the factory returns null, nothing is
        /// added and null is returned.
        /// </summary>
        public SsoGlobalPropertyValue Add(Guid id) {
            OnAccess();
            SsoGlobalPropertyValue res = null;
            if (!IsReadOnly) {
                SsoGlobalPropertyValue obj = Root().Factory.CreateSsoGlobalPropertyValue(id, this, IsReadOnly);
                if (obj != null) {
                    obj.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
                    obj.PostInitialize();
                    AddMemberToCollection(obj);
                    res = obj;
                }
            }
            else {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return res;
        }
    }

    /// <summary>Repository History
    /// <para>Object's History</para></summary>
    public class SsoGlobalPropertyValueHistory : HistoryBase {

        /// <summary>
        /// Snapshot fields of one history row, set only by `RefreshMember`.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDSsoPropertyDefinition;
        private string m_StringValue;
        private string m_XmlValue;
        private Byte[] m_BinaryValue;

        internal SsoGlobalPropertyValueHistory(DataObjectBase Parent)
            : base(Parent) {
        }

        /// <summary>
        /// Copies one row into the fields. The two id columns go through `DWConvertion.ToGuid`, and
        /// the three value columns map DBNull to null. A non-null value of another type makes its
        /// cast throw `InvalidCastException`.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr) {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDSsoPropertyDefinition = DWConvertion.ToGuid(dr["IDSsoPropertyDefinition"]);
            if (!(dr["StringValue"] is System.DBNull)) {
                m_StringValue = (string)dr["StringValue"];
            }
            else {
                m_StringValue = null;
            }
            if (!(dr["XmlValue"] is System.DBNull)) {
                m_XmlValue = (string)dr["XmlValue"];
            }
            else {
                m_XmlValue = null;
            }
            if (!(dr["BinaryValue"] is System.DBNull)) {
                // The cast keeps the byte array object the row holds; no copy is made here.
                m_BinaryValue = (Byte[])dr["BinaryValue"];
            }
            else {
                m_BinaryValue = null;
            }
        }

        /// <summary>
        /// Every getter in the history classes follows this pattern: members are loaded on the
        /// first read while `Loaded` is false, then the field is returned.
        /// </summary>
        public Guid ID {
            get {
                if (!Loaded) GetMembers();
                return m_ID;
            }
        }
        public Guid IDSsoPropertyDefinition {
            get {
                if (!Loaded) GetMembers();
                return m_IDSsoPropertyDefinition;
            }
        }
        public string StringValue {
            get {
                if (!Loaded) GetMembers();
                return m_StringValue;
            }
        }
        public string XmlValue {
            get {
                if (!Loaded) GetMembers();
                return m_XmlValue;
            }
        }
        public Byte[] BinaryValue {
            get {
                if (!Loaded) GetMembers();
                // Returns the stored array reference itself, so changing its bytes changes what
                // later reads of this record see.
                return m_BinaryValue;
            }
        }
    }

    /// <summary>Repository History
    /// <para>Object's History</para></summary>
    public class SsoCustomGroupManualGroupHistory : HistoryBase {

        /// <summary>
        /// Fields of one history row linking a custom group to a manual group.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDCustomGroup;
        private Guid m_IDManualGroup;

        internal SsoCustomGroupManualGroupHistory(DataObjectBase Parent)
            : base(Parent) {
        }

        /// <summary>
        /// All three columns are read through `DWConvertion.ToGuid`, with no DBNull branch in this
        /// method.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr) {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDCustomGroup = DWConvertion.ToGuid(dr["IDCustomGroup"]);
            m_IDManualGroup = DWConvertion.ToGuid(dr["IDManualGroup"]);
        }

        public Guid ID {
            get {
                if (!Loaded) GetMembers();
                return m_ID;
            }
        }
        public Guid IDCustomGroup {
            get {
                if (!Loaded) GetMembers();
                return m_IDCustomGroup;
            }
        }
        public Guid IDManualGroup {
            get {
                if (!Loaded) GetMembers();
                return m_IDManualGroup;
            }
        }
    }

    /// <summary>Repository History
    /// <para>Histories</para></summary>
    public class RepositoryRoleHistories : HistoryCollectionBase<RepositoryRoleHistory> {

        /// <summary>
        /// Supplies each history entry of the collection through the root's factory, passing the
        /// `Root` and `Parent` properties of the history collection.
        /// </summary>
        protected override RepositoryRoleHistory CreateHistory() {
            return Root.Factory.CreateRepositoryRoleHistory(Root, Parent);
        }
    }
    /// <summary>
    /// Collection of `ReportingType` objects, looked up by Guid, by name or by `EReportingType`.
    /// Checkout is disabled and it is not an SSO member. Members built from rows always get status
    /// `Normal`.
    /// </summary>
    public class ReportingTypes : DataCollectionBase<ReportingType> {

        protected internal ReportingTypes(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Same trash lookup as in `SsoGlobalPropertyValues`: in-memory `TrashCan` first, a logged
        /// `Refresh(true)` only when that is empty, and null instead of an empty result.
        /// </summary>
        public ReportingTypes RummageTrashcan() {
            CheckTimeStamp();
            OnAccess();

            ReportingTypes col = new ReportingTypes(null, true);
            
            col.IsTrash = true;
            col.Root(this.Root());
            col.WhereClause = WhereClause;

            foreach (KeyValuePair<Guid, ReportingType> kvp in TrashCan) {
                if (kvp.Value != null) {
                    col.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
                }
            }

            if (col.Count == 0) {
                try {
                    col.Refresh(true);
                    foreach (ReportingType obj in col) {
                        TrashCan[obj.Identification()] = obj;
                    }
                }
                catch (Exception ex) {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, (string)null);
                }
            }

            if (col.Count == 0) return null;

            return col;
        }
        /// <summary>
        /// Case-insensitive name lookup. When nothing matches, it throws
        /// `MemberDoesNotExistOrIsNotAccessibleException` only if `Root().IndexerThrowsException`
        /// is set, and otherwise returns null.
        /// </summary>
        public ReportingType this[string memberName] {
            get {
                CheckTimeStamp();
                OnAccess();
                ReportingType res = Name(memberName);
                if ((res == null) && (Root().IndexerThrowsException)) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(
                        this.ObjectType(), memberName);
                }
                return res;
            }
        }
        /// <summary>
        /// Uses the same search as the indexer but skips `CheckTimeStamp` and `OnAccess`, and never
        /// throws on a miss.
        /// </summary>
        public bool ContainsName(string name) {
            return Name(name) != null;
        }
        /// <summary>
        /// Linear scan in enumeration order that returns the first match. Both sides are
        /// upper-cased with the current culture, so "daily" matches a member named "Daily". A null
        /// argument returns null, and members with a null `Name` are skipped.
        /// </summary>
        private ReportingType Name(string membername) {
            if (membername == null) {
                return null;
            }
            else {
                foreach (ReportingType obj in this) {
                    if (obj != null) {
                        if (obj.Name != null) {
                            if (obj.Name.ToUpper().Equals(membername.ToUpper())) return obj;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Maps the enum value to its fixed Guid through `ReportingType.GetEnumID`, then delegates
        /// to the Guid indexer.
        /// </summary>
        public ReportingType this[EReportingType enumKey] {
            get {
                Guid id = ReportingType.GetEnumID(enumKey);
                return this[id];
            }
        }
        public override string ObjectType() {
            return "ReportingType";
        }
        internal override string IdentificationColumn() {
            return "ID";
        }
        internal override bool IsSsoMember() {
            return false;
        }
        internal override bool MultipleParentType() {
            return true;
        }
        internal override bool CheckoutEnabled() {
            return false;
        }
        protected internal override ReportingType CreateMember(System.Data.DataRow dr) {
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            ReportingType obj = Root().Factory.CreateReportingType(id, this, IsReadOnly);
            if (obj != null && !obj.IsValid && !obj.IsCheckedout) {
                obj.Refresh(dr);
            }

            try {
                // The status is fixed at `Normal`, so rows for this type need no `StampStatus`
                // column. The try still swallows any failure from `InitStatus` or
                // `PostInitialize`.
                ServerAPI.Database.EObjectStatus objectStatus = ServerAPI.Database.EObjectStatus.Normal;

                obj.InitStatus(objectStatus, false);
                obj.PostInitialize();

            }
            catch (Exception) {
            }

            return obj;
        }
        public ReportingType Add() {
            return Add(Guid.NewGuid());
        }
        public ReportingType Add(Guid id) {
            OnAccess();
            ReportingType res = null;
            if (!IsReadOnly) {
                // The new member starts as `Inserted` and becomes part of this collection only
                // after `PostInitialize` has run.
                ReportingType obj = Root().Factory.CreateReportingType(id, this, IsReadOnly);
                if (obj != null) {
                    obj.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
                    obj.PostInitialize();
                    AddMemberToCollection(obj);
                    res = obj;
                }
            }
            else {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return res;
        }
    }

    /// <summary>Repository History
    /// <para>Object's History</para></summary>
    public class ReportingTaskPOVHistory : HistoryBase {

        /// <summary>
        /// Fields of one history row tying a reporting task report to a POV, with a start and an
        /// optional stop member name.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDReportingTaskReport;
        private Guid m_IDReportingPov;
        private string m_StartUniqueMemberName;
        private string m_StopUniqueMemberName;

        internal ReportingTaskPOVHistory(DataObjectBase Parent)
            : base(Parent) {
        }

        internal override void RefreshMember(System.Data.DataRow dr) {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDReportingTaskReport = DWConvertion.ToGuid(dr["IDReportingTaskReport"]);
            m_IDReportingPov = DWConvertion.ToGuid(dr["IDReportingPov"]);
            // `StartUniqueMemberName` is read without a DBNull check, so a null in that column
            // makes the cast throw. Only the stop name may be absent, and it maps to null.
            m_StartUniqueMemberName = (string)dr["StartUniqueMemberName"];
            if (!(dr["StopUniqueMemberName"] is System.DBNull)) {
                m_StopUniqueMemberName = (string)dr["StopUniqueMemberName"];
            }
            else {
                m_StopUniqueMemberName = null;
            }
        }

        public Guid ID {
            get {
                if (!Loaded) GetMembers();
                return m_ID;
            }
        }
        public Guid IDReportingTaskReport {
            get {
                if (!Loaded) GetMembers();
                return m_IDReportingTaskReport;
            }
        }
        public Guid IDReportingPov {
            get {
                if (!Loaded) GetMembers();
                return m_IDReportingPov;
            }
        }
        public string StartUniqueMemberName {
            get {
                if (!Loaded) GetMembers();
                return m_StartUniqueMemberName;
            }
        }
        public string StopUniqueMemberName {
            get {
                if (!Loaded) GetMembers();
                return m_StopUniqueMemberName;
            }
        }
    }
    /// <summary>
    /// Collection of `ReportingScriptLanguage` objects with the same lookups as `ReportingTypes`:
    /// by Guid, by case-insensitive name and by `EReportingScriptLanguage`. Checkout is disabled
    /// and rows get status `Normal`.
    /// </summary>
    public class ReportingScriptLanguages : DataCollectionBase<ReportingScriptLanguage> {

        protected internal ReportingScriptLanguages(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// In-memory `TrashCan` first, then a logged `Refresh(true)` only when that is empty. An
        /// empty result comes back as null.
        /// </summary>
        public ReportingScriptLanguages RummageTrashcan() {
            CheckTimeStamp();
            OnAccess();

            ReportingScriptLanguages col = new ReportingScriptLanguages(null, true);
            
            col.IsTrash = true;
            col.Root(this.Root());
            col.WhereClause = WhereClause;

            foreach (KeyValuePair<Guid, ReportingScriptLanguage> kvp in TrashCan) {
                if (kvp.Value != null) {
                    col.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
                }
            }

            if (col.Count == 0) {
                try {
                    col.Refresh(true);
                    foreach (ReportingScriptLanguage obj in col) {
                        TrashCan[obj.Identification()] = obj;
                    }
                }
                catch (Exception ex) {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, (string)null);
                }
            }

            if (col.Count == 0) return null;

            return col;
        }
        /// <summary>
        /// A miss throws only when `Root().IndexerThrowsException` is set, and otherwise returns
        /// null.
        /// </summary>
        public ReportingScriptLanguage this[string memberName] {
            get {
                CheckTimeStamp();
                OnAccess();
                ReportingScriptLanguage res = Name(memberName);
                if ((res == null) && (Root().IndexerThrowsException)) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(
                        this.ObjectType(), memberName);
                }
                return res;
            }
        }
        public bool ContainsName(string name) {
            return Name(name) != null;
        }
        /// <summary>
        /// Upper-cases both names with the current culture and returns the first match. A null
        /// search name or a member without a `Name` never matches.
        /// </summary>
        private ReportingScriptLanguage Name(string membername) {
            if (membername == null) {
                return null;
            }
            else {
                foreach (ReportingScriptLanguage obj in this) {
                    if (obj != null) {
                        if (obj.Name != null) {
                            if (obj.Name.ToUpper().Equals(membername.ToUpper())) return obj;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Resolves the enum value to a Guid through `ReportingScriptLanguage.GetEnumID`, then uses
        /// the Guid indexer.
        /// </summary>
        public ReportingScriptLanguage this[EReportingScriptLanguage enumKey] {
            get {
                Guid id = ReportingScriptLanguage.GetEnumID(enumKey);
                return this[id];
            }
        }
        public override string ObjectType() {
            return "ReportingScriptLanguage";
        }
        internal override string IdentificationColumn() {
            return "ID";
        }
        internal override bool IsSsoMember() {
            return false;
        }
        internal override bool MultipleParentType() {
            return true;
        }
        internal override bool CheckoutEnabled() {
            return false;
        }
        protected internal override ReportingScriptLanguage CreateMember(System.Data.DataRow dr) {
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            ReportingScriptLanguage obj = Root().Factory.CreateReportingScriptLanguage(id, this, IsReadOnly);
            if (obj != null && !obj.IsValid && !obj.IsCheckedout) {
                obj.Refresh(dr);
            }

            try {
                // Status is always `Normal` for rows of this type; nothing is read from the row
                // for it.
                ServerAPI.Database.EObjectStatus objectStatus = ServerAPI.Database.EObjectStatus.Normal;

                obj.InitStatus(objectStatus, false);
                obj.PostInitialize();

            }
            catch (Exception) {
            }

            return obj;
        }
        public ReportingScriptLanguage Add() {
            return Add(Guid.NewGuid());
        }
        public ReportingScriptLanguage Add(Guid id) {
            OnAccess();
            ReportingScriptLanguage res = null;
            if (!IsReadOnly) {
                ReportingScriptLanguage obj = Root().Factory.CreateReportingScriptLanguage(id, this, IsReadOnly);
                if (obj != null) {
                    obj.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
                    obj.PostInitialize();
                    AddMemberToCollection(obj);
                    res = obj;
                }
            }
            else {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return res;
        }
    }

    /// <summary>Repository History
    /// <para>Histories</para></summary>
    public class ReportingRoleAuthorizationObjectHistories : HistoryCollectionBase<ReportingRoleAuthorizationObjectHistory> {

        /// <summary>
        /// Creates each history entry through the root's factory for the collection's `Root` and
        /// `Parent`.
        /// </summary>
        protected override ReportingRoleAuthorizationObjectHistory CreateHistory() {
            return Root.Factory.CreateReportingRoleAuthorizationObjectHistory(Root, Parent);
        }
    }

    /// <summary>Repository History
    /// <para>Object's History</para></summary>
    public class ReportingReportVariableVarHistory : HistoryBase {

        /// <summary>
        /// Fields of one history row for a report variable value bound to an optional role or
        /// authorization.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDReportingReportVariable;
        private Guid m_IDRoleOrAuthorization;
        private string m_Content;

        internal ReportingReportVariableVarHistory(DataObjectBase Parent)
            : base(Parent) {
        }

        internal override void RefreshMember(System.Data.DataRow dr) {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDReportingReportVariable = DWConvertion.ToGuid(dr["IDReportingReportVariable"]);
            // A DBNull role/authorization column is stored as `Guid.Empty`, so `Guid.Empty` in
            // this record means no role or authorization was set.
            if (!(dr["IDRoleOrAuthorization"] is System.DBNull)) {
                m_IDRoleOrAuthorization = DWConvertion.ToGuid(dr["IDRoleOrAuthorization"]);
            }
            else {
                m_IDRoleOrAuthorization = Guid.Empty;
            }
            if (!(dr["Content"] is System.DBNull)) {
                m_Content = (string)dr["Content"];
            }
            else {
                m_Content = null;
            }
        }

        public Guid ID {
            get {
                if (!Loaded) GetMembers();
                return m_ID;
            }
        }
        public Guid IDReportingReportVariable {
            get {
                if (!Loaded) GetMembers();
                return m_IDReportingReportVariable;
            }
        }
        public Guid IDRoleOrAuthorization {
            get {
                if (!Loaded) GetMembers();
                return m_IDRoleOrAuthorization;
            }
        }
        public string Content {
            get {
                if (!Loaded) GetMembers();
                return m_Content;
            }
        }
    }

    /// <summary>Repository History
    /// <para>Object's History</para></summary>
    public class ReportingReportVariableHistory : HistoryBase {

        /// <summary>
        /// Fields of one history row describing a report variable: its report, name, optional
        /// description and integer persistency.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDReportingReport;
        private string m_Name;
        private string m_Description;
        private int m_Persistency;

        internal ReportingReportVariableHistory(DataObjectBase Parent)
            : base(Parent) {
        }

        internal override void RefreshMember(System.Data.DataRow dr) {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDReportingReport = DWConvertion.ToGuid(dr["IDReportingReport"]);
            // `Name` is treated as a required column: the direct cast throws on DBNull.
            m_Name = (string)dr["Name"];
            if (!(dr["Description"] is System.DBNull)) {
                m_Description = (string)dr["Description"];
            }
            else {
                m_Description = null;
            }
            // `Convert.ToInt32` accepts any numeric column type, but a 64-bit value outside the
            // Int32 range throws `OverflowException`.
            m_Persistency = global::System.Convert.ToInt32(dr["Persistency"]);
        }

        public Guid ID {
            get {
                if (!Loaded) GetMembers();
                return m_ID;
            }
        }
        public Guid IDReportingReport {
            get {
                if (!Loaded) GetMembers();
                return m_IDReportingReport;
            }
        }
        public string Name {
            get {
                if (!Loaded) GetMembers();
                return m_Name;
            }
        }
        public string Description {
            get {
                if (!Loaded) GetMembers();
                return m_Description;
            }
        }
        public int Persistency {
            get {
                if (!Loaded) GetMembers();
                return m_Persistency;
            }
        }
    }
    /// <summary>
    /// Link object assigning a permission on a report to an authorization object. `ObjectType()`
    /// and `ObjectName()` return `OBJECT_TYPE`, not `CLASSNAME`. It has no child collections and no
    /// lazy properties.
    /// </summary>
    public class ReportingReportUserPermission : DataObjectBase {

        internal const string CLASSNAME = "ReportingReportUserPermission";
        internal const string OBJECT_TYPE = "ReportingObjectUserPermission";
        internal const bool OBJECTGROUP_SSO = false;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDPERMISSION = "IDPermission";

        /// <summary>
        /// Cached `ObjectId`, built from `ID` on the first read of `Oid`.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
        private Guid m_ID;
        private Guid m_IDFolderReport;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDPermission;

        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDFolderReport { get { return MEMBER_IDFOLDERREPORT; } }
        public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
        public static string Property_IDPermission { get { return MEMBER_IDPERMISSION; } }

        /// <summary>
        /// Lists the four persisted column names that the load and update methods read and write.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection {
                MEMBER_ID,
                MEMBER_IDFOLDERREPORT,
                MEMBER_IDAUTHORIZATIONOBJECT,
                MEMBER_IDPERMISSION
            };
        }

        protected internal ReportingReportUserPermission(DataCollectionBase<ReportingReportUserPermission> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Identity is the `m_ID` Guid. `IdentificationName()` returns an empty string, and
        /// `MakeNameUnique()` returns false because this object has no name.
        /// </summary>
        public override Guid Identification() {
            return m_ID;
        }
        internal override void Identification(Guid ID) {
            this.m_ID = ID;
        }
        internal override string IdentificationColumn() {
            return MEMBER_ID;
        }
        internal override bool IsSsoMember() {
            return OBJECTGROUP_SSO;
        }
        internal override bool MultipleParentType() {
            return true;
        }
        public override string IdentificationName() {
            return "";
        }
        public override string ObjectType() {
            return OBJECT_TYPE;
        }
        public static string ObjectName() {
            return OBJECT_TYPE;
        }
        protected override void RefreshCollections() {
        }
        protected override bool MakeNameUnique() {
            return false;
        }
        /// <summary>
        /// Resets the three foreign keys to `Guid.Empty` after the base reset. `m_ID` is left
        /// untouched, so the object keeps its identity.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDFolderReport = Guid.Empty;
            m_IDAuthorizationObject = Guid.Empty;
            m_IDPermission = Guid.Empty;

        }
        internal override bool SupportLazyLoading() {
            return false;
        }
        /// <summary>
        /// Each column is converted to text first, then to a Guid through `DWConvertion.ToGuid`.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr) {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }
        /// <summary>
        /// Writes each field into the row array at its column's index. The table must contain all
        /// four columns, because `IndexOf` returns -1 for a missing one and the write then throws
        /// `IndexOutOfRangeException`.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = this.m_IDFolderReport;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = this.m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = this.m_IDPermission;
        }
        protected override void UpdateMemberFinished() {
        }
        /// <summary>
        /// No lazily loaded properties exist, matching `SupportLazyLoading()` returning false, so
        /// this does nothing in either branch.
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh) {
            if (IsValid) {
            }
        }
        protected override void FreeUnchangedLazyProperties(bool recursive) {
        }
        /// <summary>
        /// Having no child collections, this saves only the object itself, and only when it is
        /// valid and either checked out or new. It returns false only when `Update` reports
        /// failure; every other case returns true.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
            if (this.IsValid) {
                if (this.IsCheckedout || this.IsNew) {
                    if (!this.Update(throwException)) {
                        return false;
                    }
                }
            }
            return true;
        }
        public Guid ID {
            get {
                return m_ID;
            }
        }
        public ZalneZa.Common.ObjectId Oid
        {
            // Created on first access and reused for later reads of this instance.
            get { return _id ?? (_id = new ZalneZa.Common.ObjectId(ID)); }
        }
        /// <summary>
        /// A new history collection is created through the factory on every read of this property.
        /// </summary>
        public ReportingReportUserPermissionHistories History {
            get {
                ReportingReportUserPermissionHistories hist = Root().Factory.CreateReportingReportUserPermissionHistories(Root(), this);
                return hist;
            }
        }
        /// <summary>
        /// Exposes the `IDFolderReport` column. The internal setter assigns the field directly,
        /// skipping the `CanChange`, root check and `SetChanged` steps of the object setter.
        /// </summary>
        public Guid ReportingReportID {
            get {
                return m_IDFolderReport;
            }
            internal set {
                m_IDFolderReport = value;
            }
        }
        /// <summary>
        /// The getter throws `EmptyMemberPropertyException` when no report id is set. Otherwise it
        /// returns the cached object if the cache holds a `ReportingReport` under that id. Failing
        /// that, it loads a fresh collection filtered on the id and returns its entry. The setter
        /// accepts only a non-null report from the same `Root()`, and marks the object changed only
        /// when `CanChange(true)` allows the edit.
        /// </summary>
        public ReportingReport ReportingReport {
            get {
                if (!m_IDFolderReport.Equals(Guid.Empty)) {
                    ITreeBase obj = Root().Cache.GetObject(m_IDFolderReport);
                    if (obj is ReportingReport) {
                        return (ReportingReport)obj;
                    }
                    else {
                        ReportingReports col = Root().Factory.CreateReportingReports(null, this.IsReadOnly);
                        // The filter is `WC_PREFIX` followed by `ID='<GUID>'` with the Guid text
                        // upper-cased, which narrows the new collection to the one referenced
                        // report.
                        col.Init(WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
                        return col[m_IDFolderReport];
                    }
                }
                else {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingReport");
                }
            }
            set {
                // The member is refreshed first only when the root's `AllowSetterToRefreshMember`
                // flag is on.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true)) {
                    if (value != null) {
                        if (Root() == value.Root()) {
                            m_IDFolderReport = value.Identification();
                        }
                        else {
                            // The error carries both roots' `CosID` values, so objects from two
                            // repositories can never be linked.
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root,
                                ObjectType(),
                                Root().CosID, value.Root().CosID);
                        }
                    }
                    else {
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ReportingReport");
                    }
                    // This runs only after a successful assignment. When `CanChange` returns
                    // false, the setter leaves the field and change state untouched without
                    // throwing.
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Raw authorization-object id. Its internal setter bypasses change tracking.
        /// </summary>
        public Guid AuthorizationObjectID {
            get {
                return m_IDAuthorizationObject;
            }
            internal set {
                m_IDAuthorizationObject = value;
            }
        }
        /// <summary>
        /// Resolves through the cache, then through a collection filtered on the id. The getter
        /// throws when the id is `Guid.Empty`. The setter applies the same null and same-root rules
        /// as `ReportingReport`.
        /// </summary>
        public AuthorizationObject AuthorizationObject {
            get {
                if (!m_IDAuthorizationObject.Equals(Guid.Empty)) {
                    ITreeBase obj = Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (obj is AuthorizationObject) {
                        return (AuthorizationObject)obj;
                    }
                    else {
                        AuthorizationObjects col = Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                        col.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                        return col[m_IDAuthorizationObject];
                    }
                }
                else {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
                }
            }
            set {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true)) {
                    if (value != null) {
                        if (Root() == value.Root()) {
                            m_IDAuthorizationObject = value.Identification();
                        }
                        else {
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root,
                                ObjectType(),
                                Root().CosID, value.Root().CosID);
                        }
                    }
                    else {
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObject");
                    }
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Raw permission id. Its internal setter bypasses change tracking.
        /// </summary>
        public Guid PermissionID {
            get {
                return m_IDPermission;
            }
            internal set {
                m_IDPermission = value;
            }
        }
        /// <summary>
        /// Same resolution as the other references: cache hit if it holds a `Permission`, otherwise
        /// a filtered `Permissions` collection. An empty id throws `EmptyMemberPropertyException`.
        /// </summary>
        public Permission Permission {
            get {
                if (!m_IDPermission.Equals(Guid.Empty)) {
                    ITreeBase obj = Root().Cache.GetObject(m_IDPermission);
                    if (obj is Permission) {
                        return (Permission)obj;
                    }
                    else {
                        Permissions col = Root().Factory.CreatePermissions(null, this.IsReadOnly);
                        col.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                        return col[m_IDPermission];
                    }
                }
                else {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
                }
            }
            // The setter rejects null and objects from another root, and calls `SetChanged` only
            // after storing the new id.
            set {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true)) {
                    if (value != null) {
                        if (Root() == value.Root()) {
                            m_IDPermission = value.Identification();
                        }
                        else {
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root,
                                ObjectType(),
                                Root().CosID, value.Root().CosID);
                        }
                    }
                    else {
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Permission");
                    }
                    SetChanged();
                }
            }
        }
    }

    /// <summary>Repository Object's Collection
    /// <para></para></summary>
    public class ReportingReportPrints : DataCollectionBase<ReportingReportPrint> {

        protected internal ReportingReportPrints(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns deleted members, from `TrashCan` when it holds any and otherwise from a logged
        /// `Refresh(true)`. An empty result is returned as null.
        /// </summary>
        public ReportingReportPrints RummageTrashcan() {
            CheckTimeStamp();
            OnAccess();

            ReportingReportPrints col = new ReportingReportPrints(null, true);
            
            col.IsTrash = true;
            col.Root(this.Root());
            col.WhereClause = WhereClause;

            foreach (KeyValuePair<Guid, ReportingReportPrint> kvp in TrashCan) {
                if (kvp.Value != null) {
                    col.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
                }
            }

            if (col.Count == 0) {
                try {
                    col.Refresh(true);
                    foreach (ReportingReportPrint obj in col) {
                        TrashCan[obj.Identification()] = obj;
                    }
                }
                catch (Exception ex) {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, (string)null);
                }
            }

            if (col.Count == 0) return null;

            return col;
        }
        public override string ObjectType() {
            return "ReportingReportPrint";
        }
        internal override string IdentificationColumn() {
            return "ID";
        }
        internal override bool IsSsoMember() {
            return false;
        }
        internal override bool MultipleParentType() {
            return true;
        }
        internal override bool CheckoutEnabled() {
            return true;
        }
        /// <summary>
        /// Internal access to the owning object, so code outside the class can see which folder
        /// print or report owns the collection.
        /// </summary>
        internal DataObjectBase Parent {
            get {
                return ParentObject;
            }
        }
        protected internal override ReportingReportPrint CreateMember(System.Data.DataRow dr) {
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            ReportingReportPrint obj = Root().Factory.CreateReportingReportPrint(id, this, IsReadOnly);
            if (obj != null && !obj.IsValid && !obj.IsCheckedout) {
                obj.Refresh(dr);
            }

            try {
                // A missing or DBNull `StampStatus` throws inside the try and is swallowed,
                // leaving that member without `InitStatus` and `PostInitialize`.
                ServerAPI.Database.EObjectStatus objectStatus = (ServerAPI.Database.EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);

                obj.InitStatus(objectStatus, false);
                obj.PostInitialize();

            }
            catch (Exception) {
            }

            return obj;
        }
        public ReportingReportPrint Add() {
            return Add(Guid.NewGuid());
        }
        /// <summary>
        /// Creates an `Inserted` print and, before `PostInitialize`, points it back at the owning
        /// `ReportingFolderPrint` or `ReportingReport`. The two type checks are independent. A
        /// parent of any other type, or no parent, leaves both references unset.
        /// </summary>
        public ReportingReportPrint Add(Guid id) {
            OnAccess();
            ReportingReportPrint res = null;
            if (!IsReadOnly) {
                ReportingReportPrint obj = Root().Factory.CreateReportingReportPrint(id, this, IsReadOnly);
                if (obj != null) {
                    obj.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
                    // The back-reference is assigned through the public property setter, so its
                    // null and same-root checks apply to the parent as well.
                    if (ParentObject is ReportingFolderPrint) {
                        obj.ReportingFolderPrint = (ReportingFolderPrint)ParentObject;
                    }
                    if (ParentObject is ReportingReport) {
                        obj.ReportingReport = (ReportingReport)ParentObject;
                    }
                    obj.PostInitialize();
                    AddMemberToCollection(obj);
                    res = obj;
                }
            }
            else {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return res;
        }
    }
}
