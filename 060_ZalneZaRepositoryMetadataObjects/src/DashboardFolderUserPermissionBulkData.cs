/*
 * Holds one dashboard folder user permission record for bulk insertion. It has three ID
 * properties, each converted through DataConversion.ToObjectId on read and stored as given on
 * write, in the slot the DashboardFolderUserPermission descriptor's ordinal index selects. The
 * record sets no defaults and has no child collections.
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
   /// Represents a data bulk of a Dashboard folder user permission object.
   /// </summary>
   public sealed class DashboardFolderUserPermissionBulkData : BulkDataBase
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="DashboardFolderUserPermissionBulkData"/> class.
      /// </summary>
      internal DashboardFolderUserPermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(4, parentIndex, parentGetter)
      {
      }

      /// <summary>
      /// Despite its name, this property is kept under the descriptor property IDFolderOrDashboard.
      /// </summary>
      public ObjectId DashboardFolderID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardFolderUserPermission.Properties.IDFolderOrDashboard.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolderUserPermission.Properties.IDFolderOrDashboard.OrdinalIndex] = value;
         }
      }
      public ObjectId AuthorizationObjectID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardFolderUserPermission.Properties.IDAuthorizationObject.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolderUserPermission.Properties.IDAuthorizationObject.OrdinalIndex] = value;
         }
      }
      public ObjectId PermissionID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardFolderUserPermission.Properties.IDPermission.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolderUserPermission.Properties.IDPermission.OrdinalIndex] = value;
         }
      }
      internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.DashboardFolderUserPermission; } }

      /// <summary>
      /// Nothing is written here, so each slot stays as the base class leaves it until its setter
      /// runs.
      /// </summary>
      protected override void InitializeDefaultValues()
      {
      }

      /// <summary>
      /// The record has no child collections, so dataList is left unchanged.
      /// </summary>
      protected override void PrepareChildData(List<TypedObjectData> dataList)
      {
      }
   }
}
