using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// One project-level string hierarchy row. The large XML column is loaded lazily on first
	/// access, and its member list is created on demand from the root-level members only.
	/// </summary>
	public class ProjectStringHierarchy : DataObjectBase
	{
		#region Constants ==============================================================================================

		internal const string CLASSNAME="ProjectStringHierarchy";

		internal const string OBJECT_TYPE="ProjectStringHierarchy";

		internal const bool   OBJECTGROUP_SSO=false;

		internal const string MEMBER_ID="ID";

		internal const string MEMBER_IDPROJECT="IDProject";

		internal const string MEMBER_NAME="Name";

		internal const string MEMBER_DESCRIPTION="Description";

		internal const string MEMBER_XML="XML";

		internal const string MEMBER_IDXMLDEFINITION="IDXMLDefinition";

		internal const string MEMBER_IDPROJECTCONTENT="IDProjectContent";

		internal const string MEMBER_PROJECTCONTENTSTATE="ProjectContentState";

		#endregion Constants

		#region Member Variables =======================================================================================

		private ObjectId _id;

		private Guid m_ID;

		private Guid m_IDProject;

		private string m_Name = "";

		private string m_Description;

		private string m_XML;
		/// <summary>
		/// True once m_XML holds the database value or a value set by the caller. False means m_XML
		/// is not loaded, not that it is empty.
		/// </summary>
		private bool m_Lazy_XML = false;
		/// <summary>
		/// Set by the XML setter only. It keeps FreeUnchangedLazyProperties from dropping an
		/// unsaved edit. UpdateMemberFinished clears it after a successful write.
		/// </summary>
		private bool m_Changed_XML = false;

		private Guid m_IDXMLDefinition;

		private Guid m_IDProjectContent;

		private int m_ProjectContentState;

		private ProjectStringHierarchyMembers m_ProjectStringHierarchyMembers;

		#endregion Member Variables

		#region Property Name Variables ================================================================================

		/// <summary>
		/// Gets the name of the data member behind the <see cref="ID"/> property.
		/// </summary>
		public static string Property_ID
		{
			get { return ProjectStringHierarchy.MEMBER_ID; }
		}

		/// <summary>
		/// Gets the name of the data member behind the <see cref="IDProject"/> property.
		/// </summary>
		public static string Property_IDProject
		{
			get { return ProjectStringHierarchy.MEMBER_IDPROJECT; }
		}

		/// <summary>
		/// Gets the name of the data member behind the <see cref="Name"/> property.
		/// </summary>
		public static string Property_Name
		{
			get { return ProjectStringHierarchy.MEMBER_NAME; }
		}

		/// <summary>
		/// Gets the name of the data member behind the <see cref="Description"/> property.
		/// </summary>
		public static string Property_Description
		{
			get { return ProjectStringHierarchy.MEMBER_DESCRIPTION; }
		}

		/// <summary>
		/// Gets the name of the data member behind the <see cref="XML"/> property.
		/// </summary>
		public static string Property_XML
		{
			get { return ProjectStringHierarchy.MEMBER_XML; }
		}

		/// <summary>
		/// Gets the name of the data member behind the <see cref="XMLDefinitionID"/> property.
		/// </summary>
		public static string Property_IDXMLDefinition
		{
			get { return ProjectStringHierarchy.MEMBER_IDXMLDEFINITION; }
		}

		/// <summary>
		/// Gets the name of the data member behind the <see cref="ProjectContentID"/> property.
		/// </summary>
		public static string Property_IDProjectContent
		{
			get { return ProjectStringHierarchy.MEMBER_IDPROJECTCONTENT; }
		}

		/// <summary>
		/// Gets the name of the data member behind the <see cref="ProjectContentState"/> property.
		/// </summary>
		public static string Property_ProjectContentState
		{
			get { return ProjectStringHierarchy.MEMBER_PROJECTCONTENTSTATE; }
		}

		#endregion Property Name Variables

		#region Basic Methods ==========================================================================================

		/// <summary>
		/// The order of this list does not matter to UpdateMember, which looks up each column by
		/// name.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection { MEMBER_ID, MEMBER_IDPROJECT, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_XML, MEMBER_IDXMLDEFINITION, MEMBER_IDPROJECTCONTENT, MEMBER_PROJECTCONTENTSTATE };
		}

		#endregion Basic Methods

		#region Constructors and Initializers ==========================================================================

