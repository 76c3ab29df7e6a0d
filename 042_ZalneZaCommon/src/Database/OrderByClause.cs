using System;
using System.Linq;

namespace ZalneZa.Common.Database
{
    /// <summary>
    /// Represents an order by clause added in a SELECT statement
    /// </summary>
    public class OrderByClause
    {
        /// <summary>
        /// PropertyName is placed into SQL as given; Descending false means ascending order.
        /// </summary>
        public OrderByClause(String propertyName, Boolean isDescending)
        {
            PropertyName = propertyName;
            Descending = isDescending;
        }

        /// <summary>
        /// Specifies the name of the column that will be used to order the results
        /// </summary>
        public String PropertyName { get; set; }

        /// <summary>
        /// Indicates the ordering to use (from the lowest to highest value or vice-versa)
        /// </summary>
        public Boolean Descending { get; set; }
    }
}
