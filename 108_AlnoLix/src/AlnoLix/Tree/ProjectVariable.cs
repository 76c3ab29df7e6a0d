/*
 * Maps one project variable row to an object. RefreshMember fills the fields from a DataRow,
 * UpdateMember writes them back into a row array by column name, and Clear resets them. Each
 * setter goes through CanChange and SetChanged, and the IDProject setter also moves the object
 * into the owning project's ProjectVariables collection. Linked Project and ProjectContent objects
 * are looked up in the root cache first and otherwise loaded by ID, and the two child value
 * collections are created on first read. The value methods query per-user and per-role values, and
 * GetInheritedValue picks the user value, then the preferred reporting role value, then the global
 * role value.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Collections.Specialized;
	using System.ComponentModel;

	using ZalneZa.Common;
	using ZalneZa.Common.Application;
	using AlnoLix.Security;
	using AlnoLix.Framework;
	using AlnoLix.Query;
	using AlnoLix.Tools;


	/// <summary><para>Definition of the 'ProjectVariable' class.</para></summary>
	public class ProjectVariable : DataObjectBase
	{
		#region Constants
			/// <summary>
			/// Returned by the static ObjectName; OBJECT_TYPE below is returned by the instance
			/// ObjectType.
			/// </summary>
			internal const string CLASSNAME						= "ProjectVariable";
			internal const string OBJECT_TYPE					= "ProjectVariable";
			/// <summary>
			/// Returned by IsSsoMember, so this type reports false there.
			/// </summary>
			internal const bool OBJECTGROUP_SSO						= false;
			/// <summary>
			/// The member-name constants double as DataRow column names in RefreshMember and
			/// UpdateMember and as the entries listed by DataMembers, so renaming one changes the
			/// column the object reads and writes.
			/// </summary>
			internal const string MEMBER_ID						= "ID";
			internal const string MEMBER_IDPROJECT						= "IDProject";
			internal const string MEMBER_NAME						= "Name";
			internal const string MEMBER_DESCRIPTION						= "Description";
			internal const string MEMBER_OLDNAME						= "OldName";
			internal const string MEMBER_PERSISTENCY						= "Persistency";
			internal const string MEMBER_IDPROJECTCONTENT						= "IDProjectContent";
			internal const string MEMBER_PROJECTCONTENTSTATE						= "ProjectContentState";
		#endregion // Constants
		#region Private Variables
			/// <summary>
			/// ObjectId built by Oid on its first read and reused afterwards.
			/// </summary>
			private ZalneZa.Common.ObjectId _id;
			private Guid					m_ID;
			private Guid					m_IDProject;
			private string					m_Description;
			private string					m_OldName;
			private Int32					m_Persistency;
			private Guid					m_IDProjectContent;
			private Int32					m_ProjectContentState;
			/// <summary>
			/// Child collections stay null until the matching property is first read with a
			/// non-empty ID; Clear sets them back to null.
			/// </summary>
			private ProjectVariableRoleValues m_ProjectVariableRoleValues;
			private ProjectVariableValues m_ProjectVariableValues;
			/// <summary>
			/// Current user's value, cached by CurrentUserValue and CreateVariableValue;
			/// CurrentUserValue resets it to null when no match is found.
			/// </summary>
			private ProjectVariableValue _userVariableValue;
		#endregion // Private Variables
		#region Static property name
			/// <summary>Return the 'ID' [System.Guid] member name.</summary>
			public static string Property_ID { get { return MEMBER_ID; } }
			/// <summary>Return the 'IDProject' [System.Guid] member name.</summary>
			public static string Property_IDProject { get { return MEMBER_IDPROJECT; } }
			/// <summary>Return the 'Name' [System.String] member name.</summary>
			public static string Property_Name { get { return MEMBER_NAME; } }
			/// <summary>Return the 'Description' [System.String] member name.</summary>
			public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
			/// <summary>Return the 'OldName' [System.String] member name.</summary>
			public static string Property_OldName { get { return MEMBER_OLDNAME; } }
			/// <summary>Return the 'Persistency' [System.Int32] member name.</summary>
			public static string Property_Persistency { get { return MEMBER_PERSISTENCY; } }
			/// <summary>Return the 'IDProjectContent' [System.Guid] member name.</summary>
			public static string Property_IDProjectContent { get { return MEMBER_IDPROJECTCONTENT; } }
			/// <summary>Return the 'ProjectContentState' [System.Int32] member name.</summary>
			public static string Property_ProjectContentState { get { return MEMBER_PROJECTCONTENTSTATE; } }

		#endregion // Static property name
		#region DataMembers
		/// <summary>
		/// Lists the eight column names that RefreshMember and UpdateMember also use; keep all
		/// three in step when adding a column.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection members = new StringCollection();
			members.Add(MEMBER_ID);
			members.Add(MEMBER_IDPROJECT);
			members.Add(MEMBER_NAME);
			members.Add(MEMBER_DESCRIPTION);
			members.Add(MEMBER_OLDNAME);
			members.Add(MEMBER_PERSISTENCY);
			members.Add(MEMBER_IDPROJECTCONTENT);
			members.Add(MEMBER_PROJECTCONTENTSTATE);
			return members;		}
		#endregion
		/// <summary>
		/// Starts as an empty string, the same value Clear restores, so Name and IdentificationName
		/// give "" rather than null before a row is loaded.
		/// </summary>
		private string					m_Name								= "";
		#region Lifecycle
		/// <summary>Constructor for ProjectVariable</summary>
		protected internal ProjectVariable(DataCollectionBase<ProjectVariable> Parent, bool ReadOnly): base(Parent, ReadOnly)
		{
		}
		#endregion // Lifecycle
		#region Identification
		/// <summary>Return the DataObject identification.</summary>
		public override Guid Identification() { return m_ID; }

		/// <summary>
		/// Sets the key read by Identification, ID and the child-collection where clauses.
		/// </summary>
		internal override void Identification(Guid ID) { m_ID = ID; }
		/// <summary>Return the identification column name.</summary>
		internal override string IdentificationColumn() { return MEMBER_ID; }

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
			// An object without an ID has no stored rows to reload. Only collections already
			// created are refreshed; collections never read stay null and load on demand.
			if (ID==Guid.Empty)
				return;
			// Refresh child collections
			if (m_ProjectVariableRoleValues!= null)
			{
			   m_ProjectVariableRoleValues.ForceRefresh();
			}
			if (m_ProjectVariableValues!= null)
			{
			   m_ProjectVariableValues.ForceRefresh();
			}
		}
		/// <summary>Allows name unique constraint with this object type.</summary>
		protected override bool MakeNameUnique() { return true; }


		#endregion //IData Members

		#region Storage
		/// <summary>Clear datas.</summary>
		protected internal override void Clear()
		{
			// Base state is cleared first, then each member returns to its default; m_ID is left
			// unchanged.
			base.Clear();
			m_IDProject	= Guid.Empty;			m_Name	= "";			m_Description	= null;			m_OldName	= null;			m_Persistency	= 0;			m_IDProjectContent	= Guid.Empty;			m_ProjectContentState	= 0;
			m_ProjectVariableRoleValues	= null;
			m_ProjectVariableValues	= null;
		}
		#endregion // Storage
		#region Lazy Loading
		/// <summary>
		/// Reports no lazy loading; LoadLazy in this class does no work.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		#endregion // Lazy Loading
		#region RefreshMember
		internal override void RefreshMember(DataRow dr)
		{
			// Name is cast without a DBNull check, so a null Name column raises
			// InvalidCastException. Description and OldName become null, and IDProjectContent
			// becomes Guid.Empty, when the column is DBNull. Persistency and ProjectContentState
			// go through Convert.ToInt32, which throws on DBNull.
			m_ID	= DWConvertion.ToGuid(dr[MEMBER_ID].ToString());			m_IDProject	= DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());			m_Name	= (String)dr[MEMBER_NAME];			if(!(dr[MEMBER_DESCRIPTION] is System.DBNull))			{				m_Description	= (String)dr[MEMBER_DESCRIPTION];			}			else			{				m_Description = null;			}			if(!(dr[MEMBER_OLDNAME] is System.DBNull))			{				m_OldName	= (String)dr[MEMBER_OLDNAME];			}			else			{				m_OldName = null;			}			m_Persistency	= Convert.ToInt32(dr[MEMBER_PERSISTENCY]);			if(!(dr[MEMBER_IDPROJECTCONTENT] is System.DBNull))			{				m_IDProjectContent	= DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCONTENT].ToString());			}			else			{				m_IDProjectContent = Guid.Empty;			}			m_ProjectContentState	= Convert.ToInt32(dr[MEMBER_PROJECTCONTENTSTATE]);
		}
		#endregion // RefreshMember
		#region UpdateMember
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value goes to the index of its column in dt, so every member column must exist
			// there; IndexOf gives -1 otherwise. Guid.Empty for IDProjectContent is written as
			// DBNull, the inverse of RefreshMember: after ProjectContent is set to null, the
			// column is stored as NULL.
			arr[dt.Columns.IndexOf(MEMBER_ID)]			= m_ID;			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)]			= m_IDProject;			arr[dt.Columns.IndexOf(MEMBER_NAME)]			= m_Name;			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]			= m_Description;			arr[dt.Columns.IndexOf(MEMBER_OLDNAME)]			= m_OldName;			arr[dt.Columns.IndexOf(MEMBER_PERSISTENCY)]			= m_Persistency;			if (m_IDProjectContent==Guid.Empty)				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)]			= System.DBNull.Value;			else				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)]			= m_IDProjectContent;			arr[dt.Columns.IndexOf(MEMBER_PROJECTCONTENTSTATE)]			= m_ProjectContentState; 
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
			// Only a recursive free reaches the child collections; a non-recursive call leaves
			// them untouched.
			if (recursive)
			{
				if (m_ProjectVariableRoleValues!= null)
				{
					// Kill the collection and reload if necessary
					m_ProjectVariableRoleValues.UnloadLazyProperties(recursive);
				}
				if (m_ProjectVariableValues!= null)
				{
					// Kill the collection and reload if necessary
					m_ProjectVariableValues.UnloadLazyProperties(recursive);
				}
			}
		}
		#endregion // LazyFree

		#endregion // Public/Protected/Internal/Private Methods

		#region Updates with Child
		/// <summary>
		/// An invalid object returns true without writing anything. Otherwise the object is saved
		/// first when it is checked out or new, and then, when recursive, each child collection
		/// that has been loaded. The first step that reports false stops the rest, and false is
		/// returned.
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
	            // Collections never read are still null and are skipped.
	            if (recursive && m_ProjectVariableRoleValues!= null && !m_ProjectVariableRoleValues.UpdateChilds(recursive, throwException))
		            return false;
	            if (recursive && m_ProjectVariableValues!= null && !m_ProjectVariableValues.UpdateChilds(recursive, throwException))
		            return false;
			}
			return true;
		}
		#endregion // Updates with Child

		#region Public Properties
		/// <summary>Return the 'ID' member value.</summary>
		public Guid					ID { get{ return m_ID; } }
		/// <summary>Return the object 'ID', not linked.</summary>
		public ZalneZa.Common.ObjectId Oid { get { if (_id == null) { _id = new ZalneZa.Common.ObjectId(m_ID); } return _id; } }

		/// <summary>Return a link to the object history./// </summary>
		public ProjectVariableHistories History { get { ProjectVariableHistories h = this.Root().Factory.CreateProjectVariableHistories(this.Root(), this); return h; } }

		/// <summary>Set the 'IDProject' member value.</summary>
		public Guid IDProject 		{ 
			get
			{
 				OnAccess();
				return m_IDProject;
			} 
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					// Set the value
					m_IDProject = value;
					// After the ID changes, the object is re-parented into the new project's
					// ProjectVariables collection if it is not already there. For example, moving
					// a variable from project A to project B makes B.ProjectVariables its parent.
					// If the new ID resolves to no project, the parent is kept.
					if (this.Project != null)
					{
						if (!this.Parent.Equals(this.Project.ProjectVariables))
						{
							ApplicationContext.Log.Debug(this.GetType(), 101, "ProjectVariable {0} is changing Parent to {1}", this.Identification(), this.Project.Identification() );
							this.Parent = this.Project.ProjectVariables;
						}
					}
					// Set changed
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Resolves m_IDProject to a Project by trying the root cache first; otherwise it loads a
		/// new Projects collection with a where clause on the upper-cased ID and indexes it by that
		/// ID. Guid.Empty gives null, and every cache miss runs a new load.
		/// </summary>
		public Project Project
		{
			get
			{
				if (m_IDProject!=Guid.Empty)
				{
					ITreeBase objTest = this.Root().Cache.GetObject(m_IDProject);
					if (objTest is Project)
					{
						return (Project)objTest;
					}
					else
					{
						Projects result = this.Root().Factory.CreateProjects(null, IsReadOnly);
						result.Init(WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
						return result[m_IDProject];
					}
				}
				else
					return null;
			}
		}
		/// <summary>Set the 'Name' member value.</summary>
		public string Name 		{ 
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

		/// <summary>Set the 'OldName' member value.</summary>
		public string OldName 		{ 
			get
			{
 				OnAccess();
				return m_OldName;
			} 
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					// Set the value
					m_OldName = value;
					// Set changed
					SetChanged();
				}
			}
		}

		/// <summary>Set the 'Persistency' member value.</summary>
		public Int32 Persistency 		{ 
			get
			{
 				OnAccess();
				return m_Persistency;
			} 
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					// Set the value
					m_Persistency = value;
					// Set changed
					SetChanged();
				}
			}
		}

		/// <summary>Return/Set the 'ProjectContent' ID value.</summary>
		public System.Guid ProjectContentID
		{
			get
			{
				// Raw access to the link ID: neither the getter nor the internal setter calls
				// OnAccess or SetChanged, so a change made through this setter is not marked as
				// changed here.
				return m_IDProjectContent;
			}
			internal set 
			{
				m_IDProjectContent = value;
			}
		}

		/// <summary>Return/Set the 'ProjectContent' linked object.</summary>
		public ProjectContent ProjectContent
		{
			get
			{
				OnAccess();
				if (m_IDProjectContent!=Guid.Empty)
				{
					ITreeBase objTest = this.Root().Cache.GetObject(m_IDProjectContent);
					if (objTest is ProjectContent)
					{
						return (ProjectContent)objTest;
					}
					else
					{
						ProjectContents result = this.Root().Factory.CreateProjectContents(null, IsReadOnly);
						result.Init(WC_PREFIX + "ID='" + m_IDProjectContent.ToString().ToUpper() + "'");
						return result[m_IDProjectContent];
					}
				}
				else
					return null;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					// Set the value
					if (value != null)
					{
						// The ID is kept only when the content belongs to the same root. Content
						// from another root, or null, stores Guid.Empty, which UpdateMember then
						// writes as DBNull.
						if  (this.Root()== value.Root())
							m_IDProjectContent = value.Identification();
						else
							m_IDProjectContent = Guid.Empty;
					}
					else
						m_IDProjectContent = Guid.Empty;
					// Set changed
					SetChanged();
				}
			}
		}

		/// <summary>Set the 'ProjectContentState' member value.</summary>
		public Int32 ProjectContentState 		{ 
			get
			{
 				OnAccess();
				return m_ProjectContentState;
			} 
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					// Set the value
					m_ProjectContentState = value;
					// Set changed
					SetChanged();
				}
			}
		}




		/// <summary>Return lazy collection of ProjectVariableRoleValue for ProjectVariable. /// </summary>
		public ProjectVariableRoleValues ProjectVariableRoleValues { get {
				// Lazy Loading of members
			if(m_ProjectVariableRoleValues == null && Identification() != Guid.Empty)
			{
				// Created only once the object has an ID; before that the property returns null.
				// The collection is parented to this object and filtered on IDProjectVariable, and
				// its second Init argument is false for a new object.
				m_ProjectVariableRoleValues = this.Root().Factory.CreateProjectVariableRoleValues(this, IsReadOnly);
				m_ProjectVariableRoleValues.Init(WC_PREFIX + "IDProjectVariable='" + Identification().ToString().ToUpper() + "'", !IsNew);
			}
  			return m_ProjectVariableRoleValues; } }
		/// <summary>Return lazy collection of ProjectVariableValue for ProjectVariable. /// </summary>
		public ProjectVariableValues ProjectVariableValues { get {
				// Lazy Loading of members
			if(m_ProjectVariableValues == null && Identification() != Guid.Empty)
			{
				// Same lazy pattern as ProjectVariableRoleValues, filtered on IDProjectVariable
				// with the upper-cased ID.
				m_ProjectVariableValues = this.Root().Factory.CreateProjectVariableValues(this, IsReadOnly);
				m_ProjectVariableValues.Init(WC_PREFIX + "IDProjectVariable='" + Identification().ToString().ToUpper() + "'", !IsNew);
			}
  			return m_ProjectVariableValues; } }
		#endregion // Public Properties

		#region Public Methods

		/// <summary>Get the Current user project variable content</summary>
		public string CurrentUserValueContent()
		{
			// Reads the content through the root's data access, keyed by the upper-cased ID
			// string, rather than through CurrentUserValue.
			return this.Root().Data.GetProjectVariable(Identification().ToString().ToUpper());
		}

		/// <summary>Return the Current User or Group variable Value.</summary>
		public ProjectVariableValue CreateVariableValue(string content)
		{
			// A cached value is returned as it is, and an existing stored value found by
			// CurrentUserValue is returned too. The content argument is used only when a new value
			// is created.
			if (_userVariableValue == null)
			{
				ProjectVariableValue projectVariableValue = CurrentUserValue();
				if (projectVariableValue == null)
				{
					ProjectVariableValues projectVariableValues = this.Root().Factory.CreateProjectVariableValues(null, IsReadOnly);
					// The clause 0=1 matches no rows, so the collection starts empty and Add
					// creates the new value without loading existing ones.
					projectVariableValues.Init("0=1");
					ProjectVariableValue newprojectVariableValue = projectVariableValues.Add();
					// The new value is bound to the current user and to this variable and given
					// the content before Checkin.
					newprojectVariableValue.AuthorizationObject = this.Root().User();
					newprojectVariableValue.ProjectVariable = this;
					newprojectVariableValue.Content = content;
					// don't "bypass" checkin, we want to update project's 
					newprojectVariableValue.Checkin();
					// Cached, so later calls return this value without a query.
					_userVariableValue = newprojectVariableValue;
				}
			}
			return _userVariableValue;
		}

		/// <summary>Return the Current User or Group variable Value.</summary>
		public ProjectVariableValue CurrentUserValue()
		{
			// Without an ID there is nothing to query, and the cache is cleared below.
			if (Identification() != Guid.Empty)
			{
				// Reuse the cache:
				if (_userVariableValue != null && _userVariableValue.IsValid)
				{
					return _userVariableValue;
				}
				// Loads values whose IDProjectVariable is this ID and whose IDUser is the current
				// user's ID, both upper-cased. When several match, only the first is used and
				// cached.
				ProjectVariableValues projectVariableValues = this.Root().Factory.CreateProjectVariableValues(null, IsReadOnly);
				string wc = DataObjectBase.WC_PREFIX + "IDProjectVariable = '" + Identification().ToString().ToUpper() + "' AND (" + DataObjectBase.WC_PREFIX + "IDUser = '" + this.Root().User().ID.ToString().ToUpper() + "')";
				projectVariableValues.Init(wc);
				if (projectVariableValues.Count > 0)
				{
					ProjectVariableValue projectVariableValue = projectVariableValues[0];
					_userVariableValue = projectVariableValue;
					return _userVariableValue;
				}
			}
			// Reached on an empty ID or when nothing matches; clearing the cache makes the next
			// call query again.
			_userVariableValue = null;
			return _userVariableValue;
		}

		/// <summary>Return the User's variable Value.</summary>
		public ProjectVariableValue UserValue(Guid authorizationObjectID)
		{
			// Unlike CurrentUserValue, this does no caching and accepts any authorization ID;
			// Guid.Empty returns null without a query.
			if (authorizationObjectID != Guid.Empty)
			{
				ProjectVariableValues projectVariableValues = this.Root().Factory.CreateProjectVariableValues(null, IsReadOnly);
				string wc = DataObjectBase.WC_PREFIX + "IDProjectVariable = '" + Identification().ToString().ToUpper() + "' AND (" + DataObjectBase.WC_PREFIX + "IDUser = '" + authorizationObjectID.ToString().ToUpper() + "')";
				projectVariableValues.Init(wc);
				if (projectVariableValues.Count > 0)
				{
					ProjectVariableValue projectVariableValue = projectVariableValues[0];
					return projectVariableValue;
				}
			}

			return null;
		}

		/// <summary> Return a correctly initialized collection of ProjectVariableRoleValue. </summary>
		public ProjectVariableRoleValues SelectProjectVariableRoleValues(SelectionFilters filters)
		{
			// A null filter, or one whose text is empty, returns the lazily loaded child
			// collection itself. Any other filter gives a new collection with no parent, whose
			// clause ANDs the variable ID with the filter in parentheses: filter text X gives
			// ...IDProjectVariable='<ID>' AND (X).
			string wcFilter = string.Empty;
			if (filters != null)
				wcFilter = filters.ToString();
			if (wcFilter.Length <= 0)
				return this.ProjectVariableRoleValues;
			// We will have to refresh the child collections
			ProjectVariableRoleValues collNew = this.Root().Factory.CreateProjectVariableRoleValues(null, false);
            collNew.Init(DataObjectBase.WC_PREFIX + "IDProjectVariable='" + Identification().ToString().ToUpper() + "'" + " AND (" + wcFilter + ")");
			return collNew;
		}

		/// <summary>Return the current ProjectVariableRoleValue apply to the role Everyone, use for global not a specific user. </summary>
		public ProjectVariableRoleValue CurrentGlobalValue()
		{
			// The global value is a role value whose IDRole is the empty-GUID string or null. The
			// first match is returned; null comes back when nothing matches or this object has no
			// ID.
			if (Identification() != Guid.Empty)
			{
				ProjectVariableRoleValues projectVariableRoleValues = this.Root().Factory.CreateProjectVariableRoleValues(null, IsReadOnly);
				string wc = DataObjectBase.WC_PREFIX + "IDProjectVariable = '" + Identification().ToString().ToUpper() + "' AND (" + DataObjectBase.WC_PREFIX + "IDRole = '" + Guid.Empty.ToString().ToUpper() + "' or " + DataObjectBase.WC_PREFIX + "IDRole is null)";
				projectVariableRoleValues.Init(wc);
				if (projectVariableRoleValues.Count > 0)
				{
					ProjectVariableRoleValue projectVariableRoleValue = projectVariableRoleValues[0];
					return projectVariableRoleValue;
				}
			}

			return null;
		}

		/// <summary>Return the variable Value of the current user's preferred role in the report catalog.</summary>
		public ProjectVariableRoleValue CurrentReportingPreferredRoleValue(Reporting reportCatalog)
		{
			if (Identification() != Guid.Empty && reportCatalog != null)
			{
				// Returns null when this object has no ID, no catalog is given, the current user
				// has no preferred role in it, or no value exists for that role.
				ReportingRole preferredrole = reportCatalog.GetPreferredRole(this.Root().User());
				if (preferredrole != null)
				{
					ProjectVariableRoleValues projectVariableRoleValues = this.Root().Factory.CreateProjectVariableRoleValues(null, IsReadOnly);
					string wc = DataObjectBase.WC_PREFIX + "IDProjectVariable = '" + Identification().ToString().ToUpper() + "' AND (" + DataObjectBase.WC_PREFIX + "IDRole = '" + preferredrole.ID.ToString().ToUpper() + "')";
					projectVariableRoleValues.Init(wc);
					if (projectVariableRoleValues.Count > 0)
					{
						ProjectVariableRoleValue projectVariableRoleValue = projectVariableRoleValues[0];
						return projectVariableRoleValue;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The order of inheritance is the current user's own value, then the value for the user's
		/// preferred role in reportCatalog, then the global role value. The result is a
		/// ProjectVariableValue, a ProjectVariableRoleValue or null, so callers must check its
		/// type. A null catalog skips the middle step, and each call also refreshes the cached user
		/// value through CurrentUserValue.
		/// </summary>
		public object GetInheritedValue(Reporting reportCatalog)
		{
			object value = null;
			ProjectVariableValue uservalue = CurrentUserValue();
			if (uservalue != null)
				value = uservalue;
			else
			{
				ProjectVariableRoleValue reportValue = CurrentReportingPreferredRoleValue(reportCatalog);
				if (reportValue != null)
					value = reportValue;
				else
				{
					ProjectVariableRoleValue roleValue = CurrentGlobalValue();
					if (roleValue != null)
						value = roleValue;
				}
			}
			return value;
		}

		#endregion // Public Methods

	}

}
