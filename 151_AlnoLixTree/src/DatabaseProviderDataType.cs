#region Header
using AlnoLix.Tools;
using System;
using System.Collections.Specialized;
using System.Data;
namespace AlnoLix.Tree
{
	/// <summary>
	/// Editable metadata record for one data type of a database provider. Reads go through OnAccess
	/// and writes go through CanChange, so values are kept in step with the repository's checkout
	/// rules.
	/// </summary>
	public class DatabaseProviderDataType:DataObjectBase
	{
		internal const string CLASSNAME="DatabaseProviderDataType";
		internal const string OBJECT_TYPE="DatabaseProviderDataType";
		internal const bool OBJECTGROUP_SSO=false;
		/// <summary>
		/// These member names double as DataRow column names in RefreshMember and UpdateMember, so
		/// renaming one breaks loading and saving.
		/// </summary>
		internal const string MEMBER_ID="ID";

		private Guid m_ID;
		internal const string MEMBER_IDDATABASEPROVIDER="IDDatabaseProvider";
		private Guid m_IDDatabaseProvider;
		internal const string MEMBER_NAME="Name";
		private string m_Name=string.Empty;
		internal const string MEMBER_DESCRIPTION="Description";
		private string m_Description = null;
		internal const string MEMBER_NATIVETYPENAME="NativeTypeName";
		private string m_NativeTypeName=string.Empty;
		internal const string MEMBER_DEFAULTWIDTH="DefaultWidth";
		private int m_DefaultWidth;
		internal const string MEMBER_DEFAULTPRECISION="DefaultPrecision";
		private int m_DefaultPrecision;
		internal const string MEMBER_SQLDEFINITION="SQLDefinition";
		private string m_SQLDefinition=string.Empty;
		#endregion

		/// <summary>
		/// Name of the MEMBER_ID attribute
		/// </summary>
		public static String Property_ID => MEMBER_ID;
		/// <summary>
		/// Name of the MEMBER_IDDATABASEPROVIDER attribute
		/// </summary>
		public static String Property_IDDatabaseProvider => MEMBER_IDDATABASEPROVIDER;
		/// <summary>
		/// Name of the MEMBER_NAME attribute
		/// </summary>
		public static String Property_Name => MEMBER_NAME;
		/// <summary>
		/// Name of the MEMBER_DESCRIPTION attribute
		/// </summary>
		public static String Property_Description => MEMBER_DESCRIPTION;
		/// <summary>
		/// Name of the MEMBER_NATIVETYPENAME attribute
		/// </summary>
		public static String Property_NativeTypeName => MEMBER_NATIVETYPENAME;
		/// <summary>
		/// Name of the MEMBER_DEFAULTWIDTH attribute
		/// </summary>
		public static String Property_DefaultWidth => MEMBER_DEFAULTWIDTH;
		/// <summary>
		/// Name of the MEMBER_DEFAULTPRECISION attribute
		/// </summary>
		public static String Property_DefaultPrecision => MEMBER_DEFAULTPRECISION;
		/// <summary>
		/// Name of the MEMBER_SQLDEFINITION attribute
		/// </summary>
		public static String Property_SQLDefinition => MEMBER_SQLDEFINITION;

		internal override StringCollection DataMembers()
		{
			// This list must stay in step with the MEMBER_ constants read in RefreshMember and
			// written in UpdateMember.
			return new StringCollection (){MEMBER_ID, MEMBER_IDDATABASEPROVIDER, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_NATIVETYPENAME, MEMBER_DEFAULTWIDTH, MEMBER_DEFAULTPRECISION, MEMBER_SQLDEFINITION};
		}

		#region Constructors

		protected internal DatabaseProviderDataType (DataCollectionBase Parent, bool ReadOnly):base(Parent, ReadOnly)
		{
		}
		#endregion

		#region Public members

		public override Guid Identification()
		{
			
			return m_ID;
		}
		internal override void Identification(Guid ID)
		{
			m_ID=ID;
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
			// Returning true marks this type as one that can sit under more than one kind of
			// parent collection.
			return true;
		}

		public override string IdentificationName()
		{
			
			// The name is read through OnAccess so that an unloaded or stale object is refreshed
			// before the name is returned.
			OnAccess();
			return m_Name;
		}

