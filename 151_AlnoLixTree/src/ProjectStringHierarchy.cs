/*
 * Holds one string-hierarchy row: its project, name, description, a lazily loaded XML text,
 * optional links to an XML definition and a project content, and an integer state. RefreshMember
 * fills every field except XML from a data row, LoadLazy fills XML on demand, and UpdateMember
 * writes all fields back into a row array. Public setters take effect only when CanChange(true)
 * allows it, and then call SetChanged. Linked objects are looked up in Root().Cache first, and
 * otherwise loaded through a one-row collection query by ID. The child member collection is
 * created on first access and is dropped by Clear.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerConnect;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a stringhierarchy
	/// </summary>
	public class ProjectStringHierarchy : DataObjectBase
	{
		#region Members

		internal const string CLASSNAME = "ProjectStringHierarchy";
		internal const string OBJECT_TYPE = "ProjectStringHierarchy";
		/// <summary>
		/// IsSsoMember returns this value.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// Column names used by DataMembers, RefreshMember, UpdateMember and the static Property_
		/// accessors.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_XML = "XML";
		internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";
		internal const string MEMBER_IDPROJECTCONTENT = "IDProjectContent";
		internal const string MEMBER_PROJECTCONTENTSTATE = "ProjectContentState";



		#region Private member fields

		private Guid m_ID;
		private Guid m_IDProject;
		private string m_Description;
		private string m_XML;
		/// <summary>
		/// m_Lazy_XML is true once m_XML holds a loaded or assigned value; m_Changed_XML is true
		/// from the XML setter until UpdateMemberFinished, and it keeps FreeUnchangedLazyProperties
		/// from discarding an unsaved value.
		/// </summary>
		private bool m_Lazy_XML;
		private bool m_Changed_XML;
		private Guid m_IDXMLDefinition;
		private Guid m_IDProjectContent;
		private int m_ProjectContentState;
		private string m_Name = string.Empty;

		#endregion

		#region Child member fields
		/// <summary>
		/// Stays null until the ProjectStringHierarchyMembers getter builds it; RefreshCollections
		/// and FreeUnchangedLazyProperties skip it while it is null.
		/// </summary>
		private ProjectStringHierarchyMembers m_ProjectStringHierarchyMembers;
		#endregion

		#endregion

		#region Public properties

		/// <summary>
		/// The name of the DB-field used as Identification
		/// </summary>
		public static string Property_ID { get { return ProjectStringHierarchy.MEMBER_ID; } }
		public static string Property_IDProject { get { return ProjectStringHierarchy.MEMBER_IDPROJECT; } }
		public static string Property_Name { get { return ProjectStringHierarchy.MEMBER_NAME; } }
		public static string Property_Description { get { return ProjectStringHierarchy.MEMBER_DESCRIPTION; } }
		public static string Property_XML { get { return ProjectStringHierarchy.MEMBER_XML; } }
		public static string Property_IDXMLDefinition { get { return ProjectStringHierarchy.MEMBER_IDXMLDEFINITION; } }
		public static string Property_IDProjectContent { get { return ProjectStringHierarchy.MEMBER_IDPROJECTCONTENT; } }
		public static string Property_ProjectContentState { get { return ProjectStringHierarchy.MEMBER_PROJECTCONTENTSTATE; } }

		#endregion

		#region Iternal properties

		/// <summary>
		/// Builds a new collection on each call, listing all eight columns, including the lazily
		/// loaded XML column.
		/// </summary>
		internal override StringCollection DataMembers() {
			return new StringCollection(){
												ProjectStringHierarchy.MEMBER_ID,
												ProjectStringHierarchy.MEMBER_IDPROJECT,
												ProjectStringHierarchy.MEMBER_NAME,
												ProjectStringHierarchy.MEMBER_DESCRIPTION,
												ProjectStringHierarchy.MEMBER_XML,
												ProjectStringHierarchy.MEMBER_IDXMLDEFINITION,
												ProjectStringHierarchy.MEMBER_IDPROJECTCONTENT,
												ProjectStringHierarchy.MEMBER_PROJECTCONTENTSTATE
			
			};
		}
		#endregion

		#region Construction/Destruction

		///<exclude/>
		/// <summary>
		/// Hide constructor
		/// </summary>
		/// <param name="Parent">The parent of this object</param>
		/// <param name="ReadOnly">True if this object is read-only</param>
		protected internal ProjectStringHierarchy(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		#endregion

		#region Public methods

		/// <summary>
		/// Get the ID of the object
		/// </summary>
		/// <returns>The ID</returns>
		public override Guid Identification() { return m_ID; }
		internal override void Identification(Guid ID) { m_ID = ID; }
		internal override string IdentificationColumn() { return MEMBER_ID; }
		internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }

		internal override bool MultipleParentType() { return true; }

		/// <summary>
		/// Name of the Object
		/// </summary>
		/// <returns>Name of the Object</returns>
		public override string IdentificationName()
		{
			// Most public getters call OnAccess before they read a field; ID, XMLDefinitionID,
			// ProjectContentID and Project do not.
			OnAccess();
			return m_Name;
		}
		/// <summary>
		/// Get the objecttype
		/// </summary>
		/// <returns>The objecttype</returns>
		public override string ObjectType() { return ProjectStringHierarchy.OBJECT_TYPE; }

		/// <summary>
		/// Get the object classname
		/// </summary>
		/// <returns>The object classname</returns>
		public static string ObjectName() { return ProjectStringHierarchy.OBJECT_TYPE; }

		#endregion

		#region AbstractImplementations

		#region DataObjectBase

		protected override void RefreshCollections()
		{
			// An object whose ID is still empty refreshes nothing, and a child collection that was
			// never opened is not created here.
			if (this.ID == System.Guid.Empty) return;
			if (this.m_ProjectStringHierarchyMembers != null)
				this.m_ProjectStringHierarchyMembers.ForceRefresh();
		}

		protected override bool MakeNameUnique()
		{
			return true;
		}


		protected internal override void Clear()
		{
			// The base state is cleared first, then every field except m_ID and m_Changed_XML is
			// reset to its empty value.
			base.Clear();
			m_IDProject = System.Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_XML = null;
			m_Lazy_XML = false;
			m_IDXMLDefinition = System.Guid.Empty;
			m_IDProjectContent = System.Guid.Empty;
			m_ProjectContentState = 0;


			// Dropping the child collection makes the next ProjectStringHierarchyMembers access
			// build and query a fresh one.
			m_ProjectStringHierarchyMembers = null;

		}
		#endregion

		#region DataObjectBaseNonSso
		internal override bool SupportLazyLoading() { return true; }

		internal override void RefreshMember(DataRow dr)
		{
			// XML is not read here; only LoadLazy reads it. Name is cast directly, so a DBNull
			// name would throw InvalidCastException, while Description and the two optional links
			// map DBNull to null or Guid.Empty.
			this.m_ID = DWConvertion.ToGuid(dr[ProjectStringHierarchy.MEMBER_ID].ToString());
			this.m_IDProject = DWConvertion.ToGuid(dr[ProjectStringHierarchy.MEMBER_IDPROJECT].ToString());
			this.m_Name = (string) dr[ProjectStringHierarchy.MEMBER_NAME];
			if (!(dr[ProjectStringHierarchy.MEMBER_DESCRIPTION] is System.DBNull)) this.m_Description = (string) dr[ProjectStringHierarchy.MEMBER_DESCRIPTION];
			else this.m_Description = null;
			if (!(dr[ProjectStringHierarchy.MEMBER_IDXMLDEFINITION] is System.DBNull)) this.m_IDXMLDefinition = DWConvertion.ToGuid(dr[ProjectStringHierarchy.MEMBER_IDXMLDEFINITION].ToString());
			else this.m_IDXMLDefinition = System.Guid.Empty;
			if (!(dr[ProjectStringHierarchy.MEMBER_IDPROJECTCONTENT] is System.DBNull)) this.m_IDProjectContent = DWConvertion.ToGuid(dr[ProjectStringHierarchy.MEMBER_IDPROJECTCONTENT].ToString());
			else this.m_IDProjectContent = System.Guid.Empty;
			this.m_ProjectContentState = Convert.ToInt32(dr[ProjectStringHierarchy.MEMBER_PROJECTCONTENTSTATE]);

		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Loading the lazy XML first keeps an unloaded, still-null m_XML from being written
			// over the stored XML.
			if (!this.LazyLoaded()) this.LoadLazyProperties(true);

			// Each value goes into the array slot whose index matches its column's position in dt.
			arr[dt.Columns.IndexOf(ProjectStringHierarchy.MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(ProjectStringHierarchy.MEMBER_IDPROJECT)] = this.m_IDProject;
			arr[dt.Columns.IndexOf(ProjectStringHierarchy.MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(ProjectStringHierarchy.MEMBER_DESCRIPTION)] = this.m_Description;
			arr[dt.Columns.IndexOf(ProjectStringHierarchy.MEMBER_XML)] = this.m_XML;
			// An empty Guid in either optional link is written as DBNull, the reverse of the
			// mapping in RefreshMember.
			if (this.m_IDXMLDefinition == System.Guid.Empty) arr[dt.Columns.IndexOf(ProjectStringHierarchy.MEMBER_IDXMLDEFINITION)] = System.DBNull.Value;
			else arr[dt.Columns.IndexOf(ProjectStringHierarchy.MEMBER_IDXMLDEFINITION)] = this.m_IDXMLDefinition;
			if (this.m_IDProjectContent == System.Guid.Empty) arr[dt.Columns.IndexOf(ProjectStringHierarchy.MEMBER_IDPROJECTCONTENT)] = System.DBNull.Value;
			else arr[dt.Columns.IndexOf(ProjectStringHierarchy.MEMBER_IDPROJECTCONTENT)] = this.m_IDProjectContent;
			arr[dt.Columns.IndexOf(ProjectStringHierarchy.MEMBER_PROJECTCONTENTSTATE)] = this.m_ProjectContentState;
		}

		protected override void UpdateMemberFinished()
		{
			// Once saved, the XML no longer counts as changed, so FreeUnchangedLazyProperties may
			// release it.
			this.m_Changed_XML = false;
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (this.IsValid)
			{
				// This condition reduces to "not yet loaded, or refresh requested". For example,
				// after the XML setter has run, a call with refresh false keeps the assigned
				// value, while refresh true replaces it with the row's value and clears the
				// changed flag.
				if (!this.m_Lazy_XML || this.m_Lazy_XML && refresh)
				{
					if (!(dr[ProjectStringHierarchy.MEMBER_XML] is System.DBNull)) this.m_XML = (string) dr[ProjectStringHierarchy.MEMBER_XML];
								else this.m_XML = null;
					this.m_Lazy_XML = true;
					this.m_Changed_XML = false;
				} 
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only loaded, unchanged XML is released, and it is reloaded on the next XML get.
			if (this.m_Lazy_XML && !this.m_Changed_XML) 
			{
				this.m_Lazy_XML = false;
				this.m_XML = null;
			} 
			// The recursive unload reaches the children only if their collection has already been
			// created.
			if (recursive && this.m_ProjectStringHierarchyMembers != null) this.m_ProjectStringHierarchyMembers.UnloadLazyProperties(recursive);
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object returns true without saving anything.
			if (this.IsValid)
			{
				// The object saves itself only when it is checked out or new, and a failed Update
				// stops the method before the children are saved.
				if (this.IsCheckedout || this.IsNew)
				{
					if (!this.Update(throwException)) return false;
				}
				if (recursive)
				{
					
					// Children are saved only on a recursive call and only if their collection
					// exists; a child failure returns false.
					if(null != this.m_ProjectStringHierarchyMembers && !this.m_ProjectStringHierarchyMembers.UpdateChilds(recursive, throwException)) return false;
				}
			}
			
			return true;
		}
		#endregion
		#endregion

		#region Public properties

		/// <summary>
		/// ID of the stringhierarchy
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		/// <summary>
		/// Get the parent <see cref="ProjectStringHierarchys"/>
		/// </summary>
		public ProjectStringHierarchys Parent { get { OnAccess();return (ProjectStringHierarchys)m_Parent;} }

		/// <summary>
		/// Get the related <see cref="ProjectStringHierarchyHistories"/>
		/// </summary>
		public ProjectStringHierarchyHistories History {
			// Each get asks the factory for a new histories collection bound to this object.
			get 
			{return Root().Factory.CreateProjectStringHierarchyHistories(this.Root(), this);}
		}
		/// <summary>
		/// Represents a The Project that owns this stringhierarchy
		/// </summary>
		public Guid IDProject
		{
			get
			{
				OnAccess();
				return m_IDProject;
			}
			set
			{
				// OnAccess runs in a setter only when the root allows it; if CanChange(true) is
				// false, the assignment is dropped without an error.
				if (this.Root().AllowSetterToRefreshMember) this.OnAccess();
				if (CanChange(true))
				{
					m_IDProject = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Get the Project that owns this stringhierarchy
		/// </summary>
		public Project Project
		{
			get 
			{
				// An empty project ID yields null. Otherwise the cache is tried first, and failing
				// that a new collection is initialised with a filter on the upper-case ID and
				// indexed by that ID.
				if (this.m_IDProject != System.Guid.Empty)
				{ 
					ITreeBase item = Root().Cache.GetObject(m_IDProject);
					if (item is Project) return (Project)item;
					else
					{
						Projects collection = Root().Factory.CreateProjects(null, this.IsReadOnly);
						// For example, the filter reads WC_PREFIX followed by ID='<upper-case
						// GUID>'.
						collection.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDProject.ToString().ToUpper() + "'");
						return collection[m_IDProject];
					}
				}
				else return null;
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
				if (this.Root().AllowSetterToRefreshMember) this.OnAccess();
				if (CanChange(true))
				{
					m_Name = value;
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
				if (this.Root().AllowSetterToRefreshMember) this.OnAccess();
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// A XML structure containing the (hierachy xml....)
		/// </summary>
		public string XML
		{
			get
			{
				OnAccess();
				// XML is loaded only when neither the property's own flag nor the object-level
				// LazyLoaded shows it as loaded.
				if (!this.m_Lazy_XML && !this.LazyLoaded()) this.LoadLazyProperties(true);
				return m_XML;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) this.OnAccess();
				if (CanChange(true))
				{
					m_XML = value;
					// Marking the value as loaded and changed stops a non-refresh LoadLazy from
					// overwriting it and stops FreeUnchangedLazyProperties from discarding it
					// before it is saved.
					m_Lazy_XML = true;
					m_Changed_XML = true;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Represents the handle to the xml-definition for the stringhierarchy
		/// </summary>
		public Guid XMLDefinitionID
		{
			// Returns the raw link without OnAccess; the internal setter bypasses CanChange and
			// SetChanged.
			get
			{
				return m_IDXMLDefinition;
			}
			internal set
			{m_IDXMLDefinition = value;}
		}
		/// <summary>
		/// Represents the handle to the xml-definition for the stringhierarchy
		/// </summary>
		public XMLType XMLDefinition
		{
			get
			{
				OnAccess();
				// Resolved the same way as Project: first the cache, then a one-row query by the
				// upper-case ID.
				if (this.m_IDXMLDefinition != System.Guid.Empty)
				{ 
					ITreeBase item = Root().Cache.GetObject(m_IDXMLDefinition);
					if (item is XMLType) return (XMLType)item;
					else
					{
						XMLTypes collection = Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
						collection.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDXMLDefinition.ToString().ToUpper() + "'");
						return collection[m_IDXMLDefinition];
					}
				}
				else return null;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) this.OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// Only an object from the same Root is linked; an object from another
						// root, or null, clears the link to Guid.Empty, which is saved as DBNull.
						// SetChanged runs in every case.
						if (this.Root() == value.Root()) this.m_IDXMLDefinition = value.Identification();
						else this.m_IDXMLDefinition = System.Guid.Empty;
					}
					else this.m_IDXMLDefinition = System.Guid.Empty;
					SetChanged();
				}
			}
		}

		public Guid ProjectContentID
		{
			get
			{
				// Returns the raw link without OnAccess; the internal setter bypasses CanChange
				// and SetChanged.
				return m_IDProjectContent;
			}
			internal set
			{m_IDProjectContent = value;}
		}

		public ProjectContent ProjectContent
		{
			get
			{
				OnAccess();
				if (this.m_IDProjectContent != System.Guid.Empty)
				{ 
					ITreeBase item = Root().Cache.GetObject(m_IDProjectContent);
					if (item is ProjectContent) return (ProjectContent)item;
					else
					{
						ProjectContents collection = Root().Factory.CreateProjectContents(null, this.IsReadOnly);
						collection.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDProjectContent.ToString().ToUpper() + "'");
						return collection[m_IDProjectContent];
					}
				}
				else return null;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) this.OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// As with XMLDefinition, an object from another root or null clears the
						// link, and the object is still marked changed.
						if (this.Root() == value.Root()) this.m_IDProjectContent = value.Identification();
						else this.m_IDProjectContent = System.Guid.Empty;
					}
					else this.m_IDProjectContent = System.Guid.Empty;
					SetChanged();
				}
			}
		}

		public int ProjectContentState
		{
			get
			{
				OnAccess();
				return m_ProjectContentState;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) this.OnAccess();
				if (CanChange(true))
				{
					m_ProjectContentState = value;
					SetChanged();
				}
			}
		}

		#region ProjectStringHierarchyMembers ProjectStringHierarchyMembers
		/// <summary>
		/// Collection of ProjectStringHierarchyMembers (property automatically instantiate the collection at first call)
		/// </summary>
		public ProjectStringHierarchyMembers ProjectStringHierarchyMembers
		{
			get
			{
				// While the ID is empty, no collection is built and null is returned.
				if ( this.m_ProjectStringHierarchyMembers == null && this.Identification() != System.Guid.Empty)
				{
					m_ProjectStringHierarchyMembers = Root().Factory.CreateProjectStringHierarchyMembers(this, this.IsReadOnly);
					// The filter selects members of this hierarchy whose
					// IDParentStringHierarchyMember is NULL, which means only top-level members.
					string WC = "(" + DataObjectBase.WC_PREFIX + "IDProjectStringHierarchy='" + Identification().ToString().ToUpper() + "') and (@@IDParentStringHierarchyMember is NULL)";
					// The second argument is false for a new object and true otherwise.
					m_ProjectStringHierarchyMembers.Init(WC,!this.IsNew);
				}
				return m_ProjectStringHierarchyMembers; 
			}
		}
		#endregion


		#endregion
	}
}
