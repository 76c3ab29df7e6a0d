using System;
using System.Collections.Generic;

namespace Ixritra.PM.Collections.Generic
{
	/// <summary>
	/// Orders values the other way round from their default comparer, so that a sorted
	/// collection yields its largest keys first.
	/// </summary>
	public class ReverseComparer<T> : IComparer<T>
	{
		public int Compare(T object1, T object2)
		{
			return Comparer<T>.Default.Compare(object2, object1);
		}
	}
}
