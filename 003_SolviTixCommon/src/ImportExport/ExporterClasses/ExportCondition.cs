using SolviTix.Common.ImportExport.Format;

namespace SolviTix.Common.ImportExport.ExporterClasses
{
    /// <summary>
    /// The export condition class
    /// </summary>

    public class ExportCondition
    {
        private ColumnClass _column;
        private string _value;
        private ColumnClass _detailColumn;

        /// <summary>
        /// Gets and sets the Column.
        /// 
        /// It may be null (not initialized)        
        /// </summary>
        public ColumnClass Column
        {
            get { return _column; }
            set { _column = value; }
        }        

        /// <summary>
        /// Gets and sets the value
        /// 
        /// It may be null (not initialized)
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Optional second column of the condition. It may be null, which HasDetailColumn reports.
        /// </summary>
        public ColumnClass DetailColumn
        {
            get { return _detailColumn; }
            set { _detailColumn = value;  }
        }

        /// <summary>
        /// Checks whether the detail column is not null
        /// </summary>
        public bool HasDetailColumn
        {
            get { return (null != _detailColumn); }
        }

        /// <summary>
        /// Checks whether the column is not null
        /// </summary>
        public bool HasColumn
        {
            get { return (null != _column); }
        }



        /// <summary>
        /// Checks whether the value is not null or empty
        /// </summary>
        public bool HasValue
        {
            // An empty string counts as no value. Column and DetailColumn, by contrast, are only
            // tested for null.
            get { return (!string.IsNullOrEmpty(_value)); }
        }
    }
}
