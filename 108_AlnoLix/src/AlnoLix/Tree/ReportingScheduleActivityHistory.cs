/*
 * A read-only history entry for one run of a reporting schedule: when it ran, how long it took,
 * its result type, and an optional message and XML result. RefreshMember fills the fields from a
 * data row. Every getter first calls GetMembers while Loaded is false, so the fields are populated
 * on first use.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree 
{
	public class ReportingScheduleActivityHistory : HistoryBase
	{
		private System.Guid m_ID;
		private System.Guid m_IDReportingSchedule;
		private System.DateTime m_ExecutionTime;
		private double m_Duration;
		private System.Guid m_IDScheduleResultType;
		private string m_Message;
		private string m_XMLResult;
		private System.Guid m_IDXMLResultDefinition;

		internal ReportingScheduleActivityHistory(DataObjectBase Parent) : base(Parent){}

		/// <summary>
		/// ID, IDReportingSchedule, ExecutionTime, Duration and IDScheduleResultType are converted
		/// directly, so a DBNull there would fail the cast or conversion. The last three columns
		/// are optional: DBNull becomes null for the strings and Guid.Empty for the definition ID.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDReportingSchedule = DWConvertion.ToGuid(dr["IDReportingSchedule"]);
			m_ExecutionTime = (System.DateTime) dr["ExecutionTime"];
			m_Duration = System.Convert.ToDouble(dr["Duration"]);
			m_IDScheduleResultType = DWConvertion.ToGuid(dr["IDScheduleResultType"]);
			if(!(dr["Message"] is DBNull))
			{
				m_Message = (string) dr["Message"];
			}
			else
			{
				m_Message = null;
			}
			if(!(dr["XMLResult"] is DBNull))
			{
			    m_XMLResult = (string) dr["XMLResult"];
			}
			else
			{
				m_XMLResult = null;
			}
			if(!(dr["IDXMLResultDefinition"] is DBNull))
			{
				m_IDXMLResultDefinition = DWConvertion.ToGuid(dr["IDXMLResultDefinition"]);
			}
			else
			{
				m_IDXMLResultDefinition = System.Guid.Empty;
			}
		}

		/// <summary>
		///  member accessors
		///</summary>
		public System.Guid ID 
		{ 
			// No property has a setter, so values change only when RefreshMember runs again.
			get { if (!Loaded) { GetMembers();  } return  m_ID;  } 
		}
		/// <summary>
		///  member accessors
		///</summary>
		public System.Guid IDReportingSchedule 
		{ 
			get { if (!Loaded) { GetMembers();  } return  m_IDReportingSchedule;  } 
		}
		/// <summary>
		///  member accessors
		///</summary>
		public System.DateTime ExecutionTime 
		{ 
			get { if (!Loaded) { GetMembers();  } return  m_ExecutionTime;  } 
		}
		/// <summary>
		///  member accessors
		///</summary>
		public double Duration 
		{ 
			get { if (!Loaded) { GetMembers();  } return  m_Duration;  } 
		}
		/// <summary>
		///  member accessors
		///</summary>
		public System.Guid IDScheduleResultType 
		{ 
			get { if (!Loaded) { GetMembers();  } return  m_IDScheduleResultType;  } 
		}
		/// <summary>
		///  member accessors
		///</summary>
		public string Message 
		{ 
			get { if (!Loaded) { GetMembers();  } return  m_Message;  } 
		}
		/// <summary>
		///  member accessors
		///</summary>
		public string XMLResult 
		{ 
			get { if (!Loaded) { GetMembers();  } return  m_XMLResult;  } 
		}
		/// <summary>
		///  member accessors
		///</summary>
		public System.Guid IDXMLResultDefinition 
		{ 
			get { if (!Loaded) { GetMembers();  } return  m_IDXMLResultDefinition;  } 
		}
	}
}
