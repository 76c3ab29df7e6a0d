/*
 * Maps one database row to a business object with lazy loading of its XML text. RefreshMember
 * copies the non-lazy columns from a DataRow into the fields, LoadLazy fills the XML column on
 * demand, and UpdateMember writes every field into a row array before saving. Public setters
 * change a field only when CanChange(true) allows it and then call SetChanged. Project,
 * ProjectAlias and XMLDefinition turn a stored Guid into an object, first through the Root cache
 * and otherwise by loading a collection filtered on that ID. Two flags track the XML text:
 * m_Lazy_XML means it is loaded or assigned, and m_Changed_XML means it was edited since the last
 * save.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	#region ProjectCalculation class

	/// <summary>Typed <see cref="IDWCoItem" /> business object</summary>
	public class ProjectCalculation : DataObjectBase
	{
		#region Constants

		internal const string CLASSNAME = "ProjectCalculation";
		internal const string OBJECT_TYPE = "ProjectCalculation";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// These column names serve as keys into DataRow and DataTable columns, and they are the
		/// list that DataMembers returns.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_IDPROJECTALIAS = "IDProjectAlias";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";
		internal const string MEMBER_XML = "XML";
		internal const string MEMBER_OWNERID = "OwnerID";
		internal const string MEMBER_OLDNAME = "OldName";
	#endregion

		#region Members

		private Guid m_ID;
		private Guid m_IDProject;
		private Guid m_IDProjectAlias;
		private string m_Description;
		private Guid m_IDXMLDefinition;
		private string m_XML;
		/// <summary>
		/// m_Lazy_XML is set once m_XML holds loaded or assigned text. m_Changed_XML is set only by
		/// the XML setter and cleared by LoadLazy and UpdateMemberFinished.
		/// </summary>
		private bool m_Lazy_XML;
		private bool m_Changed_XML;
		private string m_OwnerID;
		private string m_OldName;

		#endregion

		#region Name reference members

		/// <summary>
		/// These static getters expose the internal column-name constants to code outside the
		/// assembly.
		/// </summary>
		public static String Property_ID
		{ get { return MEMBER_ID; } }
		public static String Property_IDProject
		{ get { return MEMBER_IDPROJECT; } }
		public static String Property_IDProjectAlias
		{ get { return MEMBER_IDPROJECTALIAS; } }
		public static String Property_Name
		{ get { return MEMBER_NAME; } }
		public static String Property_Description
		{ get { return MEMBER_DESCRIPTION; } }
		public static String Property_IDXMLDefinition
		{ get { return MEMBER_IDXMLDEFINITION; } }
		public static String Property_XML
		{ get { return MEMBER_XML; } }
		public static String Property_OwnerID
		{ get { return MEMBER_OWNERID; } }
		public static String Property_OldName
		{ get { return MEMBER_OLDNAME; } }
	#endregion

		#region internal methods

		/// <summary>Gets list of database object columns</summary>
		/// <returns>List of names no member properties</returns>
		internal override StringCollection DataMembers()
		{
			// The list includes the XML column, although RefreshMember does not read it. That
			// column is read only in LoadLazy.
			return new StringCollection() { 
				MEMBER_ID,
				MEMBER_IDPROJECT,
				MEMBER_IDPROJECTALIAS,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_IDXMLDEFINITION,
				MEMBER_XML,
				MEMBER_OWNERID,
				MEMBER_OLDNAME,
			};
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Starting at string.Empty means IdentificationName returns "" rather than null before any
		/// refresh. Clear resets it to "" too, while the other string fields go back to null.
		/// </summary>
		private string m_Name = string.Empty;
	/// <summary />
		/// <param name="Parent"></param>
		/// <param name="ReadOnly"></param>
		protected internal ProjectCalculation(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		#endregion

		#region Getters, Setters

		/// <summary>The <i>primary key</i> when stored to the database</summary>
		/// <value>The <see cref="Guid" /> value</value>
		public override Guid Identification()
		{
			return this.m_ID; 
		}
	
	internal override void Identification(Guid ID)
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

		/// <summary>Identification of business item, usually an 'Name' member</summary>
		/// <remarks>To be used as a <i>humanly identification</i>, for example with the GUI</remarks>
		/// <value>Humanly idetntification for example for the use in the GUI</value>
		public override string IdentificationName()
		{
			// OnAccess runs before the field is read here and in most getters. ID, ProjectID and
			// XMLDefinitionID return their field without calling it.
			OnAccess();
			return m_Name;
		}

		/// <summary>Gets the business object type name</summary>
		/// <returns>Remote object pretty type name</returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>Gets the business object type name</summary>
		/// <returns>Remote object pretty type name</returns>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
	
	protected override void RefreshCollections()
		{
			if (ID == Guid.Empty) return;
		}

		protected override bool MakeNameUnique()
		{
			return true;
		}
	
	/// <summary>
	/// base.Clear runs first and then the column fields are reset. m_ID and the two XML flags are
	/// left as they are.
	/// </summary>
	protected internal override void Clear()
		{
			base.Clear();
			m_IDProject = Guid.Empty;
			m_IDProjectAlias = Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_IDXMLDefinition = Guid.Empty;
			m_XML = null;
			m_OwnerID = null;
			m_OldName = null;
		}
		internal override bool SupportLazyLoading()
		{
			return true;
		}

		/// <summary>
		/// Guid columns pass through ToString and then DWConvertion.ToGuid. The nullable columns
		/// map DBNull to null, or to Guid.Empty for the XML definition. XML is not touched here.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			m_IDProjectAlias = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTALIAS].ToString());
			// Name is cast without a DBNull check. A DBNull value in that column throws
			// InvalidCastException.
			m_Name = (string)dr[MEMBER_NAME];
			if (! (dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			if (! (dr[MEMBER_IDXMLDEFINITION] is DBNull))
				m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
			else
				m_IDXMLDefinition = Guid.Empty;
			if (! (dr[MEMBER_OWNERID] is DBNull))
				m_OwnerID = (string)dr[MEMBER_OWNERID];
			else
				m_OwnerID = null;
			if (! (dr[MEMBER_OLDNAME] is DBNull))
				m_OldName = (string)dr[MEMBER_OLDNAME];
			else
				m_OldName = null;
		}

		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// Loading lazy properties first makes m_XML hold the stored text when it is written
			// below. Otherwise an unloaded XML would be written as null.
			if (! LazyLoaded()) LoadLazyProperties(true);
			// Each value goes to the index of its column by name, so the array must follow the
			// layout of dt. A column missing from dt gives IndexOf -1, and the assignment then
			// throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = this.m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTALIAS)] = this.m_IDProjectAlias;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
			// Guid.Empty is written as DBNull, which mirrors RefreshMember, where DBNull is read
			// back as Guid.Empty.
			if (m_IDXMLDefinition == Guid.Empty) 
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = this.m_IDXMLDefinition;
			arr[dt.Columns.IndexOf(MEMBER_XML)] = this.m_XML;
			arr[dt.Columns.IndexOf(MEMBER_OWNERID)] = this.m_OwnerID;
			arr[dt.Columns.IndexOf(MEMBER_OLDNAME)] = this.m_OldName;
		}
		protected override void UpdateMemberFinished()
		{
			// Once saved, the XML text counts as unedited, so FreeUnchangedLazyProperties may drop
			// it again.
			m_Changed_XML = false;
		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
				// The condition reduces to "not yet loaded, or refresh requested". With text
				// already loaded and refresh false, nothing is read, and any unsaved edit is kept.
				// With refresh true, the row value replaces the field even if it was edited.
				if (!m_Lazy_XML || (m_Lazy_XML && refresh != false))
				{
					if (!(dr[MEMBER_XML] is System.DBNull))
						m_XML = (string)dr[MEMBER_XML];
					else
						m_XML = null;
					m_Lazy_XML = true;
					m_Changed_XML = false;
				}
			}
		}
	
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only text that is loaded and not edited is dropped. An edited value stays in memory
			// until a save clears m_Changed_XML.
			if (m_Lazy_XML && !m_Changed_XML)
			{
				m_Lazy_XML = false;
				m_XML = null;
			}
		}

		/// <summary>
		/// An update is tried only for a valid object that is checked out or new. The result is
		/// false only when Update returns false; every other path gives true.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException)) return false;
				}
			}
			return true;
		}

		/// <summary>The parent of business item</summary>
		/// <value>Field value as an <see cref="ProjectCalculations" /> object</value>
		public ProjectCalculations Parent
		{
			get
			{
				OnAccess();
				return (ProjectCalculations)m_Parent;
			}
		}

		/// <summary>Story of business object have</summary>
		/// <value>Utility object to work with history database records</value>
		public ProjectCalculationHistories History
		{
			get
			{
				// Each read builds a new history collection through the factory. Nothing is cached
				// in this object.
				ProjectCalculationHistories HobjCol = Root().Factory.CreateProjectCalculationHistories(Root(), this);
				return HobjCol;
			}
		}

		/// <value>Field uniqueidentifier NOT NULL </value>
		public Guid ID { get { return m_ID; } }

		/// <summary>Field with parent business object identification</summary>
		/// <value>Field value as an <see cref="System.Guid" /> control</value>
		public Guid ProjectID
		{
			get { return m_IDProject; }
	
	internal set
			{ 
				m_IDProject = value; 
			}
		}

		/// <summary>Getter/setter of object from the relation</summary>
		/// <value>Field value as an <see cref="Project" /> object</value>
		public Project Project
		{
			get
			{
				OnAccess();
				if (m_IDProject != Guid.Empty)
				{
					// The cache hit is used only if it is a Project. Otherwise a Projects
					// collection is loaded with the filter WC_PREFIX + "ID='<upper-case guid>'"
					// and indexed by the Guid. An empty ID throws, while ProjectAlias and
					// XMLDefinition return null in that case.
					ITreeBase obj = Root().Cache.GetObject(m_IDProject);
					if (obj is Project)
						return (Project)obj;
					Projects coll = Root().Factory.CreateProjects(null, IsReadOnly);
					coll.Init(WC_PREFIX+"ID='"+m_IDProject.ToString().ToUpper()+"'");
					return coll[m_IDProject];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Project");
			}
	
	set
			{
	// OnAccess runs here only when the root allows it. A null value throws
	// DWCoreEmptyArgumentException, and an object from another Root throws
	// InconsistentMemberPropertyException, so neither case reaches SetChanged.
	if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDProject = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("Project");
					SetChanged();
				}
			}
		}

		/// <value>Field uniqueidentifier NULL </value>
		public Guid IDProjectAlias
		{
			get { OnAccess(); return m_IDProjectAlias; }
			set
			{
	if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_IDProjectAlias = value;
					SetChanged();
				}
			}
		}
	
		/// <summary>Getter/setter of object from the relation</summary>
		/// <value>Field value as an <see cref="ProjectAlias" /> object</value>
		public ProjectAlias ProjectAlias
		{
			get
			{
				OnAccess();
				if (m_IDProjectAlias != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDProjectAlias);
					if (obj is ProjectAlias)
						return (ProjectAlias)obj;
					// The lookup matches the Project getter: cache first, then a ProjectAliass
					// collection filtered by the upper-case ID.
					ProjectAliass coll = Root().Factory.CreateProjectAliass(null, IsReadOnly);
					coll.Init(WC_PREFIX+"ID='"+m_IDProjectAlias.ToString().ToUpper()+"'");
					return coll[m_IDProjectAlias];
				}
				return null;
			}
		}

		/// <value>Field nchar(50) NOT NULL, business unique </value>
		public string Name
		{
			get { OnAccess(); return m_Name; }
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

		/// <value>Field nvarchar(max) NULL </value>
		public string Description
		{
			get { OnAccess(); return m_Description; }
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

		/// <summary>Field with parent business object identification</summary>
		/// <value>Field value as an <see cref="System.Guid" /> control</value>
		public Guid XMLDefinitionID
		{
			// This getter and its internal setter bypass OnAccess, CanChange and SetChanged, so
			// assigning through it does not mark the object changed.
			get { return m_IDXMLDefinition; }
			internal set
			{
				m_IDXMLDefinition = value;
			}
		}
	
		/// <summary>Getter/setter of object from the relation</summary>
		/// <value>Field value as an <see cref="XMLType" /> object</value>
		public XMLType XMLDefinition
		{
			get
			{
				OnAccess();
				if (m_IDXMLDefinition != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDXMLDefinition);
					if (obj is XMLType)
						return (XMLType)obj;
					XMLTypes coll = Root().Factory.CreateXMLTypes(null, IsReadOnly);
					coll.Init(WC_PREFIX+"ID='"+m_IDXMLDefinition.ToString().ToUpper()+"'");
					return coll[m_IDXMLDefinition];
				}
				return null;
			}
			set
			{
	if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// Unlike the Project setter, this one does not throw for null or for an
						// object from another Root. Both cases clear the reference to Guid.Empty,
						// and SetChanged still runs.
						if (Root() == value.Root())
							m_IDXMLDefinition = value.Identification();
						else
							m_IDXMLDefinition = Guid.Empty;
					}
					else
						m_IDXMLDefinition = Guid.Empty;
					SetChanged();
				}
			}
		}
		/// <value>Field nvarchar(max) NULL </value>
		public string XML
		{
			get
			{
				OnAccess();
				// Text is fetched only when neither the field flag nor the object's LazyLoaded()
				// reports it as present. After LoadLazy, m_Lazy_XML is true, so later reads skip
				// the load.
				if (!m_Lazy_XML && !LazyLoaded())
					LoadLazyProperties(true);
				return m_XML;
			}
			set
			{
	if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_XML = value;
					// Marking the text as loaded and changed keeps FreeUnchangedLazyProperties and
					// a non-refresh LoadLazy from discarding it before it is saved.
					m_Lazy_XML = true;
					m_Changed_XML = true;
					SetChanged();
				}
			}
		}
		/// <value>Field nchar(20) NULL </value>
		public string OwnerID
		{
			get { OnAccess(); return m_OwnerID; }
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
		/// <value>Field nchar(50) NULL </value>
		public string OldName
		{
			get { OnAccess(); return m_OldName; }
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
	#endregion
}
#endregion
}
