/*
 * Maps rows of role, role-permission and booking-store tables onto tree objects and back, and
 * exposes read-only history records for some of them. The data objects fill their fields from a
 * DataRow in RefreshMember and write them into a row array by column name in UpdateMember. They
 * hold links to other objects only as Guids, which the reference properties resolve through the
 * root's cache or, failing that, through a collection initialised with a one-ID filter. Child
 * collections are built on first read, filtered on the owner's ID, and then take part in
 * RefreshCollections, FreeUnchangedLazyProperties and UpdateWithChildCollections, which writes the
 * owner's row before its children. History items fill their fields through GetMembers on the first
 * property read while the base is not Loaded, and the history collections create those items
 * through the root's factory.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.Data;
    using AlnoLix.Tools;
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.ServiceProcess;

    /// <summary>
    /// One history record of a link between a registered application and a role permission, holding
    /// only the three Guid columns of the row; its values are read-only and are set by
    /// RefreshMember.
    /// </summary>
    public class ApplicationPlanningRegisterredRolePermissionHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDRegisterredApplication;
        private Guid m_IDRolePerm;

        internal ApplicationPlanningRegisterredRolePermissionHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            // Columns go to DWConvertion.ToGuid as raw cell objects, whereas the live
            // ApplicationPlanningRegisterredRolePermission passes ToString() of the same columns.
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDRolePerm = DWConvertion.ToGuid(dr["IDRolePerm"]);
            this.m_IDRegisterredApplication = DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
        }

        public Guid ID
        {
            get
            {
                // While base.Loaded is false, each read calls GetMembers before returning the
                // field, so the field is only meaningful after that call; once Loaded is true, the
                // stored value is returned without another load.
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDRegisterredApplication
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDRegisterredApplication;
            }
        }

        public Guid IDRolePerm
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDRolePerm;
            }
        }
    }

    /// <summary>
    /// Link object joining a registered application to a role permission. It stores both ends as
    /// Guids and has no child collections, so refresh, unload and save all act on its own row only.
    /// </summary>
    public class ApplicationPlanningRegisterredRolePermission : AlnoLix.Tree.DataObjectBase
    {
        /// <summary>
        /// CLASSNAME differs from OBJECT_TYPE; ObjectType and ObjectName both return the
        /// OBJECT_TYPE text, not CLASSNAME.
        /// </summary>
        internal const string CLASSNAME = "ApplicationPlanningRegisterredRolePermission";
        /// <summary>
        /// Holds the ObjectId that the Oid getter builds from m_ID on its first read; it is not
        /// rebuilt afterwards.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";
        internal const string MEMBER_IDROLEPERM = "IDRolePerm";
        internal const string OBJECT_TYPE = "RegisterredModelRolePermission";
        internal const bool OBJECTGROUP_SSO = false;
        private Guid m_ID;
        private Guid m_IDRegisterredApplication;
        private Guid m_IDRolePerm;

        protected internal ApplicationPlanningRegisterredRolePermission(AlnoLix.Tree.DataCollectionBase<ApplicationPlanningRegisterredRolePermission> Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        internal override StringCollection DataMembers()
        {
            // Lists the mapped columns in the order RefreshMember reads them; each call returns a
            // new StringCollection, so callers may change it without affecting this object.
            return new StringCollection { "ID", "IDRolePerm", "IDRegisterredApplication" };
        }

        public override Guid Identification()
        {
            return this.m_ID;
        }

        /// <summary>
        /// Sets the identity Guid directly, without SetChanged; an Oid that has already been built
        /// keeps the old Guid.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        public override string IdentificationName()
        {
            // This link type has no display name, so an empty string is returned instead of a name
            // lookup.
            return "";
        }

        internal override bool IsSsoMember()
        {
            return false;
        }

        /// <summary>
        /// After base.Clear, both reference Guids are reset to Guid.Empty, so the
        /// ApplicationPlanningRolePermission and RegisterredApplication getters throw
        /// EmptyMemberPropertyException until new links are set; m_ID is not touched here.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDRolePerm = Guid.Empty;
            this.m_IDRegisterredApplication = Guid.Empty;
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        public static string ObjectName()
        {
            return "RegisterredModelRolePermission";
        }

        public override string ObjectType()
        {
            return "RegisterredModelRolePermission";
        }

        /// <summary>
        /// There are no child collections on this type, so there is nothing to force-refresh.
        /// </summary>
        protected override void RefreshCollections()
        {
        }

        /// <summary>
        /// Each Guid column is turned into a string before DWConvertion.ToGuid. The columns are
        /// read by name, so their order in the row does not matter.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"].ToString());
            this.m_IDRolePerm = DWConvertion.ToGuid(dr["IDRolePerm"].ToString());
            this.m_IDRegisterredApplication = DWConvertion.ToGuid(dr["IDRegisterredApplication"].ToString());
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Writes the Guids into the row array at the positions looked up by name. dt must contain
        /// each column: Columns.IndexOf returns -1 for a missing one, and indexing arr with -1
        /// throws IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf("ID")] = this.m_ID;
            arr[dt.Columns.IndexOf("IDRolePerm")] = this.m_IDRolePerm;
            arr[dt.Columns.IndexOf("IDRegisterredApplication")] = this.m_IDRegisterredApplication;
        }

        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// SupportLazyLoading is false for this type, so after the IsValid check there is nothing
        /// to load.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!base.IsValid)
            {
                return;
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Writes this row only when the object is valid and either checked out or new, and returns
        /// false only when base.Update fails. Example: IsValid and IsNew true with a failing Update
        /// gives false; IsValid false gives true with nothing written.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (base.IsValid && ((base.IsCheckedout || base.IsNew) && !base.Update(throwException)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each read asks the factory for a new history collection bound to this object, and
        /// nothing is stored here, so keep the result when iterating it more than once.
        /// </summary>
        public ApplicationPlanningRegisterredRolePermissionHistories History
        {
            get
            {
                return base.Root().Factory.CreateApplicationPlanningRegisterredRolePermissionHistories(base.Root(), this);
            }
        }

        /// <summary>
        /// Returns the field without OnAccess, so it shows whatever RefreshMember or
        /// Identification(Guid) last set.
        /// </summary>
        public Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }

        /// <summary>
        /// Built on first read from the current m_ID and then kept in _id; later changes to m_ID
        /// through Identification(Guid) do not reach an Oid that has already been built.
        /// </summary>
        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                return this._id ?? (this._id = new ZalneZa.Common.ObjectId(this.m_ID));
            }
        }

        public Guid ApplicationPlanningRolePermissionID
        {
            get
            {
                return this.m_IDRolePerm;
            }
            // The internal setter writes the field directly, skipping CanChange and SetChanged, so
            // it does not mark the object as changed.
            internal set
            {
                this.m_IDRolePerm = value;
            }
        }

        public ApplicationPlanningRolePermission ApplicationPlanningRolePermission
        {
            get
            {
                // An unset link (Guid.Empty) is reported as EmptyMemberPropertyException carrying
                // this object's type and ID, rather than returning null.
                if (this.m_IDRolePerm == Guid.Empty)
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ApplicationPlanningRolePermission");
                }
                // The root cache is tried first, and its entry is used only if it is an
                // ApplicationPlanningRolePermission. A miss, or an entry of another type under the
                // same Guid, falls through to the query below.
                AlnoLix.Tree.ITreeBase base2 = base.Root().Cache.GetObject(this.m_IDRolePerm);
                if (base2 is ApplicationPlanningRolePermission)
                {
                    return (ApplicationPlanningRolePermission)base2;
                }
                // The collection gets a null parent and this object's read-only flag, so the
                // loaded target inherits IsReadOnly.
                ApplicationPlanningRolePermissions list = base.Root().Factory.CreateApplicationPlanningRolePermissions(null, base.IsReadOnly);
                // The filter is WC_PREFIX followed by ID='…' holding the Guid in upper case;
                // Guid.ToString() gives the lower-case hyphenated form, so text starting a3c0 is
                // sent as A3C0. The indexer then picks the entry with the same Guid.
                list.Init(WC_PREFIX + "ID='" + this.m_IDRolePerm.ToString().ToUpper() + "'");
                return list[this.m_IDRolePerm];
            }
            set
            {
                // When the root allows it, OnAccess runs before the change so the object is loaded
                // first. CanChange(true) then gates the write, and when it returns false the value
                // is dropped here without an exception.
                if (base.Root().AllowSetterToRefreshMember)
                {
                    base.OnAccess();
                }
                if (base.CanChange(true))
                {
                    if (value == null)
                    {
                        throw new DWCoreEmptyArgumentException("ApplicationPlanningRolePermission");
                    }
                    // The target must share this object's root; otherwise
                    // InconsistentMemberPropertyException reports both CosID values.
                    if (base.Root() != value.Root())
                    {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), base.Root().CosID, value.Root().CosID);
                    }
                    // Only the target's Identification is stored; SetChanged then marks this
                    // object for the next save.
                    this.m_IDRolePerm = value.Identification();
                    base.SetChanged();
                }
            }
        }

        public Guid RegisterredApplicationID
        {
            get
            {
                return this.m_IDRegisterredApplication;
            }
            internal set
            {
                this.m_IDRegisterredApplication = value;
            }
        }

        public RegisterredApplication RegisterredApplication
        {
            get
            {
                // Same resolution as ApplicationPlanningRolePermission: an empty Guid throws, then
                // the cache is tried, then a RegisterredApplications collection is queried by the
                // upper-cased ID.
                if (this.m_IDRegisterredApplication == Guid.Empty)
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "RegisterredApplication");
                }
                AlnoLix.Tree.ITreeBase base2 = base.Root().Cache.GetObject(this.m_IDRegisterredApplication);
                if (base2 is RegisterredApplication)
                {
                    return (RegisterredApplication)base2;
                }
                RegisterredApplications list = base.Root().Factory.CreateRegisterredApplications(null, base.IsReadOnly);
                list.Init(WC_PREFIX + "ID='" + this.m_IDRegisterredApplication.ToString().ToUpper() + "'");
                return list[this.m_IDRegisterredApplication];
            }
            set
            {
                // Same setter rules as above: optional OnAccess, the CanChange gate, rejection of
                // null or of a target from another root, then storing the Guid and SetChanged.
                if (base.Root().AllowSetterToRefreshMember)
                {
                    base.OnAccess();
                }
                if (base.CanChange(true))
                {
                    if (value == null)
                    {
                        throw new DWCoreEmptyArgumentException("RegisterredApplication");
                    }
                    if (base.Root() != value.Root())
                    {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), base.Root().CosID, value.Root().CosID);
                    }
                    this.m_IDRegisterredApplication = value.Identification();
                    base.SetChanged();
                }
            }
        }

        /// <summary>
        /// The static Property_ strings equal the MEMBER_ constants and name the table columns, not
        /// the C# properties; for example, ApplicationPlanningRolePermissionID maps to IDRolePerm.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return "ID";
            }
        }

        public static string Property_IDRegisterredApplication
        {
            get
            {
                return "IDRegisterredApplication";
            }
        }

        public static string Property_IDRolePerm
        {
            get
            {
                return "IDRolePerm";
            }
        }
    }

    /// <summary>
    /// History record with four Guid columns, loaded on first read through GetMembers in the same
    /// way as the other history types in this namespace.
    /// </summary>
    public class ApplicationBookingStoreUserPermissionHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDPermission;
        private Guid m_IDProjectOrModel;

        internal ApplicationBookingStoreUserPermissionHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        /// <summary>
        /// All four columns are passed to DWConvertion.ToGuid as they are, with no DBNull test,
        /// unlike IDProjectSharedString in ApplicationBookingStoreHistory.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
            this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            this.m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
        }

        public Guid ID
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDAuthorizationObject
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDAuthorizationObject;
            }
        }

        public Guid IDPermission
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDPermission;
            }
        }

        public Guid IDProjectOrModel
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDProjectOrModel;
            }
        }
    }

    /// <summary>
    /// Supplies history items for the collection's Parent; CreateHistory builds an item through the
    /// root's factory with the collection's Root and Parent, so the item is tied to the same root
    /// and owner.
    /// </summary>
    public class ApplicationBookingStoreUserPermissionHistories : AlnoLix.Tree.HistoryCollectionBase<ApplicationBookingStoreUserPermissionHistory>
    {
        protected override ApplicationBookingStoreUserPermissionHistory CreateHistory()
        {
            return base.Root.Factory.CreateApplicationBookingStoreUserPermissionHistory(base.Root, base.Parent);
        }
    }

    /// <summary>
    /// Same pattern for role-permission history: the item is created by the root's factory for the
    /// collection's Root and Parent.
    /// </summary>
    public class ApplicationBookingStoreRolePermissionHistories : AlnoLix.Tree.HistoryCollectionBase<ApplicationBookingStoreRolePermissionHistory>
    {
        protected override ApplicationBookingStoreRolePermissionHistory CreateHistory()
        {
            return base.Root.Factory.CreateApplicationBookingStoreRolePermissionHistory(base.Root, base.Parent);
        }
    }

    /// <summary>
    /// Link between a role and a permission, stored as the IDRole and IDPermission Guids. It also
    /// owns a lazily built collection of registered role permissions whose IDRolePerm equals this
    /// object's ID.
    /// </summary>
    public class ApplicationBookingStoreRolePermission : AlnoLix.Tree.DataObjectBase
    {
        internal const string CLASSNAME = "ApplicationBookingStoreRolePermission";
        private ZalneZa.Common.ObjectId _id;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPERMISSION = "IDPermission";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string OBJECT_TYPE = "ProjectOrModelRolePermission";
        internal const bool OBJECTGROUP_SSO = false;
        private Guid m_ID;
        private Guid m_IDPermission;
        private Guid m_IDRole;
        /// <summary>
        /// Stays null until the ApplicationBookingStoreRoleRegisterredRolePermissions getter first
        /// runs with a non-empty ID; refresh, unload and save skip it while it is null.
        /// </summary>
        private ApplicationBookingStoreRegisterredRolePermissions m_RegisterredRolePermissions;

        protected internal ApplicationBookingStoreRolePermission(AlnoLix.Tree.DataCollectionBase<ApplicationBookingStoreRolePermission> Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        internal override StringCollection DataMembers()
        {
            return new StringCollection { "ID", "IDRole", "IDPermission" };
        }

        public override Guid Identification()
        {
            return this.m_ID;
        }

        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        public override string IdentificationName()
        {
            return "";
        }

        internal override bool IsSsoMember()
        {
            return false;
        }

        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDRole = Guid.Empty;
            this.m_IDPermission = Guid.Empty;
            // Dropping the collection reference means the next read of
            // ApplicationBookingStoreRoleRegisterredRolePermissions builds and initialises a new
            // one.
            this.m_RegisterredRolePermissions = null;
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        public static string ObjectName()
        {
            return "ProjectOrModelRolePermission";
        }

        public override string ObjectType()
        {
            return "ProjectOrModelRolePermission";
        }

        protected override void RefreshCollections()
        {
            // Only a collection that was already built is refreshed, and only once ID is set; an
            // unbuilt one gets its filter and data on its first read.
            if (this.ID != Guid.Empty && (this.m_RegisterredRolePermissions != null))
            {
                this.m_RegisterredRolePermissions.ForceRefresh();
            }
        }

        internal override void RefreshMember(DataRow dr)
        {
            // Role and permission links are read by column name through ToString and
            // DWConvertion.ToGuid, the same conversion the other data objects here use.
            this.m_ID = DWConvertion.ToGuid(dr["ID"].ToString());
            this.m_IDRole = DWConvertion.ToGuid(dr["IDRole"].ToString());
            this.m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"].ToString());
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf("ID")] = this.m_ID;
            arr[dt.Columns.IndexOf("IDRole")] = this.m_IDRole;
            arr[dt.Columns.IndexOf("IDPermission")] = this.m_IDPermission;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!base.IsValid)
            {
                return;
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // Unloading reaches the child collection only when recursive is true, and the
            // collection is then asked to recurse further with true.
            if (recursive && (this.m_RegisterredRolePermissions != null))
            {
                this.m_RegisterredRolePermissions.UnloadLazyProperties(true);
            }
        }

        /// <summary>
        /// The object's own row is written first and the child collection is saved after that
        /// succeeds. The first failure returns false at once, and this method does not undo writes
        /// already made.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (base.IsValid)
            {
                if ((base.IsCheckedout || base.IsNew) && !base.Update(throwException))
                {
                    return false;
                }
                // The child collection is saved whenever it has been built, whatever recursive is;
                // recursive and throwException are passed down unchanged.
                if ((this.m_RegisterredRolePermissions != null) && !this.m_RegisterredRolePermissions.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
            }
            return true;
        }

        public ApplicationBookingStoreRolePermissionHistories History
        {
            get
            {
                return base.Root().Factory.CreateApplicationBookingStoreRolePermissionHistories(base.Root(), this);
            }
        }

        public Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }

        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                return this._id ?? (this._id = new ZalneZa.Common.ObjectId(this.m_ID));
            }
        }

        public Guid ApplicationBookingStoreRoleID
        {
            get
            {
                return this.m_IDRole;
            }
            // Writes the role Guid without CanChange or SetChanged, unlike the
            // ApplicationBookingStoreRole setter.
            internal set
            {
                this.m_IDRole = value;
            }
        }

        public ApplicationBookingStoreRole ApplicationBookingStoreRole
        {
            get
            {
                // Empty role Guid throws; otherwise the role is taken from the cache if it is an
                // ApplicationBookingStoreRole, or queried through an ApplicationBookingStoreRoles
                // collection filtered by the upper-cased ID.
                if (this.m_IDRole == Guid.Empty)
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ApplicationBookingStoreRole");
                }
                AlnoLix.Tree.ITreeBase base2 = base.Root().Cache.GetObject(this.m_IDRole);
                if (base2 is ApplicationBookingStoreRole)
                {
                    return (ApplicationBookingStoreRole)base2;
                }
                ApplicationBookingStoreRoles list = base.Root().Factory.CreateApplicationBookingStoreRoles(null, base.IsReadOnly);
                list.Init(WC_PREFIX + "ID='" + this.m_IDRole.ToString().ToUpper() + "'");
                return list[this.m_IDRole];
            }
            set
            {
                // Setter order: optional OnAccess, then CanChange(true), then checks for null and
                // for the same root, and only then the Guid is stored and SetChanged called.
                if (base.Root().AllowSetterToRefreshMember)
                {
                    base.OnAccess();
                }
                if (base.CanChange(true))
                {
                    if (value == null)
                    {
                        throw new DWCoreEmptyArgumentException("ApplicationBookingStoreRole");
                    }
                    if (base.Root() != value.Root())
                    {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), base.Root().CosID, value.Root().CosID);
                    }
                    this.m_IDRole = value.Identification();
                    base.SetChanged();
                }
            }
        }

        public Guid PermissionID
        {
            get
            {
                return this.m_IDPermission;
            }
            internal set
            {
                this.m_IDPermission = value;
            }
        }

        public Permission Permission
        {
            get
            {
                // Resolves the permission the same way, through the cache or a Permissions
                // collection filtered by ID.
                if (this.m_IDPermission == Guid.Empty)
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Permission");
                }
                AlnoLix.Tree.ITreeBase base2 = base.Root().Cache.GetObject(this.m_IDPermission);
                if (base2 is Permission)
                {
                    return (Permission)base2;
                }
                Permissions list = base.Root().Factory.CreatePermissions(null, base.IsReadOnly);
                list.Init(WC_PREFIX + "ID='" + this.m_IDPermission.ToString().ToUpper() + "'");
                return list[this.m_IDPermission];
            }
            set
            {
                // As with the role link, a target from another root is rejected before
                // m_IDPermission changes.
                if (base.Root().AllowSetterToRefreshMember)
                {
                    base.OnAccess();
                }
                if (base.CanChange(true))
                {
                    if (value == null)
                    {
                        throw new DWCoreEmptyArgumentException("Permission");
                    }
                    if (base.Root() != value.Root())
                    {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), base.Root().CosID, value.Root().CosID);
                    }
                    this.m_IDPermission = value.Identification();
                    base.SetChanged();
                }
            }
        }

        public ApplicationBookingStoreRegisterredRolePermissions ApplicationBookingStoreRoleRegisterredRolePermissions
        {
            get
            {
                // Built only when this object has a non-empty ID, so the getter returns null for
                // an object without identity. The filter matches IDRolePerm against this ID in
                // upper case, and Init receives false as its second argument while the object
                // IsNew.
                if ((this.m_RegisterredRolePermissions == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_RegisterredRolePermissions = base.Root().Factory.CreateApplicationBookingStoreRegisterredRolePermissions(this, base.IsReadOnly);
                    this.m_RegisterredRolePermissions.Init(WC_PREFIX + "IDRolePerm='" + this.Identification().ToString().ToUpper() + "'", !base.IsNew);
                }
                return this.m_RegisterredRolePermissions;
            }
        }

        public static string Property_ID
        {
            get
            {
                return "ID";
            }
        }

        public static string Property_IDPermission
        {
            get
            {
                return "IDPermission";
            }
        }

        public static string Property_IDRole
        {
            get
            {
                return "IDRole";
            }
        }
    }

    /// <summary>
    /// Role with a name, an optional description and a nullable child order. It owns three lazily
    /// built child collections (settings, permissions, authorization objects), each filtered on
    /// IDRole equal to this role's ID.
    /// </summary>
    public class ApplicationBookingStoreRole : AlnoLix.Tree.DataObjectBase
    {
        internal const string CLASSNAME = "ApplicationBookingStoreRole";
        private ZalneZa.Common.ObjectId _id;
        internal const string MEMBER_CHILDORDER = "ChildOrder";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
        internal const string MEMBER_NAME = "Name";
        internal const string OBJECT_TYPE = "ProjectOrModelRole";
        internal const bool OBJECTGROUP_SSO = false;
        private Guid m_ID;
        private ApplicationBookingStoreRoleAuthorizationObjects m_RoleAuthorizationObjects;
        private ApplicationBookingStoreRolePermissions m_RolePermissions;
        private ApplicationBookingStoreRoleSettings m_ApplicationBookingStoreRoleSettings;
        private string m_Description;
        private Guid m_IDProjectOrModel;
        /// <summary>
        /// Name starts as an empty string and Clear resets it to one, while Description starts and
        /// clears to null.
        /// </summary>
        private string m_Name = "";
        /// <summary>
        /// Starts as a DoubleValue created from DoubleValue.DefaultValue; Clear and a DBNull column
        /// instead put it into its null state.
        /// </summary>
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

        protected internal ApplicationBookingStoreRole(AlnoLix.Tree.DataCollectionBase<ApplicationBookingStoreRole> Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        internal override StringCollection DataMembers()
        {
            return new StringCollection { "ID", "IDProjectOrModel", "Name", "Description", "ChildOrder" };
        }

        public override Guid Identification()
        {
            return this.m_ID;
        }

        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        public override string IdentificationName()
        {
            // Unlike the link types, the display name is the role's Name, read after OnAccess so
            // that it comes from the loaded row.
            this.OnAccess();
            return this.m_Name;
        }

        internal override bool IsSsoMember()
        {
            return false;
        }

        /// <summary>
        /// Resets every column except ID and drops the three child collection references, so each
        /// one is rebuilt and re-initialised on its next read.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDProjectOrModel = Guid.Empty;
            this.m_Name = "";
            this.m_Description = null;
            this.m_ChildOrder.SetNull();
            this.m_ApplicationBookingStoreRoleSettings = null;
            this.m_RolePermissions = null;
            this.m_RoleAuthorizationObjects = null;
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        public static string ObjectName()
        {
            return "ProjectOrModelRole";
        }

        public override string ObjectType()
        {
            return "ProjectOrModelRole";
        }

        protected override void RefreshCollections()
        {
            // With no ID there is nothing to refresh against. Otherwise each child collection that
            // has already been built is forced to refresh, and unbuilt ones are left null.
            if (this.ID != Guid.Empty)
            {
                if (this.m_ApplicationBookingStoreRoleSettings != null)
                {
                    this.m_ApplicationBookingStoreRoleSettings.ForceRefresh();
                }
                if (this.m_RolePermissions != null)
                {
                    this.m_RolePermissions.ForceRefresh();
                }
                if (this.m_RoleAuthorizationObjects != null)
                {
                    this.m_RoleAuthorizationObjects.ForceRefresh();
                }
            }
        }

        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"].ToString());
            this.m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"].ToString());
            // Name is cast straight from the row, so that column must hold a string; a DBNull
            // there raises InvalidCastException. Description is tested for DBNull and becomes
            // null.
            this.m_Name = (string)dr["Name"];
            if (!(dr["Description"] is DBNull))
            {
                this.m_Description = (string)dr["Description"];
            }
            else
            {
                this.m_Description = null;
            }
            if (!(dr["ChildOrder"] is DBNull))
            {
                this.m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
            }
            else
            {
                this.m_ChildOrder.SetNull();
            }
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Writes the five columns by name, so dt must contain each of them, as in the other
        /// UpdateMember methods.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf("ID")] = this.m_ID;
            arr[dt.Columns.IndexOf("IDProjectOrModel")] = this.m_IDProjectOrModel;
            arr[dt.Columns.IndexOf("Name")] = this.m_Name;
            arr[dt.Columns.IndexOf("Description")] = this.m_Description;
            // A null ChildOrder is written as DBNull.Value rather than its Value, so the column
            // stays empty in the table.
            if (this.m_ChildOrder.Null)
            {
                arr[dt.Columns.IndexOf("ChildOrder")] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf("ChildOrder")] = this.m_ChildOrder.Value;
            }
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!base.IsValid)
            {
                return;
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // Child collections are unloaded only on a recursive call; each one that has been
            // built is asked to unload recursively as well.
            if (recursive)
            {
                if (this.m_ApplicationBookingStoreRoleSettings != null)
                {
                    this.m_ApplicationBookingStoreRoleSettings.UnloadLazyProperties(true);
                }
                if (this.m_RolePermissions != null)
                {
                    this.m_RolePermissions.UnloadLazyProperties(true);
                }
                if (this.m_RoleAuthorizationObjects != null)
                {
                    this.m_RoleAuthorizationObjects.UnloadLazyProperties(true);
                }
            }
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // The role's own row is written before its children; the first step that fails returns
            // false, and later collections are not saved.
            if (base.IsValid)
            {
                if ((base.IsCheckedout || base.IsNew) && !base.Update(throwException))
                {
                    return false;
                }
                // Authorization objects are saved whenever that collection has been built, then
                // settings, then permissions.
                if ((this.m_RoleAuthorizationObjects != null) && !this.m_RoleAuthorizationObjects.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
                // Settings are saved only on a recursive update, whereas authorization objects and
                // permissions are saved on any call once built.
                if ((recursive && (this.m_ApplicationBookingStoreRoleSettings != null)) && !this.m_ApplicationBookingStoreRoleSettings.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
                if ((this.m_RolePermissions != null) && !this.m_RolePermissions.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
            }
            return true;
        }

        public ApplicationBookingStoreRoleHistories History
        {
            get
            {
                // A new history collection is requested from the factory on each read, as for the
                // other data objects here.
                return base.Root().Factory.CreateApplicationBookingStoreRoleHistories(base.Root(), this);
            }
        }

        public Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }

        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // Built once from m_ID on first read; an Oid read while ID is still empty keeps
                // that empty value.
                return this._id ?? (this._id = new ZalneZa.Common.ObjectId(this.m_ID));
            }
        }

        public Guid ApplicationBookingStoreID
        {
            get
            {
                return this.m_IDProjectOrModel;
            }
            internal set
            {
                // Writes the owner Guid directly, bypassing CanChange and SetChanged.
                this.m_IDProjectOrModel = value;
            }
        }

        public ApplicationBookingStore ApplicationBookingStore
        {
            get
            {
                // An empty owner Guid throws; otherwise the owner is found in the cache if it is
                // an ApplicationBookingStore, or loaded through an ApplicationBookingStores
                // collection filtered by ID.
                if (this.m_IDProjectOrModel == Guid.Empty)
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ApplicationBookingStore");
                }
                AlnoLix.Tree.ITreeBase base2 = base.Root().Cache.GetObject(this.m_IDProjectOrModel);
                if (base2 is ApplicationBookingStore)
                {
                    return (ApplicationBookingStore)base2;
                }
                ApplicationBookingStores list = base.Root().Factory.CreateApplicationBookingStores(null, base.IsReadOnly);
                list.Init(WC_PREFIX + "ID='" + this.m_IDProjectOrModel.ToString().ToUpper() + "'");
                return list[this.m_IDProjectOrModel];
            }
            set
            {
                if (base.Root().AllowSetterToRefreshMember)
                {
                    base.OnAccess();
                }
                if (base.CanChange(true))
                {
                    if (value == null)
                    {
                        throw new DWCoreEmptyArgumentException("ApplicationBookingStore");
                    }
                    // The owner must come from the same root; only its Identification is kept,
                    // followed by SetChanged.
                    if (base.Root() != value.Root())
                    {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), base.Root().CosID, value.Root().CosID);
                    }
                    this.m_IDProjectOrModel = value.Identification();
                    base.SetChanged();
                }
            }
        }

        public string Name
        {
            get
            {
                // Reads go through OnAccess first so that the field reflects the loaded row.
                this.OnAccess();
                return this.m_Name;
            }
            set
            {
                // The setter accepts any string, including null, with no length or uniqueness
                // check here; the change is stored only when CanChange(true) allows it.
                if (base.Root().AllowSetterToRefreshMember)
                {
                    base.OnAccess();
                }
                if (base.CanChange(true))
                {
                    this.m_Name = value;
                    base.SetChanged();
                }
            }
        }

        public string Description
        {
            get
            {
                this.OnAccess();
                return this.m_Description;
            }
            set
            {
                if (base.Root().AllowSetterToRefreshMember)
                {
                    base.OnAccess();
                }
                if (base.CanChange(true))
                {
                    // A null Description is written to the row array as null by UpdateMember,
                    // while a null ChildOrder becomes DBNull.Value.
                    this.m_Description = value;
                    base.SetChanged();
                }
            }
        }

        public DoubleValue ChildOrder
        {
            get
            {
                this.OnAccess();
                return this.m_ChildOrder;
            }
            set
            {
                if (base.Root().AllowSetterToRefreshMember)
                {
                    base.OnAccess();
                }
                if (base.CanChange(true))
                {
                    // Replaces the whole DoubleValue instance and marks the object changed;
                    // UpdateMember then writes DBNull or its Value depending on its Null flag.
                    this.m_ChildOrder = value;
                    base.SetChanged();
                }
            }
        }

        public ApplicationBookingStoreRoleSettings ApplicationBookingStoreRoleSettings
        {
            get
            {
                // Built only when the role has an ID, and is null otherwise. The filter is IDRole
                // equal to the upper-cased ID, and Init gets false as its second argument while
                // the role is new.
                if ((this.m_ApplicationBookingStoreRoleSettings == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ApplicationBookingStoreRoleSettings = base.Root().Factory.CreateApplicationBookingStoreRoleSettings(this, base.IsReadOnly);
                    this.m_ApplicationBookingStoreRoleSettings.Init(WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !base.IsNew);
                }
                return this.m_ApplicationBookingStoreRoleSettings;
            }
        }

        public ApplicationBookingStoreRolePermissions ApplicationBookingStoreRolePermissions
        {
            get
            {
                // Same lazy build as the settings: filtered on IDRole, then cached in
                // m_RolePermissions until Clear drops it.
                if ((this.m_RolePermissions == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_RolePermissions = base.Root().Factory.CreateApplicationBookingStoreRolePermissions(this, base.IsReadOnly);
                    this.m_RolePermissions.Init(WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !base.IsNew);
                }
                return this.m_RolePermissions;
            }
        }

        public ApplicationBookingStoreRoleAuthorizationObjects ApplicationBookingStoreRoleAuthorizationObjects
        {
            get
            {
                // Same lazy build for authorization objects; once built, this collection is
                // refreshed, unloaded and saved together with the role.
                if ((this.m_RoleAuthorizationObjects == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_RoleAuthorizationObjects = base.Root().Factory.CreateApplicationBookingStoreRoleAuthorizationObjects(this, base.IsReadOnly);
                    this.m_RoleAuthorizationObjects.Init(WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !base.IsNew);
                }
                return this.m_RoleAuthorizationObjects;
            }
        }

        /// <summary>
        /// Column-name strings matching the MEMBER_ constants, for callers that look up role
        /// columns by name.
        /// </summary>
        public static string Property_ChildOrder
        {
            get
            {
                return "ChildOrder";
            }
        }

        public static string Property_Description
        {
            get
            {
                return "Description";
            }
        }

        public static string Property_ID
        {
            get
            {
                return "ID";
            }
        }

        public static string Property_IDProjectOrModel
        {
            get
            {
                return "IDProjectOrModel";
            }
        }

        public static string Property_Name
        {
            get
            {
                return "Name";
            }
        }
    }

    /// <summary>
    /// History record of a booking store with its project Guid, optional shared-string Guid, name
    /// and optional description, loaded through GetMembers on first read.
    /// </summary>
    public class ApplicationBookingStoreHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDProject;
        private Guid m_IDProjectSharedString;
        private string m_Name;
        private string m_Description;

        internal ApplicationBookingStoreHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        /// <summary>
        /// Name is cast directly and must not be DBNull. Description falls back to null, and
        /// IDProjectSharedString, the only Guid column here tested for DBNull, falls back to
        /// Guid.Empty.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
            this.m_Name = (string)dr["Name"];
            if (!(dr["Description"] is DBNull))
            {
                this.m_Description = (string)dr["Description"];
            }
            else
            {
                this.m_Description = null;
            }
            if (!(dr["IDProjectSharedString"] is DBNull))
            {
                this.m_IDProjectSharedString = DWConvertion.ToGuid(dr["IDProjectSharedString"]);
            }
            else
            {
                this.m_IDProjectSharedString = Guid.Empty;
            }
        }

        public Guid ID
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDProject
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDProject;
            }
        }

        /// <summary>
        /// Guid.Empty here can mean either a DBNull column or a stored empty Guid; the two cannot
        /// be told apart after RefreshMember.
        /// </summary>
        public Guid IDProjectSharedString
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDProjectSharedString;
            }
        }

        public string Name
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_Name;
            }
        }

        public string Description
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_Description;
            }
        }
    }

    /// <summary>
    /// Creates booking-store history items through the root's factory for the collection's Root and
    /// Parent.
    /// </summary>
    public class ApplicationBookingStoreHistories : AlnoLix.Tree.HistoryCollectionBase<ApplicationBookingStoreHistory>
    {
        protected override ApplicationBookingStoreHistory CreateHistory()
        {
            return base.Root.Factory.CreateApplicationBookingStoreHistory(base.Root, base.Parent);
        }
    }
}
