using System;
using System.Collections.Specialized;
using System.Data;
using System.Reflection;
using AlnoLix.Tools;
using AlnoLix.LogAPI;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Specialized class for handling Setting objects.
	/// </summary>
	public class Setting : DataObjectBase
	{
	#region "Member variables"
		#region "Class and DB identification"
		internal const string CLASSNAME = "Setting";
		internal const string OBJECT_TYPE = "Setting";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPARENTSETTING = "IDParentSetting";
		internal const string MEMBER_IDSETTINGTYPE = "IDSettingType";
		internal const string MEMBER_IDSETTINGDATATYPE = "IDSettingDataType";
		internal const string MEMBER_IDSETTINGAUTHENTICATIONLEVEL = "IDSettingAuthenticationLevel";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_DEFAULTVALUE = "DefaultValue";
		internal const string MEMBER_FROMVERSION = "FromVersion";
		internal const string MEMBER_TOVERSION = "ToVersion";
		internal const string MEMBER_XMLDEFINITION = "XMLDefinition";
		internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";
		#endregion;
		#region "Columns in the underlying table in the data dictionary"
		private System.Guid m_ID;
		private System.Guid m_IDParentSetting;
		private System.Guid m_IDSettingType;
		private System.Guid m_IDSettingDataType;
		private System.Guid m_IDSettingAuthenticationLevel;
		private string m_Description;
		private string m_DefaultValue;
		private bool m_Lazy_DefaultValue = false;
		private bool m_Changed_DefaultValue = false;
		private string m_FromVersion;
		private string m_ToVersion;
		private string m_XMLDefinition;
		private bool m_Lazy_XMLDefinition = false;
		private bool m_Changed_XMLDefinition = false;
		private System.Guid m_IDXMLDefinition;

		#endregion;
		#region "Collections"
		private Settings m_Settings;
		#endregion;
	#endregion;	// Member variables
	#region "Objecttype specific constants"
	#region "Properties"
		/// <summary>
		/// Property name for ID
		/// </summary>
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}

		/// <summary>
		/// Property name for IDParentSetting
		/// </summary>
		public static string Property_IDParentSetting
		{
			get
			{
				return MEMBER_IDPARENTSETTING;
			}
		}

		/// <summary>
		/// Property name for IDSettingType
		/// </summary>
		public static string Property_IDSettingType
		{
			get
			{
				return MEMBER_IDSETTINGTYPE;
			}
		}

		/// <summary>
		/// Property name for IDSettingDataType
		/// </summary>
		public static string Property_IDSettingDataType
		{
			get
			{
				return MEMBER_IDSETTINGDATATYPE;
			}
		}

		/// <summary>
		/// Property name for IDSettingAuthenticationLevel
		/// </summary>
		public static string Property_IDSettingAuthenticationLevel
		{
			get
			{
				return MEMBER_IDSETTINGAUTHENTICATIONLEVEL;
			}
		}

		/// <summary>
		/// Property name for Name
		/// </summary>
		public static string Property_Name
		{
			get
			{
				return MEMBER_NAME;
			}
		}

		/// <summary>
		/// Property name for Description
		/// </summary>
		public static string Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION;
			}
		}

		/// <summary>
		/// Property name for DefaultValue
		/// </summary>
		public static string Property_DefaultValue
		{
			get
			{
				return MEMBER_DEFAULTVALUE;
			}
		}

		/// <summary>
		/// Property name for FromVersion
		/// </summary>
		public static string Property_FromVersion
		{
			get
			{
				return MEMBER_FROMVERSION;
			}
		}

		/// <summary>
		/// Property name for ToVersion
		/// </summary>
		public static string Property_ToVersion
		{
			get
			{
				return MEMBER_TOVERSION;
			}
		}

		/// <summary>
		/// Property name for XMLDefinition
		/// </summary>
		public static string Property_XMLDefinition
		{
			get
			{
				return MEMBER_XMLDEFINITION;
			}
		}

		/// <summary>
		/// Property name for IDXMLDefinition
		/// </summary>
		public static string Property_IDXMLDefinition
		{
			get
			{
				return MEMBER_IDXMLDEFINITION;
			}
		}
	#endregion	
	#endregion;
	#region "Abstract functions"
		#region "Objecttype specific abstract functions"
		/// <summary>
		/// The list names every column of the row, including the lazy DefaultValue and
		/// XMLDefinition columns. RefreshMember skips those two, and LoadLazy reads them.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection(){
				MEMBER_ID,
				MEMBER_IDPARENTSETTING,
				MEMBER_IDSETTINGTYPE,
				MEMBER_IDSETTINGDATATYPE,
				MEMBER_IDSETTINGAUTHENTICATIONLEVEL,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_DEFAULTVALUE,
				MEMBER_FROMVERSION,
				MEMBER_TOVERSION,
				MEMBER_XMLDEFINITION,
				MEMBER_IDXMLDEFINITION
			};
		}

		/// <summary>
		/// The name starts empty rather than null, and Clear restores that.
		/// </summary>
		private string m_Name = string.Empty;
		#endregion;
	#endregion;
	#region "Constructors/Destructors"
		/// <summary>
		/// DataObjectBase constructor
		/// </summary>
		/// <param name="Parent">The parent collection</param>
		/// <param name="ReadOnly">Whether to create a read-only object</param>
		/// <seealso cref="AlnoLix.Tree.DataObjectBase"></seealso>
		protected internal Setting(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}
	#endregion;
	#region "IdentificationName, ObjectType, Identification"
		/// <summary>
		/// Extracts the object identification number.
		/// </summary>
		/// <returns>The object identification number.</returns>
		public override System.Guid Identification() { return m_ID; }

		/// <summary>
		/// Handles setting of obejct identification.
		/// </summary>
		/// <param name="ID">The identification number</param>
		internal override void Identification(System.Guid ID) { m_ID = ID; }

		/// <summary>
		/// The identification column name.
		/// </summary>
		/// <returns>Returns the identification column name</returns>
		internal override string IdentificationColumn() { return MEMBER_ID; }

		/// <summary>
		/// Wheter this is a DAP SSO type or not.
		/// </summary>
		/// <returns>Returns the SingleSignOn property</returns>
		internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }

		/// <summary>
		/// Whether this type may have multiple parent types.
		/// </summary>
		/// <returns>Always true</returns>
		internal override bool MultipleParentType() { return true; }
	#endregion;
	#region "IdentificationName, ObjectType"
		/// <summary>
		/// Extracts or attempts to extract the object name. The user is expected
		/// to call this function within a try..catch block.
		/// </summary>
		/// <returns>The object identification name.</returns>
		public override string IdentificationName()
		{
			// OnAccess is called first so the name is loaded before it is returned.
			OnAccess();
			return m_Name;
		}

		/// <summary>
		/// The object type.
		/// </summary>
		/// <returns>The object type.</returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// The class name.
		/// </summary>
		/// <returns>The class name.</returns>
		public static string ObjectName()
		{
			return CLASSNAME;
		}
	#endregion;
	#region "RefreshCollections, MakeNameUnique"
		/// <summary>
		/// Makes sure all collections are reloaded "when needed". Does not load
		/// anything unless the objects has been loaded previously.
		/// </summary>
		protected override void RefreshCollections()
		{
			// Without an ID there are no stored children to reload. Only a child collection that
			// was already created is refreshed; nothing is loaded here.
			if(ID == System.Guid.Empty ) return;
			if(m_Settings != null) m_Settings.ForceRefresh();
		}
		
		/// <summary>
		/// Names are not made unique for this type.
		/// </summary>
		/// <returns>Always false.</returns>
		protected override bool MakeNameUnique()
		{
			// Duplicate names are left as they are for this type.
			return false;
		}
		#endregion;

	#region "The Clear function"
		/// <summary>
		/// Called internally from the DataCollectionBase object. Resets the
		/// object to an unitinialized state.
		/// </summary>
		protected internal override void Clear()
		{
			// m_ID is not reset here, so the identification survives a Clear.
			base.Clear ();
			m_IDParentSetting = System.Guid.Empty;
			m_IDSettingType = System.Guid.Empty;
			m_IDSettingDataType = System.Guid.Empty;
			m_IDSettingAuthenticationLevel = System.Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_DefaultValue = null;
			m_Lazy_DefaultValue = false;
			m_Changed_DefaultValue = false;
			m_FromVersion = null;
			m_ToVersion = null;
			m_XMLDefinition = null;
			m_Lazy_XMLDefinition = false;
			m_Changed_XMLDefinition = false;
			m_IDXMLDefinition = System.Guid.Empty;
			// Dropping the child collection makes the Settings property create and load it again
			// on next access.
			m_Settings = null;
		}
		#endregion;

	#region "SupportLazyLoading, RefreshMember"
		/// <summary>
		/// Lazy loading is enabled, which LoadLazy and FreeUnchangedLazyProperties depend on.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return true;
		}

		/// <summary>
		/// Called internally from the FillDataRecord function, which in turn is
		/// called from Collections for static fetches and updates.
		/// </summary>
		/// <param name="dr">The datarow to update from.</param>
		internal override void RefreshMember(DataRow dr)
		{
			// ID, setting type, data type and authentication level are read without a DBNull check
			// and are expected to be present in every row.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			// NULL columns become Guid.Empty or null. This mirrors UpdateMember, which writes
			// Guid.Empty back as NULL.
			if(!(dr[MEMBER_IDPARENTSETTING] is System.DBNull)) 
			{
				m_IDParentSetting = DWConvertion.ToGuid(dr[MEMBER_IDPARENTSETTING].ToString());
			} else {
				m_IDParentSetting = System.Guid.Empty;
			}
			m_IDSettingType = DWConvertion.ToGuid(dr[MEMBER_IDSETTINGTYPE].ToString());
			m_IDSettingDataType = DWConvertion.ToGuid(dr[MEMBER_IDSETTINGDATATYPE].ToString());
			m_IDSettingAuthenticationLevel = DWConvertion.ToGuid(dr[MEMBER_IDSETTINGAUTHENTICATIONLEVEL].ToString());
			// Name is cast without a DBNull check, so a NULL Name column throws
			// InvalidCastException here.
			m_Name = (string) dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is System.DBNull)) 
			{
				m_Description = (string) dr[MEMBER_DESCRIPTION];
			} else {
				m_Description = null;
			}

			if(!(dr[MEMBER_FROMVERSION] is System.DBNull)) 
			{
				m_FromVersion = (string) dr[MEMBER_FROMVERSION];
			} else {
				m_FromVersion = null;
			}
			if(!(dr[MEMBER_TOVERSION] is System.DBNull)) 
			{
				m_ToVersion = (string) dr[MEMBER_TOVERSION];
			} else {
				m_ToVersion = null;
			}
			if(!(dr[MEMBER_IDXMLDEFINITION] is System.DBNull)) 
			{
				m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
			} else {
				m_IDXMLDefinition = System.Guid.Empty;
			}
		}
		#endregion

	#region "UpdateMember"
		/// <summary>
		/// Called internally at update.
		/// </summary>
		/// <param name="dt">The datatable that defines the row of values to be updated.</param>
		/// <param name="arr">The record that is to be updated.</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			/* Fetch all lazy properties, if we are updating. */
			if(! LazyLoaded()) LoadLazyProperties(true);            
			
			// LoadLazyProperties must run before the array is filled. Otherwise DefaultValue and
			// XMLDefinition that were never loaded would still be null here and would be written
			// back as null, overwriting the stored values.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			// An empty Guid is the in-memory form of a missing parent and is stored as NULL. The
			// same applies to IDXMLDefinition below.
			if(System.Guid.Empty == m_IDParentSetting) {
				arr[dt.Columns.IndexOf(MEMBER_IDPARENTSETTING)] = System.DBNull.Value;
			} else {
				arr[dt.Columns.IndexOf(MEMBER_IDPARENTSETTING)] = m_IDParentSetting;
			}
			arr[dt.Columns.IndexOf(MEMBER_IDSETTINGTYPE)] = m_IDSettingType;
			arr[dt.Columns.IndexOf(MEMBER_IDSETTINGDATATYPE)] = m_IDSettingDataType;
			arr[dt.Columns.IndexOf(MEMBER_IDSETTINGAUTHENTICATIONLEVEL)] = m_IDSettingAuthenticationLevel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_DEFAULTVALUE)] = m_DefaultValue;
			arr[dt.Columns.IndexOf(MEMBER_FROMVERSION)] = m_FromVersion;
			arr[dt.Columns.IndexOf(MEMBER_TOVERSION)] = m_ToVersion;
			arr[dt.Columns.IndexOf(MEMBER_XMLDEFINITION)] = m_XMLDefinition;
			if(System.Guid.Empty == m_IDXMLDefinition) {
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = System.DBNull.Value;
			} else {
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = m_IDXMLDefinition;
			}
		}

		/// <summary>
		/// Called after the update of members has succeeded. Marks the lazy
		/// members as unchanged.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			// The flags are cleared only after a successful update, so the next
			// FreeUnchangedLazyProperties may unload these values again.
			m_Changed_DefaultValue = false;
			m_Changed_XMLDefinition = false;
		}
		#endregion

	#region "Lazy loading of lazy properties"
		/// <summary>
		/// Load special treatment columns from the union of all columns that
		/// constitutes the row values.
		/// </summary>
		/// <param name="dr">DataRow to load lazy values from</param>
		/// <param name="refresh">Wheter to forcefully refresh the lazy property</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// An invalid object keeps its lazy members untouched.
			if(!IsValid) return;
			// A lazy column is read when it has not been loaded yet, or when a refresh is forced.
			// A forced refresh also clears the changed flag, so any unsaved local edit of that
			// column is replaced by the row value.
			if( !m_Lazy_DefaultValue || (m_Lazy_DefaultValue && refresh != false)) 
			{
				if(!(dr[MEMBER_DEFAULTVALUE] is System.DBNull)) 
				{
					m_DefaultValue = (string) dr[MEMBER_DEFAULTVALUE];
				} else {
					m_DefaultValue = null;
				}
				m_Lazy_DefaultValue = true;
				m_Changed_DefaultValue = false;
			}
			if( !m_Lazy_XMLDefinition || (m_Lazy_XMLDefinition && refresh != false)) 
			{
				if(!(dr[MEMBER_XMLDEFINITION] is System.DBNull)) 
				{
					m_XMLDefinition = (string) dr[MEMBER_XMLDEFINITION];
				} else {
					m_XMLDefinition = null;
				}
				m_Lazy_XMLDefinition = true;
				m_Changed_XMLDefinition = false;
			}
		}

		/// <summary>
		/// Called after changes have been committed. Makes sure all unchanged
		/// lazy properties are unloaded. Also called from UnloadAll and
		/// UnloadLazyProperties functions.
		/// </summary>
		/// <param name="recursive">Wheter to unload lazy properties from any dependents as  well.</param>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only values that were loaded and not edited are dropped. A value set through
			// DefaultValue or XMLDefinition is kept until UpdateMemberFinished clears its changed
			// flag, so pending edits survive an unload.
			if(m_Lazy_DefaultValue && ! m_Changed_DefaultValue) 
			{
				m_Lazy_DefaultValue = false;
				m_DefaultValue = null;
			}
			if(m_Lazy_XMLDefinition && ! m_Changed_XMLDefinition) 
			{
				m_Lazy_XMLDefinition = false;
				m_XMLDefinition = null;
			}
			// Recursive unloading reaches only a child collection that was already created.
			if(recursive && m_Settings != null)
			{
				m_Settings.UnloadLazyProperties(true);
			}
		}

		#endregion
	#region "UpdateWithChildCollections"
		/// <summary>
		/// Called to update itself and any child collections.
		/// </summary>
		/// <param name="recursive">Weither to scan for updates recursively.</param>
        /// <param name="throwException">Throw exception if any failure occur</param>
		/// <returns>True on success, false on failure.</returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object is skipped and reported as success, so a parent update continues.
			if(!IsValid) return true;
			
			// Only checked-out or new objects are written. This object is saved before its
			// children, so its row exists before child rows refer to it through IDParentSetting.
			if(IsCheckedout || IsNew)
			{
				if( ! Update(throwException)) return false;
			}
			if(recursive)
			{
				if(m_Settings != null && ! m_Settings.UpdateChilds(recursive, throwException)) return false;
			}
			return true;
		}
		#endregion

	#region "Public functions and properties"
		/// <summary>
		/// Access the ID
		/// </summary>
		public System.Guid ID
		{
			// No OnAccess call is made, so reading the ID never triggers a load.
			get 
			{
                return m_ID;
			}
		}
		
		/// <summary>
		/// Access the parent Settings collection.
		/// </summary>
		public Settings Parent
		{
			get
			{
				OnAccess();
				return (Settings) m_Parent;
			}
		}

		/// <summary>
		/// Access the T_SettingHistory collection. Will load automatically
		/// </summary>
		public SettingHistories History
		{
			get
			{
				// Every access creates a new history collection. Nothing is kept in this object,
				// so repeated reads query again.
				SettingHistories newCollection = Root().Factory.CreateSettingHistories(Root(), this);
				return newCollection;
			}
		}
		/// <summary>
		/// The key of the parent object.
		/// </summary>
		public System.Guid IDParentSetting
		{
			get
			{
				OnAccess();
				return m_IDParentSetting;
			}
			set
			{
				// When the root allows it, the member is loaded before the change so a later load
				// does not overwrite the new value.
				if(Root().AllowSetterToRefreshMember) OnAccess();
				if(CanChange(true))
				{
					m_IDParentSetting = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Reference value handling.
		/// </summary>
		public ESettingType SettingTypeEnum
		{
		    get
			{
				OnAccess();
				Type t = typeof(ESettingType);
				FieldInfo[] finfo = t.GetFields(BindingFlags.Public | BindingFlags.Static);
				foreach(FieldInfo fi in finfo)
				{
					object[] a = fi.GetCustomAttributes(false);
					for(int i = 0 ; i < a.Length ; i++) {
						// The key is matched as an upper-case string against the attribute ID, so
						// an attribute ID written in lower case never matches. For example, a key
						// 3f2504e0-4f89-11d3-9a0c-0305e82c3301 is compared as
						// "3F2504E0-4F89-11D3-9A0C-0305E82C3301".
						if((a[i].GetType() == typeof(EnumMetaIdentificationAttribute)) &&
								m_IDSettingType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)a[i]).ID )
						{
							// For a static field the argument to GetValue is ignored.
							ESettingType tmpReturnEnum = (ESettingType) fi.GetValue(fi);
							return tmpReturnEnum;							
						}
					}
				}
				// Unknown is returned for an empty key and for any key no enum field carries.
				return ESettingType.Unknown;
			}
			set
			{
				// This setter does not call CanChange, unlike the object-valued setters. An enum
				// value whose field has no EnumMetaIdentificationAttribute leaves the key
				// unchanged and does not mark the object changed.
				if(Root().AllowSetterToRefreshMember) OnAccess();
				Type t = value.GetType();
				FieldInfo foundFi = t.GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
				if(foundFi != null) 
				{
					object[] a = foundFi.GetCustomAttributes(false);
					for(int i = 0 ; i < a.Length ; i++) {
						if(a[i].GetType() == typeof(EnumMetaIdentificationAttribute)) {
							// new Guid throws FormatException if the attribute ID is not a valid
							// Guid string. If several matching attributes exist, the last one
							// wins.
							m_IDSettingType = new System.Guid(((EnumMetaIdentificationAttribute) a[i]).ID);
							SetChanged();				
						}
					}
				}
			}
		}
		/// <summary>
		/// Access the SettingType key.
		/// </summary>
		public System.Guid SettingTypeID
		{
			// Unlike SettingType, this getter does not call OnAccess, so it returns the key as
			// currently held in memory.
			get
			{
				return m_IDSettingType;
			}
			// The internal setter bypasses CanChange and SetChanged, so a change made through it
			// is not marked for update.
			internal set
			{
				m_IDSettingType = value;
			}
		}

        /// <summary>
		/// Get the SettingType object.
		/// </summary>
		public SettingType SettingType
		{
			get
			{
				OnAccess();
				// An empty key throws instead of returning null, because this reference is
				// required.
				if( m_IDSettingType != System.Guid.Empty)
				{
					// The cache is tried first. Only on a miss is a collection loaded with a
					// filter on this single ID, for example WC_PREFIX + "ID='3F25...'". The result
					// is then looked up by key.
					ITreeBase inCacheSettingType = Root().Cache.GetObject(m_IDSettingType);
					if(inCacheSettingType is SettingType) 
						return (SettingType) inCacheSettingType;
					SettingTypes newColl = Root().Factory.CreateSettingTypes(null, IsReadOnly);
					newColl.Init(WC_PREFIX + "ID=\'"+m_IDSettingType.ToString().ToUpper()+"\'");
					return newColl[m_IDSettingType];
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SettingType");
			}
			set
			{
				if(Root().AllowSetterToRefreshMember) OnAccess();
				if(CanChange(true))
				{
					if(value != null)
					{
						// The referenced object must belong to the same root as this setting.
						// Otherwise only its identification would be stored and it would point
						// outside this tree.
						if(Root() == value.Root())
							m_IDSettingType = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("SettingType");
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Reference value handling.
		/// </summary>
		public ESettingDataType SettingDataTypeEnum
		{
		    get
			{
				OnAccess();
				Type t = typeof(ESettingDataType);
				FieldInfo[] finfo = t.GetFields(BindingFlags.Public | BindingFlags.Static);
				foreach(FieldInfo fi in finfo)
				{
					object[] a = fi.GetCustomAttributes(false);
					for(int i = 0 ; i < a.Length ; i++) {
						// The match is a case-sensitive upper-case string comparison, as for
						// SettingTypeEnum. Unknown is returned when nothing matches.
						if((a[i].GetType() == typeof(EnumMetaIdentificationAttribute)) &&
								m_IDSettingDataType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)a[i]).ID )
						{
							ESettingDataType tmpReturnEnum = (ESettingDataType) fi.GetValue(fi);
							return tmpReturnEnum;							
						}
					}
				}
				return ESettingDataType.Unknown;
			}
			set
			{
				// No CanChange check is made. An enum value without an identification attribute
				// changes nothing.
				if(Root().AllowSetterToRefreshMember) OnAccess();
				Type t = value.GetType();
				FieldInfo foundFi = t.GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
				if(foundFi != null) 
				{
					object[] a = foundFi.GetCustomAttributes(false);
					for(int i = 0 ; i < a.Length ; i++) {
						if(a[i].GetType() == typeof(EnumMetaIdentificationAttribute)) {
							m_IDSettingDataType = new System.Guid(((EnumMetaIdentificationAttribute) a[i]).ID);
							SetChanged();				
						}
					}
				}
			}
		}
		/// <summary>
		/// Access the SettingDataType key.
		/// </summary>
		public System.Guid SettingDataTypeID
		{
			get
			{
				return m_IDSettingDataType;
			}
			// The internal setter bypasses CanChange and SetChanged.
			internal set
			{
				m_IDSettingDataType = value;
			}
		}

        /// <summary>
		/// Get the SettingDataType object.
		/// </summary>
		public SettingDataType SettingDataType
		{
			get
			{
				OnAccess();
				if( m_IDSettingDataType != System.Guid.Empty)
				{
					// The cache is tried first. Only on a miss is a one-row collection loaded by
					// ID.
					ITreeBase inCacheSettingDataType = Root().Cache.GetObject(m_IDSettingDataType);
					if(inCacheSettingDataType is SettingDataType) 
						return (SettingDataType) inCacheSettingDataType;
					SettingDataTypes newColl = Root().Factory.CreateSettingDataTypes(null, IsReadOnly);
					newColl.Init(WC_PREFIX + "ID=\'"+m_IDSettingDataType.ToString().ToUpper()+"\'");
					return newColl[m_IDSettingDataType];
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SettingDataType");
			}
			set
			{
				if(Root().AllowSetterToRefreshMember) OnAccess();
				if(CanChange(true))
				{
					if(value != null)
					{
						if(Root() == value.Root())
							m_IDSettingDataType = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("SettingDataType");
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Reference value handling.
		/// </summary>
		public ESettingAuthenticationLevel SettingAuthenticationLevelEnum
		{
		    get
			{
				OnAccess();
				Type t = typeof(ESettingAuthenticationLevel);
				FieldInfo[] finfo = t.GetFields(BindingFlags.Public | BindingFlags.Static);
				foreach(FieldInfo fi in finfo)
				{
					object[] a = fi.GetCustomAttributes(false);
					for(int i = 0 ; i < a.Length ; i++) {
						// The match is a case-sensitive upper-case string comparison, as for
						// SettingTypeEnum. Unknown is returned when nothing matches.
						if((a[i].GetType() == typeof(EnumMetaIdentificationAttribute)) &&
								m_IDSettingAuthenticationLevel.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)a[i]).ID )
						{
							ESettingAuthenticationLevel tmpReturnEnum = (ESettingAuthenticationLevel) fi.GetValue(fi);
							return tmpReturnEnum;							
						}
					}
				}
				return ESettingAuthenticationLevel.Unknown;
			}
			set
			{
				// No CanChange check is made. An enum value without an identification attribute
				// changes nothing.
				if(Root().AllowSetterToRefreshMember) OnAccess();
				Type t = value.GetType();
				FieldInfo foundFi = t.GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
				if(foundFi != null) 
				{
					object[] a = foundFi.GetCustomAttributes(false);
					for(int i = 0 ; i < a.Length ; i++) {
						if(a[i].GetType() == typeof(EnumMetaIdentificationAttribute)) {
							m_IDSettingAuthenticationLevel = new System.Guid(((EnumMetaIdentificationAttribute) a[i]).ID);
							SetChanged();				
						}
					}
				}
			}
		}
		/// <summary>
		/// Access the SettingAuthenticationLevel key.
		/// </summary>
		public System.Guid SettingAuthenticationLevelID
		{
			get
			{
				return m_IDSettingAuthenticationLevel;
			}
			// The internal setter bypasses CanChange and SetChanged.
			internal set
			{
				m_IDSettingAuthenticationLevel = value;
			}
		}

        /// <summary>
		/// Get the SettingAuthenticationLevel object.
		/// </summary>
		public SettingAuthenticationLevel SettingAuthenticationLevel
		{
			get
			{
				OnAccess();
				if( m_IDSettingAuthenticationLevel != System.Guid.Empty)
				{
					// The cache is tried first. Only on a miss is a one-row collection loaded by
					// ID.
					ITreeBase inCacheSettingAuthenticationLevel = Root().Cache.GetObject(m_IDSettingAuthenticationLevel);
					if(inCacheSettingAuthenticationLevel is SettingAuthenticationLevel) 
						return (SettingAuthenticationLevel) inCacheSettingAuthenticationLevel;
					SettingAuthenticationLevels newColl = Root().Factory.CreateSettingAuthenticationLevels(null, IsReadOnly);
					newColl.Init(WC_PREFIX + "ID=\'"+m_IDSettingAuthenticationLevel.ToString().ToUpper()+"\'");
					return newColl[m_IDSettingAuthenticationLevel];
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SettingAuthenticationLevel");
			}
			set
			{
				if(Root().AllowSetterToRefreshMember) OnAccess();
				if(CanChange(true))
				{
					if(value != null)
					{
						if(Root() == value.Root())
							m_IDSettingAuthenticationLevel = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("SettingAuthenticationLevel");
					SetChanged();
				}
			}
		}
		/// <summary>
		/// The name of this particular object.
		/// </summary>
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if(Root().AllowSetterToRefreshMember) OnAccess();
				if(CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// The description, used for description on webpages, etc.
		/// </summary>
		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if(Root().AllowSetterToRefreshMember) OnAccess();
				if(CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// The default value of the setting.
		/// </summary>
		public string DefaultValue
		{
			get
			{
				OnAccess();
				// The load runs only when this column is not loaded and the object's lazy
				// properties are not loaded either.
				if(!m_Lazy_DefaultValue && !LazyLoaded()) LoadLazyProperties(true);
				return m_DefaultValue;
			}
			set
			{
				if(Root().AllowSetterToRefreshMember) OnAccess();
				if(CanChange(true))
				{
					m_DefaultValue = value;
					// The value is marked as loaded so the getter does not call LoadLazyProperties
					// and overwrite the new value with the stored one. The changed flag keeps
					// FreeUnchangedLazyProperties from discarding it before the update.
					m_Lazy_DefaultValue = true;
					m_Changed_DefaultValue = true;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// The FromVersion
		/// </summary>
		public string FromVersion
		{
			get
			{
				OnAccess();
				return m_FromVersion;
			}
			set
			{
				if(Root().AllowSetterToRefreshMember) OnAccess();
				if(CanChange(true))
				{
					m_FromVersion = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// The ToVersion
		/// </summary>
		public string ToVersion
		{
			get
			{
				OnAccess();
				return m_ToVersion;
			}
			set
			{
				if(Root().AllowSetterToRefreshMember) OnAccess();
				if(CanChange(true))
				{
					m_ToVersion = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// FOR INTERNAL USE ONLY: The XMLDefinition
		/// </summary>
		public string XMLDefinition
		{
			get
			{
				OnAccess();
				// The load runs only when this column is not loaded and the object's lazy
				// properties are not loaded either.
				if(!m_Lazy_XMLDefinition && !LazyLoaded()) LoadLazyProperties(true);
				return m_XMLDefinition;
			}
			set
			{
				if(Root().AllowSetterToRefreshMember) OnAccess();
				if(CanChange(true))
				{
					m_XMLDefinition = value;
					// The value is marked as loaded and changed for the same reason as
					// DefaultValue: the getter must not reload it, and unloading must not discard
					// it before the update.
					m_Lazy_XMLDefinition = true;
					m_Changed_XMLDefinition = true;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Access the IDXMLDefinition key.
		/// </summary>
		public System.Guid IDXMLDefinitionID
		{
			get
			{
				return m_IDXMLDefinition;
			}
			// The internal setter bypasses CanChange and SetChanged.
			internal set
			{
				m_IDXMLDefinition = value;
			}
		}

        /// <summary>
		/// Get the IDXMLDefinition object.
		/// </summary>
		public XMLType IDXMLDefinition
		{
			get
			{
				OnAccess();
				if( m_IDXMLDefinition != System.Guid.Empty)
				{
					ITreeBase inCacheIDXMLDefinition = Root().Cache.GetObject(m_IDXMLDefinition);
					if(inCacheIDXMLDefinition is XMLType) 
						return (XMLType) inCacheIDXMLDefinition;
					XMLTypes newColl = Root().Factory.CreateXMLTypes(null, IsReadOnly);
					newColl.Init(WC_PREFIX + "ID=\'"+m_IDXMLDefinition.ToString().ToUpper()+"\'");
					return newColl[m_IDXMLDefinition];
				}
				// Unlike the required references, an empty key yields null here instead of an
				// exception.
				return null;
			}
			set
			{
				if(Root().AllowSetterToRefreshMember) OnAccess();
				if(CanChange(true))
				{
					if(value != null)
					{
						// A value from another root clears the key instead of throwing, unlike
						// SettingType. A null value clears it as well.
						if(Root() == value.Root())
							m_IDXMLDefinition = value.Identification();
						else
							m_IDXMLDefinition = System.Guid.Empty;
					}
					else
						m_IDXMLDefinition = System.Guid.Empty;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Access the T_Setting collection. Will load automatically
		/// </summary>
		public Settings Settings
		{
			get
			{
				// The child collection is created only once, and only after an ID exists. For an
				// object without an ID this returns null.
				if(m_Settings == null && Identification() != Guid.Empty)
				{
					m_Settings = Root().Factory.CreateSettings(this, IsReadOnly);
					// The children are those whose IDParentSetting equals this ID, for example
					// WC_PREFIX + "IDParentSetting='3F25...'". The second argument is false for a
					// new object.
					m_Settings.Init(WC_PREFIX + Setting.Property_IDParentSetting + "=\'"+Identification().ToString().ToUpper()+"\'", !IsNew);
				}
				return m_Settings;
			}
		}
	#endregion;	// Public functions and properties
	};
}
