/*
 * Represents one stored project content connection. Its ten columns, named by the MEMBER_
 * constants and listed by DataMembers, are read into fields by RefreshMember and written back by
 * UpdateMember. Setters go through CanChange and SetChanged. XMLConfiguration is loaded lazily in
 * LoadLazy and can be dropped again while it is unchanged; all other columns are read at once.
 * Reference properties resolve a Guid from the root cache first and otherwise load a one-row
 * collection filtered on that ID. The widget template and connection setting child collections are
 * created on first read once an ID exists. RefreshCollections refreshes both together, and
 * UpdateWithChildCollections saves them after the object itself.
 */
using System;
using System.Collections.Specialized;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
using ZalneZa.Common.Application;
// ReSharper disable once CheckNamespace
namespace AlnoLix.Tree
{
    public class ProjectContentConnection : DataObjectBase
    {
        /// <summary>
        /// The class name and the object type are the same string; ObjectName returns the first and
        /// ObjectType the second.
        /// </summary>
        internal const string CLASSNAME = "ProjectContentConnection";
        internal const string OBJECT_TYPE = "ProjectContentConnection";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECT = "IDProject";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_IDCONTENTPROVIDER = "IDContentProvider";
        internal const string MEMBER_CONNECTIONTYPE = "ConnectionType";
        internal const string MEMBER_IDNAMEPROJECTSHAREDSTRING = "IDNameProjectSharedString";
        internal const string MEMBER_IDDESCPROJECTSHAREDSTRING = "IDDescProjectSharedString";
        internal const string MEMBER_IDICONPROJECTSHAREDMEDIUM = "IDIconProjectSharedMedium";
        internal const string MEMBER_XMLCONFIGURATION = "XMLConfiguration";
        internal const string MEMBER_IDXMLCONFIGURATIONDEFINITION = "IDXMLConfigurationDefinition";

        /// <summary>
        /// Built from m_ID on the first read of Oid and kept after that.
        /// </summary>
        private ObjectId _id;
        private System.Guid										m_ID;
        private System.Guid								 		m_IDProject;
		private System.Guid 									m_IDContentProvider;
		private System.Guid										m_IDNameProjectSharedString;
		private System.Guid										m_IDDescProjectSharedString;
		private System.Guid										m_IDIconProjectSharedMedium;
		/// <summary>
		/// The lazy flag is true while m_XMLConfiguration holds a loaded or assigned value. The
		/// changed flag is true while that value has unsaved edits, which stops
		/// FreeUnchangedLazyProperties from dropping it.
		/// </summary>
		private bool											m_Lazy_XMLConfiguration;
		private bool											m_Changed_XMLConfiguration;
		private System.Guid 									m_IDXMLConfigurationDefinition;
			
		/// <summary>
		/// Child collections stay null until first read through their properties, and Clear sets
		/// them back to null.
		/// </summary>
		private ProjectContentWidgetTemplates					m_ProjectContentWidgetTemplates;
		private ProjectContentConnectionSettings				m_ProjectContentConnectionSettings;


        #region PropertyNames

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

        public static string Property_IDContentProvider
        {
            get { return MEMBER_IDCONTENTPROVIDER; }
        }

        public static string Property_ConnectionType
        {
            get { return MEMBER_CONNECTIONTYPE; }
        }

        public static string Property_IDNameProjectSharedString
        {
            get { return MEMBER_IDNAMEPROJECTSHAREDSTRING; }
        }

        public static string Property_IDDescProjectSharedString
        {
            get { return MEMBER_IDDESCPROJECTSHAREDSTRING; }
        }

        public static string Property_IDIconProjectSharedMedium
        {
            get { return MEMBER_IDICONPROJECTSHAREDMEDIUM; }
        }

        public static string Property_XMLConfiguration
        {
            get { return MEMBER_XMLCONFIGURATION; }
        }

        public static string Property_IDXMLConfigurationDefinition
        {
            get { return MEMBER_IDXMLCONFIGURATIONDEFINITION; }
        }

        #endregion


        /// <summary>
        /// Lists the same columns that RefreshMember reads (except XMLConfiguration, which LoadLazy
        /// reads) and that UpdateMember writes.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new StringCollection{MEMBER_ID, MEMBER_IDPROJECT, MEMBER_NAME, MEMBER_IDCONTENTPROVIDER, MEMBER_CONNECTIONTYPE, MEMBER_IDNAMEPROJECTSHAREDSTRING, MEMBER_IDDESCPROJECTSHAREDSTRING, MEMBER_IDICONPROJECTSHAREDMEDIUM, MEMBER_XMLCONFIGURATION, MEMBER_IDXMLCONFIGURATIONDEFINITION};
        }

