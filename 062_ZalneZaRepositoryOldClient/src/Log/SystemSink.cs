#region Imports

using System;
using AlnoLix.LogAPI;
using System.Diagnostics;
using System.Text;
using Microsoft.Win32;

using ZalneZa.Repository.OldClient.Configuration;

#endregion

namespace ZalneZa.Repository.OldClient.Log
{
	/// <summary>
	/// Implements a text stream to Windows event viewer
	/// </summary>
	public class SystemSink : ILogSink
	{
		#region Constants
		/// <summary>
		/// Messages whose formatted text reaches this length are shortened before they are written.
		/// </summary>
		public const int Const_MaxMessageLength = 30720;		// Current limit for the Windows NT 4.0 event viewer
		#endregion Constants

		#region Data members
		private SystemLogSink m_refsystemLogSink;
		#endregion Data members

		#region Constructor and destructor
		public SystemSink(SystemLogSink systemLogSinkConfig)
		{
			this.m_refsystemLogSink = systemLogSinkConfig;
		}
		#endregion Constructor and destructor

		#region Methods
        /// <summary>
        /// Crea la sección en el registro de configuracion del Windows Event Viewer
        /// </summary>
        protected void CreateSystemLogKey()
        {
            // Check if the default source exists
            try
            {
                if (!EventLog.SourceExists(m_refsystemLogSink.LogName))
                {
                    // Add the source to the current log key first
                    EventLog.CreateEventSource(m_refsystemLogSink.LogName, m_refsystemLogSink.LogName);

                    string strKey = "SYSTEM\\CurrentControlSet\\Services\\Eventlog\\" + m_refsystemLogSink.LogName + "\\";
                    
                    using (RegistryKey srcKey = Registry.LocalMachine.OpenSubKey(strKey, true))
                    {
                        if (srcKey != null)
                        {
                            // Set maximum size of the event log
                            srcKey.SetValue("Retention", 0);
                            // This is 1,048,576 bytes. Retention 0 lets old events be overwritten.
                            srcKey.SetValue("MaxSize", 1024 * 1024);
                            srcKey.Close();
                        }
                    }
                }
            }
            catch (Exception) { }
        }

		/// <summary>
		/// Writes an log object array to the event log
		/// </summary>
		/// <param name="arrlogObject">The array of log objects</param>
		protected void DoWrite(ILogObject[] arrlogObject)
		{
            if (arrlogObject != null)
            {
                foreach (ILogObject lObj in arrlogObject)
                {
                    DoWrite(lObj);
                }
            }
		}

		/// <summary>
		/// Writes a log object to the event log
		/// </summary>
		/// <param name="logObject">The log object</param>
		protected void DoWrite(ILogObject  logObject)
		{
            if (logObject != null)
            {
                // This checks for the event source on every entry and creates it when it is
                // missing. Creating it needs rights to write to the registry.
                CreateSystemLogKey();
                string strInLog = logObject.ToString();
                if (strInLog.Length >= Const_MaxMessageLength)
                {
                    // message too long for the event log
                    logObject.Message = logObject.Message.Substring(0, 15 * 1024);
                }
                try
                {
                    EventLogEntryType entryType = EventLogEntryType.Information;
                    switch (logObject.Level)
                    {
                        case LogLevelType.CriticalError:
                        case LogLevelType.Error:
                            entryType = EventLogEntryType.Error;
                            break;
                        case LogLevelType.Warning:
                            entryType = EventLogEntryType.Warning;
                            break;
                        case LogLevelType.Info:
                            entryType = EventLogEntryType.Information;
                            break;
                    }

                    // Write the entry
                    EventLog.WriteEntry(
                        m_refsystemLogSink.LogName,
                        logObject.ToString(),
                        entryType,
                        logObject.ID,
                        ((short)logObject.Level),
                        new ASCIIEncoding().GetBytes(logObject.UserName));
                }
                catch (Exception)
                {
                }
            }
		}

		/// <summary>
		/// Writes a log object to the event log
		/// </summary>
		/// <param name="logObject">The log object</param>
		public void Write(ILogObject logObject)
		{
			DoWrite(logObject);
		}

		/// <summary>
		/// Writes a log array of objects to the event log
		/// </summary>
		/// <param name="arrlogObject">The log array of objects</param>
		public void Write(ILogObject[] arrlogObject)
		{
			DoWrite(arrlogObject);
		}

        /// <summary>
        /// Writes a log file from the stream data in a byte array
        /// </summary>
        /// <param name="arrlogObjectStream">The log entries</param>
        public void Write(byte[] arrlogObjectStream)
        {
        }

        /// <summary>
        /// Retrieves the log sink type
        /// </summary>
        public LogType LogType
        {
            get
            {
                return LogType.SystemEventLog;
            }
        }
		#endregion Writing
	}
}
