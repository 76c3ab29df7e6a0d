namespace AlnoLix.Tree
{
    using ZalneZa.Common;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Data;
    using System.Windows.Forms;

// ReportingReportVariableVar: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    public class ReportingReportVariableVar : DataObjectBase
    {
        private ObjectId _id;
        internal const string CLASSNAME = "ReportingReportVariableVar";
        private string m_Content;
        private System.Guid m_ID;
        private System.Guid m_IDReportingReportVariable;
        private System.Guid m_IDRoleOrAuthorization;
        internal const string MEMBER_CONTENT = "Content";
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDREPORTINGREPORTVARIABLE = "IDReportingReportVariable";
        internal const string MEMBER_IDROLEORAUTHORIZATION = "IDRoleOrAuthorization";
        internal const string OBJECT_TYPE = "ReportingReportVariableVar";
        internal const bool OBJECTGROUP_SSO = false;
        private bool m_Changed_Content;
        private bool m_Lazy_Content;

        protected internal ReportingReportVariableVar(DataCollectionBase<ReportingReportVariableVar> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // Only loaded, unmodified content is dropped; a pending edit must survive until it is
            // saved.
            if (this.m_Lazy_Content && !this.m_Changed_Content)
            {
                this.m_Lazy_Content = false;
                this.m_Content = null;
            }
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Content is lazy, so it must be loaded before the row is built; otherwise an unloaded
            // null Content would overwrite the stored value.
            if (!base.LazyLoaded())
            {
                base.LoadLazyProperties(true);
            }
            arr[dt.Columns.IndexOf("ID")] = this.m_ID;
            arr[dt.Columns.IndexOf("IDReportingReportVariable")] = this.m_IDReportingReportVariable;
            // An empty GUID means "no role or authorization" and is written as NULL, mirroring
            // RefreshMember, which reads NULL back as Guid.Empty.
            if (this.m_IDRoleOrAuthorization == Guid.Empty)
            {
                arr[dt.Columns.IndexOf("IDRoleOrAuthorization")] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf("IDRoleOrAuthorization")] = this.m_IDRoleOrAuthorization;
            }
            arr[dt.Columns.IndexOf("Content")] = this.m_Content;
        }

        /// <summary>
        /// Clearing the flag after a save lets FreeUnchangedLazyProperties release the content
        /// again.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            this.m_Changed_Content = false;
        }

        /// <summary>
        /// Writes Content straight to the database without checkout, change tracking or SetChanged.
        /// It returns true only when the statement ran; any exception is swallowed and reported as
        /// false, and the in-memory value keeps the new content either way.
        /// </summary>
        public bool SetContentWithoutCheckout(string content)
        {
            // A null argument is stored as an empty string, so this path never leaves Content
            // null, unlike the Content setter.
            if (content != null)
            {
                m_Content = content;
            }
            else
            {
                m_Content = string.Empty;
            }
            // A new object has no row yet, so nothing is written and false is returned; the
            // content stays set in memory and is saved by the normal insert.
            if (!base.IsNew)
            {
                // The update addresses the row by this object's ID, which is why the column is
                // the table's key IDRepVarVal rather than the variable reference IDRepVar. Single
                // quotes in the content are doubled so a value like O'Brien becomes O''Brien
                // inside the literal, and the GUID is upper-cased to match how the other queries
                // in this file format IDs.
                string command = string.Format("UPDATE coRepVarVal SET Content='{0}' WHERE IDRepVarVal='{1}'", this.m_Content.Replace("'", "''"), this.m_ID.ToString().ToUpper());
                try
                {
                    ((ISqlExec)this.Root().Data).ExecuteNonQuery(command);
                    return true;
                }
                catch (Exception)
                {
                }
            }
            // Reached for new objects and for failed statements alike, so callers cannot tell the
            // two cases apart from the result.
            return false;
        }

        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            System.Collections.Specialized.StringCollection strings = new System.Collections.Specialized.StringCollection {
                "ID",
                "IDReportingReportVariable",
                "IDRoleOrAuthorization",
                "Content"
            };
            return strings;
        }

        public override System.Guid Identification()
        {
            return this.m_ID;
        }

        internal override void Identification(System.Guid ID)
        {
            this.m_ID = ID;
        }

        public override string IdentificationName()
        {
            return "";
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        internal override bool IsSsoMember()
        {
            return false;
        }

        public override string ObjectType()
        {
            return "ReportingReportVariableVar";
        }

        public static string ObjectName()
        {
            return "ReportingReportVariableVar";
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDReportingReportVariable = System.Guid.Empty;
            this.m_IDRoleOrAuthorization = System.Guid.Empty;
            this.m_Content = null;
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Content is not read here; it is filled by LoadLazy on first access.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"].ToString());
            this.m_IDReportingReportVariable = DWConvertion.ToGuid(dr["IDReportingReportVariable"].ToString());
            // A NULL role column marks the default value for the variable (see IsDefault), so it
            // maps to Guid.Empty rather than failing conversion.
            if (!(dr["IDRoleOrAuthorization"] is DBNull))
            {
                this.m_IDRoleOrAuthorization = DWConvertion.ToGuid(dr["IDRoleOrAuthorization"].ToString());
            }
            else
            {
                this.m_IDRoleOrAuthorization = Guid.Empty;
            }
        }

        protected override void RefreshCollections()
        {
        }

        internal override bool SupportLazyLoading()
        {
            return true;
        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            // Loads when content was never loaded, or when a refresh is forced; a loaded value is
            // otherwise kept, including one edited in memory.
            if (base.IsValid && (!this.m_Lazy_Content || (this.m_Lazy_Content && (refresh != false))))
            {
                if (!(dr["Content"] is DBNull))
                {
                    this.m_Content = (string)dr["Content"];
                }
                else
                {
                    this.m_Content = null;
                }
                m_Lazy_Content = true;
                m_Changed_Content = false;
            }
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (base.IsValid && (base.IsCheckedout || base.IsNew))
            {
                return this.Update(throwException);
            }
            return true;
        }

        public System.Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }

        public ObjectId Oid
        {
            get
            {
                if (this._id == null)
                {
                    _id = new ObjectId(this.m_ID);
                }
                return this._id;
            }
        }

        public static string Property_Content
        {
            get
            {
                return "Content";
            }
        }

        public static string Property_ID
        {
            get
            {
                return "ID";
            }
        }

        public static string Property_IDReportingReportVariable
        {
            get
            {
                return "IDReportingReportVariable";
            }
        }

        public static string Property_IDRoleOrAuthorization
        {
            get
            {
                return "IDRoleOrAuthorization";
            }
        }

        public string Content
        {
            get
            {
                base.OnAccess();
                // Loads only if neither this field nor the object as a whole has been lazily
                // loaded yet.
                if (!this.m_Lazy_Content && !base.LazyLoaded())
                {
                    base.LoadLazyProperties(true);
                }
                return this.m_Content;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Content = value;
                    // Marking content as loaded keeps a later lazy load from replacing the value
                    // just set.
                    this.m_Lazy_Content = true;
                    m_Changed_Content = true;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// AuthorizationObject, ReportingRole and ProjectRole all read and write the same ID field,
        /// so setting one replaces whichever the others pointed to. The getter returns null when
        /// the ID belongs to a different kind of object.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                if (this.m_IDRoleOrAuthorization != System.Guid.Empty)
                {
                    // The cache is checked first; a database lookup runs only when the object is
                    // not already in memory.
                    ITreeBase item = this.Root().Cache.GetObject(this.m_IDRoleOrAuthorization);
                    if (item is AuthorizationObject)
                    {
                        return (AuthorizationObject)item;
                    }
                    AuthorizationObjects objects = this.Root().Factory.CreateAuthorizationObjects(null, base.IsReadOnly);
                    objects.Init(WC_PREFIX + "ID='" + this.m_IDRoleOrAuthorization.ToString().ToUpper() + "'");
                    if (objects.Count > 0)
                    {
                        return objects[this.m_IDRoleOrAuthorization];
                    }
                }
                return null;
            }
            set
            {
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // An object from another root cannot be referenced, so the reference is
                        // cleared instead of throwing; note that these setters do not call
                        // SetChanged.
                        if (Root() == value.Root())
                        {
                            this.m_IDRoleOrAuthorization = value.Identification();
                        }
                        else
                        {
                            this.m_IDRoleOrAuthorization = System.Guid.Empty;
                        }
                    }
                    else
                    {
                        this.m_IDRoleOrAuthorization = System.Guid.Empty;
                    }
                }
            }
        }

        public ReportingRole ReportingRole
        {
            get
            {
                if (this.m_IDRoleOrAuthorization != System.Guid.Empty)
                {
                    ITreeBase item = this.Root().Cache.GetObject(this.m_IDRoleOrAuthorization);
                    if (item is ReportingRole)
                    {
                        return (ReportingRole)item;
                    }
                    ReportingRoles objects = this.Root().Factory.CreateReportingRoles(null, base.IsReadOnly);
                    objects.Init(WC_PREFIX + "ID='" + this.m_IDRoleOrAuthorization.ToString().ToUpper() + "'");
                    if (objects.Count > 0)
                    {
                        return ((DataCollectionBase<ReportingRole>)objects)[this.m_IDRoleOrAuthorization];
                    }
                }
                return null;
            }
            set
            {
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            this.m_IDRoleOrAuthorization = value.Identification();
                        }
                        else
                        {
                            this.m_IDRoleOrAuthorization = System.Guid.Empty;
                        }
                    }
                    else
                    {
                        this.m_IDRoleOrAuthorization = System.Guid.Empty;
                    }
                }
            }
        }

        public ProjectRole ProjectRole
        {
            get
            {
                if (this.m_IDRoleOrAuthorization != System.Guid.Empty)
                {
                    ITreeBase item = this.Root().Cache.GetObject(this.m_IDRoleOrAuthorization);
                    if (item is ProjectRole)
                    {
                        return (ProjectRole)item;
                    }
                    ProjectRoles objects = this.Root().Factory.CreateProjectRoles(null, base.IsReadOnly);
                    objects.Init(WC_PREFIX + "ID='" + this.m_IDRoleOrAuthorization.ToString().ToUpper() + "'");
                    if (objects.Count > 0)
                    {
                        return objects[this.m_IDRoleOrAuthorization];
                    }
                }
                return null;
            }
            set
            {
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            this.m_IDRoleOrAuthorization = value.Identification();
                        }
                        else
                        {
                            this.m_IDRoleOrAuthorization = System.Guid.Empty;
                        }
                    }
                    else
                    {
                        this.m_IDRoleOrAuthorization = System.Guid.Empty;
                    }
                }
            }
        }

        public ReportingReportVariable ReportingReportVariable
        {
            get
            {
                if (this.m_IDReportingReportVariable != System.Guid.Empty)
                {
                    ITreeBase item = this.Root().Cache.GetObject(this.m_IDReportingReportVariable);
                    if (item is ReportingReportVariable)
                    {
                        return (ReportingReportVariable)item;
                    }
                    ReportingReportVariables variables = this.Root().Factory.CreateReportingReportVariables(null, base.IsReadOnly);
                    variables.Init(WC_PREFIX + "ID='" + this.m_IDReportingReportVariable.ToString().ToUpper() + "'");
                    // No Count check here, unlike the role getters; the result depends on how the
                    // collection indexer treats a missing ID.
                    return variables[this.m_IDReportingReportVariable];
                }
                // The variable reference is required, so an empty ID is treated as an error rather
                // than returning null.
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingReportVariable");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Unlike the role setters, a reference across roots throws, and null is
                        // rejected rather than cleared.
                        if (Root() != value.Root())
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                        this.m_IDReportingReportVariable = value.Identification();
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ReportingReportVariable");
                    }
                    SetChanged();
                }
            }
        }

        public ReportingReportVariableVarHistories History
        {
            get
            {
                ReportingReportVariableVarHistories histories = this.Root().Factory.CreateReportingReportVariableVarHistories(this.Root(), this);
                return histories;
            }
        }

        /// <summary>
        /// True when no role or authorization is set, that is, the value applies to everyone by
        /// default.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                return (this.m_IDRoleOrAuthorization == System.Guid.Empty);
            }
        }

        public System.Guid ReportingReportVariableID
        {
            get
            {
                return this.m_IDReportingReportVariable;
            }
            // Internal setter bypasses CanChange and SetChanged, so it is for setup by the
            // framework, not for edits.
            internal set
            {
                this.m_IDReportingReportVariable = value;
            }
        }
    }
