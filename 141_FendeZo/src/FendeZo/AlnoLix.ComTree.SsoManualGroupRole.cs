using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Data;

namespace FendeZo
{
	/// <summary>
	/// Member vector data object 'SsoManualGroupRole' .
	/// </summary>
	/// <remarks>
	/// Represents a vector of Guids, usually a member vector, of a data object of the type 'SsoManualGroupRole'.
	/// </remarks>
	[ComVisible(true)]
	[Description("Map of SSO role to authentication objects")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("c282b7d2-f369-4902-8eb0-9e3bf0850868")]
	public class SsoManualGroupRole : DataObjectBase
	{
	#region Constructor
		protected internal SsoManualGroupRole(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}
	#endregion Constructor

	#region Constants
		internal const string OBJECT_TYPE = "SsoRoleAuthenticationObj";
		internal const bool OBJECTGROUP_SSO = true;
	#endregion Constants

	#region db-Variables
		private System.Guid m_ID;
		private System.Guid m_IDCombAuthObj;
		private System.Guid m_IDRole;
	#endregion db-Variables

	#region internal Members
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
		internal const string MEMBER_IDROLE = "IDRole";
	#endregion internal Members

	#region Base methods
		[ComVisible(false)]
		public override System.Guid Identification()
		{// implements abstract DataObjectBase::Identification
			return m_ID;
		}

		internal override void Identification(System.Guid ID)
		{// implements abstract DataObjectBase::Identification
			m_ID = ID;
		}

