/*
 * Enumerable output columns, counted and indexed both by int position and by unique name.
 */
using System.Collections;
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
	public interface IOutputColumns : IEnumerable<IOutputColumn>
	{
		int Count { get; }
		IOutputColumn this[int index] { get; }
		IOutputColumn this[string uniqueName] { get; }
	}
}
