/*
 * Maps one row that links a role to a permission, held as three GUIDs: its own ID, IDRole and
 * IDPermission. RefreshMember reads a row into these fields, and UpdateMember writes them back
 * into an array laid out like the DataTable's columns. The MEMBER_ constants name those columns
 * for both directions. The ModelRole and Permission properties resolve the stored GUIDs through
 * the root cache, fall back to loading a filtered collection, and accept only objects from the
 * same root when set. A child collection of registered role permissions is created on first access
 * and is refreshed, unloaded and saved together with this object; lazy loading is off, so no
 * column is deferred.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using ZalneZa.Common;
    using AlnoLix.Tools;

    /// <summary>
    /// Object representing both table and object MODELROLEPERMISSION;
    /// </summary>
    public class ModelRolePermission : DataObjectBase
    {
        internal const string CLASSNAME = "ModelRolePermission";
        internal const string OBJECT_TYPE = "ProjectOrModelRolePermission";
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// Column names shared by DataMembers, RefreshMember and UpdateMember; changing one changes
        /// which table column is read and written.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDPERMISSION = "IDPermission";

        /// <summary>
        /// DataMembers property name that is used to reference member STR_ID
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        /// <summary>
        /// DataMembers property name that is used to reference member STR_IDROLE
        /// </summary>
        public static string Property_IDRole
        {
            get
            {
                return MEMBER_IDROLE;
            }
        }

        /// <summary>
        /// DataMembers property name that is used to reference member STR_IDPERMISSION
        /// </summary>
        public static string Property_IDPermission
        {
            get
            {
                return MEMBER_IDPERMISSION;
            }
        }

        /// <summary>
        /// Returns a list of all ModelRolePermission members
        /// </summary>
        internal override StringCollection DataMembers()
        {
            // Lists exactly the three columns that RefreshMember reads and UpdateMember writes.
            return new StringCollection()
            {
                MEMBER_ID
                ,MEMBER_IDROLE
                ,MEMBER_IDPERMISSION
            };
        }

        /// <summary>
        /// Caches the ObjectId wrapper that Oid builds on its first read.
        /// </summary>
        private ObjectId _id;
        private Guid m_ID;
        private Guid m_IDRole;
        private Guid m_IDPermission;

        /// <summary>
        /// Stays null until ModelRoleRegisterredRolePermissions is first read. The refresh, unload
        /// and update methods skip it while it is null.
        /// </summary>
        private ModelRegisterredRolePermissions m_RegisterredRolePermissions;

        //--------------------------------------------------------
        protected internal ModelRolePermission(DataCollectionBase<ModelRolePermission> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        //--------------------------------------------------------
        public override Guid Identification()
        {
            return m_ID;
        }

        //--------------------------------------------------------
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        //--------------------------------------------------------
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        //--------------------------------------------------------
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        //--------------------------------------------------------
        internal override bool MultipleParentType()
        {
            return true;
        }

        //--------------------------------------------------------
        public override string IdentificationName()
        {
            // A role permission has no name, so its display name is an empty string.
            return "";
        }

        //--------------------------------------------------------
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        //--------------------------------------------------------
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
            // An object without an ID has no children to reload.
            if (ID == Guid.Empty)
            {
                return;
            }
            // Only a child collection that was already created is refreshed; one never accessed
            // stays unloaded.
            if (this.m_RegisterredRolePermissions != null)
                this.m_RegisterredRolePermissions.ForceRefresh();
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
        {
            // base.Clear runs first. This override does not reset m_ID, only the two links and the
            // child collection.
            base.Clear();

            this.m_IDRole = Guid.Empty;
            this.m_IDPermission = Guid.Empty;

            // Dropping the child collection makes the next read of
            // ModelRoleRegisterredRolePermissions build and load it again.
            this.m_RegisterredRolePermissions = null;
        }


        internal override bool SupportLazyLoading()
        {
            return false;
        }


        internal override void RefreshMember(DataRow dr)
        {
            // Each GUID is read through ToString and DWConvertion.ToGuid with no DBNull branch, so
            // all three columns are treated as required.
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            this.m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
            this.m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Each value goes to the index of its column in dt, so arr must be laid out like
            // dt.Columns. IndexOf returns -1 for a missing column, which makes the assignment
            // throw IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = this.m_IDRole;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = this.m_IDPermission;
        }

        protected override void UpdateMemberFinished()
        {
        }
        
        /// <summary>
        /// No column is deferred for this type (SupportLazyLoading is false), so there is nothing
        /// to load here.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid)
            {
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // There are no lazy fields of its own, so only a recursive unload does anything, and
            // it reaches the child collection.
            if (recursive)
            {
                if (this.m_RegisterredRolePermissions != null)
                    this.m_RegisterredRolePermissions.UnloadLazyProperties(true);
            }
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An object that is not valid is skipped and counts as success.
            if (IsValid)
            {
                // Only checked-out or new objects are written. A loaded, unchanged object goes
                // straight to its children, and a failed write stops before them.
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException)) return false;
                }
                // The child collection is saved whenever it exists, whatever the value of
                // recursive; recursive is passed on to it.
                if (this.m_RegisterredRolePermissions != null && this.m_RegisterredRolePermissions.UpdateChilds(recursive, throwException) == false)
                    return false;
            }
            return true;
        }


        //--------------------------------------------------------
        /// <summary>
        /// This objects ID
        /// </summary>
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
                // Built from m_ID on the first read and reused afterwards.
                return this._id ?? (this._id = new ObjectId(this.m_ID));
            }
        }

        /// <summary>
        /// Returns the Model ModelRolePermissionHistory object
        /// </summary>
        public ModelRolePermissionHistories History
        {
            get
            {
                // A new histories object comes from the Factory on every read; it is not cached.
                var o = this.Root().Factory.CreateModelRolePermissionHistories(this.Root(), this);
                return o;
            }
        }

        /// <summary>
        /// Change this GUID to change the relation to Role
        /// </summary>
        public Guid ModelRoleID
        {
            get
            {
                return this.m_IDRole;
            }
            internal set
            {
                this.m_IDRole = value;
            }
        }

        /// <summary>
        /// Navigation property to the related ModelRole
        /// </summary>
        public ModelRole ModelRole
        {
            get
            {
                // The root cache is tried first. On a miss, a ModelRoles collection filtered on
                // this ID is loaded and indexed by the same GUID.
                if (this.m_IDRole != Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(this.m_IDRole);
                    if (o is ModelRole)
                        return (ModelRole)o;
                    ModelRoles objects = this.Root().Factory.CreateModelRoles(null, IsReadOnly);
                    // The filter is WC_PREFIX followed by the upper-case GUID, for example
                    // ID='0F8FAD5B-D9CB-469F-A165-70867728950E'.
                    objects.Init(WC_PREFIX + "ID='" + this.m_IDRole.ToString().ToUpper() + "'");
                    return objects[this.m_IDRole];
                }
                // An unset role throws EmptyMemberPropertyException rather than returning null.
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelRole");
            }
            set
            {
                // OnAccess is called before the change only when the root's
                // AllowSetterToRefreshMember is set.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // When CanChange(true) is false the value is ignored and SetChanged is not called.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Objects from another root are rejected with
                        // InconsistentMemberPropertyException carrying both CosID values. A null
                        // value throws DWCoreEmptyArgumentException.
                        if (this.Root() == value.Root())
                        {
                            this.m_IDRole = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ModelRole");
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Change this GUID to change the relation to Permission
        /// </summary>
        public Guid PermissionID
        {
            get
            {
                return this.m_IDPermission;
            }
            internal set
            {
                // Writes the GUID directly, without CanChange or SetChanged, so the object is not
                // marked changed.
                this.m_IDPermission = value;
            }
        }

        /// <summary>
        /// Navigation property to the related Permission
        /// </summary>
        public Permission Permission
        {
            get
            {
                // Same cache-then-query lookup as ModelRole, run against Permissions; an empty ID
                // throws.
                if (this.m_IDPermission != Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(this.m_IDPermission);
                    if (o is Permission)
                        return (Permission)o;
                    Permissions objects = this.Root().Factory.CreatePermissions(null, IsReadOnly);
                    objects.Init(WC_PREFIX + "ID='" + this.m_IDPermission.ToString().ToUpper() + "'");
                    return objects[this.m_IDPermission];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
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
                        // Same root check as the ModelRole setter, so a permission from another
                        // root never gets linked.
                        if (this.Root() == value.Root())
                        {
                            this.m_IDPermission = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("Permission");
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Provides all items of the ModelRegisterredRolePermissions collection for calculations.
        /// </summary>
        public ModelRegisterredRolePermissions ModelRoleRegisterredRolePermissions
        {
            get
            {
                if (m_RegisterredRolePermissions == null)
                {
                    // No collection is built for an object without an ID, and the getter then
                    // returns null; it is tried again on the next read.
                    if (Identification() != Guid.Empty)
                    {
                        this.m_RegisterredRolePermissions = this.Root().Factory.CreateModelRegisterredRolePermissions(this, IsReadOnly);
                        // Children are selected by IDRolePerm equal to this object's upper-case
                        // ID, and !IsNew is passed as the second Init argument.
                        this.m_RegisterredRolePermissions.Init(WC_PREFIX + "IDRolePerm='" + Identification().ToString().ToUpper() + "'", !IsNew);
                    }
                }
                return m_RegisterredRolePermissions;
            }
        }
        //--------------------------------------------------------
    }
}
