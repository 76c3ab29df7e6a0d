/*
 * Keeps one project data-source record as an object in the tree. RefreshMember fills its private
 * fields from a DataRow, and UpdateMember writes them back into an object array laid out by a
 * DataTable's columns. The XML column is handled apart and loaded lazily: LoadLazy fills it, the
 * setter marks it changed, UpdateMemberFinished clears that mark, and FreeUnchangedLazyProperties
 * drops it again while unchanged. Linked records are held only as Guids and resolved on read,
 * first from the root's cache and then by a collection filtered on the ID. The alias and setting
 * child collections are built on first access, then refreshed, unloaded and saved together with
 * this object.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.LogAPI;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Every public setter follows the same gate: it calls OnAccess only when the root's
    /// AllowSetterToRefreshMember is set, then assigns and calls SetChanged only if CanChange(true)
    /// returns true. Otherwise the new value is dropped without a change mark.
    /// </summary>
    public class ProjectDataSource: DataObjectBase
    {
			#region "Instance Variables and Constants"

        /// <summary>
        /// CLASSNAME and OBJECT_TYPE hold the same text; OBJECT_TYPE is what ObjectType and the
        /// static ObjectName return.
        /// </summary>
        internal const string CLASSNAME = "ProjectDataSource";
        internal const string OBJECT_TYPE = "ProjectDataSource";
        /// <summary>
        /// Returned as-is by IsSsoMember, so every instance of this class reports false there.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// The MEMBER_ constants are the column names used as DataRow and DataTable keys in
        /// RefreshMember, UpdateMember and DataMembers, and inside the Guid filter strings.
        /// Renaming one changes the column that is looked up in all of these places.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECT = "IDProject";
        internal const string MEMBER_IDDATABASEPROVIDER = "IDDatabaseProvider";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_CONNECTIONSTRING = "ConnectionString";
        internal const string MEMBER_CONNECTIONTIMEOUT = "ConnectionTimeout";
        internal const string MEMBER_DATABASEPATH = "DatabasePath";
        internal const string MEMBER_CLUSTERINGSLAG = "ClusteringSlag";
        internal const string MEMBER_SCHEMATSREQUEST = "SchemaTSRequest";
        internal const string MEMBER_USELANGUAGEOFUSER = "UseLanguageOfUser";
        internal const string MEMBER_WEBLOCALTRANS = "WebLocalTrans";
        internal const string MEMBER_WINLOCALTRANS = "WinLocalTrans";
        internal const string MEMBER_PLATOPLACEHOLDER = "PlatoPlaceHolder";
        internal const string MEMBER_PLATOUIDGENERATION = "PlatoUIDGeneration";
        internal const string MEMBER_XML = "XML";
        internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";
        internal const string MEMBER_IDDATABASEAUTHENTICATIONTYPE = "IDDatabaseAuthenticationType";
        internal const string MEMBER_IDDATABASEPROVIDERTYPE = "IDDatabaseProviderType";
        internal const string MEMBER_IDPROJECTCONTENT = "IDProjectContent";
        internal const string MEMBER_PROJECTCONTENTSTATE = "ProjectContentState";

        // Private member variables
        private System.Guid m_ID;
        /// <summary>
        /// The Guid link fields use Guid.Empty for "no link". UpdateMember turns Guid.Empty into
        /// DBNull only for the four optional links further down; m_IDProject and
        /// m_IDDatabaseProvider are written exactly as they stand.
        /// </summary>
        private System.Guid m_IDProject;
        private System.Guid m_IDDatabaseProvider;
        /// <summary>
        /// Starts as String.Empty, not null, and Clear resets it the same way, so
        /// IdentificationName returns an empty string for a fresh object rather than null.
        /// </summary>
        private string m_Name = String.Empty;
        private string m_Description;
        private string m_ConnectionString;
        /// <summary>
        /// IntValue fields carry an int that may be null. RefreshMember maps DBNull to SetNull,
        /// Clear calls SetNull, and UpdateMember writes DBNull.Value whenever Null is true.
        /// </summary>
        private IntValue m_ConnectionTimeout = new IntValue(IntValue.DefaultValue,false);
        private string m_DatabasePath;
        private int m_ClusteringSlag;
        private IntValue m_SchemaTSRequest = new IntValue(IntValue.DefaultValue,false);
        private bool m_UseLanguageOfUser;
        private int m_WebLocalTrans;
        private int m_WinLocalTrans;
        private IntValue m_PlatoPlaceHolder = new IntValue(IntValue.DefaultValue,false);
        private IntValue m_PlatoUIDGeneration = new IntValue(IntValue.DefaultValue,false);
        private string m_XML;
        /// <summary>
        /// m_Lazy_XML is true once m_XML holds a loaded or assigned value. m_Changed_XML is set
        /// only by the XML setter, and is cleared by LoadLazy, UpdateMemberFinished and Clear.
        /// </summary>
        private bool m_Lazy_XML;
        private bool m_Changed_XML;
        private System.Guid m_IDXMLDefinition;
        private System.Guid m_IDDatabaseAuthenticationType;
        private System.Guid m_IDDatabaseProviderType;
        private System.Guid m_IDProjectContent;
        private int m_ProjectContentState;
        // Aggregations and compositions
        private ProjectAliass m_ProjectAliass;
        /// <summary>
        /// Both child collections stay null until their property is first read with a non-empty ID,
        /// and Clear sets them back to null.
        /// </summary>
        private ProjectDataSourceSettings m_ProjectDataSourceSettings;

			#endregion

        /// <summary>
        /// The Property_ accessors publish the internal column-name constants, so code outside the
        /// assembly uses the same spelling as this class.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDProject { get { return MEMBER_IDPROJECT; } }
        public static string Property_IDDatabaseProvider { get { return MEMBER_IDDATABASEPROVIDER; } }
        public static string Property_Name { get { return MEMBER_NAME; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
        public static string Property_ConnectionString { get { return MEMBER_CONNECTIONSTRING; } }
        public static string Property_ConnectionTimeout { get { return MEMBER_CONNECTIONTIMEOUT; } }
        public static string Property_DatabasePath { get { return MEMBER_DATABASEPATH; } }
        public static string Property_ClusteringSlag { get { return MEMBER_CLUSTERINGSLAG; } }
        public static string Property_SchemaTSRequest { get { return MEMBER_SCHEMATSREQUEST; } }
        public static string Property_UseLanguageOfUser { get { return MEMBER_USELANGUAGEOFUSER; } }
        public static string Property_WebLocalTrans { get { return MEMBER_WEBLOCALTRANS; } }
        public static string Property_WinLocalTrans { get { return MEMBER_WINLOCALTRANS; } }
        public static string Property_PlatoPlaceHolder { get { return MEMBER_PLATOPLACEHOLDER; } }
        public static string Property_PlatoUIDGeneration { get { return MEMBER_PLATOUIDGENERATION; } }
        public static string Property_XML { get { return MEMBER_XML; } }
        public static string Property_IDXMLDefinition { get { return MEMBER_IDXMLDEFINITION; } }
        public static string Property_IDDatabaseAuthenticationType { get { return MEMBER_IDDATABASEAUTHENTICATIONTYPE; } }
        public static string Property_IDDatabaseProviderType { get { return MEMBER_IDDATABASEPROVIDERTYPE; } }
        public static string Property_IDProjectContent { get { return MEMBER_IDPROJECTCONTENT; } }
        public static string Property_ProjectContentState { get { return MEMBER_PROJECTCONTENTSTATE; } }

        /// <summary>
        /// Builds a new collection on each call with all 21 column names in field order. It
        /// includes XML even though RefreshMember never reads that column, because XML is filled
        /// only through LoadLazy.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection()
            {
                MEMBER_ID,
                MEMBER_IDPROJECT,
                MEMBER_IDDATABASEPROVIDER,
                MEMBER_NAME,
                MEMBER_DESCRIPTION,
                MEMBER_CONNECTIONSTRING,
                MEMBER_CONNECTIONTIMEOUT,
                MEMBER_DATABASEPATH,
                MEMBER_CLUSTERINGSLAG,
                MEMBER_SCHEMATSREQUEST,
                MEMBER_USELANGUAGEOFUSER,
                MEMBER_WEBLOCALTRANS,
                MEMBER_WINLOCALTRANS,
                MEMBER_PLATOPLACEHOLDER,
                MEMBER_PLATOUIDGENERATION,
                MEMBER_XML,
                MEMBER_IDXMLDEFINITION,
                MEMBER_IDDATABASEAUTHENTICATIONTYPE,
                MEMBER_IDDATABASEPROVIDERTYPE,
                MEMBER_IDPROJECTCONTENT,
                MEMBER_PROJECTCONTENTSTATE
            };
        }

			#region "Constructors, Finalizers and performance methods"

        /// <summary>
        /// The body is empty, so the field initializers above are the starting state until
        /// RefreshMember or Clear runs.
        /// </summary>
        protected internal ProjectDataSource(AlnoLix.Tree.DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        { // New with default values
        }

			#endregion

			#region "Public and protected methods"
			// Public methods regarding group Identification.

        public override Guid Identification()
        {
            // Reads m_ID directly without OnAccess, unlike IdentificationName.
            return m_ID;
        }

        /// <summary>
        /// Sets the key directly, without CanChange or SetChanged, so assigning an ID does not mark
        /// the object as changed.
        /// </summary>
        internal override void Identification(Guid ID)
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

			// Internal methods for Object management

        internal override bool MultipleParentType()
        { // False if only one parent with the defined group is allowed in a consistency. True if multiple is allowed.
            // Returning true allows more than one parent of the defined group, per the comment on
            // this method.
            return true;
        }

        public override string IdentificationName()
        {
            // Calls OnAccess before returning the name, so the name used as the display
            // identification goes through the same access step as the Name getter.
            OnAccess();
            return m_Name;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// A static twin of ObjectType, for callers that need the type string without an instance.
        /// </summary>
        public static string ObjectName() {
            return OBJECT_TYPE;
        }

			// Internal methods and private collections for multiple foreign keys and backward pointers.

        #region "PROTECTED AND INTERNAL METHODS THAT ASTS ALL TIMES WITH ALL CHILD COLLECTION INSTANCES LOADED"

        protected override void RefreshCollections()
        {
            // Ignore calls if the associated object is null (yet not saved on first responsible object) 
            if (ID == Guid.Empty)
                return;
            // Only collections that were already created are refreshed. Ones never read stay null
            // and are built fresh with the current ID on their next access.
            if (m_ProjectAliass != null)
                m_ProjectAliass.ForceRefresh();
            if (m_ProjectDataSourceSettings != null)
                m_ProjectDataSourceSettings.ForceRefresh();
        }

        #endregion

			#endregion

			#region "Child Helper Methods"

        #region "PROTECTED AND INTERNAL INSTANCE CONTROL METHODS"

        /// <summary>
        /// Returning false tells the base class not to make Name unique, so duplicate names among
        /// data sources are left as they are.
        /// </summary>
        protected override bool MakeNameUnique() { return false; }

        /// <summary>
        /// Resets every field except m_ID to its creation state. m_ID is not touched here, so the
        /// key is kept unless base.Clear changes it.
        /// </summary>
        protected internal override void Clear()
        {
            // The base class is cleared first, and the fields of this class are reset afterwards.
            base.Clear(); // Making null all members with super class
						// Initialization of object attributes at creation time
            m_IDProject = Guid.Empty;
            m_IDDatabaseProvider = Guid.Empty;
            m_Name = String.Empty;
            m_Description = null;
            m_ConnectionString = null;
            // SetNull keeps the existing IntValue instance and only marks it null, in the same way
            // as the other three IntValue fields below.
            m_ConnectionTimeout.SetNull();
            m_DatabasePath = null;
            m_ClusteringSlag = 0;
            m_SchemaTSRequest.SetNull();
            m_UseLanguageOfUser = false;
            m_WebLocalTrans = 0;
            m_WinLocalTrans = 0;
            m_PlatoPlaceHolder.SetNull();
            m_PlatoUIDGeneration.SetNull();
            // Resetting the XML value together with both flags makes the next XML read load it
            // again instead of treating null as a loaded value.
            m_XML = null;
            m_Lazy_XML = false;
            m_Changed_XML = false;
            m_IDXMLDefinition = Guid.Empty;
            m_IDDatabaseAuthenticationType = Guid.Empty;
            m_IDDatabaseProviderType = Guid.Empty;
            m_IDProjectContent = Guid.Empty;
            m_ProjectContentState = 0;
						// Clear instance of associations, compositions and collections
            m_ProjectAliass = null;
            m_ProjectDataSourceSettings = null;
        }

        /// <summary>
        /// Returns true because the XML column is loaded separately through LoadLazy and not
        /// through RefreshMember.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return true;
        }

        /// <summary>
        /// Columns read without a DBNull check (ID, IDProject, IDDatabaseProvider, Name,
        /// ClusteringSlag, UseLanguageOfUser, WebLocalTrans, WinLocalTrans, ProjectContentState)
        /// must be non-null in the row. A DBNull there fails the string cast or Convert.ToInt32
        /// with an InvalidCastException. The XML column is left untouched here.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // Guid columns are read through their text form and DWConvertion.ToGuid, so the column
            // may hold either a Guid or its string.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
            m_IDDatabaseProvider = DWConvertion.ToGuid(dr[MEMBER_IDDATABASEPROVIDER].ToString());
            // A direct cast, so the Name column must contain a string; DBNull or any other type
            // throws.
            m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is DBNull))
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            else
                m_Description = null;
            if (!(dr[MEMBER_CONNECTIONSTRING] is DBNull))
                m_ConnectionString = (string)dr[MEMBER_CONNECTIONSTRING];
            else
                m_ConnectionString = null;
            // Convert.ToInt32 accepts any numeric column type; for example, a long 30 becomes 30,
            // but a value outside the int range throws an OverflowException.
            if (!(dr[MEMBER_CONNECTIONTIMEOUT] is DBNull))
                m_ConnectionTimeout.Value = Convert.ToInt32(dr[MEMBER_CONNECTIONTIMEOUT]);
            else
                m_ConnectionTimeout.SetNull();
            if (!(dr[MEMBER_DATABASEPATH] is DBNull))
                m_DatabasePath = (string)dr[MEMBER_DATABASEPATH];
            else
                m_DatabasePath = null;
            // Required int column: Convert.ToInt32 has no DBNull branch here, so a null
            // ClusteringSlag fails the whole refresh.
            m_ClusteringSlag = Convert.ToInt32(dr[MEMBER_CLUSTERINGSLAG]);
            if (!(dr[MEMBER_SCHEMATSREQUEST] is DBNull))
                m_SchemaTSRequest.Value = Convert.ToInt32(dr[MEMBER_SCHEMATSREQUEST]);
            else
                m_SchemaTSRequest.SetNull();
            // The boolean goes through DWConvertion.ToBoolean rather than a cast, so the
            // conversion rules for the stored value are those of that helper.
            m_UseLanguageOfUser = DWConvertion.ToBoolean(dr[MEMBER_USELANGUAGEOFUSER]);
            m_WebLocalTrans = Convert.ToInt32(dr[MEMBER_WEBLOCALTRANS]);
            m_WinLocalTrans = Convert.ToInt32(dr[MEMBER_WINLOCALTRANS]);
            if (!(dr[MEMBER_PLATOPLACEHOLDER] is DBNull))
                m_PlatoPlaceHolder.Value = Convert.ToInt32(dr[MEMBER_PLATOPLACEHOLDER]);
            else
                m_PlatoPlaceHolder.SetNull();
            if (!(dr[MEMBER_PLATOUIDGENERATION] is DBNull))
                m_PlatoUIDGeneration.Value = Convert.ToInt32(dr[MEMBER_PLATOUIDGENERATION]);
            else
                m_PlatoUIDGeneration.SetNull();
            // Optional Guid links map DBNull to Guid.Empty, which is the exact inverse of the
            // Guid.Empty to DBNull step in UpdateMember.
            if (!(dr[MEMBER_IDXMLDEFINITION] is DBNull))
                m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
            else
                m_IDXMLDefinition = Guid.Empty;
            if (!(dr[MEMBER_IDDATABASEAUTHENTICATIONTYPE] is DBNull))
                m_IDDatabaseAuthenticationType = DWConvertion.ToGuid(dr[MEMBER_IDDATABASEAUTHENTICATIONTYPE].ToString());
            else
                m_IDDatabaseAuthenticationType = Guid.Empty;
            if (!(dr[MEMBER_IDDATABASEPROVIDERTYPE] is DBNull))
                m_IDDatabaseProviderType = DWConvertion.ToGuid(dr[MEMBER_IDDATABASEPROVIDERTYPE].ToString());
            else
                m_IDDatabaseProviderType = Guid.Empty;
            if (!(dr[MEMBER_IDPROJECTCONTENT] is DBNull))
                m_IDProjectContent = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCONTENT].ToString());
            else
                m_IDProjectContent = Guid.Empty;
            m_ProjectContentState = Convert.ToInt32(dr[MEMBER_PROJECTCONTENTSTATE]);
        }

        /// <summary>
        /// Each value is placed at dt.Columns.IndexOf(name), so the array order follows the table
        /// and not the order of this method. A column missing from dt gives index -1, and the
        /// assignment throws an IndexOutOfRangeException. The lazy load comes first because an
        /// unloaded m_XML is null and would otherwise be written into the XML column.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // If this instance is not fully loaded in lazy properties, then upload it. Necessary for prototype modifications
            if (!LazyLoaded())
                LoadLazyProperties(true);

						// Transfer ProjectDataSource to array
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            // The mandatory links are copied as they are, with no Guid.Empty to DBNull mapping.
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
            arr[dt.Columns.IndexOf(MEMBER_IDDATABASEPROVIDER)] = m_IDDatabaseProvider;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_CONNECTIONSTRING)] = m_ConnectionString;
            // A null timeout goes out as DBNull.Value; otherwise its int is written, so a timeout
            // of 30 goes out as 30. The same pattern is repeated for the other three IntValue
            // columns.
            if (m_ConnectionTimeout.Null)
                arr[dt.Columns.IndexOf(MEMBER_CONNECTIONTIMEOUT)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_CONNECTIONTIMEOUT)] = m_ConnectionTimeout.Value;
            arr[dt.Columns.IndexOf(MEMBER_DATABASEPATH)] = m_DatabasePath;
            arr[dt.Columns.IndexOf(MEMBER_CLUSTERINGSLAG)] = m_ClusteringSlag;
            if (m_SchemaTSRequest.Null)
                arr[dt.Columns.IndexOf(MEMBER_SCHEMATSREQUEST)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_SCHEMATSREQUEST)] = m_SchemaTSRequest.Value;
            arr[dt.Columns.IndexOf(MEMBER_USELANGUAGEOFUSER)] = m_UseLanguageOfUser;
            arr[dt.Columns.IndexOf(MEMBER_WEBLOCALTRANS)] = m_WebLocalTrans;
            arr[dt.Columns.IndexOf(MEMBER_WINLOCALTRANS)] = m_WinLocalTrans;
            if (m_PlatoPlaceHolder.Null)
                arr[dt.Columns.IndexOf(MEMBER_PLATOPLACEHOLDER)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_PLATOPLACEHOLDER)] = m_PlatoPlaceHolder.Value;
            if (m_PlatoUIDGeneration.Null)
                arr[dt.Columns.IndexOf(MEMBER_PLATOUIDGENERATION)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_PLATOUIDGENERATION)] = m_PlatoUIDGeneration.Value;
            arr[dt.Columns.IndexOf(MEMBER_XML)] = m_XML;
            // Guid.Empty becomes DBNull.Value, so an unset optional link is stored as a database
            // null and not as a zero Guid.
            if (m_IDXMLDefinition == Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = m_IDXMLDefinition;
            if (m_IDDatabaseAuthenticationType == Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDDATABASEAUTHENTICATIONTYPE)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_IDDATABASEAUTHENTICATIONTYPE)] = m_IDDatabaseAuthenticationType;
            if (m_IDDatabaseProviderType == Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDDATABASEPROVIDERTYPE)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_IDDATABASEPROVIDERTYPE)] = m_IDDatabaseProviderType;
            if (m_IDProjectContent == Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = m_IDProjectContent;
            // Written unconditionally as an int, in line with RefreshMember reading this column
            // without a DBNull branch.
            arr[dt.Columns.IndexOf(MEMBER_PROJECTCONTENTSTATE)] = m_ProjectContentState;
        }

        /// <summary>
        /// Only the change mark is cleared; m_Lazy_XML stays true. After a save the XML value
        /// counts as unchanged, so a later FreeUnchangedLazyProperties may release it.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            m_Changed_XML = false;
        }
          
        /// <summary>
        /// Does nothing unless IsValid is true, so an invalid object keeps whatever XML state it
        /// had.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid == true)
            {
                // The test reduces to "not loaded yet, or refresh requested". With m_Lazy_XML true
                // and refresh false the block is skipped, so an assigned but unsaved XML value
                // survives a non-refreshing load.
                if (m_Lazy_XML == false || (m_Lazy_XML && refresh != false))
                {  // Refreshment: Not defined or modify value with database value
                    if (!(dr[MEMBER_XML] is DBNull))
                        m_XML = (string)dr[MEMBER_XML];
                    else
                        m_XML = null;
                    // After a load the value counts as present and unchanged, so the XML getter
                    // stops calling LoadLazyProperties.
                    m_Lazy_XML = true;
                    m_Changed_XML = false;
                }
            }
        }
       
        // Recursive only if component of all child nodes. If lazy member is composition, release it.
        protected override void FreeUnchangedLazyProperties(bool recursive) 
        {
            // Only a loaded and unchanged XML value is released. An edited value is kept so the
            // pending change is not lost before UpdateMember writes it.
            if (m_Lazy_XML && m_Changed_XML == false)
            {
                m_Lazy_XML = false;
                m_XML = null;
            };
            // With recursive set, the two child collections, when already created, are asked to
            // unload their own lazy properties as well; null collections are skipped.
            if (recursive)
            {
                if (m_ProjectAliass != null)
                    m_ProjectAliass.UnloadLazyProperties(true);
                if (m_ProjectDataSourceSettings != null)
                    m_ProjectDataSourceSettings.UnloadLazyProperties(true);
            }
        }

        /// <summary>
        /// An invalid object returns true without saving anything. Otherwise the object saves
        /// itself only when checked out or new, then saves settings before aliases. The first false
        /// result stops the run and returns false, so any later collection is not saved.
        /// Collections that were never created are skipped.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {                                        
            if (IsValid)
            { // Update this instance    
                // An object that is neither checked out nor new skips its own Update but still
                // goes on to its child collections.
                if (IsCheckedout || IsNew)  
                    if (!Update(throwException))
                        return false;
                // Update all child aggregations and compositions, only if they are to save themselve (Lazy support) DIRECT OR RECURSIVE
                if (recursive &&
                    m_ProjectDataSourceSettings != null &&
                    !m_ProjectDataSourceSettings.UpdateChilds(recursive, throwException))
                    return false;
                // Reached only after the settings collection has saved without returning false, so
                // a failure in the settings leaves the aliases unsaved.
                if (recursive &&
                    m_ProjectAliass != null &&
                    !m_ProjectAliass.UpdateChilds(recursive, throwException))
                    return false;
            }
            // True also covers the invalid case, in which nothing was attempted.
            return true;
        }

        #endregion

 			#region "Public access methods"

        #region "Collections"

        /// <summary>
        /// Returns the key without calling OnAccess, in line with Identification.
        /// </summary>
        public Guid ID { 
            get { return m_ID; } 
        }

        /// <summary>
        /// Hides the base Parent with a typed version. The cast throws an InvalidCastException if
        /// m_Parent is not a ProjectDataSources collection.
        /// </summary>
        public new ProjectDataSources Parent
        {
            get
            {
                OnAccess();
                return (ProjectDataSources)m_Parent;
            }
        }

        /// <summary>
        /// Builds a new history collection through the root's factory on every read; the result is
        /// not stored in a field.
        /// </summary>
        public ProjectDataSourceHistories History
        {
            get
            {
                ProjectDataSourceHistories p = this.Root().Factory.CreateProjectDataSourceHistories(this.Root(), this);
                return p;
            }
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Stores the raw project Guid; unlike the optional links, Guid.Empty is later written to
        /// the database as is and not as DBNull.
        /// </summary>
        public Guid IDProject {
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
                    m_IDProject = value;
                    SetChanged();
                }
            }
        }

				/// <summary>
				/// Get an associated object with the object defined in description via an association
				/// </summary>
        public Project Project
        {  // "GET" PART ALONE USE EASY CODE GENERATION: NO ADDITIONAL CODING IS NECESSARY.  
            // Unlike the other association getters, this one does not call OnAccess. An empty
            // m_IDProject returns null.
            get
            {
                if (m_IDProject != Guid.Empty)
                {
                    // A cached object with that Guid is returned only if it really is a Project;
                    // any other type in the cache falls through to the query below.
                    ITreeBase o = this.Root().Cache.GetObject(m_IDProject);
                    if (o is Project) return (Project)o;
                    // The fallback collection has no parent and takes this object's read-only
                    // flag. It is filtered on the ID column with the Guid in upper-case text, for
                    // example WC_PREFIX + "ID='<GUID IN UPPER CASE>'", and then indexed by the
                    // same Guid.
                    Projects c = this.Root().Factory.CreateProjects(null, IsReadOnly);
                    c.Init(WC_PREFIX + Project.MEMBER_ID + "='" + m_IDProject.ToString().ToUpper() + "'");
                    return c[m_IDProject];
                }
                return null;
            }
        }

        /// <summary>
        /// The internal setter writes the field directly, without CanChange or SetChanged, so it
        /// does not mark the object changed; the other ...ID properties below behave the same way.
        /// </summary>
        public Guid DatabaseProviderID
        {
            get
            {
                return m_IDDatabaseProvider;
            }
            internal set
            {
                m_IDDatabaseProvider = value;
            }
        }

				/// <summary>
				/// Get or bind an associated object with the object defined in description via an assoiation
				/// </summary>
        public DatabaseProvider DatabaseProvider
        {  // "GET" PART ALONE USE EASY CODE GENERATION: NO ADDITIONAL CODING IS NECESSARY.  
            // Unlike the other associations, an empty m_IDDatabaseProvider makes the getter throw
            // EmptyMemberPropertyException instead of returning null.
            get
            {
                OnAccess();
                if (m_IDDatabaseProvider != Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(m_IDDatabaseProvider);
                    if (o is DatabaseProvider) return (DatabaseProvider)o;
                    DatabaseProviders c = this.Root().Factory.CreateDatabaseProviders(null, IsReadOnly);
                    c.Init(WC_PREFIX + DatabaseProvider.MEMBER_ID + "='" + m_IDDatabaseProvider.ToString().ToUpper() + "'");
                    return c[m_IDDatabaseProvider];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DatabaseProvider");
            }  // LET PART / "SET": 
            // This setter rejects bad input instead of clearing the link: null throws
            // DWCoreEmptyArgumentException, and a provider from a different root throws
            // InconsistentMemberPropertyException. In both cases SetChanged is never reached and
            // the field keeps its old value.
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Roots are compared with ==, and only a match copies the provider's
                        // Identification into m_IDDatabaseProvider.
                        if (this.Root() == value.Root())
                        {
                            m_IDDatabaseProvider = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("DatabaseProvider");
                    };
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// The setter takes any string, including null; the Name getter and IdentificationName then
        /// return null until Clear or RefreshMember resets it.
        /// </summary>
        public string Name {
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
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        public string Description {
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
                    m_Description = value;
                    SetChanged();
                }
            }
        }

        public string ConnectionString {
            get
            {
                OnAccess();
                return m_ConnectionString;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_ConnectionString = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// The getter hands out the stored IntValue and the setter replaces it with the given one.
        /// UpdateMember later reads its Null and Value properties.
        /// </summary>
        public IntValue ConnectionTimeout {
            get
            {
                OnAccess();
                return m_ConnectionTimeout;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_ConnectionTimeout = value;
                    SetChanged();
                }
            }
        }

        public string DatabasePath {
            get
            {
                OnAccess();
                return m_DatabasePath;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_DatabasePath = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// A plain int with no null state; it starts at 0, and Clear returns it to 0.
        /// </summary>
        public int ClusteringSlag {
            get
            {
                OnAccess();
                return m_ClusteringSlag;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_ClusteringSlag = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Same IntValue pattern as ConnectionTimeout: a null value is stored as DBNull by
        /// UpdateMember.
        /// </summary>
        public IntValue SchemaTSRequest {
            get
            {
                OnAccess();
                return m_SchemaTSRequest;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_SchemaTSRequest = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// A plain bool that Clear resets to false and RefreshMember reads through
        /// DWConvertion.ToBoolean.
        /// </summary>
        public bool UseLanguageOfUser {
            get
            {
                OnAccess();
                return m_UseLanguageOfUser;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_UseLanguageOfUser = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// A plain int with no null state, reset to 0 by Clear; WinLocalTrans below behaves the
        /// same way.
        /// </summary>
        public int WebLocalTrans {
            get
            {
                OnAccess();
                return m_WebLocalTrans;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_WebLocalTrans = value;
                    SetChanged();
                }
            }
        }

        public int WinLocalTrans {
            get
            {
                OnAccess();
                return m_WinLocalTrans;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_WinLocalTrans = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// IntValue member whose null state maps to DBNull; PlatoUIDGeneration below follows the
        /// same pattern.
        /// </summary>
        public IntValue PlatoPlaceHolder {
            get
            {
                OnAccess();
                return m_PlatoPlaceHolder;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_PlatoPlaceHolder = value;
                    SetChanged();
                }
            }
        }

        public IntValue PlatoUIDGeneration {
            get
            {
                OnAccess();
                return m_PlatoUIDGeneration;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_PlatoUIDGeneration = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// The getter loads lazy properties only while m_Lazy_XML is false and LazyLoaded() is
        /// false, so after the first load or an assignment it returns m_XML directly.
        /// </summary>
        public string XML {
            get
            {
                OnAccess();
                if ((m_Lazy_XML == false) && (!LazyLoaded()))
                    LoadLazyProperties(true);
                return m_XML;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    // Setting both flags makes the value count as loaded and edited. A later
                    // LoadLazy without refresh leaves it alone, and FreeUnchangedLazyProperties
                    // keeps it until UpdateMemberFinished clears the change mark.
                    m_XML = value;
                    m_Lazy_XML = true;
                    m_Changed_XML = true;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Direct Guid access to the XML definition link; the internal setter does not mark the
        /// object changed.
        /// </summary>
        public Guid XMLDefinitionID
        {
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
				/// Get or bind an associated object with the object defined in description via an association
				/// </summary>
        public XMLType XMLDefinition
        {  // "GET" PART ALONE USE EASY CODE GENERATION: NO ADDITIONAL CODING IS NECESSARY.  
            get
            {
                OnAccess();
                if (m_IDXMLDefinition != Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(m_IDXMLDefinition);
                    if (o is XMLType) return (XMLType)o;
                    XMLTypes c = this.Root().Factory.CreateXMLTypes(null, IsReadOnly);
                    c.Init(WC_PREFIX + XMLType.MEMBER_ID + "='" + m_IDXMLDefinition.ToString().ToUpper() + "'");
                    return c[m_IDXMLDefinition];
                }
                return null;
            }  // LET PART / "SET": 			
            // Unlike DatabaseProvider, this setter never throws for bad input: null or a value
            // from another root clears the link to Guid.Empty, and SetChanged still runs. The same
            // holds for the three association setters below.
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDXMLDefinition = value.Identification();
                        }
                        else
                        {
                            m_IDXMLDefinition = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDXMLDefinition = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Maps the stored Guid to an enum member through reflection. It scans the enum's public
        /// static fields, which are its members, and checks each EnumMetaIdentificationAttribute.
        /// The first attribute whose ID equals the upper-cased Guid text returns that member.
        /// </summary>
        public EDatabaseAuthenticationType DatabaseAuthenticationTypeEnum
        {
            get
            {
                OnAccess();

                System.Type enumType = typeof(EDatabaseAuthenticationType);
                System.Reflection.FieldInfo[] fieldInfo = enumType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

                foreach (System.Reflection.FieldInfo fi in fieldInfo)
                {
                    object[] attributes = fi.GetCustomAttributes(false);

                    for (int i = 0; i < attributes.Length; i++)
                    {
                        if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            // The comparison is ordinal and case-sensitive against Guid.ToString()
                            // in upper case. An attribute ID only matches if it is written in the
                            // hyphenated upper-case Guid format.
                            if (this.m_IDDatabaseAuthenticationType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attributes[i]).ID)
                            {
                                EDatabaseAuthenticationType value = (EDatabaseAuthenticationType)fi.GetValue(fi);
                                return value;
                            }
                        }
                    }
                }
                // Returned when no attribute ID matches the stored Guid, including any Guid that
                // no enum member carries.
                return EDatabaseAuthenticationType.Unknown;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                // The field is looked up by the member's name. A value that is not a defined
                // member name, such as a cast integer with no member, gives a null field and
                // leaves the Guid unchanged.
                System.Type type = value.GetType();
                System.Reflection.FieldInfo fi = type.GetField(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

                // CanChange(true) is evaluated before the null check on fi, so it runs even when
                // the value has no matching field.
                if (CanChange(true) && fi != null)
                {
                    object[] attributes = fi.GetCustomAttributes(false);
                    for (int i = 0; i < attributes.Length; i++)
                    {
                        if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            // new Guid throws a FormatException if the attribute ID is not Guid
                            // text. A member without the attribute leaves the field as it was and
                            // does not call SetChanged.
                            this.m_IDDatabaseAuthenticationType = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
                            SetChanged();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raw Guid behind both DatabaseAuthenticationTypeEnum and DatabaseAuthenticationType; the
        /// internal setter bypasses CanChange and SetChanged.
        /// </summary>
        public Guid DatabaseAuthenticationTypeID
        {
            get
            {
                return m_IDDatabaseAuthenticationType;
            }
            internal set
            {
                m_IDDatabaseAuthenticationType = value;
            }
        }

				/// <summary>
				/// Get or bind an associated object with the object defined in description via an association
				/// </summary>
        public DatabaseAuthenticationType DatabaseAuthenticationType
        {  // "GET" PART ALONE USE EASY CODE GENERATION: NO ADDITIONAL CODING IS NECESSARY.  
            // Resolves the same Guid that DatabaseAuthenticationTypeEnum maps, but to the tree
            // object: the cache is tried first, then a collection filtered on its ID. Guid.Empty
            // returns null.
            get
            {
                OnAccess();
                if (m_IDDatabaseAuthenticationType != Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(m_IDDatabaseAuthenticationType);
                    if (o is DatabaseAuthenticationType) return (DatabaseAuthenticationType)o;
                    DatabaseAuthenticationTypes c = this.Root().Factory.CreateDatabaseAuthenticationTypes(null, IsReadOnly);
                    c.Init(WC_PREFIX + DatabaseAuthenticationType.MEMBER_ID + "='" + m_IDDatabaseAuthenticationType.ToString().ToUpper() + "'");
                    return c[m_IDDatabaseAuthenticationType];
                }
                return null;
            }  // LET PART / "SET": 			
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDDatabaseAuthenticationType = value.Identification();
                        }
                        else
                        {
                            m_IDDatabaseAuthenticationType = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDDatabaseAuthenticationType = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Raw Guid for the provider-type link; the internal setter does not mark the object
        /// changed.
        /// </summary>
        public Guid DatabaseProviderTypeID
        {
            get
            {
                return m_IDDatabaseProviderType;
            }
            internal set
            {
                m_IDDatabaseProviderType = value;
            }
        }

				/// <summary>
				/// Get or bind an associated object with the object defined in description via an association
				/// </summary>
        public DatabaseProviderType DatabaseProviderType
        {  // "GET" PART ALONE USE EASY CODE GENERATION: NO ADDITIONAL CODING IS NECESSARY.  
            // Cache first, then a parentless collection filtered by the upper-case Guid;
            // Guid.Empty returns null.
            get
            {
                OnAccess();
                if (m_IDDatabaseProviderType != Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(m_IDDatabaseProviderType);
                    if (o is DatabaseProviderType) return (DatabaseProviderType)o;
                    DatabaseProviderTypes c = this.Root().Factory.CreateDatabaseProviderTypes(null, IsReadOnly);
                    c.Init(WC_PREFIX + DatabaseProviderType.MEMBER_ID + "='" + m_IDDatabaseProviderType.ToString().ToUpper() + "'");
                    return c[m_IDDatabaseProviderType];
                }
                return null;
            }  // LET PART / "SET": 			
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDDatabaseProviderType = value.Identification();
                        }
                        else
                        {
                            m_IDDatabaseProviderType = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDDatabaseProviderType = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Raw Guid for the project-content link; the internal setter does not mark the object
        /// changed.
        /// </summary>
        public Guid ProjectContentID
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
				/// Get or bind an associated object with the object defined in description via an association
				/// </summary>
        public ProjectContent ProjectContent
        {  // "GET" PART ALONE USE EASY CODE GENERATION: NO ADDITIONAL CODING IS NECESSARY.  
            // Same lookup as the other associations: a cached ProjectContent is returned directly,
            // otherwise it is queried by ID, and Guid.Empty yields null.
            get
            {
                OnAccess();
                if (m_IDProjectContent != Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(m_IDProjectContent);
                    if (o is ProjectContent) return (ProjectContent)o;
                    ProjectContents c = this.Root().Factory.CreateProjectContents(null, IsReadOnly);
                    c.Init(WC_PREFIX + ProjectContent.MEMBER_ID + "='" + m_IDProjectContent.ToString().ToUpper() + "'");
                    return c[m_IDProjectContent];
                }
                return null;
            }  // LET PART / "SET": 			
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDProjectContent = value.Identification();
                        }
                        else
                        {
                            m_IDProjectContent = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDProjectContent = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// A plain int, read by RefreshMember without a DBNull branch and written unconditionally
        /// by UpdateMember.
        /// </summary>
        public int ProjectContentState {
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
                    m_ProjectContentState = value;
                    SetChanged();
                }
            }
        }

        #endregion

        #region "Aggregations and Compositions"

        /// <summary>
        /// Created once, with this object as parent and its read-only flag. The collection is
        /// filtered on IDProjectDataSource equal to this object's upper-case Guid, and !IsNew is
        /// passed to Init. While the ID is Guid.Empty the getter returns null, and it creates
        /// nothing.
        /// </summary>
        public ProjectAliass ProjectAliass
        { // "GET" PART ONLY
            get
            {
                if (m_ProjectAliass == null && Identification() != Guid.Empty)
                {
                    m_ProjectAliass = this.Root().Factory.CreateProjectAliass(this, IsReadOnly);
                    m_ProjectAliass.Init( // Defines foreign key filter for retrieving
                           WC_PREFIX + ProjectAlias.MEMBER_IDPROJECTDATASOURCE + "='" + (this.Identification()).ToString().ToUpper() + "'",
                           !IsNew);
                }
                // The same instance is returned on every later read until Clear sets the field
                // back to null.
                return m_ProjectAliass;
            }
        }

        /// <summary>
        /// Built the same way as ProjectAliass: lazily, owned by this object, filtered by the
        /// foreign key to this data source, and null while the ID is empty.
        /// </summary>
        public ProjectDataSourceSettings ProjectDataSourceSettings
        { // "GET" PART ONLY
            get
            {
                if (m_ProjectDataSourceSettings == null && Identification() != Guid.Empty)
                {
                    m_ProjectDataSourceSettings = this.Root().Factory.CreateProjectDataSourceSettings(this, IsReadOnly);
                    m_ProjectDataSourceSettings.Init( // Defines foreign key filter for retrieving
                           WC_PREFIX + ProjectDataSourceSetting.MEMBER_IDPROJECTDATASOURCE + "='" + (this.Identification()).ToString().ToUpper() + "'",
                           !IsNew);
                }
                return m_ProjectDataSourceSettings;
            }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Asks the root's Data layer for a setting ID, passing the upper-cased project and
        /// data-source Guids, and returns null when this object has no ID. A non-empty answer is
        /// first looked up in the cache. A null answer returns null. Otherwise the setting is
        /// queried, and the first row of the result is returned.
        /// </summary>
        public ProjectDataSourceSetting CurrentUserValue()
        {
            if (Identification() != Guid.Empty)
            {
                string projectDataSourceSettingID = this.Root().Data.GetProjectDataSourceSetting(m_IDProject.ToString().ToUpper(), Identification().ToString().ToUpper());
                if (projectDataSourceSettingID != null && projectDataSourceSettingID.Length > 0)
                {
                    // new Guid throws a FormatException if the returned ID is not Guid text.
                    ITreeBase o = this.Root().Cache.GetObject(new Guid(projectDataSourceSettingID));
                    if (o is ProjectDataSourceSetting) return (ProjectDataSourceSetting)o;
                }
                if (projectDataSourceSettingID == null)
                    return null;

                // The filter column is this class's MEMBER_ID text, combined with the upper-cased
                // setting ID.
                string memberId = MEMBER_ID;
                ProjectDataSourceSettings c = this.Root().Factory.CreateProjectDataSourceSettings(null, IsReadOnly);
                string where = DataObjectBase.WC_PREFIX + memberId + " = '" + projectDataSourceSettingID.ToUpper() + "'";
                c.Init(where);
                // When several rows match, only the first is returned; when none match, the method
                // falls through to null.
                if (c.Count > 0)
                {
                    ProjectDataSourceSetting projectDataSourceSetting = c[0];
                    return projectDataSourceSetting;
                }
            }
            return null;
        }

				/// <summary>
				/// Retrieves a collection of ProjectDataSourceSettings objects with filtering control.
				/// Without a filter the full child collection is returned.
				/// </summary>
				/// <param name="filters"></param>
				/// <returns></returns>
        public ProjectDataSourceSettings SelectProjectDataSourceSettings(SelectionFilters filters)
        {
            // Null filters and filters whose text is empty both lead to the cached child
            // collection, which is itself null while this object has no ID.
            string select = String.Empty;
            if (filters != null)
                select = filters.ToString();
						// Without a filter return the full child collection
            if (select.Length <= 0)
                return this.ProjectDataSourceSettings;
						// Otherwise just retriever the children from the database and apply the filter
            ProjectDataSourceSettings c = this.Root().Factory.CreateProjectDataSourceSettings(null /* No parent */, false); // Collection by foreign key 
						// Defines foreign key filter for retrieving
            string wcFk = WC_PREFIX + ProjectDataSourceSetting.MEMBER_IDPROJECTDATASOURCE + "='" + (this.Identification()).ToString().ToUpper() + "'";
            // The foreign key filter is joined with AND and the filter is put in parentheses, so the
            // result can never contain settings of other data sources.
            c.Init(wcFk + " AND (" + select + ")");
            // The filtered collection is new on every call, has no parent and is opened with
            // read-only false whatever IsReadOnly is. It is not stored in
            // m_ProjectDataSourceSettings, so it does not take part in RefreshCollections,
            // unloading or UpdateWithChildCollections.
            return c;
        }

			#endregion

			#endregion

			#endregion
    }
}
