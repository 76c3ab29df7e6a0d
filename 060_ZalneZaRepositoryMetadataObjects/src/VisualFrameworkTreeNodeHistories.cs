/*
 * A history collection for a tree node. Each entry it produces is created through
 * Repository.Factory from the repository and parent object that the base collection holds.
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
	public class VisualFrameworkTreeNodeHistories : HistoryCollectionBase<VisualFrameworkTreeNodeHistory>
	{
		/// <summary>
		/// Called by the base collection to build each entry; the factory receives Repository and
		/// Parent.
		/// </summary>
		protected override VisualFrameworkTreeNodeHistory CreateHistory ()
		{
			return Repository.Factory.CreateVisualFrameworkTreeNodeHistory(Repository, Parent);
		}
	}
}