#endif

    public class ReportingReportUserPermissions : DataCollectionBase<ReportingReportUserPermission>
    {
        protected internal ReportingReportUserPermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Builds a member from a row, reusing the factory instance and refreshing it only when it
        /// is neither valid nor checked out, so local checked-out edits are not overwritten.
        /// </summary>
        protected internal override ReportingReportUserPermission CreateMember(System.Data.DataRow dr)
        {
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
            ReportingReportUserPermission member = this.Root().Factory.CreateReportingReportUserPermission(id, this, base.IsReadOnly);
            if ((member != null) && (!member.IsValid && !member.IsCheckedout))
            {
                member.Refresh(dr);
            }
            // If StampStatus is missing or not numeric, the status and PostInitialize steps are
            // skipped silently and the member is returned as is.
            try
            {
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                member.InitStatus(status, false);
                member.PostInitialize();
                return member;
            }
            catch (Exception)
            {
            }
            return member;
        }

        public ReportingReportUserPermission Add()
        {
            return this.Add(System.Guid.NewGuid());
        }

        /// <summary>
        /// Throws on a read-only collection. The new member is marked Inserted, linked to the
        /// parent report when the parent is one, and only then added to the collection.
        /// </summary>
        public ReportingReportUserPermission Add(System.Guid id)
        {
            base.OnAccess();
            ReportingReportUserPermission member = null;
            if (!base.IsReadOnly)
            {
                ReportingReportUserPermission permission2 = this.Root().Factory.CreateReportingReportUserPermission(id, this, base.IsReadOnly);
                if (permission2 != null)
                {
                    permission2.InitStatus(EObjectStatus.Inserted, true);
                    if (ParentObject is ReportingReport)
                    {
                        permission2.ReportingReport = (ReportingReport)ParentObject;
                    }
                    permission2.PostInitialize();
                    AddMemberToCollection(permission2);
                    member = permission2;
                }
                return member;
            }
            throw new CollectionIsReadOnlyException(this.ObjectType());
        }

        public override string ObjectType()
        {
            return "ReportingObjectUserPermission";
        }

        /// <summary>
        /// Returns deleted permissions as a read-only trash collection, or null when none exist.
        /// In-memory trash is used first; the database is read only if that is empty, and the
        /// results are cached back into TrashCan.
        /// </summary>
        public ReportingReportUserPermissions RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            ReportingReportUserPermissions permissions = new ReportingReportUserPermissions(null, true);
            permissions.IsTrash = true;
            permissions.Root(Root());
            // The trash query reuses this collection's filter so only entries for the same parent
            // are found.
            permissions.WhereClause = WhereClause;
            foreach (System.Collections.Generic.KeyValuePair<System.Guid, ReportingReportUserPermission> pair in TrashCan)
            {
                if (pair.Value != null)
                {
                    permissions.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
                }
            }
            if (permissions.Count == 0)
            {
                try
                {
                    permissions.Refresh(true);
                    foreach (ReportingReportUserPermission permission2 in permissions)
                    {
                        TrashCan[permission2.Identification()] = permission2;
                    }
                }
                catch (Exception exception)
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(base.GetType(), exception);
                }
            }
            if (permissions.Count == 0)
            {
                return null;
            }
            return permissions;
        }

        internal override bool CheckoutEnabled()
        {
            return true;
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        internal override bool IsSsoMember()
        {
            return false;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }
    }

