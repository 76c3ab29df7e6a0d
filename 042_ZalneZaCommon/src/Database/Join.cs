using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZalneZa.Common.Database
{
    /// <summary>
    /// Represents a JOIN clause
    /// </summary>
    public class Join
    {
        /// <summary>
        /// Creates a new instance of a Join
        /// </summary>
        /// <param name="type">Type of JOIN</param>
        /// <param name="table">Table to join with</param>
        /// <param name="column1">ColumnName on the "left" side</param>
        /// <param name="column2">ColumnName on the "right" side</param>
        /// <param name="op">Operator used in the comparison</param>
        public Join(JoinType type, String table, ColumnName column1, ColumnName column2, CriteriaOperator op)
        {
            // Criteria always holds one more entry than Operators: Operators[i] links Criteria[i]
            // and Criteria[i + 1].
            Criteria = new List<Tuple<ColumnName, ColumnName, CriteriaOperator>>();
            Operators = new List<QueryOperator>();
            Type = type;
            Table = table;
            // The first criterion has no logical operator before it, which is why nothing is added
            // to Operators here.
            Criteria.Add(new Tuple<ColumnName, ColumnName, CriteriaOperator>(column1, column2, op));
        }

        protected JoinType Type { get; private set; }

        protected String Table { get; private set; }

        protected List<Tuple<ColumnName, ColumnName, CriteriaOperator>> Criteria { get; private set; }

        protected List<QueryOperator> Operators { get; private set; }

        /// <summary>
        /// Adds a criterion to the ON part of the join
        /// </summary>
        /// <param name="logicOp">Operator that logically joins with the previous criteria</param>
        /// <param name="column1">Column on the "left" side of the comparison</param>
        /// <param name="column2">Column on the "right" side of the comparison</param>
        /// <param name="op">Operator to compare both columns</param>
        public void AddCriterion(QueryOperator logicOp, ColumnName column1, ColumnName column2, CriteriaOperator op)
        {
            Criteria.Add(new Tuple<ColumnName, ColumnName, CriteriaOperator>(column1, column2, op));
            Operators.Add(logicOp);
        }

        public override String ToString()
        {
            return ConvertToString();
        }

        /// <summary>
        /// Converts the fragment into a SQL string
        /// </summary>
        /// <returns>Query string</returns>
        private String ConvertToString()
        {
            var builder = new StringBuilder();

            // The criterion format puts a space on each side of the operator, so "a", Equal, "b" gives
            // "a = b", and Like gives "a LIKE b"; ColumnName's ToString supplies the column text.
            var crit = Criteria.ConvertAll(c => String.Format("{0} {1} {2}", c.Item1, c.Item3.Translate(), c.Item2));

            builder.Append(Type.Translate() + " JOIN ");
            builder.Append(Table);

            // NATURAL and CROSS joins take no ON condition, so their criteria are not written.
            if (Type == JoinType.Natural || Type == JoinType.Cross)
            {
                return builder.ToString();
            }

            builder.Append(" ON ");

            if (Operators.Count > 0)
            {
                // With criteria c0, c1 and operators AND, this builds "c0 AND c1" after the ON
                // keyword.
                builder.Append(crit[0]);

                for (int i = 0; i < Operators.Count; i++)
                {
                    builder.AppendFormat(" {0} {1}", Operators[i].Translate(), crit[i + 1]);
                }
            }
            else
            {
                // The single criterion case; Criteria is never empty because the constructor
                // always adds one.
                builder.Append(crit[0]);
            }

            return builder.ToString();
        }
    }
}
