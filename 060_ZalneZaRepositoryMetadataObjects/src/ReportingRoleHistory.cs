using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using System.Linq;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.Metadata.Objects
{   
	#region HistoryMethods  

	/// <summary>
	/// History collection for ReportingRole whose items are created through the repository factory
	/// for the owning parent.
	/// </summary>
	public class ReportingRoleHistories : HistoryCollectionBase<ReportingRoleHistory>
	{
		protected override ReportingRoleHistory CreateHistory()
		{
			// Each history item is created for the current Parent, so it reflects that parent's
			// last saved state.
			return Repository.Factory.CreateReportingRoleHistory(Repository, Parent);
		}
	}
	#endregion
	#region LegacyCode
    /*
     * Legacy Code Section
     * The following code is written as legacy code to be backward compatible with 
     * Models SDK and should not be removed or modified.
     */
	/// <summary>
	/// Holds the information about the  plugin's current state of <see cref="ReportingRole" />.
	/// </summary>
	/// <remarks>
	/// In case of a plugin action it is possible to obtain the information about the plugin's current state of an Connection. This method provides a way to find out, what object is previously saved by comparation with the next saving operation.
    /// In case of a model, this instance is <c>null</c>.
    /// </remarks>
	public class ReportingRoleHistory : HistoryBase
	{
		internal ReportingRoleHistory(DataObjectBase parent) : base(parent) 
		{ }

		/// <summary>
		/// Gets the value that corresponds to the  property of <see cref="ReportingRole"/>.
		/// </summary>
		/// <value>
		/// The ID of the <see cref="ProjectOrModel"/> containing the role.
		/// </value>
		public ZalneZa.Common.ObjectId IDProjectOrModel { get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRole.Properties.IDProjectOrModel); } }

		/// <summary>
		/// Gets the value that corresponds to the  property of <see cref="ReportingRole"/>.
		/// </summary>
		/// <value>
		/// The name of the <see cref="ReportingRole"/>.
		/// </value>
		public string Name { get { OnAccess(); return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRole.Properties.Name); } }

		/// <summary>
		/// Gets the value that corresponds to the  property of <see cref="ReportingRole"/>.
		/// </summary>
		/// <value>
		/// The description of the <see cref="ReportingRole"/>.
		/// </value>
		public string Description { get { OnAccess(); return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRole.Properties.Description); } }

		/// <summary>
		/// Gets the value that corresponds to the  property of <see cref="ReportingRole"/>.
		/// </summary>
		/// <value>
		/// The position of the <see cref="ReportingRole"/> in the order of the  <see cref="ReportingRoles"/> collection.
		/// </value>
		public double? ChildOrder { get { OnAccess(); return RawData.GetValue<double?>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRole.Properties.ChildOrder); } }

		/// <summary>
		/// Gets the value that corresponds to the  property of <see cref="ProjectContentObject"/>.
		/// </summary>
		/// <value>
		/// The unique identifier of the project content from repository.
		/// </value>
		public ZalneZa.Common.ObjectId IDProjectContent { get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRole.Properties.IDProjectContent); } }

		/// <summary>
		/// Gets the value that corresponds to the  property of <see cref="ProjectContentObject"/>.
		/// </summary>
		/// <value>
		/// The state of project content: its origin and how it behaves in some scenarios.
		/// </value>
		public int ProjectContentState { get { OnAccess(); return RawData.GetValue<int>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRole.Properties.ProjectContentState); } }

		/// <summary>
		/// Gets the value that corresponds to the  property of <see cref="ProjectContentObject"/>.
		/// </summary>
		/// <value>
		/// <c>true</c> if the protection should be enabled on the repository level and <c>false</c> otherwise.
		/// </value>
		public bool IsProjectContentProtected { get { OnAccess(); return RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRole.Properties.IsProjectContentProtected); } }
	}
	#endregion
}
