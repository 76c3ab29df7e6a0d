/*
 * Maps one module row, holding a project ID, a name and an optional description, to an object
 * keyed by ID. It uses the same DataRow read and column-indexed write as the other table objects.
 * Setting IDProject also moves the object into the ApplicationBookingModules collection of the
 * referenced Project when it is not already there, so the parent collection follows the foreign
 * key. The Project property resolves that key by checking the root cache before loading a one-row
 * Projects collection, and returns null when the key is empty.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The definition of a module
	/// </summary>
	/// <remarks >
	/// Table Name: DW_RM_MODULE<br />
	/// Primary Keys: ID<br />
	/// </remarks>
	public class ApplicationBookingModule : DataObjectBase
	{
		#region Class Properties
		internal const string CLASSNAME = "ApplicationBookingModule";
		internal const string OBJECT_TYPE = "ApplicationBookingModule";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		
		private ZalneZa.Common.ObjectId _id;
		
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		public static string Property_IDProject
		{
			get { return MEMBER_IDPROJECT; }
		}
		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}
		
		internal override StringCollection DataMembers()
		{
			return new StringCollection { MEMBER_ID, MEMBER_IDPROJECT, MEMBER_NAME, MEMBER_DESCRIPTION };
		}
		#endregion // Class Properties

		#region Class Member Variables
		/// <summary>
		/// ID
		/// </summary>
		private System.Guid m_ID;

		/// <summary>
		/// IDProject
		/// </summary>
		private System.Guid m_IDProject;

		/// <summary>
		/// Name (Displayable identification) Required on insert or update
		/// </summary>
		private string m_Name = "";
		/// <summary>
		/// Description
		/// </summary>
		private string m_Description;
		#endregion // Class Private Members Variables

		#region DataObjectBase overrides
		protected internal ApplicationBookingModule(DataCollectionBase<ApplicationBookingModule> Parent,
			bool ReadOnly) : base(Parent, ReadOnly)
		{	}

		public override System.Guid Identification()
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
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// OnAccess runs first so the returned name reflects loaded data.
		/// </summary>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return CLASSNAME;
		}
		
		protected override void RefreshCollections()
		{
			bool isnew = ID == System.Guid.Empty;
			
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		/// <summary>
		/// Resets the project key, name and description after base.Clear. m_ID is kept, so the
		/// object's identity survives.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProject = System.Guid.Empty;
			m_Name = "";
			m_Description = null;
		}

		internal override bool SupportLazyLoading()
		{ 
			return false; 
		}

		/// <summary>
		/// Name is cast directly, so a DBNull name throws, while a DBNull Description maps to null.
		/// Both Guid columns are parsed from their string form.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			m_Name = (string)dr[MEMBER_NAME];;
			if(!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
		}
		/// <summary>
		/// Writes each field at its column's index in dt; arr must match the table's column layout.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
		}
		protected override void UpdateMemberFinished() { }

		
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			bool isValid = IsValid;
			
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{	
		}
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid == true)
			{
				if(IsCheckedout == true || IsNew == true)
				{
					if(!Update(throwException))
						return false;
				}
			}
			return true;
		}
		#endregion // DataObjectBase overrides

		#region Public Members
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		public ZalneZa.Common.ObjectId Oid
		{
			get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); }
		}
		
		/// <summary>
		/// Access the collection containing histories for this ApplicationBookingModule.
		/// </summary>
		/// <returns>A collection containing zero or more ApplicationBookingModuleHistory elements.</returns>
		public ApplicationBookingModuleHistories History 
		{
			// Each read creates a new history collection through the factory with this module as
			// parent; nothing is cached.
			get 
			{
				ApplicationBookingModuleHistories hstories =  Root().Factory.CreateApplicationBookingModuleHistories(Root(), this);
				return hstories;
			}
		}
		
		/// <summary>
		/// IDProject
		/// </summary>
		public System.Guid IDProject
		{
			get
			{
				
				OnAccess();
				return m_IDProject;
				
			}
			set
			{
				// When the root allows it, OnAccess refreshes members before CanChange decides
				// whether the key may change.
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true))
				{
					// The key is assigned before the Project lookup below, so Project resolves the
					// new ID rather than the old one.
					m_IDProject = value;
					// Reparenting happens only when the new key resolves to a Project and the
					// current Parent is a different collection. With an empty key, Project returns
					// null and Parent stays as it is. Each read of Project repeats the cache
					// lookup.
					if((this.Project != null) && !(Parent.Equals(Project.ApplicationBookingModules)))
					{
						// Logs the module's ID and the new project's ID before Parent is switched.
						ZalneZa.Common.Application.ApplicationContext.Log.Debug(this.GetType(), 101, "ApplicationBookingModule {0} is changing Parent to {1}", new object[] {this.Identification(), this.Project.Identification()});
						Parent = Project.ApplicationBookingModules;
					}
					// Runs whether or not the Parent moved, as long as CanChange allowed the edit.
					SetChanged();
					
				}
			}
		}

		/// <summary>
		/// The Project object on the association A_PARENTPROJECT
		///  Many-To-One Association.
		/// </summary>
		public Project Project
		{
			get
			{
				// Unlike the permission references, an empty key returns null here instead of
				// throwing, so callers must handle null.
				if (m_IDProject != System.Guid.Empty)
				{
					ITreeBase iCache = Root().Cache.GetObject(m_IDProject);
					if (iCache is Project)
					{
						return (Project)iCache;
					}
					// A cache miss loads a parentless Projects collection filtered on the
					// upper-cased Guid text and returns the member indexed by the same Guid.
					Projects col = Root().Factory.CreateProjects(null, IsReadOnly);
					col.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
					return col[m_IDProject];
				}
				
				else
				{
					return null;
				}
			}
			
		}
		
		/// <summary>
		/// Name (Displayable identification) Required on insert or update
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
				// Same setter pattern as the other fields: optional refresh, CanChange(true),
				// assignment, then SetChanged.
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true))
				{
					m_Name = value;
					SetChanged();
					
				}
			}
		}
		
		/// <summary>
		/// Description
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
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true))
				{
					m_Description = value;
					SetChanged();
					
				}
			}
		}
		#endregion // Public Members

		#region Public Operations
		#endregion // Public Operations
	}
}
