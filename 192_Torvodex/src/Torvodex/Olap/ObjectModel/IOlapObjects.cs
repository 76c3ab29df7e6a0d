/*
 * Refreshable, enumerable collection of OLAP objects, indexed by int position and by unique name.
 * T is constrained to IOlapObject.
 */
using System.Collections;
using System.Collections.Generic;

using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	public interface IOlapObjects<T> : IRefreshable, System.Collections.Generic.IEnumerable<T> where T:IOlapObject
	{
		int Count { get; }
		T this[int index] { get;}
		T this[string uniqueName] { get;}
	}
}
