/*
 * Writes diagnostic lines to one text file through a single instance that is created lazily. The
 * constructor builds the file path from the LogFolder, LogFileName and LogFileExtension settings
 * and opens the file only when the folder exists. If the folder is missing or opening fails, the
 * writer stays null and every WriteLine quietly does nothing.
 */
using System;
using System.IO;
using System.Security.Principal;
using EvroLix.WebServiceDispatcher.Properties;

namespace EvroLix.WebServiceDispatcher
{
    public class Log
    {
		/// <summary>
		/// The placeholders are the machine name, the Windows user, the local date and time, and
		/// the message.
		/// </summary>
		private const string c_LogEntryFormat = "{0}, {1}, {2}, {3}";

        /// <summary>
        /// Private constructor to avoid unwanted instantiation of this class.
        /// </summary>
        private Log()
        {
            try
            {
                if (Directory.Exists(Settings.Default.LogFolder) == false)
                {
                    return;
                }

                // Joins the three settings as folder\name.extension.
                m_strLogFile = string.Format("{0}\\{1}.{2}", Settings.Default.LogFolder, Settings.Default.LogFileName, Settings.Default.LogFileExtension);
                m_refFileStream = new FileStream(m_strLogFile, FileMode.OpenOrCreate, FileAccess.Write);
                m_refStreamWriter = new StreamWriter(m_refFileStream);
                // AutoFlush pushes each Write to the file at once, so the Seek in WriteToFile acts
                // on a stream with no buffered text pending.
                m_refStreamWriter.AutoFlush = true;
            }
            catch (Exception)
            {
                //Nothing special, just hide exceptions silently.
            }
       }

        public void WriteLine(string data)
        {
            try
            {
                // Null when the constructor did not open the file; logging is then off without any
                // error being raised.
                if (m_refStreamWriter == null)
                {
                    return;
                }

                WriteToFile(data);
            }
            catch (Exception)
            {
                //Nothing special, just hide exceptions silently.
            }
        }

        private void WriteToFile(string data)
        {
            //format: LocalWorkstation, LocalUser, Timestamp, LogData
			string logEntry = string.Format(c_LogEntryFormat, 
								Environment.MachineName, 
								WindowsIdentity.GetCurrent().Name, 
								string.Format("{0} {1}", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString()),
								data);

			// OpenOrCreate opens the file at position 0, so seeking to the end before every entry
			// makes writes append instead of overwriting existing log text.
			m_refStreamWriter.BaseStream.Seek(0, SeekOrigin.End);
			m_refStreamWriter.Write(logEntry);
			m_refStreamWriter.Write("\n");
        }

        public void Close()
        {
            m_refStreamWriter.Close();
            m_refFileStream.Close();
        }

        /// <summary>
        /// Singleton-Instance of this class.
        /// </summary>
        public static Log Instance
        {
            get
            {
                // Created on first access; no file is opened before then.
                if (s_SingletonInstance == null)
                {
                    s_SingletonInstance = new Log();
                }
                return s_SingletonInstance;
            }
        }
        //The instance in Singleton pattern
        private static Log s_SingletonInstance;
        private FileStream m_refFileStream;
        private StreamWriter m_refStreamWriter;
        private String m_strLogFile;
    }
}
