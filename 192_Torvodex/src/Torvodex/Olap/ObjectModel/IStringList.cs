/*
 * List backed by a string hierarchy, with a separate calculated-hierarchy getter.
 */
using EltaNor.DatabaseObjectModel.Olap;

namespace Torvodex.Olap.ObjectModel
{
	public interface IStringList : IList
	{
		IStringHierarchy Hierarchy { get; set; }
		IStringHierarchy GetCalculatedHierarchy();
	}
}
