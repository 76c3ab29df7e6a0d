/*
 * Read-only view of one stored version of a registered role permission. It exposes the two ids the
 * permission links: its repository role permission and its registered application.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a version of <see cref="RegisterredRolePermission"/>.
	/// </summary>
	public class RegisterredRolePermissionHistory : HistoryBase
	{
		internal RegisterredRolePermissionHistory(DataObjectBase parent) : base(parent)
		{
		}
		
		public ObjectId IDRepositoryRolePermission
		{
			get
			{
				OnAccess();
				// Reads through the RegisterredRolePermission descriptors, so a version's raw data
				// follows the live object's property layout.
				return RawData.GetValue<ObjectId>(ObjectDescriptors.RegisterredRolePermission.Properties.IDRepositoryRolePermission);
			}
		}
		
		public ObjectId IDRegisterredApplication
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.RegisterredRolePermission.Properties.IDRegisterredApplication);
			}
		}
	}
}
