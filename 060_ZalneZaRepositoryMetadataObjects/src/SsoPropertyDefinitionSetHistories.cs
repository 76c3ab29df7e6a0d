using ZalneZa.Common;
using ZalneZa.Common.Application.Entities;
using ZalneZa.Common.Data.Access;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataAccess;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.DataOperations;
using ZalneZa.Repository.Metadata.Objects.DataOperations.SelectOperation;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Utils.Linq;
using ZalneZa.Repository.Resources.Resource.Enumerators;
using ZalneZa.Repository.Metadata.Objects.DataOperations.SelectOperation.Filters;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Packing;
using ZalneZa.Common.Validation.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// History entries of one SsoPropertyDefinitionSet, each created through the repository factory
	/// with the set as its parent.
	/// </summary>
	public class SsoPropertyDefinitionSetHistories : HistoryCollectionBase<SsoPropertyDefinitionSetHistory>
	{
		protected override SsoPropertyDefinitionSetHistory CreateHistory()
		{
			// Parent is the owning set, so each entry reads that set's historical values.
			return this.Repository.Factory.CreateSsoPropertyDefinitionSetHistory(Repository, Parent);
		}
	}
}
