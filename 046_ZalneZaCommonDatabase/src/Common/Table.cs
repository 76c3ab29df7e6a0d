/*
 * Describes a table as its name plus an ordered list of columns. Subclasses register each column
 * through AddColumn, which ties it to this table's name, and enumeration yields the columns in
 * that order.
 */
namespace ZalneZa.Common.Database.Common
{
	using System.Collections;
	using System.Collections.Generic;

	public class Table : IEnumerable<ColumnName>
	{
		private readonly List<ColumnName> _columns = new List<ColumnName>();

		public Table(string name)
		{
            ZalneZa.Common.Validation.ArgumentValidator.IsNotNullOrEmpty("name", name);
			TableName = name;
		}

		public string TableName { get; private set; }

		public IEnumerator<ColumnName> GetEnumerator()
		{
			return _columns.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		protected ColumnName AddColumn(string name)
		{
            ZalneZa.Common.Validation.ArgumentValidator.IsNotNullOrEmpty("name", name);
			var col = new ColumnName(TableName, name);
			_columns.Add(col);
			return col;
		}

		/// <summary>
		/// Set separately; it appears in the enumeration only if it was also registered through
		/// AddColumn.
		/// </summary>
		public ColumnName TimeStamp { get; set; }
	}
}
