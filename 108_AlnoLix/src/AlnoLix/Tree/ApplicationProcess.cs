/*
 * Represents one stored application process as a data object whose fields mirror the columns named
 * by the MEMBER_* constants. RefreshMember fills the ordinary columns from a DataRow, while the
 * two large text columns, Descriptor and Definition, are loaded on demand through LoadLazy and can
 * be dropped again by FreeUnchangedLazyProperties. UpdateMember copies every field back into an
 * object array laid out by a DataTable's columns, and UpdateMemberFinished then clears the change
 * flags. Public setters share one pattern: an optional OnAccess, a CanChange(true) gate, the
 * assignment, then SetChanged. Reference properties turn stored GUIDs into objects through
 * Root().Cache, or by loading a one-off filtered collection.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Fungerar som en databärare och motsvararar en rad i tabellen TSApplicationProcess.
    /// Att hämta, skapa och radera objekt sker via klassen ApplicationProcesss.
    /// Åtkomst till objektet får endast ske då objektet inte håller på att uppdateras, dvs. IsDirty=false.
    /// </summary>
    public class ApplicationProcess : DataObjectBase 
	{
        #region Constants
        
            // Beskriver objektet i miljön...
            internal const string CLASSNAME = "ApplicationProcess";

            // Beskriver instansen av objektet i miljön.
            // Används bland annat för beskrivning i EM samt UPDATE & RETURN.
            internal const string OBJECT_TYPE  = "ApplicationProcess";

            // Beskriver om objektet administreras av SSO
            internal const bool OBJECTGROUP_SSO = false;

            /// <summary>
            /// Column names used as keys into DataRow and DataTable in RefreshMember, UpdateMember
            /// and LoadLazy, and returned unchanged by the matching Property_* accessors.
            /// </summary>
            internal const string MEMBER_ID = "ID";
            internal const string MEMBER_IDPROJECT = "IDProject";
            internal const string MEMBER_NAME = "Name";
            internal const string MEMBER_CATEGORY = "Category";
            internal const string MEMBER_IDNAMEPROJECTSHAREDSTRING = "IDNameProjectSharedString";
            internal const string MEMBER_IDDESCPROJECTSHAREDSTRING = "IDDescProjectSharedString";
            internal const string MEMBER_ENGINEVERSION = "EngineVersion";
            internal const string MEMBER_RUNTIMEVERSION = "RuntimeVersion";
            internal const string MEMBER_VERSION = "Version";
            internal const string MEMBER_DESCRIPTORTYPE = "DescriptorType";
            internal const string MEMBER_DESCRIPTOR = "Descriptor";
            internal const string MEMBER_DEFINITIONTYPE = "DefinitionType";
            internal const string MEMBER_DEFINITION = "Definition";
            internal const string MEMBER_ISNEWPROCESS = "IsNewProcess";

            #region Property strings
            /// <summary>
            /// The Property_* accessors make the internal column-name constants public, so outside
            /// code can name a member without access to the internal constants.
            /// </summary>
            public static string Property_ID
            {
                get { return ApplicationProcess.MEMBER_ID; }
            }
            public static string Property_IDProject
            {
                get { return ApplicationProcess.MEMBER_IDPROJECT; }
            }
            public static string Property_Name
            {
                get { return ApplicationProcess.MEMBER_NAME; }
            }
            public static string Property_Category
            {
                get { return ApplicationProcess.MEMBER_CATEGORY; }
            }
            public static string Property_IDNameProjectSharedString
            {
                get { return ApplicationProcess.MEMBER_IDNAMEPROJECTSHAREDSTRING; }
            }
            public static string Property_IDDescProjectSharedString
            {
                get { return ApplicationProcess.MEMBER_IDDESCPROJECTSHAREDSTRING; }
            }
            public static string Property_EngineVersion
            {
                get { return ApplicationProcess.MEMBER_ENGINEVERSION; }
            }
            public static string Property_RuntimeVersion
            {
                get { return ApplicationProcess.MEMBER_RUNTIMEVERSION; }
            }
            public static string Property_Version
            {
                get { return ApplicationProcess.MEMBER_VERSION; }
            }
            public static string Property_DescriptorType
            {
                get { return ApplicationProcess.MEMBER_DESCRIPTORTYPE; }
            }
            public static string Property_Descriptor
            {
                get { return ApplicationProcess.MEMBER_DESCRIPTOR; }
            }
            public static string Property_DefinitionType
            {
                get { return ApplicationProcess.MEMBER_DEFINITIONTYPE; }
            }
            public static string Property_Definition
            {
                get { return ApplicationProcess.MEMBER_DEFINITION; }
            }
            public static string Property_IsNewProcess
            {
                get { return ApplicationProcess.MEMBER_ISNEWPROCESS; }
            }

            #endregion
        #endregion

        /// <summary>
        /// Cached wrapper for Oid; built from m_ID on first read and rebuilt on the next read after
        /// Identification(Guid) assigns a new ID.
        /// </summary>
        ObjectId _id;
		#region Members

        /// <summary>
        /// Identity of the object; returned by ID and Identification(), and replaced only through
        /// Identification(Guid), which also clears the cached _id.
        /// </summary>
        private Guid m_ID = Guid.Empty;

        private Guid m_IDProject = Guid.Empty;

        /// <summary>
        /// Lists every column, including the two lazily loaded text columns, in the order of the
        /// constants above; a new collection is built on each call.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection()
            {
                ApplicationProcess.MEMBER_ID,
                ApplicationProcess.MEMBER_IDPROJECT,
                ApplicationProcess.MEMBER_NAME,
                ApplicationProcess.MEMBER_CATEGORY,
                ApplicationProcess.MEMBER_IDNAMEPROJECTSHAREDSTRING,
                ApplicationProcess.MEMBER_IDDESCPROJECTSHAREDSTRING,
                ApplicationProcess.MEMBER_ENGINEVERSION,
                ApplicationProcess.MEMBER_RUNTIMEVERSION,
                ApplicationProcess.MEMBER_VERSION,
                ApplicationProcess.MEMBER_DESCRIPTORTYPE,
                ApplicationProcess.MEMBER_DESCRIPTOR,
                ApplicationProcess.MEMBER_DEFINITIONTYPE,
                ApplicationProcess.MEMBER_DEFINITION,
                ApplicationProcess.MEMBER_ISNEWPROCESS
                };

        }

        /// <summary>
        /// String fields start as "" so getters on a fresh object return empty text; m_Descriptor
        /// and m_Definition can still become null when LoadLazy reads DBNull or
        /// FreeUnchangedLazyProperties drops them.
        /// </summary>
        private string m_Name = "";
        private string m_Category = "";
        private Guid m_IDNameProjectSharedString = Guid.Empty;
        private Guid m_IDDescProjectSharedString = Guid.Empty;
        private string m_EngineVersion = "";
        private string m_RuntimeVersion = "";
        private int m_Version;
        private int m_DescriptorType;
        private string m_Descriptor = "";
        /// <summary>
        /// m_Lazy_X means the text is present in memory, either read from a row or set by a caller;
        /// m_Changed_X means a caller set it since the last load or save. Together they decide
        /// whether LoadLazy overwrites the text and whether FreeUnchangedLazyProperties drops it.
        /// </summary>
        private bool m_Lazy_Descriptor;
        private bool m_Changed_Descriptor;
        private int m_DefinitionType;
        private string m_Definition = "";
        private bool m_Lazy_Definition;
        private bool m_Changed_Definition;
        /// <summary>
        /// Carries a null state that maps to DBNull in both RefreshMember and UpdateMember.
        /// </summary>
        private BoolValue m_IsNewProcess = new BoolValue(BoolValue.DefaultValue, false);

        #endregion Members
        #region Build / Remove / Init

        /// <summary>
        /// Only hands the parent collection and read-only flag to the base; fields keep their
        /// defaults until RefreshMember or the setters fill them.
        /// </summary>
        protected internal ApplicationProcess(DataCollectionBase<ApplicationProcess> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #endregion Build / Remove / Init

        #region TreeQBase-implementations
        public override Guid Identification()
        {
            return m_ID;
        }
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
            _id = null;
        }
        internal override string IdentificationColumn()
        {
            return (ApplicationProcess.MEMBER_ID);
        }
        internal override bool IsSsoMember()
        {
            return ApplicationProcess.OBJECTGROUP_SSO;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }
        /// <summary>
        /// Goes through OnAccess like the property getters, whereas Identification() and ID read
        /// m_ID directly.
        /// </summary>
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }
        public override string ObjectType()
        {
            return ApplicationProcess.CLASSNAME;
        }

        /// <summary>
        /// Static twin of ObjectType(), so the class name can be read without an instance.
        /// </summary>
        public static string ObjectName()
        {
            return ApplicationProcess.CLASSNAME;
        }
        #endregion TreeQBase-implementations

        #region Fundamental object handling

        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty) { return; }
        }

        #region Make Name unique

        /// <summary>
        /// Returns true and leaves m_Name untouched.
        /// </summary>
        protected override bool MakeNameUnique()
        { return true; }

        #endregion

        /// <summary>Återställer alla medlemmar.</summary>
		protected internal override void Clear()
		{
            // The base is cleared first, then each data field returns to its initial value; m_ID
            // and the lazy and changed flags are left as they are.
            base.Clear();

			// Property id (tot 13)
			m_IDProject = Guid.Empty;
			// Property name (tot 30)
			m_Name = "";
			// Property category (tot 15)
			m_Category = "";
			// Property id (tot 13)
			m_IDNameProjectSharedString = Guid.Empty;
			// Property id (tot 13)
			m_IDDescProjectSharedString = Guid.Empty;
			// Property engineVersion (tot 10)
			m_EngineVersion = "";
			// Property runtimeVersion (tot 10)
			m_RuntimeVersion = "";
			// Property version (tot 6)
			m_Version = 0;
			// Property type (tot 6)
			m_DescriptorType = 0;
			// Property descriptor (tot 1000000)
			m_Descriptor = "";
			// Property type (tot 6)
			m_DefinitionType = 0;
			// Property definition (tot 1000000)
			m_Definition = "";
			// Property isNewProcess (tot 1)
			m_IsNewProcess.SetNull();
        }

		#region Lazy Classloading

		/// <summary>
		/// Matches RefreshMember, which never reads Descriptor or Definition; those two columns
		/// arrive only through LoadLazy.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return true;
		}

		/// <summary>Set values from database.</summary>
		internal override void RefreshMember(DataRow dr)
		{
			// GUID columns go through ToString and DWConvertion.ToGuid. Name, Category,
			// EngineVersion and RuntimeVersion are cast straight to string, so a DBNull in any of
			// them raises InvalidCastException.
			m_ID = DWConvertion.ToGuid(dr[ApplicationProcess.MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[ApplicationProcess.MEMBER_IDPROJECT].ToString());
			m_Name = (System.String)dr[ApplicationProcess.MEMBER_NAME];
			m_Category = (System.String)dr[ApplicationProcess.MEMBER_CATEGORY];
			// Nullable reference columns map DBNull to Guid.Empty; UpdateMember reverses this by
			// writing DBNull for Guid.Empty.
			if (!(dr[ApplicationProcess.MEMBER_IDNAMEPROJECTSHAREDSTRING] is System.DBNull))
			{
				m_IDNameProjectSharedString = DWConvertion.ToGuid(dr[ApplicationProcess.MEMBER_IDNAMEPROJECTSHAREDSTRING].ToString());
			}
			else
			{
				m_IDNameProjectSharedString = Guid.Empty;
			}
			if (!(dr[ApplicationProcess.MEMBER_IDDESCPROJECTSHAREDSTRING] is System.DBNull))
			{
				m_IDDescProjectSharedString = DWConvertion.ToGuid(dr[ApplicationProcess.MEMBER_IDDESCPROJECTSHAREDSTRING].ToString());
			}
			else
			{
				m_IDDescProjectSharedString = Guid.Empty;
			}
			m_EngineVersion = (System.String)dr[ApplicationProcess.MEMBER_ENGINEVERSION];
			m_RuntimeVersion = (System.String)dr[ApplicationProcess.MEMBER_RUNTIMEVERSION];
			// Convert.ToInt32 on a DBNull throws InvalidCastException, so these integer columns
			// must hold values.
			m_Version = Convert.ToInt32(dr[ApplicationProcess.MEMBER_VERSION]);
			m_DescriptorType = Convert.ToInt32(dr[ApplicationProcess.MEMBER_DESCRIPTORTYPE]);
			m_DefinitionType = Convert.ToInt32(dr[ApplicationProcess.MEMBER_DEFINITIONTYPE]);
			// Sets the value on the existing BoolValue, or marks it null, rather than swapping the
			// field for a new instance.
			if (!(dr[ApplicationProcess.MEMBER_ISNEWPROCESS] is System.DBNull))
			{
				m_IsNewProcess.Value = DWConvertion.ToBoolean(dr[ApplicationProcess.MEMBER_ISNEWPROCESS]);
			}
			else
			{
				m_IsNewProcess.SetNull();
			}
		}

		/// <summary>Update object members.</summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
            // Loads the large text columns before copying. Otherwise a never-loaded field ("") or
            // one freed by FreeUnchangedLazyProperties (null) would be written into the row in
            // place of the stored text.
            if (!LazyLoaded())
            {
                LoadLazyProperties(true);
            }
				// Each value is placed by looking up its column's position in dt, so arr follows
				// dt's column order, not DataMembers(). A column missing from dt gives IndexOf -1
				// and an IndexOutOfRangeException.
				arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_ID)] = m_ID;
				arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_IDPROJECT)] = m_IDProject;
				arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_NAME)] = m_Name;
				arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_CATEGORY)] = m_Category;
				// Guid.Empty means "no reference" and is stored as DBNull.
				if (m_IDNameProjectSharedString == Guid.Empty)
				{
					arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_IDNAMEPROJECTSHAREDSTRING)] = System.DBNull.Value;
				}
				else
				{
					arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_IDNAMEPROJECTSHAREDSTRING)] = m_IDNameProjectSharedString;
				}
				if (m_IDDescProjectSharedString == Guid.Empty)
				{
					arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_IDDESCPROJECTSHAREDSTRING)] = System.DBNull.Value;
				}
				else
				{
					arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_IDDESCPROJECTSHAREDSTRING)] = m_IDDescProjectSharedString;
				}
				arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_ENGINEVERSION)] = m_EngineVersion;
				arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_RUNTIMEVERSION)] = m_RuntimeVersion;
				arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_VERSION)] = m_Version;
				arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_DESCRIPTORTYPE)] = m_DescriptorType;
				arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_DESCRIPTOR)] = m_Descriptor;
				arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_DEFINITIONTYPE)] = m_DefinitionType;
				arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_DEFINITION)] = m_Definition;
				// A null BoolValue is stored as DBNull; otherwise its bool value is stored.
				if (m_IsNewProcess.Null)
				{
					arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_ISNEWPROCESS)] = System.DBNull.Value;
				}
				else
				{
					arr[dt.Columns.IndexOf(ApplicationProcess.MEMBER_ISNEWPROCESS)] = m_IsNewProcess.Value;
				}
        }

		/// <summary>Avsluta update med att återställa ändringsflaggorna.</summary>
		protected override void UpdateMemberFinished()
		{
            // Runs after a save. Clearing only the changed flags keeps the saved text in memory
            // but lets the next FreeUnchangedLazyProperties drop it.
            m_Changed_Descriptor = false;
            m_Changed_Definition = false;
        }

		/// <summary>Hämta de Large och TEXT kolumner</summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
            // An invalid object leaves all lazy fields and flags untouched.
            if (!IsValid)
            {
                return;
            }
			// The condition reduces to "not loaded, or refresh". Example: Descriptor already
			// loaded and refresh false, so a pending edit survives. With refresh true the row's
			// text replaces it and the changed flag is reset, which discards the edit.
			if (!m_Lazy_Descriptor || (m_Lazy_Descriptor && refresh == true))
			{
				if (!(dr[ApplicationProcess.MEMBER_DESCRIPTOR] is System.DBNull))
				{
					m_Descriptor = (System.String)dr[ApplicationProcess.MEMBER_DESCRIPTOR];
				}
				else
				{
					// DBNull becomes null, not the "" that Clear uses, so the Descriptor getter
					// can return null.
					m_Descriptor = null;
				}
				m_Lazy_Descriptor = true;
				m_Changed_Descriptor = false;
			}
			// Definition follows exactly the same load rule as Descriptor above.
			if (!m_Lazy_Definition || (m_Lazy_Definition && refresh == true))
			{
				if (!(dr[ApplicationProcess.MEMBER_DEFINITION] is System.DBNull))
				{
					m_Definition = (System.String)dr[ApplicationProcess.MEMBER_DEFINITION];
				}
				else
				{
					m_Definition = null;
				}
				m_Lazy_Definition = true;
				m_Changed_Definition = false;
			}
		}

		/// <summary>Fria de Large och TEXT kolumnerna som inte är ändrade</summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only text that is loaded and unchanged is dropped. Edited text stays until
			// UpdateMemberFinished clears its changed flag after a save.
			if (m_Lazy_Descriptor && !m_Changed_Descriptor)
			{
				m_Lazy_Descriptor = false;
				m_Descriptor = null;
			}
			if (m_Lazy_Definition && !m_Changed_Definition)
			{
				m_Lazy_Definition = false;
				m_Definition = null;
			}
		}
		#endregion // Lazy classloading...



        /// <summary>Save if any changed and valid and return true if ok</summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Returns true without saving when the object is invalid, or is neither checked out
            // nor new. False comes only from a failed Update, which receives throwException
            // unchanged.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                        if (!Update(throwException))
                        {
                            return false;
                        }
                }
            }
            return true;
        }
		#endregion // Fundamental object handling


        #region Property methods


        public Guid ID
        {
            get { return m_ID; }
        }

        /// <summary>
        /// Builds the ObjectId once from m_ID and reuses it until Identification(Guid) sets _id
        /// back to null.
        /// </summary>
        public ZalneZa.Common.ObjectId  Oid
        {
              get
              {
                if (_id == null)
                  _id =  new ZalneZa.Common.ObjectId(m_ID);
                return _id;
              }        
         }

        /// <summary>
        /// Each read asks the root's factory for a fresh history collection for this object;
        /// nothing is cached here.
        /// </summary>
        public  ApplicationProcessHistories History
        {
            get
            {
                ApplicationProcessHistories histories = Root().Factory.CreateApplicationProcessHistories(this.Root(), this);
                return histories;
            }
        }


        // Property id is required ...
        public Guid IDProject
        {
            get { OnAccess(); return m_IDProject; }
            // A value is dropped silently when CanChange(true) is false. OnAccess runs first only
            // when the root allows setters to refresh members.
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) 
                {
                    m_IDProject = value;
                    // Project is read after m_IDProject is assigned, so it resolves the new
                    // project. When that project exists and the current Parent isn't its
                    // ApplicationProcesss collection, the object moves to that collection before
                    // it is marked changed.
                    if ((Project != null) && (!this.Parent.Equals(Project.ApplicationProcesss)))
                    {
                        ApplicationContext.Log.Debug(this.GetType(), 101, "ApplicationProcess {0} is changing Parent to {1}", this.Identification(), Project.Identification());
                        Parent = Project.ApplicationProcesss;
                    }
                    SetChanged();
                }
            }
        }
        // Returns Null if not found
        public Project Project
        {
            get
            {
                // Guid.Empty yields null. Otherwise the root cache is tried first, and on a miss a
                // one-off Projects collection is loaded with a filter on the upper-case GUID text
                // and indexed by the ID.
                if (m_IDProject != Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDProject);
                    if (obj is Project)
                    {
                        return (Project)obj;
                    } 
                    // Hemmasnickrat sätt som kringgår normal cache-hantering...
                  	Projects collection = Root().Factory.CreateProjects(null, this.IsReadOnly);
                  	collection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
                 	return (Project) collection[m_IDProject];
                }
                return null;
            }
        }


        // Property name is required ...
        public string Name
        {
            get { OnAccess(); return m_Name; }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // Same gate as IDProject: a rejected change leaves m_Name as it was and SetChanged
                // is not called.
                if (CanChange(true)) 
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }
        // Property category is required ...
        public string Category
        {
            get { OnAccess(); return m_Category; }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) 
                {
                    m_Category = value;
                    SetChanged();
                }
            }
        }
        // Property ID is required ...
        // Setter for unique ID for string in projectsharedstringstable
        public Guid NameProjectSharedStringID
        {
            // Reads the field without OnAccess. The internal setter bypasses CanChange and
            // SetChanged, so assigning through it does not mark the object changed.
            get { return m_IDNameProjectSharedString; }
            internal set { m_IDNameProjectSharedString = value; }
        }

        /// <summary>Referens till ProjectSharedStrings</summary>
        /// <remarks>Getter och setter för idnameprojectsharedstring.</remarks>
        public ProjectSharedString NameProjectSharedString
        {
            get
            {
                OnAccess();
                // Resolved like Project: cache first, then a filtered ProjectSharedStrings
                // collection loaded just for this ID.
                if (m_IDNameProjectSharedString != Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDNameProjectSharedString);
                    if (obj is ProjectSharedString)
                    {
                        return (ProjectSharedString)obj;
                    }
                // Hemmasnickrat sätt som kringgår normal cache-hantering...
                ProjectSharedStrings collection = Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
               	collection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDNameProjectSharedString.ToString().ToUpper() + "'");
                return (ProjectSharedString)  collection[m_IDNameProjectSharedString];
                }
                return null;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    // Only an object with the same Root() as this one is stored by its ID. One
                    // from another root, like null, clears the reference, and in every case the
                    // object is marked changed.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDNameProjectSharedString = value.Identification();
                        }
                        else
                        {
                            // Hidden in data, so clear ref to data...
                            m_IDNameProjectSharedString = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDNameProjectSharedString = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }
        // Property id is required ...

          // Setter for unique ID for string in projectsharedstringstable
        public Guid DescProjectSharedStringID
        {
            // Same as NameProjectSharedStringID: direct field access, and the internal setter does
            // not mark a change.
            get { return m_IDDescProjectSharedString; }
            internal set { m_IDDescProjectSharedString = value; }
        }
        /// <summary>Referens till ProjectSharedStrings</summary>
        /// <remarks>Getter och setter för iddescprojectsharedstring.</remarks>
        public ProjectSharedString DescProjectSharedString
        {
            get
            {
                OnAccess();
                // Resolved in the same two steps as NameProjectSharedString.
                if (m_IDDescProjectSharedString != Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDDescProjectSharedString);
                    if (obj is ProjectSharedString)
                    {
                        return (ProjectSharedString)obj;
                    }
                    // Hemmasnickrat sätt som kringgår normal cache-hantering...
                   	ProjectSharedStrings collection = Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
                  	collection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDDescProjectSharedString.ToString().ToUpper() + "'");
                 	return (ProjectSharedString) collection[m_IDDescProjectSharedString];
                }
                return null;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    // Same root rule as the name reference: foreign or null values store
                    // Guid.Empty.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDDescProjectSharedString = value.Identification();
                        }
                        else
                        {
                            // Hidden in data, so clear ref to data...
                           m_IDDescProjectSharedString = Guid.Empty;
                      }
                    }
                    else
                    {
                        m_IDDescProjectSharedString = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }
        // Property engineVersion is required ...
        public string EngineVersion
        {
            get { OnAccess(); return m_EngineVersion; }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) 
                {
                    m_EngineVersion = value;
                    SetChanged();
                }
            }
        }
        // Property runtimeVersion is required ...
        public string RuntimeVersion
        {
            get { OnAccess(); return m_RuntimeVersion; }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) 
                {
                    m_RuntimeVersion = value;
                    SetChanged();
                }
            }
        }
        // Property version is required ...
        public int Version
        {
            get { OnAccess(); return m_Version; }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) 
                {
                    // Any int is accepted; no range check is applied.
                    m_Version = value;
                    SetChanged();
                }
            }
        }
        // Property type is required ...
        public int DescriptorType
        {
            get { OnAccess(); return m_DescriptorType; }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) 
                {
                    m_DescriptorType = value;
                    SetChanged();
                }
            }
        }
        // Property descriptor is required ...
        public string Descriptor
        {
            get {
				OnAccess();
				// m_Lazy_Descriptor is checked first, so text already loaded or set by a caller is
				// returned without touching the data source.
				if (!m_Lazy_Descriptor && !LazyLoaded())
				{
					LoadLazyProperties(true);
				}
				return m_Descriptor;
			}
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) 
                {
                    // Marking the text loaded and changed protects it from being overwritten by a
                    // non-refresh LoadLazy and from being dropped by FreeUnchangedLazyProperties
                    // until it is saved.
                    m_Descriptor = value;
					m_Lazy_Descriptor = true;
					m_Changed_Descriptor = true;
                    SetChanged();
                }
            }
        }
        // Property type is required ...
        public int DefinitionType
        {
            get { OnAccess(); return m_DefinitionType; }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) 
                {
                    m_DefinitionType = value;
                    SetChanged();
                }
            }
        }
        // Property definition is required ...
        public string Definition
        {
            get {
				OnAccess();
				// Same load-on-first-read rule as Descriptor.
				if (!m_Lazy_Definition && !LazyLoaded())
				{
					LoadLazyProperties(true);
				}
				return m_Definition;
			}
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) 
                {
                    // Same loaded and changed marking as the Descriptor setter, with the same
                    // effect until the next save.
                    m_Definition = value;
					m_Lazy_Definition = true;
					m_Changed_Definition = true;
                    SetChanged();
                }
            }
        }
        // Property isNewProcess is required ...
        public BoolValue IsNewProcess
        {
            get { OnAccess(); return m_IsNewProcess; }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true)) 
                {
                    // Replaces the whole BoolValue with the caller's instance instead of copying
                    // its value.
                    m_IsNewProcess = value;
                    SetChanged();
                }
            }
        }

        #endregion Property methods
    }
}
