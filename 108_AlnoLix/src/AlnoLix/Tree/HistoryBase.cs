/*
 * Holds the audit stamp of one recorded version of a tree object and loads that version's other
 * columns lazily. RefreshStamp fills version, actor, time, status and comment from a row.
 * GetMembers then combines the stamp version with the parent's object type and ID to query the
 * history table, and passes the first row to the subclass's RefreshMember. SetRoot has to be
 * called before GetMembers, because the data access object is read from the root.
 */
using System;

using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree {
	/// <summary>
	/// Represents an abstract "read only" base class for some types of history objects.
	/// </summary>
	public abstract class HistoryBase {
		internal const string MEMBER_VERSION = "StampVersion";
		internal const string MEMBER_ACTOR = "StampActor";
		internal const string MEMBER_TIME = "StampTime";
		internal const string MEMBER_STATUS = "StampStatus";
		internal const string MEMBER_COMMENT = "StampComment";

		private int m_StampVersion;
		private string m_StampActor;
		private DateTime m_StampTime;
		private int m_StampStatus;
		private string m_StampComment;

		private Root m_Root;
		private DataObjectBase m_Parent;
		private bool m_Loaded;

		internal abstract void RefreshMember(System.Data.DataRow dr);

		internal HistoryBase(DataObjectBase Parent) {
			this.m_Parent = Parent;
		}

		/// <summary>
		/// A DBNull in version, status or time makes these conversions throw. Actor and comment
		/// become empty strings instead.
		/// </summary>
		internal void RefreshStamp(System.Data.DataRow dr) {
			this.m_StampVersion = Convert.ToInt32(dr[MEMBER_VERSION].ToString());
			this.m_StampActor = Convert.ToString(dr[MEMBER_ACTOR]);
			this.m_StampStatus = Convert.ToInt32(dr[MEMBER_STATUS]);
			this.m_StampTime = Convert.ToDateTime(dr[MEMBER_TIME]);
			this.m_StampComment = Convert.ToString(dr[MEMBER_COMMENT]);
		}
		

		/// <summary>
		/// Derived getters call this when Loaded is false, so the query runs only on the first
		/// access to a member.
		/// </summary>
		internal void GetMembers() {
			try {
				IDWCoreDataObject d = this.m_Root.Data;
				string objectType = this.m_Parent.ObjectType();
				Guid identification = this.m_Parent.Identification();

				// The ID is passed as upper-case text, and the stamp version narrows the result to
				// this entry's own row.
				System.Data.DataTable dt = d.SelectObjectHistory (objectType, identification.ToString().ToUpper(), this.m_StampVersion);

				// If no row matches, the members keep their defaults but Loaded still becomes
				// true, so the query is not repeated.
				if (dt != null && dt.Rows.Count > 0) {
					RefreshMember(dt.Rows[0]);
				}

				this.m_Loaded = true;
			} catch (Exception ex) {
				throw ex;
			}
		}

		internal Root Root() {
			return this.m_Root;
		}

		internal void SetRoot(Root root) {
			this.m_Root = root;
		}

		internal DataObjectBase Parent() {
			return this.m_Parent;
		}

		internal bool Loaded {
			get { return this.m_Loaded; }
		}

		public int StampVersion {
			get { return this.m_StampVersion; }
		}

		public string StampActor {
			get { return this.m_StampActor; }
		}

		public DateTime StampTime {
			get { return this.m_StampTime; }
		}

		public int StampStatus {
			get { return this.m_StampStatus; }
		}

		public string StampComment {
			get { return this.m_StampComment; }
		}

		/// <summary>
		/// This is the same stored status value, read as a reason enum.
		/// </summary>
		public EReasonType StampReason {
			get { return (EReasonType) this.m_StampStatus; }
		}
	} // Class
} // Namespace
