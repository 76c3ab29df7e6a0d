/*
 * Represents one stored row that links a role to a setting and holds a string value for that pair.
 * It is built on DataObjectBase, which drives the data path. RefreshMember copies a DataRow into
 * the private fields, the property setters change those fields and mark the object changed, and
 * UpdateMember writes the fields back into a row array when UpdateWithChildCollections asks for a
 * save. Role and Setting turn their stored IDs into objects, first through the root's cache and
 * otherwise by loading a one-row collection from the factory. The object has no lazy members and
 * no name of its own.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.ServerConnect;
using AlnoLix.ServerAPI;
using AlnoLix.LogAPI;
using AlnoLix.Tree;
using AlnoLix.ServerLibrary;
using QuateTo.Tools;

namespace AlnoLix.Tree
{
    public class AleaRoleSetting : DataObjectBase
    {

        #region CONSTANTS
        internal const string CLASSNAME = "AleaRoleSetting";
        /// <summary>
        /// ObjectType and ObjectName report this value, not CLASSNAME, so anything keyed on the
        /// object type sees this string.
        /// </summary>
        internal const string OBJECT_TYPE = "ProjectOrModelRoleSetting";
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Column names of the backing table; RefreshMember and UpdateMember read and write columns
        /// by these names, and DataMembers lists them.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDSETTING = "IDSetting";
        internal const string MEMBER_VALUE = "Value";

        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
        public static string Property_IDRole
        {
            get { return MEMBER_IDROLE; }
        }
        public static string Property_IDSetting
        {
            get { return MEMBER_IDSETTING; }
        }
        public static string Property_Value
        {
            get { return MEMBER_VALUE; }
        }
        /// <summary>
        /// Builds a new collection on every call, listing the four columns in the order ID, IDRole,
        /// IDSetting, Value.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() { MEMBER_ID, MEMBER_IDROLE, MEMBER_IDSETTING, MEMBER_VALUE };
        }
        #endregion

        #region CONSTRUCTION
        protected internal AleaRoleSetting(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        #endregion

        #region DATAOBJECTBASE IMPLEMENTATION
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
        public override string IdentificationName()
        {
            return string.Empty;
        }
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }
        public static string ObjectName() { return OBJECT_TYPE; }
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty) return;
        }
        protected override bool MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// Runs the base reset first, then sets the role and setting links to Guid.Empty and the
        /// value to null; m_ID is left as it is.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            m_IDRole = Guid.Empty;
            m_IDSetting = Guid.Empty;
            m_Value = null;
        }
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        /// <summary>
        /// Copies one loaded row into the fields. The two link IDs are turned into text and parsed
        /// with DWConvertion.ToGuid without a NULL check. Value is cast straight to string, so that
        /// column must hold text or DBNull.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {

            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
            m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
            // A database NULL becomes a null Value, and UpdateMember writes that null back into
            // the array.
            if (!(dr[MEMBER_VALUE] is DBNull))
            {
                m_Value = (string)dr[MEMBER_VALUE];
            }
            else
            {
                m_Value = null;
            }
        }
        /// <summary>
        /// Puts each field at the index the table reports for its column name, so the order of
        /// columns in dt does not matter.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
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
            if (IsValid) return;
        }
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Saves only when the object is valid and is either checked out or new; in every other
        /// case nothing is written and true is returned. False comes back only when
        /// Update(throwException) reports failure.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region PROPERTIES
        public Guid ID
        {
            get { return m_ID; }
        }
        public AleaRoleSettings Parent
        {
            get
            {
                // OnAccess runs before the parent is handed out, and m_Parent is cast to
                // AleaRoleSettings.
                OnAccess();
                return (AleaRoleSettings)m_Parent;
            }
        }
        public AleaRoleSettingHistories History
        {
            get
            {
                // Each read asks the root's factory for a new history collection bound to this
                // root and this object.
                AleaRoleSettingHistories list = this.Root().Factory.CreateAleaRoleSettingHistories(this.Root(), this);
                return list;
            }
        }
        public Guid IDRole
        {
            get { OnAccess(); return m_IDRole; }
            // OnAccess runs first only when the root allows setters to refresh members. The new ID
            // is stored and the object marked changed only when CanChange(true) returns true;
            // otherwise the assignment is dropped without an error.
            set
            {
                if (this.Root().AllowSetterToRefreshMember == true)
                {
                    OnAccess();
                }
                if (CanChange(true) == true)
                {
                    m_IDRole = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Returns null when no role is linked. Otherwise a cached AleaRole with that ID is
        /// returned. If the cache holds nothing of that type, a role collection is created with no
        /// parent, initialised with a filter of WC_PREFIX plus ID='&lt;GUID&gt;', and indexed by
        /// the ID.
        /// </summary>
        public AleaRole Role
        {
            get
            {
                if (!m_IDRole.Equals(Guid.Empty))
                {
                    ITreeBase item = this.Root().Cache.GetObject(m_IDRole);
                    if (item is AleaRole)
                    {
                        return (AleaRole)item;
                    }
                    else
                    {
                        AleaRoles list = this.Root().Factory.CreateAleaRoles(null, IsReadOnly);
                        // The GUID is upper-cased before it goes into the filter text.
                        list.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                        return list[m_IDRole];
                    }
                }
                else
                {
                    return null;
                }
            }
        }
        public Guid SettingID
        {
            get { return m_IDSetting; }
            // This internal setter stores the ID directly, without the OnAccess and CanChange
            // checks or the SetChanged call that the Setting setter goes through.
            internal set { m_IDSetting = value; }
        }
        /// <summary>
        /// Unlike Role, an empty setting ID is an error here: the getter throws
        /// EmptyMemberPropertyException instead of returning null.
        /// </summary>
        public Setting Setting
        {
            get
            {
                OnAccess();
                if (!m_IDSetting.Equals(Guid.Empty))
                {
                    ITreeBase item = this.Root().Cache.GetObject(m_IDSetting);
                    if (item is Setting)
                    {
                        return (Setting)item;
                    }
                    else
                    {
                        Settings list = this.Root().Factory.CreateSettings(null, IsReadOnly);
                        list.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
                        return list[m_IDSetting];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Setting");
                }
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember == true)
                {
                    OnAccess();
                }
                if (CanChange(true) == true)
                {
                    // A null setting is rejected with DWCoreEmptyArgumentException. A setting from
                    // another root is rejected with InconsistentMemberPropertyException carrying
                    // both root CosIDs. In either case the field and the change state stay as they
                    // were.
                    if (value != null)
                    {
                        if (this.Root().Equals(value.Root()))
                        {
                            m_IDSetting = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("Setting");
                    }
                    // Reached only after a setting from the same root has been stored.
                    SetChanged();
                }
            }
        }
        public string Value
        {
            get { OnAccess(); return m_Value; }
            set
            {
                if (this.Root().AllowSetterToRefreshMember == true)
                {
                    OnAccess();
                }
                if (CanChange(true) == true)
                {
                    m_Value = value;
                    SetChanged();
                }
            }
        }
        #endregion

        #region DATAMEMBERS
        /// <summary>
        /// Backing fields; Guid.Empty in a link field means no link, and a null m_Value stands for
        /// a NULL column.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDRole;
        private Guid m_IDSetting;
        private string m_Value;
        #endregion
    }

}
