using System.Collections;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database
{
    /// <summary>
    /// Provides the foundation for adding any type of table.
    /// </summary>
    /// <example>
    /// <code>
    ///  public class FooBars : DocumentTable
    ///   {
    ///    /// <summary>
    ///    /// Initializes a new instance of the <see cref="FooBars"/> class.
    ///    /// </summary>
    ///    public FooBars()
    ///      : base("FooBars")
    ///    {
    ///        JobKey = AddColumn("JobKey");
    ///        RunKey = AddColumn("RunKey");
    ///        Time = AddColumn("Time");
    ///   }
    /// 
    ///    /// <summary>
    ///    /// Gets the job key.
    ///    /// </summary>
    ///    /// <value>
    ///    /// The job key.
    ///    /// </value>
    ///    public ColumnName JobKey { get; private set; }
    /// 
    ///    /// <summary>
    ///    /// Gets the run key.
    ///    /// </summary>
    ///    /// <value>
    ///    /// The run key.
    ///    /// </value>
    ///    public ColumnName RunKey { get; private set; }
    /// 
    ///    /// <summary>
    ///    /// Gets the time.
    ///    /// </summary>
    ///    /// <value>
    ///    /// The time.
    ///    /// </value>
    ///    public ColumnName Time { get; private set; }
    /// }
    /// </code>
    /// </example>
    public class Table : IEnumerable<ColumnName>
    {
        /// <summary>
        /// Columns keep the order they were added, and enumeration follows that order.
        /// </summary>
        readonly List<ColumnName> _columns = new List<ColumnName>();

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<ColumnName> GetEnumerator()
        {
            return _columns.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Table"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public Table(string name)
        {
            // Rejects a null or empty name because every column is qualified with it.
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            TableName = name;
        }

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>The name of the table.</value>
        public string TableName
        {
            get;
            private set;
        }

        /// <summary>
        /// Adds the column.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        protected ColumnName AddColumn(string name)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);

            // Each column carries the table name, so column objects from different tables stay
            // apart even when names match.
            var columnName = new ColumnName(TableName, name);
            // The same name can be added twice; duplicates are kept, not merged.
            _columns.Add(columnName);

            return columnName;
        }

        /// <summary>
        /// Gets or sets the time stamp.
        /// </summary>
        /// <value>The time stamp.</value>
        public ColumnName TimeStamp { get; set; }
    }

    /// <summary>
    /// Provides the foundation for all generic tables.
    /// </summary>
    /// <example>
    /// <code>
    ///  public class FooBars : Table&lt;FooBar&gt;
    ///   {
    ///    /// <summary>
    ///    /// Initializes a new instance of the <see cref="FooBars"/> class.
    ///    /// </summary>
    ///    public FooBars()
    ///      : base("FooBars")
    ///    {
    ///        JobKey = AddColumn("JobKey");
    ///        RunKey = AddColumn("RunKey");
    ///        Time = AddColumn("Time");
    ///   }
    /// 
    ///    /// <summary>
    ///    /// Gets the job key.
    ///    /// </summary>
    ///    /// <value>
    ///    /// The job key.
    ///    /// </value>
    ///    public ColumnName JobKey { get; private set; }
    /// 
    ///    /// <summary>
    ///    /// Gets the run key.
    ///    /// </summary>
    ///    /// <value>
    ///    /// The run key.
    ///    /// </value>
    ///    public ColumnName RunKey { get; private set; }
    /// 
    ///    /// <summary>
    ///    /// Gets the time.
    ///    /// </summary>
    ///    /// <value>
    ///    /// The time.
    ///    /// </value>
    ///    public ColumnName Time { get; private set; }
    /// 
    ///    public override FooBar CreateObject(System.Data.IDataRecord rawData)
    ///    {
    ///      return new FooBar()
    ///          {
    ///              JobKey = (long)rawData[JobKey.ColumnOnly],
    ///              RunKey = (long)rawData[RunKey.ColumnOnly],
    ///              Time = (DateTime)rawData[Time.ColumnOnly]
    ///          };
    ///     }
    /// 
    ///     public override IDictionary&lt;ColumnName, object&gt; GetValues(FooBar obj, bool forUpdate = false)
    ///     {
    ///     Dictionary&lt;ColumnName, object&gt; values = new Dictionary&lt;ColumnName, object&gt;()
    ///        {
    ///            {JobKey, obj.Key},
    ///            {RunKey, obj.JobKey},
    ///            {Time, DateTime.Now},
    ///        };
    ///        return values;
    ///    }
    /// }
    /// </code>
    /// </example>
    /// <typeparam name="T">The type of object.</typeparam>
    public abstract class Table<T> : Table
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Table"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        protected Table(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Creates the object.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <returns></returns>
        public abstract T CreateObject(IDataRecord rawData);

        /// <summary>
        /// Creates an enumerator of objects that are created from the data table.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <returns></returns>
        public IEnumerable<T> CreateObjects(DataTable table)
        {
            // Rows are mapped with CreateObject; a DataRecord-based subclass needs only that one
            // override to load a whole table.
            return DataConversion.Convert(table, CreateObject);
        }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="forUpdate">if set to <c>true</c> [for update].</param>
        /// <returns></returns>
        public abstract IDictionary<ColumnName, object> GetValues(T obj, bool forUpdate);
    }
}
