using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Common.Validation;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region ModelingModelRoleAuthorizationObjectHistories class

	/// <summary>
	/// History collection for ModelingModelRoleAuthorizationObject.
	/// </summary>
	public class ModelingModelRoleAuthorizationObjectHistories : HistoryCollectionBase<ModelingModelRoleAuthorizationObjectHistory>
	{
		/// <summary>
		/// Default initialization constructor for ModelingModelRoleAuthorizationObjectHistories.
		/// </summary>
		public ModelingModelRoleAuthorizationObjectHistories()
		{
		}

		/// <summary>
		/// Creates a history entry for the parent object.
		/// </summary>
		/// <returns>New history entry.</returns>
		protected override ModelingModelRoleAuthorizationObjectHistory CreateHistory()
		{
			// Each entry is created for the collection's Parent, so every history row belongs to
			// that one object.
			return this.Repository.Factory.CreateModelingModelRoleAuthorizationObjectHistory(this.Repository, Parent);
		}
	}
	#endregion
}
