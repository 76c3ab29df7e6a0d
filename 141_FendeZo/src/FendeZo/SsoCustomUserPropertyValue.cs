using System;
using System.Data;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AlnoLix.Tools;

namespace FendeZo
{
	/// <summary>
	/// Object containing all active or historical intensities of <see cref="SsoCustomUserProperty"/>
	/// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("842e32b0-a0c5-4c26-85e9-4ef32d85fd73")]
    [Description("A single user or group dependent property value ")]
    [ComVisible(true)]
	public class SsoCustomUserPropertyValue:DataObjectBase
	{
		#region Private variable

		internal const string OBJECT_TYPE = "SsoPropertyValue";
		internal const bool OBJECTGROUP_SSO = true;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDSSOPROPERTYDEFINITION = "IDSsoPropertyDefinition";
		internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
		internal const string MEMBER_STRINGVALUE = "StringValue";
		internal const string MEMBER_XMLVALUE = "XmlValue";
		internal const string MEMBER_BINARYVALUE = "BinaryValue";

		private Guid			m_ID;
		private Guid m_IDSsoPropertyDefinition;
		private Guid m_IDCombAuthObj;
		private string m_StringValue;
		/// <summary>
		/// Set once the string member has been read from a row or assigned by a caller. Without
		/// refresh, a later lazy load leaves it as it is.
		/// </summary>
		bool m_Lazy_StringValue;
		private string m_XmlValue;
		/// <summary>
		/// Same rule as the string flag, for the XML member.
		/// </summary>
		bool m_Lazy_XmlValue;
		private byte[] m_BinaryValue;
		/// <summary>
		/// Same rule as the string flag, for the binary member.
		/// </summary>
		bool m_Lazy_BinaryValue;

		#endregion

		#region Class construction

		/// <summary>
		/// Default constructor that creates an empty <see cref="SsoCustomUserPropertyValue"/>
		/// with a default unique key.
		/// </summary>
		/// <param name="Parent">The parent collection of type <see cref="SsoCustomUserPropertyValues"/></param>
		/// <param name="ReadOnly"><b>True</b> if all objects in this collection are read-only</param>
        protected internal SsoCustomUserPropertyValue(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
		{
		}

		#endregion

		#region  Generic Property Overrides

        /// <summary>
        /// Identification method returns the <b>id</b> of the OID object.
        /// </summary>
        /// <returns>An instance of <b>id</b> of type guid</returns>
        [ComVisible(false)]
        public override Guid Identification()
		{
			return m_ID;
		}

		// Identification setter
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}
		
		// Return the Identification variable name
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		// Return true if object is part of the group SSO
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		/// <summary>
		/// Defines if a class holds generic members
		/// </summary>
		/// <returns>true if it is a general data type, </returns>
		internal override bool MultipleParentType()
		{
			// True marks this type as able to hang under more than one kind of parent.
			return true;
		}

		/// <summary>
		/// IdentificationName method returns an empty string
		/// </summary>
		/// <returns>Empty string</returns>
        [ComVisible(false)]
        public override string IdentificationName()
		{
			// This object has no name; it is identified only by its ID.
			return string.Empty;
		}

		#endregion

		#region Override DataObjectBase methods
        
        /// <summary>
        /// Id of the object type.
        /// </summary>
        /// <returns>"SsoPropertyValue"</returns>
        [ComVisible(false)]
        public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Id of the object type ( static method then the caller design the type )
		/// </summary>
		/// <returns>"SsoPropertyValue"</returns>
        [ComVisible(false)]
        public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Refreshes the contained collections
		/// </summary>
		protected override void RefreshCollections()
		{
		}

		/// <summary>
		/// Method to return if it is possible to change the identification on an exis
		/// </summary>
		protected override bool MakeNameUnique()
		{
            // The identification of an existing value cannot be changed to make it unique.
            return false;
		}

		/// <summary>
		/// Clears the contents of the member property variables.
		/// </summary>
		protected override internal void Clear()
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

		/// <summary>
		/// Initializes the members with the data from the row.
		/// </summary>
		/// <param name="dr">The DataRow with data</param>
		internal override void RefreshMember(DataRow dr)
		{
			// Only the key columns are read here. The three value columns are read by LoadLazy, on
			// first access or before an update.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDSsoPropertyDefinition = DWConvertion.ToGuid(dr[MEMBER_IDSSOPROPERTYDEFINITION].ToString());
			m_IDCombAuthObj = DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
		}

