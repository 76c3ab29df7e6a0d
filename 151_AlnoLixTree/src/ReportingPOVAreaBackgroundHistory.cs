using System;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Description: History entry of a POV area background image.
	/// </summary>
	public class ReportingPOVAreaBackgroundHistory : HistoryBase
	{
		#region regions

		#region private member
		private System.Guid m_ID;
		private System.Guid m_IDReporting;
		private string m_Name;
		private string m_Description;
		private byte[] m_Stream;

		#endregion

		#region initialize and destroy the object

		internal ReportingPOVAreaBackgroundHistory(DataObjectBase Parent):base(Parent)
		{
		}
		#endregion

		#region overridables

		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// These values fill in on first access only, because each property getter calls
			// GetMembers while Loaded is false.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDReporting = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDReporting"]);
			// Name is cast directly, so a DBNull in that column throws
			// InvalidCastException; Description and Stream may be null.
			m_Name = (string) dr["Name"];
			// A DBNull description becomes null rather than empty text.
			if (!(dr["Description"] is System.DBNull))
			{
				m_Description = (string) dr["Description"];
			}
			else
			{
				m_Description = null;
			}
			// The image bytes are kept exactly as returned in the row; a DBNull stream becomes null.
			m_Stream = (dr["Stream"] is System.DBNull) ? null : (byte[])(dr["Stream"]);
		}
		#endregion

		#region public members
		public System.Guid ID
		{
			get
			{
				if (!this.Loaded)
					GetMembers();
				return m_ID;
			}
		}

		public System.Guid IDReporting
		{
			get
			{
				if (!this.Loaded)
					GetMembers();
				return m_IDReporting;
			}
		}

		public string Name
		{
			get
			{
				if (!this.Loaded)
					GetMembers();
				return m_Name;
			}
		}

		public string Description
		{
			get
			{
				if (!this.Loaded)
					GetMembers();
				return m_Description;
			}
		}

		public byte[] Stream
		{
			get
			{
				if (!this.Loaded)
					GetMembers();
				return m_Stream;
			}
		}

		#endregion
		

		#endregion

	}
}
