using System;
using System.Text;
using System.Diagnostics;
using System.Configuration;
using AlnoLix.LogAPI;
using Microsoft.Win32;

namespace AlnoLix.Tools.Log
{
    /// <summary>
    /// Windows event source log sink
    /// </summary>
    public class SystemSink : ILogSink
    {
        /// <summary>
        /// Maximum length of a message
        /// </summary>
        public const int Const_MaxMessageLength = 30720;

        /// <summary>
        /// System Logging configuration information
        /// </summary>
        Configuration.SystemLogSink m_refsystemLogSink;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="systemLogSinkConfig">Sink object with user configured settings</param>
        public SystemSink(AlnoLix.Tools.Configuration.SystemLogSink systemLogSinkConfig)
        {
            m_refsystemLogSink = systemLogSinkConfig;
        }

        /// <summary>
        /// Creates a system log key if necessary
        /// </summary>
        protected void CreateSystemLogKey()
        {
            // SourceExists searches all event logs, so a source name registered under another log
            // also counts as existing and nothing is created.
            try
            {
                if (!EventLog.SourceExists(m_refsystemLogSink.LogName))
                {
                    //Create an event log source
                    EventLog.CreateEventSource(m_refsystemLogSink.LogName, m_refsystemLogSink.LogName);

                    //Set the event log values up in the registry
                    string keyPath = @"SYSTEM\CurrentControlSet\Services\Eventlog\" + m_refsystemLogSink.LogName + @"\";
                    // The registry key only exists after CreateEventSource, which is why the size
                    // settings are applied afterwards.
                    using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(keyPath, true))
                    {
                        if (registryKey != null)
                        {
                            // A retention of 0 lets the log overwrite entries as needed.
                            registryKey.SetValue("Retention", 0);	// Never overwrite events
                            // Sets the maximum log file size to 0x100000 bytes, that is 1 MB.
                            registryKey.SetValue("MaxSize", 0x100000);	// 1MB. 
                            registryKey.Close();
                        }
                    }
                }
            }
            catch (Exception)
            {
                //Suppress exception in case of insufficient prnciples to create a source ( normal for an ordinary user )
            }
        }

		/// <summary>
		/// Perform write operation (internal)
		/// </summary>
		/// <param name="arrlogObject">Array of log objects to write</param>
		protected void DoWrite(ILogObject[] arrlogObject)
		{
			if (arrlogObject != null)
			{
				foreach (ILogObject logObject in arrlogObject)
					DoWrite(logObject);
			}
		}

        /// <summary>
        /// Perform write operation (internal)
        /// </summary>
        /// <param name="logObject">Log object to write</param>
        protected void DoWrite(ILogObject logObject)
        {
            // The source check runs on every write, so a source created later by an administrator
            // is picked up without restarting.
            if (logObject != null)
            {
                //Create key if necessary
                CreateSystemLogKey();

                //Truncate message to fit the Windows Internal Max. Characters of 32K
                string strMessageToCheck = logObject.ToString() ;
                // The length check uses the whole formatted text, but only Message is cut, to
                // 15360 characters, so the written text stays below the 30720 limit only if the
                // rest is short.
                if (strMessageToCheck.Length >= Const_MaxMessageLength)
                    logObject.Message = logObject.Message.Substring(0, Const_MaxMessageLength/2);

                try
                {
                    //Log message to Windows Source
                    EventLogEntryType elog = EventLogEntryType.Information;
                    // Debug and any unlisted level map to Information, since the event log has no
                    // debug type.
                    switch (logObject.Level)
                    {
                        case LogLevelType.Error:
                        case LogLevelType.CriticalError:
                            elog = EventLogEntryType.Error;
                            break;

                        case LogLevelType.Info:
                            elog = EventLogEntryType.Information;
                            break;

                        case LogLevelType.Warning:
                            elog = EventLogEntryType.Warning;
                            break;

                        case LogLevelType.Debug:
                            elog = EventLogEntryType.Information;
                            break;

                        default:
                            break;
                    }
                    // The level value is passed as the event category, and the user name goes into
                    // the binary data as ASCII, so non-ASCII characters become '?'.
                    EventLog.WriteEntry(m_refsystemLogSink.LogName, logObject.ToString(), elog, logObject.ID, (short)logObject.Level, Encoding.ASCII.GetBytes(logObject.UserName));
                }
                catch (Exception)
                {
                    //Suppress exception if no Write permission is given to ordinary user
                }
            }
        }

        /// <summary>
        /// Write a log object to sink
        /// </summary>
        /// <param name="logObject">Log object</param>
        public void Write(ILogObject logObject)
        {
            DoWrite(logObject);
        }

        /// <summary>
        /// Write an array of log objects to sink
        /// </summary>
        /// <param name="arrlogObject">Log object</param>
        public void Write(ILogObject[] arrlogObject)
        {
            DoWrite(arrlogObject);
        }

        /// <summary>
        /// Write a stream of log objects to sink
        /// </summary>
        /// <param name="arrlogObjectStream">Log object stream</param>
        public void Write(byte[] arrlogObjectStream)
        {
        }

        /// <summary>
        /// Sink type
        /// </summary>
		public LogType LogType
        {
            get { return LogType.SystemEventLog; }
        }

    }
}
