/*
 * Puts the current local date and/or time before each log message. The constructor builds a format
 * string and an Id once from two flags. Each call to Prepend then formats DateTime.Now with that
 * string.
 */
#region NameSpaces

using System;

#endregion

namespace QuateTo.Tools.CliTools.Logging.Decorators
{
    class DateTimeStamp : MessageDecorator
    {
        #region Fields

        private const string DateFmt = "yyyy-MM-dd";
        private const string TimeFmt = "HH:mm:ss,ff";

        private readonly string     _fmt;
        private readonly string     _id;

        #endregion

        #region Constructors

        public DateTimeStamp() : this(true, true) { }

        /// <summary>
        /// Traced: (true, true) gives "yyyy-MM-dd HH:mm:ss,ff " with Id "DateTime". (false, true)
        /// gives "HH:mm:ss,ff " with Id "Time".
        /// </summary>
        public DateTimeStamp(bool date, bool time)
        {
            _fmt    = string.Empty;
            _id     = string.Empty;

            if (date) { _fmt += DateFmt; _id += "Date"; }

            if (_fmt.Length > 0) { _fmt += " "; }

            if (time) { _fmt += TimeFmt; _id += "Time"; }

            if (_fmt.Length > 0) { _fmt += " "; }

            if (_id.Length == 0) { _id = "EmptyDateTime"; }
        }

        #endregion

        #region IMessageDecorator Members

        public override string  Id       { get { return _id; } }
        /// <summary>
        /// The time is read on each call, so every message gets its own stamp, with the trailing
        /// space from the format separating it from the text.
        /// </summary>
        public override Decoration Prepend()
        {
            return new Decoration(DateTime.Now.ToString(_fmt));
        }

        #endregion
    }
}
