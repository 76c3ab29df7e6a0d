/*
 * Maps one row of three Guid columns onto a DataObjectBase: its own ID, a role ID and a permission
 * ID. It also owns one child collection that is created lazily and keyed by its ID. RefreshMember
 * and UpdateMember move the three columns between a DataRow and an object array, using the names
 * that DataMembers lists. The VisualFrameworkRole and Permission properties resolve stored IDs
 * through the root's cache, with a one-row query as fallback, while their setters keep only the
 * target's ID. The child collection is refreshed, unloaded and saved together with this object
 * only once it has been created, and Clear drops it.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections.Specialized;
    using System.Windows.Forms;
    using System.Web;
    using ZalneZa.Common.Configuration;
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Client;
    using AlnoLix.GUI;
    using AlnoLix.OleDBAPI;
    using AlnoLix.Tools;
    using AlnoLix.Logging;
    using Torvodex.LogicLayerConfigurator;

    public class VisualFrameworkRolePermission : DataObjectBase
    {
        #region Fields
        internal const string CLASSNAME = "VisualFrameworkRolePermission";
        /// <summary>
        /// Returned by ObjectType and ObjectName and passed into the exceptions raised by the
        /// navigation properties; the text differs from CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE = "ProjectOrModelRolePermission";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDPERMISSION = "IDPermission";
        #region Members
        /// <summary>
        /// Guid.Empty until loaded or set; while it is empty, the child-collection getter returns
        /// null.
        /// </summary>
        private Guid m_ID = new Guid();
        private Guid m_IDRole = new Guid();
        private Guid m_IDPermission = new Guid();
        #endregion

        #region Childs
        /// <summary>
        /// Child collection, null until VisualFrameworkRoleRegisterredRolePermissions is read with
        /// a non-empty ID, and set back to null by Clear.
        /// </summary>
        private VisualFrameworkRegisterredRolePermissions m_RegisterredRolePermissions;
        #endregion

        #region OID
        private ZalneZa.Common.ObjectId _id;
        #endregion

        #endregion

        /// <summary>
        /// Property_ID
        /// </summary>

        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
		
        /// <summary>
        /// Property_IDRole
        /// </summary>

        public static string Property_IDRole
        {
            get { return MEMBER_IDROLE; }
        }
		
        /// <summary>
        /// Property_IDPermission
        /// </summary>

        public static string Property_IDPermission
        {
            get { return MEMBER_IDPERMISSION; }
        }
		

        /// <summary>
        /// Adding a column means extending this list, RefreshMember and UpdateMember together.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection()
            {
                MEMBER_ID, 
                MEMBER_IDROLE, 
                MEMBER_IDPERMISSION                      
            };
        }

        protected internal VisualFrameworkRolePermission(DataCollectionBase<VisualFrameworkRolePermission> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }


        public override Guid Identification()
        {
            return m_ID;
        }
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }
        internal override string IdentificationColumn()
        {
            return VisualFrameworkRolePermission.MEMBER_ID;
        }
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }
        public override string IdentificationName()
        {
            return ("");
        }
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Only a child collection that already exists is force-refreshed; one not yet created is
        /// built fresh on its next read.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (this.ID == Guid.Empty) return;
            if (m_RegisterredRolePermissions != null)
                m_RegisterredRolePermissions.ForceRefresh();
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Dropping the child collection makes the next read of
        /// VisualFrameworkRoleRegisterredRolePermissions create and initialise it again for the
        /// current ID.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDRole = Guid.Empty;
            m_IDPermission = Guid.Empty;
            m_RegisterredRolePermissions = null;
        }
    

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // The key is overwritten from the row as well; each cell passes through its text form
            // into DWConvertion.ToGuid.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
            m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            // All three columns must exist in dt, because IndexOf returns -1 for a missing one and
            // the store then throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = this.m_IDRole;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = this.m_IDPermission;
        }

        protected override void UpdateMemberFinished()
        {            
        }
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            bool init = this.IsValid;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // Only a recursive call reaches the child collection, and only if that collection has
            // been created.
            if (recursive)
            {
                if (m_RegisterredRolePermissions != null)
                    m_RegisterredRolePermissions.UnloadLazyProperties(true);
            }
        }

        /// <summary>
        /// Saves this object first when it is checked out or new, then the child collection; a
        /// failure in either step returns false at once. Invalid objects return true with nothing
        /// saved.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                    if (!this.Update(throwException))
                        return false;
                // A child collection that was never created is skipped.
                if (m_RegisterredRolePermissions != null
                    && !m_RegisterredRolePermissions.UpdateChilds(recursive, throwException)) return false;
            }
            return true;
        }

        public Guid ID
        {
            get
            {

                return m_ID;
            }
        }
        public ZalneZa.Common.ObjectId Oid
        {
            // Built from m_ID on first read and then reused, so it does not follow later changes
            // of the key.
            get { return this._id ?? (this._id = new ZalneZa.Common.ObjectId(this.m_ID)); }
        }
        public VisualFrameworkRolePermissionHistories History
        {
            get
            {
                // Asks the factory for a new histories collection on every read; nothing is kept
                // here.
                VisualFrameworkRolePermissionHistories myDes = this.Root().Factory.CreateVisualFrameworkRolePermissionHistories(this.Root(), this);
                return myDes;
            }
        }

        public Guid VisualFrameworkRoleID
        {
            get
            {
                return m_IDRole;
            }
            // Stores the role ID without the root check, CanChange or SetChanged that the
            // VisualFrameworkRole setter applies.
            internal set
            {
                m_IDRole = value;
            }

        }

        public VisualFrameworkRole VisualFrameworkRole
        {
            get
            {
                // An empty role ID ends in EmptyMemberPropertyException; otherwise a cache entry
                // of type VisualFrameworkRole is returned directly.
                if (m_IDRole != Guid.Empty)
                {
                    ITreeBase dco = this.Root().Cache.GetObject(m_IDRole);
                    if (dco is VisualFrameworkRole)
                        return (VisualFrameworkRole)dco;

                    // On a cache miss the ID goes into the filter in upper case. Example: role ID
                    // 3f2504e0-4f89-11d3-9a0c-0305e82c3301 gives WC_PREFIX followed by
                    // ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301'.
                    VisualFrameworkRoles myColl = this.Root().Factory.CreateVisualFrameworkRoles(null, IsReadOnly);
                    myColl.Init(WC_PREFIX + @"ID='" + m_IDRole.ToString().ToUpper() + "'");
                    return myColl[m_IDRole];
                }
                
                throw new EmptyMemberPropertyException(ObjectType(),this.Identification(),"VisualFrameworkRole");
            }
            set
            {
                // OnAccess runs first only when the root's AllowSetterToRefreshMember is set; if
                // CanChange(true) is false, the setter does nothing.
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();

                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        // A null value or a role from another root throws; only a same-root role
                        // has its ID stored, and SetChanged follows.
                        if (this.Root() == value.Root())
                        {
                            m_IDRole = value.Identification();
                        }
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);

                    }
                    else
                        throw new DWCoreEmptyArgumentException("VisualFrameworkRole");

                    this.SetChanged();
                }
            }
        }
        public Guid PermissionID
        {
            get
            {
                return m_IDPermission;
            }
            // Stores the permission ID without the checks or the SetChanged call of the Permission
            // setter.
            internal set
            {
                m_IDPermission = value;
            }

        }

        public Permission Permission
        {
            get
            {
                // Resolves the same way as VisualFrameworkRole: a cache hit of type Permission,
                // else a Permissions collection filtered to the single ID, else an exception for
                // an empty ID.
                if (m_IDPermission != Guid.Empty)
                {
                    ITreeBase dco = this.Root().Cache.GetObject(m_IDPermission);
                    if (dco is Permission)
                        return (Permission)dco;

                    Permissions myColl = this.Root().Factory.CreatePermissions(null, IsReadOnly);
                    myColl.Init(WC_PREFIX + @"ID='" + m_IDPermission.ToString().ToUpper() + "'");
                    return myColl[m_IDPermission];
                }
                
                throw new EmptyMemberPropertyException(ObjectType(),this.Identification(),"Permission");
            }
            set
            {
                // Follows the same rules as the role setter: an optional OnAccess, CanChange, a
                // non-null value from the same root, then SetChanged.
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();

                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDPermission = value.Identification();
                        }
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);

                    }
                    else
                        throw new DWCoreEmptyArgumentException("Permission");

                    this.SetChanged();
                }
            }
        }
		
        public VisualFrameworkRegisterredRolePermissions VisualFrameworkRoleRegisterredRolePermissions
        {
            get
            {
                // Built once, and only when this object has an ID; with an empty ID the getter
                // returns null.
                if (this.m_RegisterredRolePermissions == null)
                    if (this.Identification() != Guid.Empty)
                    {
                        m_RegisterredRolePermissions = this.Root().Factory.CreateVisualFrameworkRegisterredRolePermissions(this, this.IsReadOnly);
                        // Filters on IDRolePerm equal to this object's upper-case ID; the second
                        // argument is !IsNew, so it is false for a new object.
                        m_RegisterredRolePermissions.Init(WC_PREFIX + @"IDRolePerm='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                    }
                return this.m_RegisterredRolePermissions;
            }
        }


        #region NavigationMambers
        #endregion
    }
}
