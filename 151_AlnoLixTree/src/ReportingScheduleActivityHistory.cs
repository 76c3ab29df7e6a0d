/*
 * Holds one history record of a reporting schedule run: the schedule it belongs to, when it ran,
 * how long it took, the result type, and an optional message and XML result. RefreshMember copies
 * these fields from a DataRow. Each public getter first loads the record through GetMembers when
 * Loaded is false, then returns the stored field.
 */
using System;
using System.Data;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
	public class ReportingScheduleActivityHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDReportingSchedule;
		private DateTime m_ExecutionTime;
		private double m_Duration;
		private Guid m_IDScheduleResultType;
		private string m_Message;
		private string m_XMLResult;
		private Guid m_IDXMLResultDefinition;

		internal ReportingScheduleActivityHistory(DataObjectBase Parent)
			: base(Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			// Guid columns go through DWConvertion.ToGuid.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDReportingSchedule = DWConvertion.ToGuid(dr["IDReportingSchedule"]);
			// ExecutionTime and Duration are read without a DBNull check, so the row must carry
			// values for both.
			m_ExecutionTime = (DateTime)dr["ExecutionTime"];
			m_Duration = Convert.ToDouble(dr["Duration"]);
			m_IDScheduleResultType = DWConvertion.ToGuid(dr["IDScheduleResultType"]);
			// Message and XMLResult become null when the column holds DBNull.
			if (!(dr["Message"] is DBNull))
				m_Message = (string)dr["Message"];
			else
				m_Message = null;
			if (!(dr["XMLResult"] is DBNull))
				m_XMLResult = (string)dr["XMLResult"];
			else
				m_XMLResult = null;
			// A missing result definition is stored as Guid.Empty rather than null.
			if (!(dr["IDXMLResultDefinition"] is DBNull))
				m_IDXMLResultDefinition = DWConvertion.ToGuid(dr["IDXMLResultDefinition"]);
			else
				m_IDXMLResultDefinition = Guid.Empty;
		}

		public Guid ID
		{
			get
			{
				// Every getter repeats this check, so the first property read triggers the load
				// and later reads use the stored values.
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}

		public Guid IDReportingSchedule
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDReportingSchedule;
			}
		}

		public DateTime ExecutionTime
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_ExecutionTime;
			}
		}

		public double Duration
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_Duration;
			}
		}

		public Guid IDScheduleResultType
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDScheduleResultType;
			}
		}

		public string Message
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_Message;
			}
		}

		public string XMLResult
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_XMLResult;
			}
		}

		public Guid IDXMLResultDefinition
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDXMLResultDefinition;
			}
		}
	}
	//-------------------------------------------------------
	//---- End of the Public Class.ReportingScheduleActivityHistory
	//-------------------------------------------------------
}
