/*
 * Holds one dashboard folder role permission record for bulk insertion, as a row in the base
 * class's Data slots. ID properties convert through DataConversion.ToObjectId, while the state and
 * protection properties unbox the stored value directly. Slots are found through the
 * DashboardFolderRolePermission descriptor's ordinal indexes, and two defaults are seeded by fixed
 * position. The record has no child collections.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
   using System;
   using System.Collections.Generic;
   using ZalneZa.Common;
   using ZalneZa.Common.Database.Common;
   using ZalneZa.Common.Security;
   using ZalneZa.Common.Validation;
   using ZalneZa.Repository.Common;
   using ZalneZa.Repository.Common.Metadata;
   using ZalneZa.Repository.Common.Metadata.Selection;
   using ZalneZa.Repository.Contracts.DataContracts;
   using ZalneZa.Repository.Contracts.DataContracts.Notifications;
   using ZalneZa.Repository.Metadata.Exceptions;
   using ZalneZa.Repository.Metadata.Objects.Bulk;
   

   /// <summary>
   /// Represents a data bulk of a Dashboard folder role permission object.
   /// </summary>
   public sealed class DashboardFolderRolePermissionBulkData : BulkDataBase
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="DashboardFolderRolePermissionBulkData"/> class.
      /// </summary>
      internal DashboardFolderRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(7, parentIndex, parentGetter)
      {
      }

      /// <summary>
      /// Despite its name, this property is kept under the descriptor property IDFolderOrDashboard.
      /// </summary>
      public ObjectId DashboardFolderID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardFolderRolePermission.Properties.IDFolderOrDashboard.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolderRolePermission.Properties.IDFolderOrDashboard.OrdinalIndex] = value;
         }
      }
      /// <summary>
      /// Despite its name, this property is kept under IDModelRole.
      /// </summary>
      public ObjectId DashboardCatalogRoleID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardFolderRolePermission.Properties.IDModelRole.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolderRolePermission.Properties.IDModelRole.OrdinalIndex] = value;
         }
      }
      public ObjectId PermissionID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardFolderRolePermission.Properties.IDPermission.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolderRolePermission.Properties.IDPermission.OrdinalIndex] = value;
         }
      }
      public ObjectId ProjectContentID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardFolderRolePermission.Properties.IDProjectContent.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolderRolePermission.Properties.IDProjectContent.OrdinalIndex] = value;
         }
      }
      /// <summary>
      /// The round trip works only through these accessors. The setter stores a boxed Int32 and the
      /// getter unboxes Int32 before the enum cast, so any other boxed type in the slot would
      /// throw.
      /// </summary>
      public ProjectContentState ProjectContentState
      {
         get
         {
            return (ProjectContentState)((Int32)Data[ObjectDescriptors.DashboardFolderRolePermission.Properties.ProjectContentState.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolderRolePermission.Properties.ProjectContentState.OrdinalIndex] = (Int32)value;
         }
      }
      /// <summary>
      /// Unboxing needs a boxed bool. A null slot throws NullReferenceException, and a value of
      /// another type throws InvalidCastException.
      /// </summary>
      public bool IsProjectContentProtected
      {
         get
         {
            return (bool)Data[ObjectDescriptors.DashboardFolderRolePermission.Properties.IsProjectContentProtected.OrdinalIndex];
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolderRolePermission.Properties.IsProjectContentProtected.OrdinalIndex] = value;
         }
      }
      internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.DashboardFolderRolePermission; } }

      /// <summary>
      /// Writes an Int32 zero to slot 5 and false to slot 6 by fixed position, matching the types
      /// the enum and bool getters unbox. Slot 6 is the highest index written, one below the 7
      /// passed to the base constructor.
      /// </summary>
      protected override void InitializeDefaultValues()
      {
         Data[5] = 0;
         Data[6] = false;
      }

      /// <summary>
      /// The record has no child collections, so dataList receives nothing from it.
      /// </summary>
      protected override void PrepareChildData(List<TypedObjectData> dataList)
      {
      }
   }
}
