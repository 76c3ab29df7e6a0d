/*
 * An immutable identifier that can only be built by parsing. TryParse does all the checking, and
 * Parse and ParseOrEmpty turn its failure into an exception or Empty. Equality and hashing both
 * ignore case, so ids work as dictionary keys.
 */
using System;

namespace ZalneZa.Common
{
    /// <summary>
    /// Logical identifier of an application or content, written as "lid://name[.name...]".
    /// Compares without regard to case.
    /// </summary>
    public sealed class LogicalId : IEquatable<LogicalId>
    {
        private const string Scheme = "lid://";

        /// <summary>
        /// Holds an empty string, which TryParse never produces because it rejects blank text.
        /// </summary>
        public static readonly LogicalId Empty = new LogicalId(string.Empty);

        private readonly string _value;

        private LogicalId(string value)
        {
            _value = value;
        }

        public static LogicalId Parse(string text)
        {
            LogicalId id;
            if (!TryParse(text, out id))
                throw new FormatException(string.Format("'{0}' is not a valid logical identifier.", text));
            return id;
        }

        public static LogicalId ParseOrEmpty(string text)
        {
            LogicalId id;
            return TryParse(text, out id) ? id : Empty;
        }

        public static bool TryParse(string text, out LogicalId id)
        {
            id = null;
            if (string.IsNullOrWhiteSpace(text))
                return false;

            text = text.Trim();
            // The scheme alone is rejected. Nothing after it is checked further.
            if (!text.StartsWith(Scheme, StringComparison.OrdinalIgnoreCase) || text.Length == Scheme.Length)
                return false;

            id = new LogicalId(Scheme + text.Substring(Scheme.Length));
            return true;
        }

        public bool Equals(LogicalId other)
        {
            return !ReferenceEquals(other, null) && string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LogicalId);
        }

        public override int GetHashCode()
        {
            return _value.ToUpperInvariant().GetHashCode();
        }

        public static bool operator ==(LogicalId left, LogicalId right)
        {
            // Two nulls are equal; a null and an id are not.
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(LogicalId left, LogicalId right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return _value;
        }
    }
}
