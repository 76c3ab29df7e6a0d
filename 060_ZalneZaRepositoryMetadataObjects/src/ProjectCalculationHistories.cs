using System.Linq.Expressions;
using ZalneZa.Repository.Common;
using Common = ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;

using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Resources;

using T = ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// ProjectCalculationHistory objects collection
	/// </summary>
	public class ProjectCalculationHistories : HistoryCollectionBase<T.ProjectCalculationHistory>
	{
		#region Implementation

		/// <summary>
		/// Creates a single instance of the data object history
		/// </summary>
		protected override T.ProjectCalculationHistory CreateHistory()
		{
			// Each history entry is bound to the object that owns this collection, and that object
			// supplies the data source.
			return Repository.Factory.CreateProjectCalculationHistory(Repository, Parent);
		}

		#endregion
		
		#region Construction
		
		/// <summary>
		/// Public constructor - collection does not have a data owner object (root collection)
		/// </summary>
		public ProjectCalculationHistories () : base() {}
		
		#endregion
		
	}
}	
