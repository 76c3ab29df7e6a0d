/*
 * Maps a comparison operator to its MDX infix text, surrounded by spaces. For the two range
 * operators it returns an empty string and reports which range test applies through iBetween.
 */
namespace QuaneRa.Executor.ListToMdx
{
    using AlnoLix.Tools;
    using QuaneRa.Executor.ListObjectModel;
    using System.Collections.Generic;

    internal class Operators
    {
        /// <summary>
        /// None is treated as Equals. iBetween is 1 for Between, 2 for NotBetween and 0 for every
        /// other case, including values not listed, which also return "". For example,
        /// GreaterOrEqual gives " &gt;= " with iBetween 0.
        /// </summary>
        public static string Transform(ComparisonOperator comparisonOperator, out int iBetween)
        {
            string str = "";
            iBetween = 0;
            switch (comparisonOperator)
            {
                case ComparisonOperator.None:
                case ComparisonOperator.Equals:
                    return " = ";

                case ComparisonOperator.NotEquals:
                    return " <> ";

                case ComparisonOperator.GreaterThan:
                    return " > ";

                case ComparisonOperator.LessThan:
                    return " < ";

                case ComparisonOperator.GreaterOrEqual:
                    return " >= ";

                case ComparisonOperator.LessOrEqual:
                    return " <= ";

                case ComparisonOperator.Between:
                    iBetween = 1;
                    return str;

                case ComparisonOperator.NotBetween:
                    iBetween = 2;
                    return str;
            }
            return str;
        }
    }
}
