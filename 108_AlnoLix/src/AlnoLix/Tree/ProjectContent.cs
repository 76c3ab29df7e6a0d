using System;
using System.Collections.Specialized;
using ZalneZa.Common;
using System.Data;
using System.Data.SqlTypes;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.Properties;

namespace AlnoLix.Tree
{
    /// <summary>
    /// DataObject: ProjectContent
    /// base class for all ProjectContent operations
    /// </summary>
    public class ProjectContent : DataObjectBase
    {
        #region Internal constants
        /// <summary>
        /// CLASSNAME and OBJECT_TYPE hold the same text for this class.
        /// </summary>
        internal const string CLASSNAME = "ProjectContent";
        internal const string OBJECT_TYPE = "ProjectContent";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECT = "IDProject";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_CAPTION = "Caption";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_CONTENTVERSION = "ContentVersion";

    ///<summary>
    ///Return the name of the property: "ID"
    ///<para>
    ///  The property type is: Guid
    ///  <para>Property ID described: Base member</para></para>
    ///</summary>
        public   static string Property_ID { get { return MEMBER_ID; } }
    ///<summary>
    ///Return the name of the property: "IDProject"
    ///<para>
    ///  The property type is: Guid
    ///  <para>Property IDProject described: Base member</para>
    ///    and is a relation to Class: Project with cardinality 1..1</para>
    ///</summary>
        public   static string Property_IDProject { get { return MEMBER_IDPROJECT; } }
    ///<summary>
    ///Return the name of the property: "Name"
    ///<para>
    ///  The property type is: String
    ///  <para>Property Name described: Base member</para></para>
    ///</summary>
        public   static string Property_Name { get { return MEMBER_NAME; } }
    ///<summary>
    ///Return the name of the property: "Caption"
    ///<para>
    ///  The property type is: String
    ///  <para>Property Caption described: Base member</para></para>
    ///</summary>
        public   static string Property_Caption { get { return MEMBER_CAPTION; } }
    ///<summary>
    ///Return the name of the property: "Description"
    ///<para>
    ///  The property type is: String
    ///  <para>Property Description described: Base member</para></para>
    ///</summary>
        public   static string Property_Description { get { return MEMBER_DESCRIPTION; } }
    ///<summary>
    ///Return the name of the property: "ContentVersion"
    ///<para>
    ///  The property type is: String
    ///  <para>Property ContentVersion described: Base member</para></para>
    ///</summary>
        public   static string Property_ContentVersion { get { return MEMBER_CONTENTVERSION; } }
        #endregion

