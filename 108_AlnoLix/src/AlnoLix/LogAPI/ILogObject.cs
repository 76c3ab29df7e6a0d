using System;
using System.Runtime.InteropServices;

namespace AlnoLix.LogAPI {
    /// <summary>
    ///   Used to determine the log level of an instance of LogObject
    /// </summary>
    [ComVisible(false)]
    public enum LogLevelType {
        /// <summary>
        /// Higher values mean more detail, so Debug = 5 is the most verbose level.
        /// </summary>
        Off = 0,
        CriticalError = 1,
        Error = 2,
        Warning = 3,
        Info = 4,
        Debug = 5
    }

    /// <summary>
    /// A single log record. ID is the message number and Level is its severity.
    /// </summary>
    [ComVisible(false)]
    public interface ILogObject {

        #region Properties:Public

        /// <summary>
        ///   Gets or sets the machine name.
        /// </summary>
        string MachineName { get; set; }
        /// <summary>
        ///   Gets or sets the username.
        /// </summary>
        string UserName { get; set; }

        /// <summary>
        /// ProcessID is the process that produced the entry.
        /// </summary>
        int ProcessID { get; set; }

        /// <summary>
        ///   Gets or sets the date time.
        /// </summary>
        DateTime DateTime { get; set; }

        /// <summary>
        ///   Gets or sets the ID.
        /// </summary>
        int ID { get; set; }

        /// <summary>
        ///   Gets or sets the level.
        /// </summary>
        LogLevelType Level { get; set; }

        /// <summary>
        ///   Gets or sets the message.
        /// </summary>
        string Message { get; set; }

        #endregion Properties:Public

        /// <summary>
        /// This redeclares ToString on the interface, so implementers give it their own text form.
        /// </summary>
        string ToString();
    }
}
