using System;
using QuateTo.Tools;
using AlnoLix.LogAPI;

namespace AlnoLix.Tools.Log
{
	#region Basic class LogObject
	/// <summary>Objekt, welches in der Log-Datei gespeichert wird</summary>
	[Serializable]
	public class LogObject : ILogObject
	{
		#region Constructors

		/// <summary>Leerer Konstructor</summary>
		public LogObject() : base()
		{
		}

		/// <summary>Normaler Konstructor</summary>
		public LogObject(string machine, string user, int id, bool idSuffix, LogLevelType level, string message)
		{
			// Null arguments become empty strings, so ToString never prints "null" fields.
			MachineName = machine ?? string.Empty;
			UserName = user ?? string.Empty;
			ProcessName = ZalneZaApplications.CurrentProcessName ?? string.Empty;
			ProcessID = ZalneZaApplications.CurrentProcessId;
			DateTime = DateTime.Now;
			ID = id;
			IDSuffix = idSuffix;
			Level = level;
			Message = message ?? string.Empty;

			// remove trailing /n /r
			string tmp = Message.TrimEnd(new char[] {'\n'});
			Message = tmp.TrimEnd(new char[] {'\r'});
		}

		#endregion

		#region ILogObject Members

		/// <summary>Liefert oder setzt den Maschinennamen</summary>
		public string MachineName
		{
			get;
			set;
		}

		/// <summary>Liefert oder setzt den Benutzernamen</summary>
		public string UserName
		{
			get;
			set;
		}

		/// <summary>Liefert oder setzt den Prozessnamen</summary>
		public string ProcessName
		{
			get;
			set;
		}

		/// <summary>Liefert oder setzt die ProzeßID</summary>
		public int ProcessID
		{
			get;
			set;
		}

		/// <summary>Liefert oder setzt die Uhrzeit</summary>
		public DateTime DateTime
		{
			get;
			set;
		}

		/// <summary>Liefert oder setzt die Meldungs-ID</summary>
		public int ID
		{
			get;
			set;
		}

		/// <summary>Liefert oder setzt den Suffix der ID</summary>
		public bool IDSuffix
		{
			get;
			set;
		}

		/// <summary>Liefert oder setzt den Loglevel</summary>
		public LogLevelType Level
		{
			get;
			set;
		}

		/// <summary>Liefert oder setzt die Meldung</summary>
		public string Message
		{
			get;
			set;
		}
		#endregion

		/// <summary>Generiert einen String aus dem LogObject (Tabulatortrennung)</summary>
		public override string ToString()
		{
			// One tab-separated line ending in CRLF; IDSuffix adds "*" after the ID, e.g.
			// "ID=150*".
			return string.Format("{0}\tUser={1}\tProcess={2}({3})\tID={4}{5}\t{6}\tLevel={7}\t{8}\r\n", 
								MachineName, UserName, ProcessID, ProcessName, 
								ID, IDSuffix ? "*" : string.Empty, DateTime.ToString("dd.MM.yyyy HH:mm:ss.fff"), 
								Level, Message);
		}
#endregion
	}
}