        #region Datamember collection
        /// <summary>
        /// The six column names here must match RefreshMember and UpdateMember.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new  StringCollection() {MEMBER_ID,
                                            MEMBER_IDPROJECT,
                                            MEMBER_NAME,
                                            MEMBER_CAPTION,
                                            MEMBER_DESCRIPTION,
                                            MEMBER_CONTENTVERSION};
        }
        #endregion

        #region Private member variables and default nonstatic values
        private global::ZalneZa.Common.ObjectId _id;

        private Guid           m_ID;
        private Guid           m_IDProject;

        /// <summary>
        /// Name, Caption and ContentVersion start as empty strings, while Description may be null.
        /// </summary>
        private string           m_Name = "";
        private string           m_Caption = "";
        private string           m_Description;
        private string           m_ContentVersion = "";
        /// <summary>
        /// The child update collection is created on the first read of ProjectContentUpdates and
        /// dropped again by Clear().
        /// </summary>
        private ProjectContentUpdates m_ProjectContentUpdates;
        #endregion

        #region Constructor and factory methods
        /// <summary>
        /// Protected constructor for this class
        /// Called from factory method ClassFactory.CreateProjectContent()
        /// </summary>
        protected  internal  ProjectContent( DataCollectionBase<ProjectContent> Parent, bool ReadOnly) : base( Parent, ReadOnly)
        {
        }
        #endregion

        #region Public base overrides
        /// <summary>
        /// Returns the Identification of the DataObject. (NOT static, referis to objects in memory)
        /// </summary>
        public override System.Guid Identification()
        {
            return m_ID;
        }

        #endregion

        #region Internal base overrides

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

        public override string IdentificationName()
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

        /// <summary>
        /// An unsaved record with an empty ID has no children to reload; otherwise an update
        /// collection that is already loaded is forced to refresh.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == System.Guid.Empty) return;
            if (m_ProjectContentUpdates != null) m_ProjectContentUpdates.ForceRefresh();
        }

        protected override bool MakeNameUnique()
        {
            // Returns true, so names of project contents are expected to be unique.
            return true; // all member in name must be unique
        }

        protected  internal override void Clear()
        {
            base.Clear();
            m_IDProject = System.Guid.Empty;
            m_Name = "";
            m_Caption = "";
            m_Description = null;
            m_ContentVersion = "";
            // Dropping the child collection makes the next read rebuild it for the current ID.
            m_ProjectContentUpdates = null;
        }

        internal override bool SupportLazyLoading()
        {
            return false;  // No lazy load properties
        }

        /// <summary>
        /// Only Description allows DBNull; a null Name, Caption or ContentVersion makes the string
        /// cast throw.
        /// </summary>
        internal override void RefreshMember (System.Data.DataRow dr)
        {
            // Class ProjectContent Base member
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
            m_Name = (string)dr[MEMBER_NAME];
            m_Caption = (string)dr[MEMBER_CAPTION];
            if (!(dr[MEMBER_DESCRIPTION] is DBNull) ) m_Description = (string)dr[MEMBER_DESCRIPTION]; else m_Description = null;
            m_ContentVersion = (string)dr[MEMBER_CONTENTVERSION];
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Class ProjectContent member
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_CAPTION)] = m_Caption;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_CONTENTVERSION)] = m_ContentVersion;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid && dr == null)
                return;
        }

        /// <summary>
        /// Child lazy properties are unloaded only when the call is recursive and the collection
        /// has already been created.
        /// </summary>
        protected override void FreeUnchangedLazyProperties( bool recursive)
        {
            if ( recursive && m_ProjectContentUpdates != null)
                m_ProjectContentUpdates.UnloadLazyProperties( recursive);
        }

        /// <summary>
        /// The record is saved before its child updates, so a new parent row is written before the
        /// children that refer to it; a failure at either step returns false.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }
                if (recursive && m_ProjectContentUpdates != null)
                {
                    if (!m_ProjectContentUpdates.UpdateChilds( recursive, throwException))
                        return false;
                }
            }
            return true;
        }
        #endregion

        #region Properties, value and readonly

        /// <summary>
        /// Returns the unique object ID (PK) as a Guid
        /// </summary>
        public   Guid ID { get { return m_ID;} } 

        /// <summary>
        /// Returns the Primary Key value as an ObjectId
        /// </summary>
        public   ObjectId Oid
        {
            get { return _id ?? (_id = new ObjectId(m_ID)); }
        }

        /// <summary>
        /// Reference to object collection History
        /// <para>
        /// The Object type returned is: ProjectContentHistories
        /// </para>
        /// </summary>
        public   ProjectContentHistories History { get { ProjectContentHistories o = this.Root().Factory.CreateProjectContentHistories( this.Root(), this); return o; } }

        /// <summary> 
        /// Base member
        /// Relation IDProject--Project
        /// <para>
        /// Read/Write
        /// The property type is: Guid
        /// </para>
        /// </summary>
        public   Guid IDProject
        {
            get
            {
                OnAccess();
                return m_IDProject;
                
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange( true))
                { 
                    m_IDProject = value; 
                    // When the new project's content collection is not the current parent, the
                    // record is moved into that collection so that the key and the parent agree.
                    if (Project != null && !Parent.Equals( Project.ProjectContents))
                    { // parent must also be changed 
                        ApplicationContext.Log.Debug( GetType(), 101, "ProjectContent {0} is changing Parent to {1}", Identification(), Project.Identification()); 
                        // Project is read again here, so a cache miss can mean a second load from
                        // the database.
                        Parent = Project.ProjectContents;
                    }
                    SetChanged(); 
                }
            }
        }

        /// <summary>
        /// Project object
        /// Relation IDProject--Project
        /// <para>
        /// Type: AlnoLix.Tree.Project
        /// </para>
        /// </summary>
        public   Project Project
        {
            get
            {
                // An empty key returns null here, unlike the relations in the permission class,
                // which throw.
                if (m_IDProject != System.Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(m_IDProject);
                    if (o is Project) { return (Project)o; } else { Projects z1 = this.Root().Factory.CreateProjects( null, IsReadOnly); z1.Init(DataObjectBase.WC_PREFIX + "ID=" + '\'' + m_IDProject.ToString().ToUpper() + '\''); Project aa = z1[m_IDProject]; return aa; }
                }
                return null;
            }
        }

        /// <summary> 
        /// Base member
        /// <para>
        /// The property type is: String
        /// </para>
        /// </summary>
        public   string Name { get { OnAccess(); return m_Name; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange( true)) { m_Name = value; SetChanged(); } } }

        /// <summary> 
        /// Base member
        /// <para>
        /// The property type is: String
        /// </para>
        /// </summary>
        public   string Caption { get { OnAccess(); return m_Caption; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange( true)) { m_Caption = value; SetChanged(); } } }

        /// <summary> 
        /// Base member
        /// <para>
        /// The property type is: String
        /// </para>
        /// </summary>
        public   string Description { get { OnAccess(); return m_Description; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange( true)) { m_Description = value; SetChanged(); } } }

        /// <summary> 
        /// Base member
        /// <para>
        /// The property type is: String
        /// </para>
        /// </summary>
        public   string ContentVersion { get { OnAccess(); return m_ContentVersion; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange( true)) { m_ContentVersion = value; SetChanged(); } } }

        /// <summary>
        /// Reference to collection ProjectContentUpdate
        /// <para>
        /// 1..M Collection
        /// The class type of the returned collection is: ProjectContentUpdates
        /// </para>
        /// </summary>
        public   ProjectContentUpdates ProjectContentUpdates
        {
            get
            {
                // No collection is built while the ID is empty; for a new record Init is given
                // false, so it presumably does not load rows from the database.
                if ( m_ProjectContentUpdates == null && Identification() != System.Guid.Empty )
                {
                    m_ProjectContentUpdates = this.Root().Factory.CreateProjectContentUpdates( this, IsReadOnly);
                    // Filters the children by IDProjectContent, with the Guid in upper case and
                    // quoted.
                    m_ProjectContentUpdates.Init(DataObjectBase.WC_PREFIX + "IDProjectContent=" + '\'' + Identification().ToString().ToUpper() + '\'', !IsNew);
                }
                return m_ProjectContentUpdates;
            }
        }
        #endregion

    }

}
