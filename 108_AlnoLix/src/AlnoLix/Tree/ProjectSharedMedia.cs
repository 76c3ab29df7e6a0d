#region Using Directives

using System;
using System.Data;
using System.Collections.Specialized;

using ZalneZa.Common.Application;
using ZalneZa.Common.Exceptions;
using ZalneZa.Security;
using ZalneZa.Security.DataService;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Configuration;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;


#endregion

namespace AlnoLix.Tree
{
	#region Class: ProjectSharedMedia

	/// <summary>
	/// Represents a single shared media item of a project.
	/// </summary>
	public class ProjectSharedMedia : DataObjectBase {

		#region Name and MemberstringConstants

		internal const string CLASSNAME = "ProjectSharedMedia";
		internal const string OBJECT_TYPE = "ProjectSharedMedia";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDPROJECTMEDIATYPE = "IDProjectMediaType";
		internal const string MEMBER_MEDIASTREAM = "MediaStream";
		internal const string MEMBER_FILENAME = "Filename";
		internal const string MEMBER_IDPROJECTCONTENT = "IDProjectContent";
		internal const string MEMBER_PROJECTCONTENTSTATE = "ProjectContentState";
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDProject { get { return MEMBER_IDPROJECT; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_IDProjectMediaType { get { return MEMBER_IDPROJECTMEDIATYPE; } }
		public static string Property_MediaStream { get { return MEMBER_MEDIASTREAM; } }
		public static string Property_Filename { get { return MEMBER_FILENAME; } }
		public static string Property_IDProjectContent { get { return MEMBER_IDPROJECTCONTENT; } }
		public static string Property_ProjectContentState { get { return MEMBER_PROJECTCONTENTSTATE; } }
	/// <summary>
	/// The order and names must match the column names used by RefreshMember and UpdateMember.
	/// </summary>
	internal override StringCollection DataMembers()
	{
		return new StringCollection {MEMBER_ID, MEMBER_IDPROJECT, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_IDPROJECTMEDIATYPE, MEMBER_MEDIASTREAM, MEMBER_FILENAME, MEMBER_IDPROJECTCONTENT, MEMBER_PROJECTCONTENTSTATE};
	}

		#endregion

		#region Protected class members

		private ObjectId _id;
		private Guid m_ID;
		private Guid m_IDProject;
		/// <summary>
		/// Name starts as an empty string, and Clear resets it to one, so a new object never shows
		/// a null name before loading.
		/// </summary>
		private string m_Name = "";
		private string m_Description;
		private Guid m_IDProjectMediaType;
		private byte[] m_MediaStream;
		/// <summary>
		/// The lazy flag means MediaStream holds the loaded or assigned value. The changed flag
		/// keeps user data from being freed before it is saved.
		/// </summary>
		private bool m_Lazy_MediaStream;
		private bool m_Changed_MediaStream;
		private string m_Filename;
		private Guid m_IDProjectContent;
		private int m_ProjectContentState;
		#endregion

		#region Constructor

		protected internal ProjectSharedMedia (DataCollectionBase<ProjectSharedMedia> Parent, bool ReadOnly)
		: base(Parent, ReadOnly) {
		}
		#endregion

		/// <summary>
		/// Gets the unique identification as a raw value in the actual data format used by the implementation.
		/// </summary>
		/// <returns>A string containing the real ID used.</returns>
		public override Guid Identification() {
			return m_ID;
		}

		internal override void Identification(Guid ID)
		  {
			  m_ID = ID;
		  }

		/// <summary>
		/// Gets the unique column name used as ID.
		/// </summary>
		/// <returns>Value for IdentificationColumn <seealso cref="DataCollectionBase.IdentificationColumn"/></returns>
		internal override string IdentificationColumn () { return MEMBER_ID; }

		/// <summary>
		/// returns True if it's a security object
		/// </summary>
		/// <returns>true if IsSystem <seealso cref="DataCollectionBase.IsSsoMember"/></returns>
		internal override bool IsSsoMember() { return false; }

		/// <summary>
		/// Is true for this class (the member can belong to more than one container type)
		/// </summary>
		/// <returns>true</returns>
		internal override bool MultipleParentType() { return true; }

		/// <summary>
		/// Gets the short name used to identify the object.
		/// </summary>
		public override string IdentificationName() {
			OnAccess();
			return m_Name;
		}

		/// <summary>
		/// Gets the data object type ("ProjectSharedMedia").
		/// </summary>
		/// <returns>"ProjectSharedMedia"</returns>
		public override string ObjectType() {return "ProjectSharedMedia"; }

		public static string ObjectName() { return "ProjectSharedMedia"; }
		/// <summary>
		/// Refreshes the collections.
		/// </summary>
		protected override void RefreshCollections() {
		}

		/// <summary>
		/// Generates a unique name.
		/// </summary>
		/// <returns>Returns true if a unique name is made.</returns>
		protected override bool MakeNameUnique() {
			return false;
		}

		/// <summary>
		/// Clears the object.
		/// </summary>
		protected internal override void Clear() {

			// The base class clears first, then the fields and the lazy flags are reset. m_ID is
			// left as it is.
			base.Clear ();

			m_IDProject = Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_IDProjectMediaType = Guid.Empty;
			m_MediaStream = null;
			m_Lazy_MediaStream = false;
			m_Changed_MediaStream = false;
			m_Filename = null;
			m_IDProjectContent = Guid.Empty;
			m_ProjectContentState = 0;

		  }

		/// <summary>
		/// Determines if LazyLoading is supported.
		/// </summary>
		/// <returns>Returns true if Lazy Loading is supported.</returns>
		internal override bool SupportLazyLoading() {
			return true;
		}

		/// <summary>
		/// Refreshes the member.
		/// </summary>
		/// <param name="dr">The DataRow to refresh from.</param>
		internal override void RefreshMember(DataRow dr) {
			// These Guids are parsed through their string form; IDProject and IDProjectMediaType
			// are required, so DBNull gives an empty string here.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			m_Name = (string)(dr[MEMBER_NAME]);
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) {
				m_Description = (string)(dr[MEMBER_DESCRIPTION]);
			}
			else {
				m_Description = null;
			}
			m_IDProjectMediaType = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTMEDIATYPE].ToString());
			if (!(dr[MEMBER_FILENAME] is System.DBNull)) {
				m_Filename = (string)(dr[MEMBER_FILENAME]);
			}
			else {
				m_Filename = null;
			}
			// A DBNull content ID maps to Guid.Empty, which UpdateMember writes back as DBNull, so
			// the round trip keeps the null.
			if (!(dr[MEMBER_IDPROJECTCONTENT] is System.DBNull)) {
				m_IDProjectContent = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCONTENT].ToString());
			}
			else {
				m_IDProjectContent = Guid.Empty;
			}
			// MediaStream is not read here; it is loaded apart from the row through LoadLazy.
			m_ProjectContentState = Convert.ToInt32(dr[MEMBER_PROJECTCONTENTSTATE]);
		}
		/// <summary>
		/// Store member for update.
		/// </summary>
		/// <param name="dt">The DataTable to use.</param>
		/// <param name="arr">The array containing the data.</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr) {
			// The stream is loaded before the row is written; otherwise an unloaded, null
			// m_MediaStream would overwrite the stored media.
			if (!LazyLoaded ()) {
			  LoadLazyProperties(true);
			}

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTMEDIATYPE)] = m_IDProjectMediaType;
			arr[dt.Columns.IndexOf(MEMBER_MEDIASTREAM)] = m_MediaStream;
			arr[dt.Columns.IndexOf(MEMBER_FILENAME)] = m_Filename;
			if (m_IDProjectContent == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = System.DBNull.Value;
			}
			else {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = m_IDProjectContent;
			}
			arr[dt.Columns.IndexOf(MEMBER_PROJECTCONTENTSTATE)] = m_ProjectContentState;

		}


		/// <summary>
		/// Store member for update finished.
		/// </summary>
		protected override void UpdateMemberFinished() {
			// Once saved, the stream counts as unchanged, so FreeUnchangedLazyProperties may drop
			// it again.
			m_Changed_MediaStream = false;
		}


		/// <summary>
		/// Loads the lazy.
		/// </summary>
		/// <param name="dr">The DataRow to use.</param>
		/// <param name="refresh">Indicates if the member is refreshed.</param>
		protected override void LoadLazy(DataRow dr, bool refresh) {
			if (this.IsValid) {
				// This loads when the stream is not yet loaded, or on a refresh; a refresh
				// replaces even an assigned but unsaved stream.
				if (!m_Lazy_MediaStream || (m_Lazy_MediaStream && refresh != false)) {
					if (!(dr[MEMBER_MEDIASTREAM] is System.DBNull)) {
						m_MediaStream = (byte[])dr[MEMBER_MEDIASTREAM];
					}
					else {
						m_MediaStream = null;
					}
					m_Lazy_MediaStream = true;
					m_Changed_MediaStream = false;
				}
			}
		}

		/// <summary>
		/// Free unchanged lazy members.
		/// </summary>
		/// <param name="recursive">Indicatesive if free should be recursive.</param>
		protected override void FreeUnchangedLazyProperties(bool recursive) {
			// Only an unchanged stream is freed; after that the next read of MediaStream reloads
			// it from the server.
			if (m_Lazy_MediaStream && !m_Changed_MediaStream) {
			  m_Lazy_MediaStream = false;
			  m_MediaStream = null;
			}
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
			// Only a valid object that is checked out or new is saved; anything else counts as
			// success without a write. There are no child collections to save.
			if (IsValid && (IsCheckedout || IsNew)) {
				if (!Update(throwException)) {
					return false;
				}
			}
			return true;
		}
		#region Properties

		/// <summary>
		/// Property <see cref="ProjectSharedMedia.ID" />returns the Oid.
		/// </summary>
		public Guid ID {
		  get {
			return m_ID;
		  }
		}

		public ObjectId Oid {
		// The ObjectId is created on first use and cached. Later changes to m_ID through
		// Identification(Guid) do not update it.
		get {return _id ?? (_id = new ObjectId(m_ID));}

		}


		public ProjectSharedMediaHistories History{
			get {
				// A new history collection is created on every read, so keep the result rather
				// than reading the property again.
				ProjectSharedMediaHistories hist = Root().Factory.CreateProjectSharedMediaHistories(Root(), this);
				return hist;
			}
		}
		/// <summary>
		/// Property <see cref="ProjectSharedMedia.IDProject" />gets and sets the IDProject property.
		/// </summary>
		public Guid IDProject {
		  get {
			OnAccess();
			return m_IDProject;
		  }
		  set {
			if (Root().AllowSetterToRefreshMember) {
			  OnAccess();
			}
			if (CanChange(true)) {
			  m_IDProject = value;

				// Setting the project moves the object into that project's ProjectSharedMedias
				// collection when it is not already there.
				if (Project != null && !Parent.Equals(Project.ProjectSharedMedias))	{
					ApplicationContext.Log.Debug(GetType(), 101,
						"ProjectSharedMedia {0} is changing Parent to {1}", Identification(), Project.Identification());
					  Parent = Project.ProjectSharedMedias;
			  }
			  SetChanged();
			}
		  }
		}

		/// <summary>
		/// Property <see cref="ProjectSharedMedia.Project" />returns the parent Project object.
		/// </summary>
		public Project Project {
		  get {
				// This getter does not call OnAccess, so it reads m_IDProject as it is, even
				// before the object has loaded.
				if (m_IDProject != Guid.Empty) {
				  ITreeBase temp = Root().Cache.GetObject(m_IDProject);
				  if (temp is Project) {
					return (Project)temp;
				  } else {
					Projects projects = Root().Factory.CreateProjects(null, IsReadOnly);
					// Objects not in the cache are fetched with a where clause on the upper-case
					// ID, and null comes back when no row matches.
					projects.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
					return projects[m_IDProject];
				  }
				} else {
				  return null;
				}
		  }
		}

		/// <summary>
		/// Property <see cref="ProjectSharedMedia.Name" />gets and sets the Name property.
		/// </summary>
		public string Name {
		  get {
			OnAccess();
			return m_Name;
		  }
		  set {
			if (Root().AllowSetterToRefreshMember) {
			  OnAccess();
			}
			if (CanChange(true)) {
			  m_Name = value;
			  SetChanged();
			}
		  }
		}

		/// <summary>
		/// Property <see cref="ProjectSharedMedia.Description" />gets and sets the Description property.
		/// </summary>
		public string Description {
		  get {
			OnAccess();
			return m_Description;
		  }
		  set {
			if (Root().AllowSetterToRefreshMember) {
			  OnAccess();
			}
			if (CanChange(true)) {
			  m_Description = value;
			  SetChanged();
			}
		  }
		}


		/// <summary>
		/// Property <see cref="ProjectSharedMedia.ProjectMediaTypeEnum" />gets and sets the enum equivalent of the ProjectMediaType asociation.
		/// </summary>
		public EProjectMediaType ProjectMediaTypeEnum {
		  get {
			OnAccess();
			Type eType = typeof(EProjectMediaType);
			// Reflection maps the stored Guid to the enum member whose
			// EnumMetaIdentificationAttribute ID matches its upper-case string form. Unknown is
			// returned when none matches.
			foreach (System.Reflection.FieldInfo fieldInfoObject in eType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)) {
			  object[] attribs = fieldInfoObject.GetCustomAttributes(false);
			  for (int j = 0; j < attribs.Length; j++) {
				if (attribs[j].GetType() == typeof(EnumMetaIdentificationAttribute)) {
				  if (m_IDProjectMediaType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attribs[j]).ID) {
					return (EProjectMediaType)(fieldInfoObject.GetValue(fieldInfoObject));
				  }
				}
			  }//for
			}//foreach
			return EProjectMediaType.Unknown;
		  }
		  set {
			if (Root().AllowSetterToRefreshMember) {
			  OnAccess();
			}
			// Unlike the other setters, this one does not check CanChange. It also marks the
			// object changed only when the value carries the attribute.
			System.Type eType = value.GetType();
			System.Reflection.FieldInfo myFieldInfo = eType.GetField(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			if (myFieldInfo != null) {
			  object[] attribs = myFieldInfo.GetCustomAttributes(false);
			  for (int j = 0; j < attribs.Length; j++) {
				if (attribs[j].GetType() == typeof(EnumMetaIdentificationAttribute)) {
				  m_IDProjectMediaType = new Guid(((EnumMetaIdentificationAttribute)attribs[j]).ID);
				  SetChanged();
				}
			  }//for
			}
		  }
		}


		/// <summary>
		/// Property <see cref="ProjectSharedMedia.ProjectMediaTypeID" />gets and sets the property directly.
		/// </summary>
		public Guid ProjectMediaTypeID {
			get {
			  return m_IDProjectMediaType;
			}
			// The internal setter skips CanChange and SetChanged, so the change is not marked for
			// saving.
			internal set {
					m_IDProjectMediaType = value;
			}
		}

		/// <summary>
		/// Property <see cref="ProjectSharedMedia.ProjectMediaType" />gets and sets the ProjectMediaType association.
		/// </summary>
		public ProjectMediaType ProjectMediaType {
		  get {
			OnAccess();
			if (m_IDProjectMediaType != Guid.Empty) {
			  ITreeBase temp = Root().Cache.GetObject(m_IDProjectMediaType);
			  if (temp is ProjectMediaType) {
				return (ProjectMediaType)temp;
			  } else {
				ProjectMediaTypes projectMediaTypes = Root().Factory.CreateProjectMediaTypes(null, IsReadOnly);
				projectMediaTypes.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectMediaType.ToString().ToUpper() + "'");
				return projectMediaTypes[m_IDProjectMediaType];
			  }
			} else {
			  // An empty media type throws instead of returning null, as ProjectContent does.
			  throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectMediaType");
			}
		  }
		  set {
			if (Root().AllowSetterToRefreshMember) {
			  OnAccess();
			}
			if (CanChange(true)) {
			  if (value != null) {
				// Only objects from the same root are accepted; a foreign one throws instead of
				// being stored.
				if (Root() == value.Root()) {
				  m_IDProjectMediaType = value.Identification();
				} else {
				  throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
					ObjectType(), Root().CosID, value.Root().CosID);
				}
			  } else {
				throw new global::AlnoLix.Tools.DWCoreEmptyArgumentException("ProjectMediaType");
			  }
			  SetChanged();
			}
		  }
		}

		/// <summary>
		/// Property <see cref="ProjectSharedMedia.MediaStream" />gets and sets the MediaStream property.
		/// </summary>
		public byte[] MediaStream {
		  get {
			OnAccess();
			// The stream loads on first read, unless the object is already fully lazy loaded.
			if (!m_Lazy_MediaStream && !LazyLoaded ()) {
			  LoadLazyProperties(true);
			}
			return m_MediaStream;
		  }
		  set {
			if (Root().AllowSetterToRefreshMember) {
			  OnAccess();
			}
			if (CanChange(true)) {
			  m_MediaStream = value;
			   // An assigned stream counts as loaded and changed, so it is neither reloaded nor
			   // freed before saving.
			   m_Lazy_MediaStream = true;
			 m_Changed_MediaStream = true;
			 SetChanged();
			}
		  }
		}

		/// <summary>
		/// Property <see cref="ProjectSharedMedia.Filename" />gets and sets the Filename property.
		/// </summary>
		public string Filename {
		  get {
			OnAccess();
			return m_Filename;
		  }
		  set {
			if (Root().AllowSetterToRefreshMember) {
			  OnAccess();
			}
			if (CanChange(true)) {
			  m_Filename = value;
			  SetChanged();
			}
		  }
		}


		/// <summary>
		/// Property <see cref="ProjectSharedMedia.ProjectContentID" />gets and sets the property directly.
		/// </summary>
		public Guid ProjectContentID {
			get {
			  return m_IDProjectContent;
			}
			internal set {
					m_IDProjectContent = value;
			}
		}

		/// <summary>
		/// Property <see cref="ProjectSharedMedia.ProjectContent" />gets and sets the ProjectContent association.
		/// </summary>
		public ProjectContent ProjectContent {
		  get {
			OnAccess();
			if (m_IDProjectContent != Guid.Empty) {
			  ITreeBase temp = Root().Cache.GetObject(m_IDProjectContent);
			  if (temp is ProjectContent) {
				return (ProjectContent)temp;
			  } else {
				ProjectContents projectContents = Root().Factory.CreateProjectContents(null, IsReadOnly);
				projectContents.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectContent.ToString().ToUpper() + "'");
				return projectContents[m_IDProjectContent];
			  }
			} else {
			  return null;
			}
		  }
		  set {
			if (Root().AllowSetterToRefreshMember) {
			  OnAccess();
			}
			if (CanChange(true)) {
			  if (value != null) {
				if (Root() == value.Root()) {
				  m_IDProjectContent = value.Identification();
				} else {
				  // A content object from another root clears the link without any error, while
				  // ProjectMediaType throws in the same case.
				  m_IDProjectContent = Guid.Empty;
				}
			  } else {
				m_IDProjectContent = Guid.Empty;
			  }
			  SetChanged();
			}
		  }
		}

		/// <summary>
		/// Property <see cref="ProjectSharedMedia.ProjectContentState" />gets and sets the ProjectContentState property.
		/// </summary>
		public int ProjectContentState {
		  get {
			OnAccess();
			return m_ProjectContentState;
		  }
		  set {
			if (Root().AllowSetterToRefreshMember) {
			  OnAccess();
			}
			if (CanChange(true)) {
			  m_ProjectContentState = value;
			  SetChanged();
			}
		  }
		}


	#endregion
	}
	#endregion
}
