using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Global single sign-on property value.
    /// </summary>
    public class SsoGlobalPropertyValue : DataObjectBase
    {
        #region private member variables

        /// <summary>
        /// OBJECT_TYPE equals the class name, unlike the manual group value, which uses
        /// "SsoPropertyValue". ObjectType(), ObjectName() and the collection's ObjectType() all
        /// return it.
        /// </summary>
        internal const string CLASSNAME = "SsoGlobalPropertyValue";
        internal const string OBJECT_TYPE = "SsoGlobalPropertyValue";
        internal const bool OBJECTGROUP_SSO = true;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDSSOPROPERTYDEFINITION = "IDSsoPropertyDefinition";
        internal const string MEMBER_STRINGVALUE = "StringValue";
        internal const string MEMBER_XMLVALUE = "XmlValue";
        internal const string MEMBER_BINARYVALUE = "BinaryValue";
        private Guid m_ID;
        private Guid m_IDSsoPropertyDefinition;
        private String m_StringValue;
        private String m_XmlValue;
        private Boolean m_Lazy_XmlValue = false;
        private bool m_Changed_XmlValue = false;
        private Byte[] m_BinaryValue;
        private Boolean m_Lazy_BinaryValue = false;
        private bool m_Changed_BinaryValue = false;

        #endregion

        #region element definition functions
        /// <summary>
        ///  Name of ID version identification
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        /// <summary>
        ///  SsoPropertyDefinition is the ID reference to a Sso Property Definition object.
        /// </summary>
        public static string Property_IDSsoPropertyDefinition { get { return MEMBER_IDSSOPROPERTYDEFINITION; } }
        /// <summary>
        /// StringValue is an UNICODE string representation (limited to 2000 utf-8 bytes length) of the property value itself. An empty String shall be used if the value is undefined, or if not meaningful.
        /// </summary>
        public static string Property_StringValue { get { return MEMBER_STRINGVALUE; } }
        /// <summary>
        /// XmlValue is an XML string representation of the property value itself. An empty String shall be used if the value is undefined, or if not meaningful.
        /// </summary>
        public static string Property_XmlValue { get { return MEMBER_XMLVALUE; } }
        /// <summary>
        /// BinaryValue is a byte array representation of the property value itself. A null shall be used if the value is undefined, or if not meaningful.
        /// </summary>
        public static string Property_BinaryValue { get { return MEMBER_BINARYVALUE; } }
        /// <summary>
        /// A string collection of all member variables
        /// </summary>
        /// <returns>StringCollection</returns>
        internal override StringCollection DataMembers()
        {
            // There is no IDCombAuthObj here, since a global value belongs to no group. The names
            // must match the columns read and written by RefreshMember, LoadLazy and UpdateMember.
            return new StringCollection()
				{
					MEMBER_ID,
					MEMBER_IDSSOPROPERTYDEFINITION,
					MEMBER_STRINGVALUE,
					MEMBER_XMLVALUE,
					MEMBER_BINARYVALUE,
				};
        }
        #endregion

        #region constructors and destructors

        /// <summary>
        /// Constructor of the class called by the factory component to create new objects
        /// </summary>
        /// <param name="Parent">Pointer to the collection that has created this object as a member.</param> 
        /// <param name="ReadOnly">Flag indicates that the object shall be created in read only mode.</param> 
        protected internal SsoGlobalPropertyValue(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region internal functions that overwrite DataObjectBase

        /// <summary>
        /// Identification of the object as a global unique identifier. It defines a unique key of the object. 
        /// </summary>
        /// <returns>Guid</returns> 
        public override Guid Identification()
        {
            // you will never have to change this function
            return m_ID;
        }

        /// <summary>
        /// Sets only the key; the definition reference and the values stay as they are.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            // you will never have to change this function
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            // you will never have to change this function
            return true;
        }

        /// <summary>
        /// An abbreviated and unique name that identifies the object in human perceivable form for the DW-GUI application. It depends on the corporate-wide native reference
        /// </summary>
        /// <returns>String</returns> 
        public override String IdentificationName()
        {
            // A global value has no human-readable name, so an empty string is returned.
            return String.Empty;
        }

        /// <summary>
        /// The object type is  a string equals to the first 8 characters of the user name of the owner of that type.
        /// </summary>
        /// <returns>String</returns> 
        public override String ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// The object type name of the class.
        /// </summary>
        /// <returns>String</returns> 
        public static String ObjectName()
        {
            return OBJECT_TYPE;
        }

        #endregion

        #region internal user defined functions to overwrite DataObjectBase behavior 

        /// <summary>
        /// User defined function to refresh any collections, that is called by Refresh after all member variables have been updated
        /// </summary>
        protected override void RefreshCollections()
        {
        }

        /// <summary>
        /// Function to make a new object unique by changing a part of it. This function option is used on names defined with unique body attribute, but without unique key like Ini. Customer Type does not support this option.
        /// </summary>
        /// <returns>True flag indicates that 'make unique' process has been finished successfully, otherwise the process has been failed.</returns>
        protected override bool MakeNameUnique()
        {
            // Returning false means no renaming step is applied to make a new value unique.
            return false;
        }

        /// <summary>
        /// Clears all properties and collections of the objects excluding any global identifications.
        /// </summary>
        protected internal override void Clear()
        {
            // The base class is cleared first. m_ID is left alone, so the object keeps its key.
            base.Clear();

            m_IDSsoPropertyDefinition = Guid.Empty;
            m_StringValue = null;
            m_XmlValue = null;
            m_Lazy_XmlValue = false;
            m_BinaryValue = null;
            m_Lazy_BinaryValue = false;
        }
        #endregion

        #region internal functions to update attribute data within replicate controling

        /// <summary>
        /// Only XmlValue and BinaryValue are lazy here; StringValue is read with the row.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return true;
        }

        /// <summary>
        /// Unlike the manual group value, StringValue is read here together with the keys, and
        /// DBNull becomes null. It is therefore in memory after every refresh and has no loaded or
        /// changed flag.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = dr[MEMBER_ID].ToString().ToGuid();
            m_IDSsoPropertyDefinition = dr[MEMBER_IDSSOPROPERTYDEFINITION].ToString().ToGuid();

            if (!(dr[MEMBER_STRINGVALUE] is DBNull))
            {
                m_StringValue = (String)dr[MEMBER_STRINGVALUE];
            }
            else
            {
                m_StringValue = null;
            }

        }

        /// <summary>
        /// XML and binary values are loaded before the row is built, so values never read do not go
        /// out as null over the stored ones. StringValue is already present. The table must hold
        /// all five columns, since IndexOf returns -1 for a missing one and the array write then
        /// throws.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            if (!LazyLoaded())
            {
                LoadLazyProperties(true);
            }

            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDSSOPROPERTYDEFINITION)] = m_IDSsoPropertyDefinition;

            arr[dt.Columns.IndexOf(MEMBER_STRINGVALUE)] = m_StringValue;
            arr[dt.Columns.IndexOf(MEMBER_XMLVALUE)] = m_XmlValue;
            arr[dt.Columns.IndexOf(MEMBER_BINARYVALUE)] = m_BinaryValue;

        }

        /// <summary>
        /// Only the XML and binary values carry flags. Clearing them after a save lets those two be
        /// freed again.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            // reset the handling variables for lazy loading after successfull save operation to DB
            m_Changed_XmlValue = false;
            m_Changed_BinaryValue = false;
        }

        /// <summary>
        /// Runs only for a valid object. Each value is read when not loaded yet, and always on
        /// refresh, which replaces an unsaved setter value and clears its changed flag. DBNull
        /// becomes null.
        /// </summary>
        protected override void LoadLazy(DataRow dr, Boolean refresh)
        {
            // check for a valid member list
            if (IsValid)
            {				// lazy loading property for XML XmlValue
                if (!m_Lazy_XmlValue || (m_Lazy_XmlValue && refresh != false))
                {
                    if (!(dr[MEMBER_XMLVALUE] is DBNull))
                    {
                        m_XmlValue = (String)dr[MEMBER_XMLVALUE];
                    }
                    else
                    {
                        m_XmlValue = null;
                    }

                    // flag handle for further not needed sql request if mode is get as needed
                    m_Lazy_XmlValue = true;
                    m_Changed_XmlValue = false;
                }						// lazy loading property for byte[] BinaryValue
                if (!m_Lazy_BinaryValue || (m_Lazy_BinaryValue && refresh != false))
                {
                    if (!(dr[MEMBER_BINARYVALUE] is DBNull))
                    {
                        m_BinaryValue = (Byte[])dr[MEMBER_BINARYVALUE];
                    }
                    else
                    {
                        m_BinaryValue = null;
                    }

                    // flag handle for further not needed sql request if mode is get as needed
                    m_Lazy_BinaryValue = true;
                    m_Changed_BinaryValue = false;
                }

            }
        }

        /// <summary>
        /// StringValue is never freed here, because only RefreshMember reads it and LoadLazy would
        /// not bring it back.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(Boolean recursive)
        {
            // free memory of XML member variable XmlValue

            if (m_Lazy_XmlValue && !m_Changed_XmlValue)
            {
                m_Lazy_XmlValue = false;
                m_XmlValue = null;
            }
            // free memory of member variable byte[] BinaryValue

            if (m_Lazy_BinaryValue && !m_Changed_BinaryValue)
            {
                m_Lazy_BinaryValue = false;
                m_BinaryValue = null;
            }
        }

        /// <summary>
        /// Saves only a valid object that is checked out or new; every other case counts as
        /// success.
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

        #region public properties of the class
        /// <summary>
        /// Readonly global object identification. It is a unique global identifier (GUID) and never changes in it's lifetime. 
        /// </summary>
        /// <returns>Guid</returns>
        public Guid ID { get { return m_ID; } }

        /// <summary>
        /// If the object is a member and hence is set to a member collection, this property points to the parent of that collection that shall be a CollectionHolder object
        /// </summary>
        /// <returns>SsoGlobalPropertyValues</returns>
        public SsoGlobalPropertyValues Parent { get { OnAccess(); return (SsoGlobalPropertyValues)m_Parent; } }

        /// <summary>
        /// Access to the version history of the object. The meaning of the history is versioning and hence long term availability of the modification histry of the object.
        /// </summary>
        /// <returns>SsoGlobalPropertyValueHistories</returns>
        public SsoGlobalPropertyValueHistories History
        {
            get
            {
                // A new history collection is created on every read of History.
                SsoGlobalPropertyValueHistories h = Root().Factory.CreateSsoGlobalPropertyValueHistories(Root(), this);
                return h;
            }
        }
        /// <summary>
        /// Gives the ID of the expected SsoPropertyDefinition object
        /// </summary>
        public Guid SsoPropertyDefinitionID
        {
            get { return m_IDSsoPropertyDefinition; }
            // Writes the ID directly, without CanChange or SetChanged, so the object is not marked
            // as changed.
            internal set { m_IDSsoPropertyDefinition = value; }
        }

        /// <summary>
        /// Gets or sets the an SsoPropertyDefinition.
        /// </summary>
        public SsoPropertyDefinition SsoPropertyDefinition
        {
            // An empty reference throws. The cache is tried first; otherwise a collection is
            // loaded by the upper-case ID and the result of its indexer is returned.
            get
            {
                OnAccess();
                if (m_IDSsoPropertyDefinition != Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDSsoPropertyDefinition);
                    if (obj is SsoPropertyDefinition)
                    {
                        return (SsoPropertyDefinition)obj;
                    }
                    else
                    {
                        SsoPropertyDefinitions coll = Root().Factory.CreateSsoPropertyDefinitions(null, IsReadOnly);
                        coll.Init(WC_PREFIX + "ID='" + m_IDSsoPropertyDefinition.ToString().ToUpper() + "'");
                        return coll[m_IDSsoPropertyDefinition];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoPropertyDefinition");
                }
            }
            // OnAccess runs only when Root().AllowSetterToRefreshMember is set. A null value, or
            // one from another Root instance, throws before SetChanged.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (ReferenceEquals(Root(), value.Root()))
                        {
                            m_IDSsoPropertyDefinition = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("SsoPropertyDefinition");
                    }

                    SetChanged();
                }

            }
        }

        /// <summary>
        /// Represents the Property Value as an UNICODE string representation of the property value. 
        /// </summary>
        public String StringValue
        {
            // The getter never loads lazily, since RefreshMember already fills this value.
            get
            {
                OnAccess();
                return m_StringValue;
            }
            // SetChanged alone marks the edit; this value has no loaded or changed flag.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_StringValue = value;

                    SetChanged();
                }

            }
        }

        /// <summary>
        /// Represents the Property Value as an XML string representation of the property value. 
        /// </summary>
        public String XmlValue
        {
            // All lazy values are loaded together, and only when this one is not loaded and the
            // object is not lazily loaded as a whole.
            get
            {
                OnAccess();

                // automatically load lazy property members if not loaded yet
                if (!m_Lazy_XmlValue && !LazyLoaded()) LoadLazyProperties(true);

                return m_XmlValue;
            }
            // The loaded flag stops a reload over the new value. The changed flag keeps it from
            // being freed before a save.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_XmlValue = value;
                    m_Lazy_XmlValue = true;
                    m_Changed_XmlValue = true;

                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Represents the Property Value as a byte array representation of the property value. 
        /// </summary>
        public Byte[] BinaryValue
        {
            get
            {
                OnAccess();

                // automatically load lazy property members if not loaded yet
                if (!m_Lazy_BinaryValue && !LazyLoaded()) LoadLazyProperties(true);

                return m_BinaryValue;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_BinaryValue = value;
                    m_Lazy_BinaryValue = true;
                    m_Changed_BinaryValue = true;

                    SetChanged();
                }
            }
        }
        #endregion
        #region public functions

        #region Blob functions
        /// <summary>
        /// Creates stream access to the blob member of the object
        /// </summary>
        /// <param name="access">Access type definition of blob access regarding locks</param>
        /// <returns>Stream</returns>
        public System.IO.Stream GetBinaryValueAsBlobStream(BlobAccess access)
        {
            // The table and key column differ from those of the manual group value; the stream is
            // addressed by m_ID, not by m_BinaryValue.
            string tablefrom = "oGlobalPropValue";
            string column = "BVal";
            string columnKey = "IDGlobalPropValue";

            return GetBlobStream(tablefrom, column, columnKey, m_ID, access);
        }
        #endregion
        #endregion






    }
}
