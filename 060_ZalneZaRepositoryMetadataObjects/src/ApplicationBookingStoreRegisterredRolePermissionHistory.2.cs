/*
 * A history entry type for registered role permissions that adds no properties of its own; its
 * internal constructor only passes the parent to HistoryBase.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Common.Security;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts;
	
	public class ApplicationBookingStoreRegisterredRolePermissionHistory : HistoryBase
	{
		#region Constructors

		internal ApplicationBookingStoreRegisterredRolePermissionHistory(DataObjectBase parent)
			: base(parent)
		{
			
		}

		#endregion
	}
}
