/*
 * Mutable holder that pairs a property name with a sort direction, where true means descending;
 * the constructor sets both values, and the setters allow later changes.
 */
using System.Diagnostics.CodeAnalysis;

namespace ZalneZa.Common.Database
{
    public class OrderByClause
    {
        #region Constructor

        public OrderByClause(string propertyName, bool isDescending)
        {
            PropertyName = propertyName;
            Descending = isDescending;
        }

        #endregion

        #region Properties

        public string PropertyName { get; set; }

        public bool Descending { get; set; }

        #endregion

    }

}
