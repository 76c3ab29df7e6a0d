namespace ZalneZa.Repository.Metadata.Objects.View
{
    using System;
    using ZalneZa.Repository.Contracts;
    using System.Collections.Generic;
    using System.Linq;

    using Contracts.DataContracts;
    using ZalneZa.Common.Utils;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata.Selection;

    /// <summary>
    /// Provides operations to automatically split the source data collection into separate pages and to manage them.
    /// </summary>
    /// <typeparam name="TDataObject">the type of each data object the collection contains</typeparam>
    /// <remarks>Note: This class is not thread-safe.</remarks>
    internal class PagedCollectionView<TDataObject> 
        : IPagedCollectionView<TDataObject>
        where TDataObject : DataObjectBase
    {
        private const DataLoadingType DbDataLoadingType = DataLoadingType.Booking;

        #region Private fields

        private DataCollectionBase<TDataObject> _baseCollection;
        private Pages<TDataObject> _pages;
        private PageSelector<TDataObject> _pageSelector;
        private int _entriesCount;
        private OrderSettings _order;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="PagedCollectionView{T}"/> with the specified property. 
        /// </summary>
        /// <param name="baseCollection">the base collection to delegate paging to</param>
        /// <param name="pageSize">the size of each page</param>
        /// <param name="orderProperty">the property to order by</param>
        /// <param name="ascending">true to order data in ascending order, otherwise descending</param>
        public PagedCollectionView(DataCollectionBase<TDataObject> baseCollection, int pageSize, Common.Metadata.PropertyDescriptor orderProperty, bool ascending)
        {
            // The order matters: PageSize must be set before anything pages, and _order is still
            // null when GetNumberOfPages runs, so the count query is sent without an ordering.
            _baseCollection = baseCollection;
            PageSize = pageSize;
            // The field holds the total object count, not a page count; a zero-size request (index
            // 0, size 0) fetches only TotalObjectCount.
            _entriesCount = GetNumberOfPages();
            _order = new OrderSettings();
            _order.Add(orderProperty, ascending ? OrderDirection.Ascending : OrderDirection.Descending);
            // The view passes its own ComputePageRate, so eviction always ranks pages by distance
            // from the current position at the moment of cleanup.
            _pages = new Pages<TDataObject>(ComputePageRate);
            // The selector must be created last because its constructor sets Position, which reads
            // PagesCount and therefore PageSize and _entriesCount.
            _pageSelector = new PageSelector<TDataObject>(this);
        }

        #endregion

        #region IPageCollectionView<TDataObject> Members

        /// <summary>
        /// Gets the total number of pages this view contains.
        /// </summary>
        public int PagesCount
        {
            get
            {
                // Ceiling division, for example 25 entries with a page size of 10 give 2 full
                // pages plus 1 partial page, so 3. A PageSize of zero throws here.
                int value = _entriesCount / PageSize;

                //add an extra page if some entries do not form a
                //complete page (when pages are not even)
                if ((value * PageSize) != _entriesCount)
                    return value + 1;

                return value;
            }
        }

        /// <summary>
        /// Gets the size of each page. 
        /// </summary>
        public int PageSize
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the index of currently navigated page.
        /// </summary>
        public int CurrentPageIndex
        {
            get { return _pageSelector.Position; }
        }

        /// <summary>
        /// Gets or sets the number of pages stored in the page history. Pages are removed not before current page position does not fit into history border, right.
        /// It guarantee that paging system operates for given number of pages backward and forward before it performs smart paging, stored page addition or removal.
        /// It prevents from sudden changes and high number of database calls when user navigates action back and forth on concrete position.
        /// </summary>
        public int PagesHistorySize
        {
            get { return _pages.HistorySize; }
            set { _pages.HistorySize = value; }
        }

        /// <summary>
        /// Gets or sets the horizon paging depth. It is the number of pages one should see around the current page. 
        /// It works by automatically retrieving additional neighborhood pages when retrieving new page.
        /// Note that historical pages are removed only when the actual number of pages overflow the history size.
        /// </summary>
        /// <value>The radius - 1 is how many pages current page is from left and right border. 1 is current only, including 
        /// it's left and right side is 3, and so on...
        /// The horizon size itself is determined as 2 * radius - 1.</value>
        public int HorizonRadius
        {
            get { return _pageSelector.Radius; }
            set { _pageSelector.Radius = value; }
        }

        /// <summary>
        /// Moves to next page in data collection.
        /// </summary>
        /// <returns><value>True</value> if current instance was successfully moved to next page; otherwise <value>false</value>.</returns>
        public bool MoveNext()
        {
            // With no entries PagesCount is 0, so Position is clamped to 0 and this returns false.
            if ((_pageSelector.Position + 1) >= PagesCount)
            {
                _pageSelector.Position = PagesCount - 1;
                return false;
            }
            _pageSelector.Position += 1;
            return true;
        }

        /// <summary>
        /// Moves to previous page in data collection.
        /// </summary>
        /// <returns><value>True</value> if current instance was successfully moved to previous page; otherwise <value>false</value>.</returns>
        public bool MovePrevious()
        {
            if((_pageSelector.Position - 1) < 0)
            {
                _pageSelector.Position = 0;
                return false;
            }
            _pageSelector.Position -= 1;
            return true;
        }

        /// <summary>
        /// Moves to first page in data collection, in its current sorting.
        /// </summary>
        public void MoveFirst()
        {
            _pageSelector.Position = 0;
        }

        /// <summary>
        /// Moves to last page in data collection, in its current sorting.
        /// </summary>
        public void MoveLast()
        {
            _pageSelector.Position = PagesCount - 1;
        }

        /// <summary>
        /// Moves to page at the specified index.
        /// </summary>
        /// <param name="pageIndex">index of the page to be moved.</param>
        public void Move(int pageIndex)
        {
            // When the collection is empty the upper bound is -1, so every index is rejected.
            ArgumentValidator.IsInRangeInclusive("pageIndex", pageIndex, 0, PagesCount - 1);
            _pageSelector.Position = pageIndex;
        }

        #endregion

        #region IEnumerable<TDataObject> Members

        /// <summary>
        /// Gets the enumerator for the current data page.
        /// </summary>
        /// <returns>the enumerator object</returns>
        public IEnumerator<TDataObject> GetEnumerator()
        {
            // A missing active page triggers one batch load of the whole horizon; if the page is
            // still absent afterwards (for example on an empty result), an empty enumerator is
            // returned instead of null.
            Page<TDataObject> result = _pages.GetActivePage(_pageSelector);
            if (result == null)
            {
                LoadOrUpdateHorizonPages();
                result = _pages.GetActivePage(_pageSelector);
                if (result == null)
                    return Enumerable.Empty<TDataObject>().GetEnumerator();
            }
            return result.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Returns the enumerator for generic <code>IEnumerable</code> interface.
        /// </summary>
        /// <returns>the enumerator object</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        private void LoadOrUpdateHorizonPages()
        {
            // Loaded pages come first in the union, so for a duplicate index the freshly loaded
            // instance takes precedence over the cached one.
            var addedPages = LoadMissingPages();
            var resultPages = MergeWithExistingPages(addedPages);

            // Every page in the horizon is passed in, so all of them are protected from eviction
            // in this round.
            _pages.AddOrUpdate(resultPages);
        }

        /// <summary>
        /// Note: The method isn't really thread-safe.
        /// </summary>
        private IEnumerable<Page<TDataObject>> MergeWithExistingPages(IEnumerable<Page<TDataObject>> loadedPages)
        {
            var existingPages = _pages.GetHorizonPages(_pageSelector);

            // Union deduplicates by reference equality unless Page overrides equality, so it does
            // not remove duplicates by index.
            var resultPages = loadedPages.Union(existingPages);
            return resultPages;
        }

        private IEnumerable<Page<TDataObject>> LoadMissingPages()
        {
            var pagesToLoad = _pages.GetMissingPages(_pageSelector).ToList();
            if (!pagesToLoad.Any())
                return Enumerable.Empty<Page<TDataObject>>();

            // A single contiguous range is fetched from the lowest to the highest missing index.
            // With pages 2 and 5 missing, pages 2 to 5 are loaded, and cached pages 3 and 4 are
            // reloaded too.
            int minPageIndex = pagesToLoad.Min();
            int pagesCount = pagesToLoad.Max() - minPageIndex + 1;
            return LoadPagesFromDatabase(minPageIndex, pagesCount);
        }

        

        /// <summary>
        /// Loads page from underlying base collection, according to object with details present in current instance.
        /// </summary>
        /// <returns>The newly loaded page.</returns>
        /// <remarks>
        /// Note: This method doesn't keep any internal members up-to-date such as _entriesCount.
        /// </remarks>
        private IEnumerable<Page<TDataObject>> LoadPagesFromDatabase(int startPage, int count)
        {
            // Page 3 with a size of 20 gives index 60; 2 pages give a size of 40.
            int index = startPage * PageSize;
            int size = count * PageSize;
            var databaseResult = RepositoryAccess.SelectObjectsPage((ObjectDescriptorPacket)_baseCollection.GetObjectType(), _baseCollection.SelectionSettings, _order, DbDataLoadingType, index, size);
            // A changed total count means the stored data shifted, so every cached page is dropped
            // and the new count is adopted. The pages loaded in this call are still returned and
            // added afterwards.
            if (databaseResult.TotalObjectCount != _entriesCount)
                RecoverFromCollectionChange(databaseResult);

            var dataObjects = RawDataToObjects(databaseResult.Data);

            return CreatePages(dataObjects, startPage);
        }

        private IEnumerable<TDataObject> RawDataToObjects(IEnumerable<System.Collections.ArrayList> objectsRawData)
        {
            var result = new List<TDataObject>();

            foreach (var rawData in objectsRawData)
            {
                var dataObject = _baseCollection.CreateMember(rawData, DbDataLoadingType);

                // Rows that CreateMember rejects are skipped, so a page can hold fewer than
                // PageSize objects and later objects move into earlier pages.
                if (dataObject == null)
                    continue;

                result.Add(dataObject);
            }

            return result;
        }

        private IEnumerable<Page<TDataObject>> CreatePages(IEnumerable<TDataObject> dataObjects, int pageIndexOffset)
        {
            var resultPages = new List<Page<TDataObject>>();

            int i = pageIndexOffset;
            foreach (var dataObjectPage in SplitAccordingToPageSize(dataObjects))
            {
                var page = new Page<TDataObject>(i, dataObjectPage);
                resultPages.Add(page);
                i++;
            }

            return resultPages;
        }

        private IEnumerable<IEnumerable<TDataObject>> SplitAccordingToPageSize(IEnumerable<TDataObject> source)
        {
            // The source is re-enumerated for each page, which is quadratic in length but
            // acceptable for the few pages in a horizon. It must be a materialized list for
            // repeated enumeration to give consistent results.
            for (int i = 0; source.Skip(i).Any(); i += PageSize)
                yield return source.Skip(i).Take(PageSize);
        }

        private void RecoverFromCollectionChange(PagedSelectionResult databaseResult)
        {
            _pages.Clear();
            _entriesCount = databaseResult.TotalObjectCount;
        }

        private int GetNumberOfPages()
        {
            var result = RepositoryAccess.SelectObjectsPage((ObjectDescriptorPacket)_baseCollection.GetObjectType(), _baseCollection.SelectionSettings, _order, DbDataLoadingType, 0, 0);
            return result.TotalObjectCount;
        }

        private double ComputePageRate(Page<TDataObject> page)
        {
            // The rate is 1 for the current page, 0.5 for a distance of 1, 0.25 for a distance of
            // 3; lower rates are evicted first.
            return 1.0 / (Math.Abs(CurrentPageIndex - page.Index) + 1);
        }

        private IRepositoryAccess RepositoryAccess
        {
            get { return _baseCollection.Repository.Data; }
        }
    }
}
