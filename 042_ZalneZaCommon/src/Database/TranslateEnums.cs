using System;
using System.Linq;

namespace ZalneZa.Common.Database
{
    /// <summary>
    /// Provides methods to convert operators from an enumeration to its string equivalent
    /// </summary>
    public static class TranslateEnums
    {
        /// <summary>
        /// Translates a "CriteriaOperator" to its string representation
        /// </summary>
        /// <param name="op">Operator to be translated</param>
        /// <returns>String representing the operator</returns>
        public static String Translate(this CriteriaOperator op)
        {
            // Each overload returns an empty string for unknown values instead of throwing, so an
            // unmapped member silently produces incomplete SQL.
            switch (op)
            {
                case CriteriaOperator.Equal: return "=";
                // "!=" is emitted rather than "<>"; the text goes straight into the statement, so
                // it must be accepted by the target database.
                case CriteriaOperator.NotEqual: return "!=";
                case CriteriaOperator.LesserThan: return "<";
                case CriteriaOperator.LesserThanOrEqual: return "<=";
                case CriteriaOperator.BiggerThan: return ">";
                case CriteriaOperator.BiggerThanOrEqual: return ">=";
                // LIKE and NOT LIKE have no surrounding spaces here; callers that concatenate
                // operands must add them.
                case CriteriaOperator.Like: return "LIKE";
                case CriteriaOperator.NotLike: return "NOT LIKE";
                default: return String.Empty;
            }
        }

        /// <summary>
        /// Translates a "IsOperator" to its string representation
        /// </summary>
        /// <param name="op">Operator to be translated</param>
        /// <returns>String representing the operator</returns>
        public static String Translate(this IsOperator op)
        {
            switch (op)
            {
                // These already include IS, so callers append them directly after the column with
                // no operand.
                case IsOperator.IsNull: return "IS NULL";
                case IsOperator.IsNotNull: return "IS NOT NULL";
                default: return String.Empty;
            }
        }

        /// <summary>
        /// Translates a "QueryOperator" to its string representation
        /// </summary>
        /// <param name="op">Operator to be translated</param>
        /// <returns>String representing the operator</returns>
        public static String Translate(this QueryOperator op)
        {
            switch (op)
            {
                case QueryOperator.And: return "AND";
                case QueryOperator.Or: return "OR";
                default: return String.Empty;
            }
        }

        /// <summary>
        /// Translates a "JoinType" to its string representation
        /// </summary>
        /// <param name="type">Join type to be translated</param>
        /// <returns>String representing the join type</returns>
        public static String Translate(this JoinType type)
        {
            // Only the join keyword prefix is returned; Join appends " JOIN " itself.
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
                default: return String.Empty;
            }
        }
    }
}