		internal override string IdentificationColumn()
		{// implements abstract DataObjectBase::IdentificationColumn
			return MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{// implements abstract DataObjectBase::IsSsoMember
			return true;
		}

		internal override bool MultipleParentType()
		{// implements abstract DataObjectBase::MultipleParentType
			return true;
		}

		[ComVisible(false)]
		public override string IdentificationName()
		{// implements abstract DataObjectBase::IdentificationName
			// This type has no name column, so an empty name is returned and MakeNameUnique has
			// nothing to do.
			return string.Empty;
		}

		[ComVisible(false)]
		public override string ObjectType()
		{// implements abstract DataObjectBase::ObjectType
			return OBJECT_TYPE;
		}

		[ComVisible(false)]
		static public string ObjectName() 
		{// implements abstract DataObjectBase::ObjectName
			return OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{// implements abstract DataObjectBase::RefreshCollections
		}

		/// <summary>Make the name unique. This function is not used in SsoManualGroupRole.</summary>
		/// <returns>false.</returns>
		protected override bool MakeNameUnique()
		{// overrides DataObjectBase::MakeNameUnique
			// Returning false tells the base class that no unique name was produced.
			return false;
		}

		/// <summary>Clears all properties and resets the changeflags to unchanged.</summary>
		protected internal override void Clear()
		{
			base.Clear ();
			
			m_IDCombAuthObj = System.Guid.Empty;
			m_IDRole = System.Guid.Empty;
		}

		/// <summary>Refresh the member properties from database into the member variables.</summary>
		/// <param name="dr">A DataRow containing the actual values.</param>
		/// <remarks>
		/// This function is called by the constructor and by the <see cref="SsoManualGroupRole::Refresh"> Refresh</see> function. 
		/// </remarks>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDCombAuthObj = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
			m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
		}

		/// <summary>Update the datafields with current memeber values.</summary>
		/// <param name="dt">The original DataTable to check what to fill.</param>
		/// <param name="arr">The DataArray which contains the record content.</param>
		/// <remarks>This function is called by the <see cref="SsoManualGroupRole::UpdateMemeberToDatabase"> UpdateMemeberToDatabase</see> function.</remarks>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// LoadLazy loads nothing for this type, but the call keeps the same order as the other
			// data objects: lazy data first, then the row array.
			if(!LazyLoaded()) LoadLazyProperties(true);

			arr[dt.Columns.IndexOf(MEMBER_ID) ] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ) ] = m_IDCombAuthObj;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE) ] = m_IDRole;
		}

		/// <summary>Fill lazy member properties.</summary>
		/// <param name="dr">A DataRow containing the actual values.</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(IsValid)
			{
			}
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				// Only checked-out or new objects are written. An invalid or unchanged object
				// returns true without an update.
				if(IsCheckedout || IsNew)
				{
					// A failed Update stops here with false. Whether it throws instead depends on
					// throwException.
					if(!Update(throwException)) return false;
				}
			}
			return true;
		}

	#endregion Base methods

	#region Properties
		/// <summary>ID of the data object.</summary>
		/// <returns>A string.</returns>.
		public string ID { [DispId(50000), Description("read-only ID of the data object")] get { return m_ID.ToString(); } }

		/// <summary>Returns the parent object.</summary>
		/// <returns>A <see cref="SsoManualGroupRoles"/>Collection object.</returns>
		public SsoManualGroupRoles  Parent   { [DispId(50001), Description("Returns the parent object.")] get { OnAccess(); return (SsoManualGroupRoles)m_Parent; } }
		
		/// <summary>Returns a SsoManualGroupRoleHistories collection including all old versions of SsoManualGroupRole.</summary>
		/// <returns>A <see cref="SsoManualGroupRoleHistories"/> object.</returns>.
		/// <remarks>A new collection is created every time. The collection contains all older versions of the current object.
		/// For performance reasons the members of the collections has to be refreshed explicitly by calling the RefreshHistory function of the object concerned
		/// </remarks>
		public SsoManualGroupRoleHistories History { 
			[DispId(50002), Description("return the SsoManualGroupRoleHistories collection")]
			get { 
				try 
				{
					// Each read builds a new history collection bound to this object. Its members
					// must be refreshed explicitly, as stated above.
					SsoManualGroupRoleHistories Coll = new SsoManualGroupRoleHistories(Root);
					
					Coll.Init(this);

					return Coll;
				}
				catch(Exception exp)
				{
					throw new COMTreeException(exp);
				}
			 } 
		}

		/// <summary>Referenced ID of the authentication objects.</summary>
		/// <returns>A <see cref="SsoManualGroup"/> object</returns>.
		public SsoManualGroup SsoManualGroup
		{
			[DispId(110), Description("Referenced ID of the authentication objects")]
			get 
			{
				try
				{
					// An empty reference throws EmptyMemberPropertyException rather than returning
					// null. The catch below wraps it in COMTreeException.
					if(m_IDCombAuthObj != System.Guid.Empty)
					{
						SsoManualGroups Coll = this.Root.Factory.CreateSsoManualGroups(null, IsReadOnly);
						// The filter selects only the referenced ID, written in upper case, so the
						// new collection holds at most that one row. Its read-only state follows
						// this object.
						Coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDCombAuthObj.ToString().ToUpper() + "'" );
					
						return Coll.ItemByGuid(m_IDCombAuthObj);
					}
					else
						throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoManualGroup");
				}
				catch(Exception exp)
				{
					throw new COMTreeException(exp);
				}
			}
			set 
			{
				try
				{
					// When CanChange returns false, the reference is left as it was and no change
					// is flagged.
					if(CanChange(true))
					{
						if(value != null)
						{
							// The referenced object must belong to the same Root instance. A group
							// from another tree is refused, and both CosIDs are reported.
							if(this.Root == value.Root) {
							m_IDCombAuthObj = value.Identification();
							} else
							{
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root.CosID, value.Root.CosID);
							}
						}
						else
							throw new AlnoLix.Tools.DWCoreEmptyArgumentException("SsoManualGroup");

						// SetChanged runs only after a valid ID is stored. A null value throws
						// before anything changes.
						SetChanged();
					}
				}
				catch(Exception exp)
				{
					throw new COMTreeException(exp);
				}
			}
		}

		/// <summary>Referenced ID of the role.</summary>
		/// <returns>A <see cref="SsoRole"/> object</returns>.
		public SsoRole SsoRole
		{
			[DispId(120), Description("Referenced ID of the role")]
			get 
			{
				try
				{
					if(m_IDRole != System.Guid.Empty)
					{
						// This follows the same pattern as SsoManualGroup: it loads only the row
						// with this role ID, and an empty reference throws.
						SsoRoles Coll = this.Root.Factory.CreateSsoRoles(null, IsReadOnly);
						Coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'" );
					
						return Coll.ItemByGuid(m_IDRole);
					}
					else
						throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoRole");
				}
				catch(Exception exp)
				{
					throw new COMTreeException(exp);
				}
			}
			set 
			{
				try
				{
					if(CanChange(true))
					{
						if(value != null)
						{
							// The role must come from the same Root, or the ID is not taken.
							if(this.Root == value.Root) {
							m_IDRole = value.Identification();
							} else
							{
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root.CosID, value.Root.CosID);
							}
						}
						else
							throw new AlnoLix.Tools.DWCoreEmptyArgumentException("SsoRole");

						SetChanged();
					}
				}
				catch(Exception exp)
				{
					throw new COMTreeException(exp);
				}
			}
		}
	#endregion Properties
	}

	/// <summary>
	/// Represents a single SsoManualGroupPropertyValue object.
	/// </summary>
	/// <remarks> The SsoManualGroupPropertyValue object is the base element of the SsoManualGroupPropertyValues collection.
	/// </remarks>
	[ComVisible(true)]
	[Description("A single user or group dependent property value ")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("2f0d27b7-8295-4033-87a0-428a50468fea")]
	public class SsoManualGroupPropertyValue : DataObjectBase
	{
	#region Constructor
		protected internal SsoManualGroupPropertyValue(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}
	#endregion Constructor

	#region Constants
		internal const string OBJECT_TYPE = "SsoPropertyValue";
		internal const bool OBJECTGROUP_SSO = true;
	#endregion Constants

	#region db-Variables
		private System.Guid m_ID;
		private System.Guid m_IDSsoPropertyDefinition;
		private System.Guid m_IDCombAuthObj;
		private string m_StringValue;
		private bool m_Lazy_StringValue = false;
		private string m_XmlValue;
		private bool m_Lazy_XmlValue = false;
		private byte[] m_BinaryValue;
		private bool m_Lazy_BinaryValue = false;
	#endregion db-Variables

	#region internal Members
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDSSOPROPERTYDEFINITION = "IDSsoPropertyDefinition";
		internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
		internal const string MEMBER_STRINGVALUE = "StringValue";
		internal const string MEMBER_XMLVALUE = "XmlValue";
		internal const string MEMBER_BINARYVALUE = "BinaryValue";
	#endregion internal Members

	#region Base methods
		[ComVisible(false)]
		public override System.Guid Identification()
		{// implements abstract DataObjectBase::Identification
			return m_ID;
		}

		internal override void Identification(System.Guid ID)
		{// implements abstract DataObjectBase::Identification
			m_ID = ID;
		}

		internal override string IdentificationColumn()
		{// implements abstract DataObjectBase::IdentificationColumn
			return MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{// implements abstract DataObjectBase::IsSsoMember
			return true;
		}

		internal override bool MultipleParentType()
		{// implements abstract DataObjectBase::MultipleParentType
			return true;
		}

		[ComVisible(false)]
		public override string IdentificationName()
		{// implements abstract DataObjectBase::IdentificationName
			return string.Empty;
		}

		[ComVisible(false)]
		public override string ObjectType()
		{// implements abstract DataObjectBase::ObjectType
			return OBJECT_TYPE;
		}

		[ComVisible(false)]
		static public string ObjectName() 
		{// implements abstract DataObjectBase::ObjectName
			return OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{// implements abstract DataObjectBase::RefreshCollections
		}

		/// <summary>Make the name unique. This function is not used in SsoManualGroupPropertyValue.</summary>
		/// <returns>false.</returns>
		protected override bool MakeNameUnique()
		{// overrides DataObjectBase::MakeNameUnique
			return false;
		}

		/// <summary>Clears all properties and resets the changeflags to unchanged.</summary>
		protected internal override void Clear()
		{
			base.Clear ();
			
			m_IDSsoPropertyDefinition = System.Guid.Empty;
			m_IDCombAuthObj = System.Guid.Empty;
			// Text, XML and binary data are reset to null together with the references. The ID is
			// left to base.Clear.
			m_StringValue = null;
			m_Lazy_StringValue = false;
			m_XmlValue = null;
			m_Lazy_XmlValue = false;
			m_BinaryValue = null;
			m_Lazy_BinaryValue = false;
		}

		/// <summary>Refresh the member properties from database into the member variables.</summary>
		/// <param name="dr">A DataRow containing the actual values.</param>
		/// <remarks>
		/// This function is called by the constructor and by the <see cref="SsoManualGroupPropertyValue::Refresh"> Refresh</see> function. 
		/// </remarks>
		internal override void RefreshMember(DataRow dr)
		{
			// Only the key columns are read here. StringValue, XmlValue and BinaryValue come from
			// the row only through LoadLazy.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDSsoPropertyDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDSSOPROPERTYDEFINITION].ToString());
			m_IDCombAuthObj = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDCOMBAUTHOBJ].ToString());
		}

		/// <summary>Update the datafields with current memeber values.</summary>
		/// <param name="dt">The original DataTable to check what to fill.</param>
		/// <param name="arr">The DataArray which contains the record content.</param>
		/// <remarks>This function is called by the <see cref="SsoManualGroupPropertyValue::UpdateMemeberToDatabase"> UpdateMemeberToDatabase</see> function.</remarks>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Lazy columns are loaded before the row is filled. A text, XML or binary value never
			// read would otherwise still be null here and would be written over the stored value.
			if(!LazyLoaded()) LoadLazyProperties(true);

			arr[dt.Columns.IndexOf(MEMBER_ID) ] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDSSOPROPERTYDEFINITION) ] = m_IDSsoPropertyDefinition;
			arr[dt.Columns.IndexOf(MEMBER_IDCOMBAUTHOBJ) ] = m_IDCombAuthObj;
			arr[dt.Columns.IndexOf(MEMBER_STRINGVALUE) ] = m_StringValue;
			arr[dt.Columns.IndexOf(MEMBER_XMLVALUE) ] = m_XmlValue;
			arr[dt.Columns.IndexOf(MEMBER_BINARYVALUE) ] = m_BinaryValue;
		}

		/// <summary>Fill lazy member properties.</summary>
		/// <param name="dr">A DataRow containing the actual values.</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(IsValid)
			{
				// This is the same as "not loaded yet, or refresh requested". Without refresh,
				// each column is read from the row at most once, so a value set through a property
				// is not replaced by the stored one.
				if(!m_Lazy_StringValue || (m_Lazy_StringValue && refresh != false) )
				{
					if (!(dr[MEMBER_STRINGVALUE] is System.DBNull)) 
					{
						m_StringValue = (string) dr[MEMBER_STRINGVALUE];
					}
					else
					{
						m_StringValue = null;
					}
					// The flag is set even when the column is DBNull, so a stored null counts as
					// loaded and is not fetched again.
					m_Lazy_StringValue = true;
				}
				if(!m_Lazy_XmlValue || (m_Lazy_XmlValue && refresh != false) )
				{
					if (!(dr[MEMBER_XMLVALUE] is System.DBNull)) 
					{
						m_XmlValue = (string) dr[MEMBER_XMLVALUE];
					}
					else
					{
						m_XmlValue = null;
					}
					m_Lazy_XmlValue = true;
				}
				if(!m_Lazy_BinaryValue || (m_Lazy_BinaryValue && refresh != false) )
				{
					if (!(dr[MEMBER_BINARYVALUE] is System.DBNull)) 
					{
						m_BinaryValue = (Byte[]) dr[MEMBER_BINARYVALUE];
					}
					else
					{
						m_BinaryValue = null;
					}
					m_Lazy_BinaryValue = true;
				}
			}
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					if(!Update(throwException)) return false;
				}
			}
			return true;
		}

	#endregion Base methods

	#region Properties
		/// <summary>ID of the data object.</summary>
		/// <returns>A string.</returns>.
		public string ID { [DispId(50000), Description("read-only ID of the data object")] get { return m_ID.ToString(); } }

		/// <summary>Returns the parent object.</summary>
		/// <returns>A <see cref="SsoManualGroupPropertyValues"/>Collection object.</returns>
		public SsoManualGroupPropertyValues  Parent   { [DispId(50001), Description("Returns the parent object.")] get { OnAccess(); return (SsoManualGroupPropertyValues)m_Parent; } }
		
		/// <summary>Returns a SsoManualGroupPropertyValueHistories collection including all old versions of SsoManualGroupPropertyValue.</summary>
		/// <returns>A <see cref="SsoManualGroupPropertyValueHistories"/> object.</returns>.
		/// <remarks>A new collection is created every time. The collection contains all older versions of the current object.
		/// For performance reasons the members of the collections has to be refreshed explicitly by calling the RefreshHistory function of the object concerned
		/// </remarks>
		public SsoManualGroupPropertyValueHistories History { 
			[DispId(50002), Description("return the SsoManualGroupPropertyValueHistories collection")]
			get { 
				try 
				{
					// A new collection is created on every access, so callers that keep it do not
					// see later versions.
					SsoManualGroupPropertyValueHistories Coll = new SsoManualGroupPropertyValueHistories(Root);
					
					Coll.Init(this);

					return Coll;
				}
				catch(Exception exp)
				{
					throw new COMTreeException(exp);
				}
			 } 
		}

		/// <summary>Referenced ID of the user property definition.</summary>
		/// <returns>A <see cref="SsoPropertyDefinition"/> object</returns>.
		public SsoPropertyDefinition SsoPropertyDefinition
		{
			[DispId(110), Description("Referenced ID of the user property definition")]
			get 
			{
				try
				{
					if(m_IDSsoPropertyDefinition != System.Guid.Empty)
					{
						// Only the referenced definition row is loaded. An empty reference throws
						// instead of returning null.
						SsoPropertyDefinitions Coll = this.Root.Factory.CreateSsoPropertyDefinitions(null, IsReadOnly);
						Coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSsoPropertyDefinition.ToString().ToUpper() + "'" );
					
						return Coll.ItemByGuid(m_IDSsoPropertyDefinition);
					}
					else
						throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoPropertyDefinition");
				}
				catch(Exception exp)
				{
					throw new COMTreeException(exp);
				}
			}
			set 
			{
				try
				{
					if(CanChange(true))
					{
						if(value != null)
						{
							// The definition must belong to this Root. Otherwise the stored
							// reference stays unchanged.
							if(this.Root == value.Root) {
							m_IDSsoPropertyDefinition = value.Identification();
							} else
							{
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root.CosID, value.Root.CosID);
							}
						}
						else
							throw new AlnoLix.Tools.DWCoreEmptyArgumentException("SsoPropertyDefinition");

						SetChanged();
					}
				}
				catch(Exception exp)
				{
					throw new COMTreeException(exp);
				}
			}
		}

		/// <summary>Referenced ID of Sso authentication object.</summary>
		/// <returns>A Guid value.</returns>.
		internal System.Guid IDCombAuthObj
		{
			[DispId(120), Description("Referenced ID of Sso authentication object")]
			get 
			{
				OnAccess();
				return m_IDCombAuthObj;
			}

			set 
			{ 	
				if(CanChange(true))
				{
						// Unlike the object-valued setters, there is no Root check and no null
						// check, so any Guid, including Guid.Empty, is stored.
						m_IDCombAuthObj = value;

						SetChanged();
				}
			}

		}

		/// <summary>String value if property definition is set to string data type, can be null</summary>
		/// <returns>A string value.</returns>.
		public string StringValue
		{
			[DispId(130), Description("String value if property definition is set to string data type, can be null")]
			get 
			{
				try
				{
					OnAccess();
					// The row is fetched only when this column has not been loaded and the object
					// as a whole is not marked as lazily loaded.
					if(!m_Lazy_StringValue && !LazyLoaded()) LoadLazyProperties(true);
					return m_StringValue;
				}
				catch(Exception exp)
				{
					throw new COMTreeException(exp);
				}
			}

			set 
			{ 	
				if(CanChange(true))
				{
						m_StringValue = value;
						// Marking the column as loaded keeps a later LoadLazy without refresh from
						// replacing the client's value with the database value.
						m_Lazy_StringValue = true;
						SetChanged();
				}
			}

		}

		/// <summary>Xml  if property definition is set to be of xml data type, can be null </summary>
		/// <returns>A string value.</returns>.
		public string XmlValue
		{
			[DispId(140), Description("Xml if property definition is set to be of xml data type, can be null")]
			get 
			{
				try
				{
					OnAccess();
					if(!m_Lazy_XmlValue && !LazyLoaded()) LoadLazyProperties(true);
					return m_XmlValue;
				}
				catch(Exception exp)
				{
					throw new COMTreeException(exp);
				}
			}

			set 
			{ 	
				if(CanChange(true))
				{
						m_XmlValue = value;
						m_Lazy_XmlValue = true;
						SetChanged();
				}
			}

		}

		/// <summary>Binary value, if property definition set to data type binary, can be null</summary>
		/// <returns>A byte array value.</returns>.
		public Byte[] BinaryValue
		{
			[DispId(150), Description("Binary value, if property definition set to data type binary, can be null")]
			get 
			{
				try
				{
					OnAccess();
					if(!m_Lazy_BinaryValue && !LazyLoaded()) LoadLazyProperties(true);
					return m_BinaryValue;
				}
				catch(Exception exp)
				{
					throw new COMTreeException(exp);
				}
			}

			set 
			{ 	
				if(CanChange(true))
				{
						m_BinaryValue = value;
						m_Lazy_BinaryValue = true;
						SetChanged();
				}
			}

		}
	#endregion Properties
	}

	/// <summary>
	/// Collection of <see cref="SsoGlobalPropertyValue">SsoGlobalPropertyValue</see> data objects.
	/// </summary>
	[ComVisible(true)]
	[Guid("e41304cc-0fe3-41da-8381-0b390a0b5faa")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Description("The collection object for data type SsoGlobalPropertyValue")]
	public class SsoGlobalPropertyValues : DataCollectionBase
	{
		internal SsoGlobalPropertyValuesEnumerator GetStrongEnumerator() 
		{
			// The timestamp is checked before the enumerator is made, so enumeration runs over the
			// current member set.
			CheckTimeStamp();
			OnAccess();
			return new SsoGlobalPropertyValuesEnumerator(m_Collection.Values.GetEnumerator()); 
		}
					
		internal class SsoGlobalPropertyValuesEnumerator 
		{
			private System.Collections.IEnumerator baseEnumerator;
			
			public SsoGlobalPropertyValuesEnumerator(System.Collections.IEnumerator baseEnum) 
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}

			public SsoGlobalPropertyValue Current
			{
				get 
				{
					object obj = baseEnumerator.Current;
					return (SsoGlobalPropertyValue)obj;
				}
			}

			public void Reset() 
			{
				baseEnumerator.Reset();
			}
		}

		protected internal SsoGlobalPropertyValues(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		/// <summary>Returns a <see cref="SsoGlobalPropertyValue">SsoGlobalPropertyValue</see> object by key.</summary>
		/// <param name="key">The ID as string used for the referencing.</param>
		/// <returns>A <see cref="SsoGlobalPropertyValue">SsoGlobalPropertyValue</see> object. The function returns an exception if the key does not exist.</returns>
		[DispId(50000), Description("Returns a SsoGlobalPropertyValue object by key. the function returns an exception if the key does not exist.")]
		public SsoGlobalPropertyValue ItemByGuid(string key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();

				// A malformed key string throws during Guid parsing. A well-formed key that is not
				// held gives null and is reported as not existing or not accessible. Both reach
				// COM wrapped in COMTreeException.
				object item = m_Collection[new System.Guid(key)];
				if(item == null) 
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				}
				return (SsoGlobalPropertyValue)item;
			}
			catch(Exception exp)
			{
				throw new COMTreeException(exp);
			}
		}

		internal SsoGlobalPropertyValue ItemByGuid(System.Guid key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();

				object item = m_Collection[key];
				if(item == null) 
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				}
				return (SsoGlobalPropertyValue)item;
			}
			catch(Exception exp)
			{
				throw new COMTreeException(exp);
			}
		}

		/// <summary>Returns a <see cref="SsoGlobalPropertyValue">SsoGlobalPropertyValue</see> object by numeric index</summary>
		/// <param name="Index">The order of the item inside the collection (beginning with 0)</param>
		/// <returns>A <see cref="SsoGlobalPropertyValue">SsoGlobalPropertyValue</see> object. The function returns null if no SsoGlobalPropertyValue object with the given index was found.</returns>
		/// <remarks>This "dynamic" function should only be used on collections with a low number of items. It lists the collection on each call until the index is hit. </remarks>
		[DispId(50001), Description("Returns a SsoGlobalPropertyValue object by numeric index. The function returns null if no SsoGlobalPropertyValue object with the given index was found.")]
		public SsoGlobalPropertyValue Item(int Index)
		{
			try
			{
				// Starting at -1 makes the first item index 0. A negative or too-large Index walks
				// the whole collection and returns null. Order follows m_Collection.Values, and
				// each call is a linear scan.
				int i = -1;
				SsoGlobalPropertyValue retVal = null;
				SsoGlobalPropertyValuesEnumerator SsoGlobalPropertyValueEnum = GetStrongEnumerator();

				while(SsoGlobalPropertyValueEnum.MoveNext()) 
				{
					i++;
					retVal = SsoGlobalPropertyValueEnum.Current;
					if(i == Index) return retVal;
				} 

				return null;
			}
			catch(Exception exp)
			{
				throw new COMTreeException(exp);
			}
		}

		/// <summary>Returns the deleted SsoGlobalPropertyValues which were moved to the trashcan. A checkin empties the trashcan.</summary>
		/// <returns>A <see cref="SsoGlobalPropertyValues">SsoGlobalPropertyValues</see> object or null (empty trashcan).</returns>
		/// <remarks>The trash can may be refreshed. If there is a need to return the objects after a checkin an exception isn't thrown and nothing is returned instead returned.
		/// </remarks>
		[DispId(50005), Description("Returns the deleted SsoGlobalPropertyValues which were moved to the trashcan. A checkin empties the trashcan.")]
		public SsoGlobalPropertyValues Trashcan()
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				
				// The trash view is a separate read-only collection with no parent. It shares this
				// Root, so referenced objects resolve against the same tree.
				SsoGlobalPropertyValues Coll = new SsoGlobalPropertyValues(null, true);

				Coll.m_isTrash = true;
				Coll.SetRoot(this.Root);
			
				foreach(DictionaryEntry d in m_trashcan)
				{
					// Null entries in m_trashcan are skipped. Only live members are copied, keyed
					// by their own ID.
					SsoGlobalPropertyValue newMember = (SsoGlobalPropertyValue)d.Value;
					if(newMember != null)
					{
						Coll.m_Collection.Add(newMember.Identification(), newMember);
					}
				}
						
				// The database is asked only when nothing deleted is held in memory. The rows
				// found are cached in m_trashcan, so the next call is answered from memory.
				if(Coll.Count == 0)
				{
					try
					{
						Coll.Refresh(true);
					
						foreach(DataObjectBase DObj in Coll)
						{
							m_trashcan[DObj.Identification()] = DObj;
						}
					}
					catch(Exception exp)
					{		
						// A failed refresh is logged, not thrown. The trashcan then counts as
						// empty and the method returns null.
						AlnoLix.Tools.Log.LOG.WriteError(exp);
					}
				}
				
				// An empty trashcan gives null, not an empty collection, so COM callers must test
				// for null before using the result.
				if (Coll.Count > 0) 
				{
					return Coll;
				}
				else
					return null;
			}
			catch(Exception exp)
			{
				throw new COMTreeException(exp);
			}
		}
	#region Base methods
		/// <summary>Returns "SsoGlobalPropertyValue"</summary>
		/// <returns>A string.</returns>
		[ComVisible(false)]
		public override string ObjectType()
		{// implements abstract DataCollectionBase::ObjectType
			return "SsoGlobalPropertyValue";
		}

		internal override string IdentificationColumn()
		{// implements abstract DataCollectionBase::IdentificationColumn
			return "ID";
		}

		internal override bool IsSsoMember()
		{// implements abstract DataCollectionBase::IsSsoMember
			return true;
		}

		internal override bool MultipleParentType()
		{// implements abstract DataCollectionBase::MultipleParentType
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		protected internal override DataObjectBase CreateMember(DataRow dr)
		{// implements abstract DataCollectionBase::CreateMember
			// The identification column must hold a GUID string. A bad value throws here, outside
			// the try below.
			System.Guid ID = new System.Guid(dr[this.IdentificationColumn()].ToString());
			SsoGlobalPropertyValue temp = this.Root.Factory.CreateSsoGlobalPropertyValue(ID, this, IsReadOnly);
			if(temp != null)
			{
				// An object the factory already holds is refreshed from the row only when it is
				// invalid or not checked out. A checked-out object keeps its local edits.
				if(!temp.IsValid || !temp.IsCheckedout) temp.Refresh(dr);
			}
			try 
			{
				// StampStatus is converted to EObjectStatus. If the column is missing or cannot be
				// converted, the exception is dropped, and InitStatus and PostInitialize are
				// skipped for this member.
				AlnoLix.ServerAPI.Database.EObjectStatus oRet = (AlnoLix.ServerAPI.Database.EObjectStatus) Convert.ToInt32( dr["StampStatus"] );
				temp.InitStatus( oRet, false );
				temp.PostInitialize();
			}
			catch(Exception)
			{}
			return temp;
		}

		/// <summary>Create a new SsoGlobalPropertyValue object and add it to the collection</summary>
		/// <returns>A new <see cref="SsoGlobalPropertyValue"> SsoGlobalPropertyValue</see> object.</returns>
		/// <remarks>if the collection is readonly, an error is thrown.</remarks>
		[DispId(50010), Description("Create a new SsoGlobalPropertyValue object and add it to the collection")]
		public SsoGlobalPropertyValue Add()
		{
			try
			{
				OnAccess();

				SsoGlobalPropertyValue temp = null;
			
				if(!IsReadOnly)
				{
					// The key is generated on the client. InitStatus marks the object NEW before
					// it is added, so the collection already sees it as new.
					System.Guid id = System.Guid.NewGuid();
					SsoGlobalPropertyValue newSsoGlobalPropertyValue = this.Root.Factory.CreateSsoGlobalPropertyValue(id, this, IsReadOnly);
					if(newSsoGlobalPropertyValue != null)
					{
						newSsoGlobalPropertyValue.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true); 
						newSsoGlobalPropertyValue.PostInitialize();
						AddMemberToCollection(newSsoGlobalPropertyValue);
						temp = newSsoGlobalPropertyValue;
					}
				}
				else
				{
					// A read-only collection never gets members. The exception reaches the caller
					// wrapped in COMTreeException.
					throw new CollectionIsReadOnlyException(this.ObjectType());
				}

				// This is null when the factory returns no object. Otherwise it is the member just
				// added.
				return temp;
			}
			catch(Exception exp)
			{
				throw new COMTreeException(exp);
			}
		}
		#endregion Base methods
	}

 	//---------------------------------------------------------------------
	//SsoCustomUserRoleHistory
	//---------------------------------------------------------------------
	/// <summary>
	/// Contains an old version of the object <see cref="SsoCustomUserRole"> SsoCustomUserRole </see> 
	/// </summary>
	/// <remarks>When the history object is refreshed, the stored old version of the object is returned. The properties are read-only.
	/// </remarks>
	[ComVisible(true)]
	[Guid("e129bc54-389b-41f7-b0c1-bd8c6ff1c464")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Description("SsoCustomUserRoleHistory containing an old version of SsoCustomUserRole ")]
	public class SsoCustomUserRoleHistory : HistoryBase
	{

	#region db-Variables
		private System.Guid m_ID;
		private System.Guid m_IDCombAuthObj;
		private System.Guid m_IDRole;
	#endregion db-Variables

		internal SsoCustomUserRoleHistory(Root root, DataObjectBase Parent) : base(root, Parent) {}

		internal override void RefreshMember(DataRow dr)
		{
			// Each GUID column is converted from the row value as it stands. IDCombAuthObj and
			// IDRole mirror the referenced objects of SsoCustomUserRole.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDCombAuthObj = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDCombAuthObj"]);
			m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRole"]);
		}

		/// <summary>ID of the object</summary>
		/// <returns>A string.</returns>
		public String ID
		{
			[DispId(100), Description("ID of the object")]
			get 
			{
				try
				{
					// The stored version is read on first access. Each getter loads it if needed,
					// so property order does not matter.
					if(!Loaded) GetMembers();
					return m_ID.ToString();
				}
				catch(Exception exp)
				{
					throw new COMTreeException(exp);
				}
			}
		}

		/// <summary>Referenced ID of the authentication objects.</summary>
		/// <returns>A string value.</returns>.
		public String IDCombAuthObj
		{
			[DispId(110), Description("Referenced ID of the authentication objects")]
			get 
			{
				try
				{
					if(!Loaded) GetMembers();
					// The history exposes references as GUID strings, not as objects, so reading
					// an old version never loads the referenced rows.
					return m_IDCombAuthObj.ToString();
				}
				catch(Exception exp)
				{
					throw new COMTreeException(exp);
				}
			}

		}

		/// <summary>Referenced ID of the role.</summary>
		/// <returns>A string value.</returns>.
		public String IDRole
		{
			[DispId(120), Description("Referenced ID of the role")]
			get 
			{
				try
				{
					if(!Loaded) GetMembers();
					return m_IDRole.ToString();
				}
				catch(Exception exp)
				{
					throw new COMTreeException(exp);
				}
			}

		}
	}
}
