namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Reflection;
	using System.Collections.Specialized;
	using System.ComponentModel;

	using ZalneZa.Common;
	using ZalneZa.Common.Application;
	using AlnoLix.Security;
	using AlnoLix.Framework;
	using AlnoLix.Query;
	using AlnoLix.Tools;


	/// <summary><para>Definition of the 'ReportingFolderType' class.</para></summary>
	public class ReportingFolderType : DataObjectBase
	{
		#region Constants
			/// <summary>
			/// Each MEMBER_ constant is both the property name and the column name read in
			/// RefreshMember and written in UpdateMember, so renaming one changes the database
			/// column it maps to.
			/// </summary>
			internal const string CLASSNAME						= "ReportingFolderType";
			internal const string OBJECT_TYPE					= "ReportingFolderType";
			internal const bool OBJECTGROUP_SSO						= false;
			internal const string MEMBER_ID						= "ID";
			internal const string MEMBER_NAME						= "Name";
			internal const string MEMBER_DESCRIPTION						= "Description";
			internal const string MEMBER_ENUM						= "Enum";
		#endregion // Constants
		#region Private Variables
			private ZalneZa.Common.ObjectId _id;
			private Guid					m_ID;
			private string					m_Description;
			private Int32					m_Enum;
		#endregion // Private Variables
		#region Static property name
			/// <summary>Return the 'ID' [System.Guid] member name.</summary>
			public static string Property_ID { get { return MEMBER_ID; } }
			/// <summary>Return the 'Name' [System.String] member name.</summary>
			public static string Property_Name { get { return MEMBER_NAME; } }
			/// <summary>Return the 'Description' [System.String] member name.</summary>
			public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
			/// <summary>Return the 'Enum' [System.Int32] member name.</summary>
			public static string Property_Enum { get { return MEMBER_ENUM; } }

		#endregion // Static property name
		#region DataMembers
		/// <summary>
		/// The returned order is the order members are listed for the base class; every new
		/// persisted field must be added here as well as in RefreshMember and UpdateMember.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection members = new StringCollection();
			members.Add(MEMBER_ID);
			members.Add(MEMBER_NAME);
			members.Add(MEMBER_DESCRIPTION);
			members.Add(MEMBER_ENUM);
			return members;		}
		#endregion
		/// <summary>
		/// Starts as an empty string rather than null, and Clear resets it to the same value, so
		/// IdentificationName never returns null for a fresh or cleared object.
		/// </summary>
		private string					m_Name								= "";
		#region Lifecycle
		/// <summary>Constructor for ReportingFolderType</summary>
		protected internal ReportingFolderType(DataCollectionBase<ReportingFolderType> Parent, bool ReadOnly): base(Parent, ReadOnly)
		{
		}
		#endregion // Lifecycle
		#region Identification
		/// <summary>Return the DataObject identification.</summary>
		public override Guid Identification() { return m_ID; }

		internal override void Identification(Guid ID) { m_ID = ID; }
		/// <summary>Return the identification column name.</summary>
		internal override string IdentificationColumn() { return MEMBER_ID; }

		/// <summary>
		/// False means this type is not treated as a member of the SSO object group.
		/// </summary>
		internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }

		internal override bool MultipleParentType() { return true; }
		/// <summary>Return the identification name.</summary>
		public override string IdentificationName()
		{ 	OnAccess();
			return m_Name; 
		}
		#endregion // Identification
		#region Class Identification
		/// <summary>Return the Business Class object Type in string format.</summary>
		public override string ObjectType() { return OBJECT_TYPE; }

		/// <summary>Return the Business Class Name in string format.</summary>
		public static string ObjectName() { return CLASSNAME; }

		#endregion // Class Identification
		#region Public/Protected/Internal/Private Methods

		#region IData Members
		/// <summary>Refresh member collection.</summary>

		protected override void RefreshCollections()
		{
			// An unsaved object has an empty ID and nothing to refresh; this type keeps no child
			// collections, so the method does nothing further either way.
			if (ID==Guid.Empty)
				return;
		}
		/// <summary>Allows name unique constraint with this object type.</summary>
		protected override bool MakeNameUnique() { return false; }


		#endregion //IData Members

		#region Storage
		/// <summary>Clear datas.</summary>
		protected internal override void Clear()
		{
			base.Clear();
			// Description goes back to null, not an empty string, matching how a DBNull column is
			// read in RefreshMember.
			m_Name	= "";			m_Description	= null;			m_Enum	= 0;
		}
		#endregion // Storage
		#region Lazy Loading
		/// <summary>
		/// Returning false means all members are loaded together from the row, which is why
		/// LoadLazy has nothing to do.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		#endregion // Lazy Loading
		#region RefreshMember
		internal override void RefreshMember(DataRow dr)
		{
			// ID goes through its string form before conversion; Name is cast directly, so a
			// DBNull Name throws an InvalidCastException, while a DBNull Description becomes null.
			m_ID	= DWConvertion.ToGuid(dr[MEMBER_ID].ToString());			m_Name	= (String)dr[MEMBER_NAME];			if(!(dr[MEMBER_DESCRIPTION] is System.DBNull))			{				m_Description	= (String)dr[MEMBER_DESCRIPTION];			}			else			{				m_Description = null;			}			m_Enum	= Convert.ToInt32(dr[MEMBER_ENUM]);
		}
		#endregion // RefreshMember
		#region UpdateMember
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value is placed by the column index of the given table, so the table must
			// contain all four columns; a null Description is written as a plain null here, not as
			// DBNull.
			arr[dt.Columns.IndexOf(MEMBER_ID)]			= m_ID;			arr[dt.Columns.IndexOf(MEMBER_NAME)]			= m_Name;			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]			= m_Description;			arr[dt.Columns.IndexOf(MEMBER_ENUM)]			= m_Enum; 
		}

		/// <summary>Action called after saving a new object in the database.</summary>
		protected override void UpdateMemberFinished()
		{
		}
		#endregion // UpdateMember

		#region LoadLazy
		/// <summary>Load lazy properties.</summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Keep compiler happy
			if (IsValid) { }
		}
		#endregion // LoadLazy

		#region LazyFree
		/// <summary>Free Lazy Properties if unchanged to reduce the memory usage.</summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{

		}
		#endregion // LazyFree

		#endregion // Public/Protected/Internal/Private Methods

		#region Updates with Child
		/// <summary>
		/// With no child collections, the only work is saving this object itself, and only when it
		/// is valid and either checked out or new.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Add childrens here if need be
			// Otherwise reference will be lost


			if (IsValid)
			{
				/// <summary>Update the object infos</summary>
				if (IsCheckedout || IsNew)
				{
					/// <summary>Update the object</summary>
					if (!Update(throwException))
						return false;
				}
			}
			// An invalid object, or one neither checked out nor new, is skipped and still counts
			// as success.
			return true;
		}


		#endregion // Updates with Child

		#region Public Properties
		/// <summary>Return the 'ID' member value.</summary>
		public Guid					ID { get{ return m_ID; } }
		/// <summary>Return the object 'ID', not linked.</summary>
		public ZalneZa.Common.ObjectId Oid { get { if (_id == null) { _id = new ZalneZa.Common.ObjectId(m_ID); } return _id; } }

		/// <summary>Set the 'Name' member value.</summary>
		public string Name 		{ 
			get
			{
 				OnAccess();
				return m_Name;
			} 
			set
			{
				// The setter refreshes the member first only when the root allows it; CanChange
				// then decides whether the new value is kept and the object marked changed.
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					// Set the value
					m_Name = value;
					// Set changed
					SetChanged();
				}
			}
		}

		/// <summary>Set the 'Description' member value.</summary>
		public string Description 		{ 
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
					// Set the value
					m_Description = value;
					// Set changed
					SetChanged();
				}
			}
		}

		/// <summary>Set the 'Enum' member value.</summary>
		public Int32 Enum 		{ 
			get
			{
 				OnAccess();
				return m_Enum;
			} 
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					// Set the value
					m_Enum = value;
					// Set changed
					SetChanged();
				}
			}
		}




		#endregion // Public Properties

		#region Public Methods
		
		/// <summary>Get the enum GUID based on the ReportingFolderType enum value</summary>
		public static Guid GetEnumID(EReportingFolderType enumKey)
		{
			// Guid.Empty is returned when the enum value has no matching public static field or no
			// EnumMetaIdentificationAttribute.
			Guid result = Guid.Empty;

			Type t= enumKey.GetType();
			// The lookup uses the value's name, so a value that is not a named member of the enum,
			// such as a combination or an out-of-range cast, has no field and yields Guid.Empty.
			FieldInfo fi= t.GetField(enumKey.ToString(), BindingFlags.Static|BindingFlags.Public);
			if (fi != null)
			{
			object[] myAttributes = fi.GetCustomAttributes(false);
		
			foreach(object attribute in myAttributes)
			{
				// Only an exact type match counts; a subclass of the attribute is not recognised,
				// and the first match wins.
				if (attribute.GetType() == typeof(EnumMetaIdentificationAttribute))
				{
					// The attribute holds the identifier as text; a badly formed value makes the
					// Guid constructor throw here.
					result = new Guid (((EnumMetaIdentificationAttribute)attribute).ID);
					break;
				}
			}
			}
			return result;
		}

		#endregion // Public Methods

	}

}
