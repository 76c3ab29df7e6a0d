/*
 * Holds one dashboard catalog user setting record for bulk insertion, as a row of values in the
 * base class's Data slots. Each property maps to one slot through the DashboardCatalogUserSetting
 * descriptor's ordinal index. ID properties convert through DataConversion.ToObjectId, while the
 * string, enum and bool properties cast the stored object directly. InitializeDefaultValues seeds
 * two slots by fixed position. The record has no child collections, so preparing a bulk run adds
 * only its own row.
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
   /// Represents a data bulk of a Dashboard catalog user setting object.
   /// </summary>
   public sealed class DashboardCatalogUserSettingBulkData : BulkDataBase
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="DashboardCatalogUserSettingBulkData"/> class.
      /// </summary>
      internal DashboardCatalogUserSettingBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(8, parentIndex, parentGetter)
      {
      }

      public ObjectId IDProjectOrModel
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardCatalogUserSetting.Properties.IDProjectOrModel.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardCatalogUserSetting.Properties.IDProjectOrModel.OrdinalIndex] = value;
         }
      }
      public ObjectId AuthorizationObjectID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardCatalogUserSetting.Properties.IDAuthorizationObject.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardCatalogUserSetting.Properties.IDAuthorizationObject.OrdinalIndex] = value;
         }
      }
      public ObjectId SettingID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardCatalogUserSetting.Properties.IDSetting.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardCatalogUserSetting.Properties.IDSetting.OrdinalIndex] = value;
         }
      }
      /// <summary>
      /// The direct cast returns null when the slot is null. It throws InvalidCastException when
      /// the slot holds something other than a string.
      /// </summary>
      public String Value
      {
         get
         {
            return (String)Data[ObjectDescriptors.DashboardCatalogUserSetting.Properties.Value.OrdinalIndex];
         }

         set
         {
            Data[ObjectDescriptors.DashboardCatalogUserSetting.Properties.Value.OrdinalIndex] = value;
         }
      }
      public ObjectId ProjectContentID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardCatalogUserSetting.Properties.IDProjectContent.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardCatalogUserSetting.Properties.IDProjectContent.OrdinalIndex] = value;
         }
      }
      /// <summary>
      /// The value is stored as a boxed Int32 and unboxed as Int32 before it is cast to the enum. A
      /// state whose underlying value is 2 is stored as Int32 2 and read back as the same state.
      /// Any other boxed type in the slot would make the unboxing throw.
      /// </summary>
      public ProjectContentState ProjectContentState
      {
         get
         {
            return (ProjectContentState)((Int32)Data[ObjectDescriptors.DashboardCatalogUserSetting.Properties.ProjectContentState.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardCatalogUserSetting.Properties.ProjectContentState.OrdinalIndex] = (Int32)value;
         }
      }
      /// <summary>
      /// Unboxing needs a boxed bool in the slot. A null slot makes this cast throw
      /// NullReferenceException.
      /// </summary>
      public bool IsProjectContentProtected
      {
         get
         {
            return (bool)Data[ObjectDescriptors.DashboardCatalogUserSetting.Properties.IsProjectContentProtected.OrdinalIndex];
         }

         set
         {
            Data[ObjectDescriptors.DashboardCatalogUserSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value;
         }
      }
      internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.DashboardCatalogUserSetting; } }

      /// <summary>
      /// Writes an Int32 zero to slot 6 and false to slot 7 by fixed position, not through
      /// descriptor ordinals. These are the types the ProjectContentState and
      /// IsProjectContentProtected getters unbox. Slot 7 is the highest index written, one below
      /// the 8 passed to the base constructor.
      /// </summary>
      protected override void InitializeDefaultValues()
      {
         Data[6] = 0;
         Data[7] = false;
      }

      /// <summary>
      /// The record has no child collections, so dataList is left unchanged.
      /// </summary>
      protected override void PrepareChildData(List<TypedObjectData> dataList)
      {
      }
   }
}
