/*
 * Represents a single sign-on role with a name, a description and five child collections: role
 * permissions, plus manual and custom group and user assignments. Each collection is created on
 * first access, only for a role with a non-empty ID, and filtered by the role's ID together with a
 * subquery that picks the kind of member. RefreshCollections, FreeUnchangedLazyProperties and
 * UpdateWithChildCollections work only on the collections already created, so any that were never
 * read are skipped. The role has no lazy members of its own.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Data;
    using AlnoLix.ServerAPI;
    using AlnoLix.Tools;
    using QuateTo.Tools;
    using System.Data.SqlClient;
    using System.ComponentModel;
    using System.Linq;

    public class SsoRole: DataObjectBase
    {
        #region Public Properties
        internal const string CLASSNAME = "SsoRole";
        internal const string OBJECT_TYPE = "SsoRole";
        internal const bool OBJECTGROUP_SSO = true;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";

        private System.Guid m_ID;

        private System.String m_Description;

        /// <summary>
        /// These stay null until their getter runs on a role with a non-empty ID; Clear sets them
        /// back to null, so the next read builds and initialises a new collection.
        /// </summary>
        private SsoRolePermissions m_SsoRolePermissions;
        private SsoManualGroupRoles m_SsoManualGroupRoles;
        private SsoCustomGroupRoles m_SsoCustomGroupRoles;
        private SsoManualUserRoles m_SsoManualUserRoles;
        private SsoCustomUserRoles m_SsoCustomUserRoles;

        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_Name { get { return MEMBER_NAME; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }

        /// <summary>
        /// Returns a new collection on each call containing the three stored columns; the child
        /// collections are not part of the row.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection { MEMBER_ID , MEMBER_NAME , MEMBER_DESCRIPTION  };
        }
        #endregion
        /// <summary>
        /// Name starts as an empty string, whereas Description starts null and Clear restores both.
        /// </summary>
        private System.String m_Name = string.Empty;

        #region Constructor/Destructor
        protected internal SsoRole(DataCollectionBase Parent, bool ReadOnly) : 
                base(Parent, ReadOnly)
        {
        }
        #endregion

        #region Virtual Functions
        public override System.Guid Identification()
        {
            return m_ID;
        }
        internal override void          Identification(System.Guid ID)
        {
            m_ID = ID;
        }
        internal override string        IdentificationColumn()
        {
            return MEMBER_ID;
        }
        internal override bool          IsSsoMember()
        {
            return true;
        }
        internal override bool          MultipleParentType()
        {
            return true;
        }
        /// <summary>
        /// Calls OnAccess so that m_Name is loaded before it is returned as the display name.
        /// </summary>
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }
        public override string ObjectType()
        {
            return CLASSNAME;
        }
        #endregion

        #region Static Functions
        public static string ObjectName()
        {
            return CLASSNAME;
        }
        #endregion

        #region Protected Virtual Function
        /// <summary>
        /// Does nothing for a role without an ID. Otherwise it forces a refresh only on collections
        /// already created, because the others will be built fresh on first access anyway.
        /// </summary>
        protected override void         RefreshCollections()
        {
            if (ID == Guid.Empty) return; 
       
            if (m_SsoRolePermissions != null) m_SsoRolePermissions.ForceRefresh();   
            if (m_SsoManualGroupRoles != null) m_SsoManualGroupRoles.ForceRefresh();   
            if (m_SsoCustomGroupRoles != null) m_SsoCustomGroupRoles.ForceRefresh();   
            if (m_SsoManualUserRoles != null) m_SsoManualUserRoles.ForceRefresh();   
            if (m_SsoCustomUserRoles != null) m_SsoCustomUserRoles.ForceRefresh();               
        }
        protected override bool         MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// Dropping the collection references makes their getters rebuild them with the role's
        /// current ID and read-only state.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            m_Name = string.Empty;
            m_Description = null;

            m_SsoRolePermissions = null;
            m_SsoManualGroupRoles = null;
            m_SsoCustomGroupRoles = null;
            m_SsoManualUserRoles = null;
            m_SsoCustomUserRoles = null;
        }
        /// <summary>
        /// No member of the role is lazy, so LoadLazy has nothing to read beyond its IsValid check.
        /// </summary>
        internal override bool			SupportLazyLoading()
        {
            return false;
        }
        /// <summary>
        /// Name is cast directly, while Description becomes null when the cell is DBNull.
        /// </summary>
        internal override void			RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Name = ((System.String)(dr[MEMBER_NAME]));
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) m_Description = ((System.String)(dr[MEMBER_DESCRIPTION]));
			  else m_Description = null;
        }     
        /// <summary>
        /// Each value goes to the slot whose index matches its column name, so the order of arr
        /// follows dt rather than DataMembers.
        /// </summary>
        protected override void          UpdateMember(System.Data.DataTable dt, ref object[] arr) 
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;   
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;   
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;  
        }
        protected override void         UpdateMemberFinished()
        {
        }
        protected override void			LoadLazy(System.Data.DataRow dr, bool refresh)
        {      
            if (!IsValid) return;
        }
        /// <summary>
        /// The role has no lazy members of its own; only when recursive is true does it pass the
        /// unload on to whichever child collections exist.
        /// </summary>
        protected override void			FreeUnchangedLazyProperties(bool recursive)
        {      
            if (recursive)
            {                            
                if (m_SsoRolePermissions != null) m_SsoRolePermissions.UnloadLazyProperties(true);   
                if (m_SsoManualGroupRoles != null) m_SsoManualGroupRoles.UnloadLazyProperties(true); 
                if (m_SsoCustomGroupRoles != null) m_SsoCustomGroupRoles.UnloadLazyProperties(true); 
                if (m_SsoManualUserRoles != null) m_SsoManualUserRoles.UnloadLazyProperties(true); 
                if (m_SsoCustomUserRoles != null) m_SsoCustomUserRoles.UnloadLazyProperties(true);               
            }
        }
        /// <summary>
        /// Saves the role itself first, when it is valid and either checked out or new. With
        /// recursive set, it then updates existing collections in this order: permissions, custom
        /// groups, custom users, manual groups, manual users. It stops with false at the first
        /// failure.
        /// </summary>
        internal override bool      UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                    
                }

                if (recursive)
                {                  
                    if (m_SsoRolePermissions != null && !m_SsoRolePermissions.UpdateChilds(recursive, throwException))
                        return false;
                     // Each bare if (recursive) guards only the if statement after it and is
                     // already true inside this block, so every existing collection is updated.
                     if (recursive)
                    
                    if (m_SsoCustomGroupRoles != null && !m_SsoCustomGroupRoles.UpdateChilds(recursive, throwException))
                        return false;
                     if (recursive)
                    
                    if (m_SsoCustomUserRoles != null && !m_SsoCustomUserRoles.UpdateChilds(recursive, throwException))
                        return false;
                     if (recursive)

                     if (m_SsoManualGroupRoles != null && !m_SsoManualGroupRoles.UpdateChilds(recursive, throwException))
                         return false;
                     if (recursive)

                     if (m_SsoManualUserRoles != null && !m_SsoManualUserRoles.UpdateChilds(recursive, throwException))
                         return false; 
                }
            }

            return true;  
        }
        #endregion

        #region Public Properties

        public System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }
        /// <summary>
        /// Calls OnAccess before casting the stored parent to SsoRoles.
        /// </summary>
        public SsoRoles Parent
        {
            get
            {
                OnAccess();
                return (SsoRoles)m_Parent;
            }
        }
        /// <summary>
        /// Asks the factory for a new history collection on every read; it is not cached.
        /// </summary>
        public SsoRoleHistories History
        {
            get
            {
                SsoRoleHistories Histories = Root().Factory.CreateSsoRoleHistories(Root(), this);
                return Histories;
            }
        }

        /// <summary>
        /// Name and Description share one setter pattern: OnAccess runs first only when
        /// AllowSetterToRefreshMember is set, and the value is stored and flagged only when
        /// CanChange(true) returns true.
        /// </summary>
        public System.String Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }
        public System.String Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Returns null while the role has no ID. Otherwise it creates the collection once, with
        /// the role's read-only state and a filter of WC_PREFIX plus IDRole equal to the uppercase
        /// GUID text; a role that is still new passes false as Init's second argument.
        /// </summary>
        public SsoRolePermissions SsoRolePermissions
        {
            get
            {
                if (m_SsoRolePermissions == null && Identification() != System.Guid.Empty)
                {                     
                    m_SsoRolePermissions = Root().Factory.CreateSsoRolePermissions(this, IsReadOnly);
                    m_SsoRolePermissions.Init(DataObjectBase.WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper()+"'", !IsNew);
                }
                return m_SsoRolePermissions;

            }
        }
        public SsoManualGroupRoles SsoManualGroupRoles
        {
            get
            {
                if (m_SsoManualGroupRoles == null && Identification() != System.Guid.Empty)
                {
                    // Same filter as SsoRolePermissions, plus a subquery that keeps only rows
                    // whose IDCombAuthObj appears in oManualGroup.IDManualGroup.
                    m_SsoManualGroupRoles = Root().Factory.CreateSsoManualGroupRoles(this, IsReadOnly);
                    string tableWhereClause = " and (IDCombAuthObj in (select IDManualGroup from oManualGroup))";
                    m_SsoManualGroupRoles.Init(DataObjectBase.WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'" + tableWhereClause, !IsNew);
                }
                return m_SsoManualGroupRoles;

            }
        }
        public SsoCustomGroupRoles SsoCustomGroupRoles
        {
            get
            {
                if (m_SsoCustomGroupRoles == null && Identification() != System.Guid.Empty)
                {
                    m_SsoCustomGroupRoles = Root().Factory.CreateSsoCustomGroupRoles(this, IsReadOnly);
                    // Differs from SsoManualGroupRoles only in its factory call and in restricting
                    // IDCombAuthObj to oNTGroup.IDNTGroup.
                    string tableWhereClause = " and (IDCombAuthObj in (select IDNTGroup from oNTGroup))";
                    m_SsoCustomGroupRoles.Init(DataObjectBase.WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'" + tableWhereClause, !IsNew);
                }
                return m_SsoCustomGroupRoles;

            }
        }
        public SsoManualUserRoles SsoManualUserRoles
        {
            get
            {
                if (m_SsoManualUserRoles == null && Identification() != System.Guid.Empty)
                {
                    m_SsoManualUserRoles = Root().Factory.CreateSsoManualUserRoles(this, IsReadOnly);
                    // Differs only in its factory call and in restricting IDCombAuthObj to
                    // oManualUser.IDManualUser.
                    string tableWhereClause = " and (IDCombAuthObj in (select IDManualUser from oManualUser))";
                    m_SsoManualUserRoles.Init(DataObjectBase.WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'" + tableWhereClause, !IsNew);
                }
                return m_SsoManualUserRoles;

            }
        }
        public SsoCustomUserRoles SsoCustomUserRoles
        {
            get
            {
                if (m_SsoCustomUserRoles == null && Identification() != System.Guid.Empty)
                {
                    m_SsoCustomUserRoles = Root().Factory.CreateSsoCustomUserRoles(this, IsReadOnly);
                    // Differs only in its factory call and in restricting IDCombAuthObj to
                    // oNTUser.IDNTUser.
                    string tableWhereClause = " and (IDCombAuthObj in (select IDNTUser from oNTUser))";
                    m_SsoCustomUserRoles.Init(DataObjectBase.WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'" + tableWhereClause, !IsNew);
                }
                return m_SsoCustomUserRoles;
            }
        }
        #endregion
    }
}
