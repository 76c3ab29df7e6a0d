using System;
using System.Runtime.InteropServices;
using System.Data;
using System.ComponentModel;

namespace FendeZo
{
	/// <summary>
	/// This is the class SsoManualUserPropertyValue
	/// </summary>
	[
	Guid("e7a91fbb-27dd-4a0c-8e0e-f84709b9bb8d"),
	Description("A single user or group dependent property value "),
	ClassInterface(ClassInterfaceType.AutoDual),
	ComVisible(true)
	]
	public class SsoManualUserPropertyValue : DataObjectBase
	{
        #region Constants

        /// <summary>
        /// The stored type name is "SsoPropertyValue", not the class name. ObjectType and
        /// ObjectName both return it. The MEMBER_ constants are the column names used by
        /// RefreshMember, UpdateMember and LoadLazy, so renaming one breaks all three.
        /// </summary>
        internal const string OBJECT_TYPE = "SsoPropertyValue";
		internal const bool OBJECTGROUP_SSO = true;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDSSOPROPERTYDEFINITION = "IDSsoPropertyDefinition";
		internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
		internal const string MEMBER_STRINGVALUE = "StringValue";
		internal const string MEMBER_XMLVALUE = "XmlValue";
		internal const string MEMBER_BINARYVALUE = "BinaryValue";

        #endregion Constants

        #region Members
        
        /// <summary>
        /// ID and the two references are read eagerly by RefreshMember. The three value members are
        /// loaded on demand, and each m_Lazy_ flag marks its value as either loaded or set locally.
        /// </summary>
        private System.Guid m_ID;
		private System.Guid m_IDSsoPropertyDefinition;
		private System.Guid m_IDCombAuthObj;
		private string m_StringValue;
		private bool m_Lazy_StringValue;
		private string m_XmlValue;
		private bool m_Lazy_XmlValue;
		private byte[] m_BinaryValue;
		private bool m_Lazy_BinaryValue;

        #endregion Members

        #region Constructors

        protected internal SsoManualUserPropertyValue(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		#endregion Constructors

        #region Methods

        [ComVisible(false)]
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

		/// <summary>
		/// Returns always true
		/// </summary>
		/// <returns></returns>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// The value has no name of its own, which is also why MakeNameUnique returns false.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public override string IdentificationName()
		{
			return string.Empty;
		}

		[ComVisible(false)]
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		[ComVisible(false)]
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Refreshs the child members of the object; this object has none.
		/// </summary>
		protected override void RefreshCollections()
		{
		}

		/// <summary>
		/// Tests whether the object name has to become unique.
		/// </summary>
		/// <returns>true - the object name has to became unique</returns>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// This function gets called directly after invalidating the object.
		/// It can be used to clear all member's which has no underlying data stored but are used
		/// as indicators of internal state.
		/// </summary>
		protected internal override void Clear()
		{
			// m_ID is not reset, so Identification() keeps returning the same GUID after clearing.
			base.Clear();
			m_IDSsoPropertyDefinition = System.Guid.Empty;
			m_IDCombAuthObj = System.Guid.Empty;
			m_StringValue = null;
			m_Lazy_StringValue = false;
			m_XmlValue = null;
			m_Lazy_XmlValue = false;
			m_BinaryValue = null;
			m_Lazy_BinaryValue = false;
		}

		/// <summary>
		/// Refreshes the direct members of the object.
		/// </summary>
		/// <param name="dr">Current data row</param>
		internal override void RefreshMember(DataRow dr)
		{
			// Member ID is always defined ...
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			// The value columns are not read here. They come later through LoadLazy.
			m_IDSsoPropertyDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDSSOPROPERTYDEFINITION].ToString());
			m_IDCombAuthObj = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
		}

		/// <summary>
		/// Updates the members witch are refreshed.
		/// </summary>
		/// <param name="dt">DataTable structure</param>
		/// <param name="arr">Data row as column value array</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Lazy load member's
			if(LazyLoaded() == false)
			{
				// Lazy values are loaded before the row is written so that values never fetched
				// are not written back as null.
				LoadLazyProperties(true);
			}

