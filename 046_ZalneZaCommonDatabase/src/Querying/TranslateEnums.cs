/*
 * Maps the query-building enums to the SQL text written into queries: comparison symbols or LIKE
 * keywords, IS NULL tests, AND/OR connectors and join kinds. Each method is an extension, so
 * callers write op.Translate().
 */
namespace ZalneZa.Common.Database.Querying
{
	public static class TranslateEnums
	{
		public static string Translate(this CriteriaOperator op)
		{
			switch(op) {
				case CriteriaOperator.Equal: return "=";
				case CriteriaOperator.NotEqual: return "!=";
				case CriteriaOperator.LesserThan: return "<";
				case CriteriaOperator.LesserThanOrEqual: return "<=";
				case CriteriaOperator.BiggerThan: return ">";
				case CriteriaOperator.BiggerThanOrEqual: return ">=";
				case CriteriaOperator.Like: return "LIKE";
				case CriteriaOperator.NotLike: return "NOT LIKE";
				// Values without a case, like an out-of-range cast integer, give an empty string
				// instead of throwing, as in the other three methods.
				default: return string.Empty;
			}
		}

		public static string Translate(this IsOperator op)
		{
			switch (op)
			{
				case IsOperator.IsNull: return "IS NULL";
				case IsOperator.IsNotNull: return "IS NOT NULL";
				default: return string.Empty;
			}
		}

		public static string Translate(this QueryOperator op)
		{
			switch(op) {
				case QueryOperator.And: return "AND";
				case QueryOperator.Or: return "OR";
				default: return string.Empty;
			}
		}

		/// <summary>
		/// Join writes the result followed by " JOIN ", so LeftOuter gives "LEFT OUTER JOIN".
		/// </summary>
		public static string Translate(this JoinType type)
		{
			switch (type)
			{
				case JoinType.Cross: return "CROSS";
				case JoinType.FullOuter: return "FULL OUTER";
				case JoinType.Inner: return "INNER";
				case JoinType.Left: return "LEFT";
				case JoinType.LeftOuter: return "LEFT OUTER";
				case JoinType.Natural: return "NATURAL";
				case JoinType.Right: return "RIGHT";
				case JoinType.RightOuter: return "RIGHT OUTER";
				default: return string.Empty;
			}
		}
	}
}
