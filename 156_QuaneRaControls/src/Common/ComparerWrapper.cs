using System.Collections;
using System.Collections.Generic;

namespace QuaneRaControls.Common
{
	/// <summary>
	/// Lets a typed comparer sort a non-generic collection (the counterpart of GenericComparerWrapper).
	/// </summary>
	internal class ComparerWrapper<T> : IComparer
	{
		private readonly IComparer<T> _comparer;

		public ComparerWrapper(IComparer<T> comparer)
		{
			_comparer = comparer;
		}

		public int Compare(object x, object y)
		{
			return _comparer.Compare((T)x, (T)y);
		}
	}
}
