using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects.View
{
	/// <summary>
	/// Provides access to some data collection common view creation functionallity.
	/// </summary>
	/// <typeparam name="TDataCollection">Data collection of specific type</typeparam>
	/// <typeparam name="TDataObject">Data object of specific type</typeparam>
	public class CollectionViewFactory<TDataCollection, TDataObject> where TDataCollection : DataCollectionBase<TDataObject> where TDataObject : DataObjectBase
	{
		/// <summary>
		/// Horizon radius used by the overloads that take no radius.
		/// </summary>
		private const int DefaultHorizonRadius = 3;

		/// <summary>
		/// Gets Collection.
		/// </summary>
		protected TDataCollection Collection { get; private set; }

		#region constructors

		internal CollectionViewFactory() {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CollectionViewFactory{TDataCollection, TDataObject}"/> class.
		/// </summary>
		internal CollectionViewFactory(TDataCollection collection)
		{
			Collection = collection;
		}

		#endregion
		
		#region methods

		/// <summary>
		/// Creates paged view based on specified collection.
		/// </summary>
		/// <param name="pageSize">Page size.</param>
        /// <param name="orderProperty">The order property.</param>
		/// <returns>Paged view.</returns>
        public IPagedCollectionView<TDataObject> CreatePagedView(int pageSize, PropertyDescriptor orderProperty)
		{
			// Defaults are a horizon radius of 3, no pages history and ascending order, for
			// example CreatePagedView(20, p) behaves like CreatePagedView(20, 3, 0, p, true).
			return CreatePagedView(pageSize, DefaultHorizonRadius, 0, orderProperty);
		}


        /// <summary>
        /// Creates paged view based on specified collection.
        /// </summary>
        /// <param name="pageSize">Page size.</param>
        /// <param name="orderProperty">The order property.</param>
        /// <param name="ascending">The ascending.</param>
        /// <returns>
        /// Paged view.
        /// </returns>
        public IPagedCollectionView<TDataObject> CreatePagedView(int pageSize, PropertyDescriptor orderProperty, bool ascending)
		{
			return CreatePagedView(pageSize, DefaultHorizonRadius, 0, orderProperty, ascending);
		}


        /// <summary>
        /// Creates paged view based on specified collection.
        /// </summary>
        /// <param name="pageSize">Page size.</param>
        /// <param name="horizonRadius">Horizon radius.</param>
        /// <param name="orderProperty">The order property.</param>
        /// <returns>
        /// Paged view.
        /// </returns>
        public IPagedCollectionView<TDataObject> CreatePagedView(int pageSize, int horizonRadius, PropertyDescriptor orderProperty)
		{
			return CreatePagedView(pageSize, horizonRadius, 0, orderProperty);
		}


        /// <summary>
        /// Creates paged view based on specified collection.
        /// </summary>
        /// <param name="pageSize">Page size.</param>
        /// <param name="horizonRadius">Horizon radius.</param>
        /// <param name="orderProperty">The order property.</param>
        /// <param name="ascending">The ascending.</param>
        /// <returns>
        /// Paged view.
        /// </returns>
        public IPagedCollectionView<TDataObject> CreatePagedView(int pageSize, int horizonRadius, PropertyDescriptor orderProperty, bool ascending)
		{
			return CreatePagedView(pageSize, horizonRadius, 0, orderProperty, ascending);
		}


        /// <summary>
        /// Creates paged view based on specified collection.
        /// </summary>
        /// <param name="pageSize">Page size.</param>
        /// <param name="horizonRadius">Horizon radius.</param>
        /// <param name="pagesHistorySize">Pages history size.</param>
        /// <param name="orderProperty">The order property.</param>
        /// <returns>
        /// Paged view.
        /// </returns>
        public IPagedCollectionView<TDataObject> CreatePagedView(int pageSize, int horizonRadius, int pagesHistorySize, PropertyDescriptor orderProperty)
		{
			// When no direction is given, the order is ascending.
			return CreatePagedView(pageSize, horizonRadius, pagesHistorySize, orderProperty, true);
		}

		/// <summary>
		/// Creates paged view based on specified collection.
		/// </summary>
		/// <param name="pageSize">Page size.</param>
		/// <param name="horizonRadius">Horizon radius.</param>
		/// <param name="pagesHistorySize">Pages history size.</param>
		/// <param name="orderProperty">The order property.</param>
		/// <param name="ascending">The ascending.</param>
		/// <returns>
		/// Paged view.
		/// </returns>
		public IPagedCollectionView<TDataObject> CreatePagedView(int pageSize, int horizonRadius, int pagesHistorySize, PropertyDescriptor orderProperty, bool ascending)
		{
			// All overloads end up here, so these checks cover every CreatePagedView call. Page
			// size and horizon radius must be at least 1, pages history may be 0, and an order
			// property is always required.
			ArgumentValidator.IsGreaterThan("pageSize", pageSize, 0);
			ArgumentValidator.IsGreaterThan("horizonRadius", horizonRadius, 0);
			ArgumentValidator.IsGreaterThanOrEqual("pagesHistorySize", pagesHistorySize, 0);
			ArgumentValidator.IsNotNull("orderProperty", orderProperty);

			// The view wraps the live Collection instead of a copy, and the radius and history are
			// set after construction.
			return new PagedCollectionView<TDataObject>(Collection, pageSize, orderProperty, ascending)
			{
				HorizonRadius = horizonRadius,
				PagesHistorySize = pagesHistorySize
			};
		}
		#endregion
	}
}
