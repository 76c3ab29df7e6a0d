/*
 * Gives read-only access to one recorded state of a preferred role. Each getter calls OnAccess and
 * then reads one ObjectId from RawData, keyed by the VisualFrameworkPreferredRole property
 * descriptors. The three ids match the parent, authorization-object and role links of the live
 * object.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Metadata.Objects.Serialization;
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Metadata.Exceptions;


#pragma warning disable 1591
#pragma warning disable 62008 // Interface property set on field

	public class VisualFrameworkPreferredRoleHistory : HistoryBase
	{
		/// <summary>
		/// The parent goes to HistoryBase unchanged; only code in this assembly can create
		/// instances.
		/// </summary>
		internal VisualFrameworkPreferredRoleHistory(DataObjectBase parent) : base(parent)
		{
		}
		/// <summary>
		/// Returns the raw parent id without resolving it to an object, so it is not checked
		/// against the live VisualFramework.
		/// </summary>
		public ZalneZa.Common.ObjectId IDProjectOrModel
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkPreferredRole.Properties.IDProjectOrModel);
			}
		}
		public ZalneZa.Common.ObjectId IDAuthorizationObject
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkPreferredRole.Properties.IDAuthorizationObject);
			}
		}
		public ZalneZa.Common.ObjectId IDRole
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkPreferredRole.Properties.IDRole);
			}
		}
#pragma warning restore 0108
#pragma warning restore 62008
#pragma warning restore 1591
	}
}
