/*
 * Maps one permission row to an object with a Guid key, a name, a description, a lazily loaded XML
 * definition and a Guid reference to an XML definition, plus a role-permission child collection
 * created on demand. RefreshMember fills the eagerly read columns, LoadLazy fills XMLDefinition
 * separately, and UpdateMember writes all five back into a column-indexed array after forcing lazy
 * data in. Setters write only when CanChange allows and then call SetChanged. The XML setter also
 * sets a dirty flag, which keeps FreeUnchangedLazyProperties from discarding the value until
 * UpdateMemberFinished clears it.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{	/// <summary>
	/// Object for the table dw_core_permission
	/// </summary>
	public class SsoPermission:DataObjectBase
	{
		internal const string CLASSNAME="SsoPermission";
		internal const string OBJECT_TYPE="SsoPermission";
		internal const bool OBJECTGROUP_SSO= true;
		// Database members
		internal const string	MEMBER_ID			= "ID";
		internal const string	MEMBER_NAME			= "Name";
		internal const string	MEMBER_DESCRIPTION	= "Description";
		internal const string	MEMBER_XMLDEFINITION= "XMLDefinition";
		internal const string	MEMBER_IDXMLDEFINITION= "IDXMLDefinition";
		// Member variables
		// These are initialized when the object is created
		private System.Guid		m_ID;
		// These are not initialized when the object is created
		private string			m_Name = string.Empty;
		private string			m_Description;
		private string			m_XMLDefinition;
		/// <summary>
		/// True once m_XMLDefinition holds loaded or assigned data; false means the column has not
		/// been read, which is distinct from a loaded null.
		/// </summary>
		private bool			m_Lazy_XMLDefinition;
		/// <summary>
		/// Set only by the XML setter and cleared on load and after an update finishes; while set,
		/// the value is not freed.
		/// </summary>
		private bool			m_Changed_XMLDefinition;
		private System.Guid		m_IDXMLDefinition;

		public static string Property_ID {get{return MEMBER_ID;}}
		public static string Property_Name {get{return MEMBER_NAME;}}
		public static string Property_Description {get{return MEMBER_DESCRIPTION;}}
		public static string Property_XMLDefinition {get{return MEMBER_XMLDEFINITION;}}
		public static string Property_IDXMLDefinition {get{return MEMBER_IDXMLDEFINITION;}}
		// Links to members of child collections

		private SsoRolePermissions m_SsoRolePermissions;

		/// <summary>
		/// Returns a list of columns equivalent to this object
		/// </summary>
		internal override StringCollection DataMembers() 
		{
			// Lists the five columns this object reads and writes; each matches a MEMBER_ constant
			// used in RefreshMember, LoadLazy and UpdateMember.
			return new StringCollection{
				MEMBER_ID,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_XMLDEFINITION,
				MEMBER_IDXMLDEFINITION			};
		}

		#region Constructor
		protected internal SsoPermission(DataCollectionBase Parent, bool ReadOnly):base(Parent,ReadOnly)
		{
		}
		public override System.Guid Identification()
		{
			return m_ID;
		}
		internal override void Identification(System.Guid ID)
		{
			m_ID=ID;
		}
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		internal override bool IsSsoMember()
		{
			return true;
		}
		internal override bool MultipleParentType()
		{
			return true;
		}
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}
		#endregion

		#region Data Access

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		/// <summary>
		/// Refresh child collections if they need to be refreshed
		/// </summary>
		protected override void RefreshCollections()
		{
			// The SsoRolePermissions getter only builds the collection for a non-empty ID, so an
			// empty ID returns early.
			if (ID==System.Guid.Empty)
			{
				return;
			}
			if (m_SsoRolePermissions!=null)
			{
				// Only a collection that has already been created is refreshed; one never accessed
				// stays null and is built fresh later.
				m_SsoRolePermissions.ForceRefresh();
			}
		}
		#endregion

		#region Updating the object
		protected override bool MakeNameUnique()
		{
			return false;
		}
		protected internal override void Clear()
		{
			// Resets every cached field to its construction default and drops the child collection
			// so it is rebuilt on next access; m_ID is kept.
			base.Clear();
			m_Name=string.Empty;
			m_Description=null;
			m_XMLDefinition=null;
			m_Lazy_XMLDefinition=false;
			m_Changed_XMLDefinition=false;
			m_IDXMLDefinition=System.Guid.Empty;
			m_SsoRolePermissions=null;
		}
		#endregion

		#region Refreshing object data from a data row
		internal override bool SupportLazyLoading()
		{
			return true;
		}
		/// <summary>
		/// Read in all the members from a DataRow read from an ADO.NET table
		/// </summary>
		/// <param name="dr"></param>
		internal override void RefreshMember(DataRow dr)
		{
			// XMLDefinition is not read here but in LoadLazy. Name is cast without the DBNull
			// check that Description gets, so that column is expected to hold a value.
			m_ID=DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name=(string) dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull)) 
			{
				m_Description= (string) dr[MEMBER_DESCRIPTION];
			} 
			else 
			{
				m_Description=null;
			}
			
			// A null reference becomes Guid.Empty, which UpdateMember writes back as DBNull, so
			// the column round-trips.
			if (!(dr[MEMBER_IDXMLDEFINITION] is DBNull))
			{
				m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
			}
			else
			{
				m_IDXMLDefinition = System.Guid.Empty;
			}
			
		}

		#endregion

		#region Save object to a DataRow
		/// <summary>
		/// Update the DataRow with the members of the object
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object [] arr)
		{
			// We need to make sure everything is loaded first or we may overwrite existing data
			if (!LazyLoaded())
			{
				this.LoadLazyProperties(true);
			}
			// Each value is placed at its column's index in dt, so arr must cover dt's columns,
			// while the column order in the table does not matter.
			arr[dt.Columns.IndexOf(MEMBER_ID)]=m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)]=m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]=m_Description;
			arr[dt.Columns.IndexOf(MEMBER_XMLDEFINITION)]=m_XMLDefinition;
			if (m_IDXMLDefinition == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)]=System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)]=m_IDXMLDefinition;
			}
		}
		protected override void UpdateMemberFinished()
		{

			// Runs after a save; clearing the dirty flag lets FreeUnchangedLazyProperties drop the
			// XML again.
			this.m_Changed_XMLDefinition= false;

		}
		#endregion
		#region Handle Lazy Loading
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{

				// The condition reduces to !m_Lazy_XMLDefinition || refresh. For example, a loaded
				// value with refresh false is left untouched, but refresh true rereads the column
				// even over a value set through the setter.
				if (!m_Lazy_XMLDefinition || (m_Lazy_XMLDefinition && refresh))
				{ 
					if (!(dr[MEMBER_XMLDEFINITION] is DBNull)) 
					{
						m_XMLDefinition= (string) dr[MEMBER_XMLDEFINITION];
					} 
					else 
					{
						m_XMLDefinition=null;
					}
				// Marks the field as loaded and clean, whether the column held text or DBNull.
				m_Lazy_XMLDefinition=true;
				m_Changed_XMLDefinition=false;
				}
			}
		}
		/// <summary>
		/// Free memory of all unmodified members in this class that are lazy loaded
		/// Members that are dirty are not unloaded
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (m_Lazy_XMLDefinition && !m_Changed_XMLDefinition)
			{ 
				m_Lazy_XMLDefinition=false;
				m_XMLDefinition=null;
			}
			// With recursive set, the child collection, if it exists, is told to unload its own
			// lazy data too.
			if (recursive)
			{
				if (m_SsoRolePermissions!=null) 
				{
					m_SsoRolePermissions.UnloadLazyProperties(true);
				}
			}
		}
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object skips all saving and still reports true.
			if (IsValid)
			{
				// This object is saved only when checked out or new, otherwise control goes
				// straight to the children, and a failed save returns before any child is touched.
				if (IsCheckedout || this.IsNew)
				{
					
					if (!Update(throwException))
					{
						return false; 
					}
				}
				if (recursive)
				{
					if (m_SsoRolePermissions!=null)
					{
						// The first failing child update ends the call with false.
						if (!m_SsoRolePermissions.UpdateChilds(recursive, throwException))
						{
							return false; 
						}
					}
				}
			}
			return true;
		}
		#endregion

		#region Properties
		public System.Guid ID
		{
			get{return m_ID;}
		}
		
		public SsoPermissions Parent 
		{
			get 
			{
				OnAccess();
				return (SsoPermissions)m_Parent;
			}
		}
		public SsoPermissionHistories History 
		{
			get 
			{
				// Builds a new history collection through the root's factory on every read;
				// nothing is cached.
				SsoPermissionHistories o = this.Root().Factory.CreateSsoPermissionHistories(this.Root(),this);
				return o;
			}
		}
		public string Name 
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				// When the root's AllowSetterToRefreshMember is set, OnAccess runs before the
				// write as the getters do; otherwise the field is written without it.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				// If CanChange(true) fails, the value is dropped here and SetChanged is not
				// called.
				if(CanChange(true))
				{
					m_Name= value;SetChanged();
				}
			}
		}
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
				if(CanChange(true))
				{
					m_Description= value;SetChanged();
				}
			}
		}
		public string XMLDefinition 
		{
			get
			{
				OnAccess();
				// Calls LoadLazyProperties(true) only when neither this field nor the object's
				// lazy state is loaded.
				if (!m_Lazy_XMLDefinition && !LazyLoaded())
				{
					LoadLazyProperties(true);
				}
				return m_XMLDefinition;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true))
				{
					m_XMLDefinition= value;
					// Marking the assigned value as loaded and dirty keeps LoadLazy without
					// refresh and FreeUnchangedLazyProperties from replacing or freeing it.
					m_Lazy_XMLDefinition= true;
					m_Changed_XMLDefinition = true;
					SetChanged();
				}
			}
		}

		public System.Guid IDXMLDefinition 
		{
			get
			{
				OnAccess();
				return m_IDXMLDefinition;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true))
				{
					m_IDXMLDefinition= value;SetChanged();
				}
			}
		}
		   


		public SsoRolePermissions SsoRolePermissions
		{
			get 
			{
				// Built once and only for a non-empty ID; before that the getter returns null.
				if (m_SsoRolePermissions==null && Identification()!=System.Guid.Empty)
				{
					m_SsoRolePermissions = this.Root().Factory.CreateSsoRolePermissions(this, this.IsReadOnly);
					// The filter compares IDPerm with this ID upper-cased inside quotes, and for a
					// new object the second argument is false.
					m_SsoRolePermissions.Init(DataObjectBase.WC_PREFIX + "IDPerm='" + Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return m_SsoRolePermissions;
			}
		}
		#endregion
		#region Localization Methods
		public string NameByCulture(string Culture)
		{
			// Reading XMLDefinition may trigger lazy loading, and a null lookup result falls back
			// to the plain Name.
			string v = PermissionXML.Name(XMLDefinition, Culture);
			if (v == null)
			{
				v = Name;
			}
			return v;
		}
		public string DescriptionByCulture(string Culture)
		{
			// Same pattern as NameByCulture: a null result from the XML lookup falls back to
			// Description.
			string v = PermissionXML.Description(XMLDefinition, Culture);
			if (v == null)
			{
				v = Description;
			}
			return v;
		}
		#endregion
	}
}
