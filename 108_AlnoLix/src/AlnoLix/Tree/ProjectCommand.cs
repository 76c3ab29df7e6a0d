/*
 * Represents one project command row: an ID, its project, name, description, a command text and
 * two data source links. RefreshMember copies the plain columns in, and UpdateMember writes them
 * back. CommandStatement is lazy: LoadLazy fills it on demand, and FreeUnchangedLazyProperties
 * drops it again when unedited. Two flag fields track whether that text is loaded and whether it
 * was edited. Project and the data source getters resolve IDs through the root cache first, then
 * through a filtered collection query.
 */
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Session;
using AlnoLix.Tree.OracleProvider;

using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

using AlnoLix.Tree;

namespace AlnoLix.Tree
{
	public class ProjectCommand : DataObjectBase
	{
		#region CLASSNAMEs

		/// <summary>
		/// CLASSNAME is returned by ObjectType, OBJECT_TYPE by ObjectName, and OBJECTGROUP_SSO by
		/// IsSsoMember.
		/// </summary>
		internal const string CLASSNAME = "ProjectCommand";
		internal const string OBJECT_TYPE = "ProjectCommand";
		internal const bool OBJECTGROUP_SSO = false;

		#endregion

		#region MEMBERs

		/// <summary>
		/// These MEMBER_ names are the DataRow column names used when reading and writing; the
		/// static Property_ getters expose the same strings to outside callers.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_COMMANDSTATEMENT = "CommandStatement";
		internal const string MEMBER_HASRESULT = "HasResult";
		internal const string MEMBER_IDSOURCEDATABASEPROVIDER = "IDSourceDatabaseProvider";
		internal const string MEMBER_IDTARGETDATABASEPROVIDER = "IDTargetDatabaseProvider";
		private global::ZalneZa.Common.ObjectId _id;
		private Guid m_ID;
		private Guid m_IDProject;
		private String m_Description;
		private String m_CommandStatement;
		/// <summary>
		/// True once m_CommandStatement holds loaded or assigned text; false means the text has not
		/// been fetched or was freed.
		/// </summary>
		private bool m_Lazy_CommandStatement;
        /// <summary>
        /// True from a CommandStatement assignment until UpdateMemberFinished or a lazy reload
        /// clears it; while true, FreeUnchangedLazyProperties keeps the text.
        /// </summary>
        private bool m_Changed_CommandStatement;
		private bool m_HasResult;
		private Guid m_IDSourceDatabaseProvider;
		private Guid m_IDTargetDatabaseProvider;

        public static String Property_ID
        {
            get { return ProjectCommand.MEMBER_ID; }
        }
        public static String Property_IDProject
        {
            get { return ProjectCommand.MEMBER_IDPROJECT; }
        }
        public static String Property_Name
        {
            get { return ProjectCommand.MEMBER_NAME; }
        }
        public static String Property_Description
        {
            get { return ProjectCommand.MEMBER_DESCRIPTION; }
        }
        public static String Property_CommandStatement
        {
            get { return ProjectCommand.MEMBER_COMMANDSTATEMENT; }
        }
        public static String Property_HasResult
        {
            get { return ProjectCommand.MEMBER_HASRESULT; }
        }
        public static String Property_IDSourceDatabaseProvider
        {
            get { return ProjectCommand.MEMBER_IDSOURCEDATABASEPROVIDER; }
        }
        public static String Property_IDTargetDatabaseProvider
        {
            get { return ProjectCommand.MEMBER_IDTARGETDATABASEPROVIDER; }
        }
		#endregion

		internal override StringCollection DataMembers()
		{
			// CommandStatement is listed with the other columns even though RefreshMember skips
			// it; only LoadLazy fills it.
			return new System.Collections.Specialized.StringCollection() { MEMBER_ID,MEMBER_IDPROJECT,ProjectCommand.MEMBER_NAME,MEMBER_DESCRIPTION,MEMBER_COMMANDSTATEMENT,MEMBER_HASRESULT,MEMBER_IDSOURCEDATABASEPROVIDER,MEMBER_IDTARGETDATABASEPROVIDER};
		}

