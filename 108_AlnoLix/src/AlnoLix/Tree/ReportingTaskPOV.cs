/*
 * Represents one row that links a reporting task report to a reporting POV, with a start and a
 * stop unique member name. On load, RefreshMember copies a DataRow into the private fields; on
 * save, UpdateMember writes them back. Getters call OnAccess before reading. Setters pass through
 * CanChange and then SetChanged, so an edit is kept and flagged for saving only when a change is
 * allowed. Each related object is resolved from its ID: first from the root's cache, otherwise by
 * loading a collection filtered on that ID.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Database;
using AlnoLix.Tools.Extensions;
using TObjectId = ZalneZa.Common.ObjectId;

// ------------------------------------------------------------------------------
namespace AlnoLix.Tree {
	public class ReportingTaskPOV : DataObjectBase {
		internal const string CLASSNAME = "ReportingTaskPOV";
		internal const string OBJECT_TYPE = "ReportingTaskPOV";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPORTINGTASKREPORT = "IDReportingTaskReport";
		internal const string MEMBER_IDREPORTINGPOV = "IDReportingPov";
		internal const string MEMBER_STARTUNIQUEMEMBERNAME = "StartUniqueMemberName";
		internal const string MEMBER_STOPUNIQUEMEMBERNAME = "StopUniqueMemberName";

		private TObjectId _id;
		private Guid m_ID;
		private Guid m_IDReportingTaskReport;
		private Guid m_IDReportingPov;
		private string m_StopUniqueMemberName;
		#region properties
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDReportingTaskReport { get { return MEMBER_IDREPORTINGTASKREPORT; } }
		public static string Property_IDReportingPov { get { return MEMBER_IDREPORTINGPOV; } }
		public static string Property_StartUniqueMemberName { get { return MEMBER_STARTUNIQUEMEMBERNAME; } }
		public static string Property_StopUniqueMemberName { get { return MEMBER_STOPUNIQUEMEMBERNAME; } }

		public Guid ID {
			get { return m_ID; }
		}

		/// <summary>
		/// Built from m_ID on the first read and kept in _id for later reads.
		/// </summary>
		public TObjectId Oid {
			get { return _id ?? (_id = new TObjectId(m_ID)); }
		}

		public ReportingTaskPOVHistories History {
			get {
				ReportingTaskPOVHistories history = this.Root().Factory.CreateReportingTaskPOVHistories(this.Root(), this);
				return history;
			}
		}

		public Guid IDReportingTaskReport {
			get {
				OnAccess();
				return m_IDReportingTaskReport;
			}
			// When the new ID resolves to a report whose ReportingTaskPOVs collection is not the
			// current parent, this object moves into that collection. Example: switching the ID
			// from report A to report B re-parents the object into B's ReportingTaskPOVs.
			// Guid.Empty resolves to no report, so the parent is left as is.
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_IDReportingTaskReport = value;
					if (this.ReportingTaskReport != null && !Parent.Equals(this.ReportingTaskReport.ReportingTaskPOVs)) {
						ZalneZa.Common.Application.ApplicationContext.Log.Debug(this.GetType(), 101, "ReportingTaskPOV {0} is changing Parent to {1}", new object[] { Identification(), this.ReportingTaskReport.Identification() });
						Parent = this.ReportingTaskReport.ReportingTaskPOVs;
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns null when no report ID is set. Otherwise a cached ReportingTaskReport with that
		/// ID is returned. On a cache miss, a new collection filtered on the upper-cased ID string
		/// is loaded and indexed by the ID.
		/// </summary>
		public ReportingTaskReport ReportingTaskReport {
			get {
				if (m_IDReportingTaskReport != Guid.Empty) {
					ITreeBase cached = this.Root().Cache.GetObject(m_IDReportingTaskReport);
					if (cached is ReportingTaskReport) {
						return (ReportingTaskReport)cached;
					}
					ReportingTaskReports reports = this.Root().Factory.CreateReportingTaskReports(null, this.IsReadOnly);
					reports.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDReportingTaskReport.ToString().ToUpper() + "'");
					return reports[m_IDReportingTaskReport];
				}
				return null;
			}
		}

		/// <summary>
		/// Reads and writes the raw ID without OnAccess, CanChange or SetChanged, so an internal
		/// set does not mark the object as changed.
		/// </summary>
		public Guid ReportingPovID {
			get { return m_IDReportingPov; }
			internal set { m_IDReportingPov = value; }
		}

		/// <summary>
		/// Unlike ReportingTaskReport, an empty ID here throws EmptyMemberPropertyException instead
		/// of returning null.
		/// </summary>
		public ReportingPOV ReportingPov {
			get {
				OnAccess();
				if (m_IDReportingPov != Guid.Empty) {
					ITreeBase cached = this.Root().Cache.GetObject(m_IDReportingPov);
					if (cached is ReportingPOV) {
						return (ReportingPOV)cached;
					}
					ReportingPOVs povs = this.Root().Factory.CreateReportingPOVs(null, this.IsReadOnly);
					povs.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDReportingPov.ToString().ToUpper() + "'");
					return povs[m_IDReportingPov];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingPov");
			}
			// When a change is allowed, null throws DWCoreEmptyArgumentException and a POV from
			// another root throws InconsistentMemberPropertyException, both before anything is
			// stored. Only the POV's ID is kept.
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					if (value != null) {
						if (object.ReferenceEquals(this.Root(), value.Root())) {
							m_IDReportingPov = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					} else {
						throw new DWCoreEmptyArgumentException("ReportingPov");
					}
					SetChanged();
				}
			}
		}

		public string StartUniqueMemberName {
			get {
				OnAccess();
				return m_StartUniqueMemberName;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_StartUniqueMemberName = value;
					SetChanged();
				}
			}
		}

		public string StopUniqueMemberName {
			get {
				OnAccess();
				return m_StopUniqueMemberName;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_StopUniqueMemberName = value;
					SetChanged();
				}
			}
		}
		#endregion
		
		#region public methods
	    #endregion
		
		
		
		#region internals of DataObjectBase
		/// <summary>
		/// Names the five columns that RefreshMember reads and UpdateMember writes; a new field has
		/// to be added in all three places.
		/// </summary>
		internal override StringCollection DataMembers() {
			return new StringCollection { MEMBER_ID, MEMBER_IDREPORTINGTASKREPORT, MEMBER_IDREPORTINGPOV, MEMBER_STARTUNIQUEMEMBERNAME, MEMBER_STOPUNIQUEMEMBERNAME };
		}

		/// <summary>
		/// The start name starts as empty and Clear resets it to empty, while the stop name starts
		/// as and resets to null.
		/// </summary>
		private string m_StartUniqueMemberName = "";
		protected internal ReportingTaskPOV(DataCollectionBase<ReportingTaskPOV> Parent, bool ReadOnly) : base (Parent, ReadOnly) {}

		public override Guid Identification() { return m_ID; }
		internal override void Identification(Guid ID) { m_ID = ID; }
		internal override string IdentificationColumn() { return MEMBER_ID; }
		internal override bool IsSsoMember() { return false; }
		internal override bool MultipleParentType() { return true; }

		public override string IdentificationName() {
			return "";
		}

		public override string ObjectType() { return OBJECT_TYPE; }
		public static string ObjectName() { return CLASSNAME; }

		protected override void RefreshCollections() {
		}

		protected override bool MakeNameUnique() { return false; }

		protected internal override void Clear() {
			base.Clear();
			m_IDReportingTaskReport = Guid.Empty;
			m_IDReportingPov = Guid.Empty;
			m_StartUniqueMemberName = "";
			m_StopUniqueMemberName = null;
		}

		internal override bool SupportLazyLoading() { return false; }

		/// <summary>
		/// Expects StartUniqueMemberName to hold a string, since it is cast directly.
		/// StopUniqueMemberName maps DBNull to null.
		/// </summary>
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDReportingTaskReport = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGTASKREPORT].ToString());
			m_IDReportingPov = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPOV].ToString());
			m_StartUniqueMemberName = (string)dr[MEMBER_STARTUNIQUEMEMBERNAME];
			if (!(dr[MEMBER_STOPUNIQUEMEMBERNAME] is DBNull)) {
				m_StopUniqueMemberName = (string)dr[MEMBER_STOPUNIQUEMEMBERNAME];
			} else {
				m_StopUniqueMemberName = null;
			}
		}

		/// <summary>
		/// Each value goes to its column's index in dt, so the layout of arr follows the table's
		/// columns, not the order in DataMembers.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr) {
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGTASKREPORT)] = m_IDReportingTaskReport;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPOV)] = m_IDReportingPov;
			arr[dt.Columns.IndexOf(MEMBER_STARTUNIQUEMEMBERNAME)] = m_StartUniqueMemberName;
			arr[dt.Columns.IndexOf(MEMBER_STOPUNIQUEMEMBERNAME)] = m_StopUniqueMemberName;
		}

		protected override void UpdateMemberFinished() { }

		protected override void LoadLazy(DataRow dr, bool refresh) {
		}

		protected override void FreeUnchangedLazyProperties(bool recursive) {
		}

		/// <summary>
		/// Saves only an object that is valid and also checked out or new; any other state reports
		/// success without writing. There are no child collections, so recursive has no effect.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
			if (this.IsValid) {
				if (this.IsCheckedout || this.IsNew) {
					if (!this.Update(throwException)) {
						return false;
					}
				}
			}
			return true;
		}
		#endregion
	}
}
