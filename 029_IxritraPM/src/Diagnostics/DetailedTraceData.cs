using System;

namespace Ixritra.PM.Diagnostics
{
    /// <summary>
    /// Holds one trace record. Every field is settable, so a record can be filled in piece by piece
    /// and any value left unset keeps its constructor default.
    /// </summary>
    public class DetailedTraceData
    {
        private System.DateTime _date;
        /// <summary>
        /// Kept apart from _date so the calendar date and the time of day can be set on their own.
        /// </summary>
        private System.DateTime _time;
        private string _category;
        private int _processID;
        private int _threadID;
        private string _fileName;
        private int _lineNumber;
        private string _class;
        private string _method;
        private string _message;

        #region Constructors
        /// <summary>
        /// Unset values get sentinels: MinValue for the date and time, -1 for the process, thread
        /// and line numbers, and null for the names. Message starts empty rather than null, so it
        /// can be used without a null check.
        /// </summary>
        public DetailedTraceData()
        {
            Date = DateTime.MinValue;
            Time = DateTime.MinValue;
            Category = null;
            ProcessID = -1;
            ThreadID = -1;
            FileName = null;
            LineNumber = -1;
            Class = null;
            Method = null;
            Message = string.Empty;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the calendar date.
        /// </summary>
        /// <value>The date.</value>
        public DateTime Date
        {
            get { return this._date; }
            set { this._date = value; }
        }

        /// <summary>
        /// Gets or sets the time of day.
        /// </summary>
        /// <value>The time.</value>
        public DateTime Time
        {
            get { return this._time; }
            set { this._time = value; }
        }

        /// <summary>
        /// Gets or sets the trace category.
        /// </summary>
        /// <value>The category.</value>
        public string Category
        {
            get { return this._category; }
            set { this._category = value; }
        }

        /// <summary>
        /// Gets or sets the process ID.
        /// </summary>
        /// <value>The process ID.</value>
        public int ProcessID
        {
            get { return this._processID; }
            set { this._processID = value; }
        }

        /// <summary>
        /// Gets or sets the thread ID.
        /// </summary>
        /// <value>The thread ID.</value>
        public int ThreadID
        {
            get { return this._threadID; }
            set { this._threadID = value; }
        }

        /// <summary>
        /// Gets or sets the filename of the code file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName
        {
            get { return this._fileName; }
            set { this._fileName = value; }
        }

        /// <summary>
        /// Gets or sets the line number.
        /// </summary>
        /// <value>The line number.</value>
        public int LineNumber
        {
            get { return this._lineNumber; }
            set { this._lineNumber = value; }
        }

        /// <summary>
        /// Gets or sets the class name.
        /// </summary>
        /// <value>The class.</value>
        public string Class
        {
            get { return this._class; }
            set { this._class = value; }
        }

        /// <summary>
        /// Gets or sets the method name.
        /// </summary>
        /// <value>The method.</value>
        public string Method
        {
            get { return this._method; }
            set { this._method = value; }
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            get { return this._message; }
            set { this._message = value; }
        }
        #endregion

    }
}
