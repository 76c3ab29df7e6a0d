/*
 * Read-only snapshot of one reporting schedule row kept as a history entry. RefreshMember copies
 * every column into a private field, turning a NULL in an optional column into Guid.Empty for
 * identifiers, null for text, and SetNull on the DateTimeValue and IntValue wrappers. Each public
 * property first calls GetMembers when Loaded is false, so the row is fetched on first read and
 * later reads return the stored fields. There are no setters; the fields change only through
 * RefreshMember.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Web;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database.DAL;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Diagnostic;
using AlnoLix.ServerAPI.Scheduler;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Security;
using AlnoLix.ServerAPI.Misc;
using AlnoLix.Tools.DataBase;
using System.Runtime.Remoting;

namespace AlnoLix.Tree
{
	public class ReportingScheduleHistory : HistoryBase
	{
		private System.Guid		m_ID;
		private System.Guid		m_IDReporting;
		private System.Guid		m_IDAuthorizationObject;
		private System.Guid		m_IDProjectNameSharedString;
		private System.String	m_Description;
		private System.Boolean	m_IsEnabled;
		/// <summary>
		/// A plain Int32 rather than a wrapper, so unlike TimeZone it has no null state.
		/// </summary>
		private System.Int32	m_LoggingLevel;
		private System.Guid		m_IDScheduleDeliveryType;
		private System.Guid		m_IDScheduleFormatType;
		private System.Guid		m_IDReportingBook;
		private System.Guid		m_RunAsSSOType;
		private System.String	m_RunAsUserName;
		/// <summary>
		/// Kept exactly as read from the row; this class does not transform it.
		/// </summary>
		private System.String	m_RunAsUserPassword;
		private System.String	m_Schedule;
        /// <summary>
        /// The three wrapper fields are created with the object so RefreshMember can set or clear
        /// them in place without allocating.
        /// </summary>
        private DateTimeValue   m_StartTime = new DateTimeValue(DateTimeValue.DefaultValue,false);
        private DateTimeValue   m_EndTime = new DateTimeValue(DateTimeValue.DefaultValue,false);
        private System.String   m_XMLDelivery;
        private System.Guid     m_IDXMLDeliveryDefinition;
        private System.String   m_XMLNotification;
        private System.Guid     m_IDXMLNotificationDefinition;
        private System.Guid		m_IDProjectDescSharedString;
        private IntValue        m_TimeZone = new IntValue(IntValue.DefaultValue,false);


		internal ReportingScheduleHistory(DataObjectBase Parent)
			: base(Parent)
		{
		}

		/// <summary>
		/// Seven columns (ID, IDReporting, IDAuthorizationObject, IsEnabled, LoggingLevel and the
		/// two schedule type IDs) are read without a DBNull check; every other column is checked
		/// first.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDReporting = DWConvertion.ToGuid(dr["IDReporting"]);
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			if (!(dr["IDProjectNameSharedString"] is System.DBNull))
			{
				m_IDProjectNameSharedString = DWConvertion.ToGuid(dr["IDProjectNameSharedString"]);
			}
			else
			{
				// A NULL column and a stored empty GUID both end up as Guid.Empty, so callers
				// cannot tell them apart.
				m_IDProjectNameSharedString = System.Guid.Empty;
			}
			if (!(dr["Description"] is System.DBNull))
			{
				m_Description = (System.String)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
			m_IsEnabled = DWConvertion.ToBoolean(dr["IsEnabled"]);
			// Convert.ToInt32 accepts any numeric column type, for example a decimal 3.0 gives 3,
			// but it throws InvalidCastException on DBNull.
			m_LoggingLevel = Convert.ToInt32(dr["LoggingLevel"]);
			m_IDScheduleDeliveryType = DWConvertion.ToGuid(dr["IDScheduleDeliveryType"]);
			m_IDScheduleFormatType = DWConvertion.ToGuid(dr["IDScheduleFormatType"]);
			if (!(dr["IDReportingBook"] is System.DBNull))
			{
				m_IDReportingBook = DWConvertion.ToGuid(dr["IDReportingBook"]);
			}
			else
			{
				m_IDReportingBook = System.Guid.Empty;
			}
			if (!(dr["RunAsSSOType"] is System.DBNull))
			{
				m_RunAsSSOType = DWConvertion.ToGuid(dr["RunAsSSOType"]);
			}
			else
			{
				m_RunAsSSOType = System.Guid.Empty;
			}
			if (!(dr["RunAsUserName"] is System.DBNull))
			{
				m_RunAsUserName = (System.String)dr["RunAsUserName"];
			}
			else
			{
				m_RunAsUserName = null;
			}
			if (!(dr["RunAsUserPassword"] is System.DBNull))
			{
				m_RunAsUserPassword = (System.String)dr["RunAsUserPassword"];
			}
			else
			{
				m_RunAsUserPassword = null;
			}
			if (!(dr["Schedule"] is System.DBNull))
			{
				m_Schedule = (System.String)dr["Schedule"];
			}
			else
			{
				m_Schedule = null;
			}
			if (!(dr["StartTime"] is System.DBNull))
			{
				// Direct cast: the column must hold a DateTime, otherwise InvalidCastException is
				// raised.
				m_StartTime.Value = (System.DateTime)dr["StartTime"];
			}
			else
			{
				// SetNull clears the wrapper so a value from an earlier refresh does not survive a
				// NULL column.
				m_StartTime.SetNull();
			}
			if (!(dr["EndTime"] is System.DBNull))
			{
				m_EndTime.Value = (System.DateTime)dr["EndTime"];
			}
			else
			{
				m_EndTime.SetNull();
			}
			if (!(dr["XMLDelivery"] is System.DBNull))
			{
				m_XMLDelivery = (System.String)dr["XMLDelivery"];
			}
			else
			{
				m_XMLDelivery = null;
			}
			if (!(dr["IDXMLDeliveryDefinition"] is System.DBNull))
			{
				m_IDXMLDeliveryDefinition = DWConvertion.ToGuid(dr["IDXMLDeliveryDefinition"]);
			}
			else
			{
				m_IDXMLDeliveryDefinition = System.Guid.Empty;
			}
			if (!(dr["XMLNotification"] is System.DBNull))
			{
				m_XMLNotification = (System.String)dr["XMLNotification"];
			}
			else
			{
				m_XMLNotification = null;
			}
			if (!(dr["IDXMLNotificationDefinition"] is System.DBNull))
			{
				m_IDXMLNotificationDefinition = DWConvertion.ToGuid(dr["IDXMLNotificationDefinition"]);
			}
			else
			{
				m_IDXMLNotificationDefinition = System.Guid.Empty;
			}
			if (!(dr["TimeZone"] is System.DBNull))
			{
				// The stored number goes into the wrapper as is; this class does no conversion on
				// it.
				m_TimeZone.Value = Convert.ToInt32(dr["TimeZone"]);
			}
			else
			{
				m_TimeZone.SetNull();
			}
			// Read last though its field is declared earlier; the order of reads has no effect,
			// since each touches only its own field.
			if (!(dr["IDProjectDescSharedString"] is System.DBNull))
			{
				m_IDProjectDescSharedString = DWConvertion.ToGuid(dr["IDProjectDescSharedString"]);
			}
			else
			{
				m_IDProjectDescSharedString = System.Guid.Empty;
			}
		}

		public System.Guid ID
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_ID;
			}
		}

		public System.Guid IDReporting
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_IDReporting;
			}
		}

		public System.Guid IDAuthorizationObject
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_IDAuthorizationObject;
			}
		}

		public System.Guid IDProjectNameSharedString
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_IDProjectNameSharedString;
			}
		}

		public System.String Description
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_Description;
			}
		}

		public System.Boolean IsEnabled
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				// Without the Loaded check, the default false of a field not yet read would be
				// returned.
				return this.m_IsEnabled;
			}
		}

		public System.Int32 LoggingLevel
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_LoggingLevel;
			}
		}

		public System.Guid IDScheduleDeliveryType
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_IDScheduleDeliveryType;
			}
		}

		public System.Guid IDScheduleFormatType
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_IDScheduleFormatType;
			}
		}

		public System.Guid IDReportingBook
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_IDReportingBook;
			}
		}

		public System.Guid RunAsSSOType
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_RunAsSSOType;
			}
		}

		public System.String RunAsUserName
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				// Null, not an empty string, when the column is NULL.
				return this.m_RunAsUserName;
			}
		}

		public System.String RunAsUserPassword
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_RunAsUserPassword;
			}
		}

		public System.String Schedule
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_Schedule;
			}
		}

		public DateTimeValue StartTime
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				// A NULL StartTime shows up as a wrapper on which SetNull was called, not as a
				// null reference.
				return this.m_StartTime;
			}
		}

		public DateTimeValue EndTime
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_EndTime;
			}
		}

		public System.String XMLDelivery
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				// XMLDelivery and XMLNotification are returned as raw strings; nothing here parses
				// them.
				return this.m_XMLDelivery;
			}
		}

		public System.Guid IDXMLDeliveryDefinition
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_IDXMLDeliveryDefinition;
			}
		}

		public System.String XMLNotification
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_XMLNotification;
			}
		}

		public System.Guid IDXMLNotificationDefinition
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_IDXMLNotificationDefinition;
			}
		}

		public IntValue TimeZone
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				// Never a null reference: the field is created with the object, so a NULL column
				// shows only through the wrapper's null state.
				return this.m_TimeZone;
			}
		}

		public System.Guid IDProjectDescSharedString
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}	

				return this.m_IDProjectDescSharedString;
			}
		}

	}
}
