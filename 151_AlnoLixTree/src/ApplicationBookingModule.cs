using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerAPI;
using AlnoLix.LogAPI;
namespace AlnoLix.Tree
{	
	/// <summary>
	/// Business object representing the class
	/// 'ApplicationBookingModule'. </summary>
	public class ApplicationBookingModule: DataObjectBase
	{
		#region Constants
		internal const string CLASSNAME = "ApplicationBookingModule";
		internal const string OBJECT_TYPE = "ApplicationBookingModule";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID	= "ID";
		internal const string MEMBER_IDPROJECT	= "IDProject";
		internal const string MEMBER_NAME	= "Name";
		internal const string MEMBER_DESCRIPTION	= "Description";
		#endregion
	
		#region Public Properties
		/// <summary>
		/// Gets the 'ID' as a string</summary>
		public static string Property_ID	
		{
			get {return MEMBER_ID;}
		}
		/// <summary>
		/// Gets the 'IDProject' as a string</summary>
		public static string Property_IDProject	
		{
			get {return MEMBER_IDPROJECT;}
		}
		/// <summary>
		/// Gets the 'Name' as a string</summary>
		public static string Property_Name	
		{
			get {return MEMBER_NAME;}
		}
		/// <summary>
		/// Gets the 'Description' as a string</summary>
		public static string Property_Description	
		{
			get {return MEMBER_DESCRIPTION;}
		}
		
		#endregion
		
		#region Data Access
		/// <summary>
		/// Column names that load and save this object's row; each must match a column read in
		/// RefreshMember and written in UpdateMember.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection list = new StringCollection();
			
			list.Add( MEMBER_ID );
			list.Add( MEMBER_IDPROJECT );
			list.Add( MEMBER_NAME );
			list.Add( MEMBER_DESCRIPTION );
			return list;
		}	
		
		#endregion		
	
		#region Member Variables	
		private Guid m_ID;
		private Guid m_IDProject;
		/// <summary>
		/// Name starts as an empty string rather than null, and Clear resets it to empty;
		/// Description stays null until set or loaded.
		/// </summary>
		private string m_Name = string.Empty;
		private string m_Description;
			
		#endregion
		
		#region Constructors
		/// <summary>
		/// Create a new instance of the class.</summary>
		protected internal ApplicationBookingModule( DataCollectionBase Parent, bool ReadOnly ): base( Parent, ReadOnly ) 
		{
			
		}
		#endregion
		
		#region Information Methods
		/// <summary>
		/// Returns the = of member ID.</summary>
		public override Guid Identification()
		{
			return m_ID;
		}
		
		/// <summary>
		/// Sets the = of member ID.</summary>
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// Returns the Identification column name.</summary>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		/// <summary>
		/// Returns if external.</summary>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}
		
		/// <summary>
		/// Returns true if this class is the base and has child classes.</summary>
		internal override bool MultipleParentType()
		{
			return true;
		}
		#endregion
		
		#region Miscellaneous
		/// <summary>
		/// Returns the string value of the identifying property.</summary>
		public override string IdentificationName()
		{
			// OnAccess runs before the field is read so the returned name reflects the loaded
			// state, as in the property getters.
			OnAccess();
			return m_Name;
		}
	
		/// <summary>
		/// Returns the string 'ApplicationBookingModule'.</summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Returns the string 'ApplicationBookingModule'.</summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Updates a collections IdentificationName member, if there is one and if it exists.</summary>
		protected override void RefreshCollections()
		{
		}
		
		/// <summary>
		/// Returns false. </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}
		#endregion
		
		#region Public Interface
		/// <summary>
		/// Clear the object of its values.</summary>
		protected internal override void Clear()
		{
			base.Clear();
			
			// The ID is left alone here, so a cleared object keeps its identity while its other
			// values return to their defaults.
			m_IDProject = System.Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
		}
		#endregion	
		
		#region RefreshMember
		/// <summary>
		/// Does not support LazyLoading. </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		
		/// <summary>
		/// Refreshes the members of this object and all child objects.</summary>
		internal override void RefreshMember(DataRow dr)
		{	
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			// A direct cast, so a DBNull in the Name column throws here; only Description is
			// checked for DBNull.
			m_Name = (string) dr[MEMBER_NAME];
			// A DBNull description becomes null, matching the null default that Clear sets.
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string) dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
		}
		
		#endregion

		
		#region UpdateAndClean
		/// <summary>
		/// Update the object and its child collections.</summary>
		protected override void UpdateMember (DataTable dt,  ref object[] arr)
		{
			// Each value is placed by the column's index in the table, so the order of the columns
			// in the table does not matter.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
		}

		/// <summary>
		/// Nothing to do.</summary>
		protected override void UpdateMemberFinished ()
		{
		}
	
		/// <summary>
		/// Loads all lazy values in the object.</summary>
		/// <param name="dr">The datarow containing the values.</param>
		/// <param name="refresh">Set to true to refresh the values.</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;
		}
	
		/// <summary>
		/// Not implemented.</summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		#endregion
		
		#region Update
		/// <summary>
		/// Updates the object with its children.</summary>
		/// <param name="recursive">If true children are updated as well.</param>
		/// <param name="throwException"></param>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				// Only objects that are new or checked out are written; any other valid object
				// counts as a success without an update.
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException)) 
						return false;
				}
			}
			// Invalid objects are skipped and also report true, so a false result means only that
			// Update itself failed.
			return true;
		}
		
		#endregion
		
		#region Public Properties
		/// <summary>
		/// Gets the (ID) property. </summary>
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}
				
		/// <summary>
		/// Gets the parent collection of this business object.</summary>
		public ApplicationBookingModules Parent
		{
			get
			{
				OnAccess();
				return (ApplicationBookingModules)m_Parent; 
			}
		}
		
		/// <summary>
		/// Returns instance of ApplicationBookingModuleHistories, which contains object history.</summary>
		public ApplicationBookingModuleHistories History
		{
			get
			{
				// A new history collection is built on every access, so repeated reads query again
				// instead of sharing one instance.
				ApplicationBookingModuleHistories histories = Root().Factory.CreateApplicationBookingModuleHistories(Root(), this);	
				return histories;
			}
		}
			
		/// <summary>
		/// Gets or sets the (IDProject) property.</summary>
		public System.Guid IDProject
		{
			get
			{
				OnAccess();
				return m_IDProject; 
			}
			set
			{
				// The refresh before a change is optional and governed by the root; without it the
				// old value may not be loaded before it is replaced.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				// A value is stored and marked changed only when CanChange allows it; otherwise
				// the assignment is silently ignored.
				if (CanChange(true))
				{
					m_IDProject = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets the related ID according to the IDProject.</summary>
		public Project Project
		{
			get
			{
				if (m_IDProject != System.Guid.Empty)
				{
					// The cache is tried first; only on a miss is a collection filtered by the ID
					// in upper case and loaded from the data layer.
					ITreeBase obj = Root().Cache.GetObject(m_IDProject);
					if (obj is Project)
					{
						return (Project) obj;
					}
					Projects smc;
					smc = Root().Factory.CreateProjects(null, this.IsReadOnly);
					smc.Init(WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
					return smc[m_IDProject];
				}
				
				// An empty IDProject means no project is linked.
				return null;
			}					
		}
		
		/// <summary>
		/// Gets or sets the (Name) property.</summary>
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name; 
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the (Description) property.</summary>
		public string Description
		{
			get
			{
				OnAccess();
				return m_Description; 
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		

			
		
	
		#endregion
	
	}
}
