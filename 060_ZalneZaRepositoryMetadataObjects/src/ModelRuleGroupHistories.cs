/*
 * Holds the history records of a ModelRuleGroup, as returned by its History property, with the
 * base collection building entries through CreateHistory.
 */
#region Using Directives

using System;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a Collection of ModelRuleGroupHistory history objects.
	/// </summary>
	public class ModelRuleGroupHistories : HistoryCollectionBase<ModelRuleGroupHistory>
	{
		#region Complex Type

		protected override ModelRuleGroupHistory CreateHistory()
		{
            // Each entry is made by the repository factory from this collection's repository and
            // parent.
            return this.Repository.Factory.CreateModelRuleGroupHistory(Repository, Parent);
		}
		#endregion
	}
}
