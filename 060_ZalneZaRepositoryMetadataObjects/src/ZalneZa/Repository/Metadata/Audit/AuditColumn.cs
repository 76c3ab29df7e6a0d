using ZalneZa.Common.Validation;
using System;

namespace ZalneZa.Repository.Metadata.Audit
{
    /// <summary>
    /// Represents a column in an audit log event.
    /// </summary>
    /// <remarks>
    /// A "column" in this context describes what a specific column in an audit log table represents.
    /// All instances of that column will have the same meaning for a given event type.
    /// <para>
    /// For example, the stored procedure component logs an event when a stored procedure is executed.
    /// This event has columns that mean "User", "Duration", "Row count", "Params", etc.
    /// </para>
    /// </remarks>
    public sealed class AuditColumn
    {
        #region Private members

        /// <summary>
        /// Either both converters are set or both are null. The constructors that take them reject
        /// a null for either, and the other constructors set neither. When both are null, each
        /// conversion returns its input unchanged.
        /// </summary>
        private readonly Func<string, string> _displayValueProvider;
        private readonly Func<string, string> _displayValueParser;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditColumn"/> class.
        /// </summary>
        /// <param name="name">The name of the column.</param>
        /// <param name="caption">The friendly caption of the column.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="name"/> is <see langword="null"/> or an empty string.<br />
        /// <paramref name="caption"/> is <see langword="null"/> or an empty string.
        /// </exception>
        public AuditColumn(AuditCustomColumn column, string name, string caption)
        {
            // Description is not validated, so it may be null or empty. Column is stored as given.
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            ArgumentValidator.IsNotNullOrEmpty("caption", caption);

            Column = column;
            Name = name;
            Caption = caption;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditColumn"/> class.
        /// </summary>
        /// <param name="name">The name of the column.</param>
        /// <param name="caption">The friendly caption of the column.</param>
        /// <param name="description">Descriptive text for the column which will be displayed when hovering over it in the UI.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="name"/> is <see langword="null"/> or an empty string.<br />
        /// <paramref name="caption"/> is <see langword="null"/> or an empty string.
        /// </exception>
        public AuditColumn(AuditCustomColumn column, string name, string caption, string description)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            ArgumentValidator.IsNotNullOrEmpty("caption", caption);

            Column = column;
            Name = name;
            Caption = caption;
            Description = description;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditColumn"/> class.
        /// </summary>
        /// <param name="name">The name of the column.</param>
        /// <param name="caption">The friendly caption of the column.</param>
        /// <param name="displayValueProvider">A function that returns the display value for a raw column value.</param>
        /// <param name="displayValueParser">A function that returns the raw column value for a display value.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="name"/> is <see langword="null"/> or an empty string.<br />
        /// <paramref name="caption"/> is <see langword="null"/> or an empty string.
        /// </exception>
        public AuditColumn(AuditCustomColumn column, string name, string caption, Func<string, string> displayValueProvider, Func<string, string> displayValueParser)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            ArgumentValidator.IsNotNullOrEmpty("caption", caption);
            // A provider without a matching parser would show values that a filter could not map
            // back, so both are required together.
            ArgumentValidator.IsNotNull("displayValueProvider", displayValueProvider);
            ArgumentValidator.IsNotNull("displayValueParser", displayValueParser);

            Column = column;
            Name = name;
            Caption = caption;
            _displayValueProvider = displayValueProvider;
            _displayValueParser = displayValueParser;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditColumn"/> class.
        /// </summary>
        /// <param name="name">The name of the column.</param>
        /// <param name="caption">The friendly caption of the column.</param>
        /// <param name="description">Descriptive text for the column which will be displayed when hovering over it in the UI.</param>
        /// <param name="displayValueProvider">A function that returns the display value for a raw column value.</param>
        /// <param name="displayValueParser">A function that returns the raw column value for a display value.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="name"/> is <see langword="null"/> or an empty string.<br />
        /// <paramref name="caption"/> is <see langword="null"/> or an empty string.
        /// </exception>
        public AuditColumn(AuditCustomColumn column, string name, string caption, string description, Func<string, string> displayValueProvider, Func<string, string> displayValueParser)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            ArgumentValidator.IsNotNullOrEmpty("caption", caption);
            ArgumentValidator.IsNotNull("displayValueProvider", displayValueProvider);
            ArgumentValidator.IsNotNull("displayValueParser", displayValueParser);

            Column = column;
            Name = name;
            Caption = caption;
            Description = description;
            _displayValueProvider = displayValueProvider;
            _displayValueParser = displayValueParser;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the audit event column this represents.
        /// </summary>
        public AuditCustomColumn Column { get; private set; }

        /// <summary>
        /// Gets the name of the column.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the friendly caption of the column.
        /// </summary>
        public string Caption { get; private set; }

        /// <summary>
        /// Gets the description of the column.
        /// </summary>
        /// <remarks>
        /// This is displayed in the properties when hovering over a column in the UI.
        /// </remarks>
        public string Description { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the display value for the specified column value.
        /// </summary>
        /// <param name="rawValue">The raw value.</param>
        /// <returns>The display value.</returns>
        /// <remarks>
        /// In the UI, this column will have the display value, rather than the raw value.
        /// <para>
        /// For example, the Machine column records a value like "LOCAL/MACHINE/ID" in a table.
        /// The display value for this is "MACHINE [ID]".
        /// </para>
        /// </remarks>
        public string GetDisplayValue(string rawValue)
        {
            // With no provider the raw value, including null, is returned as is. With a provider,
            // null is passed on to it.
            return _displayValueProvider == null ? rawValue : _displayValueProvider(rawValue);
        }

        /// <summary>
        /// Returns the raw value for the specified display value, used when filtering.
        /// </summary>
        /// <param name="displayValue">The display value.</param>
        /// <returns>The raw value.</returns>
        /// <remarks>
        /// In the UI, this column will have the display value, rather than the raw value.
        /// A reverse lookup is required to filter by the raw value.
        /// <para>
        /// For example, the Machine column records a value like "LOCAL/MACHINE/ID" in a table.
        /// The display value for this is "MACHINE [ID]".
        /// When a user accesses the UI and filters events by a machine, they enter "MACHINE [ID]", but
        /// the query must filter on the raw value "LOCAL/MACHINE/ID" instead.
        /// </para>
        /// </remarks>
        public string ParseDisplayValue(string displayValue)
        {
            // This must undo GetDisplayValue, or filters will not match stored rows. For example,
            // "MACHINE [ID]" must map back to "LOCAL/MACHINE/ID". Without a parser the typed
            // display value is used as the filter value, which only works when display and raw
            // values are the same.
            return _displayValueParser == null ? displayValue : _displayValueParser(displayValue);
        }

        #endregion

        #region Overriden object methods

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Caption is checked at construction, so this is never null or empty.
            return Caption;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <see langword="true"/> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <see langword="false"/>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equality looks only at Column. Name, Caption, Description and the converters are
            // ignored, so two columns with the same Column but different captions count as equal.
            AuditColumn column = obj as AuditColumn;
            if (column == null)
            {
                return false;
            }

            return this.Column == column.Column;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses the same single field as Equals, so equal columns always share a hash
            // code.
            return this.Column.GetHashCode();
        }

        /// <summary>
        /// Determines whether two audit columns are equal.
        /// </summary>
        /// <param name="a">The first audit column.</param>
        /// <param name="b">The second audit column.</param>
        /// <returns>
        ///   <see langword="true"/> if the specified audit columns are equal; otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator ==(AuditColumn a, AuditColumn b)
        {
            // ReferenceEquals is used because writing a == null here would call this operator
            // again and recurse without end.
            if (object.ReferenceEquals(a, null) && object.ReferenceEquals(b, null))
            {
                return true;
            }

            if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null))
            {
                return false;
            }

            return a.Equals(b);
        }

        /// <summary>
        /// Determines whether two audit columns are not equal.
        /// </summary>
        /// <param name="a">The first audit column.</param>
        /// <param name="b">The second audit column.</param>
        /// <returns>
        ///   <see langword="true"/> if the specified audit columns are not equal; otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator !=(AuditColumn a, AuditColumn b)
        {
            // This is defined through == so the two operators can never disagree.
            return !(a == b);
        }

        #endregion
    }
}
