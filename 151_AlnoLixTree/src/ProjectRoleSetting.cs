/*
 * Represents one database row that links a role to a setting and holds an optional string value,
 * and moves those four fields between a DataRow and private fields. The base class calls
 * RefreshMember to fill the fields from a row, and UpdateMember to write them back into an object
 * array indexed by column; both use the same MEMBER_ constants that DataMembers lists. The public
 * setters may call OnAccess, then check CanChange(true) before they store a value and call
 * SetChanged. Saving goes through UpdateWithChildCollections, which calls Update only for
 * checked-out or new objects. Role and Setting look up the object for their ID in the root's cache
 * first, and otherwise load a collection filtered to that one ID.
 */
using System;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerConnect;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Project role setting object.
    /// </summary>
    public class ProjectRoleSetting : DataObjectBase
    {
        #region Constructing and Initializing
        internal const string CLASSNAME = "ProjectRoleSetting";
        /// <summary>
        /// ObjectType and the static ObjectName both return this value, so the type name is
        /// available with or without an instance.
        /// </summary>
        internal const string OBJECT_TYPE = "ProjectOrModelRoleSetting";
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// These four constants serve as DataRow column names in RefreshMember and as column
        /// lookups in UpdateMember, so changing one changes both the read and the write.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDSETTING = "IDSetting";
        internal const string MEMBER_VALUE = "Value";

        /// <summary>
        /// m_ID is set only by RefreshMember and by the internal Identification(Guid) overload. No
        /// public setter changes it, and the Clear below does not reset it.
        /// </summary>
        private System.Guid m_ID;
        private System.Guid m_IDRole;
        private System.Guid m_IDSetting;
        private string m_Value;

        /// <summary>
        /// String that can be used as name of column which contains ID of objects in database or XML file.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        /// <summary>
        /// String that can be used as name of column which contains IDRole of objects in database or XML file.
        /// </summary>
        public static string Property_IDRole { get { return MEMBER_IDROLE; } }
        /// <summary>
        /// String that can be used as name of column which contains IDSetting of objects in database or XML file.
        /// </summary>
        public static string Property_IDSetting { get { return MEMBER_IDSETTING; } }
        /// <summary>
        /// String that can be used as name of column which contains Value of objects in database or XML file.
        /// </summary>
        public static string Property_Value { get { return MEMBER_VALUE; } }

        /// <summary>
        /// Builds a new collection on every call, so a caller that edits the result does not affect
        /// other callers.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            System.Collections.Specialized.StringCollection dataMembers = new System.Collections.Specialized.StringCollection();
            dataMembers.AddRange(new string[] {MEMBER_ID,MEMBER_IDROLE,MEMBER_IDSETTING,MEMBER_VALUE});
            return dataMembers;
        }

        protected internal ProjectRoleSetting(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        public override System.Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(System.Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// The object has no name column, so its identification name is an empty string.
        /// </summary>
        public override string IdentificationName()
        {
            return String.Empty;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// After base.Clear, the role and setting IDs return to Guid.Empty and Value to null, the
        /// same null that RefreshMember gives for a DBNull column.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDRole = System.Guid.Empty;
            m_IDSetting = System.Guid.Empty;
            m_Value = null;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// The ID columns go through ToString before DWConvertion.ToGuid, so the converter always
        /// receives the column's text form. Value maps DBNull to null, and any other non-string
        /// column value makes the cast throw.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
            m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
            if (!(dr[MEMBER_VALUE] is DBNull))
            {
                m_Value = (String) dr[MEMBER_VALUE];
            }
            else
            {
                m_Value = null;
            }
        }

        /// <summary>
        /// Each field goes into the array slot at its column's index. If the table lacks a column,
        /// IndexOf returns -1 and the assignment throws. A null m_Value is written as plain null.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref System.Object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
            arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (this.IsValid)
            {
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
        #endregion

        #region Functionality
        /// <summary>
        /// An object that is invalid, or neither checked out nor new, writes nothing and counts as
        /// success. There are no child collections, so recursive is not used. The method returns
        /// false only when Update returns false.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!Update(throwException)) return false;
                }
            }
            return true;
        }
        #endregion

        #region Public members
        /// <summary>
        /// ID of object which determines specific object. 
        /// </summary>
        public Guid ID
        {
            // This getter reads m_ID directly and does not call OnAccess, unlike the other
            // getters.
            get { return m_ID; }
        }

        /// <summary>
        /// Collection object which contains this object.
        /// </summary>
        public new AlnoLix.Tree.ProjectRoleSettings Parent
        {
            get
            {
                // m_Parent is cast to ProjectRoleSettings, so an object held by any other
                // collection type throws InvalidCastException here.
                OnAccess();
                return (AlnoLix.Tree.ProjectRoleSettings)m_Parent;
            }
        }
        
        /// <summary>
        /// History objects of this object.
        /// </summary>
        public new AlnoLix.Tree.ProjectRoleSettingHistories History
        {
            get
            {
                // The factory is called on every read; this object keeps no reference to the
                // histories it returns.
                AlnoLix.Tree.ProjectRoleSettingHistories history = Root().Factory.CreateProjectRoleSettingHistories(Root(), this);
                return history;
            }
        }

        /// <summary>
        /// Reference to role not included in this project.
        /// </summary>
        public Guid IDRole
        {
            get
            {
                OnAccess();
                return m_IDRole;
            }
            set
            {
                // OnAccess runs only when the root allows setters to refresh members. If
                // CanChange(true) returns false, m_IDRole keeps its old value and the object is
                // not marked changed.
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_IDRole = value;
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// Reference to role not included in this project.
        /// </summary>
        public AlnoLix.Tree.ProjectRole Role
        {
            get
            {
                // Unlike Setting, this getter does not call OnAccess, and it returns null for an
                // empty ID instead of throwing. On a cache miss it loads a collection with no
                // parent, filtered on the ID in upper case, and returns the item for that ID.
                if (m_IDRole != Guid.Empty)
                {
                    ITreeBase r = Root().Cache.GetObject(m_IDRole);
                    if (r is ProjectRole)
                    {
                        return (AlnoLix.Tree.ProjectRole) r;
                    }
                    else
                    {
                        AlnoLix.Tree.ProjectRoles coll = Root().Factory.CreateProjectRoles(null, this.IsReadOnly);
                        coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                        return coll[m_IDRole];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// ID of reference to manager.Setting
        /// </summary>
        public Guid SettingID
        {
            // The getter skips OnAccess. The internal setter bypasses CanChange and SetChanged, so
            // a change made through it is not flagged for saving.
            get { return m_IDSetting; }
            internal set { m_IDSetting = value; }
        }

        /// <summary>
        /// Reference to manager.Setting
        /// </summary>
        public AlnoLix.Tree.Setting Setting
        {
            get
            {
                OnAccess();
                if (m_IDSetting != Guid.Empty)
                {
                    // The cache is tried first. Only an object that is actually a Setting is
                    // returned from it; any other cached type falls through to the collection
                    // query.
                    ITreeBase r = Root().Cache.GetObject(m_IDSetting);
                    if (r is AlnoLix.Tree.Setting)
                    {
                        return (AlnoLix.Tree.Setting ) r;
                    }
                    else
                    {
                        AlnoLix.Tree.Settings coll = Root().Factory.CreateSettings(null, this.IsReadOnly);
                        coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
                        return coll[m_IDSetting];
                    }
                }
                else
                {
                    // An empty setting ID is treated as an error here, whereas Role returns null
                    // in that case.
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Setting");
                }
            }
            set
            {
                if(Root().AllowSetterToRefreshMember){
                    OnAccess();
                }
                if(CanChange(true)){
                    if (value!=null)
                    {
                        // Only a Setting from the same root object is accepted. A setting from
                        // another root throws with the CosID of both roots, and null throws
                        // DWCoreEmptyArgumentException. Because both of those branches throw,
                        // SetChanged runs only after an ID has been stored.
                        if(Root() == value.Root())
                        {
                            m_IDSetting = value.Identification();
                        } else {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType  (),Root().CosID,value.Root().CosID);
                        }
                    } else {
                        throw new DWCoreEmptyArgumentException("Setting");
                    }
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// A null value is allowed and stored as it is, matching the null that RefreshMember
        /// produces from DBNull.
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
                if(Root().AllowSetterToRefreshMember){
                    OnAccess();
                }
                if(CanChange(true)){
                    m_Value = value;
                    this.SetChanged();
                }
            }
        }
        #endregion


    }
}
