namespace ZalneZa.Repository.Metadata.Objects.View
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents page history collection.
    /// Supports direct find, find pages within current horizon and finding missing pages within current horizon.
    /// </summary>
    /// <remarks>Collection itself deletes pages when page counts exceeds HistorySize. Page deletion is based on distance from current page.</remarks>
    /// <typeparam name="TDataObject">Type of data object provided by each page.</typeparam>
    internal class Pages<TDataObject> : IEnumerable<Page<TDataObject>>
        where TDataObject : DataObjectBase
    {
        #region Private fields

        /// <summary>
        /// The dictionary is keyed by page index, so adding a page with an existing index replaces
        /// the old page.
        /// </summary>
        private SortedDictionary<int, Page<TDataObject>> _dictionary;
        private Func<Page<TDataObject>, double> _rateAlgorithm;
        private int _historySize;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="Pages{TDataObject}"/> class with the specified paging algorithm rate.
        /// </summary>
        /// <param name="pagesRateAlgorithm">the algorithm to use to rate page importance</param>
        public Pages(Func<Page<TDataObject>, double> pagesRateAlgorithm)
        {
            // By default one page outside the most recent batch is kept.
            _historySize = 1;
            _rateAlgorithm = pagesRateAlgorithm;
            _dictionary = new SortedDictionary<int, Page<TDataObject>>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the history size. History size determines how many pages besides the most recently added ones are 
        /// preserved. When there are more, the pages with the lowest rate (the most distant from the current page) are removed first.
        /// </summary>
        public int HistorySize
        {
            get { return _historySize; }
            // Negative values are clamped to 0, which keeps only the pages from the latest
            // AddOrUpdate.
            set { _historySize = Math.Max(0, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Determines whether the <see cref="Pages{TDataObject}"/> contains page with the specified index.
        /// </summary>
        /// <param name="pageIndex">Page index to search.</param>
        public bool Contains(int pageIndex)
        {
            return _dictionary.ContainsKey(pageIndex);
        }

        /// <summary>
        /// Adds the pages to collection or updates them. If the other pages exceed <see cref="HistorySize"/>, the most distant pages are deleted.
        /// </summary>
        /// <param name="pages">Pages to add or update.</param>
        public void AddOrUpdate(IEnumerable<Page<TDataObject>> pages)
        {
            // The list is materialized once so that the same page instances are both stored and
            // protected in CleanHistoryPages.
            var pagesList = pages as List<Page<TDataObject>> ?? pages.ToList();

            foreach (var page in pagesList)
                _dictionary[page.Index] = page;

            CleanHistoryPages(pagesList);
        }

        /// <summary>
        /// Removes page with the specified index from collection.
        /// </summary>
        /// <param name="pageIndex">The page index.</param>
        /// <returns>True if page is removed, otherwise false.</returns>
        public bool TryRemove(int pageIndex)
        {
            return _dictionary.Remove(pageIndex);
        }

        /// <summary>
        /// Gets the page with the specified index.
        /// </summary>
        /// <param name="pageIndex">The page index.</param>
        /// <returns>The page or null if not present in collection.</returns>
        public Page<TDataObject> GetPage(int pageIndex)
        {
            Page<TDataObject> page;
            if (!_dictionary.TryGetValue(pageIndex, out page))
                return null; 

            return page;
        }

        public Page<TDataObject> GetActivePage(PageSelector<TDataObject> selector)
        {
            return GetPage(selector.Position);
        }

        /// <summary>
        /// Gets the pages within current position horizon. Horizon is defined as current page position +- (radius - 1).
        /// </summary>
        /// <param name="selector">The page selector to use to evaluate the horizon pages range.</param>
        /// <returns>The collection of pages within horizon (including the current one).</returns>
        public IEnumerable<Page<TDataObject>> GetHorizonPages(PageSelector<TDataObject> selector)
        {
            return _dictionary.Values.Where(page => page.Index >= selector.Start && page.Index <= selector.End);
        }
        
        /// <summary>
        /// Gets the missing pages within current position horizon.
        /// </summary>
        /// <param name="selector">The page selector to use to evaluate the horizon pages range.</param>
        /// <returns>The collection of page indexes within horizon which are missing in the collection.</returns>
        public IEnumerable<int> GetMissingPages(PageSelector<TDataObject> selector)
        {
            var collection = new List<int>();
            // Start and End are already clamped to valid page indexes, and with no pages End is
            // -1, so nothing is reported missing.
            for (int i = selector.Start; i <= selector.End; i++)
            {
                if (!_dictionary.ContainsKey(i))
                    collection.Add(i);
            }
            return collection;
        }

        /// <summary>
        /// Removes all pages.
        /// </summary>
        public void Clear()
        {
            _dictionary.Clear();
        }

        private void CleanHistoryPages(IEnumerable<Page<TDataObject>> protectedPages)
        {
            // Except uses the pages' equality; protected pages are excluded from eviction, so only
            // older pages count against HistorySize.
            var pages = _dictionary.Values.Except(protectedPages).ToList();

            int overflow = pages.Count - HistorySize;
            if (overflow > 0)
            {
                // Ascending order puts the lowest rate, meaning the farthest page from the current
                // position, first for removal.
                var rates = pages.OrderBy(page => _rateAlgorithm(page)).ToList();
                for (int i = 0; i < overflow && i < rates.Count; i++)
                    _dictionary.Remove(rates[i].Index);
            }
        }
        
        #endregion

        #region IEnumerable<Page<TDataObject>> Members

        /// <summary>
        /// Gets the enumerator for pages.
        /// </summary>
        /// <returns>the enumerator object</returns>
        public IEnumerator<Page<TDataObject>> GetEnumerator()
        {
            return _dictionary.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Gets the enumerator object for the generic <code>IEnumerator</code> interface.
        /// </summary>
        /// <returns>the enumerator object</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
