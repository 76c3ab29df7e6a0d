/*
 * List over an OLAP alias and a settable hierarchy, with separate getters for the calculated
 * hierarchy and the calculated alias.
 */
using System.Collections.Generic;
using EltaNor.DatabaseObjectModel.Olap;

namespace Torvodex.Olap.ObjectModel
{
	public interface IOlapList : IList
	{
		IDatabaseAlias Alias { get; }
		IHierarchy Hierarchy { get; set; }
		IHierarchy GetCalcedHierarchy();
		IDatabaseAlias GetCalcedAlias();
	}
}
