/*
 * Holds one dashboard catalog user permission record for bulk insertion, as a row of untyped
 * values in the base class's Data slots. Each property reads or writes one slot, found through the
 * descriptor's ordinal index, and ObjectType reports that same descriptor. The record sets no
 * defaults and has no child collections, so it adds nothing beyond its own row when a bulk run is
 * prepared.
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
   /// Represents a data bulk of a Dashboard catalog user permission object.
   /// </summary>
   public sealed class DashboardCatalogUserPermissionBulkData : BulkDataBase
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="DashboardCatalogUserPermissionBulkData"/> class.
      /// </summary>
      internal DashboardCatalogUserPermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(4, parentIndex, parentGetter)
      {
      }

      /// <summary>
      /// The getter passes the raw slot through DataConversion.ToObjectId. The setter stores the
      /// ObjectId as given, so the slot holds whatever was last assigned.
      /// </summary>
      public ObjectId PermissionID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardCatalogUserPermission.Properties.IDPermission.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardCatalogUserPermission.Properties.IDPermission.OrdinalIndex] = value;
         }
      }
      public ObjectId AuthorizationObjectID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardCatalogUserPermission.Properties.IDAuthorizationObject.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardCatalogUserPermission.Properties.IDAuthorizationObject.OrdinalIndex] = value;
         }
      }
      /// <summary>
      /// The name does not match the descriptor property it uses: the value is kept under
      /// IDProjectOrModel. Look for that name when tracing the column.
      /// </summary>
      public ObjectId DashboardCatalogID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardCatalogUserPermission.Properties.IDProjectOrModel.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardCatalogUserPermission.Properties.IDProjectOrModel.OrdinalIndex] = value;
         }
      }
      internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.DashboardCatalogUserPermission; } }

      /// <summary>
      /// Nothing is written here, so each slot stays as the base class leaves it until a setter
      /// assigns it.
      /// </summary>
      protected override void InitializeDefaultValues()
      {
      }

      /// <summary>
      /// The record has no child bulk collections, so nothing is added to dataList for it.
      /// </summary>
      protected override void PrepareChildData(List<TypedObjectData> dataList)
      {
      }
   }
}
