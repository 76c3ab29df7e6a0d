/*
 * Carries one event log entry: an ID, description, type, source and level, plus the culture, user,
 * session and application type it was logged under. All of these are fixed at construction and
 * exposed read-only through the two implemented interfaces. NameAttribute separately lets a field
 * be tagged with a string name.
 */
using System;
namespace AlnoLix.ServerAPI.Log
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class NameAttribute : Attribute
	{
		private string m_Name;

		public NameAttribute(string Name)
		{
			m_Name = Name;
		}

		public string Name
		{
			get
			{
				return m_Name;
			}
		}
	}

	#region DWCoreEventLog -- class
	/// <summary>
	/// Marked serializable, so all ten private fields are included when an entry is serialized.
	/// </summary>
	[Serializable]
	public class DWCoreEventLog : IDWCoreEventLog, IDWCoreEventLogContext
	{
		private long m_ID;
		private string m_Description;
		private EEventLogType m_Type;
		private string m_Source;
		private int m_Level;
		private string m_Culture;
		private string m_UserName;
		private long m_SessionID;
		private string m_UserCulture;
		private string m_AppType;

		/// <summary>
		/// Stores every argument as given, with no null or range checks.
		/// </summary>
		public DWCoreEventLog(long ID, string Description, EEventLogType Type, string Source, int Level, string Culture, string UserName, long SessionID, string UserCulture, string AppType)
		{
			this.m_ID = ID;
			this.m_Description = Description;
			this.m_Type = Type;
			this.m_Source = Source;
			this.m_Level = Level;
			this.m_Culture = Culture;
			this.m_UserName = UserName;
			this.m_SessionID = SessionID;
			this.m_UserCulture = UserCulture;
			this.m_AppType = AppType;
		}

		/// <summary>
		/// Shorter form for entries without a user context: both cultures default to "en", the user
		/// name and app type to empty, and the session ID to 0.
		/// </summary>
		public DWCoreEventLog(long ID, string Description, EEventLogType Type, string Source, int Level)
		{
			this.m_ID = ID;
			this.m_Description = Description;
			this.m_Type = Type;
			this.m_Source = Source;
			this.m_Level = Level;
			this.m_Culture = "en";
			this.m_UserName = string.Empty;
			this.m_SessionID = 0L;
			this.m_UserCulture = "en";
			this.m_AppType = string.Empty;
		}

		#region IEventLog -- interface implementation
		public long ID
		{
			get
			{
				return m_ID;
			}
		}

		public string Description
		{
			get
			{
				return m_Description;
			}
		}

		public EEventLogType Type
		{
			get
			{
				return m_Type;
			}
		}

		public string Source
		{
			get
			{
				return m_Source;
			}
		}

		public int Level
		{
			get
			{
				return m_Level;
			}
		}
		#endregion

		#region IEventLogContext
		public string Culture
		{
			get
			{
				return m_Culture;
			}
		}

		public string UserName
		{
			get
			{
				return m_UserName;
			}
		}

		public long SessionID
		{
			get
			{
				return m_SessionID;
			}
		}

		public string UserCulture
		{
			get
			{
				return m_UserCulture;
			}
		}

		public string AppType
		{
			get
			{
				return m_AppType;
			}
		}

		#endregion
	}
	#endregion
}
