/*
 * Holds the change history of a ModelRule, as returned by ModelRule.History, with the base
 * collection building each entry through CreateHistory.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a Collection of ModelRuleHistory history objects.
	/// </summary>
	public class ModelRuleHistories : HistoryCollectionBase<ModelRuleHistory>
	{
		#region Complex Type

		protected override ModelRuleHistory CreateHistory()
		{
            // The factory gets this collection's Repository and Parent, so every entry it builds
            // belongs to the same object and repository as the collection itself.
            return this.Repository.Factory.CreateModelRuleHistory(Repository, Parent);
		}
		#endregion
	}
}