// ReportingReportRoleSettingHistory: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    public class ReportingReportRoleSettingHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDFolderReport;
        private System.Guid m_IDReportingRole;
        private System.Guid m_IDSetting;
        private string m_Value;

        internal ReportingReportRoleSettingHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        /// <summary>
        /// History rows are converted directly from column values; only Value may be NULL.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
            this.m_IDReportingRole = DWConvertion.ToGuid(dr["IDReportingRole"]);
            this.m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
            if (!(dr["Value"] is DBNull))
            {
                this.m_Value = (string)dr["Value"];
            }
            else
            {
                this.m_Value = null;
            }
        }

        /// <summary>
        /// Each history getter loads the row on first use, so reading any property can trigger a
        /// database query.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_ID;
            }
        }

        public System.Guid IDFolderReport
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDFolderReport;
            }
        }

        public System.Guid IDReportingRole
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDReportingRole;
            }
        }

        public System.Guid IDSetting
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDSetting;
            }
        }

        public string Value
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_Value;
            }
        }
    }
#endif

    public class ReportingReportRolePermissions : DataCollectionBase<ReportingReportRolePermission>
    {
        protected internal ReportingReportRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Same row handling as the user permission collection: refresh only untouched members and
        /// ignore a bad StampStatus.
        /// </summary>
        protected internal override ReportingReportRolePermission CreateMember(System.Data.DataRow dr)
        {
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
            ReportingReportRolePermission member = this.Root().Factory.CreateReportingReportRolePermission(id, this, base.IsReadOnly);
            if ((member != null) && (!member.IsValid && !member.IsCheckedout))
            {
                member.Refresh(dr);
            }
            try
            {
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                member.InitStatus(status, false);
                member.PostInitialize();
                return member;
            }
            catch (Exception)
            {
            }
            return member;
        }

        public ReportingReportRolePermission Add()
        {
            return this.Add(System.Guid.NewGuid());
        }

        public ReportingReportRolePermission Add(System.Guid id)
        {
            base.OnAccess();
            ReportingReportRolePermission member = null;
            if (!base.IsReadOnly)
            {
                ReportingReportRolePermission permission2 = this.Root().Factory.CreateReportingReportRolePermission(id, this, base.IsReadOnly);
                if (permission2 != null)
                {
                    permission2.InitStatus(EObjectStatus.Inserted, true);
                    if (ParentObject is ReportingReport)
                    {
                        permission2.ReportingReport = (ReportingReport)ParentObject;
                    }
                    permission2.PostInitialize();
                    AddMemberToCollection(permission2);
                    member = permission2;
                }
                return member;
            }
            throw new CollectionIsReadOnlyException(this.ObjectType());
        }

        public override string ObjectType()
        {
            return "ReportingObjectRolePermission";
        }

        /// <summary>
        /// Same trash lookup as for user permissions: memory first, then the database, null when
        /// empty.
        /// </summary>
        public ReportingReportRolePermissions RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            ReportingReportRolePermissions permissions = new ReportingReportRolePermissions(null, true);
            permissions.IsTrash = true;
            permissions.Root(Root());
            permissions.WhereClause = WhereClause;
            foreach (System.Collections.Generic.KeyValuePair<System.Guid, ReportingReportRolePermission> pair in TrashCan)
            {
                if (pair.Value != null)
                {
                    permissions.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
                }
            }
            if (permissions.Count == 0)
            {
                try
                {
                    permissions.Refresh(true);
                    foreach (ReportingReportRolePermission permission2 in permissions)
                    {
                        TrashCan[permission2.Identification()] = permission2;
                    }
                }
                catch (Exception exception)
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(base.GetType(), exception);
                }
            }
            if (permissions.Count == 0)
            {
                return null;
            }
            return permissions;
        }

        internal override bool CheckoutEnabled()
        {
            return true;
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        internal override bool IsSsoMember()
        {
            return false;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }
    }

