/*
 * Set-like list of column ids that is created only when first written. Adding ignores ids already
 * present, and reads on a list never created report empty, 0 or false without creating it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuaneRaControls
{
    internal class ColumnIdList
    {
        private const int DefaultColumnId = 0;
        private List<Int32> _columns;

        /// <summary>
        /// Returns 0 when the list is empty or not yet created, so this result cannot be told apart
        /// from a stored id of 0.
        /// </summary>
        public int FirstOrDefault
        {
            get
            {
                if (_columns != null && _columns.Count > 0)
                {
                    return _columns[0];
                }
                return DefaultColumnId;
            }
        }

        /// <summary>
        /// Creates the list if needed and returns it live; changes made through it skip the
        /// duplicate check in Add.
        /// </summary>
        public IList<int> List
        {
            get
            {
                EnsureCollection();
                return _columns;
            }
        }

        public int Count
        {
            get
            {
                if (_columns == null)
                {
                    return 0;
                }
                return _columns.Count;
            }
        }

        public void Add(Int32 columnId)
        {
            EnsureCollection();

            if (!_columns.Contains(columnId))
            {
                _columns.Add(columnId);
            }
        }

        /// <summary>
        /// Each id goes through Add, so an id repeated in the input is stored once.
        /// </summary>
        public void Add(IEnumerable<Int32> list)
        {
            foreach (int columnId in list)
            {
                Add(columnId);
            }
        }

        public void Remove(Int32 columnId)
        {
            if (_columns != null)
            {
                _columns.Remove(columnId);
            }
        }

        public void Remove(IEnumerable<Int32> list)
        {
            if (_columns != null)
            {
                foreach (int columnId in list)
                {
                    Remove(columnId);
                }
            }
        }

        public void Clear()
        {
            if (_columns != null)
                _columns.Clear();
        }

        public bool Contains(int columnId)
        {
            return (_columns != null && _columns.Contains(columnId));
        }

        public bool ContainsAny(IEnumerable<int> list)
        {
            return (_columns != null && list.Any(_columns.Contains));
        }

        /// <summary>
        /// Before any id has been added this is false, even for an empty input; once the list
        /// exists, an empty input gives true.
        /// </summary>
        public bool ContainsAll(IEnumerable<int> list)
        {
            return (_columns != null && list.All(id => _columns.Contains(id)));
        }

        private void EnsureCollection()
        {
            if (_columns == null)
            {
                _columns = new List<int>(DefaultColumnId);
            }
        }
    }
}