		/// <summary>
		/// Invoked when Update() is called.
		/// </summary>
		/// <param name="dt">The table to do an insert or update on.</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
            // Loads any value not yet read before the row array is built. Without this, a value
            // never read would go into the row as null and replace the stored one.
            if (!LazyLoaded())
                LoadLazyProperties(true);
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDSSOPROPERTYDEFINITION)] = m_IDSsoPropertyDefinition;
			arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
			arr[dt.Columns.IndexOf(MEMBER_STRINGVALUE)] = m_StringValue;
			arr[dt.Columns.IndexOf(MEMBER_XMLVALUE)] = m_XmlValue;
			arr[dt.Columns.IndexOf(MEMBER_BINARYVALUE)] = m_BinaryValue;
		}

		/// <summary>
		/// Initializes the lazy members with the data from the row.
		/// </summary>
		/// <param name="dr">The DataRow with data</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
            // An invalid object gets nothing from the row.
            if (this.IsValid)
            {
                // case : string property is not loaded or refresh mode
                if (!this.m_Lazy_StringValue || (m_Lazy_StringValue && refresh))
                {
                    // convert db null data in nullable null value
                    if (!(dr[MEMBER_STRINGVALUE] is DBNull))
                    {
                        m_StringValue = (string)dr[MEMBER_STRINGVALUE];
                    }
                    else
                    {
                        m_StringValue = null;
                    }
                    // mark members as loaded
                    m_Lazy_StringValue = true;
                }
                // case : xml property is not loaded or refresh mode
                if (!this.m_Lazy_XmlValue || (m_Lazy_XmlValue && refresh))
                {
                    // convert db null data in nullable null value
                    if (!(dr[MEMBER_XMLVALUE] is DBNull))
                    {
                        m_XmlValue = (string)dr[MEMBER_XMLVALUE];
                    }
                    else
                    {
                        m_XmlValue = null;
                    }
                    // mark members as loaded
                    m_Lazy_XmlValue = true;
                }
                // case : binary property is not loaded or refresh mode
                if (!this.m_Lazy_BinaryValue || (m_Lazy_BinaryValue && refresh))
                {
                    // convert db null data in nullable null value
                    if (!(dr[MEMBER_BINARYVALUE] is DBNull))
                    {
                        m_BinaryValue = (byte[])dr[MEMBER_BINARYVALUE];
                    }
                    else
                    {
                        m_BinaryValue = null;
                    }
                    // mark members as loaded
                    m_Lazy_BinaryValue = true;
                }
            }
        }

		/// <summary>
        /// Updates the data object if modified
        /// </summary>
        /// <param name="recursive">ignored</param>
        /// <param name="throwException">throws exception if update fails</param>
        /// <returns><b>True</b> if update was successful</returns>
        /// <remarks>This method is used only in a recursive <see cref="DataObjectBase"/> structure</remarks>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // The recursive flag is ignored because this object has no child collections.
            if (IsValid)
            {
                // Only checked-out or new objects are written. An invalid or unchanged object
                // counts as a success.
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }
            }
            // True only tells the caller that nothing failed here. It does not mean a write took
            // place.
            return true;
        }

		#endregion

		#region Class Properties

        #region Basic Property Methods

        /// <summary>
        /// Generally read-only reference of the ID
        /// </summary>
        /// <remarks>
        /// The property (readonly) will return the global unique ID of the object.
        /// It is used for generic methods and for the object administration in the global 
        /// provision tree.
        /// </remarks>
        [DispId(50000)]
        [Description("read-only ID of the data object")]
        public string ID
        {
            get
            {
                return m_ID.ToString();
            }
        }

        /// <summary>
        /// Collection reference to the parent property
        /// </summary>
        /// <remarks>Parent web intensities refer to combined resource access objects</remarks>
        [DispId(50001)]
        [Description("Returns the parent object.")]
        public SsoCustomUserPropertyValues Parent
        {
            get
            {
                // OnAccess runs before the parent is handed out, as in the other tracked getters.
                OnAccess();
                return (SsoCustomUserPropertyValues)m_Parent;
            }
        }

        // Any objects of this type must be well defined by its parent type and uniquely identified by its parent

        /// <summary>
        /// Returns a sso intensity history object
        /// </summary>
        [DispId(50002)]
        [Description("return the SsoCustomUserPropertyValueHistories collection")]
        public SsoCustomUserPropertyValueHistories History
        {
            get
            {
                // A new history collection is built on each read and is not cached. Every access
                // queries it again.
                try
                {
                    // Create the collection object
                    SsoCustomUserPropertyValueHistories SsoCustomUserPropertyValueHistories =
                        new SsoCustomUserPropertyValueHistories(Root);

                    // Initialize the collection object in history mode
                    SsoCustomUserPropertyValueHistories.Init(this);

                    // Return the collection object
                    return SsoCustomUserPropertyValueHistories;
                }
                catch (Exception ex)
                {
                    // Failures reach COM callers wrapped in COMTreeException.
                    throw new COMTreeException(ex);
                }
            }
        }

        #endregion

        #region Special Property Methods

        /// <summary>
        /// Referenced User Property Definition
        /// </summary>
        [DispId(110)]
        [Description("Referenced ID of the user property definition")]
        public SsoPropertyDefinition SsoPropertyDefinition
        {
            get
            {
                try
                {
                    // An unset definition throws rather than returning null.
                    if (m_IDSsoPropertyDefinition != Guid.Empty)
                    {
                        // The lookup collection has no parent and takes this object's read-only
                        // state.
                        SsoPropertyDefinitions Collection = Root.Factory.CreateSsoPropertyDefinitions(null, IsReadOnly);
                        // The key is upper-cased before it goes into the filter. For example,
                        // 842e32b0-a0c5-4c26-85e9-4ef32d85fd73 becomes
                        // ID='842E32B0-A0C5-4C26-85E9-4EF32D85FD73' after the prefix.
                        Collection.Init(WC_PREFIX + "ID='" + m_IDSsoPropertyDefinition.ToString().ToUpper() + "'");
                        return Collection.ItemByGuid(m_IDSsoPropertyDefinition);
                    }
                    else
                    {
                        throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoPropertyDefinition");
                    }
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
            set
            {
                try
                {
                    // When CanChange returns false, the assignment is silently ignored.
                    if (CanChange(true))
                    {
                        if (value != null)
                        {
                            // The definition must come from the same Root as this value. Otherwise
                            // the exception carries both CosIDs.
                            if (Root == value.Root)
                            {
                                m_IDSsoPropertyDefinition = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException(
                                    InconsistentMemberPropertyException.Property.Root,
                                    ObjectType(),
                                    Root.CosID,
                                    value.Root.CosID);
                            }
                        }
                        else
                        {
                            // A null definition is rejected; it cannot be cleared through this
                            // setter.
                            throw new DWCoreEmptyArgumentException("SsoPropertyDefinition");
                        }

                        // SetChanged is reached only after the new ID has been stored, because
                        // both error branches throw first.
                        SetChanged();
                    }
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }

        /// <summary>
        /// obsolete contained internal attribute - may be removed 
        /// </summary>
        internal Guid IDCombAuthObj
        {
            [DispId(120)]
            [Description("Referenced ID of Sso authentication object")]
            get
            {
                OnAccess();
                return m_IDCombAuthObj;
            }
            set
            {
                if (CanChange(true))
                {
                    m_IDCombAuthObj = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// The string value of a user property
        /// </summary>
        [DispId(130)]
        [Description("String value if property definition is set to string data type, can be null")]
        public string StringValue
        {
            get
            {
                try
                {
                    OnAccess();
                    // A lazy load is needed only when this member is not yet loaded and the object
                    // has not been lazy-loaded. LoadLazyProperties may fill all three values at
                    // once.
                    if (!m_Lazy_StringValue && !LazyLoaded())
                        LoadLazyProperties(true);
                    return m_StringValue;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
            set
            {
                if (CanChange(true))
                {
                    m_StringValue = value;
                    // Marking the value as loaded stops a later lazy load without refresh from
                    // replacing what the caller assigned.
                    m_Lazy_StringValue = true;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// The Xml value of a user property
        /// </summary>
        [DispId(140)]
        [Description("Xml if property definition is set to be of xml data type, can be null")]
        public string XmlValue
        {
            get
            {
                try
                {
                    OnAccess();
                    // Same lazy-load rule as StringValue.
                    if (!m_Lazy_XmlValue && !LazyLoaded())
                        LoadLazyProperties(true);
                    return m_XmlValue;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
            set
            {
                if (CanChange(true))
                {
                    m_XmlValue = value;
                    // Same as StringValue: the assigned XML survives a lazy load without refresh.
                    m_Lazy_XmlValue = true;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// The binary value of a user property
        /// </summary>
        [DispId(150)]
        [Description("Binary value, if property definition set to data type binary, can be null")]
        public byte[] BinaryValue
        {
            get
            {
                try
                {
                    OnAccess();
                    // Same lazy-load rule as StringValue.
                    if (!m_Lazy_BinaryValue && !LazyLoaded())
                        LoadLazyProperties(true);
                    return m_BinaryValue;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
            set
            {
                if (CanChange(true))
                {
                    m_BinaryValue = value;
                    // Same as StringValue: the assigned array survives a lazy load without
                    // refresh.
                    m_Lazy_BinaryValue = true;
                    SetChanged();
                }
            }
        }

        #endregion

        #endregion
	}

}