		/// <summary>
		/// These strings start empty rather than null, and Clear restores them to empty.
		/// </summary>
		private string                                          m_Name = "";
		private string                                          m_ConnectionType = "";
		private string                                          m_XMLConfiguration = "";


        protected internal ProjectContentConnection(DataCollectionBase<ProjectContentConnection> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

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
            return OBJECTGROUP_SSO;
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

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }


        public static string ObjectName()
        {
            return CLASSNAME;
        }

        /// <summary>
        /// Does nothing while the ID is empty. Only collections that were already created are
        /// forced to refresh, so collections never read stay unloaded.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty) return;
			
			if(m_ProjectContentWidgetTemplates != null)
				m_ProjectContentWidgetTemplates.ForceRefresh();
			if(m_ProjectContentConnectionSettings != null)
				m_ProjectContentConnectionSettings.ForceRefresh();
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets every column field except m_ID and drops both child collections, so they are
        /// rebuilt with a fresh filter on the next read.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDProject = Guid.Empty;
			m_Name = "";
			m_IDContentProvider = Guid.Empty;
			m_ConnectionType = "";
			m_IDNameProjectSharedString = Guid.Empty;
			m_IDDescProjectSharedString = Guid.Empty;
			m_IDIconProjectSharedMedium = Guid.Empty;
			m_XMLConfiguration = "";
			m_IDXMLConfigurationDefinition = Guid.Empty;
			