		public override string ObjectType()
		{
			
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			
			return OBJECT_TYPE;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// This property returns the value of the ID member.
		/// </summary>
		public System.Guid ID => m_ID;
		/// <summary>
		/// This property returns the parent of the DatabaseProviderDataType object.
		/// </summary>
		public DatabaseProviderDataTypes Parent
		{

			get
			{
				OnAccess();
				return (DatabaseProviderDataTypes)m_Parent;
			}
		}

		/// <summary>
		/// This property returns history for DatabaseProviderDataType.
		/// </summary>
		public DatabaseProviderDataTypeHistories History
		{

			get
			{
				DatabaseProviderDataTypeHistories hist;
				
				// A new history collection is built through the factory on every read. Callers
				// that use it more than once should keep the result rather than read the property
				// again.
				hist = this.Root().Factory.CreateDatabaseProviderDataTypeHistories(this.Root(), this);
				return hist;
			}
		}

		/// <summary>
		/// This property gets or sets the value of the IDDatabaseProvider member.
		/// </summary>
		public System.Guid IDDatabaseProvider
		{

			get
			{
				OnAccess();
				return m_IDDatabaseProvider;
			}

			set
			{
				
				// The refresh before a write only happens when the root allows it. Otherwise the
				// value is set on whatever is already in memory.
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				
				// When CanChange refuses, for example because the object is not checked out, the
				// value is silently dropped and SetChanged is not called.
				if (CanChange(true))
				{
					m_IDDatabaseProvider = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// This property returns the reference object 
		/// DatabaseProvider. It will be created first time it is accessed.
		/// </summary>
		public DatabaseProvider DatabaseProvider
		{

			get
			{
				// An empty provider id means there is no referenced provider, so null is returned
				// without touching the cache or the database.
				if (m_IDDatabaseProvider != Guid.Empty)
				{
					ITreeBase obj;
					
					obj = this.Root().Cache.GetObject(m_IDDatabaseProvider);
					// The cache is tried first. Only on a miss is a provider collection loaded,
					// filtered on the upper-cased id, and then indexed by that id.
					if (obj is DatabaseProvider)
						return (DatabaseProvider)obj;
					else
					{
						DatabaseProviders DatabaseProviders;
						
						// The lookup collection is created with the same read-only flag as this
						// object.
						DatabaseProviders = this.Root().Factory.CreateDatabaseProviders(null, IsReadOnly);
						DatabaseProviders.Init(WC_PREFIX + "ID='" + m_IDDatabaseProvider.ToString().ToUpper() + "'");
						return DatabaseProviders[m_IDDatabaseProvider];
					}
				}
				else
					return null;
			}
		}

		/// <summary>
		/// This property gets or sets the value of the Name member.
		/// </summary>
		public System.String Name
		{

			get
			{
				OnAccess();
				return m_Name;
			}

			set
			{
				
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// This property gets or sets the value of the Description member.
		/// </summary>
		public System.String Description
		{

			get
			{
				OnAccess();
				return m_Description;
			}

			set
			{
				
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// This property gets or sets the value of the NativeTypeName member.
		/// </summary>
		public System.String NativeTypeName
		{

			get
			{
				OnAccess();
				return m_NativeTypeName;
			}

			set
			{
				
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				
				if (CanChange(true))
				{
					m_NativeTypeName = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// This property gets or sets the value of the DefaultWidth member.
		/// </summary>
		public System.Int32 DefaultWidth
		{

			get
			{
				OnAccess();
				return m_DefaultWidth;
			}

			set
			{
				
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				
				if (CanChange(true))
				{
					m_DefaultWidth = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// This property gets or sets the value of the DefaultPrecision member.
		/// </summary>
		public System.Int32 DefaultPrecision
		{

			get
			{
				OnAccess();
				return m_DefaultPrecision;
			}

			set
			{
				
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				
				if (CanChange(true))
				{
					m_DefaultPrecision = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// This property gets or sets the value of the SQLDefinition member.
		/// </summary>
		public System.String SQLDefinition
		{

			get
			{
				OnAccess();
				return m_SQLDefinition;
			}

			set
			{
				
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				
				if (CanChange(true))
				{
					m_SQLDefinition = value;
					SetChanged();
				}
			}
		}

		#endregion

		#region Refresh's and CreateACopy's of members

		protected override void RefreshCollections()
		{
			
			if (ID == Guid.Empty)
			{
			}
		}

		protected override bool MakeNameUnique()
		{
			// Returning false means data type names are never altered to make them unique when the
			// object is saved or copied.
			return false;
		}

		protected internal override void Clear()
		{
			// Every field is reset to the same default it has at construction, so a cleared object
			// matches a freshly created one.
			base.Clear();
			m_IDDatabaseProvider = System.Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_NativeTypeName = string.Empty;
			m_DefaultWidth = 0;
			m_DefaultPrecision = 0;
			m_SQLDefinition = string.Empty;
		}

		internal override bool SupportLazyLoading()
		{
			// Returning false means all members arrive at once in RefreshMember, which is why
			// LoadLazy and FreeUnchangedLazyProperties have nothing to do.
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDDatabaseProvider = DWConvertion.ToGuid(dr[MEMBER_IDDATABASEPROVIDER].ToString());
			// Name, NativeTypeName and SQLDefinition are cast straight from the row, so a DBNull
			// in those columns throws. Only Description may be null.
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			m_NativeTypeName = (string)dr[MEMBER_NATIVETYPENAME];
			// Convert.ToInt32 accepts any numeric column type the provider returns, for example
			// decimal or long.
			m_DefaultWidth = Convert.ToInt32(dr[MEMBER_DEFAULTWIDTH]);
			m_DefaultPrecision = Convert.ToInt32(dr[MEMBER_DEFAULTPRECISION]);
			m_SQLDefinition = (string)dr[MEMBER_SQLDEFINITION];
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDDATABASEPROVIDER)] = m_IDDatabaseProvider;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			// A null Description is placed in the row array as null rather than DBNull.Value.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_NATIVETYPENAME)] = m_NativeTypeName;
			arr[dt.Columns.IndexOf(MEMBER_DEFAULTWIDTH)] = m_DefaultWidth;
			arr[dt.Columns.IndexOf(MEMBER_DEFAULTPRECISION)] = m_DefaultPrecision;
			arr[dt.Columns.IndexOf(MEMBER_SQLDEFINITION)] = m_SQLDefinition;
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
			
			// Only a valid object that is checked out or new is written. In every other case
			// nothing is saved and the method reports success.
			if (IsValid && (IsCheckedout || IsNew))
			{
				if (!Update(throwException))
					return false;
			}
			
			return true;
		}

		#endregion
	}

}
