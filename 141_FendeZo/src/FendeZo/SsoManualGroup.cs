/*
 * Holds one manual group row as a COM-visible data object, moving values between a DataRow and
 * private fields in both directions. RefreshMember fills the fields from a row, the property
 * setters change a field only when CanChange(true) allows it and then call SetChanged, and
 * UpdateMember writes the fields back into a value array in the table's column order. Six child
 * collections are built on first access, filtered by this group's ID in upper case, and cached in
 * fields. RefreshCollections refreshes the cached ones, Clear drops them, and
 * UpdateWithChildCollections saves this row before the cached collections. Guid.Empty stands for
 * "no parent group" and is written as DBNull.
 */
using System;
using System.Runtime.InteropServices;
using System.Data;
using System.Xml;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using System.ComponentModel;


namespace FendeZo
{
    /// <summary>
    /// The SsoManualGroup implementation
    /// </summary>
    [Guid("1e9d16ad-f250-4c1c-9c61-de5fb085d83d")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Description("Manual group ")]
    [ComVisible(true)]
    public class SsoManualGroup : DataObjectBase
    {
        /// <summary>
        /// static const for OBJECT_TYPE
        /// </summary>
        internal const string OBJECT_TYPE = "SsoManualGroup";
        /// <summary>
        /// implements OBJECTGROUP_SSO from abstract
        /// </summary>
        internal const bool OBJECTGROUP_SSO = true;
        /// <summary>field for m_ID</summary>
        private System.Guid m_ID;
        /// <summary>
        /// static const for MEMBER_ID
        /// </summary>
        internal const string MEMBER_ID = "ID";

        /// <summary>field for m_Name</summary>
        private string m_Name = string.Empty;
        /// <summary>
        /// static const for MEMBER_NAME
        /// </summary>
        internal const string MEMBER_NAME = "Name";

        /// <summary>field for m_Description</summary>
        private string m_Description = null;
        /// <summary>
        /// static const for MEMBER_DESCRIPTION
        /// </summary>
        internal const string MEMBER_DESCRIPTION = "Description";

        /// <summary>field for m_IDParentManualGroup</summary>
        private System.Guid m_IDParentManualGroup = System.Guid.Empty;
        /// <summary>
        /// static const for MEMBER_IDPARENTMANUALGROUP
        /// </summary>
        internal const string MEMBER_IDPARENTMANUALGROUP = "IDParentManualGroup";

        /// <summary>field for m_AccountDisabled</summary>
        private bool m_AccountDisabled;
        /// <summary>
        /// static const for MEMBER_ACCOUNTDISABLED
        /// </summary>
        internal const string MEMBER_ACCOUNTDISABLED = "AccountDisabled";

        /// <summary>field for m_Validity</summary>
        private string m_Validity = null;
        /// <summary>
        /// static const for MEMBER_VALIDITY
        /// </summary>
        internal const string MEMBER_VALIDITY = "Validity";



