namespace ZalneZa.Repository.Metadata.Objects
{
   using System;
   using ZalneZa.Common;
   using ZalneZa.Repository.Common;
   using ZalneZa.Repository.Common.Metadata;
   using ZalneZa.Repository.Metadata.Objects.Bulk;
   

   /// <summary>
   /// Represents the child objects of type <see cref="DashboardCatalogUserSetting"/> for an object within a parent domain.
   /// </summary>
   public sealed class DashboardCatalogUserSettingBulk : BulkCollection
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="DashboardCatalogUserSettingBulk"/> class.
      /// </summary>
      internal DashboardCatalogUserSettingBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
      {
      }

      /// <summary>
      /// Adds a new Dashboard catalog user setting object to the parent collection.
      /// </summary>
      public DashboardCatalogUserSettingBulkData AddData()
      {
         // The new row gets this collection's parent index and getter, so it resolves the parent
         // id lazily through the getter.
         DashboardCatalogUserSettingBulkData result = new DashboardCatalogUserSettingBulkData(ParentIndex, ParentGetter);

         // The row is appended before it is filled in, so the caller sets its values on the
         // returned object afterwards.
         Append(result);

         return result;
      }
   }
}