		#region private variables

		/// <summary>
		/// Starts as an empty string, and Clear resets it to empty, so a new or cleared object
		/// reports an empty name.
		/// </summary>
		private string m_Name = "";

		#endregion

		protected internal ProjectCommand(DataCollectionBase<ProjectCommand> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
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

		internal override String IdentificationColumn()
		{
			return ProjectCommand.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Calls OnAccess before returning the name, unlike Identification and ID, which return
		/// m_ID directly.
		/// </summary>
		public override String IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		public override string ObjectType()
		{
			return CLASSNAME;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

        #region RefreshCollections
        protected override void RefreshCollections()
        {
        }
        #endregion RefreshCollections

        #region MakeNameUnique
        protected override bool MakeNameUnique()
        {
            return false;
        }
        #endregion MakeNameUnique

        protected internal override void Clear()
        {
			// Resets every field except m_ID, including both lazy flags, so CommandStatement
			// counts as not loaded afterwards.
			base.Clear();
			m_IDProject = Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_CommandStatement = null;
			m_Lazy_CommandStatement = false;
			m_Changed_CommandStatement = false;
			m_HasResult = false;
			m_IDSourceDatabaseProvider = Guid.Empty;
			m_IDTargetDatabaseProvider = Guid.Empty;
		}

		internal override bool SupportLazyLoading()
		{
			return true;
		}

        #region RefreshMember
        internal override void RefreshMember(DataRow dr)
        {
			// Reads every column except CommandStatement, which is left to LoadLazy. ID, IDProject
			// and Name have no DBNull check and must be present; the two provider links fall back
			// to Guid.Empty when null.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			m_Name = (System.String)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
			{
				m_Description = (System.String)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			m_HasResult = DWConvertion.ToBoolean(dr[MEMBER_HASRESULT]);
			if (!(dr[MEMBER_IDSOURCEDATABASEPROVIDER] is System.DBNull))
			{
				m_IDSourceDatabaseProvider = DWConvertion.ToGuid(dr[MEMBER_IDSOURCEDATABASEPROVIDER].ToString());
			}
			else
			{
				m_IDSourceDatabaseProvider = Guid.Empty;
			}
			if (!(dr[MEMBER_IDTARGETDATABASEPROVIDER] is System.DBNull))
			{
				m_IDTargetDatabaseProvider = DWConvertion.ToGuid(dr[MEMBER_IDTARGETDATABASEPROVIDER].ToString());
			}
			else
			{
				m_IDTargetDatabaseProvider = Guid.Empty;
			}
		}
		#endregion


        #region UpdateMember
        protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
            // Lazy text is loaded before writing so the CommandStatement column gets real text
            // rather than a null left by lazy loading. Empty provider IDs are written as DBNull,
            // the reverse of RefreshMember, so Guid.Empty round-trips as a database null.
            if (!LazyLoaded())
            {
                LoadLazyProperties(true);
            }

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_COMMANDSTATEMENT)] = m_CommandStatement;
			arr[dt.Columns.IndexOf(MEMBER_HASRESULT)] = m_HasResult;
			if (m_IDSourceDatabaseProvider == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDSOURCEDATABASEPROVIDER)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDSOURCEDATABASEPROVIDER)] = m_IDSourceDatabaseProvider;
			}
			if (m_IDTargetDatabaseProvider == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDTARGETDATABASEPROVIDER)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDTARGETDATABASEPROVIDER)] = m_IDTargetDatabaseProvider;
			}
		}
		#endregion

		protected override void UpdateMemberFinished()
		{
            // Once the row has been written, the edited text counts as saved, so
            // FreeUnchangedLazyProperties may drop it again.
            m_Changed_CommandStatement = false;
        }

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
				// Loads when the text is not yet loaded or when refresh is true. With refresh
				// false and the text already loaded, the current value stays, edited or not.
				// Nothing loads while the object is invalid.
				if (!m_Lazy_CommandStatement || (m_Lazy_CommandStatement && refresh != false))
				{
					if (!(dr[MEMBER_COMMANDSTATEMENT] is System.DBNull))
					{
						m_CommandStatement = (System.String)dr[MEMBER_COMMANDSTATEMENT];
					}
					else
					{
						m_CommandStatement = null;
					}
                    m_Lazy_CommandStatement = true;
                    m_Changed_CommandStatement = false;
				}
			}
		}
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
			// Only loaded, unedited text is dropped; edited text stays until UpdateMemberFinished
			// clears the change flag.
			if (m_Lazy_CommandStatement && !m_Changed_CommandStatement)
			{
				m_Lazy_CommandStatement = false;
				m_CommandStatement = null;
			}
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // With no child collections, this only saves the object itself, and only when it is
            // checked out or new. A failed Update returns false; every other path returns true.
            if (IsValid)
            {
				if (this.IsCheckedout || this.IsNew)
				{
					if (!this.Update(throwException))
					{
						return false;
					}
				}
            }
            return true;
        }

		public Guid ID
        {
            get
            {
				return m_ID;
            }
        }

		public global::ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // The ObjectId is created once and reused, so it reflects m_ID as it was on first
                // read.
                return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID));
            }
        }
		
		/// <summary>
		/// get PROJECTCOMMANDHISTORies...
		/// </summary>
		public ProjectCommandHistories History
		{
			get
			{
				// The factory is asked for a history collection on every read; nothing is cached
				// here.
				ProjectCommandHistories list = this.Root().Factory.CreateProjectCommandHistories(this.Root(), this);  
				return list;            
			}
		}

		public Guid IDProject
		{
			get
			{
				OnAccess();
				return m_IDProject;
			}
			// Every setter here runs OnAccess only when the root allows setters to refresh
			// members. It stores the value and calls SetChanged only when CanChange(true) agrees.
			// This one also moves the command into the new project's ProjectCommands when that
			// differs from the current Parent, and logs the move.
			set
			{
				// not needed if set does not lead to refresh of the member...
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_IDProject = value;
					if (this.Project != null && !Parent.Equals(this.Project.ProjectCommands))
					{
						global::ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "ProjectCommand {0} is changing Parent to {1}", Identification(), this.Project.Identification());
						Parent = this.Project.ProjectCommands;
					}
					SetChanged();               
				}
			}
		}

		public Project Project
		{
			get
			{
                // Resolves the project from the root cache first. If the cache has no Project for
                // that ID, a Projects collection filtered on the upper-case ID text is loaded and
                // indexed by the ID. Guid.Empty yields null.
                if (m_IDProject != Guid.Empty)
                {
                    ITreeBase glDE = this.Root().Cache.GetObject(m_IDProject);
                    if (glDE is Project)
                    {
                        return (Project)glDE;   
                    }
                    else
                    {
                        Projects coll = this.Root().Factory.CreateProjects(null, this.IsReadOnly);
                        coll.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDProject.ToString().ToUpper() + "'");
                        return coll[m_IDProject];
                    }
                }
				return null;
			}
		}
		
		public String Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				// not needed if set does not lead to refresh of the member...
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
		
		public String Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				// not needed if set does not lead to refresh of the member...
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
		
		public String CommandStatement
		{
			get
			{
				OnAccess();
				// Text is fetched through LoadLazyProperties only when neither this field's flag
				// nor the object's LazyLoaded state shows it as loaded.
				if (!m_Lazy_CommandStatement && !this.LazyLoaded())
				{
					LoadLazyProperties(true);
				}
				return m_CommandStatement;
			}
			// Assigning text marks it both loaded and changed, so the getter does not fetch stored
			// text over it and FreeUnchangedLazyProperties keeps it.
			set
			{
				// not needed if set does not lead to refresh of the member...
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_CommandStatement = value;
                    m_Lazy_CommandStatement = true;
                    m_Changed_CommandStatement = true;
					SetChanged();               
				}
			}
		}
		
		public bool HasResult
		{
			get
			{
				OnAccess();
				return m_HasResult;
			}
			set
			{
				// not needed if set does not lead to refresh of the member...
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_HasResult = value;
					SetChanged();               
				}
			}
		}

		public Guid SourceDatabaseProviderID
		{
			get
			{
				return m_IDSourceDatabaseProvider;
			}
			// Stores the ID directly, skipping CanChange and SetChanged, so the object is not
			// marked changed.
			internal set
			{
				m_IDSourceDatabaseProvider = value;
			}
		}

		public ProjectDataSource SourceDatabaseProvider
		{
			get
			{
				OnAccess();
                // Resolved like Project: root cache first, then a ProjectDataSources query
                // filtered on the ID; Guid.Empty yields null.
                if (m_IDSourceDatabaseProvider != Guid.Empty)
                {
                    ITreeBase glDE = this.Root().Cache.GetObject(m_IDSourceDatabaseProvider);
                    if (glDE is ProjectDataSource)
                    {
                        return (ProjectDataSource)glDE;   
                    }
                    else
                    {
                        ProjectDataSources coll = this.Root().Factory.CreateProjectDataSources(null, this.IsReadOnly);
                        coll.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDSourceDatabaseProvider.ToString().ToUpper() + "'");
                        return coll[m_IDSourceDatabaseProvider];
                    }
                }
                return null;
			}
			// A null value also clears the link to Guid.Empty, and SetChanged runs whenever
			// CanChange passed. For example, assigning a data source loaded under another root
			// leaves SourceDatabaseProviderID as Guid.Empty.
			set
			{
				// not needed if set does not lead to refresh of the member...
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						// check if this and the value are on the same root, only than set the key member
						// otherwise..
						if (this.Root() == value.Root())
						{
							m_IDSourceDatabaseProvider = value.Identification();
						}
						else
						{
							m_IDSourceDatabaseProvider = Guid.Empty;
						}
					}
					else
					{
						m_IDSourceDatabaseProvider = Guid.Empty;
					}
					SetChanged();
				}
			}
		}
		
		public Guid TargetDatabaseProviderID
		{
			get
			{
				return m_IDTargetDatabaseProvider;
			}
			// Like the SourceDatabaseProviderID setter, it writes the field without CanChange or
			// SetChanged.
			internal set
			{
				m_IDTargetDatabaseProvider = value;
			}
		}

		public ProjectDataSource TargetDatabaseProvider
		{
			get
			{
				OnAccess();
                if (m_IDTargetDatabaseProvider != Guid.Empty)
                {
                    ITreeBase glDE = this.Root().Cache.GetObject(m_IDTargetDatabaseProvider);
                    if (glDE is ProjectDataSource)
                    {
                        return (ProjectDataSource)glDE;   
                    }
                    else
                    {
                        ProjectDataSources coll = this.Root().Factory.CreateProjectDataSources(null, this.IsReadOnly);
                        coll.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDTargetDatabaseProvider.ToString().ToUpper() + "'");
                        return coll[m_IDTargetDatabaseProvider];
                    }
                }
                return null;
			}
			// Same rule as SourceDatabaseProvider: the ID is kept only for a provider on this
			// root; otherwise the link becomes Guid.Empty.
			set
			{
				// not needed if set does not lead to refresh of the member...
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						// check if this and the value are on the same root, only than set the key member
						// otherwise..
						if (this.Root() == value.Root())
						{
							m_IDTargetDatabaseProvider = value.Identification();
						}
						else
						{
							m_IDTargetDatabaseProvider = Guid.Empty;
						}
					}
					else
					{
						m_IDTargetDatabaseProvider = Guid.Empty;
					}
					SetChanged();
				}
			}
		}
	}
}
