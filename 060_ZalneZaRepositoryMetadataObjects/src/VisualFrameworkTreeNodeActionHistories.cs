/*
 * A history collection for a tree node action. Each entry it produces is created through
 * Repository.Factory for the repository and parent object that the base collection holds.
 */
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using DataCollectionType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType;
using DataReturnCollectionType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkTreeNodeActionHistories : HistoryCollectionBase<VisualFrameworkTreeNodeActionHistory>
	{
		/// <summary>
		/// Called by the base collection whenever it needs a new entry; the factory receives
		/// Repository and Parent.
		/// </summary>
		protected override VisualFrameworkTreeNodeActionHistory CreateHistory ()
		{
			return Repository.Factory.CreateVisualFrameworkTreeNodeActionHistory(Repository, Parent);
		}
	}
}
