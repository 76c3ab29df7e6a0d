using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Single sign-on property value that belongs to a manual group.
    /// </summary>
    public class SsoManualGroupPropertyValue : DataObjectBase
    {
        #region private member variables

        /// <summary>
        /// OBJECT_TYPE is "SsoPropertyValue" and not the class name. ObjectType() and ObjectName()
        /// both return it, so anything keyed by object type sees this name, while the global value
        /// uses its own name.
        /// </summary>
        internal const string CLASSNAME = "SsoManualGroupPropertyValue";
        internal const string OBJECT_TYPE = "SsoPropertyValue";
        internal const bool OBJECTGROUP_SSO = true;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDSSOPROPERTYDEFINITION = "IDSsoPropertyDefinition";
        internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
        internal const string MEMBER_STRINGVALUE = "StringValue";
        internal const string MEMBER_XMLVALUE = "XmlValue";
        internal const string MEMBER_BINARYVALUE = "BinaryValue";
        private Guid m_ID;
        private Guid m_IDSsoPropertyDefinition;
        private Guid m_IDCombAuthObj;
        private String m_StringValue;
        private Boolean m_Lazy_StringValue = false;
        private bool m_Changed_StringValue = false;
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
        ///  CombAuthObj is the ID reference to a ManualGroup object that is the holder of an SSO Property Value.
        /// </summary>
        public static string Property_IDCombAuthObj { get { return MEMBER_IDCOMBAUTHOBJ; } }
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
            // Each name here must match a column that RefreshMember, LoadLazy and UpdateMember
            // index by name. A new field has to be added in all four places.
            return new StringCollection()
				{
					MEMBER_ID,
					MEMBER_IDSSOPROPERTYDEFINITION,
					MEMBER_IDCOMBAUTHOBJ,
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
        protected internal SsoManualGroupPropertyValue(DataCollectionBase Parent, bool ReadOnly)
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
        /// Sets only the key; the reference IDs and the values stay as they are.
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
            // These values have no human-readable name, so an empty string is returned rather than
            // null.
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
            // The base class is cleared first. m_ID is left alone, so the object keeps its key,
            // while both references and all three values become empty or null.
            base.Clear();

            m_IDSsoPropertyDefinition = Guid.Empty;
            m_IDCombAuthObj = Guid.Empty;
            m_StringValue = null;
            m_XmlValue = null;
            m_BinaryValue = null;
        }
        #endregion

        #region internal functions to update attribute data within replicate controling

        /// <summary>
        /// True sends StringValue, XmlValue and BinaryValue through LoadLazy instead of
        /// RefreshMember.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return true;
        }

        /// <summary>
        /// Only the key and the two reference IDs are read here. The three value columns are left
        /// to LoadLazy, so a refresh does not pull large values.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = dr[MEMBER_ID].ToString().ToGuid();
            m_IDSsoPropertyDefinition = dr[MEMBER_IDSSOPROPERTYDEFINITION].ToString().ToGuid();
            m_IDCombAuthObj = dr[MEMBER_IDCOMBAUTHOBJ].ToString().ToGuid();



        }

        /// <summary>
        /// Lazy values are loaded before the row is built; otherwise a value never read would go
        /// out as null and overwrite the stored one. Columns are found by name, so the table must
        /// hold all six of them: IndexOf returns -1 for a missing column and the array write then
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

            arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;

            arr[dt.Columns.IndexOf(MEMBER_STRINGVALUE)] = m_StringValue;
            arr[dt.Columns.IndexOf(MEMBER_XMLVALUE)] = m_XmlValue;
            arr[dt.Columns.IndexOf(MEMBER_BINARYVALUE)] = m_BinaryValue;

        }

        /// <summary>
        /// Clearing the changed flags after a save lets FreeUnchangedLazyProperties release these
        /// values again. The loaded flags stay set, so the getters do not reload them.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            // reset the handling variables for lazy loading after successfull save operation to DB
            m_Changed_StringValue = false;
            m_Changed_XmlValue = false;
            m_Changed_BinaryValue = false;
        }

        /// <summary>
        /// Nothing is read unless the object is valid. A value is taken from the row when it is not
        /// loaded yet, and always when refresh is true, so a refresh replaces an unsaved setter
        /// value and clears its changed flag. DBNull becomes null, and the casts need the columns
        /// to hold string, string and byte[].
        /// </summary>
        protected override void LoadLazy(DataRow dr, Boolean refresh)
        {
            // check for a valid member list
            if (IsValid)
            {
                // lazy loading property for String StringValue
                if (!m_Lazy_StringValue || (m_Lazy_StringValue && refresh != false))
                {
                    if (!(dr[MEMBER_STRINGVALUE] is DBNull))
                    {
                        m_StringValue = (String)dr[MEMBER_STRINGVALUE];
                    }
                    else
                    {
                        m_StringValue = null;
                    }

                    // flag handle for further not needed sql request if mode is get as needed
                    m_Lazy_StringValue = true;
                    m_Changed_StringValue = false;
                }						// lazy loading property for XML XmlValue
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
        /// Only values that are loaded and unchanged are dropped; a changed value is kept until it
        /// is saved so the edit is not lost. Clearing the loaded flag makes the next getter read
        /// the value again.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(Boolean recursive)
        {
            // free memory of member variable String StringValue

            if (m_Lazy_StringValue && !m_Changed_StringValue)
            {
                m_Lazy_StringValue = false;
                m_StringValue = null;
            }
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
        /// success. There are no child collections to walk.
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
        /// <returns>SsoManualGroupPropertyValues</returns>
        public SsoManualGroupPropertyValues Parent { get { OnAccess(); return (SsoManualGroupPropertyValues)m_Parent; } }

        /// <summary>
        /// Access to the version history of the object. The meaning of the history is versioning and hence long term availability of the modification histry of the object.
        /// </summary>
        /// <returns>SsoManualGroupPropertyValueHistories</returns>
        public SsoManualGroupPropertyValueHistories History
        {
            get
            {
                // A new history collection is created on every read of History.
                SsoManualGroupPropertyValueHistories h = Root().Factory.CreateSsoManualGroupPropertyValueHistories(Root(), this);
                return h;
            }
        }
        /// <summary>
        /// Gives the ID of the expected SsoPropertyDefinition object
        /// </summary>
        public Guid SsoPropertyDefinitionID
        {
            get { return m_IDSsoPropertyDefinition; }
            // The internal setter writes the ID directly, without CanChange or SetChanged, so the
            // object is not marked as changed.
            internal set { m_IDSsoPropertyDefinition = value; }
        }

        /// <summary>
        /// Gets or sets the an SsoPropertyDefinition.
        /// </summary>
        public SsoPropertyDefinition SsoPropertyDefinition
        {
            // An empty reference throws. The cache is tried first. On a miss, or when the cached
            // object is of another type, a collection is loaded by the upper-case ID and the
            // result of its indexer is returned.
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
            // OnAccess runs here only when Root().AllowSetterToRefreshMember is set. A null value,
            // or one from another Root instance, throws. SetChanged runs only after the ID has
            // been taken.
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
        /// Gets or sets the an ManualGroup or SingleGroup object to which this Property Value belongs.
        /// </summary>
        public Guid IDCombAuthObj
        {
            get
            {
                OnAccess();
                return m_IDCombAuthObj;
            }
            // Any Guid is accepted, Guid.Empty included; nothing checks that it names an existing
            // group.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_IDCombAuthObj = value;
                    SetChanged();
                }

            }
        }

        /// <summary>
        /// Gets the an ManualGroup object to which this Property Value belongs.
        /// </summary>
        public SsoManualGroup CombAuthObj
        {
            // Unlike SsoPropertyDefinition, an empty ID returns null instead of throwing. Only an
            // SsoManualGroup is taken from the cache; any other cached type leads to a load
            // through SsoManualGroups.
            get
            {
                if (m_IDCombAuthObj != Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDCombAuthObj);
                    if (obj is SsoManualGroup)
                    {
                        return (SsoManualGroup)obj;
                    }
                    else
                    {
                        SsoManualGroups coll = Root().Factory.CreateSsoManualGroups(null, IsReadOnly);
                        coll.Init(WC_PREFIX + "ID='" + m_IDCombAuthObj.ToString().ToUpper() + "'");
                        return coll[m_IDCombAuthObj];
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Represents the Property Value as an UNICODE string representation of the property value. 
        /// </summary>
        public String StringValue
        {
            // All lazy values are loaded together, and only when this one is not loaded and the
            // object as a whole is not lazily loaded.
            get
            {
                OnAccess();

                // automatically load lazy property members if not loaded yet
                if (!m_Lazy_StringValue && !LazyLoaded()) LoadLazyProperties(true);

                return m_StringValue;
            }
            // The loaded flag stops the getter from reloading over the new value. The changed flag
            // keeps FreeUnchangedLazyProperties from dropping it before a save.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_StringValue = value;
                    m_Lazy_StringValue = true;
                    m_Changed_StringValue = true;

                    SetChanged();
                }

            }
        }

        /// <summary>
        /// Represents the Property Value as an XML string representation of the property value. 
        /// </summary>
        public String XmlValue
        {
            get
            {
                OnAccess();

                // automatically load lazy property members if not loaded yet
                if (!m_Lazy_XmlValue && !LazyLoaded()) LoadLazyProperties(true);

                return m_XmlValue;
            }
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
            // The stream is addressed by table, column and m_ID rather than by m_BinaryValue.
            // These names must match the stored schema, and they differ from those used by the
            // global value.
            string tablefrom = "oPropValue";
            string column = "BVal";
            string columnKey = "IDPropValue";

            return GetBlobStream(tablefrom, column, columnKey, m_ID, access);
        }
        #endregion
        #endregion





    }
}
