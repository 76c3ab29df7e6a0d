/*
 * Holds one project task row: name, description, start time, period, day of week, a reference to
 * an XML definition and an XML text that is loaded lazily. RefreshMember fills every field except
 * XML from a DataRow. LoadLazy fills XML, and two flags track whether it is loaded and whether it
 * was set locally. UpdateMember loads lazy properties before it fills the row array, and
 * UpdateMemberFinished clears the change flag afterwards, so FreeUnchangedLazyProperties can
 * unload the XML again. Two child collections, task users and reporting task reports, are built on
 * first access and saved only on recursive updates.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerConnect;
using AlnoLix.Tools;
#pragma warning disable 1591

namespace AlnoLix.Tree
{
	/// <summary>
	/// ProjectTask undefined class definition.
	/// </summary>
	public class ProjectTask : DataObjectBase
	{
		#region definition
		internal const string CLASSNAME = "ProjectTask";
		internal const string OBJECT_TYPE = "ProjectTask";
		internal const bool OBJECTGROUP_SSO = false;
		internal bool SSO_OBJECTGROUP { get { return OBJECTGROUP_SSO; } }

		#region members names

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_STARTTIME = "Starttime";
		internal const string MEMBER_PERIODICAL = "Periodical";
		internal const string MEMBER_DAYOFWEEK = "DayOfWeek";
		internal const string MEMBER_XML = "XML";
		internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";

		#endregion

		#region attributes

		private System.Guid m_ID;
		private System.Guid m_IDProject;
		private string m_Name = string.Empty;
		private string m_Description;
		/// <summary>
		/// The start time defaults to the moment the object is constructed, and Clear does not
		/// reset it.
		/// </summary>
		private System.DateTime m_Starttime = System.DateTime.Now;
		private IntValue m_Periodical = new IntValue(IntValue.DefaultValue, false);
		private string m_DayOfWeek;
		private string m_XML;
		/// <summary>
		/// m_Lazy_XML is true once m_XML holds a loaded or assigned value. m_Changed_XML is true
		/// from the XML setter until the next completed write.
		/// </summary>
		private bool m_Lazy_XML;
		private bool m_Changed_XML;
		private System.Guid m_IDXMLDefinition;

		private ReportingTaskReports m_ReportingTaskReports;
		private ProjectTaskUsers m_ProjectTaskUsers;

		#endregion

		#region collection properties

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
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}
		public static string Property_Starttime
		{
			get { return MEMBER_STARTTIME; }
		}
		public static string Property_Periodical
		{
			get { return MEMBER_PERIODICAL; }
		}
		public static string Property_DayOfWeek
		{
			get { return MEMBER_DAYOFWEEK; }
		}
		public static string Property_XML
		{
			get { return MEMBER_XML; }
		}
		public static string Property_IDXMLDefinition
		{
			get { return MEMBER_IDXMLDEFINITION; }
		}

		#endregion

		/// <summary>
		/// XML is listed here even though RefreshMember skips it; its value is read in LoadLazy.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection{MEMBER_ID, MEMBER_IDPROJECT, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_STARTTIME, MEMBER_PERIODICAL, MEMBER_DAYOFWEEK, MEMBER_XML, MEMBER_IDXMLDEFINITION};
		}

		#endregion

		protected internal ProjectTask(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly){}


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
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}


		/// <summary>
		/// A task with an empty ID returns at once. Otherwise only the two collections already
		/// created are refreshed.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == System.Guid.Empty) {return;};

			if (m_ReportingTaskReports != null)
			{
				this.m_ReportingTaskReports.ForceRefresh();
			}
			if (m_ProjectTaskUsers != null)
			{
				this.m_ProjectTaskUsers.ForceRefresh();
			}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// m_Lazy_XML is cleared together with m_XML, so the next XML read loads it again.
		/// Starttime keeps its value.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_IDProject = System.Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_Periodical.SetNull();
			m_DayOfWeek = null;

			m_XML = null;
			m_Lazy_XML = false;
			m_IDXMLDefinition = System.Guid.Empty;

			m_ReportingTaskReports = null;
			m_ProjectTaskUsers = null;
		}

		internal override bool SupportLazyLoading()
		{
			return true;
		}

		/// <summary>
		/// Name and Starttime are cast directly and must be non-null in the row. A DBNull
		/// IDXMLDefinition becomes Guid.Empty, and UpdateMember turns that back into DBNull.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) m_Description = (string)dr[MEMBER_DESCRIPTION]; else m_Description = null;
			m_Starttime = (System.DateTime)dr[MEMBER_STARTTIME];
			if (!(dr[MEMBER_PERIODICAL] is System.DBNull)) m_Periodical.Value = System.Convert.ToInt32(dr[MEMBER_PERIODICAL]); else m_Periodical.SetNull();
			if (!(dr[MEMBER_DAYOFWEEK] is System.DBNull)) m_DayOfWeek = (string)dr[MEMBER_DAYOFWEEK]; else m_DayOfWeek = null;
			if (!(dr[MEMBER_IDXMLDEFINITION] is System.DBNull)) m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString()); else m_IDXMLDefinition = System.Guid.Empty;
		}

		/// <summary>
		/// Lazy properties are loaded first when LazyLoaded() is false, so m_XML has gone through
		/// LoadLazy before it is put into the array.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			if(!LazyLoaded()) LoadLazyProperties(true); //zajisteni omezeni pro update

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_STARTTIME)] = m_Starttime;
			if (m_Periodical.Null) arr[dt.Columns.IndexOf(MEMBER_PERIODICAL)] = System.DBNull.Value; else arr[dt.Columns.IndexOf(MEMBER_PERIODICAL)] = m_Periodical.Value;
			arr[dt.Columns.IndexOf(MEMBER_DAYOFWEEK)] = m_DayOfWeek;
			arr[dt.Columns.IndexOf(MEMBER_XML)] = m_XML;
			// Guid.Empty stands for "no XML definition" and is written as DBNull.Value.
			if (m_IDXMLDefinition == System.Guid.Empty) arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = System.DBNull.Value; else arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = m_IDXMLDefinition;
		}

		/// <summary>
		/// Once the row is written, the XML counts as unchanged, so a later
		/// FreeUnchangedLazyProperties may drop it.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			m_Changed_XML = false;
		}

		/// <summary>
		/// The condition reduces to "not loaded, or refresh requested". With XML already loaded and
		/// refresh false, the current value, including a local edit, is kept. With refresh true the
		/// row value replaces it and the change flag is cleared.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(IsValid)
			{
				if (!m_Lazy_XML || (m_Lazy_XML && refresh != false))
				{
					if (!(dr[MEMBER_XML] is System.DBNull)) m_XML = (string)dr[MEMBER_XML]; else m_XML = null;
					m_Lazy_XML = true;
					m_Changed_XML = false;
				}
			}
		}

		/// <summary>
		/// Only XML that is loaded and unchanged is dropped; an edited value survives until
		/// UpdateMemberFinished clears its flag.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (m_Lazy_XML && !m_Changed_XML)
			{
				m_Lazy_XML = false;
				m_XML = null;
			}
			if (recursive)
			{
				if (m_ReportingTaskReports != null) m_ReportingTaskReports.UnloadLazyProperties(true);
				if (m_ProjectTaskUsers != null) m_ProjectTaskUsers.UnloadLazyProperties(true);
			}
		}


		/// <summary>
		/// An invalid task returns true without writing. Unlike roles, both child collections are
		/// saved only when recursive, users before reports. The first failure returns false and
		/// skips the rest.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}

				if (recursive && m_ProjectTaskUsers != null)
				{
					if (!m_ProjectTaskUsers.UpdateChilds(recursive, throwException))
						return false;
				}
				if (recursive && m_ReportingTaskReports != null)
				{
					if (!m_ReportingTaskReports.UpdateChilds(recursive, throwException))
						return false;
				}
			}

			return true;
		}

		#region public Members properties

		public System.Guid ID
		{
			get 
			{ 
				return m_ID; 
			}
		}
		
		public ProjectTasks Parent
		{
			get 
			{
				OnAccess();
				return (ProjectTasks)m_Parent; 
			}
		}


		/// <summary>
		/// Each read asks the factory for a new history collection; nothing is cached on the task.
		/// </summary>
		public ProjectTaskHistories History
		{
			get
			{
				ProjectTaskHistories h = this.Root().Factory.CreateProjectTaskHistories(this.Root(), this);
				return h;
			}
		}

		/// <summary>
		/// Unlike ProjectRole.ProjectID, this setter is public, honours CanChange and calls
		/// SetChanged.
		/// </summary>
		public System.Guid IDProject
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
		/// <summary>
		/// An empty project ID gives null instead of an exception. Otherwise the cached Project is
		/// returned, or a Projects collection filtered to that ID is queried and indexed.
		/// </summary>
		public Project Project
		{
			get
			{
				if (m_IDProject != System.Guid.Empty)
				{
					ITreeBase temp = this.Root().Cache.GetObject(m_IDProject);
					if (temp is Project)
						return (Project)temp;
					else
					{
						Projects c = this.Root().Factory.CreateProjects(null, this.IsReadOnly);
						c.Init(WC_PREFIX + Project.Property_ID + "='" + m_IDProject.ToString().ToUpper() + "'");
						return c[m_IDProject];
					}
				}
				else
				{
					return null;
				}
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

		public System.DateTime Starttime
		{
			get
			{
				OnAccess();
				return m_Starttime;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_Starttime = value;
					SetChanged();
				}
			}
		}

		public IntValue Periodical
		{
			get
			{
				OnAccess();
				return m_Periodical;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_Periodical = value;
					SetChanged();
				}
			}
		}
	
		public string DayOfWeek
		{
			get
			{
				OnAccess();
				return m_DayOfWeek;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_DayOfWeek = value;
					SetChanged();
				}
			}
		}
	
		/// <summary>
		/// The getter loads lazy properties only when the XML is neither loaded nor covered by
		/// LazyLoaded(). The setter sets both flags, so LoadLazy without refresh and
		/// FreeUnchangedLazyProperties leave the new value in place.
		/// </summary>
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
		/// This ID is read without OnAccess, and the internal setter does not call SetChanged.
		/// </summary>
		public System.Guid XMLDefinitionID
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
		/// It resolves the definition like Project: null for an empty ID, else the cached XMLType
		/// or a query filtered on XMLType ID.
		/// </summary>
		public XMLType XMLDefinition
		{
			get
			{
				OnAccess();
				if (m_IDXMLDefinition != System.Guid.Empty)
				{
					ITreeBase temp = this.Root().Cache.GetObject(m_IDXMLDefinition);
					if (temp is XMLType)
						return (XMLType)temp;
					else
					{
						XMLTypes c = this.Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
						c.Init(WC_PREFIX + XMLType.Property_ID + "='" + m_IDXMLDefinition.ToString().ToUpper() + "'");
						return c[m_IDXMLDefinition];
					}
				}
				else
				{
					return null;
				}
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// A null definition, or one from another root, clears the ID to Guid.Empty
					// without throwing. SetChanged still runs, so the next write stores DBNull.
					if (value != null)
					{
						if (this.Root() == value.Root())
							m_IDXMLDefinition = value.Identification();
						else
							m_IDXMLDefinition = System.Guid.Empty;
					}
					else
					{
						m_IDXMLDefinition = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		#region Collection properties

		/// <summary>
		/// The reports are filtered on IDReportingTask equal to this task's upper-cased ID. A task
		/// with an empty ID gets null back.
		/// </summary>
		public ReportingTaskReports ReportingTaskReports
		{
			get
			{
				if (m_ReportingTaskReports == null && Identification() != System.Guid.Empty)
				{
					m_ReportingTaskReports = this.Root().Factory.CreateReportingTaskReports(this, this.IsReadOnly);
					m_ReportingTaskReports.Init(WC_PREFIX + ReportingTaskReport.Property_IDReportingTask + "='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingTaskReports;
			}
		}
		/// <summary>
		/// The task users are filtered on IDProjectTask and are created once; Clear nulls the field
		/// so that it is rebuilt.
		/// </summary>
		public ProjectTaskUsers ProjectTaskUsers
		{
			get
			{
				if (m_ProjectTaskUsers == null && Identification() != System.Guid.Empty)
				{
					m_ProjectTaskUsers = this.Root().Factory.CreateProjectTaskUsers(this, this.IsReadOnly);
					m_ProjectTaskUsers.Init(WC_PREFIX + ProjectTaskUser.Property_IDProjectTask + "='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ProjectTaskUsers;
			}
		}

		#endregion

		#endregion
	}
}
