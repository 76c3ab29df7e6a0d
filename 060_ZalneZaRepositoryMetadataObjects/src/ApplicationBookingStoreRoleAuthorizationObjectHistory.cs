/*
 * A read-only history entry for a role-authorization link, exposing its role id and
 * authorization-object id. Each getter calls OnAccess first and then reads RawData by the property
 * descriptor of the live object type.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Common.Security;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts;
	
	[global::System.CodeDom.Compiler.GeneratedCode("BI.Repository.Lib.Generator", "11.0.0.179")]
	public class ApplicationBookingStoreRoleAuthorizationObjectHistory : HistoryBase
	{
		#region Constructors

		internal ApplicationBookingStoreRoleAuthorizationObjectHistory(DataObjectBase parent)
			: base(parent)
		{
			
		}

		#endregion
		#region Properties

		/// <summary>
		/// Getter only, so recorded values cannot be changed through this class; the value is typed
		/// by RawData.GetValue as ObjectId.
		/// </summary>
		public ZalneZa.Common.ObjectId IDRole
		{
			get 
			{ 
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ApplicationBookingStoreRoleAuthorizationObject.Properties.IDRole);
			}
		}

		public ZalneZa.Common.ObjectId IDAuthorizationObject
		{
			get 
			{ 
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ApplicationBookingStoreRoleAuthorizationObject.Properties.IDAuthorizationObject);
			}
		}

		#endregion
	}
}
