using System;

namespace ZalneZa.Common.Database.Common
{
    /// <summary>
    /// A column of a table. Two column names are equal when table and column match, ignoring
    /// case, so a column name can key the values of a row.
    /// </summary>
    public sealed class ColumnName : IEquatable<ColumnName>
    {
        public ColumnName(string table, string column)
        {
            Validation.ArgumentValidator.IsNotNullOrWhiteSpace("column", column);
            Table = table;
            Column = column;
        }

        public string Table { get; private set; }

        public string Column { get; private set; }

        public bool Equals(ColumnName other)
        {
            return !ReferenceEquals(other, null) &&
                   string.Equals(Table, other.Table, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(Column, other.Column, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ColumnName);
        }

        public override int GetHashCode()
        {
            return ((Table ?? string.Empty).ToUpperInvariant() + "." + Column.ToUpperInvariant()).GetHashCode();
        }

        /// <summary>
        /// "Table.Column", or the bare column when it has no table.
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(Table) ? Column : Table + "." + Column;
        }
    }
}
