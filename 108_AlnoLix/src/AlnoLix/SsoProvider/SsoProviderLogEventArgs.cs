/*
 * Carries one SSO provider log entry as event data: either a level, numeric id and text, or an
 * exception, depending on the constructor used. Values are read-only after construction.
 */
using AlnoLix.LogAPI;
using System;

namespace AlnoLix.SsoProvider
{
    public class SsoProviderLogEventArgs : EventArgs
    {
        private LogLevelType m_LogLevelType;
        private int m_LogID;
        private Exception m_LogException;
        private string m_LogText = string.Empty;

        public SsoProviderLogEventArgs(LogLevelType logType, int logId, string logText)
        {
            this.m_LogLevelType = logType;
            this.m_LogID = logId;
            this.m_LogText = logText;
        }
 
        /// <summary>
        /// LogText stays string.Empty, LogId stays 0 and the level keeps its enum default.
        /// </summary>
        public SsoProviderLogEventArgs(Exception logException)
        {
            this.m_LogException = logException;
        }

        public LogLevelType LogLevelType
        {
            get { return this.m_LogLevelType; }
        }

        public int LogId
        {
            get { return this.m_LogID; }
        }

        public string LogText
        {
            get { return this.m_LogText; }
        }

        public Exception Exception
        {
            get { return this.m_LogException; }
        }
    }
}