// ReportingPOVHistories: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    /// <summary>
    /// Each history collection only supplies the factory call that builds one history entry for its
    /// parent.
    /// </summary>
    public class ReportingPOVHistories : HistoryCollectionBase<ReportingPOVHistory>
    {
        protected override ReportingPOVHistory CreateHistory()
        {
            return Root.Factory.CreateReportingPOVHistory(Root, Parent);
        }
    }
#endif

// ReportingFolderRoleSetting: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    public class ReportingFolderRoleSetting : DataObjectBase
    {
        private ObjectId _id;
        internal const string CLASSNAME = "ReportingFolderRoleSetting";
        private System.Guid m_ID;
        private System.Guid m_IDFolderReport;
        private System.Guid m_IDReportingRole;
        private System.Guid m_IDSetting;
        private string m_Value;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        internal const string MEMBER_IDREPORTINGROLE = "IDReportingRole";
        internal const string MEMBER_IDSETTING = "IDSetting";
        internal const string MEMBER_VALUE = "Value";
        internal const string OBJECT_TYPE = "ReportingObjectRoleSetting";
        internal const bool OBJECTGROUP_SSO = false;

        protected internal ReportingFolderRoleSetting(DataCollectionBase<ReportingFolderRoleSetting> Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// All columns are written as they are; unlike the variable value class, empty GUIDs are
        /// not turned into NULL here.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf("ID")] = this.m_ID;
            arr[dt.Columns.IndexOf("IDFolderReport")] = this.m_IDFolderReport;
            arr[dt.Columns.IndexOf("IDReportingRole")] = this.m_IDReportingRole;
            arr[dt.Columns.IndexOf("IDSetting")] = this.m_IDSetting;
            arr[dt.Columns.IndexOf("Value")] = this.m_Value;
        }

        protected override void UpdateMemberFinished()
        {
        }

        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            System.Collections.Specialized.StringCollection strings = new System.Collections.Specialized.StringCollection {
                "ID",
                "IDFolderReport",
                "IDReportingRole",
                "IDSetting",
                "Value"
            };
            return strings;
        }

        public override Guid Identification()
        {
            return this.m_ID;
        }

        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }

        public override string IdentificationName()
        {
            return "";
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        internal override bool IsSsoMember()
        {
            return false;
        }

        public override string ObjectType()
        {
            return "ReportingObjectRoleSetting";
        }

        public static string ObjectName()
        {
            return "ReportingObjectRoleSetting";
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDFolderReport = Guid.Empty;
            this.m_IDReportingRole = Guid.Empty;
            this.m_IDSetting = Guid.Empty;
            this.m_Value = null;
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"].ToString());
            this.m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"].ToString());
            this.m_IDReportingRole = DWConvertion.ToGuid(dr["IDReportingRole"].ToString());
            this.m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"].ToString());
            if (!(dr["Value"] is DBNull))
            {
                this.m_Value = (string)dr["Value"];
            }
            else
            {
                this.m_Value = null;
            }
        }

        protected override void RefreshCollections()
        {
        }

        /// <summary>
        /// No lazy fields, so LoadLazy has nothing to load and every column is read in
        /// RefreshMember.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (base.IsValid)
            {
            }
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (base.IsValid && (base.IsCheckedout || base.IsNew))
            {
                return this.Update(throwException);
            }
            return true;
        }

        public Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }

        public ObjectId Oid
        {
            get
            {
                if (this._id == null)
                {
                    this._id = new ObjectId(this.m_ID);
                }
                return this._id;
            }
        }

        public static string Property_ID
        {
            get
            {
                return "ID";
            }
        }

        public static string Property_IDFolderReport
        {
            get
            {
                return "IDFolderReport";
            }
        }

        public static string Property_IDReportingRole
        {
            get
            {
                return "IDReportingRole";
            }
        }

        public static string Property_IDSetting
        {
            get
            {
                return "IDSetting";
            }
        }

        public static string Property_Value
        {
            get
            {
                return "Value";
            }
        }

        public ReportingFolderRoleSettingHistories History
        {
            get
            {
                ReportingFolderRoleSettingHistories histories = this.Root().Factory.CreateReportingFolderRoleSettingHistories(this.Root(), this);
                return histories;
            }
        }

        public Guid IDFolderReport
        {
            get
            {
                this.OnAccess();
                return this.m_IDFolderReport;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_IDFolderReport = value;
                    // Moving to another folder also moves the setting into that folder's
                    // collection so it is saved under the right parent. FolderReport is read after
                    // the ID changes, so it already points at the new folder.
                    if ((this.FolderReport != null) && !this.Parent.Equals(this.FolderReport.ReportingFolderRoleSettings))
                    {
                        ZalneZa.Common.Application.ApplicationContext.Log.Debug(base.GetType(), 0x65, "ReportingFolderRoleSetting {0} is changing Parent to {1}", new object[] { this.Identification(), this.FolderReport.Identification() });
                        this.Parent = this.FolderReport.ReportingFolderRoleSettings;
                    }
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns null when no folder is set; there is no Count check before the indexer.
        /// </summary>
        public ReportingFolder FolderReport
        {
            get
            {
                if (this.m_IDFolderReport != Guid.Empty)
                {
                    ITreeBase item = Root().Cache.GetObject(m_IDFolderReport);
                    if (item is ReportingFolder)
                    {
                        return (ReportingFolder)item;
                    }
                    ReportingFolders objects = Root().Factory.CreateReportingFolders(null, this.IsReadOnly);
                    objects.Init(WC_PREFIX + "ID='" + this.m_IDFolderReport.ToString().ToUpper() + "'");
                    return objects[this.m_IDFolderReport];
                }
                return null;
            }
        }

        public Guid ReportingRoleID
        {
            get
            {
                return this.m_IDReportingRole;
            }
            // Internal setters skip CanChange and SetChanged.
            internal set
            {
                this.m_IDReportingRole = value;
            }
        }

        public ReportingRole ReportingRole
        {
            get
            {
                this.OnAccess();
                if (this.m_IDReportingRole != Guid.Empty)
                {
                    ITreeBase item = Root().Cache.GetObject(m_IDReportingRole);
                    if (item is ReportingRole)
                    {
                        return (ReportingRole)item;
                    }
                    ReportingRoles objects = Root().Factory.CreateReportingRoles(null, this.IsReadOnly);
                    objects.Init(WC_PREFIX + "ID='" + this.m_IDReportingRole.ToString().ToUpper() + "'");
                    return ((DataCollectionBase<ReportingRole>)objects)[this.m_IDReportingRole];
                }
                // A role is required for a folder setting, so an empty ID throws.
                throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ReportingRole");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Cross-root references throw and null is rejected, keeping the required
                        // role and setting IDs non-empty once set through these setters.
                        if (Root() != value.Root())
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                        m_IDReportingRole = value.Identification();
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ReportingRole");
                    }
                    SetChanged();
                }
            }
        }

        public System.Guid SettingID
        {
            get
            {
                return this.m_IDSetting;
            }
            internal set
            {
                this.m_IDSetting = value;
            }
        }

        public AlnoLix.Tree.Setting Setting
        {
            get
            {
                this.OnAccess();
                if (this.m_IDSetting != System.Guid.Empty)
                {
                    ZalneZa.Common.ITreeBase item = this.Root().Cache.GetObject(this.m_IDSetting);
                    if (item is AlnoLix.Tree.Setting)
                    {
                        return (AlnoLix.Tree.Setting)item;
                    }
                    AlnoLix.Tree.Settings objects = this.Root().Factory.CreateSettings(null, base.IsReadOnly);
                    objects.Init(WC_PREFIX + "ID='" + this.m_IDSetting.ToString().ToUpper() + "'");
                    return objects[this.m_IDSetting];
                }
                throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Setting");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() != value.Root())
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                        m_IDSetting = value.Identification();
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("Setting");
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Value may be null; it is stored as given and written as is on update.
        /// </summary>
        public string Value
        {
            get
            {
                OnAccess();
                return m_Value;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Value = value;
                    SetChanged();
                }
            }
        }
    }
#endif

// ProjectVariableValueHistories: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    public class ProjectVariableValueHistories : HistoryCollectionBase<ProjectVariableValueHistory>
    {
        protected override ProjectVariableValueHistory CreateHistory()
        {
            return Root.Factory.CreateProjectVariableValueHistory(Root, Parent);
        }
    }
#endif

// ProjectUserSettingHistories: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
    public class ProjectUserSettingHistories : HistoryCollectionBase<ProjectUserSettingHistory>
    {
        protected override ProjectUserSettingHistory CreateHistory()
        {
            return Root.Factory.CreateProjectUserSettingHistory(Root, Parent);
        }
    }
#endif
}
