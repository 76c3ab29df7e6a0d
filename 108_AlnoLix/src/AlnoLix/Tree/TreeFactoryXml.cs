using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Xml.XPath;
using System.Reflection;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
// ProjectList: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
	public class ProjectList : DataObjectBase
	{
		internal const string CLASSNAME = "ProjectList";
		internal const string OBJECT_TYPE = CLASSNAME;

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

		private ObjectId _id = null;
		private Properties m_Properties;


		private Guid m_ID;
		private Guid m_IDProjectListType;
		private Guid m_IDProject;
		private string m_Name = "";
		private string m_Description = null;
		private bool m_IsGlobal;
		private Byte[] m_Stream = null;
		private bool m_Lazy_Stream = false;
		private bool m_Changed_Stream = false;
		private string m_XML = null;
		private bool m_Lazy_XML = false;
		private bool m_Changed_XML = false;
		private Guid m_IDXMLDefinition;
		private string m_XMLObjectRef = null;
		private bool m_Lazy_XMLObjectRef = false;
		private bool m_Changed_XMLObjectRef = false;
		private Guid m_IDXMLObjectDefinition;
		private string m_OwnerID = null;
		private string m_OldName = null;
		private Guid m_IDStringHierarchy;
		private Guid m_IDProjectContent;
		private int m_ProjectContentState;


		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDProjectListType { get { return MEMBER_IDPROJECTLISTTYPE; } }
		public static string Property_IDProject { get { return MEMBER_IDPROJECT; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_IsGlobal { get { return MEMBER_ISGLOBAL; } }
		public static string Property_Stream { get { return MEMBER_STREAM; } }
		public static string Property_XML { get { return MEMBER_XML; } }
		public static string Property_IDXMLDefinition { get { return MEMBER_IDXMLDEFINITION; } }
		public static string Property_XMLObjectRef { get { return MEMBER_XMLOBJECTREF; } }
		public static string Property_IDXMLObjectDefinition { get { return MEMBER_IDXMLOBJECTDEFINITION; } }
		public static string Property_OwnerID { get { return MEMBER_OWNERID; } }
		public static string Property_OldName { get { return MEMBER_OLDNAME; } }
		public static string Property_IDStringHierarchy { get { return MEMBER_IDSTRINGHIERARCHY; } }
		public static string Property_IDProjectContent { get { return MEMBER_IDPROJECTCONTENT; } }
		public static string Property_ProjectContentState { get { return MEMBER_PROJECTCONTENTSTATE; } }

		internal override StringCollection DataMembers()
		{
			return new StringCollection { 
				MEMBER_ID
				, MEMBER_IDPROJECTLISTTYPE
				, MEMBER_IDPROJECT
				, MEMBER_NAME
				, MEMBER_DESCRIPTION
				, MEMBER_ISGLOBAL
				, MEMBER_STREAM
				, MEMBER_XML
				, MEMBER_IDXMLDEFINITION
				, MEMBER_XMLOBJECTREF
				, MEMBER_IDXMLOBJECTDEFINITION
				, MEMBER_OWNERID
				, MEMBER_OLDNAME
				, MEMBER_IDSTRINGHIERARCHY
				, MEMBER_IDPROJECTCONTENT
				, MEMBER_PROJECTCONTENTSTATE
				 };
		}

		protected internal ProjectList(DataCollectionBase<ProjectList> Parent, Boolean ReadOnly)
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

		internal override string IdentificationColumn()
		{
			return ProjectList.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return ProjectList.OBJECTGROUP_SSO;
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
			return ProjectList.OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return ProjectList.OBJECT_TYPE;
		}

		protected override void UpdateProperties()
		{
			if (m_Properties != null)
				m_Properties.Update();
		}

		/// <summary>
		/// The empty-ID guard exits early for an object that has not been identified yet.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty)
				return;


		}

		protected override Boolean MakeNameUnique()
		{
			return true;
		}

		protected internal override void Clear()
		{
			base.Clear();
			m_IDProjectListType = Guid.Empty;
			m_IDProject = Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_IsGlobal = false;
			m_Stream = null;
			m_XML = null;
			m_IDXMLDefinition = Guid.Empty;
			m_XMLObjectRef = null;
			m_IDXMLObjectDefinition = Guid.Empty;
			m_OwnerID = null;
			m_OldName = null;
			m_IDStringHierarchy = Guid.Empty;
			m_IDProjectContent = Guid.Empty;
			m_ProjectContentState = 0;
		}

		internal override bool SupportLazyLoading()
		{
			return true;
		}


		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectListType = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTLISTTYPE].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			m_Name = (String)dr[MEMBER_NAME];
			// Nullable columns come back as DBNull; casting that to String would throw, so they
			// are mapped to null or Guid.Empty.
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (String)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;

			m_IsGlobal = DWConvertion.ToBoolean(dr[MEMBER_ISGLOBAL]);

			if (!(dr[MEMBER_IDXMLDEFINITION] is DBNull))
				m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
			else
				m_IDXMLDefinition = Guid.Empty;

			if (!(dr[MEMBER_IDXMLOBJECTDEFINITION] is DBNull))
				m_IDXMLObjectDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLOBJECTDEFINITION].ToString());
			else
				m_IDXMLObjectDefinition = Guid.Empty;

			if (!(dr[MEMBER_OWNERID] is DBNull))
				m_OwnerID = (String)dr[MEMBER_OWNERID];
			else
				m_OwnerID = null;

			if (!(dr[MEMBER_OLDNAME] is DBNull))
				m_OldName = (String)dr[MEMBER_OLDNAME];
			else
				m_OldName = null;

			if (!(dr[MEMBER_IDSTRINGHIERARCHY] is DBNull))
				m_IDStringHierarchy = DWConvertion.ToGuid(dr[MEMBER_IDSTRINGHIERARCHY].ToString());
			else
				m_IDStringHierarchy = Guid.Empty;

			if (!(dr[MEMBER_IDPROJECTCONTENT] is DBNull))
				m_IDProjectContent = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCONTENT].ToString());
			else
				m_IDProjectContent = Guid.Empty;

			// Convert.ToInt32 throws on DBNull, so this column is expected never to be null.
			m_ProjectContentState = Convert.ToInt32(dr[MEMBER_PROJECTCONTENTSTATE]);
		}


		protected override void UpdateMember(DataTable dt, ref Object[] arr)
		{
			// All lazy columns must be in memory before the row array is filled, otherwise Stream,
			// XML and XMLObjectRef would be written back as null and overwrite the stored data.
			if (!LazyLoaded())        // Is not an object that has been newly added or is lost in transaction recovery
				LoadLazyProperties(true);

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTLISTTYPE)] = m_IDProjectListType;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ISGLOBAL)] = m_IsGlobal;
			arr[dt.Columns.IndexOf(MEMBER_STREAM)] = m_Stream;
			arr[dt.Columns.IndexOf(MEMBER_XML)] = m_XML;
			// An empty Guid is stored as DBNull, matching RefreshMember, which reads DBNull back
			// as Guid.Empty.
			if (m_IDXMLDefinition == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = m_IDXMLDefinition;
			arr[dt.Columns.IndexOf(MEMBER_XMLOBJECTREF)] = m_XMLObjectRef;
			if (m_IDXMLObjectDefinition == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDXMLOBJECTDEFINITION)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDXMLOBJECTDEFINITION)] = m_IDXMLObjectDefinition;
			arr[dt.Columns.IndexOf(MEMBER_OWNERID)] = m_OwnerID;
			arr[dt.Columns.IndexOf(MEMBER_OLDNAME)] = m_OldName;
			if (m_IDStringHierarchy == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDSTRINGHIERARCHY)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDSTRINGHIERARCHY)] = m_IDStringHierarchy;
			if (m_IDProjectContent == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = m_IDProjectContent;
			arr[dt.Columns.IndexOf(MEMBER_PROJECTCONTENTSTATE)] = m_ProjectContentState;
		}

		/// <summary>
		/// Runs after a successful write; clearing the changed flags lets
		/// FreeUnchangedLazyProperties release the large values again.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			m_Changed_Stream = false;
			m_Changed_XML = false;
			m_Changed_XMLObjectRef = false;
		}

		protected override void LoadLazy(DataRow dr, Boolean refresh)
		{
			if (IsValid)
			{

				// A lazy column is read only when it has not been loaded yet, or when refresh is
				// requested; an already loaded value is otherwise kept, so unsaved edits survive a
				// non-refreshing load.
				if (!m_Lazy_Stream || (m_Lazy_Stream && refresh != false))
				{
					if (!(dr[MEMBER_STREAM] is DBNull))
						m_Stream = (Byte[])dr[MEMBER_STREAM];
					else
						m_Stream = null;
					m_Lazy_Stream = true;
					m_Changed_Stream = false;
				}


				if (!m_Lazy_XML || (m_Lazy_XML && refresh != false))
				{
					if (!(dr[MEMBER_XML] is DBNull))
						m_XML = (String)dr[MEMBER_XML];
					else
						m_XML = null;
					m_Lazy_XML = true;
					m_Changed_XML = false;
				}


				if (!m_Lazy_XMLObjectRef || (m_Lazy_XMLObjectRef && refresh != false))
				{
					if (!(dr[MEMBER_XMLOBJECTREF] is DBNull))
						m_XMLObjectRef = (String)dr[MEMBER_XMLOBJECTREF];
					else
						m_XMLObjectRef = null;
					m_Lazy_XMLObjectRef = true;
					m_Changed_XMLObjectRef = false;
				}
			}
		}


		/// <summary>
		/// Only lazy values that were loaded and not edited are dropped; edited ones stay in memory
		/// until UpdateMemberFinished clears their changed flags, so pending edits are never lost
		/// here.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(Boolean recursive)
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
		/// Only checked-out or new objects are written; the others are reported as successful
		/// without touching the database.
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


		public ObjectId Oid
		{

			get
			{
				if (_id == null)
					_id = new ObjectId(m_ID);
				return _id;
			}

		}


		/// <summary>
		/// Each access creates a new history collection, so callers should keep the result rather
		/// than read the property repeatedly.
		/// </summary>
		public ProjectListHistories History
		{

			get
			{
				ProjectListHistories histories = Root().Factory.CreateProjectListHistories(Root(), this);
				return histories;
			}

		}


		public Properties Properties
		{
			get
			{
				if (m_Properties == null)
				{
					m_Properties = new Properties(Root());
					m_Properties.Init(this);
				}
				return m_Properties;
			}
		}

		/// <summary>
		/// Maps the stored type Guid to an enum member by comparing it, in upper case, with the ID
		/// of each field's EnumMetaIdentificationAttribute; if no field matches, the result is
		/// Unknown.
		/// </summary>
		public EProjectListType ProjectListTypeEnum
		{
			get
			{
				OnAccess();
				Type enumType = typeof(EProjectListType);
				foreach (FieldInfo fieldInfo in enumType.GetFields(BindingFlags.Static | BindingFlags.Public))
				{
					object[] attr = fieldInfo.GetCustomAttributes(false);
					for (int a = 0; a < attr.Length; a++)
					{
						if (attr[a].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// The attribute ID must be stored as an upper-case Guid string, or
							// this comparison never matches.
							if (m_IDProjectListType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attr[a]).ID)
								return (EProjectListType)fieldInfo.GetValue(fieldInfo);

						}
					}
				}
				return EProjectListType.Unknown;
			}
			// This setter changes nothing when the enum value has no
			// attribute, for example a value outside the declared members.
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				Type t = value.GetType();
				FieldInfo fieldInfo = t.GetField(value.ToString(),
				BindingFlags.Public | BindingFlags.Static);

				if (CanChange(true) && fieldInfo != null)
				{
					object[] attr = fieldInfo.GetCustomAttributes(false);
					for (int a = 0; a < attr.Length; a++)
					{
						if (attr[a].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							m_IDProjectListType = new Guid(((EnumMetaIdentificationAttribute)attr[a]).ID);
							SetChanged();

						}
					}
				}
			}
		}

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

		/// <summary>
		/// The cache is tried first; on a miss, a single-row collection is loaded by ID. An empty
		/// ID throws instead of returning null.
		/// </summary>
		public ProjectListType ProjectListType
		{

			get
			{
				OnAccess();
				if (m_IDProjectListType != Guid.Empty)
				{
					ITreeBase p = Root().Cache.GetObject(m_IDProjectListType);
					if (p != null && p is ProjectListType)
						return (ProjectListType)p;
					ProjectListTypes types = Root().Factory.CreateProjectListTypes(null, IsReadOnly);
					types.Init(WC_PREFIX + "ID='" + m_IDProjectListType.ToString().ToUpper() + "'");
					return types[m_IDProjectListType];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectListType");

			}

			set
			{

				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{

					if (value != null)
					{
						// Objects from another root would point at rows of a different repository,
						// so the assignment is refused with an exception.
						if (Root() == value.Root())
						{
							m_IDProjectListType = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ProjectListType");
					}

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

				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{

					m_IDProject = value;

					// Changing the project also moves this list into the new project's
					// ProjectLists collection, so the parent collection stays consistent with
					// IDProject.
					if (Project != null && !Parent.Equals(Project.ProjectLists))
					{
						ApplicationContext.Log.Debug(this.GetType(), 101, "ProjectList {0} is changing Parent to {1}", new object[] { Identification(), Project.Identification() });

						Parent = Project.ProjectLists;
					}

					SetChanged();

				}
			}
		}


		public Project Project
		{

			get
			{
				if (m_IDProject != Guid.Empty)
				{
					ITreeBase p = Root().Cache.GetObject(m_IDProject);
					if (p != null && p is Project)
						return (Project)p;
					Projects projects = Root().Factory.CreateProjects(null, IsReadOnly);
					projects.Init(WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
					return projects[m_IDProject];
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
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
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
					OnAccess();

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

				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{

					m_IsGlobal = value;
					SetChanged();

				}
			}

		}



		public Byte[] Stream
		{

			get
			{
				OnAccess();
				// Loads from the database only when this column is not in memory and the object
				// has not already been lazy loaded as a whole.
				if (!m_Lazy_Stream && !LazyLoaded())
					LoadLazyProperties(true);

				return m_Stream;
			}

			set
			{

				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{

					// Marking the value as loaded and changed keeps a later lazy load from
					// overwriting it with the stored column and keeps it from being freed before
					// it is saved.
					m_Stream = value; m_Lazy_Stream = true; m_Changed_Stream = true;
					SetChanged();

				}
			}

		}



		public string XML
		{

			get
			{
				OnAccess();
				if (!m_Lazy_XML && !LazyLoaded())
					LoadLazyProperties(true);

				return m_XML;
			}

			set
			{

				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{

					m_XML = value; m_Lazy_XML = true; m_Changed_XML = true;
					SetChanged();

				}
			}

		}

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
				if (m_IDXMLDefinition != Guid.Empty)
				{
					ITreeBase p = Root().Cache.GetObject(m_IDXMLDefinition);
					if (p != null && p is XMLType)
						return (XMLType)p;
					XMLTypes types = Root().Factory.CreateXMLTypes(null, IsReadOnly);
					types.Init(WC_PREFIX + "ID='" + m_IDXMLDefinition.ToString().ToUpper() + "'");
					return types[m_IDXMLDefinition];
				}
				return null;

			}

			set
			{

				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{

					if (value != null)
					{
						// Unlike ProjectListType, a definition from another root is silently
						// cleared to an empty ID instead of throwing.
						if (Root() == value.Root())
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



		public string XMLObjectRef
		{

			get
			{
				OnAccess();
				if (!m_Lazy_XMLObjectRef && !LazyLoaded())
					LoadLazyProperties(true);

				return m_XMLObjectRef;
			}

			set
			{

				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{

					m_XMLObjectRef = value; m_Lazy_XMLObjectRef = true; m_Changed_XMLObjectRef = true;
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

		public XMLType XMLObjectDefinition
		{

			get
			{
				OnAccess();
				if (m_IDXMLObjectDefinition != Guid.Empty)
				{
					ITreeBase p = Root().Cache.GetObject(m_IDXMLObjectDefinition);
					if (p != null && p is XMLType)
						return (XMLType)p;
					XMLTypes types = Root().Factory.CreateXMLTypes(null, IsReadOnly);
					types.Init(WC_PREFIX + "ID='" + m_IDXMLObjectDefinition.ToString().ToUpper() + "'");
					return types[m_IDXMLObjectDefinition];
				}
				return null;

			}

			set
			{

				if (Root().AllowSetterToRefreshMember)
					OnAccess();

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
							m_IDXMLObjectDefinition = Guid.Empty;
						}
					}
					else
					{
						m_IDXMLObjectDefinition = Guid.Empty;
					}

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

				if (Root().AllowSetterToRefreshMember)
					OnAccess();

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

				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{

					m_OldName = value;
					SetChanged();

				}
			}

		}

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

		public ProjectStringHierarchy StringHierarchy
		{

			get
			{
				OnAccess();
				if (m_IDStringHierarchy != Guid.Empty)
				{
					ITreeBase p = Root().Cache.GetObject(m_IDStringHierarchy);
					if (p != null && p is ProjectStringHierarchy)
						return (ProjectStringHierarchy)p;
					ProjectStringHierarchys stringHierarchys = Root().Factory.CreateProjectStringHierarchys(null, IsReadOnly);
					stringHierarchys.Init(WC_PREFIX + "ID='" + m_IDStringHierarchy.ToString().ToUpper() + "'");
					return stringHierarchys[m_IDStringHierarchy];
				}
				return null;

			}

			set
			{

				if (Root().AllowSetterToRefreshMember)
					OnAccess();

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
							m_IDStringHierarchy = Guid.Empty;
						}
					}
					else
					{
						m_IDStringHierarchy = Guid.Empty;
					}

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

		public ProjectContent ProjectContent
		{

			get
			{
				OnAccess();
				if (m_IDProjectContent != Guid.Empty)
				{
					ITreeBase p = Root().Cache.GetObject(m_IDProjectContent);
					if (p != null && p is ProjectContent)
						return (ProjectContent)p;
					ProjectContents contents = Root().Factory.CreateProjectContents(null, IsReadOnly);
					contents.Init(WC_PREFIX + "ID='" + m_IDProjectContent.ToString().ToUpper() + "'");
					return contents[m_IDProjectContent];
				}
				return null;

			}

			set
			{

				if (Root().AllowSetterToRefreshMember)
					OnAccess();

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
					OnAccess();

				if (CanChange(true))
				{

					m_ProjectContentState = value;
					SetChanged();

				}
			}

		}
	}
#endif


// ProjectConsolidationHistories: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
	public class ProjectConsolidationHistories : HistoryCollectionBase<ProjectConsolidationHistory>
	{
		protected override ProjectConsolidationHistory CreateHistory()
		{
			return Root.Factory.CreateProjectConsolidationHistory(Root, Parent);
		}

	}
#endif


	public class ModelViews : DataCollectionBase<ModelView>
	{

		protected internal ModelViews(DataObjectBase Parent, Boolean ReadOnly)
      : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Serves the trash from the in-memory TrashCan first; the database is queried only when
		/// that is empty, and those results are then cached into TrashCan.
		/// </summary>
		public ModelViews RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			ModelViews collection = new ModelViews(null, true);
			collection.IsTrash = true;
			collection.Root(Root());
			collection.WhereClause = WhereClause;
			foreach (var pair in TrashCan)
			{
				if (pair.Value != null)
					collection.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
			}
			if (collection.Count == 0)
			{
				try
				{
					collection.Refresh(true);
					foreach (ModelView item in collection)
						TrashCan[item.Identification()] = item;
				}
				catch (Exception ex)
				{
					ApplicationContext.Log.Error(this.GetType(), ex, null);
				}
			}

			// An empty trash gives null, not an empty collection.
			if (collection.Count == 0)
				return null;
			return collection;
		}



		public ModelView this[string memberName]
		{

			get
			{
				CheckTimeStamp();
				OnAccess();

				ModelView inst = Name(memberName);
				// A missing name throws only when the root is configured for it; otherwise null is
				// returned.
				if ((inst == null) && Root().IndexerThrowsException)
				{
					throw (new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName));
				}
				return inst;
			}
		}

		public bool ContainsName(String name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Names are matched case-insensitively through ToUpper; the first match wins if several
		/// names differ only by case. A null name gives null.
		/// </summary>
		private ModelView Name(String membername)
		{
			if (membername == null)
			{
				return null;
			}
			foreach (ModelView instance in this)
			{
				if (instance != null && instance.Name != null && instance.Name.ToUpper().Equals(membername.ToUpper()))
				{

					return instance;
				}
			}
			return null;
		}


		public override String ObjectType()
		{
			return ModelView.OBJECT_TYPE;

		}

		internal override string IdentificationColumn()
		{
			return ModelView.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return ModelView.OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override Boolean CheckoutEnabled()
		{
			return true;
		}

		internal Model Parent
		{
			get
			{
				return (Model)ParentObject;
			}
		}

		protected internal override ModelView CreateMember(DataRow dr)
		{
			// The row's ID column must hold a valid Guid string; new Guid throws otherwise.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ModelView instance = Root().Factory.CreateModelView(id, this, IsReadOnly);
			if (instance != null)
			{
				// The row data is applied only to an instance that is not yet valid and not
				// checked out, so local check-out edits are not overwritten by the row.
				if (!instance.IsValid && !instance.IsCheckedout)
					instance.Refresh(dr);
			}
			// Rows without a readable StampStatus column skip status initialization and
			// PostInitialize silently; the instance is still returned.
			try
			{
				AlnoLix.ServerAPI.Database.EObjectStatus s = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				instance.InitStatus(s, false);
				instance.PostInitialize();
			}
			catch (Exception)
			{ }
			return instance;
		}




		public ModelView Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// The new member is marked as inserted and bound to the parent model before
		/// PostInitialize, so initialization sees the final model ID.
		/// </summary>
		public ModelView Add(Guid id)
		{
			OnAccess();

			ModelView addedMember = null;
			// Adding to a read-only collection throws rather than returning null.
			if (!IsReadOnly)
			{
				ModelView instance = Root().Factory.CreateModelView(id, this, IsReadOnly);

				if (instance != null)
				{
					instance.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					instance.IDModel = ParentObject.Identification();
					instance.PostInitialize();
					AddMemberToCollection(instance);
					addedMember = instance;
				}
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
			return addedMember;
		}
	}
}
