namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Data.SqlTypes;
	using System.Xml.Serialization;

	using ZalneZa.Common;
	using ZalneZa.Data;
	using AlnoLix.ServerAPI;
	using AlnoLix.ServerAPI.Data;
	using AlnoLix.ServerAPI.Security;
	using AlnoLix.Tree;
	using AlnoLix.Tools;

	/// <summary>
	/// Represents the class DatabaseAuthenticationType
	/// </summary>
	public class  DatabaseAuthenticationType : DataObjectBase
	{
        #region ** Constants **
		/// <summary>
		/// The constant holding the Name of this class
		/// </summary>
		internal const string CLASSNAME = "DatabaseAuthenticationType";

		/// <summary>
		/// The constant holding the Name of this class
		/// </summary>
		/// <remarks>This constant is used the type of the object is needed, BUT AVOID relying on this (see RTTI in .NET)
		/// we still support it because it has always been there and in theory someone may rely on this</remarks>
		internal const string OBJECT_TYPE = "DatabaseAuthenticationType";

		/// <summary>
		/// If object is true will this object be shared, that is, all users will have their own copy from the database
		/// but will share the data in the data view
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		// Name of members in underlying data source (not exactly but mostly the same as the name in data base)
		/// <summary>
		/// Property name for DatabaseAuthenticationType.ID
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// Property name for DatabaseAuthenticationType.Name
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		internal const string MEMBER_NAME = "Name";
		/// <summary>
		/// Property name for DatabaseAuthenticationType.Description
		/// The name of this property in the uderlying data table
		///
		/// </summary>
		internal const string MEMBER_DESCRIPTION = "Description";
		/// <summary>
		/// Property name for DatabaseAuthenticationType.Enum
		/// The name of this property in the uderlying data table
		/// This property represents an enumeration that should be defined det DB level.
		/// </summary>
		internal const string MEMBER_ENUM = "Enum";
        #endregion

		//Member variables - as specified in the UML model
		private Guid m_ID;
		/// <summary>
		/// Starts as an empty string, not null, and Clear resets it the same way, so a new object
		/// has a non-null name.
		/// </summary>
		private string m_Name = "";
		private string m_Description;
		private int m_Enum;

		#region ** Property names **
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}

		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}

		public static string Property_Enum
		{
			get { return MEMBER_ENUM; }
		}

		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			System.Collections.Specialized.StringCollection members = new System.Collections.Specialized.StringCollection();
			members.Add(MEMBER_ID);
			members.Add(MEMBER_NAME);
			members.Add(MEMBER_DESCRIPTION);
			members.Add(MEMBER_ENUM);
			return members;
		}
		#endregion
		
		#region ** Constructor **
		protected internal DatabaseAuthenticationType(DataCollectionBase<DatabaseAuthenticationType> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion

		public override Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(Guid ID)
		{
			m_ID = ID;
			_id = null;
		}

		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		internal override bool IsSsoMember()
		{
			return DatabaseAuthenticationType.OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// The name is the identification name, so name-based lookups see this value after OnAccess
		/// loads it.
		/// </summary>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		public override string ObjectType()
		{
			return DatabaseAuthenticationType.OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return DatabaseAuthenticationType.OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{
			if(ID != Guid.Empty)
			{
			}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			base.Clear();
			m_Name = "";
			m_Description = null;
			m_Enum = 0;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			_id = null;
			// The Name and Enum columns must be non-null in the row, because the cast and the
			// conversion throw on DBNull.
			m_Name = (string) dr[MEMBER_NAME];
			if (! (dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string) dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			// A null description is passed through as null here, unlike the Guid fields, which are
			// mapped to DBNull explicitly.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
					if (! Update(throwException))
						return false;
			}

			return true;

		}

        #region ** Class Members **
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		private ObjectId _id;
		public ObjectId Oid
		{
			get { return _id ?? (_id = new ObjectId(m_ID)); }
		}

		/// <summary>
		/// Read Write Property: Access to the source data for the property Name.
		/// The name of this property in the uderlying data table
		///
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
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange())
				{
					m_Name = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Read Write Property: Access to the source data for the property Description.
		/// The name of this property in the uderlying data table
		///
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
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange())
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Handles the creation of a ID key for each enum type based on the ID property of the enumkey
		/// </summary>
		public static Guid GetEnumID(EDatabaseAuthenticationType enumKey)
		{
			// No identification exists, calculate ID key and return it
			Guid id = Guid.Empty;
			System.Type type = enumKey.GetType();
			System.Reflection.FieldInfo fieldInfo = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
			if (fieldInfo != null)
			{
				object[] attrib = fieldInfo.GetCustomAttributes(false);
				for (int j = 0; j < attrib.Length; j++)
				{
					// An exact type match is required, so a subclass of the attribute is ignored.
					if (attrib[j].GetType() == typeof(EnumMetaIdentificationAttribute))
					{
						// The attribute's ID must be a valid Guid string, otherwise the Guid
						// constructor throws.
						id = new Guid(((EnumMetaIdentificationAttribute)attrib[j]).ID);
						break;
					}
				}
			}

			return id;
		}

		/// <summary>
		/// Read Write Property: Access to the source data for the property Enum.
		/// The name of this property in the uderlying data table
		/// </summary>
		public int Enum
		{
			get
			{ 
				OnAccess();
				return m_Enum;
			}
			set
			{ 
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange())
				{
					m_Enum = value;
					SetChanged();
				}
			}
		}
        #endregion
	}
}
