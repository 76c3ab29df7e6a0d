using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Common.Database.Querying
{
	/// <summary>
	/// The constructor adds the first criterion, so Criteria is never empty. Operators always holds
	/// one fewer entry than Criteria: operator i links criterion i and i+1.
	/// </summary>
	public class Join
	{
		public Join(JoinType type, string table, ColumnName column1, ColumnName column2, CriteriaOperator op)
		{
			Criteria = new List<Tuple<ColumnName, ColumnName, CriteriaOperator>>();
			Operators = new List<QueryOperator>();

			Type = type;
			Table = table;
			Criteria.Add(new Tuple<ColumnName, ColumnName, CriteriaOperator>(column1, column2, op));
		}

		protected JoinType Type { get; private set; }
		protected string Table { get; private set; }
		protected List<Tuple<ColumnName, ColumnName, CriteriaOperator>> Criteria { get; private set; }
		protected List<QueryOperator> Operators { get; private set; }

		public void AddCriterion(QueryOperator logicOp, ColumnName column1, ColumnName column2, CriteriaOperator op)
		{
			Criteria.Add(new Tuple<ColumnName, ColumnName, CriteriaOperator>(column1, column2, op));
			Operators.Add(logicOp);
		}

		public override string ToString()
		{
			// Without a context, columns print through their own ToString instead of context
			// formatting.
			return ConvertToString(null);
		}

		public string GetQuery(Common.ExecutionContext context)
		{
			return ConvertToString(context);
		}

		private string ConvertToString(Common.ExecutionContext context)
		{
			StringBuilder sb = new StringBuilder();
			// No spaces go around a symbol comparison, so columns a and b with Equal give "a=b"; a keyword
			// comparison gets a space on each side, so Like gives "a LIKE b".
			List<string> CriteriaStrings = Criteria.ConvertAll(c => string.Format(c.Item3 == CriteriaOperator.Like || c.Item3 == CriteriaOperator.NotLike ? "{0} {1} {2}" : "{0}{1}{2}", context == null ? c.Item1.ToString() : context.FormatColumn(c.Item1), c.Item3.Translate(), context == null ? c.Item2.ToString() : context.FormatColumn(c.Item2)));

			sb.Append(Type.Translate() + " JOIN ");
			sb.Append(Table);
			// NATURAL and CROSS joins take no ON condition, so their criteria are not written.
			if (Type == JoinType.Natural || Type == JoinType.Cross)
				return sb.ToString();
			sb.Append(" ON ");

			// The else branch covers a join with its single constructor criterion.
			if (Operators.Count > 0)
			{
				sb.Append(CriteriaStrings[0]);
				for (int i = 0; i < Operators.Count; i++)
				{
					sb.AppendFormat(" {0} {1}", Operators[i].Translate(), CriteriaStrings[i + 1]);
				}
			}
			else
			{
				sb.Append(CriteriaStrings[0]);
			}

			return sb.ToString();
		}
	}
}
