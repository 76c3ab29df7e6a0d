/*
 * A history entry for a role permission with read-only access to the recorded role id, permission
 * id and project-content fields. Each getter calls OnAccess and then reads RawData using the
 * matching property descriptor of ApplicationBookingStoreRolePermission.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Common.Security;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts;
	
	[global::System.CodeDom.Compiler.GeneratedCode("BI.Repository.Lib.Generator", "11.0.0.179")]
	public class ApplicationBookingStoreRolePermissionHistory : HistoryBase
	{
		#region Constructors

		internal ApplicationBookingStoreRolePermissionHistory(DataObjectBase parent)
			: base(parent)
		{
			
		}

		#endregion
		#region Properties

		/// <summary>
		/// Getters only, so recorded values here and below cannot be changed through this class.
		/// </summary>
		public ZalneZa.Common.ObjectId IDRole
		{
			get 
			{ 
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ApplicationBookingStoreRolePermission.Properties.IDRole);
			}
		}

		public ZalneZa.Common.ObjectId IDPermission
		{
			get 
			{ 
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ApplicationBookingStoreRolePermission.Properties.IDPermission);
			}
		}

		public ZalneZa.Common.ObjectId IDProjectContent
		{
			get 
			{ 
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ApplicationBookingStoreRolePermission.Properties.IDProjectContent);
			}
		}

		/// <summary>
		/// Read as a plain int, while IsProjectContentProtected below is read as a plain bool.
		/// </summary>
		public int ProjectContentState
		{
			get 
			{ 
				OnAccess();
				return RawData.GetValue<int>(ObjectDescriptors.ApplicationBookingStoreRolePermission.Properties.ProjectContentState);
			}
		}

		public bool IsProjectContentProtected
		{
			get 
			{ 
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.ApplicationBookingStoreRolePermission.Properties.IsProjectContentProtected);
			}
		}

		#endregion
	}
}
