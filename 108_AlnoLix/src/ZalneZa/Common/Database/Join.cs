namespace ZalneZa.Common.Database
{
    using System;
    using System.Linq;
    using System.Data.SqlClient;
    using System.Dynamic;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// A Clause with a JOIN is created when a method which performs a join is called.
    /// This defines all the joins which will occur for the SELECT.
    /// </summary>
    public class Join
    {
        #region Properties

        protected JoinType Type { get; private set; }
        protected string Table { get; private set; }

        /// <summary>
        /// Each entry in this list represents a criterion of the JOIN.
        /// </summary>
        protected List<Tuple<ColumnName, ColumnName, CriteriaOperator>> Criteria { get; private set; }
        
        /// <summary>
        /// Stores the Joinings of the JOIN conditions in the ON clause.
        /// Only used if there are multiple conditions.
        /// </summary>
        protected List<QueryOperator> Operators { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Starts with one criterion, so Criteria is never empty and ConvertToString can always
        /// read index zero.
        /// </summary>
        public Join(JoinType type, string table, ColumnName column1, ColumnName column2, CriteriaOperator op)
        {
            this.Criteria = new List<Tuple<ColumnName, ColumnName, CriteriaOperator>>();
            this.Operators = new List<QueryOperator>();

            this.Type = type;
            this.Table = table;
            this.Criteria.Add(new Tuple<ColumnName, ColumnName, CriteriaOperator>(column1, column2, op));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each added criterion brings the operator linking it to the one before, keeping Operators
        /// one shorter than Criteria.
        /// </summary>
        public void AddCriterion
        (
            QueryOperator logicOp,
            ColumnName column1,
            ColumnName column2,
            CriteriaOperator op
        )
        {
            this.Criteria.Add(new Tuple<ColumnName, ColumnName, CriteriaOperator>(column1, column2, op));
            this.Operators.Add(logicOp);
        }

        /// <summary>
        /// Converts the clause into its SQL format.
        /// </summary>
        /// <returns>The SQL representation of this JoinClause.</returns>
        public override string ToString()
        {
            return this.ConvertToString();
        }

        private string ConvertToString()
        {
            StringBuilder returnBuffer = new StringBuilder();

            // Each criterion is column1, the translated operator and column2, joined with no
            // spaces added.
            var critToString = Criteria.ConvertAll(c =>
                string.Format("{0}{1}{2}", c.Item1, TranslateEnums.Translate(c.Item3), c.Item2));


            returnBuffer.Append(TranslateEnums.Translate(this.Type) + " JOIN ");
            returnBuffer.Append(this.Table);
            // NATURAL and CROSS joins take no ON condition, so their criteria are not written.
            if (this.Type == JoinType.Natural || this.Type == JoinType.Cross)
                return returnBuffer.ToString();
            returnBuffer.Append(" ON ");

            if (this.Operators.Count > 0)
            {
                returnBuffer.Append(critToString[0]);
                // Operator i links criterion i+1 to the text so far; two criteria joined by an
                // operator translated as AND give "x=y AND p=q".
                for (int i = 0; i < this.Operators.Count; i++)
                {
                    returnBuffer.AppendFormat(" {0} {1}",
                        TranslateEnums.Translate(this.Operators[i]),
                        critToString[i + 1]);
                }
            }
            else
            {
                returnBuffer.Append(critToString[0]);
            }

            return returnBuffer.ToString();
        }

        #endregion
    }
}
