/*
 * Represents one link that ties a manual SSO group (the IDCombAuthObj column) to a role (the
 * IDRole column), identified by its own ID. RefreshMember fills the three Guid fields from a
 * DataRow, and UpdateMember writes them back into a row array by column name, so the names in
 * DataMembers must match the table. The SsoManualGroup and SsoRole properties turn the stored ids
 * into objects, first through the root cache and otherwise by loading a collection filtered on
 * that id. Their setters check change permission and the root before they store an id and mark the
 * object changed. The object has no child collections and no lazy-loaded properties.
 */
using System;
using System.Data;
using AlnoLix.ServerAPI.Database;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
    public class SsoManualGroupRole : DataObjectBase
    {
        #region Dataobject helpers
        internal const string CLASSNAME = "SsoManualGroupRole";
        internal const string OBJECT_TYPE = "SsoRoleAuthenticationObj";
        internal const bool OBJECTGROUP_SSO = true;
        
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
        internal const string MEMBER_IDROLE = "IDRole";
        
        private Guid m_ID;
        private Guid m_IDCombAuthObj;
        private Guid m_IDRole;
        
        /// <summary>
        /// Static accessors expose the column names so callers can refer to columns without the
        /// internal constants.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDCombAuthObj { get { return MEMBER_IDCOMBAUTHOBJ; } }
        public static string Property_IDRole { get { return MEMBER_IDROLE; } }
        
        internal override StringCollection DataMembers()
        {
            return new StringCollection() { MEMBER_ID, MEMBER_IDCOMBAUTHOBJ, MEMBER_IDROLE };
        }
        
        protected internal SsoManualGroupRole(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        { }
        
        public override Guid Identification()
        { return m_ID; }
        
        internal override void Identification(Guid ID)
        { m_ID = ID; }
        
        internal override string IdentificationColumn()
        { return MEMBER_ID; }
        
        internal override bool IsSsoMember()
        { return true; }
        
        internal override bool MultipleParentType()
        { return true; }
        
        public override string IdentificationName()
        { return string.Empty; }
        
        public override string ObjectType()
        { return OBJECT_TYPE; }
        
        public static string ObjectName()
        { return SsoManualGroupRole.OBJECT_TYPE; }
        
        protected override void RefreshCollections()
        { }
        
        protected override bool MakeNameUnique()
        { return false; }
        
        /// <summary>
        /// Resets both link ids after the base clear. The own id field is not touched here.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDCombAuthObj = Guid.Empty;
            m_IDRole = Guid.Empty;
        }
        #endregion
        
        #region Lazy loading helpers
        
        internal override bool SupportLazyLoading()
        { return false; }
        
        #endregion
        
        #region IUpdatable
        
        internal override void RefreshMember(DataRow dr)
        {
            // Each id is read from the text form of its column.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDCombAuthObj = DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
        }
        
        /// <summary>
        /// Each value goes to the slot of its column. If a column is missing, IndexOf returns -1
        /// and the assignment fails.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
        }
        
        protected override void UpdateMemberFinished() { }
        
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            bool isValid = IsValid;
        }
        
        protected override void FreeUnchangedLazyProperties(bool recursive)
        { }
        
        /// <summary>
        /// With no child collections, saving means updating this row alone, and only when it is
        /// valid and also checked out or new. It returns false only when that update fails, and
        /// true otherwise, including for invalid or unchanged objects.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }
            }
            return true;
        }
        
        #endregion
        
        #region Public properties
        
        public Guid ID { get { return m_ID; } }
        public new SsoManualGroupRoles Parent { get { OnAccess(); return (SsoManualGroupRoles)m_Parent; } }
        /// <summary>
        /// Each read asks the factory for a new history collection for this object. Nothing is kept
        /// between reads.
        /// </summary>
        public SsoManualGroupRoleHistories History { get { SsoManualGroupRoleHistories member; member = Root().Factory.CreateSsoManualGroupRoleHistories(Root(), this); return member; } }
        /// <summary>
        /// The internal setter stores the id directly and skips the CanChange check and SetChanged
        /// call that the object setter performs.
        /// </summary>
        public Guid SsoManualGroupID
        {
            get { return m_IDCombAuthObj; }
            internal set { m_IDCombAuthObj = value; }
        }
        public SsoManualGroup SsoManualGroup
        {
            get
            {
                // An empty id throws EmptyMemberPropertyException instead of returning null.
                if (m_IDCombAuthObj != Guid.Empty)
                {
                    ITreeBase cachedObject = Root().Cache.GetObject(m_IDCombAuthObj);
                    if (cachedObject is SsoManualGroup)
                    {
                        return (SsoManualGroup)cachedObject;
                    }
                    else
                    {
                        // On a cache miss, a parentless collection with this object's read-only
                        // flag is initialised with WC_PREFIX plus ID='<upper-cased id>'. The group
                        // is then read from it by key, so a missing row follows that collection's
                        // indexer rules.
                        SsoManualGroups obj = Root().Factory.CreateSsoManualGroups(null, IsReadOnly);
                        obj.Init(WC_PREFIX + "ID='" + m_IDCombAuthObj.ToString().ToUpper() + "'");
                        return obj[m_IDCombAuthObj];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoManualGroup");
                }
            }
            set
            {
                // The member refreshes itself before the change only when the root allows setters
                // to do so.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                // If CanChange returns false, the setter quietly does nothing. A null value throws
                // DWCoreEmptyArgumentException. A group under another root throws
                // InconsistentMemberPropertyException, which carries both CosIDs.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDCombAuthObj = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("SsoManualGroup");
                    }
                    // The object is marked changed only after a new id has been stored.
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Like SsoManualGroupID, this internal setter changes the id without any permission check
        /// or change mark.
        /// </summary>
        public Guid SsoRoleID
        {
            get { return m_IDRole; }
            internal set { m_IDRole = value; }
        }
        /// <summary>
        /// Resolves the role the same way the group is resolved: an empty id throws, a cached
        /// SsoRole is returned as is, and otherwise a one-id SsoRoles collection is loaded and read
        /// by key.
        /// </summary>
        public SsoRole SsoRole
        {
            get
            {
                if (m_IDRole != Guid.Empty)
                {
                    ITreeBase cachedObject = Root().Cache.GetObject(m_IDRole);
                    if (cachedObject is SsoRole)
                    {
                        return (SsoRole)cachedObject;
                    }
                    else
                    {
                        SsoRoles obj = Root().Factory.CreateSsoRoles(null, IsReadOnly);
                        obj.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                        return obj[m_IDRole];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoRole");
                }
            }
            // The same rules as the group setter apply: the optional refresh, a silent no-op when
            // CanChange refuses, exceptions for null or for another root, and SetChanged only
            // after the role's id is stored.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDRole = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("SsoRole");
                    }
                    SetChanged();
                }
            }
        }
        #endregion

    }
}
