using System.Collections;
using System.Collections.Specialized;
using EltaNor.ViewExecutor.ViewObjectModel;
using EltaNor.DatabaseObjectModel.Olap;

namespace EltaNor.ViewExecutor
{
	/// <summary>
	/// Contract for running a view against an OLAP database, either for a data set or for query
	/// text.
	/// </summary>
	public interface IViewExecutor
	{

		/// <summary>
		/// Apply the view on a database object and return the resulting data set.
		/// </summary>

		DatabaseObjectModel.Olap.IDataSet Execute(View view, IOlapDatabase database, bool withAggregations, bool hasCalculationsOnRows, bool hasCalculationsOnColumns);
		/// <summary>
		/// Produces the query text for the view rather than running it.
		/// </summary>
		string Transform(View view, IOlapDatabase database, bool hasCalculationsOnRows, bool hasCalculationsOnColumns);
		void TransformToArray(View view, IOlapDatabase database, out ArrayList array);

		/// <returns>A list of all members that couldn't be found.</returns>
		StringCollection GetRidOfInvalidMemberUniqueNamesFromView(ref View view, IOlapDatabase database);
	}
}