			// Write member's
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDSSOPROPERTYDEFINITION)] = m_IDSsoPropertyDefinition;
			arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ)] = m_IDCombAuthObj;
			arr[dt.Columns.IndexOf(MEMBER_STRINGVALUE)] = m_StringValue;
			arr[dt.Columns.IndexOf(MEMBER_XMLVALUE)] = m_XmlValue;
			arr[dt.Columns.IndexOf(MEMBER_BINARYVALUE)] = m_BinaryValue;
		}

		/// <summary>
		/// Loads all lazy members
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="refresh"></param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// An invalid object loads nothing and leaves its flags unchanged.
			if(IsValid == true)
			{
				// StringValue
				if((m_Lazy_StringValue == false) || ((m_Lazy_StringValue == true) && (refresh != false)))
				{
					// DBNull in the database becomes null in the object.
					if((dr[MEMBER_STRINGVALUE] is System.DBNull) == false)
					{
						m_StringValue = (string)dr[MEMBER_STRINGVALUE];
					}
					else
					{
						m_StringValue = null;
					}
					m_Lazy_StringValue = true;
				}
				// XmlValue
				if((m_Lazy_XmlValue == false) || ((m_Lazy_XmlValue == true) && (refresh != false)))
				{
					if((dr[MEMBER_XMLVALUE] is System.DBNull) == false)
					{
						m_XmlValue = (string)dr[MEMBER_XMLVALUE];
					}
					else
					{
						m_XmlValue = null;
					}
					m_Lazy_XmlValue = true;
				}
				// BinaryValue
				if((m_Lazy_BinaryValue == false) || ((m_Lazy_BinaryValue == true) && (refresh != false)))
				{
					if((dr[MEMBER_BINARYVALUE] is System.DBNull) == false)
					{
						m_BinaryValue = (byte[])dr[MEMBER_BINARYVALUE];
					}
					else
					{
						m_BinaryValue = null;
					}
					m_Lazy_BinaryValue = true;
				}
			}
		}

		/// <summary>
		/// Calls update for all changed or new children
		/// </summary>
		/// <param name="recursive"></param>
		/// <param name="throwException"></param>
		/// <returns></returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Update only if valid
			if(IsValid == true)
			{
				// Update only, if the object is dirty (checked out)
				if((IsCheckedout == true) || (IsNew == true))
				{
					// Check if update has to be called
					if(Update(throwException) == false)
					{
						// Return false on error
						return false;
					}
				}
			}
			return true;
		}

        #endregion Methods

        #region Properties

        [
		DispId(50000),
		Description("read-only ID of the data object")
		]
		public string ID
		{
			get
			{
				return m_ID.ToString();
			}
		}

		[
		DispId(50001),
		Description("Returns the parent object.")
		]
		public SsoManualUserPropertyValues Parent
		{
			get 
			{
				// called if the member is accessed
				OnAccess();
				return (SsoManualUserPropertyValues)m_Parent;
			}
		}

		[
		DispId(50002),
		Description("return the SsoManualUserPropertyValueHistories collection")
		]
		public SsoManualUserPropertyValueHistories History
		{
			// Each read builds a new collection bound to this object. Nothing is cached.
			get
			{
				try
				{
					// Create collection
					SsoManualUserPropertyValueHistories objSsoManualUserPropertyValueHistories = new SsoManualUserPropertyValueHistories(Root);
					// Initialize where clauses with ID of the object
					objSsoManualUserPropertyValueHistories.Init(this);
					// Return object reference
					return objSsoManualUserPropertyValueHistories;
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}

		[
		DispId(110),
		Description("Referenced ID of the user property definition")
		]
		public SsoPropertyDefinition SsoPropertyDefinition
		{
			get
			{
				// A new collection filtered on the uppercased ID is built on every read. A
				// reference that was never set (Guid.Empty) throws EmptyMemberPropertyException,
				// wrapped as COMTreeException.
				try
				{
					// If the object is set read if available
					if(m_IDSsoPropertyDefinition != System.Guid.Empty)
					{
						// Create collection
						SsoPropertyDefinitions objSsoPropertyDefinitions = Root.Factory.CreateSsoPropertyDefinitions(null, IsReadOnly);
						// Init wc that properties are refreshed with init
						objSsoPropertyDefinitions.Init(WC_PREFIX + "ID='" + m_IDSsoPropertyDefinition.ToString().ToUpper() + "'");
						// Return referenced object
						return objSsoPropertyDefinitions.ItemByGuid(m_IDSsoPropertyDefinition);
					}
					else
					{
						throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoPropertyDefinition");
					}
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
			set
			{
				try
				{
					// Check if a change is allowed
					if(CanChange(true))
					{
						// The value is stored only when CanChange(true) is true. A null value, or
						// a definition from another Root, is rejected before SetChanged is called.
						if(value != null)
						{
							// Use internal identifications because the reference to the
							// members is released immediately and the members are lost
							// [B#43352]
							if(Root == value.Root)
							{
								m_IDSsoPropertyDefinition = value.Identification();
							}
							else
							{
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root.CosID, value.Root.CosID);
							}
						}
						else
						{
							throw new AlnoLix.Tools.DWCoreEmptyArgumentException("SsoPropertyDefinition");
						}
						// Set object to changed
						SetChanged();
					}
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}

		/// <summary>
		/// This property is internal, so it is not part of the COM class interface despite its
		/// DispId. Its accessors are not wrapped in COMTreeException.
		/// </summary>
		[
		DispId(120),
		Description("Referenced ID of Sso authentication object")
		]
		internal System.Guid IDCombAuthObj
		{
			get
			{
				// called if the member is accessed
				OnAccess();

				return m_IDCombAuthObj;
			}
			set
			{
				// Check if a change is allowed
				if(this.CanChange(true))
				{
					m_IDCombAuthObj = value;
					// Set object to changed
					SetChanged();
				}
			}
		}

		[
		DispId(130),
		Description("String value if property definition is set to string data type, can be null")
		]
		public string StringValue
		{
			get
			{
				try
				{
					// called if the member is accessed
					OnAccess();

					// Load lazy property
					if((m_Lazy_StringValue == false) && (LazyLoaded() == false))
					{
						// Load all properties
						LoadLazyProperties(true);
					}
					return m_StringValue;
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
			// Unlike the getter, this setter's exceptions are not wrapped in COMTreeException.
			set
			{
				// Check if a change is allowed
				if(this.CanChange(true))
				{
					m_StringValue = value;
					// Marking the value as loaded stops a later lazy load without refresh from
					// replacing the local edit.
					m_Lazy_StringValue = true;
					// Set object to changed
					SetChanged();
				}
			}
		}

		[
		DispId(140),
		Description("Xml if property definition is set to be of xml data type, can be null")
		]
		public string XmlValue
		{
			get
			{
				try
				{
					// called if the member is accessed
					OnAccess();

					// Load lazy property
					if((m_Lazy_XmlValue == false) && (LazyLoaded() == false))
					{
						// Load all properties
						LoadLazyProperties(true);
					}
					return m_XmlValue;
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
			set
			{
				// Check if a change is allowed
				if(this.CanChange(true))
				{
					m_XmlValue = value;
					// The flag keeps this local value from being overwritten by a lazy load that
					// runs without refresh.
					m_Lazy_XmlValue = true;
					// Set object to changed
					SetChanged();
				}
			}
		}

		[
		DispId(150),
		Description("Binary value, if property definition set to data type binary, can be null")
		]
		public byte[] BinaryValue
		{
			get
			{
				try
				{
					// called if the member is accessed
					OnAccess();

					// Load lazy property
					if((m_Lazy_BinaryValue == false) && (LazyLoaded() == false))
					{
						// Load all properties
						LoadLazyProperties(true);
					}
					return m_BinaryValue;
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
			set
			{
				// Check if a change is allowed
				if(this.CanChange(true))
				{
					m_BinaryValue = value;
					// A null assignment is kept as null and marked loaded, so the stored bytes are
					// not reloaded over it.
					m_Lazy_BinaryValue = true;
					// Set object to changed
					SetChanged();
				}
			}
		}

        #endregion Properties
    }
}
