/*
 * Holds dimensions keyed by unique name. Enumerating through either interface yields the dimension
 * values, not key-value pairs, and the interface indexer looks them up with Get.
 */
using System.Collections.Generic;
using EltaNor.Common.Extenders;

namespace EltaNor.DatabaseObjectModel.Olap
{
	internal class Dimensions : Dictionary<string, Dimension>, IDimensions
	{
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return Values.GetEnumerator();
		}

		IEnumerator<IDimension> IEnumerable<IDimension>.GetEnumerator()
		{
			return Values.GetEnumerator();
		}

		public IDimension this[string uniqueName]
		{
			get { return this.Get(uniqueName); }
		}
	}
}
