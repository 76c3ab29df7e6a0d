using System;
using AlnoLix.LogAPI;

namespace AlnoLix.Tools.Log
{
    /// <summary>
    /// Class cotaining necessary data about specific log event
    /// and means how to serialize the objecct to the text format.
    /// </summary>
    [Serializable]
    public class LogObject : ILogObject
    {
        /// <summary>
        ///  Default constructor for a LogObject.
        /// </summary>
        public LogObject()
        {            
        }

        /// <summary>
        ///  Constructor for a LogObject.
        /// </summary>
        public LogObject(string machine, string processName, int processId, string user, 
            int id, bool idSuffix, LogLevelType level, string message)
        {
            // Null machine, user and message become empty strings; the process name is kept as
            // given.
            MachineName = ( machine != null ) ? machine : string.Empty;
            UserName = ( user != null ) ? user : string.Empty;            
            ProcessName = processName;
            ProcessID = processId;            
            // Local time, not UTC, as the timestamp shown in the text line.
            DateTime = System.DateTime.Now;

            ID = id;
            IDSuffix = idSuffix;
            Level = level;
            Message = ( message != null ) ? message : string.Empty;

            // Cleaning of an message
            string cleanMessage = Message.TrimEnd('\n');
            cleanMessage = cleanMessage.TrimEnd('\r');
            Message = cleanMessage;
        }

        public string MachineName { get; set; }

        public string UserName { get; set; }

        public string ProcessName { get; set; }

        public int ProcessID { get; set; }

        public DateTime DateTime { get; set; }

        public int ID { get; set; }

        public bool IDSuffix { get; set; }

        public LogLevelType Level { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Logging object formatter
        /// </summary>
        /// <returns>
        /// Returns the string representation of the log event in the tab separated format
        /// machine, User=user, Process=id(name), ID=id (with * suffix if set),
        /// date and time with milliseconds precision, Level=level, message;
        /// the string is terminated with CR-LF.
        /// </returns>
        public override string ToString()
        {
            return $"{MachineName}\tUser={UserName}\tProcess={ProcessID}({ProcessName})\tID={ID}{(IDSuffix ? "*" : string.Empty)}\t{DateTime.ToString("dd.MM.yyyy HH:mm:ss.fff")}\tLevel={Level}\t{Message}\r\n";
        }
    }
}
