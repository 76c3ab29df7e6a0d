namespace ZalneZa.Repository.Connector
{
	/// <summary>
	/// This indicates which flavor of building of lazy loaded item collection should be built when we construct
	/// an object that holds a collection of objects that can be lazy loaded.
	/// </summary>
	public enum LazyLoadType
	{
		/// <summary>
		/// Only items whose assocaited property indicates that they are not lazy should be loaded.
		/// </summary>
		NotLazyOnly,
		/// <summary>
		/// Only items whose associated property indicates that they are lazy should be loaded.
		/// </summary>
		LazyOnly,
		/// <summary>
		/// Load all items, whether they are lazy or not
		/// </summary>
		Both
	}
}
