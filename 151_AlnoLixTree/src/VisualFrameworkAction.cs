/*
 * Represents one editable action record with an ID, a subsystem reference, an integer action, a
 * description and a name. The MEMBER_ constants map these fields to table columns. RefreshMember
 * fills the fields from a DataRow, and UpdateMember writes them back into a row array by column
 * index. Setters pass through CanChange and SetChanged so the base class can track edits. A child
 * collection of icon-subsystem links is created on first access and then refreshed, unloaded or
 * saved along with the record. SupportLazyLoading returns false, so LoadLazy has nothing to load.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class VisualFrameworkAction:DataObjectBase 
	{
		#region Class Initialization
		
		internal const string CLASSNAME = "VisualFrameworkAction";
		internal const string OBJECT_TYPE = "VisualFrameworkAction";
		/// <summary>
		/// IsSsoMember returns this value, so the type reports itself as not an SSO member.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
		
		#endregion
		
		#region Class members
		/// <summary>
		/// The same names serve as DataRow column keys in RefreshMember and UpdateMember, and they
		/// are returned by the static Property_ accessors and by DataMembers.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDVISUALFRAMEWORKSUBSYSTEM = "IDVisualFrameworkSubSystem";
		internal const string MEMBER_ACTION = "Action";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_NAME = "Name";

		private System.Guid m_ID;
		private System.Guid m_IDVisualFrameworkSubSystem;
		private int  m_Action;
		private System.String m_Description ;
		/// <summary>
		/// Starts as String.Empty, and Clear resets it there, so the name is empty rather than null
		/// until RefreshMember or the setter assigns it.
		/// </summary>
		private string m_Name = String.Empty;
		/// <summary>
		/// Null means the child collection has not been requested yet. RefreshCollections,
		/// FreeUnchangedLazyProperties and UpdateWithChildCollections all skip it in that case.
		/// </summary>
		private VisualFrameworkIconSubsystemLinks m_VisualFrameworkIconSubsystemLinks;

		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}
		public static string Property_IDVisualFrameworkSubSystem
		{
			get
			{
				return MEMBER_IDVISUALFRAMEWORKSUBSYSTEM;
			}
		}
		public static string Property_Action
		{
			get
			{
				return MEMBER_ACTION;
			}
		}
		public static string Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION;
			}
		}
		public static string Property_Name
		{
			get
			{
				return MEMBER_NAME;
			}
		}
		internal override StringCollection DataMembers()
		{
			return new StringCollection{MEMBER_ID, MEMBER_IDVISUALFRAMEWORKSUBSYSTEM, MEMBER_ACTION, MEMBER_DESCRIPTION, MEMBER_NAME};
		}		
		#endregion

		#region Constructors
		protected internal VisualFrameworkAction(DataCollectionBase Parent, bool ReadOnly) :
			base(Parent, ReadOnly)
		{ 
        }
		#endregion		
		#region Identification and Navigation
		
		public override Guid Identification()
		{
			return m_ID;
		}
			
        internal override void Identification(System.Guid ID)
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
		
		internal override bool MultipleParentType()
		{
			return true;
		}
		
		
		#endregion
		#region Generic Class Implementation
		
		public override string IdentificationName()
		{
			this.OnAccess();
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
		
		protected override void RefreshCollections()
		{
			// The link filter is built from the ID, so with an empty ID there are no child rows to
			// match and nothing is refreshed.
			if (this.ID == Guid.Empty) 
			{
				return;
			}  

			// Only a collection that already exists is refreshed; one that was never created is
			// built fresh by its getter on first access.
			if (m_VisualFrameworkIconSubsystemLinks != null)
			{
				m_VisualFrameworkIconSubsystemLinks.ForceRefresh();
			}
		}
		
		/// <summary>
		/// Used to indicate whethter the dataobject needs to have a unique name
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		/// <summary>
		/// Resets every field except m_ID. Dropping the link collection makes the next read of
		/// VisualFrameworkIconSubsystemLinks build a new one.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDVisualFrameworkSubSystem = Guid.Empty;
			m_Action = 0;
			m_Description = null; 
			m_Name = String.Empty;
			m_VisualFrameworkIconSubsystemLinks= null;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}
	    	
		internal override void RefreshMember(DataRow dr)
		{
			// Both IDs are converted to strings before DWConvertion.ToGuid parses them, and Action
			// goes through Convert.ToInt32.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDVisualFrameworkSubSystem = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKSUBSYSTEM].ToString());
			m_Action = Convert.ToInt32(dr[MEMBER_ACTION]);
			if (! (dr[MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			// Name has no DBNull check, so the column must hold a string.
			m_Name = (string)dr[MEMBER_NAME];
		}
		
		/// <summary>
		/// Each field lands at the index of its column in dt, so dt must contain all five columns
		/// and arr must be sized to dt's columns. IndexOf returns -1 for a missing column, and
		/// assigning at -1 fails.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKSUBSYSTEM)] = m_IDVisualFrameworkSubSystem;
			arr[dt.Columns.IndexOf(MEMBER_ACTION)] = m_Action;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
		}
		
		protected override void UpdateMemberFinished()
		{
		}
		
		/// <summary>
		/// SupportLazyLoading returns false and there are no lazy fields, so this does nothing even
		/// when IsValid is true.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}
		
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				if (m_VisualFrameworkIconSubsystemLinks != null)
				{
					m_VisualFrameworkIconSubsystemLinks.UnloadLazyProperties(recursive);
				}
			}
			
			
		}

		/// <summary>
		/// Saves this record first, and only if it is checked out or new, returning false as soon
		/// as Update fails. When recursive, it then saves the children of the link collection if
		/// that collection was created. An invalid object skips both steps and returns true.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (! Update(throwException))
					{
						return false;
					}
				}

				if (recursive)
				{
					if (m_VisualFrameworkIconSubsystemLinks != null)
					{
						if (!m_VisualFrameworkIconSubsystemLinks.UpdateChilds(recursive, throwException))
						{
							return false;
						}
					}
				}

			}
			return true; // Means that we can continue through with the update.d.
		}
		#endregion
		#region Public Properties

		/// <summary>
		/// Unlike the other getters, this one does not call OnAccess and returns m_ID as it stands.
		/// </summary>
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		
		/// <summary>
		/// The member which returns the parent collection. 
		/// </summary>  
		public VisualFrameworkActions Parent
		{
			get
			{
				this.OnAccess();
				return (VisualFrameworkActions) m_Parent; 
			}
		}
		
		public VisualFrameworkActionHistories History 
		{

			get 
			{
			    // Each read builds a new history collection through the factory; nothing is cached
			    // on this object.
			    VisualFrameworkActionHistories Obj = this.Root().Factory.CreateVisualFrameworkActionHistories(this.Root(), this);
				return Obj;
			}
		}   

		 
		public System.Guid IDVisualFrameworkSubSystem
		{
			get
			{	
				OnAccess();
				return m_IDVisualFrameworkSubSystem;
			}
			set
			{
				// When the root allows it, the setter calls OnAccess first, as the getters do;
				// otherwise it writes without that call.
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

			
				// The value is stored and SetChanged is called only if CanChange(true) agrees;
				// otherwise the setter returns and the field is left unchanged.
				if (CanChange(true))
				{
					m_IDVisualFrameworkSubSystem = value;
					SetChanged();
				}
			}
		}

		
		public VisualFrameworkSubSystem VisualFrameworkSubSystem
		{
			get 
			{	
				// With no subsystem ID this returns null. Otherwise it tries the root cache first,
				// and only on a miss or a wrong type does it query storage.
				if (m_IDVisualFrameworkSubSystem != Guid.Empty)
				{
					ITreeBase Obj = this.Root().Cache.GetObject( m_IDVisualFrameworkSubSystem);
					if (Obj is VisualFrameworkSubSystem)
					{
						return (VisualFrameworkSubSystem) Obj;
					}
					else
					{
						VisualFrameworkSubSystems objs = this.Root().Factory.CreateVisualFrameworkSubSystems(null, IsReadOnly);
						// The filter names column ID with the upper-cased GUID, for example
						// WC_PREFIX + "ID='<GUID IN UPPER CASE>'". The matching item is then
						// fetched from the new collection by its Guid.
						objs.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDVisualFrameworkSubSystem.ToString().ToUpper() + "'");
						return objs[m_IDVisualFrameworkSubSystem];
					}
				}
				return null;
			}
		}       
		 
		public int Action
		{
			get
			{	
				OnAccess();
				return m_Action;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

			
				if (CanChange(true))
				{
					m_Action = value;
					SetChanged();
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
				if (this.Root().AllowSetterToRefreshMember)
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
		 
		public string Name
		{
			get
			{	
				OnAccess();
				return m_Name;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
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
		/// Returns the collection of sons of type VisualFrameworkIconSubsystemLink
		/// </summary>
		public VisualFrameworkIconSubsystemLinks VisualFrameworkIconSubsystemLinks
		{
			get
			{
				// The collection is created only once, and only when this object has an ID; with
				// Guid.Empty the getter returns null. Init receives false for a new object and
				// true otherwise.
				if (m_VisualFrameworkIconSubsystemLinks == null && this.Identification() != Guid.Empty)
				{
						m_VisualFrameworkIconSubsystemLinks = this.Root().Factory.CreateVisualFrameworkIconSubsystemLinks(this, this.IsReadOnly);
						m_VisualFrameworkIconSubsystemLinks.Init(WC_PREFIX + "IDVisualFrameworkAction='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
					
				}
				return m_VisualFrameworkIconSubsystemLinks;
			}
			
		}

		#endregion
	}
}
