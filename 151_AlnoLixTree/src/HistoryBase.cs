/*
 * Holds the stamp of one history entry of a parent data object (version, actor, time, status and
 * comment), plus type-specific fields filled in by subclasses. RefreshStamp reads the stamp
 * columns from a row. GetMembers then asks the root's data source for the history record matching
 * the parent's object type, upper-cased Guid and stamp version, and hands the first row to
 * RefreshMember. SetRoot must run before GetMembers, and StampVersion should already be set, since
 * it selects the record.
 */
using System;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public abstract class HistoryBase
	{
		#region MEMBERS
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

		#endregion

		#region CONSTRUCTORS
		internal HistoryBase (DataObjectBase Parent)
		{
			m_Parent = Parent;
		}

		#endregion

		#region METHODS
		internal void RefreshStamp(System.Data.DataRow dr)
		{
			m_StampVersion = Convert.ToInt32(dr[MEMBER_VERSION].ToString());
		    m_StampActor = Convert.ToString(dr[MEMBER_ACTOR]);
			m_StampStatus = Convert.ToInt32(dr[MEMBER_STATUS]);
			m_StampTime = Convert.ToDateTime(dr[MEMBER_TIME]);
			m_StampComment = Convert.ToString(dr[MEMBER_COMMENT]);                        
		}

		internal void GetMembers()

		{
			try
			{
                
                DataTable dt = m_Root.Data.SelectObjectHistory(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper(), this.m_StampVersion);
				if(dt != null && dt.Rows.Count > 0)
				{
					this.RefreshMember(dt.Rows[0]);
				}
				// Loaded is set even when no row matches, so an absent record is not queried again
				// and the subclass fields keep their defaults.
				this.m_Loaded = true;
			}
			catch (System.Exception e)
			{
				
				throw e;
			}
		}
		internal abstract void RefreshMember(System.Data.DataRow dr);

		internal Root Root()
		{
			return this.m_Root;
		}

		internal void SetRoot(Root root)
		{
			this.m_Root = root;
		}

		internal DataObjectBase Parent()
		{
			return this.m_Parent;
		}
		#endregion

		#region PROPERTIES
		internal bool Loaded
		{
			get { return this.m_Loaded; }

		}

		public int StampVersion
		{
			get { return this.m_StampVersion; }

		}

		public string StampActor
		{
			get { return this.m_StampActor; }

		}

		public DateTime StampTime
		{
			get { return this.m_StampTime; }

		}

		public int StampStatus
		{
			get { return this.m_StampStatus; }

		}

		public string StampComment
		{
			get { return this.m_StampComment; }

		}

		/// <summary>
		/// Reads the same status number as an EReasonType; no range check is made, so an unknown
		/// number yields an unnamed enum value.
		/// </summary>
		public EReasonType StampReason
		{
			get { return (EReasonType)this.m_StampStatus; }

		}

		#endregion
	}
}