/*
\doc  AlnoLix.Tree.ProjectStringHierarchy.ProjectStringHierarchy

\txt    Constructor of class ProjectStringHierarchy.
*/
		protected internal ProjectStringHierarchy(DataCollectionBase<ProjectStringHierarchy> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}


		public override System.Guid Identification()
		{
			return this.m_ID;
		}


		internal override void Identification(System.Guid ID)
		{
			this.m_ID = ID;
		}


		internal override string IdentificationColumn()
		{
			return ProjectStringHierarchy.MEMBER_ID;
		}


		internal override bool IsSsoMember()
		{
			return false;
		}


		internal override bool MultipleParentType()
		{
			// Returns true, so instances can move between parent collections. The IDProject setter
			// relies on this when it re-parents the object.
			return true;
		}

		public override string IdentificationName()
		{
			OnAccess();
			return this.m_Name;
		}


		public override string ObjectType()
		{
			return "ProjectStringHierarchy";
		}


		/// <summary>
		/// Gets the object-name.
		/// </summary>
		/// <returns>returns ProjectStringHierarchy as String</returns>
		public static string ObjectName()
		{
			return "ProjectStringHierarchy";
		}

/*
\doc  AlnoLix.Tree.ProjectStringHierarchy.RefreshCollections

\decl   protected override void AlnoLix.Tree.ProjectStringHierarchy.RefreshCollections()

\txt    Refreshes the collections of the object which are already loaded.
*/
		protected override void RefreshCollections()
		{
			// A hierarchy without an ID has never been bound to a row, so there are no child
			// collections to reload.
			if (this.ID == Guid.Empty)
				return;

			// Only collections that were already created are refreshed. An unloaded collection
			// stays null and is queried on its next access.
			if (m_ProjectStringHierarchyMembers != null)
			{
				(m_ProjectStringHierarchyMembers).ForceRefresh();
			}

		}

		protected override bool MakeNameUnique()
		{
			return true;
		}


		/// <summary>
		/// Clear the current instance of object. That means that all member-variables
		/// are set to default state (null). Also primaty keys are set NULL and child
		/// collections are empty.
		/// </summary>
		protected internal override void Clear()
		{
			// m_ID is not reset here. The identity survives Clear so that the object can be
			// refreshed again under the same key.
			base.Clear();
			this.m_IDProject = Guid.Empty;
			this.m_Name = "";
			this.m_Description = null;
			this.m_XML = null;
			this.m_Lazy_XML = false;
			this.m_IDXMLDefinition = Guid.Empty;
			this.m_IDProjectContent = Guid.Empty;
			this.m_ProjectContentState = 0;

			// Dropping the collection forces the ProjectStringHierarchyMembers getter to run a
			// fresh query on its next access.
			m_ProjectStringHierarchyMembers = null;


		}


		internal override bool SupportLazyLoading()
		{
			return true;
		}


		/// <summary>
		/// XML is not read here because it is lazy. LoadLazy fills it from the same kind of row
		/// when it is first needed.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			this.m_Name = (string) dr[MEMBER_NAME];

			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				this.m_Description =(string)  dr[MEMBER_DESCRIPTION];
			else
				this.m_Description = null;

			// A NULL foreign key maps to Guid.Empty. UpdateMember maps Guid.Empty back to DBNull,
			// so the value round-trips.
			if (!(dr[MEMBER_IDXMLDEFINITION] is DBNull))
				this.m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
			else
				this.m_IDXMLDefinition = Guid.Empty;

			if (!(dr[MEMBER_IDPROJECTCONTENT] is DBNull))
				this.m_IDProjectContent = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCONTENT].ToString());
			else
				this.m_IDProjectContent = Guid.Empty;

			this.m_ProjectContentState = Convert.ToInt32(dr[MEMBER_PROJECTCONTENTSTATE]);

		}


		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// The lazy XML must be loaded before the row is written. Otherwise the null m_XML
			// would overwrite the stored hierarchy.
			if (!LazyLoaded())
				LoadLazyProperties(true);


			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = this.m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
			arr[dt.Columns.IndexOf(MEMBER_XML)] = this.m_XML;
			// Guid.Empty is the in-memory marker for "no reference" and is stored as NULL, which
			// keeps the optional foreign key valid.
			if (m_IDXMLDefinition == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = System.DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = this.m_IDXMLDefinition;
			if (m_IDProjectContent == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = System.DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = this.m_IDProjectContent;
			arr[dt.Columns.IndexOf(MEMBER_PROJECTCONTENTSTATE)] = this.m_ProjectContentState;
		}


		protected override void UpdateMemberFinished()
		{
			m_Changed_XML = false;
		}


		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;

			// This condition is the same as !m_Lazy_XML || refresh. A value that is already loaded
			// is reread only on an explicit refresh.
			if (!m_Lazy_XML || (m_Lazy_XML && refresh))
			{
				if (!(dr[MEMBER_XML] is DBNull))
					this.m_XML = (string) dr[MEMBER_XML];
				else
					this.m_XML = null;
				m_Lazy_XML = true;
				m_Changed_XML = false;
			}

		}


		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only an XML value that was read and never edited may be released. An edited value
			// must stay in memory until it is saved.
			if (m_Lazy_XML && !m_Changed_XML)
			{
				m_Lazy_XML = false;
				this.m_XML = null;
			}

			if (recursive)
			{
				if (m_ProjectStringHierarchyMembers != null)
				{
					m_ProjectStringHierarchyMembers.UnloadLazyProperties(true);
				}

			}
		}


		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// A row is written only when it is checked out or new. Unchanged read-only objects
			// skip straight to their children.
			if (IsValid && (IsCheckedout || IsNew))
				if (!Update(throwException))
					return false;

			// After a failed or removed load the object is no longer valid, so its children are
			// skipped and the call still counts as a success.
			if (!IsValid)
				return true;

			if (recursive) {
				// The member collection is saved only if it was ever created. An untouched
				// collection has nothing to write.
				if (m_ProjectStringHierarchyMembers != null && !m_ProjectStringHierarchyMembers.UpdateChilds(recursive, throwException)) {
					return false;
				}

			}

			return true;
		}

		#endregion Constructors and Initializers

		#region Getter/Setter Methods ==================================================================================



		/// <summary>
		/// Gets the <see cref="System.Guid"/> value of the property <b>ID</b> of this object.
		/// <para>Primary key of this object</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.Guid"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public Guid ID
		{
			get
			{
				return this.m_ID;
			}
		}

        #region ObjectId

        /// <summary>
        /// Gets the <see cref="ZalneZa.Common.ObjectId"/> value of the property <b>ID</b> of this object.
        /// <para>Primary key of this object</para>
        /// </summary>
        /// <value>
        /// Value of the property <see cref="ZalneZa.Common.ObjectId"/>
        /// </value>
        public ObjectId Oid
        {
            // The ObjectId is built once from m_ID and then cached. If m_ID changes later, through
            // Identification(Guid), the cached Oid is not rebuilt.
            get { return _id ?? (_id = new ObjectId(m_ID)); }
        }

        #endregion ObjectId

		/// <summary>
		/// Access method for the <see cref="ProjectStringHierarchyHistories"/> object referenced by this instance.
		/// </summary>
		/// <value>
		/// History Records of the desired object are created by restricting query (Datadefinition -
		/// QueryRestricted)
		/// </value>
		public ProjectStringHierarchyHistories History
		{

			get
			{
				// Each call creates a new history collection through the factory. Callers that
				// read it repeatedly should keep the result.
				global::AlnoLix.Tree.ProjectStringHierarchyHistories _dummy = Root().Factory.CreateProjectStringHierarchyHistories(Root(), this);
				return _dummy;
			}

		}


		/// <summary>
		/// Gets or sets the <see cref="System.Guid"/> value of the property <b>IDProject</b> of this object.
		/// <para>Project</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.Guid"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public Guid IDProject
		{
			get
			{
				OnAccess();
				return this.m_IDProject;
			}
			set
			{
				// AllowSetterToRefreshMember decides whether a setter may first reload the row.
				// When it is off, the write goes to the current field values.
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (!CanChange(true))
					return;

				m_IDProject = value;
				// Changing the project moves this object into the new project's
				// ProjectStringHierarchys collection, so the parent tree stays consistent with the
				// foreign key.
				if (Project != null)
				{
					if (!Parent.Equals(Project.ProjectStringHierarchys))
					{
						ApplicationContext.Log.Debug(GetType(), 101, "ProjectStringHierarchy {0} is changing Parent to {1}", new object[] {Identification(), Project.Identification()});
						Parent = Project.ProjectStringHierarchys;
					}

				}
				SetChanged();
			}
		}

		/// <summary>Gets <see cref="Tree.Project"/> referenced by this ProjectStringHierarchy</summary>
		/// <value>
		/// Gets <see cref="Tree.Project"/> referenced by this ProjectStringHierarchy
		/// </value>
		public Project Project
		{
			get
			{
				if (m_IDProject != Guid.Empty)
				{
					// The shared cache is tried first. Only a cache miss, or an object of a
					// different type, leads to a single-row query.
					ITreeBase refObject=Root().Cache.GetObject(m_IDProject);

					if (refObject is Project)
						return (Project)refObject;
					else
					{
						global::AlnoLix.Tree.Projects col = Root().Factory.CreateProjects(null, this.IsReadOnly);
						// The ID is upper-cased for the where clause, for example 'A1B2...', to
						// match the textual key format used in these queries.
						col.Init(WC_PREFIX + "ID" + "='" + m_IDProject.ToString().ToUpper() + "'");
						return col[m_IDProject];
					}

				}
				else
					return null;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="System.String"/> value of the property <b>Name</b> of this object.
		/// <para>Name of the object</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.String"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public string Name
		{
			get
			{
				OnAccess();
				return this.m_Name;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (!CanChange(true))
					return;

				m_Name = value;
				SetChanged();
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="System.String"/> value of the property <b>Description</b> of this object.
		/// <para>Description of the object</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.String"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public string Description
		{
			get
			{
				OnAccess();
				return this.m_Description;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (!CanChange(true))
					return;

				m_Description = value;
				SetChanged();
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="System.String"/> value of the property <b>XML</b> of this object.
		/// <para>Hierarchy</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.String"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public string XML
		{
			get
			{
				OnAccess();
				// OnAccess comes first, so a stale row is refreshed before the lazy XML is
				// checked.
				if (!m_Lazy_XML && !LazyLoaded())
					LoadLazyProperties(true);
				return this.m_XML;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (!CanChange(true))
					return;

				m_XML = value;
				// A value that was set counts as loaded, so a later getter call does not overwrite
				// it from the database.
				m_Lazy_XML = true;
				m_Changed_XML = true;
				SetChanged();
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="System.Guid"/> value of the property <b>IDXMLDefinition</b> of this object.
		/// <para>XML Definition of this hierarchy</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.Guid"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public System.Guid XMLDefinitionID
		{
			// This getter reads the raw key without OnAccess, so it can return a stale value. The
			// XMLDefinition getter does refresh first.
			get
			{
				return m_IDXMLDefinition;
			}
			internal set
			{
				m_IDXMLDefinition = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Tree.XMLType"/> value of the property <b>XMLDefinition</b> of this object.
		/// <para>XML Definition of this hierarchy</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="Tree.XMLType"/>
		/// </value>
		public XMLType XMLDefinition
		{
			get
			{
				OnAccess();
				if (m_IDXMLDefinition!= Guid.Empty)
				{
					ITreeBase refObject=Root().Cache.GetObject(m_IDXMLDefinition);
					if (refObject is XMLType)
						return (XMLType)refObject;
					else
					{
						global::AlnoLix.Tree.XMLTypes col = Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
						col.Init(WC_PREFIX + "ID" + "='" + m_IDXMLDefinition.ToString().ToUpper() + "'");
						return col[m_IDXMLDefinition];
					}

				}
				else
					return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (!CanChange(true))
					return;

				if (value!=null)
				{
					// A reference from a different root belongs to another repository. Its ID is
					// discarded and stored as empty instead of linking across repositories.
					if (Root()==value.Root() )
						m_IDXMLDefinition = value.Identification();
					else
					{
						m_IDXMLDefinition = System.Guid.Empty;
					}
				}
				else
				{
					m_IDXMLDefinition = System.Guid.Empty;
				}
				SetChanged();
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="System.Guid"/> value of the property <b>IDProjectContent</b> of this object.
		/// <para>Detail object with objectgroup Tree.ProjectContent.GetTree</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.Guid"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public System.Guid ProjectContentID
		{
			get
			{
				return m_IDProjectContent;
			}
			internal set
			{
				m_IDProjectContent = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Tree.ProjectContent"/> value of the property <b>ProjectContent</b> of this object.
		/// </summary>
		/// <value>
		/// Value of the property <see cref="Tree.ProjectContent"/>
		/// </value>
		public ProjectContent ProjectContent
		{
			get
			{
				OnAccess();
				if (m_IDProjectContent!= Guid.Empty)
				{
					ITreeBase refObject=Root().Cache.GetObject(m_IDProjectContent);
					if (refObject is ProjectContent)
						return (ProjectContent)refObject;
					else
					{
						global::AlnoLix.Tree.ProjectContents col = Root().Factory.CreateProjectContents(null, this.IsReadOnly);
						col.Init(WC_PREFIX + "ID" + "='" + m_IDProjectContent.ToString().ToUpper() + "'");
						return col[m_IDProjectContent];
					}

				}
				else
					return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (!CanChange(true))
					return;

				if (value!=null)
				{
					if (Root()==value.Root() )
						m_IDProjectContent = value.Identification();
					else
					{
						m_IDProjectContent = System.Guid.Empty;
					}
				}
				else
				{
					m_IDProjectContent = System.Guid.Empty;
				}
				SetChanged();
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="System.Int32"/> value of the property <b>ProjectContentState</b> of this object.
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.Int32"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public int ProjectContentState
		{
			get
			{
				OnAccess();
				return this.m_ProjectContentState;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (!CanChange(true))
					return;

				m_ProjectContentState = value;
				SetChanged();
			}
		}

/*
\doc  AlnoLix.Tree.ProjectStringHierarchy.ProjectStringHierarchyMembers

\decl   public AlnoLix.Tree.ProjectStringHierarchyMembers AlnoLix.Tree.ProjectStringHierarchy.ProjectStringHierarchyMembers {public get; }
*/
		public ProjectStringHierarchyMembers ProjectStringHierarchyMembers
		{
			get
			{

				// Nothing is queried while the ID is empty. The result stays null until the object
				// has an identity.
				if (m_ProjectStringHierarchyMembers == null && Identification() != Guid.Empty)
				{
					m_ProjectStringHierarchyMembers = Root().Factory.CreateProjectStringHierarchyMembers(this, IsReadOnly);
					// Only top-level members are loaded, those whose IDParentStringHierarchyMember
					// is NULL. Nested members are reached through their parents.
					string whereClause = "(" + WC_PREFIX + "IDProjectStringHierarchy" + "='" + Identification().ToString().ToUpper() + "') and (@@" + "IDParentStringHierarchyMember" + " IS NULL)";
					// For a new object there are no stored rows yet, so !IsNew tells Init not to
					// read from the database.
					m_ProjectStringHierarchyMembers.Init(whereClause, !IsNew);
				}
				return m_ProjectStringHierarchyMembers;
			}
		}

		#endregion Getter/Setter Methods
	}
}
