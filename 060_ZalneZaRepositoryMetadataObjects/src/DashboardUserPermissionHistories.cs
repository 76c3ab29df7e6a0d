using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// <see cref="DashboardUserPermissionHistory" /> data history collection class.
	/// <para>
	/// Parent object: <see cref="DashboardUserPermission"/>.
	/// </para>
	/// </summary>

	public class DashboardUserPermissionHistories : HistoryCollectionBase<ZalneZa.Repository.Metadata.Objects.DashboardUserPermissionHistory>
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public DashboardUserPermissionHistories() : base() { }

		/// <summary>
		/// This is an internal method used by the framework to create a new member item for the history collection.
		/// </summary>
		protected override ZalneZa.Repository.Metadata.Objects.DashboardUserPermissionHistory CreateHistory()
		{
			// Each history record is bound to the same repository and parent permission as the
			// collection.
			return Repository.Factory.CreateDashboardUserPermissionHistory(Repository, Parent);
		}
    }
}


namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// <see cref="DashboardUserPermission" /> data history object class.
	/// </summary>
	
	[Serializable]
	
	public class DashboardUserPermissionHistory : HistoryBase
	{
#region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        internal DashboardUserPermissionHistory(DataObjectBase parent) : base(parent) { }

        #endregion // Constructors


#region Members/Data



        /// <summary>
        /// Gets the value of the IDFolderOrDashboard property as a <see cref="ObjectId"/> type.
        /// </summary>
		public ObjectId IDFolderOrDashboard
		{
			[System.Diagnostics.DebuggerStepThrough] 
			get
			{
				// OnAccess runs before every read so the underlying history data is available
				// before the raw value is fetched.
				OnAccess();
				return RawData.GetValue<ObjectId>(DashboardUserPermission.ObjectType.Properties.IDFolderOrDashboard);
			}
			
		}

        /// <summary>
        /// Gets the value of the IDAuthorizationObject property as a <see cref="ObjectId"/> type.
        /// </summary>
		public ObjectId IDAuthorizationObject
		{
			[System.Diagnostics.DebuggerStepThrough] 
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(DashboardUserPermission.ObjectType.Properties.IDAuthorizationObject);
			}
			
		}

        /// <summary>
        /// Gets the value of the IDPermission property as a <see cref="ObjectId"/> type.
        /// </summary>
		public ObjectId IDPermission
		{
			[System.Diagnostics.DebuggerStepThrough] 
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(DashboardUserPermission.ObjectType.Properties.IDPermission);
			}
			
		}



		#endregion
	}
}
