namespace ZalneZa.Repository.Metadata.Objects
{
   using System;
   using ZalneZa.Common;
   using ZalneZa.Repository.Common;
   using ZalneZa.Repository.Common.Metadata;
   using ZalneZa.Repository.Metadata.Objects.Bulk;
   

   /// <summary>
   /// Represents the child objects of type <see cref="DashboardFolder"/> for an object within a parent domain.
   /// </summary>
   public sealed class DashboardFolderBulk : BulkCollection
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="DashboardFolderBulk"/> class.
      /// </summary>
      internal DashboardFolderBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
      {
      }

      /// <summary>
      /// Adds a new Dashboard folder object to the parent collection.
      /// </summary>
      public DashboardFolderBulkData AddData()
      {
         // The new folder row takes this bulk's parent index and lazy parent-id getter.
         DashboardFolderBulkData result = new DashboardFolderBulkData(ParentIndex, ParentGetter);

         // Appended before the caller fills it, so set values on the returned object.
         Append(result);

         return result;
      }
   }
}
