/*
 * Serves as the history list type returned by SsoPropertyDefinitionSet.History; its only member,
 * the CreateHistory override, hands the base history collection new
 * SsoPropertyDefinitionSetHistory entries made by the repository factory for the collection's
 * Parent object.
 */
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class SsoPropertyDefinitionSetHistories : HistoryCollectionBase<SsoPropertyDefinitionSetHistory>
	{
		protected override SsoPropertyDefinitionSetHistory CreateHistory()
		{
			return this.Repository.Factory.CreateSsoPropertyDefinitionSetHistory(Repository, Parent);
		}
	}
}
