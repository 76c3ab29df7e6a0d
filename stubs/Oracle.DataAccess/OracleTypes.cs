// Stand-in for ODP.NET's OracleDate and OracleString (Oracle.DataAccess.Types): an Oracle DATE and a VARCHAR2 value that may be null.
using System;

namespace Oracle.DataAccess.Types
{
    public struct OracleDate
    {
        private readonly DateTime _value;

        /// <summary>An Oracle DATE keeps the time to the second.</summary>
        public OracleDate(DateTime value)
        {
            _value = new DateTime(value.Ticks - value.Ticks % TimeSpan.TicksPerSecond, value.Kind);
        }

        public DateTime Value
        {
            get { return _value; }
        }
    }

    public struct OracleString
    {
        private readonly string _value;

        private OracleString(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }

        public static explicit operator OracleString(string value)
        {
            return new OracleString(value);
        }

        /// <summary>Two null strings are equal; a null string equals no other.</summary>
        public static bool operator ==(OracleString left, OracleString right)
        {
            return left._value == right._value;
        }

        public static bool operator !=(OracleString left, OracleString right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return obj is OracleString && this == (OracleString)obj;
        }

        public override int GetHashCode()
        {
            return _value == null ? 0 : _value.GetHashCode();
        }
    }
}
