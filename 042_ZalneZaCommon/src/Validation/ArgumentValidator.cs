using System;
using System.Collections;
using System.IO;

namespace ZalneZa.Common.Validation
{
    /// <summary>
    /// Argument checks used at the top of public members. Each check throws an ArgumentException
    /// (ArgumentNullException, ArgumentOutOfRangeException) naming the argument when it fails.
    /// </summary>
    public static class ArgumentValidator
    {
        public static void IsNotNull(string name, object value)
        {
            if (value == null)
                throw new ArgumentNullException(name);
        }

        public static void IsNotNull(string name, object value, string message)
        {
            if (value == null)
                throw (message == null) ? new ArgumentNullException(name) : new ArgumentNullException(name, message);
        }

        /// <summary>
        /// The condition is evaluated only for a non-null value; a null condition checks null only.
        /// </summary>
        public static void IsNotNull<T>(string name, T value, Func<bool> condition)
        {
            IsNotNull(name, value);
            if (condition != null && !condition())
                throw new ArgumentException("Argument is not valid.", name);
        }

        public static void IsNotNullOrEmpty(string name, string value, string message = null)
        {
            IsNotNull(name, value, message);
            if (value.Length == 0)
                throw new ArgumentException(message ?? "Argument cannot be empty.", name);
        }

        /// <summary>
        /// Empty means an empty collection, an empty ObjectId or an empty Guid.
        /// </summary>
        public static void IsNotNullOrEmpty<T>(string name, T value, string message = null)
        {
            IsNotNull(name, value, message);
            object boxed = value;
            bool empty = (boxed is ObjectId && (ObjectId)boxed == ObjectId.Empty) ||
                         (boxed is Guid && (Guid)boxed == Guid.Empty);
            var collection = boxed as IEnumerable;
            if (collection != null)
                empty = !collection.GetEnumerator().MoveNext();
            if (empty)
                throw new ArgumentException(message ?? "Argument cannot be empty.", name);
        }

        public static void IsNotNullOrWhiteSpace(string name, string value, string message = null)
        {
            IsNotNull(name, value, message);
            if (string.IsNullOrWhiteSpace(value))
                throw new ArgumentException(message ?? "Argument cannot be empty or white space.", name);
        }

        public static void IsTrue(string name, bool condition, string message = null)
        {
            if (!condition)
                throw new ArgumentException(message ?? "Argument is not valid.", name);
        }

        public static void IsGreaterThan<T>(string name, T value, T limit, string message = null) where T : IComparable<T>
        {
            if (value.CompareTo(limit) <= 0)
                throw new ArgumentOutOfRangeException(name, value, message ?? string.Format("Value must be greater than {0}.", limit));
        }

        public static void IsGreaterThanOrEqual<T>(string name, T value, T limit) where T : IComparable<T>
        {
            if (value.CompareTo(limit) < 0)
                throw new ArgumentOutOfRangeException(name, value, string.Format("Value must be greater than or equal to {0}.", limit));
        }

        public static void IsLessThan<T>(string name, T value, T limit) where T : IComparable<T>
        {
            if (value.CompareTo(limit) >= 0)
                throw new ArgumentOutOfRangeException(name, value, string.Format("Value must be less than {0}.", limit));
        }

        public static void IsInRangeInclusive<T>(string name, T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0 || value.CompareTo(max) > 0)
                throw new ArgumentOutOfRangeException(name, value, string.Format("Value must be between {0} and {1}.", min, max));
        }

        public static void IsSame<T>(string name, T value, T expected, string message = null)
        {
            if (!Equals(value, expected))
                throw new ArgumentException(message ?? string.Format("Value must be {0}.", expected), name);
        }

        public static void IsNotSame<T>(string name, T value, T unexpected, string message = null)
        {
            if (Equals(value, unexpected))
                throw new ArgumentException(message ?? string.Format("Value cannot be {0}.", unexpected), name);
        }

        public static void HasMinLength(string name, string value, int minLength)
        {
            IsNotNull(name, value);
            if (value.Length < minLength)
                throw new ArgumentException(string.Format("Value must be at least {0} characters long.", minLength), name);
        }

        public static void HasMaxLength(string name, string value, int maxLength)
        {
            if (value != null && value.Length > maxLength)
                throw new ArgumentException(string.Format("Value must be at most {0} characters long.", maxLength), name);
        }

        public static void IsValidFileName(string name, string value)
        {
            IsNotNullOrWhiteSpace(name, value);
            if (value.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException(string.Format("'{0}' is not a valid file name.", value), name);
        }
    }
}