        /// <summary>
        /// constructor
        /// </summary>
        protected internal SsoManualGroup(DataCollectionBase Parent, bool ReadOnly)
            :
            base(Parent, ReadOnly)
        {
        }
        /// <summary>interface implementation</summary>
        [ComVisible(false)]
        public override System.Guid Identification()
        {
            // Returns the raw Guid, which is Guid.Empty until an ID has been assigned; the child
            // collection getters check for that value and build nothing before then.
            return m_ID;
        }
        /// <summary>interface implementation</summary>
        internal override void Identification(System.Guid ID)
        {
            // Unlike the public property setters, this assigns the ID directly, without CanChange
            // or SetChanged.
            m_ID = ID;
        }
        /// <summary>interface implementation</summary>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }
        /// <summary>interface implementation</summary>
        internal override bool IsSsoMember()
        {
            // Always true here, because it returns the constant OBJECTGROUP_SSO.
            return OBJECTGROUP_SSO;
        }
        /// <summary>interface implementation</summary>
        internal override bool MultipleParentType()
        {
            return true;
        }
        /// <summary>interface implementation</summary>
        [ComVisible(false)]
        public override string IdentificationName()
        {
            // Calls OnAccess before reading the name, as the public getters do; Identification and
            // the ID property read m_ID without it.
            OnAccess();
            return m_Name;
        }
        /// <summary>interface implementation</summary>
        [ComVisible(false)]
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }
        /// <summary>static member</summary>
        [ComVisible(false)]
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }
        /// <summary>interface implementation</summary>
        protected override void RefreshCollections()
        {
            // Compares the string form, so an unassigned ID
            // ("00000000-0000-0000-0000-000000000000") returns at once. Only collections that
            // already exist are refreshed; the others are built fresh on their next access anyway.
            if (ID == System.Guid.Empty.ToString()) return;
            if (m_SsoManualGroups != null) m_SsoManualGroups.ForceRefresh();
            if (m_SsoCustomGroupManualGroups != null) m_SsoCustomGroupManualGroups.ForceRefresh();
            if (m_SsoCustomUserManualGroups != null) m_SsoCustomUserManualGroups.ForceRefresh();
            if (m_SsoManualUserManualGroups != null) m_SsoManualUserManualGroups.ForceRefresh();
            if (m_SsoManualGroupRoles != null) m_SsoManualGroupRoles.ForceRefresh();
            if (m_SsoManualGroupPropertyValues != null) m_SsoManualGroupPropertyValues.ForceRefresh();
        }
        /// <summary>
        /// overridden in member types
        /// </summary>
        override protected bool MakeNameUnique()
        {
            // Returns false for this type, so no name adjustment is asked for from here.
            return false;
        }

        /// <summary>
        /// overridden function for Clear
        /// </summary>
        protected internal override void Clear()
        {
            // Resets the base state first, then puts each field back to its initializer value;
            // m_ID is not touched. The collection fields become null, so the next getter call
            // rebuilds them with the current ID.
            base.Clear();
            m_Name = string.Empty;
            m_Description = null;
            m_IDParentManualGroup = System.Guid.Empty;
            m_AccountDisabled = false;
            m_Validity = null;
            m_SsoManualGroups = null;
            m_SsoCustomGroupManualGroups = null;
            m_SsoCustomUserManualGroups = null;
            m_SsoManualUserManualGroups = null;
            m_SsoManualGroupRoles = null;
            m_SsoManualGroupPropertyValues = null;
        }
        /// <summary>
        /// overridden function for refresh member variables
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // The ID value is turned into text before conversion, so the column may hold either a
            // Guid or its string form. Name is cast directly, so a DBNull name makes the cast
            // throw an InvalidCastException.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

            m_Name = (string)dr[MEMBER_NAME];

            // The nullable columns are tested for DBNull and mapped to null or Guid.Empty, so none
            // of the fields ever holds DBNull.
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            else
                m_Description = null;

            if (!(dr[MEMBER_IDPARENTMANUALGROUP] is System.DBNull))
                m_IDParentManualGroup = DWConvertion.ToGuid(dr[MEMBER_IDPARENTMANUALGROUP].ToString());
            else
                m_IDParentManualGroup = System.Guid.Empty;

            // The raw column value goes to DWConvertion.ToBoolean without a DBNull test of its
            // own.
            m_AccountDisabled = DWConvertion.ToBoolean(dr[MEMBER_ACCOUNTDISABLED]);

            if (!(dr[MEMBER_VALIDITY] is System.DBNull))
                m_Validity = (string)dr[MEMBER_VALIDITY];
            else
                m_Validity = null;
        }
        /// <summary>
        /// overridden function for update member variables
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // The array stands for the whole row, so lazy properties are loaded before any value
            // is written; LoadLazy in this class only checks IsValid and sets no field.
            if (!LazyLoaded()) LoadLazyProperties(true);

            // Each value is placed by column name, so the array follows the DataTable's column
            // order, not the order here. A missing column gives IndexOf -1, and the indexer then
            // throws an IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            // Description and Validity go in as they are, so a null field becomes a null entry;
            // only the parent ID is translated.
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            // Mirrors RefreshMember: Guid.Empty means "no parent" and is stored as DBNull; any
            // other Guid is stored as it is.
            if (m_IDParentManualGroup == System.Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDPARENTMANUALGROUP)] = System.DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_IDPARENTMANUALGROUP)] = m_IDParentManualGroup;
            arr[dt.Columns.IndexOf(MEMBER_ACCOUNTDISABLED)] = m_AccountDisabled;
            arr[dt.Columns.IndexOf(MEMBER_VALIDITY)] = m_Validity;
        }
        /// <summary>
        /// overridden function for lazy loaded members
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // This type has no lazily loaded fields, so an invalid object returns and a valid one
            // does nothing further.
            if (!IsValid) return;
        }
        /// <summary>
        /// overridden function to restore all child collections from database
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An object that is not valid saves nothing and still reports success.
            if (IsValid)
            {
                // The row itself is saved only when it is checked out or new. A false from Update
                // ends the method before any collection is touched.
                if (IsCheckedout || IsNew)
                    if (!Update(throwException))
                        return false;
                //collections first, if this is my parent
                if (m_SsoManualGroupPropertyValues != null)
                    if (!m_SsoManualGroupPropertyValues.UpdateChilds(recursive, throwException)) return false;
                // Property values and roles are saved whenever they are cached. Custom group
                // links, custom user links, manual user links and subgroups are saved only when
                // recursive is true. The order is property values, custom groups, custom users,
                // roles, manual users, subgroups, and the first false skips everything after it.
                if (recursive && m_SsoCustomGroupManualGroups != null)
                    if (!m_SsoCustomGroupManualGroups.UpdateChilds(recursive, throwException)) return false;
                if (recursive && m_SsoCustomUserManualGroups != null)
                    if (!m_SsoCustomUserManualGroups.UpdateChilds(recursive, throwException)) return false;
                if (m_SsoManualGroupRoles != null)
                    if (!m_SsoManualGroupRoles.UpdateChilds(recursive, throwException)) return false;
                if (recursive && m_SsoManualUserManualGroups != null)
                    if (!m_SsoManualUserManualGroups.UpdateChilds(recursive, throwException)) return false;
                if (recursive && m_SsoManualGroups != null)
                    if (!m_SsoManualGroups.UpdateChilds(recursive, throwException)) return false;
            }
            // Also reached when the object is invalid or when no collection is cached.
            return true;
        }
        #region accessing the member variables
        ///<summary>
        /// The implementation of read-only ID of the data object
        ///</summary>
        public string ID
        {
            // Guid.ToString() gives lower-case hyphenated text, while the collection filters use
            // the upper-case form.
            [DispId(50000)]
            [Description("read-only ID of the data object")]
            get { return m_ID.ToString(); }
        }
        ///<summary>
        /// The implementation of Returns the parent object.
        ///</summary>
        public SsoManualGroups Parent
        {
            // Casts the base parent field, so a parent that is not an SsoManualGroups collection
            // makes the getter throw an InvalidCastException.
            [DispId(50001)]
            [Description("Returns the parent object.")]
            get { OnAccess(); return (SsoManualGroups)m_Parent; }
        }
        ///<summary>
        /// The implementation of return the SsoManualGroupHistories collection
        ///</summary>
        public SsoManualGroupHistories History
        {
            [DispId(50002)]
            [Description("return the SsoManualGroupHistories collection")]
            get
            {
                try
                {
                    // A new history collection is created and initialised with this object on
                    // every read; nothing is cached. Any failure is rethrown as a
                    // COMTreeException.
                    SsoManualGroupHistories childs = new SsoManualGroupHistories(Root);
                    childs.Init(this);
                    return childs;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }
        ///<summary>
        /// The implementation of Unique Name of the manual group 
        ///</summary>
        public string Name
        {
            [DispId(110)]
            [Description("Unique Name of the manual group ")]
            get { OnAccess(); return m_Name; }
            set
            {
                // When CanChange(true) returns false, the field stays as it was and SetChanged is
                // not called; the other setters follow the same pattern.
                if (this.CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }
        ///<summary>
        /// The implementation of Description of the manual group
        ///</summary>
        public string Description
        {
            [DispId(120)]
            [Description("Description of the manual group")]
            get { OnAccess(); return m_Description; }
            set
            {
                if (this.CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }
        ///<summary>
        /// The implementation of Referenced ID of  the parent group if available, otherwise not set
        ///</summary>
        internal System.Guid IDParentManualGroup
        {
            // This property is internal, so it is not part of the public COM surface. Assigning
            // Guid.Empty marks the group as having no parent, and UpdateMember then writes DBNull.
            [DispId(130)]
            [Description("Referenced ID of  the parent group if available, otherwise not set")]
            get { OnAccess(); return m_IDParentManualGroup; }
            set
            {
                if (this.CanChange(true))
                {
                    m_IDParentManualGroup = value;
                    SetChanged();
                }
            }
        }
        ///<summary>
        /// The implementation of If set to true, the account is disabled.
        ///</summary>
        public bool AccountDisabled
        {
            [DispId(140)]
            [Description("If set to true, the account is disabled.")]
            get { OnAccess(); return m_AccountDisabled; }
            set
            {
                if (this.CanChange(true))
                {
                    m_AccountDisabled = value;
                    SetChanged();
                }
            }
        }
        ///<summary>
        /// The implementation of Contains Xml structure defining the validity of the object, otherwise null.
        ///</summary>
        public string Validity
        {
            // Holds the raw validity text; ValidityObject reads and writes this same field through
            // ValidityDate.
            [DispId(150)]
            [Description("Contains Xml structure defining the validity of the object, otherwise null.")]
            get { OnAccess(); return m_Validity; }
            set
            {
                if (this.CanChange(true))
                {
                    m_Validity = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Cache for the subgroup collection: null until the first read with a non-empty ID, and
        /// reset to null by Clear. The other collection fields below follow the same rule.
        /// </summary>
        private SsoManualGroups m_SsoManualGroups = null;
        /// <summary>
        /// The implementation of Returns the main SsoManualGroups collection.
        /// </summary>
        public SsoManualGroups SsoManualGroups
        {
            [DispId(130)]
            [Description("Returns the main SsoManualGroups collection.")]
            get
            {
                try
                {
                    // Built only once and only after an ID exists; a new group with Guid.Empty
                    // gets null back. The filter selects groups whose parent column equals this
                    // ID, so an ID of ab12... gives IDParentManualGroup='AB12...' after WC_PREFIX.
                    if (m_SsoManualGroups == null && Identification() != System.Guid.Empty)
                    {
                        // The collection takes this group's read-only flag, so children of a
                        // read-only group are created read-only too.
                        m_SsoManualGroups = Root.Factory.CreateSsoManualGroups(this, this.IsReadOnly);
                        m_SsoManualGroups.Init(WC_PREFIX + MEMBER_IDPARENTMANUALGROUP + "='" + Identification().ToString().ToUpper() + "'");
                    }
                    return m_SsoManualGroups;
                }
                catch (Exception ex)
                {
                    // Any exception from creation or Init is wrapped in a COMTreeException, as in
                    // the other collection getters.
                    throw new COMTreeException(ex);
                }
            }
        }
        private SsoCustomGroupManualGroups m_SsoCustomGroupManualGroups = null;
        /// <summary>
        /// The implementation of Returns the main SsoCustomGroupManualGroups collection.
        /// </summary>
        public SsoCustomGroupManualGroups SsoCustomGroupManualGroups
        {
            [DispId(113000)]
            [Description("Returns the main SsoCustomGroupManualGroups collection.")]
            get
            {
                try
                {
                    // The custom group link rows are filtered on their IDManualGroup column, with
                    // the ID in upper case.
                    if (m_SsoCustomGroupManualGroups == null && Identification() != System.Guid.Empty)
                    {
                        m_SsoCustomGroupManualGroups = Root.Factory.CreateSsoCustomGroupManualGroups(this, this.IsReadOnly);
                        m_SsoCustomGroupManualGroups.Init(WC_PREFIX + "IDManualGroup='" + Identification().ToString().ToUpper() + "'");
                    }
                    return m_SsoCustomGroupManualGroups;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }
        private SsoCustomUserManualGroups m_SsoCustomUserManualGroups = null;
        /// <summary>
        /// The implementation of Returns the main SsoCustomUserManualGroups collection.
        /// </summary>
        public SsoCustomUserManualGroups SsoCustomUserManualGroups
        {
            [DispId(113200)]
            [Description("Returns the main SsoCustomUserManualGroups collection.")]
            get
            {
                try
                {
                    if (m_SsoCustomUserManualGroups == null && Identification() != System.Guid.Empty)
                    {
                        m_SsoCustomUserManualGroups = Root.Factory.CreateSsoCustomUserManualGroups(this, this.IsReadOnly);
                        // Same filter column as the custom group links, but applied to custom user
                        // link rows.
                        m_SsoCustomUserManualGroups.Init(WC_PREFIX + "IDManualGroup='" + Identification().ToString().ToUpper() + "'");
                    }
                    return m_SsoCustomUserManualGroups;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }
        private SsoManualUserManualGroups m_SsoManualUserManualGroups = null;
        /// <summary>
        /// The implementation of Returns the main SsoManualUserManualGroups collection.
        /// </summary>
        public SsoManualUserManualGroups SsoManualUserManualGroups
        {
            [DispId(113500)]
            [Description("Returns the main SsoManualUserManualGroups collection.")]
            get
            {
                try
                {
                    if (m_SsoManualUserManualGroups == null && Identification() != System.Guid.Empty)
                    {
                        m_SsoManualUserManualGroups = Root.Factory.CreateSsoManualUserManualGroups(this, this.IsReadOnly);
                        // Manual user link rows are matched on IDManualGroup as well.
                        m_SsoManualUserManualGroups.Init(WC_PREFIX + "IDManualGroup='" + Identification().ToString().ToUpper() + "'");
                    }
                    return m_SsoManualUserManualGroups;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }
        private SsoManualGroupRoles m_SsoManualGroupRoles = null;
        /// <summary>
        /// The implementation of Returns the main SsoManualGroupRoles collection.
        /// </summary>
        public SsoManualGroupRoles SsoManualGroupRoles
        {
            [DispId(114300)]
            [Description("Returns the main SsoManualGroupRoles collection.")]
            get
            {
                try
                {
                    if (m_SsoManualGroupRoles == null && Identification() != System.Guid.Empty)
                    {
                        m_SsoManualGroupRoles = Root.Factory.CreateSsoManualGroupRoles(this, this.IsReadOnly);
                        // Roles are filtered on the IDCombAuthObj column rather than
                        // IDManualGroup, with the same upper-case ID.
                        m_SsoManualGroupRoles.Init(WC_PREFIX + "IDCombAuthObj='" + Identification().ToString().ToUpper() + "'");
                    }
                    return m_SsoManualGroupRoles;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }
        private SsoManualGroupPropertyValues m_SsoManualGroupPropertyValues = null;
        /// <summary>
        /// The implementation of Returns the main SsoManualGroupPropertyValues collection.
        /// </summary>
        public SsoManualGroupPropertyValues SsoManualGroupPropertyValues
        {
            [DispId(114000)]
            [Description("Returns the main SsoManualGroupPropertyValues collection.")]
            get
            {
                try
                {
                    if (m_SsoManualGroupPropertyValues == null && Identification() != System.Guid.Empty)
                    {
                        m_SsoManualGroupPropertyValues = Root.Factory.CreateSsoManualGroupPropertyValues(this, this.IsReadOnly);
                        // Property values also use IDCombAuthObj, so roles and property values
                        // share one filter text for a given group.
                        m_SsoManualGroupPropertyValues.Init(WC_PREFIX + "IDCombAuthObj='" + Identification().ToString().ToUpper() + "'");
                    }
                    return m_SsoManualGroupPropertyValues;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }
        ///<summary>
        /// The implementation of Get or set the validity object defineing the valid datetime range of the group
        ///</summary>
        public ValidityDate ValidityObject
        {
            [DispId(50010)]
            [Description("Get or set the validity object defineing the valid datetime range of the group")]
            get
            {
                OnAccess();
                // Each read builds a new ValidityDate from m_Validity, which may be null. Changes
                // to the returned object do not reach the group until it is assigned back through
                // the setter.
                ValidityDate val = new ValidityDate();
                val.Deserialize(m_Validity);
                return val;
            }
            set
            {
                if (this.CanChange(true))
                {
                    // Stores the serialized text in the same field that Validity exposes.
                    // CanChange is checked first, and a null value then throws a
                    // NullReferenceException when Serialize is called.
                    m_Validity = value.Serialize();
                    SetChanged();
                }
            }
        }
        #endregion

    }
}
