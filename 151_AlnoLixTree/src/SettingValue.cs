/*
 * Maps one row of the SettingValue table, a text value attached to a setting Guid, onto a tree
 * object. The base class calls RefreshMember to copy a DataRow into the fields, UpdateMember to
 * write them back into a row array by column name, and Clear to reset them. SettingID exposes the
 * raw Guid. Setting resolves it through the root's cache or a one-row Settings collection and
 * accepts only non-null settings from the same root. Value is read and written directly; its
 * setter honours CanChange and calls SetChanged. Lazy loading is off, so every column is read on
 * refresh.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
    /**********************
    Database Table Structure
    CREATE TABLE [SettingValue] (
        [ID] [uniqueidentifier] NOT NULL ,
        [IDSetting] [uniqueidentifier] NOT NULL ,
        [Value] [ntext] NOT NULL ,
    )	
    **********************/
    #region Member Class

    public class SettingValue : DataObjectBase
    {
        // internal constants
        internal const string CLASSNAME = "SettingValue";
        /// <summary>
        /// Returned by both ObjectType and the static ObjectName.
        /// </summary>
        internal const string OBJECT_TYPE = "SettingValue";
        /// <summary>
        /// Returned by IsSsoMember, so this type reports itself as not an SSO member.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Column names shared by the mapping methods and the static Property_ accessors.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDSETTING = "IDSetting";
        internal const string MEMBER_VALUE = "Value";

        // member variables

        private Guid m_ID;
        /// <summary>
        /// Guid.Empty in m_IDSetting makes the Setting getter throw EmptyMemberPropertyException.
        /// </summary>
        private Guid m_IDSetting;
        /// <summary>
        /// Holds the ntext Value column; null stands for a database NULL.
        /// </summary>
        private string m_Value;
        #region Properties declaration

        /// <summary>
        /// `new` hides a Property_ID declared higher up; these accessors expose the column-name
        /// constants.
        /// </summary>
        public new static string Property_ID
        {
            get { return SettingValue.MEMBER_ID; }
        }
        public static string Property_IDSetting
        {
            get { return SettingValue.MEMBER_IDSETTING; }
        }
        public static string Property_Value
        {
            get { return SettingValue.MEMBER_VALUE; }
        }

        #endregion
        #region "SettingValue" /// SettingValue Constructors


        /// <summary>
        /// Every mapped column must appear here and in RefreshMember and UpdateMember alike.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection Names = new StringCollection();
            Names.Add(MEMBER_ID);
            Names.Add(MEMBER_IDSETTING);
            Names.Add(MEMBER_VALUE);
            return Names;
        }
        #endregion
        protected internal SettingValue(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly) { }

        /// <summary>
        /// Identity is the ID column, the key the owning collection uses.
        /// </summary>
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

        /// <summary>
        /// The table has no name column, so an empty name is reported.
        /// </summary>
        public override string IdentificationName()
        {
            return string.Empty;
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
            if (ID != Guid.Empty) { }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Base state is cleared first; m_ID is not touched by this override.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDSetting = Guid.Empty;
            m_Value = null;
        }

        /// <summary>
        /// Lazy loading is off, so RefreshMember loads Value together with the Guids.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        /// <summary>
        /// Value is tested for DBNull before the cast, since casting DBNull to string would throw
        /// InvalidCastException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
            if (!(dr[MEMBER_VALUE] is DBNull))
                m_Value = (string)dr[MEMBER_VALUE];
            else
                m_Value = null;
        }

        /// <summary>
        /// Columns are located by name; a null m_Value is stored as null in the array.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
        }

        protected override void UpdateMemberFinished(){}

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!IsValid) { }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive) {}

        /// <summary>
        /// Saves only a valid object that is checked out or new; returns false only when Update
        /// fails.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
                if (IsCheckedout || IsNew)
                    if (!Update(throwException))
                        return false;
            return true;
        }
        public Guid ID
        {
            get { return m_ID; }
        }


        /// <summary>
        /// Calls OnAccess, then casts the base m_Parent to SettingValues.
        /// </summary>
        public SettingValues Parent
        {
            get
            {
                OnAccess();
                return (SettingValues)m_Parent;
            }
        }
        /// <summary>
        /// Builds a new history collection through the factory on every read.
        /// </summary>
        public SettingValueHistories History
        {
            get
            {
                SettingValueHistories coll = this.Root().Factory.CreateSettingValueHistories(this.Root(), this);
                return coll;
            }
        }
        /// <summary>
        /// The internal setter changes the link without CanChange or SetChanged.
        /// </summary>
        public Guid SettingID
        {
            get
            {
                return m_IDSetting;
            }
            internal set
            {
                m_IDSetting = value;
            }
        }

        /// <summary>
        /// Calls OnAccess, then resolves the setting from the cache. If the cache holds no Setting,
        /// it loads a parentless Settings collection filtered on the upper-case Guid and returns
        /// its entry for that Guid.
        /// </summary>
        public Setting Setting
        {
            get
            {
                OnAccess();
                if (m_IDSetting != Guid.Empty)
                {
                    ITreeBase o = Root().Cache.GetObject(m_IDSetting);
                    if (o is Setting)
                        return (Setting)o;
                    else
                    {
                        Settings objs = this.Root().Factory.CreateSettings(null, IsReadOnly);
                        objs.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
                        return objs[m_IDSetting];
                    }
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
            }
            // When CanChange(true) is false nothing happens. Null or a setting from another root
            // throws before SetChanged.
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
                        if (Root() == value.Root())
                            m_IDSetting = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("Setting");
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// The getter calls OnAccess before reading. The setter accepts null, unlike the Setting
        /// setter, and marks the object changed only when CanChange allows it.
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
                if (this.Root().AllowSetterToRefreshMember)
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
    #endregion
}
