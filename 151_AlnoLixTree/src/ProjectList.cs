/*
 * Holds one row of a project-list record in memory and mirrors each column in a private field.
 * RefreshMember copies the row into the fields, UpdateMember writes them back into a value array
 * by column index, and UpdateMemberFinished then clears the change flags. The Stream, XML and
 * XMLObjectRef columns load lazily: LoadLazy fills them, getters load them on demand, and
 * FreeUnchangedLazyProperties releases the ones that were not edited. Public setters call OnAccess
 * when the root allows it and change a field only after CanChange(true), then call SetChanged.
 * Reference properties turn a stored Guid into an object, first through the root cache and then
 * through a one-row query on a collection.
 */
using System;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix;
using System.Data;
using System.Reflection;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    public class ProjectList : DataObjectBase
    {
        /// <summary>
        /// These strings are the column names. RefreshMember, UpdateMember and LoadLazy index rows
        /// and arrays with them, so renaming one must match the table.
        /// </summary>
        internal const string CLASSNAME = "ProjectList";
        internal const string OBJECT_TYPE = "ProjectList";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID"; 
        internal const string MEMBER_IDPROJECTLISTTYPE = "IDProjectListType"; 
        internal const string MEMBER_IDPROJECT = "IDProject"; 
        internal const string MEMBER_NAME = "Name"; 
        internal const string MEMBER_DESCRIPTION = "Description"; 
        internal const string MEMBER_ISGLOBAL = "IsGlobal"; 
        internal const string MEMBER_STREAM = "Stream"; 
        internal const string MEMBER_XML = "XML"; 
        internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition"; 
        internal const string MEMBER_XMLOBJECTREF = "XMLObjectRef"; 
        internal const string MEMBER_IDXMLOBJECTDEFINITION = "IDXMLObjectDefinition"; 
        internal const string MEMBER_OWNERID = "OwnerID"; 
        internal const string MEMBER_OLDNAME = "OldName"; 
        internal const string MEMBER_IDSTRINGHIERARCHY = "IDStringHierarchy"; 
        internal const string MEMBER_IDPROJECTCONTENT = "IDProjectContent"; 
        internal const string MEMBER_PROJECTCONTENTSTATE = "ProjectContentState";

        /// <summary>
        /// Created on the first read of Properties and then reused; UpdateProperties skips it while
        /// it is still null.
        /// </summary>
        private Properties m_Properties;
        private Guid m_ID;
        private Guid m_IDProjectListType;
        private Guid m_IDProject;
        private string m_Description;
        private bool m_IsGlobal;
        private byte[] m_Stream;
        /// <summary>
        /// For each lazy column, the _Lazy_ flag means the field holds a loaded or locally set
        /// value, and the _Changed_ flag means the value was set locally and not yet written back.
        /// </summary>
        private bool m_Lazy_Stream = false;
        private bool m_Changed_Stream = false;
        private string m_XML;
        private bool m_Lazy_XML = false;
        private bool m_Changed_XML = false;
        private Guid m_IDXMLDefinition;
        private string m_XMLObjectRef;
        private bool m_Lazy_XMLObjectRef = false;
        private bool m_Changed_XMLObjectRef = false;
        private Guid m_IDXMLObjectDefinition;
        private string m_OwnerID;
        private string m_OldName;
        private Guid m_IDStringHierarchy;
        private Guid m_IDProjectContent;
        private int m_ProjectContentState;



        #region Enumeration and MetaData


		/// <summary>
		/// These static getters let callers name a column without an instance, and each returns the
		/// matching MEMBER_ constant.
		/// </summary>
		public static string Property_ID {
			get { return MEMBER_ID; }
		}


		public static string Property_IDProjectListType {
			get { return MEMBER_IDPROJECTLISTTYPE; }
		}


		public static string Property_IDProject {
			get { return MEMBER_IDPROJECT; }
		}


		public static string Property_Name {
			get { return MEMBER_NAME; }
		}


		public static string Property_Description {
			get { return MEMBER_DESCRIPTION; }
		}


		public static string Property_IsGlobal {
			get { return MEMBER_ISGLOBAL; }
		}


		public static string Property_Stream {
			get { return MEMBER_STREAM; }
		}


		public static string Property_XML {
			get { return MEMBER_XML; }
		}


		public static string Property_IDXMLDefinition {
			get { return MEMBER_IDXMLDEFINITION; }
		}


		public static string Property_XMLObjectRef {
			get { return MEMBER_XMLOBJECTREF; }
		}


		public static string Property_IDXMLObjectDefinition {
			get { return MEMBER_IDXMLOBJECTDEFINITION; }
		}


		public static string Property_OwnerID {
			get { return MEMBER_OWNERID; }
		}


		public static string Property_OldName {
			get { return MEMBER_OLDNAME; }
		}


		public static string Property_IDStringHierarchy {
			get { return MEMBER_IDSTRINGHIERARCHY; }
		}


		public static string Property_IDProjectContent {
			get { return MEMBER_IDPROJECTCONTENT; }
		}


		public static string Property_ProjectContentState {
			get { return MEMBER_PROJECTCONTENTSTATE; }
		}

            
        /// <summary>
        /// Returns a new collection on every call, listing all 16 columns in declaration order.
        /// </summary>
        internal override StringCollection DataMembers()
		{
			return new StringCollection() {MEMBER_ID,MEMBER_IDPROJECTLISTTYPE,MEMBER_IDPROJECT,MEMBER_NAME,MEMBER_DESCRIPTION,MEMBER_ISGLOBAL,MEMBER_STREAM,MEMBER_XML,MEMBER_IDXMLDEFINITION,MEMBER_XMLOBJECTREF,MEMBER_IDXMLOBJECTDEFINITION,MEMBER_OWNERID,MEMBER_OLDNAME,MEMBER_IDSTRINGHIERARCHY,MEMBER_IDPROJECTCONTENT,MEMBER_PROJECTCONTENTSTATE};
		}

        #endregion



        protected internal ProjectList(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}
        /// <summary>
        /// Starts empty, so IdentificationName returns "" and not null before any row is read.
        /// </summary>
        private string m_Name = string.Empty; 
        /// <summary>
        /// Returns the ID without calling OnAccess, so it never triggers a refresh, unlike
        /// IdentificationName below.
        /// </summary>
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
            return this.m_Name;
        }
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void UpdateProperties()
        {
            if (this.m_Properties != null)
            {
                m_Properties.Update();
            }
        }

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return true;
        }
        /// <summary>
        /// Resets every column field except m_ID; m_Name becomes empty, while the other strings and
        /// the stream become null. The lazy and change flags are left as they are.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDProjectListType = System.Guid.Empty; 
            m_IDProject = System.Guid.Empty; 
            m_Name = string.Empty; 
            m_Description = null; 
            m_IsGlobal = false; 
            m_Stream = null; 
            m_XML = null; 
            m_IDXMLDefinition = System.Guid.Empty; 
            m_XMLObjectRef = null; 
            m_IDXMLObjectDefinition = System.Guid.Empty; 
            m_OwnerID = null; 
            m_OldName = null; 
            m_IDStringHierarchy = System.Guid.Empty; 
            m_IDProjectContent = System.Guid.Empty; 
            m_ProjectContentState = 0; 

        }
        internal override bool SupportLazyLoading()
        {
            return true;
        }
        
        /// <summary>
        /// Reads every column except the three lazy ones. Name is cast directly, so a DBNull there
        /// throws InvalidCastException. The nullable Guid columns fall back to Guid.Empty, and
        /// Convert.ToInt32 throws on a DBNull ProjectContentState.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString()); 
            m_IDProjectListType = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTLISTTYPE].ToString()); 
            m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString()); 
            m_Name = (string) dr[MEMBER_NAME]; 
            if (!(dr[MEMBER_DESCRIPTION] is DBNull)) m_Description = (string) dr[MEMBER_DESCRIPTION]; else m_Description = null; 
            m_IsGlobal = DWConvertion.ToBoolean(dr[MEMBER_ISGLOBAL]); 
            if (!(dr[MEMBER_IDXMLDEFINITION] is DBNull)) m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString()); else m_IDXMLDefinition = System.Guid.Empty; 
            if (!(dr[MEMBER_IDXMLOBJECTDEFINITION] is DBNull)) m_IDXMLObjectDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLOBJECTDEFINITION].ToString()); else m_IDXMLObjectDefinition = System.Guid.Empty; 
            if (!(dr[MEMBER_OWNERID] is DBNull)) m_OwnerID = (string) dr[MEMBER_OWNERID]; else m_OwnerID = null; 
            if (!(dr[MEMBER_OLDNAME] is DBNull)) m_OldName = (string) dr[MEMBER_OLDNAME]; else m_OldName = null; 
            if (!(dr[MEMBER_IDSTRINGHIERARCHY] is DBNull)) m_IDStringHierarchy = DWConvertion.ToGuid(dr[MEMBER_IDSTRINGHIERARCHY].ToString()); else m_IDStringHierarchy = System.Guid.Empty; 
            if (!(dr[MEMBER_IDPROJECTCONTENT] is DBNull)) m_IDProjectContent = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCONTENT].ToString()); else m_IDProjectContent = System.Guid.Empty;
			m_ProjectContentState = Convert.ToInt32(dr[MEMBER_PROJECTCONTENTSTATE]); 

        }
		
		
		
		
		  
        /// <summary>
        /// Loads the lazy columns first unless the base reports them loaded, so never-read Stream,
        /// XML and XMLObjectRef values are not written as null by mistake. Each value lands at its
        /// column's index; a missing column gives IndexOf -1 and the assignment throws.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            if (!LazyLoaded()) LoadLazyProperties(true);
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID; 
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTLISTTYPE)] = m_IDProjectListType; 
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject; 
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name; 
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description; 
            arr[dt.Columns.IndexOf(MEMBER_ISGLOBAL)] = m_IsGlobal; 
            arr[dt.Columns.IndexOf(MEMBER_STREAM)] = m_Stream; 
            arr[dt.Columns.IndexOf(MEMBER_XML)] = m_XML; 
			// Guid.Empty in a reference column is written as DBNull, mirroring RefreshMember. The
			// strings, by contrast, are written as-is, including null.
			if (m_IDXMLDefinition == System.Guid.Empty) arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = System.DBNull.Value;
			else arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = m_IDXMLDefinition;
            arr[dt.Columns.IndexOf(MEMBER_XMLOBJECTREF)] = m_XMLObjectRef; 
			if (m_IDXMLObjectDefinition == System.Guid.Empty) arr[dt.Columns.IndexOf(MEMBER_IDXMLOBJECTDEFINITION)] = System.DBNull.Value;
			else arr[dt.Columns.IndexOf(MEMBER_IDXMLOBJECTDEFINITION)] = m_IDXMLObjectDefinition;
            arr[dt.Columns.IndexOf(MEMBER_OWNERID)] = m_OwnerID; 
            arr[dt.Columns.IndexOf(MEMBER_OLDNAME)] = m_OldName; 
			if (m_IDStringHierarchy == System.Guid.Empty) arr[dt.Columns.IndexOf(MEMBER_IDSTRINGHIERARCHY)] = System.DBNull.Value;
			else arr[dt.Columns.IndexOf(MEMBER_IDSTRINGHIERARCHY)] = m_IDStringHierarchy;
			if (m_IDProjectContent == System.Guid.Empty) arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = System.DBNull.Value;
			else arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = m_IDProjectContent;
			arr[dt.Columns.IndexOf(MEMBER_PROJECTCONTENTSTATE)] = m_ProjectContentState; 

        }
        /// <summary>
        /// Clearing the change flags after a write lets FreeUnchangedLazyProperties release these
        /// values later.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
			m_Changed_Stream = false;
			m_Changed_XML = false;
			m_Changed_XMLObjectRef = false;
        }
        /// <summary>
        /// Each condition reduces to "not yet loaded, or refresh requested". With refresh set, any
        /// locally set value is overwritten and its change flag cleared. Nothing happens while
        /// IsValid is false.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (this.IsValid)
            {
                if (!m_Lazy_Stream  ||  (m_Lazy_Stream  &&  refresh != false))
				{
					if (!(dr[MEMBER_STREAM] is DBNull)) m_Stream = (byte[]) dr[MEMBER_STREAM]; else m_Stream = null; 
					m_Lazy_Stream = true;
					m_Changed_Stream = false;
				}
                if (!m_Lazy_XML  ||  (m_Lazy_XML  &&  refresh != false))
				{
					if (!(dr[MEMBER_XML] is DBNull)) m_XML = (string) dr[MEMBER_XML]; else m_XML = null; 
					m_Lazy_XML = true;
					m_Changed_XML = false;
				}
                if (!m_Lazy_XMLObjectRef  ||  (m_Lazy_XMLObjectRef  &&  refresh != false))
				{
					if (!(dr[MEMBER_XMLOBJECTREF] is DBNull)) m_XMLObjectRef = (string) dr[MEMBER_XMLOBJECTREF]; else m_XMLObjectRef = null; 
					m_Lazy_XMLObjectRef = true;
					m_Changed_XMLObjectRef = false;
				}
            }
            
            
        }
		/// <summary>
		/// Drops only values that are loaded and unedited, and resets their flag so the next getter
		/// reloads them. For example, an edited XML with m_Changed_XML true survives until
		/// UpdateMemberFinished clears it.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive) 
        {
		    
			if (m_Lazy_Stream && !m_Changed_Stream)
			{
				m_Lazy_Stream = false;
				m_Stream = null;
			}		
			if (m_Lazy_XML && !m_Changed_XML)
			{
				m_Lazy_XML = false;
				m_XML = null;
			}		
			if (m_Lazy_XMLObjectRef && !m_Changed_XMLObjectRef)
			{
				m_Lazy_XMLObjectRef = false;
				m_XMLObjectRef = null;
			}		
		}
		/// <summary>
		/// There are no child collections to walk. Update runs only for a checked-out or new
		/// object, and false comes back only when that Update fails; an invalid object reports
		/// true.
		/// </summary>
		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
		{
	        if (this.IsValid)
			{
				if (IsCheckedout  ||  IsNew)
				{
					if (!Update(throwException)) return false;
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

        public ProjectLists Parent
        {
            get
            {
                OnAccess();
                // Casts the parent held by the base class, so a parent of another collection type
                // throws InvalidCastException here.
                return (ProjectLists)m_Parent;
            }
        }

        /// <summary>
        /// Get the history of the project list.
        /// </summary>
        public ProjectListHistories History
        {
            // Builds a new history collection through the factory on every read and does not cache
            // it.
            get
            {
                ProjectListHistories objHis = this.Root().Factory.CreateProjectListHistories(this.Root(), this);
                return objHis;
            }
        }
        
        
        public Properties Properties
        {
            get
            {
                if (this.m_Properties == null) 
                {
                    this.m_Properties = new Properties(this.Root());
                    this.m_Properties.Init(this);
                }
                return m_Properties;
            }
        }

        /// <summary>
        /// Scans EProjectListType's public static fields for an EnumMetaIdentificationAttribute
        /// whose ID equals the stored Guid's upper-case string. IDs must therefore be in that form,
        /// such as "0A1B…-…", to match. If no field matches, the result is Unknown.
        /// </summary>
        public EProjectListType ProjectListTypeEnum
        {
            get 
            {
                OnAccess();
                Type typEnum = typeof(EProjectListType);
                foreach (FieldInfo fieldInfo in typEnum.GetFields(BindingFlags.Static|BindingFlags.Public))
                {
                    object[] attribs = fieldInfo.GetCustomAttributes(false);
                    for (int i=0; i<attribs.Length;i++)
                    {
                        if (attribs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            if (m_IDProjectListType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attribs[i]).ID)
                            {                               
                                // For a static field the argument to GetValue is ignored, so the
                                // call returns the enum member.
                                return (EProjectListType)fieldInfo.GetValue(fieldInfo);
                            }
                        }
                    }
                }                
                return EProjectListType.Unknown;
            }
            // Finds the field by the value's name. A value with no single named member gives
            // GetField null, and nothing changes. new Guid throws FormatException if the
            // attribute's ID is not a valid Guid.
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                Type typEnum = value.GetType();                
                FieldInfo fieldInfo = typEnum.GetField(value.ToString(), System.Reflection.BindingFlags.Static|BindingFlags.Public);
                if (fieldInfo != null && CanChange(true))
                {
                    object[] attribs = fieldInfo.GetCustomAttributes(false);
                    for (int i=0; i<attribs.Length;i++)
                    {                        
                        if (attribs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            // Like the other setters, this one has passed CanChange; it marks a
                            // change for each matching attribute.
                            m_IDProjectListType = new Guid(((EnumMetaIdentificationAttribute)attribs[i]).ID);
                            SetChanged();
                        }
                    }
                }                
            }
        }

        /// <summary>
        /// Reads and writes the raw Guid without OnAccess, CanChange or SetChanged, so the internal
        /// setter does not mark the object changed.
        /// </summary>
        public Guid ProjectListTypeID
        {
            get 
            {
                return m_IDProjectListType;
            }
            internal set 
            {
                m_IDProjectListType = value;
            }
        }
        public ProjectListType ProjectListType
        {
            get 
            {                                  
                
                // This reference throws EmptyMemberPropertyException when unset, while the other
                // reference getters return null.
                OnAccess();
                if (m_IDProjectListType != System.Guid.Empty)
                {
                    ITreeBase val = Root().Cache.GetObject(m_IDProjectListType);
                    if (val is ProjectListType) return (ProjectListType)val;
                    else 
                    {             
                        ProjectListTypes col = Root().Factory.CreateProjectListTypes(null, IsReadOnly);
                        // Queries a one-row collection filtered on the upper-case ID; the indexer
                        // returns the object with that ID from it.
                        col.Init(WC_PREFIX + "ID='"+m_IDProjectListType.ToString().ToUpper()+"'");
                        return col[m_IDProjectListType];
                    }
                } 
                throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ProjectListType");
            }
            // A null value throws DWCoreEmptyArgumentException, and an object from another root
            // throws InconsistentMemberPropertyException. SetChanged is reached only after a
            // successful assignment.
            set 
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {                                  
                            m_IDProjectListType = value.Identification();
                        }
                        else 
                        {                                    
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }   
                    } 
                    else throw new DWCoreEmptyArgumentException("ProjectListType");
                    SetChanged();
                }
            }
        }

        public Guid IDProject
        {
            get 
            {                
                OnAccess();
                return m_IDProject;
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_IDProject = value;
                    SetChanged();
                }
            }
        }
        
        public Project Project
        {
            get 
            {                                  
                // Reads m_IDProject without calling OnAccess first and returns null when it is
                // empty. There is no setter, so the project changes only through IDProject.
                if (this.m_IDProject != System.Guid.Empty) 
                {
                    ITreeBase val = Root().Cache.GetObject(this.m_IDProject);
                    Project obj = val as Project;
                    if (obj != null) return obj;
                    else 
                    {             
                        Projects collec = Root().Factory.CreateProjects(null, this.IsReadOnly);
                        collec.Init(WC_PREFIX + "ID='"+this.m_IDProject.ToString().ToUpper()+"'");
                        return collec[this.m_IDProject];
                    }
                }                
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
                if (Root().AllowSetterToRefreshMember) OnAccess();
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
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }

        public bool IsGlobal
        {
            get 
            {                
                OnAccess();
                return m_IsGlobal;
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_IsGlobal = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Loads on demand only when this field is unloaded and the base does not already report
        /// the lazy columns loaded.
        /// </summary>
        public byte[] Stream
        {
            get 
            {  
                 OnAccess();
                 if (!m_Lazy_Stream && !LazyLoaded()) LoadLazyProperties(true);
                 return m_Stream;
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    // Marking the value as loaded and changed keeps it from being overwritten by a
                    // non-refresh LoadLazy or dropped by FreeUnchangedLazyProperties before it is
                    // written.
                    m_Stream = value;
					m_Lazy_Stream = true;
                    m_Changed_Stream = true;
                    SetChanged();
                }
            }
        }
        
        /// <summary>
        /// Get the Stream member as blob stream
        /// </summary>
        /// <param name="access">Access as read or write</param>
        public System.IO.Stream GetStreamAsBlobStream(BlobAccess access)
        {                
            string cosID      = "coList";
            string memberID   = MEMBER_STREAM;
            string id         = "IDList";
            System.IO.Stream rawStream = GetBlobStream(cosID, memberID, id, m_ID, access);
            return rawStream;
            
        }

        public string XML
        {
            get 
            {  
                 OnAccess();
                 // Same on-demand rule as Stream: a load is needed only when both this flag and
                 // LazyLoaded() are false.
                 if (!m_Lazy_XML && !LazyLoaded()) LoadLazyProperties(true);
                 return m_XML;
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_XML = value;
					m_Lazy_XML = true;
                    m_Changed_XML = true;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Raw Guid with an internal setter that bypasses CanChange and SetChanged.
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
        public XMLType XMLDefinition
        {
            get 
            {                                  
                OnAccess();
                if (m_IDXMLDefinition != System.Guid.Empty)
                {
                    ITreeBase val = Root().Cache.GetObject(m_IDXMLDefinition);
                    if (val is XMLType) return (XMLType)val;
                    else 
                    {             
                        XMLTypes col = Root().Factory.CreateXMLTypes(null, IsReadOnly);
                        col.Init(WC_PREFIX + "ID='"+m_IDXMLDefinition.ToString().ToUpper()+"'");
                        return col[m_IDXMLDefinition];
                    }
                }                
                return null;
            }
            // Unlike ProjectListType, a null value or one from another root clears the reference
            // to Guid.Empty without throwing, and still calls SetChanged.
            set 
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDXMLDefinition = value.Identification();
                        }
                        else 
                        {
                            m_IDXMLDefinition = System.Guid.Empty;
                        }   
                    }
                    else m_IDXMLDefinition = System.Guid.Empty;
                    SetChanged();
                }
            }
        }

        public string XMLObjectRef
        {
            get 
            {  
                 OnAccess();
                 // Loads on demand by the same rule as Stream and XML.
                 if (!m_Lazy_XMLObjectRef && !LazyLoaded()) LoadLazyProperties(true);
                 return m_XMLObjectRef;
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    // Sets both flags, so the value survives a non-refresh LoadLazy and is written
                    // by the next UpdateMember.
                    m_XMLObjectRef = value;
					m_Lazy_XMLObjectRef = true;
                    m_Changed_XMLObjectRef = true;
                    SetChanged();
                }
            }
        }
        public Guid XMLObjectDefinitionID
        {
            get 
            {
                return m_IDXMLObjectDefinition;
            }
            internal set 
            {
                m_IDXMLObjectDefinition = value;
            }
        }
        /// <summary>
        /// Resolves the same way as XMLDefinition but from its own Guid, so the two references can
        /// point at different XMLType objects.
        /// </summary>
        public XMLType XMLObjectDefinition
        {
            get 
            {                                  
                OnAccess();
                if (m_IDXMLObjectDefinition != System.Guid.Empty)
                {
                    ITreeBase val = Root().Cache.GetObject(m_IDXMLObjectDefinition);
                    if (val is XMLType) return (XMLType)val;
                    else 
                    {             
                        XMLTypes col = Root().Factory.CreateXMLTypes(null, IsReadOnly);
                        col.Init(WC_PREFIX + "ID='"+m_IDXMLObjectDefinition.ToString().ToUpper()+"'");
                        return col[m_IDXMLObjectDefinition];
                    }
                }                
                return null;
            }
            // A null value or one from another root clears the reference to Guid.Empty without
            // throwing.
            set 
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDXMLObjectDefinition = value.Identification();
                        }
                        else 
                        {
                            m_IDXMLObjectDefinition = System.Guid.Empty;
                        }   
                    }
                    else m_IDXMLObjectDefinition = System.Guid.Empty;
                    SetChanged();
                }
            }
        }

        public string OwnerID
        {
            get 
            {                
                OnAccess();
                return m_OwnerID;
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_OwnerID = value;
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
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_OldName = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Raw Guid with an internal setter that bypasses CanChange and SetChanged.
        /// </summary>
        public Guid StringHierarchyID
        {
            get 
            {
                return m_IDStringHierarchy;
            }
            internal set 
            {
                m_IDStringHierarchy = value;
            }
        }
        /// <summary>
        /// Looks in the cache first, then queries a one-row ProjectStringHierarchys collection; an
        /// empty Guid returns null.
        /// </summary>
        public ProjectStringHierarchy StringHierarchy
        {
            get 
            {                                  
                OnAccess();
                if (m_IDStringHierarchy != System.Guid.Empty)
                {
                    ITreeBase val = Root().Cache.GetObject(m_IDStringHierarchy);
                    if (val is ProjectStringHierarchy) return (ProjectStringHierarchy)val;
                    else 
                    {             
                        ProjectStringHierarchys col = Root().Factory.CreateProjectStringHierarchys(null, IsReadOnly);
                        col.Init(WC_PREFIX + "ID='"+m_IDStringHierarchy.ToString().ToUpper()+"'");
                        return col[m_IDStringHierarchy];
                    }
                }                
                return null;
            }
            // A null value or one from another root stores Guid.Empty, and UpdateMember then
            // writes DBNull for it.
            set 
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDStringHierarchy = value.Identification();
                        }
                        else 
                        {
                            m_IDStringHierarchy = System.Guid.Empty;
                        }   
                    }
                    else m_IDStringHierarchy = System.Guid.Empty;
                    SetChanged();
                }
            }
        }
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
        /// Resolves through the cache, then a one-row ProjectContents query; an empty Guid returns
        /// null.
        /// </summary>
        public ProjectContent ProjectContent
        {
            get 
            {                                  
                OnAccess();
                if (m_IDProjectContent != System.Guid.Empty)
                {
                    ITreeBase val = Root().Cache.GetObject(m_IDProjectContent);
                    if (val is ProjectContent) return (ProjectContent)val;
                    else 
                    {             
                        ProjectContents col = Root().Factory.CreateProjectContents(null, IsReadOnly);
                        col.Init(WC_PREFIX + "ID='"+m_IDProjectContent.ToString().ToUpper()+"'");
                        return col[m_IDProjectContent];
                    }
                }                
                return null;
            }
            // A null value or one from another root clears the reference, and SetChanged still
            // runs.
            set 
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDProjectContent = value.Identification();
                        }
                        else 
                        {
                            m_IDProjectContent = System.Guid.Empty;
                        }   
                    }
                    else m_IDProjectContent = System.Guid.Empty;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Stored as a plain int with no range check; RefreshMember needs a non-null column value
        /// to fill it.
        /// </summary>
        public int ProjectContentState
        {
            get 
            {                
                OnAccess();
                return m_ProjectContentState;
            }
            set 
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_ProjectContentState = value;
                    SetChanged();
                }
            }
        }

    }

}
