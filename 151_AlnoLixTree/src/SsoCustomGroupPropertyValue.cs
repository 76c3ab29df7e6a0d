/*
 * Maps one database row of a property value tied to a custom group onto an in-memory object
 * derived from DataObjectBase. The identifier, the property definition ID and the combined auth
 * object ID are read directly in RefreshMember. The string, XML and binary values are loaded
 * lazily through LoadLazy, and each has its own loaded flag and changed flag. Setters check
 * CanChange, mark the value as loaded and changed, and call SetChanged. UpdateMember makes sure
 * lazy values are loaded before it copies all six fields into the row array, and
 * UpdateMemberFinished clears the changed flags so FreeUnchangedLazyProperties can later drop the
 * cached values. Linked definition and group objects are looked up in the root cache first, then
 * loaded as a one-item collection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Specialized;
using System.IO;

using AlnoLix.ServerAPI.Database;
using System.Security;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	#region SsoCustomGroupPropertyValue Class

	/// <summary>
	/// One stored property value belonging to a custom group, identified by m_ID and linked to a
	/// property definition and to a combined auth object by their Guids.
	/// </summary>
	public class SsoCustomGroupPropertyValue : DataObjectBase
	{
        internal const String CLASSNAME = "SsoCustomGroupPropertyValue";
        /// <summary>
        /// ObjectType and ObjectName both return this value rather than CLASSNAME.
        /// </summary>
        internal const String OBJECT_TYPE = "SsoPropertyValue";

        /// <summary>
        /// IsSsoMember returns this constant, so every instance reports itself as an SSO member.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = true;

        /// <summary>
        /// These names are used as column keys in DataRow and DataTable lookups, listed by
        /// DataMembers and exposed through the static Property_ getters, so they must match the
        /// data source's column names.
        /// </summary>
        internal const String MEMBER_ID = "ID";
        internal const String MEMBER_IDSSOPROPERTYDEFINITION = "IDSsoPropertyDefinition";
        internal const String MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
        internal const String MEMBER_STRINGVALUE = "StringValue";
        internal const String MEMBER_XMLVALUE = "XmlValue";
        internal const String MEMBER_BINARYVALUE = "BinaryValue";

        // In memory representation of properties
        #region Private Members and Lazy members

        private Guid	m_ID = Guid.Empty;
        /// <summary>
        /// Read directly from the row in RefreshMember, unlike the three value fields below, which
        /// are loaded lazily.
        /// </summary>
        private Guid	m_IDSsoPropertyDefinition = Guid.Empty;
        private Guid	m_IDCombAuthObj = Guid.Empty;
        private string  m_StringValue = null;
        /// <summary>
        /// A Lazy flag set to true means the field holds a loaded or assigned value. A Changed flag
        /// set to true means the value was assigned after the last load or save.
        /// </summary>
        private bool    m_Lazy_StringValue = false;
        private bool    m_Changed_StringValue = false;
        private string  m_XmlValue = null;
        private bool    m_Lazy_XmlValue = false;
        private bool    m_Changed_XmlValue = false;
        private byte[]  m_BinaryValue = null;
        private bool    m_Lazy_BinaryValue = false;
        private bool    m_Changed_BinaryValue = false;

        #endregion

        #region MemberFields

        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDSsoPropertyDefinition
        {
            get { return MEMBER_IDSSOPROPERTYDEFINITION; }
        }

        public static string Property_IDCombAuthObj
        {
            get { return MEMBER_IDCOMBAUTHOBJ; }
        }

        public static string Property_StringValue
        {
            get { return MEMBER_STRINGVALUE; }
        }

        public static string Property_XmlValue
        {
            get { return MEMBER_XMLVALUE; }
        }

        public static string Property_BinaryValue
        {
            get { return MEMBER_BINARYVALUE; }
        }

        #endregion

        #region MemberLists and members array

        /// <summary>
        /// Builds a new collection on each call, holding the six column names in the same order as
        /// the MEMBER_ constants.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() 
            { MEMBER_ID,
              MEMBER_IDSSOPROPERTYDEFINITION,
              MEMBER_IDCOMBAUTHOBJ,
              MEMBER_STRINGVALUE,
              MEMBER_XMLVALUE,
              MEMBER_BINARYVALUE};
        }

        #endregion

        ///<summary>
        ///
        ///  Constructor - protected for this class and should not be used from outside this dll.
        ///
        ////<summary>
        protected internal SsoCustomGroupPropertyValue(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        ///<summary>
        ///
        ///  Basic type methods
        ///
        ////<summary>
		public override Guid Identification()
		{
			return m_ID;
		}

        /// <summary>
        /// Internal counterpart of the public ID getter; it only assigns m_ID and does not call
        /// SetChanged.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override String IdentificationColumn()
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
		/// Always returns an empty name; MakeNameUnique returning false means no name uniqueness is
		/// enforced among siblings.
		/// </summary>
		public override String IdentificationName()
		{
			return "";
		}

		public override String ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static String ObjectName()
		{
			return OBJECT_TYPE;
		}

        ///<summary>
        ///
        ///  Child, parent methods
        ///
        ////<summary>

        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty)
                return;
        }

        ///<summary>
        ///
        ///  Individual item: instance methods 
        ///                   - member properties
        ///                   - child members acess
        ///                   - foreign members acess
        ///
        ////<summary>
        #region IndividualItem

        #region Checking and validation methods (private)

        #endregion 

        #region Methods requested by DataObjectBase
        /// <summary>
        /// Method returns true if object name should be forced unique among siblings
        /// </summary>
        /// <returns></returns>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets the key links and all three lazy values and their loaded flags. m_ID and the
        /// Changed flags are left as they are.
        /// </summary>
        protected internal override void Clear() // don't clean before update!
        {
            base.Clear();

            m_IDSsoPropertyDefinition = Guid.Empty; 
            m_IDCombAuthObj = Guid.Empty;
            m_StringValue = null;
            m_Lazy_StringValue = false;
            m_XmlValue = null;
            m_Lazy_XmlValue = false;
            m_BinaryValue = null;
            m_Lazy_BinaryValue = false;
        }

        internal override bool SupportLazyLoading()
        {
            return true;
        }

        internal override void RefreshMember(DataRow dr)
        {
            // Only the three Guid columns are read here; the value columns are filled later by
            // LoadLazy.
            m_ID = dr[MEMBER_ID].ToString().ToGuid();
            m_IDSsoPropertyDefinition = dr[MEMBER_IDSSOPROPERTYDEFINITION].ToString().ToGuid();
            m_IDCombAuthObj = dr[MEMBER_IDCOMBAUTHOBJ].ToString().ToGuid();
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Loads the lazy values first, so fields that were never read are filled before they
            // are copied into the row.
            if (!LazyLoaded())
                LoadLazyProperties(true);

            // Each value is placed at the index of its named column, so the order of arr follows
            // the DataTable's columns, not DataMembers.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDSSOPROPERTYDEFINITION)] = m_IDSsoPropertyDefinition;
            arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
            arr[dt.Columns.IndexOf(MEMBER_STRINGVALUE)] = m_StringValue;
            arr[dt.Columns.IndexOf(MEMBER_XMLVALUE)] = m_XmlValue;
            arr[dt.Columns.IndexOf(MEMBER_BINARYVALUE)] = m_BinaryValue;
        }

        /// <summary>
        /// After a save, clearing the changed flags marks the values as unmodified, which lets
        /// FreeUnchangedLazyProperties release them.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            m_Changed_StringValue = false;
            m_Changed_XmlValue = false;
            m_Changed_BinaryValue = false;
        }



        protected override void LoadLazy(DataRow dr, bool refresh)  // should be called while in ReadOnly context (uses parent has to refresh)
        {
            // In here 
            // - should load lazy loaded members from passed dr
            // - should set lazy loaded flag
            if (IsValid)
            {
                // This reduces to "not loaded yet, or refresh requested". For example, if
                // StringValue was just set (loaded is true) and refresh is false, the row is
                // skipped and the assigned value survives.
                if (!m_Lazy_StringValue || (m_Lazy_StringValue && refresh != false))
                {
                    // A DBNull column becomes a null field rather than a failed cast.
                    if (!(dr[MEMBER_STRINGVALUE] is DBNull))
                        m_StringValue = (String)dr[MEMBER_STRINGVALUE];
                    else
                        m_StringValue = null;
                    m_Lazy_StringValue = true;
                    // The value now matches the row, so it no longer counts as a pending change.
                    m_Changed_StringValue = false;
                }
                if (!m_Lazy_XmlValue || (m_Lazy_XmlValue && refresh != false))
                {
                    if (!(dr[MEMBER_XMLVALUE] is DBNull))
                        m_XmlValue = (String)dr[MEMBER_XMLVALUE];
                    else
                        m_XmlValue = null;
                    m_Lazy_XmlValue = true;
                    m_Changed_XmlValue = false;
                }
                if (!m_Lazy_BinaryValue || (m_Lazy_BinaryValue && refresh != false))
                {
                    if (!(dr[MEMBER_BINARYVALUE] is DBNull))
                        m_BinaryValue = (Byte[])dr[MEMBER_BINARYVALUE];
                    else
                        m_BinaryValue = null;
                    m_Lazy_BinaryValue = true;
                    m_Changed_BinaryValue = false;
                }
            }
        }

        /// <summary>
        /// Only values that are loaded and unchanged are dropped. With the loaded flag cleared, the
        /// getter loads them again through LoadLazyProperties when LazyLoaded() reports false.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // in this place lazy properties that were not changed are freed (lazy properies are freed after saving updated item) 
            if (m_Lazy_StringValue && !m_Changed_StringValue)
            {
                m_Lazy_StringValue = false;
                m_StringValue = null;
            }
            if (m_Lazy_XmlValue && !m_Changed_XmlValue)
            {
                m_Lazy_XmlValue = false;
                m_XmlValue = null;
            }
            if (m_Lazy_BinaryValue && !m_Changed_BinaryValue)
            {
                m_Lazy_BinaryValue = false;
                m_BinaryValue = null;
            }
        }
         
        /// <summary>
        /// There are no child collections here, so only this object is saved, and only when it is
        /// valid and either checked out or new. It returns false only when Update fails; in every
        /// other case it returns true.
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

        // Static Setters/Getters
        #region MemberProperies

        [System.Xml.Serialization.XmlIgnore]
        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public SsoCustomGroupPropertyValues Parent
        {
            get
            {
                // OnAccess runs before the parent is cast and returned.
                OnAccess();
                return (SsoCustomGroupPropertyValues)m_Parent;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public SsoCustomGroupPropertyValueHistories History
        {
            get
            {
                // Creates a new history collection through the root factory on every access;
                // nothing is cached in this object.
                SsoCustomGroupPropertyValueHistories values = Root().Factory.CreateSsoCustomGroupPropertyValueHistories(Root(), this);
                return values;
            }
        }

        public Guid SsoPropertyDefinitionID
        {
            get
            {
                return m_IDSsoPropertyDefinition;
            }
            internal set
            {
                m_IDSsoPropertyDefinition = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public SsoPropertyDefinition SsoPropertyDefinition
        {
            get
            {
                OnAccess();
                // With an ID set, the lookup tries the shared root cache first, then falls back to
                // loading from the database.
                if (m_IDSsoPropertyDefinition != Guid.Empty)
                {
                    // first try to find object in the cache
                    ITreeBase obj = Root().Cache.GetObject(m_IDSsoPropertyDefinition);
                    if (obj is SsoPropertyDefinition)
                        return (SsoPropertyDefinition)obj;

                    SsoPropertyDefinitions values = Root().Factory.CreateSsoPropertyDefinitions(null, IsReadOnly);
                    // Load collection by commandtext for only one item (it will be faster than loading the colection with all childs and then return child by id)
                    values.Init(WC_PREFIX + "ID='" + m_IDSsoPropertyDefinition.ToString().ToUpper() + "'");
                    return values[m_IDSsoPropertyDefinition];
                }
                // An empty definition ID throws here, whereas CombAuthObj returns null in the same
                // case.
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoPropertyDefinition");
            }
            set
            {
                // OnAccess runs before a change only when the root allows setters to refresh
                // members.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // The definition must belong to the same root. For example, a definition
                        // from another root throws, carrying both roots' CosID values, and
                        // m_IDSsoPropertyDefinition stays unchanged.
                        if (Root() == value.Root())
                            m_IDSsoPropertyDefinition = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(
                                              InconsistentMemberPropertyException.Property.Root,
                                              ObjectType(),
                                              Root().CosID,
                                              value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("SsoPropertyDefinition");

                    // Reached only when CanChange succeeded and a definition from the same root
                    // was stored.
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Unlike the SsoPropertyDefinition setter, this one takes a raw Guid and does not check
        /// roots or nulls; Guid.Empty is accepted.
        /// </summary>
        public Guid IDCombAuthObj
        {
            get
            {
                OnAccess();
                return m_IDCombAuthObj;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_IDCombAuthObj = value;
                    SetChanged();
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public SsoCustomGroup CombAuthObj
        {
            get
            {
                // This getter does not call OnAccess. It resolves through the cache, then a
                // one-row load, and returns null when no ID is set.
                if (m_IDCombAuthObj != Guid.Empty)
                {
                    // first try to find object in the cache
                    ITreeBase obj = Root().Cache.GetObject(m_IDCombAuthObj);
                    if (obj is SsoCustomGroup)
                        return (SsoCustomGroup)obj;

                    SsoCustomGroups values = Root().Factory.CreateSsoCustomGroups(null, IsReadOnly);
                    // Load collection by commandtext for only one item (it will be faster than loading the colection with all childs and then return child by id)
                    values.Init(WC_PREFIX + "ID='" + m_IDCombAuthObj.ToString().ToUpper() + "'");
                    return values[m_IDCombAuthObj];
                }
                return null;
            }
        }

        public String StringValue
        {
            get
            {
                OnAccess();

                // Loads only when this field has not been loaded and the object does not report
                // itself as lazy loaded.
                if (!m_Lazy_StringValue && !LazyLoaded())
                    LoadLazyProperties(true);
                return m_StringValue;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    // Marking the value as both loaded and changed keeps LoadLazy (without
                    // refresh) from overwriting it, and keeps FreeUnchangedLazyProperties from
                    // discarding it before a save.
                    m_StringValue = value;
                    m_Lazy_StringValue = true;
                    m_Changed_StringValue = true;
                    SetChanged();
                }
            }
        }

        public String XmlValue
        {
            get
            {
                OnAccess();

                if (!m_Lazy_XmlValue && !LazyLoaded())
                    LoadLazyProperties(true);
                return m_XmlValue;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    // Follows the same loaded and changed pattern as StringValue.
                    m_XmlValue = value;
                    m_Lazy_XmlValue = true;
                    m_Changed_XmlValue = true;
                    SetChanged();
                }
            }
        }

        public byte[] BinaryValue
        {
            get
            {
                OnAccess();

                if (!m_Lazy_BinaryValue && !LazyLoaded())
                    LoadLazyProperties(true);
                return m_BinaryValue;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    // The array reference is stored as given; later edits to the caller's array
                    // are not detected by the changed flag.
                    m_BinaryValue = value;
                    m_Lazy_BinaryValue = true;
                    m_Changed_BinaryValue = true;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Opens a stream on a blob column through the base GetBlobStream, keyed by m_ID. The table
        /// and column names used here differ from the MEMBER_ constants used for row mapping.
        /// </summary>
        public System.IO.Stream GetBinaryValueAsBlobStream(BlobAccess access)
        {
            string tableName = "oPropValue";          
            string blobColumn = "BVal";
            string identificationColumn = "IDPropValue";
            Stream blobStream = GetBlobStream(tableName, blobColumn, identificationColumn, m_ID, access);
            return blobStream;
        }

        #endregion

        #endregion
	}

	#endregion SsoCustomGroupPropertyValue Class
}
