/*
 * Represents one stored row that links a reporting task (the IDReportingTask column, exposed as
 * ProjectTaskID and ProjectTask) to a combined report id, and owns two child collections filtered
 * by this row's ID. RefreshMember reads the three Guid columns from a DataRow, and UpdateMember
 * writes them back into a row array by column index, so DataMembers, the MEMBER_ constants and
 * both methods must name the same columns. The child collections are built on first access, are
 * refreshed, unloaded or saved only once built, and are saved after this object itself.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ReportingTaskReport : DataObjectBase
	{
		#region Class-, Database-, Objekt- Konstanten

		internal const string CLASSNAME = "ReportingTaskReport";
		internal const string OBJECT_TYPE = "ReportingTaskReport";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPORTINGTASK = "IDReportingTask";
		internal const string MEMBER_IDCOMBREPORT = "IDCombReport";

		#endregion

		#region Alle Members

		private Guid m_ID;
		private Guid m_IDReportingTask;
		private Guid m_IDCombReport;

		private ReportingTaskPOVs m_ReportingTaskPOVs;
		private ReportingTaskListviews m_ReportingTaskListviews;

		#endregion

		#region -- Property Constants --

		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		public static string Property_IDReportingTask
		{
			get { return MEMBER_IDREPORTINGTASK; }
		}

		public static string Property_IDCombReport
		{
			get { return MEMBER_IDCOMBREPORT; }
		}

		#endregion -- Property Constants --

		/// <summary>
		/// Keep this list in step with RefreshMember and UpdateMember, which map exactly these
		/// three columns.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection { 
				MEMBER_ID, 
				MEMBER_IDREPORTINGTASK, 
				MEMBER_IDCOMBREPORT
			};
		}

		#region Interna Verwaltung

		protected internal ReportingTaskReport(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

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

		#endregion
		
		#region Public Methoden

		public override string IdentificationName()
		{
			// No name column is mapped, so the name is always empty.
			return string.Empty;
		}

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return CLASSNAME;
		}

		protected override void RefreshCollections()
		{
			// The collection getters only build a collection once the ID is set, so an empty ID
			// means nothing can need refreshing.
			if (ID == Guid.Empty)
				return;
			if (m_ReportingTaskPOVs != null) m_ReportingTaskPOVs.ForceRefresh();
			if (m_ReportingTaskListviews != null) m_ReportingTaskListviews.ForceRefresh();
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			base.Clear();
			m_IDReportingTask = Guid.Empty;
			m_IDCombReport = Guid.Empty;
			// Dropping the references makes the getters rebuild both collections, with a filter on
			// the current ID, on their next access.
			m_ReportingTaskPOVs = null;
			m_ReportingTaskListviews = null;
			
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// Each value goes through its text form and ToGuid, so the column does not have to
			// hold a Guid type.
			m_ID = dr[MEMBER_ID].ToString().ToGuid();
			m_IDReportingTask = dr[MEMBER_IDREPORTINGTASK].ToString().ToGuid();
			m_IDCombReport = dr[MEMBER_IDCOMBREPORT].ToString().ToGuid();
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// IndexOf returns -1 for a missing column, which makes the indexer throw, so the
			// target table must contain all three columns.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGTASK)] = m_IDReportingTask;
			arr[dt.Columns.IndexOf(MEMBER_IDCOMBREPORT)] = m_IDCombReport;
		}

		protected override void UpdateMemberFinished() { }

		protected override void LoadLazy(DataRow dr, bool refresh) { var isValid = IsValid; }

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only a recursive call reaches the children; this object loads nothing lazily itself
			// (SupportLazyLoading is false), so a non-recursive call does nothing.
			if (recursive)
			{
				if (m_ReportingTaskPOVs != null)
					m_ReportingTaskPOVs.UnloadLazyProperties(true);
				if (m_ReportingTaskListviews != null)
					m_ReportingTaskListviews.UnloadLazyProperties(true);
				
			}
		}

	   

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object saves nothing and still reports success. Otherwise this row is
			// saved first if new or checked out, then the POVs, then the listviews, stopping with
			// false at the first failure. Collections that were never loaded are skipped.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
					if (!Update(throwException))
						return false;
				if (recursive && m_ReportingTaskPOVs != null && !m_ReportingTaskPOVs.UpdateChilds(recursive, throwException))
					return false;
				if (recursive && m_ReportingTaskListviews != null && !m_ReportingTaskListviews.UpdateChilds(recursive, throwException))
					return false;
				
			}

			return true;
		}

		#endregion

		#region Fremdreferenzen

		public Guid ID { get => m_ID; }

		public new ReportingTaskReports Parent { get { OnAccess(); return (ReportingTaskReports) m_Parent; } }

		public ReportingTaskReportHistories History
        {
			// A new history collection is created on every read and is not cached.
			get => this.Root().Factory.CreateReportingTaskReportHistories(this.Root(), this);
        }

		public Guid ProjectTaskID
		{

			get { return m_IDReportingTask; }
			internal set { m_IDReportingTask = value; }
		}

		public ProjectTask ProjectTask
		{
			get
			{
				// The cached object is used when it is a ProjectTask. Otherwise a ProjectTasks
				// collection filtered on the upper-case ID is loaded and indexed by that ID. An
				// empty ID throws.
				if (m_IDReportingTask != Guid.Empty)
				{
					ITreeBase ob = this.Root().Cache.GetObject(m_IDReportingTask);
					if (ob is ProjectTask)
						return (ProjectTask) ob;

					var obs = this.Root().Factory.CreateProjectTasks(null, IsReadOnly);
					obs.Init(WC_PREFIX + "ID='" + m_IDReportingTask.ToString().ToUpper() + "'");
					return obs[m_IDReportingTask];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectTask");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				// Changes apply only when CanChange(true) allows them. A null task throws, as does
				// a task from a different Root, and only a successful assignment reaches
				// SetChanged.
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDReportingTask = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("ProjectTask");
					SetChanged();
				}
			}
		}

		public ReportingTaskPOVs ReportingTaskPOVs
		{
			get
			{
				if (m_ReportingTaskPOVs == null && Identification() != Guid.Empty)
				{
					m_ReportingTaskPOVs = Root().Factory.CreateReportingTaskPOVs(this, IsReadOnly);
					// The filter ties the children to this row's upper-case ID. The second
					// argument is true only when the object is already stored, that is, not new.
					m_ReportingTaskPOVs.Init(WC_PREFIX + "IDReportingTaskReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingTaskPOVs;
			}
		}

		public ReportingTaskListviews ReportingTaskListviews
		{
			get
			{
				if (m_ReportingTaskListviews == null && Identification() != Guid.Empty)
				{
					// Built in the same way as ReportingTaskPOVs, with the same filter column and
					// the same read-only flag.
					m_ReportingTaskListviews = Root().Factory.CreateReportingTaskListviews(this, IsReadOnly);
					m_ReportingTaskListviews.Init(WC_PREFIX + "IDReportingTaskReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingTaskListviews;
			}
		}

        #endregion

    }
}