			m_ProjectContentWidgetTemplates = null;
			m_ProjectContentConnectionSettings = null;
        }

        internal override bool SupportLazyLoading()
        {
            return true;
        }

        /// <summary>
        /// ID, IDProject, Name, IDContentProvider, ConnectionType and IDNameProjectSharedString are
        /// read without DBNull checks, and Name and ConnectionType are cast directly to string. The
        /// three optional references turn DBNull into Guid.Empty. Guids are converted from their
        /// string form, and XMLConfiguration is left to LoadLazy.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			m_Name = (string) dr[MEMBER_NAME];
			m_IDContentProvider = DWConvertion.ToGuid(dr[MEMBER_IDCONTENTPROVIDER].ToString());
			m_ConnectionType = (string) dr[MEMBER_CONNECTIONTYPE];
			m_IDNameProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDNAMEPROJECTSHAREDSTRING].ToString());
			if(!(dr[MEMBER_IDDESCPROJECTSHAREDSTRING] is System.DBNull))
				m_IDDescProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDDESCPROJECTSHAREDSTRING].ToString());
			else
				m_IDDescProjectSharedString = Guid.Empty;
			if(!(dr[MEMBER_IDICONPROJECTSHAREDMEDIUM] is System.DBNull))
				m_IDIconProjectSharedMedium = DWConvertion.ToGuid(dr[MEMBER_IDICONPROJECTSHAREDMEDIUM].ToString());
			else
				m_IDIconProjectSharedMedium = Guid.Empty;
			if(!(dr[MEMBER_IDXMLCONFIGURATIONDEFINITION] is System.DBNull))
				m_IDXMLConfigurationDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLCONFIGURATIONDEFINITION].ToString());
			else
				m_IDXMLConfigurationDefinition = Guid.Empty;
		}

        /// <summary>
        /// Lazy properties are loaded first so that an XMLConfiguration never read is not written
        /// as its empty or freed null field value over the stored text.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            if (!LazyLoaded())
                LoadLazyProperties(true);
			
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_IDCONTENTPROVIDER)] = m_IDContentProvider;
			arr[dt.Columns.IndexOf(MEMBER_CONNECTIONTYPE)] = m_ConnectionType;
			arr[dt.Columns.IndexOf(MEMBER_IDNAMEPROJECTSHAREDSTRING)] = m_IDNameProjectSharedString;
            // Guid.Empty means no reference and is written as DBNull, the reverse of the mapping
            // in RefreshMember; the same holds for the icon and XML definition columns.
            if (m_IDDescProjectSharedString == Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDDESCPROJECTSHAREDSTRING)] = System.DBNull.Value;
            else
				arr[dt.Columns.IndexOf(MEMBER_IDDESCPROJECTSHAREDSTRING)] = m_IDDescProjectSharedString;
            if (m_IDIconProjectSharedMedium == Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDICONPROJECTSHAREDMEDIUM)] = System.DBNull.Value;
            else
				arr[dt.Columns.IndexOf(MEMBER_IDICONPROJECTSHAREDMEDIUM)] = m_IDIconProjectSharedMedium;
			arr[dt.Columns.IndexOf(MEMBER_XMLCONFIGURATION)] = m_XMLConfiguration;
            if (m_IDXMLConfigurationDefinition == Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDXMLCONFIGURATIONDEFINITION)] = System.DBNull.Value;
            else
				arr[dt.Columns.IndexOf(MEMBER_IDXMLCONFIGURATIONDEFINITION)] = m_IDXMLConfigurationDefinition;
		}

        /// <summary>
        /// After a write the XML value counts as unchanged again, so FreeUnchangedLazyProperties
        /// may free it.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
			m_Changed_XMLConfiguration = false;
		}

        /// <summary>
        /// Acts only on a valid object. The condition reduces to "not yet loaded or refresh
        /// requested". Reading the column marks the value loaded and unchanged, so a refresh
        /// discards local XML edits. DBNull becomes null.
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (IsValid)
            {
				if(!m_Lazy_XMLConfiguration || (m_Lazy_XMLConfiguration && refresh))
				{
					if(!(dr[MEMBER_XMLCONFIGURATION] is System.DBNull))
						m_XMLConfiguration = (string) dr[MEMBER_XMLCONFIGURATION];
					else
						m_XMLConfiguration = null;
					m_Lazy_XMLConfiguration = true;
					m_Changed_XMLConfiguration = false;
				}
			}
		}

        /// <summary>
        /// Frees the XML value only when it is loaded and unedited, so pending changes survive.
        /// With recursive set, both existing child collections are also asked to unload theirs.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
			if(m_Lazy_XMLConfiguration && !m_Changed_XMLConfiguration)
			{
				m_Lazy_XMLConfiguration = false;
				m_XMLConfiguration = null;
			}
			if (recursive)
			{
				if (m_ProjectContentWidgetTemplates != null)
					m_ProjectContentWidgetTemplates.UnloadLazyProperties(true);
				if (m_ProjectContentConnectionSettings != null)
					m_ProjectContentConnectionSettings.UnloadLazyProperties(true);
			}
        }


		/// <summary>
		/// Saves this object only when it is checked out or new, then the connection settings, then
		/// the widget templates. It stops and returns false at the first failed step. An invalid
		/// object returns true without saving anything.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
					if(!Update(throwException))
						return false;
				if(recursive)
				{
					if(m_ProjectContentConnectionSettings != null)
						if(!m_ProjectContentConnectionSettings.UpdateChilds(recursive, throwException))
							return false;
				}
				if(recursive)
				{
					if(m_ProjectContentWidgetTemplates != null)
						if(!m_ProjectContentWidgetTemplates.UpdateChilds(recursive, throwException))
							return false;
				}
			}
			return true;
		}

        #region Properties
        /// <summary>
        /// Unlike the other column getters, this one does not call OnAccess.
        /// </summary>
        public new System.Guid 			ID               
        { 
            get 
            { 
				return m_ID; 
            } 
        }
		public global::ZalneZa.Common.ObjectId Oid
		{
			get { return _id ?? (_id = new ObjectId(m_ID)); }
		}
        /// <summary>
        /// A new history collection is created on every read; nothing is cached.
        /// </summary>
        public ProjectContentConnectionHistories History
        { 
            get 
            { 
					var col = Root().Factory.CreateProjectContentConnectionHistories(Root(), this);
					return col;
			} 
        }
		public System.Guid 		  	IDProject               
        { 
            get 
            {
                OnAccess();
				return m_IDProject;
                    
            } 
            // This is the pattern shared by all setters. OnAccess runs only when the root allows
            // setters to refresh, the field changes only if CanChange(true) succeeds, and
            // SetChanged then marks the object as modified.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if(CanChange(true))
				{
					m_IDProject = value;
					// Project is resolved from the ID just assigned. When that project's
					// connection collection is not the current parent, the object is moved into
					// it. If no project resolves, the parent stays as it is.
					if(Project != null)
                    if (!Parent.Equals(Project.ProjectContentConnections))
                    {
                        ApplicationContext.Log.Debug(GetType(), 101, "ProjectContentConnection {0} is changing Parent to {1}", Identification(), Project.Identification());
                        Parent = Project.ProjectContentConnections;
                    }
					SetChanged();
				}
            } 
        }
        /// <summary>
        /// Tries the root cache first, then loads a Projects collection filtered on the ID in upper
        /// case. For example, 1a2b… becomes ID='1A2B…'. It then returns the entry indexed by that
        /// ID. An empty ID returns null. This getter does not call OnAccess.
        /// </summary>
        public Project    	Project
        { 
            get 
            {
				if(m_IDProject != Guid.Empty)
				{
	                ITreeBase cacheitem = Root().Cache.GetObject(m_IDProject);
					if(cacheitem is Project)
						return (Project) cacheitem;
					Projects par = Root().Factory.CreateProjects(null, IsReadOnly);
					par.Init(WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
					return par[m_IDProject];
				}
				return null;
            } 
        }
		public string   			Name               
        { 
            get 
            {
                OnAccess();
				return m_Name;
                    
            } 
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if(CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
            } 
        }
		public System.Guid 		  	IDContentProvider               
        { 
            get 
            {
                OnAccess();
				return m_IDContentProvider;
                    
            } 
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if(CanChange(true))
				{
					m_IDContentProvider = value;
					SetChanged();
				}
            } 
        }
		public string   			ConnectionType               
        { 
            get 
            {
                OnAccess();
				return m_ConnectionType;
                    
            } 
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if(CanChange(true))
				{
					m_ConnectionType = value;
					SetChanged();
				}
            } 
        }
        /// <summary>
        /// Returns the raw ID without OnAccess. The internal setter assigns directly, with no
        /// CanChange check and no SetChanged call; the same holds for the other ...ID properties.
        /// </summary>
        public System.Guid			NameProjectSharedStringID
        { 
            get 
            {
				return m_IDNameProjectSharedString;
            }
			internal set
			{
				m_IDNameProjectSharedString = value;
			}
		}
        /// <summary>
        /// This is a required reference: an empty ID makes the getter throw
        /// EmptyMemberPropertyException instead of returning null. The setter rejects null with
        /// DWCoreEmptyArgumentException and a value from another root with
        /// InconsistentMemberPropertyException. In both cases the ID stays unchanged and SetChanged
        /// is not reached.
        /// </summary>
        public ProjectSharedString    	NameProjectSharedString
        { 
            get 
            {
                OnAccess();
				if(m_IDNameProjectSharedString != Guid.Empty)
				{
	                ITreeBase cacheitem = Root().Cache.GetObject(m_IDNameProjectSharedString);
					if(cacheitem is ProjectSharedString)
						return (ProjectSharedString) cacheitem;
					ProjectSharedStrings par = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
					par.Init(WC_PREFIX + "ID='" + m_IDNameProjectSharedString.ToString().ToUpper() + "'");
					return par[m_IDNameProjectSharedString];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "NameProjectSharedString");
            }
            set 
            { 
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if(CanChange(true))
				{
					if(value != null)
					{
						if(Root() == value.Root())
						{
							m_IDNameProjectSharedString = value.Identification();
						}
						else 
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
						throw new DWCoreEmptyArgumentException("NameProjectSharedString");
					SetChanged();
				}
            } 
        }
        public System.Guid			DescProjectSharedStringID
        { 
            get 
            {
				return m_IDDescProjectSharedString;
            }
			internal set
			{
				m_IDDescProjectSharedString = value;
			}
		}
        /// <summary>
        /// This is an optional reference: the getter returns null for an empty ID. The setter
        /// stores Guid.Empty for null or for a value from another root instead of throwing, and
        /// still calls SetChanged.
        /// </summary>
        public ProjectSharedString    	DescProjectSharedString
        { 
            get 
            {
                OnAccess();
				if(m_IDDescProjectSharedString != Guid.Empty)
				{
	                ITreeBase cacheitem = Root().Cache.GetObject(m_IDDescProjectSharedString);
					if(cacheitem is ProjectSharedString)
						return (ProjectSharedString) cacheitem;
					ProjectSharedStrings par = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
					par.Init(WC_PREFIX + "ID='" + m_IDDescProjectSharedString.ToString().ToUpper() + "'");
					return par[m_IDDescProjectSharedString];
				}
				return null;
            }
            set 
            { 
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if(CanChange(true))
				{
					if(value != null)
					{
						if(Root() == value.Root())
						{
							m_IDDescProjectSharedString = value.Identification();
						}
						else
						{
							m_IDDescProjectSharedString = Guid.Empty;
						}
					}
					else
							m_IDDescProjectSharedString = Guid.Empty;
					SetChanged();
				}
            } 
        }
        public System.Guid			IconProjectSharedMediumID
        { 
            get 
            {
				return m_IDIconProjectSharedMedium;
            }
			internal set
			{
				m_IDIconProjectSharedMedium = value;
			}
		}
        /// <summary>
        /// Follows the same optional pattern as DescProjectSharedString, resolving through
        /// ProjectSharedMedias.
        /// </summary>
        public ProjectSharedMedia    	IconProjectSharedMedium
        { 
            get 
            {
                OnAccess();
				if(m_IDIconProjectSharedMedium != Guid.Empty)
				{
	                ITreeBase cacheitem = Root().Cache.GetObject(m_IDIconProjectSharedMedium);
					if(cacheitem is ProjectSharedMedia)
						return (ProjectSharedMedia) cacheitem;
					ProjectSharedMedias par = Root().Factory.CreateProjectSharedMedias(null, IsReadOnly);
					par.Init(WC_PREFIX + "ID='" + m_IDIconProjectSharedMedium.ToString().ToUpper() + "'");
					return par[m_IDIconProjectSharedMedium];
				}
				return null;
            }
            set 
            { 
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if(CanChange(true))
				{
					if(value != null)
					{
						if(Root() == value.Root())
						{
							m_IDIconProjectSharedMedium = value.Identification();
						}
						else
						{
							m_IDIconProjectSharedMedium = Guid.Empty;
						}
					}
					else
							m_IDIconProjectSharedMedium = Guid.Empty;
					SetChanged();
				}
            } 
        }
		/// <summary>
		/// The getter loads lazy properties only when the XML field is not loaded and the object is
		/// not already lazy-loaded. The setter marks the value as both loaded and changed, so only
		/// UpdateMemberFinished clears the changed flag again.
		/// </summary>
		public string   			XMLConfiguration               
        { 
            get 
            {
                OnAccess();
				if(!m_Lazy_XMLConfiguration && !LazyLoaded())
					LoadLazyProperties(true);
				return m_XMLConfiguration;
                    
            } 
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if(CanChange(true))
				{
					m_XMLConfiguration = value;
					m_Lazy_XMLConfiguration = true;
					m_Changed_XMLConfiguration = true;
					SetChanged();
				}
            } 
        }
        public System.Guid			XMLConfigurationDefinitionID
        { 
            get 
            {
				return m_IDXMLConfigurationDefinition;
            }
			internal set
			{
				m_IDXMLConfigurationDefinition = value;
			}
		}
        /// <summary>
        /// Follows the optional reference pattern: an empty ID gives null, and the setter stores
        /// Guid.Empty for null or for a value from another root.
        /// </summary>
        public XMLType    	XMLConfigurationDefinition
        { 
            get 
            {
                OnAccess();
				if(m_IDXMLConfigurationDefinition != Guid.Empty)
				{
	                ITreeBase cacheitem = Root().Cache.GetObject(m_IDXMLConfigurationDefinition);
					if(cacheitem is XMLType)
						return (XMLType) cacheitem;
					XMLTypes par = Root().Factory.CreateXMLTypes(null, IsReadOnly);
					par.Init(WC_PREFIX + "ID='" + m_IDXMLConfigurationDefinition.ToString().ToUpper() + "'");
					return par[m_IDXMLConfigurationDefinition];
				}
				return null;
            }
            set 
            { 
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if(CanChange(true))
				{
					if(value != null)
					{
						if(Root() == value.Root())
						{
							m_IDXMLConfigurationDefinition = value.Identification();
						}
						else
						{
							m_IDXMLConfigurationDefinition = Guid.Empty;
						}
					}
					else
							m_IDXMLConfigurationDefinition = Guid.Empty;
					SetChanged();
				}
            } 
        }
		/// <summary>
		/// Created on first read only when the object has an ID, so the getter returns null while
		/// the ID is empty. It is filtered on IDProjectContentConnection with the upper-case ID,
		/// and the second Init argument is false for a new object.
		/// </summary>
		public ProjectContentWidgetTemplates ProjectContentWidgetTemplates
		{
			get
			{
				if(m_ProjectContentWidgetTemplates == null && Identification() != Guid.Empty)
				{
					m_ProjectContentWidgetTemplates = Root().Factory.CreateProjectContentWidgetTemplates(this, this.IsReadOnly);
					m_ProjectContentWidgetTemplates.Init(WC_PREFIX + "IDProjectContentConnection='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}				
				return m_ProjectContentWidgetTemplates;
			}
		}

		/// <summary>
		/// Built the same way as ProjectContentWidgetTemplates: created lazily, filtered on this
		/// object's ID, and null while the ID is empty.
		/// </summary>
		public ProjectContentConnectionSettings ProjectContentConnectionSettings
		{
			get
			{
				if (m_ProjectContentConnectionSettings == null && Identification() != Guid.Empty)
				{
					m_ProjectContentConnectionSettings = Root().Factory.CreateProjectContentConnectionSettings(this, this.IsReadOnly);
					m_ProjectContentConnectionSettings.Init(WC_PREFIX + "IDProjectContentConnection='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ProjectContentConnectionSettings;
			}
		}

        #endregion Properties
    }
} 
