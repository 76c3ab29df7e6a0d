using System.Collections.Generic;

using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using QuaneRa.Executor.ListObjectModel;

namespace QuaneRa.Executor
{
	/// <summary>
	/// Entry points for evaluating a list model against a data source within a caller-supplied
	/// context.
	/// </summary>
	public interface IListExecutor
    {
        IMemberDataReader Calculate(ListModel list, CalculationParameters parameters, IContextObject context);

        IMemberDataReader GetDefaultMember(ListModel list, IContextObject context);

        /// <summary>
        /// Tests one member unique name against the list.
        /// </summary>
        bool ValidateMember(ListModel list, string memberUniqueName, IContextObject context);

        /// <summary>
        /// Returns a list of strings derived from the members passed in.
        /// </summary>
        List<string> ValidateMembers(ListModel list, List<string> validatedMembers, IContextObject context);

        /// <summary>
        /// Returns drill-path strings computed from the parameters.
        /// </summary>
        List<string> FixDrillPath(ListModel list, FixDrillPathParameters parameters, IContextObject context);

        string GetAttributeForUniqueName(ListModel list, IContextObject context, string uniqueName, string attributeName);

        /// <summary>
        /// Gets an expanded member unique name
        /// </summary>
        List<string> GetExpandAllDrillPath(ListModel list, string expandedMember, IContextObject context);

        /// <summary>
        /// Gets and MDX statement describing the list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="onlyStructureSelection">this params defines if only structure of the list is used, or may file used too</param>
        /// <returns></returns>
        string GetMDXForList(ListModel list, bool onlyStructureSelection);
    }
}
