/*
 * A read-only snapshot of one historical state of a reporting POV area background. RefreshMember
 * fills the fields from a history row. Each getter first calls GetMembers while Loaded is false,
 * so the first property read triggers the load.
 */
using System;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.QueryModel;
using AlnoLix.Tools;
using ZalneZa.Common;

// History Classes
namespace AlnoLix.Tree
{

	public class ReportingPOVAreaBackgroundHistory : HistoryBase {

		// backing fields
		private Guid m_ID;
		private Guid m_IDReporting;
		private String m_Name;
		private String m_Description = null;
		private byte[] m_Stream;

		internal ReportingPOVAreaBackgroundHistory( DataObjectBase Parent )
			: base (Parent)  {
        }

		// Import historical state (called by retriever)
		internal override void RefreshMember( DataRow dr ) {
			// Converts the column object directly, without going through ToString.
			m_ID = DWConvertion.ToGuid(dr[ "ID" ]);
			m_IDReporting = DWConvertion.ToGuid(dr[ "IDReporting" ]);
			// Name is cast directly, so a DBNull in that column throws
			// InvalidCastException; Description and Stream may be null.
			m_Name = (String)dr[ "Name" ];
			if (!(dr["Description"] is DBNull)) {
				m_Description = (String)dr["Description"];
			}
			else {
				m_Description = null;
			}
			// A DBNull Stream becomes null. Otherwise the row's byte array is kept and returned as
			// the same reference, so callers share it.
			m_Stream = (dr[ "Stream" ] is DBNull) ? null : (byte[])dr[ "Stream" ];
		}


		#region Member Access

		/// <summary>
		/// Every getter checks Loaded first, so no field is read before GetMembers has run.
		/// </summary>
		public Guid ID {
			get {
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}

		public Guid IDReporting {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDReporting;
			}
		}

		public String Name {
			get {
				if (!Loaded)
					GetMembers();
				return m_Name;
			}
		}

		public String Description {
			get {
				if (!Loaded)
					GetMembers();
				return m_Description;
			}
		}

		public byte[] Stream {
			get {
				if (!Loaded)
					GetMembers();
				return m_Stream;
			}
		}

		#endregion
	}
}
