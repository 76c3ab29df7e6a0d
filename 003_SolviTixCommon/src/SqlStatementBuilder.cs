using System.Collections.Generic;
using System.Text;

namespace SolviTix.Common
{
	/// <summary>
	/// The base of the SQL statement builders: the product's syntax they write with.
	/// </summary>
	public abstract class SqlStatementBuilder
	{
		private readonly SqlStringHelper _sqlStringHelper;

		protected SqlStatementBuilder(SqlStringHelper helper)
		{
			_sqlStringHelper = helper;
		}

		public SqlStringHelper SqlStringHelper
		{
			get { return _sqlStringHelper; }
		}

		/// <summary>Appends the items, separated by the separator.</summary>
		protected StringBuilder AppendList(StringBuilder sql, IList<string> items, string separator)
		{
			for (int i = 0; i < items.Count; i++)
			{
				if (i > 0)
					sql.Append(separator);
				sql.Append(items[i]);
			}
			return sql;
		}
	}
}
