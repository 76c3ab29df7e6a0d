/*
 * Carries the per-request settings for fetching a result table from the server: flags, the chosen
 * and sorted columns, paging and row caps, and named parameter values. The constructor fills every
 * collection, so callers can add to Columns, SortingColumns and ParameterValues straight away
 * without null checks.
 */
using System;
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces.BIS
{    
    /// <summary>
    /// Holds execution options used when obtain result table from BIS server.
    /// </summary>
	public class BISExecutionOption
	{
        public bool IgnoreAggregation;
        public bool ShowColumnNames;
        public bool RowNumberAsIndex;
        public List<string> Columns;
        public List<SortColumn> SortingColumns;
        public int PageSize = -1;
        public int RowLimit = -1;
        public Dictionary<string, Object> ParameterValues;

        public BISExecutionOption()
        {
            Columns = new List<string>();
            SortingColumns = new List<SortColumn>();
            ParameterValues = new Dictionary<string, object>();
        }

        /// <summary>
        /// Pairs a column name with a ColumnSorting direction for one entry of SortingColumns.
        /// </summary>
        public class SortColumn
        {
            public string Column;
            public ColumnSorting Order;

            public SortColumn(string column, ColumnSorting order)
            {
                Column = column;
                Order = order;
            }
        }
	}   
}
