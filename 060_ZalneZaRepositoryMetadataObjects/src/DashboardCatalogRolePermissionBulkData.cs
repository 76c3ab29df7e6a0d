using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
		/// <summary>
		/// Role-permission record with six field slots, and one lazily created collection of
		/// permission links for applications.
		/// </summary>
		public sealed class DashboardCatalogRolePermissionBulkData : BulkDataBase
		{
			#region Fields
			private DashboardCatalogRegisterredRolePermissionBulk _bulkDashboardCatalogRegisterredRolePermission;
			#endregion

			#region ctors

			/// <summary>
			/// Six field slots, so the indices in DashboardCatalogRolePermission.Properties must
			/// stay below 6.
			/// </summary>
			internal DashboardCatalogRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter)
				: base(6, parentIndex, parentGetter)
			{
			}

			#endregion

			#region Public properties:
            #region n:m Children:

           		/// <summary>
			/// Gets the ID of the Dashboard Catalog Role.
			/// </summary>
			/// <value>
			/// The ID of the Dashboard Catalog Role.
			/// </value>
			public ObjectId DashboardCatalogRoleID
			{
				get { return DataConversion.ToObjectId(Data[DashboardCatalogRolePermission.ObjectType.Properties.IDRole.OrdinalIndex]); }
				set { Data[DashboardCatalogRolePermission.ObjectType.Properties.IDRole.OrdinalIndex] = value; }
			}
           		/// <summary>
			/// Gets the ID of the Permission.
			/// </summary>
			/// <value>
			/// The ID of the Permission.
			/// </value>
			public ObjectId PermissionID
			{
				get { return DataConversion.ToObjectId(Data[DashboardCatalogRolePermission.ObjectType.Properties.IDPermission.OrdinalIndex]); }
				set { Data[DashboardCatalogRolePermission.ObjectType.Properties.IDPermission.OrdinalIndex] = value; }
			}
           		/// <summary>
			/// Gets the project content ID.
			/// </summary>
			/// <value>
			/// The project content ID.
			/// </value>
			public ObjectId ProjectContentID
			{
				get { return DataConversion.ToObjectId(Data[DashboardCatalogRolePermission.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
				set { Data[DashboardCatalogRolePermission.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
			}
           		/// <summary>
			/// Gets the state of the project content.
			/// </summary>
			/// <value>
			/// The state of the project content.
			/// </value>
			public ProjectContentState ProjectContentState
			{
				// The slot stores an int, so the cast back to the enum unboxes it directly.
				get { return (ProjectContentState)Data[DashboardCatalogRolePermission.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
				set { Data[DashboardCatalogRolePermission.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
			}
           		/// <summary>
			/// if set to <c>true</c> [is project content protected].
			/// </summary>
			/// <value>
			/// <c>true</c> if [is project content protected]; otherwise, <c>false</c>.
			/// </value>
			public bool IsProjectContentProtected
			{
				get { return (bool)Data[DashboardCatalogRolePermission.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
				set { Data[DashboardCatalogRolePermission.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
			}
           #endregion
			#endregion

			#region BulkDataBase overrides

			internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.DashboardCatalogRolePermission; } }


			/// <summary>
			/// Slots 4 and 5 hold the state int and the protected flag. Without these values the
			/// getters' unboxing casts would throw.
			/// </summary>
			protected override void InitializeDefaultValues()
			{
				Data[4] = 0;
				Data[5] = false;
			}

			/// <summary>
			/// The child collection is null if it was never accessed, and then nothing is appended.
			/// </summary>
			protected override void PrepareChildData(List<TypedObjectData> dataList)
			{
				if (_bulkDashboardCatalogRegisterredRolePermission != null)
				{
				   _bulkDashboardCatalogRegisterredRolePermission.PrepareBulkExecution(dataList);
				}
			}
			#endregion


			#region Collection of DashboardCatalogRegisterredRolePermission

			/// <summary>
			/// Gets the bulk collection of DashboardCatalogRegisterredRolePermission.
			/// </summary>
			public DashboardCatalogRegisterredRolePermissionBulk DashboardCatalogRegisterredRolePermissionBulk
			{
				get
				{
					// Links take this permission's Id in their slot 1. The Id is read each time
					// the lambda is called.
					return _bulkDashboardCatalogRegisterredRolePermission ?? (_bulkDashboardCatalogRegisterredRolePermission = new DashboardCatalogRegisterredRolePermissionBulk(1, () => Id));
				}
			}

			#endregion


		}
}
