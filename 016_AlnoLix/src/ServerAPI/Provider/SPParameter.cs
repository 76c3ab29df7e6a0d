/*
 * A property bag of stored-procedure call options. The constructor sets Type to Unknown, every
 * string to empty and every flag to false, so callers change only the options they need.
 */
using System;

namespace AlnoLix.ServerAPI.Provider
{
    public class SPParameter
    {
        #region Constructor

        /// <summary>
        /// HistoryID is the one property left untouched here, so it starts at the long default of
        /// 0.
        /// </summary>
        public SPParameter()
        {
            Type = StoredProcedureType.Unknown;
            WhereClause = string.Empty;
            OrderDefinition = string.Empty;
            LazyLoad = false;
            ObjectID = string.Empty;
            PropertyName = string.Empty;
            Value = string.Empty;
            Deleted = false;
            Recursive = false;
            Silent = false;
            Comment = string.Empty;
        }

        #endregion

        #region Property Implementation

        public StoredProcedureType Type { get; set; }
        public string ObjectID { get; set; }
        public bool Deleted { get; set; }
        public bool Recursive { get; set; }
        public string Comment { get; set; }
        public bool Silent { get; set; }
        public long HistoryID { get; set; }
        public string WhereClause { get; set; }
        public string OrderDefinition { get; set; }
        public string PropertyName { get; set; }
        public string Value { get; set; }
        public bool LazyLoad { get; set; }

        #endregion
    }
}
