using System.Collections;
using System.Collections.Generic;

using Dorveren.Reporting.DataProvider;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Implement <see cref="IOutputColumns">IOutputColumns</see> collection.
    /// </summary>
    /// <seealso cref="IOutputColumn"/>
    /// <seealso cref="IOutputColumns"/>
    /// <seealso cref="OutputColumns"/>
    internal class OutputColumns : IOutputColumns
    {
        #region Constructor...

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_parent">Parent export object (export service).</param>
        public OutputColumns(ExportService _parent)
        {
            // The columns are not loaded here. They are read from the service's BIS columns on
            // first access.
            parent = _parent;
        }

        #endregion Constructor...

        #region IOutputColumns Members

        /// <summary>
        /// Gets the number of output columns.
        /// </summary>
        public int Count
        {
            get 
            {
                // Every public member calls OnAccess first, so the first read of any kind triggers
                // the load.
                OnAccess();
                return columns.Count;
            }
        }

        /// <summary>
        /// Gets the output column with the given index.
        /// </summary>
        /// <param name="index">The index of a output column.</param>
        /// <returns>The output column at <paramref name="index">index</paramref> or <c>null</c>.</returns>
        public IOutputColumn this[int index]
        {
            get
            {
                OnAccess();
                // Out-of-range and negative indexes return null instead of throwing.
                return (index >= 0 && index < columns.Count) ? columns[index] : null;
            }
        }

        /// <summary>
        /// Gets the output column with the given <see cref="UniqueName">name</see>.
        /// </summary>
        /// <param name="uniqueName">The <see cref="UniqueName">name</see> to find the output column for.</param>
        /// <returns>The output column with <paramref name="uniqueName">name</paramref> or <c>null</c>.</returns>
        public IOutputColumn this[string uniqueName]
        {
            get
            {
                OnAccess();
                // The lookup ignores case and returns the first match.
                foreach (OutputColumn column in columns)
                    if (string.Compare(column.UniqueName, uniqueName, true) == 0)
                        return column;

                return null;
            }
        }
        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Gets the enumerator over all output columns.
        /// </summary>
        /// <returns>Enumerator object over the collection of output columns.</returns>
        public IEnumerator<IOutputColumn> GetEnumerator()
        {
            OnAccess();
            // The list's struct enumerator is boxed to match the interface. The list never changes
            // after loading, so enumeration is not invalidated.
            return (IEnumerator<IOutputColumn>)columns.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            OnAccess();
            return (IEnumerator)columns.GetEnumerator();
        }

        #endregion

        #region Members...

        /// <summary>        
        /// Load output columns from BIS service.
        /// </summary>
        private void OnAccess()
        {
            // The list is created before the check below. A service without columns is tried only
            // once: it yields an empty, cached list and a single error message.
            if (columns != null)
                return;

            // load columns
            columns = new List<IOutputColumn>();
            if(parent.BISService.Columns != null)
            {
                foreach (global::Dorveren.Reporting.DataProvider.IOutputColumn column in parent.BISService.Columns)
                    columns.Add(new OutputColumn(parent, column));
            }
            else
                parent.Parent.Alias.Parent.MessageStack.Add(EltaNor.OlapObjectModel.Resources.Strings.Error_ExportService_Invalid, parent.UniqueName);
        }
        #endregion Members...

        #region Fields...

        // fields...
        private ExportService parent;
        /// <summary>
        /// This stays null until the first access.
        /// </summary>
        private List<IOutputColumn> columns;
        #endregion Fields...
    }
}
