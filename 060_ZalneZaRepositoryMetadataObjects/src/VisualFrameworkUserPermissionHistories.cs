#region Using directives

using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// A strong type collection class that stores objects of type VisualFrameworkUserPermissionHistory.
	/// </summary>	
	public class VisualFrameworkUserPermissionHistories : HistoryCollectionBase<VisualFrameworkUserPermissionHistory>
	{
		/// <summary>
		/// Creates a new VisualFrameworkUserPermissionHistory instance.
		/// </summary>
		/// <returns>Created VisualFrameworkUserPermissionHistory.</returns>
		protected override VisualFrameworkUserPermissionHistory CreateHistory()
		{
			// Each history version is created for the same parent permission that owns this
			// collection.
			return Repository.Factory.CreateVisualFrameworkUserPermissionHistory(Repository, Parent);
		}

		/// <summary>
		/// Creates a VisualFrameworkUserPermissionHistories instance from the core repository.
		/// </summary>
		public VisualFrameworkUserPermissionHistories()
		{
		}
	}
}
