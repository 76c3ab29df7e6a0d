/*
 * Maps one project task row to an object and back: RefreshMember copies the row's columns into
 * fields, UpdateMember writes the fields into a column array for storage, and the XML column is
 * kept out of the normal refresh and read on demand through LoadLazy. Referenced Project and
 * XMLType objects are looked up by stored ID, first in the root cache and otherwise through a
 * one-row collection query. Each public setter changes a field only when CanChange allows it and
 * then calls SetChanged, and the report and user child collections are created on first access.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using System.ServiceModel;

using System.Web;
using System.Web.Services;

using System.Collections.Specialized;

using ZalneZa.Common;
using ZalneZa.Common.Application;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree{
public class ProjectTask: DataObjectBase
{
	#region Class constants
	
	internal const string CLASSNAME  = "ProjectTask";
	internal const string OBJECT_TYPE = "ProjectTask";
	internal const bool   OBJECTGROUP_SSO = false;
	
	/// <summary>
	/// Column names shared by DataMembers, RefreshMember and UpdateMember, which index the DataRow
	/// and the column array by these strings, so each must match a column of the task table.
	/// </summary>
	internal const string MEMBER_ID  = "ID";
	internal const string MEMBER_IDPROJECT = "IDProject";
	internal const string MEMBER_NAME = "Name";
	internal const string MEMBER_DESCRIPTION = "Description";
	internal const string MEMBER_STARTTIME = "Starttime";
	internal const string MEMBER_PERIODICAL = "Periodical";
	internal const string MEMBER_DAYOFWEEK = "DayOfWeek";
	internal const string MEMBER_XML = "XML";
	internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";
	#endregion
	private ObjectId _id;
	private Guid m_ID;
	private Guid m_IDProject;
	private string m_Name = "";
	private string m_Description;
	private DateTime m_Starttime = DateTime.Now;
	private IntValue m_Periodical = new IntValue(IntValue.DefaultValue, false);
	private string m_DayOfWeek;
	private string m_XML;
	/// <summary>
	/// m_Lazy_XML is true once m_XML holds loaded or assigned content; m_Changed_XML is true while
	/// an assigned value has not yet been written, which keeps FreeUnchangedLazyProperties from
	/// dropping it.
	/// </summary>
	private bool m_Lazy_XML;
	private bool m_Changed_XML;
	private Guid m_IDXMLDefinition;
	#region Property names explicitely declared for external use
	public static string Property_ID { get{return MEMBER_ID;} }
	public static string Property_IDProject { get{return MEMBER_IDPROJECT;} }
	public static string Property_Name { get{return MEMBER_NAME;} }
	public static string Property_Description { get{return MEMBER_DESCRIPTION;} }
	public static string Property_Starttime { get{return MEMBER_STARTTIME;} }
	public static string Property_Periodical { get{return MEMBER_PERIODICAL;} }
	public static string Property_DayOfWeek { get{return MEMBER_DAYOFWEEK;} }
	public static string Property_XML { get{return MEMBER_XML;} }
	public static string Property_IDXMLDefinition { get{return MEMBER_IDXMLDEFINITION;} }
	#endregion

	/// <summary>
	/// Both child collections stay null until their properties first build them; Clear resets them
	/// to null and RefreshCollections only refreshes the ones already built.
	/// </summary>
	private ReportingTaskReports m_ReportingTaskReports;
	private ProjectTaskUsers m_ProjectTaskUsers;
	
	/// <summary>
	/// Lists XML alongside the eagerly read columns even though RefreshMember skips it and LoadLazy
	/// reads it.
	/// </summary>
	internal override StringCollection DataMembers()
	{
		return new StringCollection(){ MEMBER_ID, MEMBER_IDPROJECT, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_STARTTIME, MEMBER_PERIODICAL, MEMBER_DAYOFWEEK, MEMBER_XML, MEMBER_IDXMLDEFINITION};
	}
				
	protected internal ProjectTask(DataCollectionBase<ProjectTask> Parent,bool ReadOnly) : base(Parent, ReadOnly){}
	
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
		return OBJECT_TYPE;
	}

	/// <summary>
	/// An empty ID means there is no identity to filter children by, so nothing is refreshed;
	/// collections never built are left unbuilt rather than created here.
	/// </summary>
	protected override void RefreshCollections()
	{
		if(ID == Guid.Empty)
			return;
		
		if(m_ReportingTaskReports != null)
			m_ReportingTaskReports.ForceRefresh();
		if(m_ProjectTaskUsers != null)
			m_ProjectTaskUsers.ForceRefresh();
	}
	
	protected override bool MakeNameUnique()
	{
		return false;
	}
		
	/// <summary>
	/// Resetting the child collections to null makes the next property access rebuild them filtered
	/// on the current ID, and m_Lazy_XML false makes the next XML read load from storage again.
	/// </summary>
	protected internal override void Clear()
	{
		base.Clear();
		m_IDProject = Guid.Empty;
		m_Name = "";
		m_Description = null;
		m_Periodical.SetNull();
		m_DayOfWeek = null;
		m_XML = null;
		m_Lazy_XML = false;
		m_IDXMLDefinition = Guid.Empty;

		m_ReportingTaskReports = null;
		m_ProjectTaskUsers = null;
	}

	internal override bool SupportLazyLoading()
	{
		return true;
	}
	
	/// <summary>
	/// Name and Starttime are cast directly, so a DBNull in either column throws; the nullable
	/// columns fall back to null, SetNull or Guid.Empty. XML is not read here, only in LoadLazy.
	/// </summary>
	internal override void RefreshMember(DataRow dr)
	{	
		m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
		m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
		m_Name = (string)dr[MEMBER_NAME];
		if(!(dr[MEMBER_DESCRIPTION] is DBNull))
			m_Description = (string)dr[MEMBER_DESCRIPTION];
		else
			m_Description = null;

		m_Starttime = (DateTime)dr[MEMBER_STARTTIME];
		if(!(dr[MEMBER_PERIODICAL] is DBNull))
			m_Periodical.Value = Convert.ToInt32(dr[MEMBER_PERIODICAL]);
		else
			m_Periodical.SetNull();
		if(!(dr[MEMBER_DAYOFWEEK] is DBNull))
			m_DayOfWeek = (string)dr[MEMBER_DAYOFWEEK];
		else
			m_DayOfWeek = null;

		if(!(dr[MEMBER_IDXMLDEFINITION] is DBNull))
			m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
		else
			m_IDXMLDefinition = Guid.Empty;
	}

	/// <summary>
	/// Loading the lazy XML first matters: for a task whose XML was never read m_XML would still be
	/// null, and that null would be written over the stored XML.
	/// </summary>
	protected override void UpdateMember(DataTable dt, ref object[] arr)
	{
		if(!LazyLoaded())
			LoadLazyProperties(true);

		arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
		arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
		arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
		arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
		arr[dt.Columns.IndexOf(MEMBER_STARTTIME)] = m_Starttime;
		// A null Periodical is written as DBNull.Value rather than the value the IntValue holds.
		if(m_Periodical.Null)
			arr[dt.Columns.IndexOf(MEMBER_PERIODICAL)] = DBNull.Value;
		else
			arr[dt.Columns.IndexOf(MEMBER_PERIODICAL)] = m_Periodical.Value;
		arr[dt.Columns.IndexOf(MEMBER_DAYOFWEEK)] = m_DayOfWeek;
		arr[dt.Columns.IndexOf(MEMBER_XML)] = m_XML;
		// Guid.Empty is written as DBNull.Value, matching RefreshMember, which reads a DBNull back
		// as Guid.Empty.
		if(m_IDXMLDefinition == Guid.Empty)
			arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = DBNull.Value;
		else
			arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = m_IDXMLDefinition;
	}

	/// <summary>
	/// Once the row is written the assigned XML no longer counts as changed, so a later
	/// FreeUnchangedLazyProperties may drop it and it is read from storage again when needed.
	/// </summary>
	protected override void UpdateMemberFinished()
	{
		m_Changed_XML = false;
	}

	/// <summary>
	/// The condition reduces to IsValid and (not yet loaded or refresh requested). Example: after
	/// the XML setter ran, the loaded flag is true, so a call with refresh false keeps the assigned
	/// value, while refresh true replaces it with the row's value and clears the changed flag.
	/// </summary>
	protected override void LoadLazy(DataRow dr, bool refresh)
	{
		if(IsValid && (!m_Lazy_XML || m_Lazy_XML && refresh != false))
		{
			if(!(dr[MEMBER_XML] is DBNull))
				m_XML = (string)dr[MEMBER_XML];
			else
				m_XML = null;

			m_Lazy_XML = true;
			m_Changed_XML = false;
		}
	}

	/// <summary>
	/// Frees only XML that was loaded and not edited; an assigned value waiting to be written
	/// stays. With recursive true the call passes down to the child collections that were already
	/// built.
	/// </summary>
	protected override void FreeUnchangedLazyProperties(bool recursive)
	{	
		if(m_Lazy_XML && !m_Changed_XML)
		{
			m_Lazy_XML = false;
			m_XML = null;
		}
		if(recursive)
		{
			if(m_ReportingTaskReports != null)
				m_ReportingTaskReports.UnloadLazyProperties(true);
			if(m_ProjectTaskUsers != null)
				m_ProjectTaskUsers.UnloadLazyProperties(true);
		}
	}
	
	/// <summary>
	/// Writes this task first, only when it is checked out or new, then its users and then its
	/// reports; the first false stops the chain and is returned. An invalid task returns true
	/// without writing anything, and children are written only when recursive is true.
	/// </summary>
	internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
	{
		if(IsValid)
		{
			if(IsCheckedout || IsNew)
			{
				if(!Update(throwException))
					return false;
			}
			if(recursive && m_ProjectTaskUsers != null)
				if(!m_ProjectTaskUsers.UpdateChilds(recursive, throwException))
					return false;
			if(recursive && m_ReportingTaskReports != null)
				if(!m_ReportingTaskReports.UpdateChilds(recursive, throwException))
					return false;
		}
		return true;
	}

	public Guid ID	
	{ 
		get{return m_ID;}
	}

	/// <summary>
	/// Built from m_ID on the first call and reused afterwards.
	/// </summary>
	public ObjectId Oid
	{
		get
		{
			if (this._id == null)
			{
				this._id = new ObjectId(this.m_ID);
			}
			return this._id;
		}
	}

	/// <summary>
	/// Asks the factory for a new history collection on every access; nothing is cached here.
	/// </summary>
	public ProjectTaskHistories History
	{
		get
		{
			ProjectTaskHistories h = this.Root().Factory.CreateProjectTaskHistories(this.Root(), this);
			return h;
		}
	}

	public Guid IDProject
	{
		get
		{
			OnAccess();
			return m_IDProject;
		}
		// Stores the new project ID, then, if that ID resolves to a project whose ProjectTasks
		// collection is not the current parent, moves the task into that collection. An ID that
		// resolves to nothing is still stored and marked changed, leaving the parent as it was.
		set
		{
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();

			if(CanChange(true))
			{
				m_IDProject = value;
				if (this.Project != null)
				{
					if(!this.Parent.Equals(this.Project.ProjectTasks))
					{
						ApplicationContext.Log.Debug(GetType(), 101, "ProjectTask {0} is changing Parent to {1}", Identification(), this.Project.Identification());
						Parent = this.Project.ProjectTasks;
					}
				}
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Returns null for an empty ID. Otherwise it prefers the cached object; if the cache holds
	/// nothing or a non-Project under that ID, it builds a fresh Projects collection filtered on
	/// the upper-cased ID and indexes it by the ID, so each cache miss costs a query.
	/// </summary>
	public Project Project
	{
		get
		{
			if(m_IDProject != Guid.Empty)
			{
				ITreeBase tbase = this.Root().Cache.GetObject(m_IDProject);
				if(tbase is Project)
					return (Project)tbase;
				else
				{
					Projects col = this.Root().Factory.CreateProjects(null,IsReadOnly);
					col.Init(WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");			
					return col[m_IDProject];
				}
			}
			else
				return null;
		}
	}

	public string Name	
	{ 
		get{OnAccess();return m_Name;}
		set
		{
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();

			if(CanChange(true))
			{
				m_Name = value;
				SetChanged();
			}
		}
	}

	public string Description	
	{ 
		get{OnAccess();return m_Description;}
		set
		{
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();

			if(CanChange(true))
			{
				m_Description = value;
				SetChanged();
			}
		}
	}

	public DateTime Starttime	
	{ 
		get{OnAccess();return m_Starttime;}
		set
		{
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();

			if(CanChange(true))
			{
				m_Starttime = value;
				SetChanged();
			}
		}
	}

	public IntValue Periodical	
	{ 
		get{OnAccess();return m_Periodical;}
		set
		{
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();

			if(CanChange(true))
			{
				m_Periodical = value;
				SetChanged();
			}
		}
	}

	public string DayOfWeek	
	{ 
		get{OnAccess();return m_DayOfWeek;}
		set
		{
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();

			if(CanChange(true))
			{
				m_DayOfWeek = value;
				SetChanged();
			}
		}
	}

	public string XML	
	{ 
		get
		{
			OnAccess();
			// The XML is read only when this field has not been loaded and the object as a whole
			// is not marked lazy-loaded.
			if(!m_Lazy_XML && !LazyLoaded())
				LoadLazyProperties(true);
			return m_XML;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();

			// Setting both flags marks the value as loaded and edited, so a LoadLazy without
			// refresh will not overwrite it and FreeUnchangedLazyProperties will not drop it until
			// UpdateMemberFinished clears the changed flag.
			if(CanChange(true))
			{
				m_XML = value;
				m_Lazy_XML = true;
				m_Changed_XML = true;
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
		// The internal setter assigns the ID without the CanChange check or SetChanged call that
		// the XMLDefinition setter performs.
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
			if(m_IDXMLDefinition != Guid.Empty)
			{
				ITreeBase tbase = this.Root().Cache.GetObject(m_IDXMLDefinition);
				if(tbase is XMLType)
					return (XMLType)tbase;
				else
				{
					XMLTypes col = this.Root().Factory.CreateXMLTypes(null,IsReadOnly);
					col.Init(WC_PREFIX + "ID='" + m_IDXMLDefinition.ToString().ToUpper() + "'");			
					return col[m_IDXMLDefinition];
				}
			}
			else
				return null;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();

			if(CanChange(true))
			{
				// A null value and one belonging to another root both store Guid.Empty, which
				// UpdateMember writes as DBNull; neither case throws.
				if(value != null)
				{
					if(this.Root() == value.Root())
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

	public ReportingTaskReports ReportingTaskReports
	{ 
		get
		{
			// Built only once the task has a non-empty ID, since the filter uses it; until then
			// the property returns null. The second Init argument is false for a task that is new.
			if(m_ReportingTaskReports == null && Identification() != Guid.Empty)
			{
				m_ReportingTaskReports = this.Root().Factory.CreateReportingTaskReports(this, IsReadOnly);
				m_ReportingTaskReports.Init(WC_PREFIX + "IDReportingTask='" + Identification().ToString().ToUpper() + "'", !IsNew);
			}
			return m_ReportingTaskReports;
		}
	}
	
	public ProjectTaskUsers ProjectTaskUsers
	{ 
		get
		{
			// Same pattern as ReportingTaskReports, filtering on the IDProjectTask column.
			if(m_ProjectTaskUsers == null && Identification() != Guid.Empty)
			{
				m_ProjectTaskUsers = this.Root().Factory.CreateProjectTaskUsers(this, IsReadOnly);
				m_ProjectTaskUsers.Init(WC_PREFIX + "IDProjectTask='" + Identification().ToString().ToUpper() + "'", !IsNew);
			}
			return m_ProjectTaskUsers;
		}
	}
}}
