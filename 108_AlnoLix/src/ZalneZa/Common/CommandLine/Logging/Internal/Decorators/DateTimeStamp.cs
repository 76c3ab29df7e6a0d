/*
 * Prepends a local timestamp to log messages. The constructor builds a .NET date/time format
 * string once from its two flags. Each Prepend call then formats DateTime.Now with that string, so
 * the stamp shows the moment of the call.
 */
namespace ZalneZa.Common.CommandLine.Logging.Internal.Decorators
{
    using System;

    internal class DateTimeStamp : MessageDecorator
    {
        private const string DateFmt = "yyyy-MM-dd";
        private const string TimeFmt = "HH:mm:ss,fff";
        private readonly string _fmt;
        private readonly string _id;

        public DateTimeStamp()
            : this(true, true)
        {
        }

        public DateTimeStamp(bool date, bool time)
        {
            _fmt = string.Empty;
            _id = string.Empty;
            if (date)
            {
                _fmt += DateFmt;
                _id += "Date";
            }
            if (_fmt.Length > 0)
            {
                _fmt += " ";
            }
            if (time)
            {
                _fmt += TimeFmt;
                _id += "Time";
            }
            // With both flags the format becomes "yyyy-MM-dd HH:mm:ss,fff " and the Id becomes
            // "DateTime". The trailing space is part of the prepended text.
            if (_fmt.Length > 0)
            {
                _fmt += " ";
            }
            // With neither flag set, Id gets its own "EmptyDateTime" value.
            if (_id.Length == 0)
            {
                _id = "EmptyDateTime";
            }
        }

        public override string Id
        {
            get
            {
                return _id;
            }
        }

        public override Decoration Prepend()
        {
            return new Decoration(DateTime.Now.ToString(_fmt));
        }
    }
}
