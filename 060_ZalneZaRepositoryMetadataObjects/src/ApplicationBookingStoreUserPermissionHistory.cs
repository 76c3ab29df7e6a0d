using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// ApplicationBookingStoreUserPermissionHistory object.
	/// </summary>	
	public class ApplicationBookingStoreUserPermissionHistory : HistoryBase
	{		
		/// <summary>
		/// Every version is bound to its parent object and reads its values from this version's raw
		/// data.
		/// </summary>
		internal ApplicationBookingStoreUserPermissionHistory (DataObjectBase parent) : base(parent)
		{
		}

		#region Object Properties

		/// <summary>
		/// Gets the value of IDPermission property of the object from this particular version.		
		/// </summary>
		public ObjectId IDPermission { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStoreUserPermission.Properties.IDPermission); } }

		/// <summary>
		/// Gets the value of IDAuthorizationObject property of the object from this particular version.		
		/// </summary>
		public ObjectId IDAuthorizationObject { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStoreUserPermission.Properties.IDAuthorizationObject); } }

		/// <summary>
		/// Gets the value of IDProjectOrModel property of the object from this particular version.		
		/// </summary>
		public ObjectId IDProjectOrModel { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStoreUserPermission.Properties.IDProjectOrModel); } }
		#endregion		
	}
}
