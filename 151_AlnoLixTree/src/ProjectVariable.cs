/*
 * Represents one project variable row and resolves which value applies for the current user.
 * RefreshMember copies a data row into the fields and UpdateMember writes them back by column
 * name, with an empty content Guid mapped to a database null in both directions. Getters call
 * OnAccess, and setters go through CanChange and SetChanged. Related objects are reached through
 * Root: the project and the content by cache lookup with a filtered query as fallback, and the
 * role and user values through factory-built collections filtered on this variable's ID.
 * GetInheritedValue prefers the user's own value, then the preferred reporting role's value, then
 * the global one.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ProjectVariable : DataObjectBase
    {
        /// <summary>
        /// The MEMBER names are the column names shared by DataMembers, RefreshMember and
        /// UpdateMember, so a renamed column needs its constant changed for all three to keep
        /// working.
        /// </summary>
        internal const string CLASSNAME = "ProjectVariable";
		internal const string OBJECT_TYPE = "ProjectVariable";
		internal const bool OBJECTGROUP_SSO = false;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECT = "IDProject";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_OLDNAME = "OldName";
        internal const string MEMBER_PERSISTENCY = "Persistency";
        internal const string MEMBER_IDPROJECTCONTENT = "IDProjectContent";
        internal const string MEMBER_PROJECTCONTENTSTATE = "ProjectContentState";

        private Guid m_ID;
        private Guid m_IDProject;
        /// <summary>
        /// Starts as, and is reset by Clear to, the empty string rather than null.
        /// </summary>
        private string m_Name = string.Empty;
        private string m_Description;
        private string m_OldName;
        private int m_Persistency;
        /// <summary>
        /// Guid.Empty means no content: UpdateMember writes it as DBNull, and RefreshMember reads
        /// DBNull back as Guid.Empty.
        /// </summary>
        private Guid m_IDProjectContent;
        private int m_ProjectContentState;
        /// <summary>
        /// Child collections are created on the first read of their properties and dropped by
        /// Clear.
        /// </summary>
        private ProjectVariableRoleValues m_ProjectVariableRoleValues;
        private ProjectVariableValues m_ProjectVariableValues;
        /// <summary>
        /// Cached value of this variable for the current user, filled by CurrentUserValue or
        /// CreateVariableValue and reused while IsValid holds.
        /// </summary>
        private ProjectVariableValue m_UserVariableValue;

        /// <summary>
        /// Public static accessors expose the internal column-name constants to code outside the
        /// assembly.
        /// </summary>
        public static string Property_ID
        {
            get {return MEMBER_ID; }
        }

        public static string Property_IDProject
        {
            get {return MEMBER_IDPROJECT; }
        }

        public static string Property_Name
        {
            get {return MEMBER_NAME; }
        }

        public static string Property_Description
        {
            get {return MEMBER_DESCRIPTION; }
        }

        public static string Property_OldName
        {
            get {return MEMBER_OLDNAME; }
        }

        public static string Property_Persistency
        {
            get {return MEMBER_PERSISTENCY; }
        }

        public static string Property_IDProjectContent
        {
            get {return MEMBER_IDPROJECTCONTENT; }
        }

        public static string Property_ProjectContentState
        {
            get {return MEMBER_PROJECTCONTENTSTATE; }
        }

		/// <summary>
		/// Returns a new StringCollection on each call with all eight column names; UpdateMember
		/// locates columns by name, so the order here does not decide where values land.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection strs = new StringCollection
			{
				ProjectVariable.MEMBER_ID,
				ProjectVariable.MEMBER_IDPROJECT,
				ProjectVariable.MEMBER_NAME,
				ProjectVariable.MEMBER_DESCRIPTION,
				ProjectVariable.MEMBER_OLDNAME,
				ProjectVariable.MEMBER_PERSISTENCY,
				ProjectVariable.MEMBER_IDPROJECTCONTENT,
				ProjectVariable.MEMBER_PROJECTCONTENTSTATE
			};
			return strs;
		}

		protected internal ProjectVariable(DataCollectionBase Parent, Boolean ReadOnly) : 
			base(Parent, ReadOnly)
		{
		}

		public override Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return ProjectVariable.MEMBER_ID;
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
		/// Calls base.OnAccess before returning the name, as the property getters do.
		/// </summary>
		public override string IdentificationName()
		{
			base.OnAccess();
			return m_Name;
		}

		/// <summary>
		/// The instance and static forms both return the same literal that OBJECT_TYPE and
		/// CLASSNAME hold.
		/// </summary>
		public override string ObjectType()
		{
			return "ProjectVariable";
		}

		public static string ObjectName()
		{
			return "ProjectVariable";
		}

		/// <summary>
		/// Skips everything while the ID is empty. Otherwise it forces a refresh only of child
		/// collections that already exist, since collections not yet created are queried fresh when
		/// their property is first read.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty)
			{
				return;
			}
			if (m_ProjectVariableRoleValues != null)
			{
				m_ProjectVariableRoleValues.ForceRefresh();
			}
			if (m_ProjectVariableValues != null)
			{
				m_ProjectVariableValues.ForceRefresh();
			}
		}

		protected override bool MakeNameUnique()
		{
			return true;
		}

		/// <summary>
		/// After base.Clear the fields return to their initial values; nulling the two child
		/// collections makes their properties build and query new ones on the next read.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProject = Guid.Empty;
            m_Name = string.Empty;
			m_Description = null;
			m_OldName = null;
			m_Persistency = 0;
			m_IDProjectContent = Guid.Empty;
			m_ProjectContentState = 0;
			m_ProjectVariableRoleValues = null;
			m_ProjectVariableValues = null;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Guid columns are converted from their string form by DWConvertion.ToGuid. Name is cast
		/// directly and Persistency and ProjectContentState go through Convert.ToInt32, so a DBNull
		/// in any of these three throws InvalidCastException; Description, OldName and
		/// IDProjectContent accept DBNull and become null or Guid.Empty.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[ProjectVariable.MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[ProjectVariable.MEMBER_IDPROJECT].ToString());
			m_Name = (string)dr[ProjectVariable.MEMBER_NAME];
			if (!(dr[ProjectVariable.MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description = (string)dr[ProjectVariable.MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			if (!(dr[ProjectVariable.MEMBER_OLDNAME] is DBNull))
			{
				m_OldName = (string)dr[ProjectVariable.MEMBER_OLDNAME];
			}
			else
			{
				m_OldName = null;
			}
			m_Persistency = Convert.ToInt32(dr[ProjectVariable.MEMBER_PERSISTENCY]);
			if (!(dr[ProjectVariable.MEMBER_IDPROJECTCONTENT] is DBNull))
			{
				m_IDProjectContent = DWConvertion.ToGuid(dr[ProjectVariable.MEMBER_IDPROJECTCONTENT].ToString());
			}
			else
			{
				m_IDProjectContent = Guid.Empty;
			}
			m_ProjectContentState = Convert.ToInt32(dr[ProjectVariable.MEMBER_PROJECTCONTENTSTATE]);
		}

		/// <summary>
		/// Each value goes to the slot of its column, found by name with
		/// DataColumnCollection.IndexOf; a column missing from dt gives -1, and the assignment then
		/// throws IndexOutOfRangeException. An empty content Guid is written as DBNull.Value, the
		/// reverse of RefreshMember.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(ProjectVariable.MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(ProjectVariable.MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(ProjectVariable.MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(ProjectVariable.MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(ProjectVariable.MEMBER_OLDNAME)] = m_OldName;
			arr[dt.Columns.IndexOf(ProjectVariable.MEMBER_PERSISTENCY)] = m_Persistency;
			if (m_IDProjectContent == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(ProjectVariable.MEMBER_IDPROJECTCONTENT)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(ProjectVariable.MEMBER_IDPROJECTCONTENT)] = m_IDProjectContent;
			}
			arr[dt.Columns.IndexOf(ProjectVariable.MEMBER_PROJECTCONTENTSTATE)] = m_ProjectContentState;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, Boolean refresh)
		{
			Boolean isValid = IsValid;
		}

		/// <summary>
		/// Does nothing for this object's own fields; with recursive set, it passes the call to
		/// whichever child collections already exist.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				if (m_ProjectVariableRoleValues != null)
				{
					m_ProjectVariableRoleValues.UnloadLazyProperties(recursive);
				}
				if (m_ProjectVariableValues != null)
				{
					m_ProjectVariableValues.UnloadLazyProperties(recursive);
				}
			}
		}

		/// <summary>
		/// An invalid object reports success without saving anything. Otherwise the variable itself
		/// is saved first, only when it is checked out or new, and then each existing child
		/// collection in turn; the first failure returns false and the remaining collections are
		/// not updated.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if ((IsCheckedout || IsNew) && !Update(throwException))
				{
					return false;
				}
				if (recursive && m_ProjectVariableRoleValues != null && !m_ProjectVariableRoleValues.UpdateChilds(recursive, throwException))
				{
					return false;
				}
				if (recursive && m_ProjectVariableValues != null && !m_ProjectVariableValues.UpdateChilds(recursive, throwException))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Reads m_ID without calling OnAccess.
		/// </summary>
		public Guid ID
		{
			get { return m_ID; }
		}

        public ProjectVariables Parent
        {
            get
            {
                OnAccess();
                return (ProjectVariables)m_Parent;
            }
        }

        /// <summary>
        /// Builds a new history collection through the factory on every read; nothing is cached, so
        /// each access repeats whatever work the factory does.
        /// </summary>
        public ProjectVariableHistories History
        {
            get
            {
                ProjectVariableHistories projectVariableHistory = Root().Factory.CreateProjectVariableHistories(Root(), this);
                return projectVariableHistory;
            }
        }

        public Guid IDProject
        {
            get
            {
                OnAccess();
                return m_IDProject;
            }
            // Pattern shared by every setter: OnAccess runs first only when Root allows setters to
            // refresh members, the value is stored only if CanChange(true) agrees, and SetChanged
            // then marks the object modified; otherwise the assignment is ignored here.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_IDProject = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns null for an empty IDProject. Otherwise the Root cache is asked first; when it
        /// holds nothing, or an object of another type, under that ID, a Projects collection
        /// filtered on the ID is loaded and indexed by the Guid.
        /// </summary>
        public Project Project
        {
            get
            {
                if (m_IDProject != Guid.Empty)
                {
                    ITreeBase item = Root().Cache.GetObject(m_IDProject);
                    if (item is Project)
                    {
                        return (Project)item;
                    }
                    else
                    {
                        Projects coll = Root().Factory.CreateProjects(null, IsReadOnly);
                        string where = WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'";
                        coll.Init(where);
                        return coll[m_IDProject];
                    }
                }
                else
                    return null;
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

        public string OldName
        {
            get
            {
                OnAccess();
                return m_OldName;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_OldName = value;
                    SetChanged();
                }
            }
        }

        public int Persistency
        {
            get
            {
                OnAccess();
                return m_Persistency;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Persistency = value;
                    SetChanged();
                }
            }
        }

        // Don't change vlaue directly, you should use ProjectContent property inorder to set it correctly.
		public Guid ProjectContentID
		{
			get {return m_IDProjectContent;}
			internal set { m_IDProjectContent = value; }
		}

        /// <summary>
        /// Resolves the content the same way Project resolves the project, but calls OnAccess
        /// first.
        /// </summary>
        public ProjectContent ProjectContent
        {
            get
            {
                OnAccess();
                if (m_IDProjectContent != Guid.Empty)
                {
                    ITreeBase item = Root().Cache.GetObject(m_IDProjectContent);
                    if (item is ProjectContent)
                    {
                        return (ProjectContent)item;
                    }
                    else
                    {
                        ProjectContents coll = Root().Factory.CreateProjectContents(null, IsReadOnly);
                        string where = WC_PREFIX + "ID='" + m_IDProjectContent.ToString().ToUpper() + "'";
                        coll.Init(where);
                        return coll[m_IDProjectContent];
                    }
                }
                else
                    return null;
            }
            // Only content from the same Root is linked. A content object from another Root clears
            // the ID to Guid.Empty just as null does, and SetChanged runs in every case once
            // CanChange passes.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                            m_IDProjectContent = value.Identification();
                        else
                            m_IDProjectContent = Guid.Empty;
                    }
                    else
                        m_IDProjectContent = Guid.Empty;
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
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_ProjectContentState = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Created once, on the first read with a non-empty identification, filtered on
        /// IDProjectVariable with the upper-case ID, with this object's IsReadOnly passed to the
        /// factory; while the identification is empty it returns null.
        /// </summary>
        public ProjectVariableRoleValues ProjectVariableRoleValues
		{
			get
			{
				if(m_ProjectVariableRoleValues == null && this.Identification() != Guid.Empty)
				{
					m_ProjectVariableRoleValues = Root().Factory.CreateProjectVariableRoleValues(this, IsReadOnly);
					string where = WC_PREFIX + "IDProjectVariable='" + this.Identification().ToString().ToUpper() + "'";
					m_ProjectVariableRoleValues.Init(where, !IsNew);
				}
				return m_ProjectVariableRoleValues;
			}
		}

		/// <summary>
		/// Same lazy pattern as ProjectVariableRoleValues, applied to the plain value collection.
		/// </summary>
		public ProjectVariableValues ProjectVariableValues
		{
			get
			{
				if(m_ProjectVariableValues == null && this.Identification() != Guid.Empty)
				{
					m_ProjectVariableValues = Root().Factory.CreateProjectVariableValues(this, IsReadOnly);
					string where = WC_PREFIX + "IDProjectVariable='" + this.Identification().ToString().ToUpper() + "'";
					m_ProjectVariableValues.Init(where, !IsNew);
				}
				return m_ProjectVariableValues;
			}
		}

        /// <summary>
        /// Goes straight to the data layer with the upper-case ID and neither reads nor fills
        /// m_UserVariableValue.
        /// </summary>
        public string CurrentUserValueContent()
        {
            return this.Root().Data.GetProjectVariable(Identification().ToString().ToUpper());
        }

        /// <summary>
        /// Creates the current user's value only when none exists. A cached valid value, or one
        /// that CurrentUserValue finds, is returned unchanged without applying content; e.g. if the
        /// user already has a value, CreateVariableValue("B") returns that value as it was. A new
        /// value is added to a collection initialised with the where clause "0=1", which matches no
        /// rows, and is then linked to this variable and the user, checked in and cached.
        /// </summary>
        public ProjectVariableValue CreateVariableValue(string content)
        {
            if (m_UserVariableValue == null || !m_UserVariableValue.IsValid)
            {
                // CurrentUserValue also refreshes m_UserVariableValue, so a value it finds is what
                // the final return hands back.
                ProjectVariableValue value = CurrentUserValue();
                if (value == null)
                {
                    ProjectVariableValues ProjectVariableValues = Root().Factory.CreateProjectVariableValues(null, IsReadOnly);
                    string where = "0=1";
                    ProjectVariableValues.Init(where);
                    ProjectVariableValue PVV = ProjectVariableValues.Add();
                    PVV.AuthorizationObject = this.Root().User();
                    PVV.ProjectVariable = this;
                    PVV.Content = content;
                    PVV.Checkin();
                    m_UserVariableValue = PVV;
                }
            }
            return m_UserVariableValue;
        }

        /// <summary>
        /// Returns the cached value while it is still valid; otherwise it queries values for this
        /// variable and the current user's ID and caches the first row. An empty identification or
        /// an empty result resets the cache to null and returns null.
        /// </summary>
        public ProjectVariableValue CurrentUserValue()
        {
            if (this.Identification() != Guid.Empty)
            {
                if (m_UserVariableValue != null && m_UserVariableValue.IsValid)
                {
                    return m_UserVariableValue;
                }
                else
                {
                    string wc_idpv = "IDProjectVariable";
                    string wc_idu = "IDUser";
                    ProjectVariableValues ProjectVariableValues = Root().Factory.CreateProjectVariableValues(null, IsReadOnly);
                    string where = DataObjectBase.WC_PREFIX + wc_idpv + " = '" + this.Identification().ToString().ToUpper() +
                                   "' AND (" + DataObjectBase.WC_PREFIX + wc_idu + " = '" + this.Root().User().ID.ToString().ToUpper() + "')";
                    ProjectVariableValues.Init(where);
                    if (ProjectVariableValues.Count > 0)
                    {

                        ProjectVariableValue item = ProjectVariableValues[0];
                        m_UserVariableValue = item;
                        return m_UserVariableValue;
                    }
                }
            }
            m_UserVariableValue = null;
            return m_UserVariableValue;
        }

        /// <summary>
        /// Same query as CurrentUserValue for any authorization object ID, but without caching;
        /// Guid.Empty returns null without running a query.
        /// </summary>
        public ProjectVariableValue UserValue(Guid authorizationObjectID)
        {
            if (authorizationObjectID != Guid.Empty)
            {
                string wc_idpv = "IDProjectVariable";
                string wc_idu = "IDUser";
                ProjectVariableValues ProjectVariableValues = Root().Factory.CreateProjectVariableValues(null, IsReadOnly);
                string where = DataObjectBase.WC_PREFIX + wc_idpv + " = '" + this.Identification().ToString().ToUpper() +
                               "' AND (" + DataObjectBase.WC_PREFIX + wc_idu + " = '" + authorizationObjectID.ToString().ToUpper() + "')";
                ProjectVariableValues.Init(where);
                if (ProjectVariableValues.Count > 0)
                {
                    ProjectVariableValue item = ProjectVariableValues[0];
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// A null filter set, or one that renders as an empty string, falls back to the lazily
        /// cached ProjectVariableRoleValues. Otherwise a new collection is built with the rendered
        /// filters wrapped in parentheses after the variable condition, so an OR inside the filters
        /// cannot widen the match beyond this variable. This collection is created with false where
        /// the other calls pass IsReadOnly.
        /// </summary>
        public ProjectVariableRoleValues SelectProjectVariableRoleValues(SelectionFilters filters)
        {
            string filtersString = string.Empty;
            if (filters != null)
            {
                filtersString = filters.ToString();
            }
            if (filtersString.Length > 0)
            {
                ProjectVariableRoleValues ProjectVariableRolesValues = Root().Factory.CreateProjectVariableRoleValues(null, false);
                string Where =WC_PREFIX + "IDProjectVariable='" + this.Identification().ToString().ToUpper() + "'";
                ProjectVariableRolesValues.Init(Where + " AND (" + filtersString + ")");
                return ProjectVariableRolesValues;
            }
            else
                return this.ProjectVariableRoleValues;
        }

        /// <summary>
        /// The global value is the role value whose IDRole is either the upper-case empty Guid or
        /// null; the first matching row is returned, and the result is null if none matches or this
        /// variable has no identification.
        /// </summary>
        public ProjectVariableRoleValue CurrentGlobalValue()
        {
            if (this.Identification() != Guid.Empty)
            {
                ProjectVariableRoleValues ProjectVariableValues = Root().Factory.CreateProjectVariableRoleValues(null, IsReadOnly);
                string where = DataObjectBase.WC_PREFIX + "IDProjectVariable = '" + this.Identification().ToString().ToUpper() +
                               "' AND (" + DataObjectBase.WC_PREFIX + "IDRole = '" + Guid.Empty.ToString().ToUpper() + "' or " + DataObjectBase.WC_PREFIX + "IDRole is null)";
                ProjectVariableValues.Init(where);
                if (ProjectVariableValues.Count > 0)
                {
                    ProjectVariableRoleValue item = ProjectVariableValues[0];
                    return item;
                }
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Needs both a saved variable and a catalog. The catalog picks the current user's
        /// preferred role, and without one the result is null; only an exact IDRole match counts,
        /// with no fallback to the global value here.
        /// </summary>
        public ProjectVariableRoleValue CurrentReportingPreferredRoleValue(Reporting ReportCatalog)
        {
            if (this.Identification() != Guid.Empty && ReportCatalog != null)
            {
                ReportingRole role = ReportCatalog.GetPreferredRole(this.Root().User());
                if (role != null)
                {
                    ProjectVariableRoleValues ProjectVariableValues = Root().Factory.CreateProjectVariableRoleValues(null, IsReadOnly);
                    string where = DataObjectBase.WC_PREFIX + "IDProjectVariable = '" + this.Identification().ToString().ToUpper() +
                                   "' AND (" + DataObjectBase.WC_PREFIX + "IDRole = '" + role.ID.ToString().ToUpper() + "')";
                    ProjectVariableValues.Init(where);
                    if (ProjectVariableValues.Count > 0)
                    {
                        ProjectVariableRoleValue item = ProjectVariableValues[0];
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Resolution order is the user value, then the preferred reporting role value, then the
        /// global value, and the first non-null wins. The result is typed object because it can be
        /// a ProjectVariableValue, a ProjectVariableRoleValue or null, so callers must check its
        /// type; a null catalog skips the role step.
        /// </summary>
        public object GetInheritedValue(Reporting ReportCatalog)
        {
            object Value = null;
            ProjectVariableValue userValue = this.CurrentUserValue();
            if (userValue != null)
            {
                Value = userValue;
            }
            else
            {
                ProjectVariableRoleValue reportValue = this.CurrentReportingPreferredRoleValue(ReportCatalog);
                if (reportValue != null)
                {
                    Value = reportValue;
                }
                else
                {
                    ProjectVariableRoleValue globalValue = this.CurrentGlobalValue();
                    if (globalValue != null)
                    {
                        Value = globalValue;
                    }
                }
            }
            return Value;
        }
    }

}
