namespace ZalneZa.Repository.Metadata.Objects
{
   using System;
   using ZalneZa.Common;
   using ZalneZa.Repository.Common;
   using ZalneZa.Repository.Common.Metadata;
   using ZalneZa.Repository.Metadata.Objects.Bulk;
   

   /// <summary>
   /// Represents the child objects of type <see cref="DashboardFolderUserPermission"/> for an object within a parent domain.
   /// </summary>
   public sealed class DashboardFolderUserPermissionBulk : BulkCollection
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="DashboardFolderUserPermissionBulk"/> class.
      /// </summary>
      internal DashboardFolderUserPermissionBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
      {
      }

      /// <summary>
      /// Adds a new Dashboard folder user permission object to the parent collection.
      /// </summary>
      public DashboardFolderUserPermissionBulkData AddData()
      {
         // The new row takes this bulk's parent index and getter, so its folder id is resolved
         // from the owning folder.
         DashboardFolderUserPermissionBulkData result = new DashboardFolderUserPermissionBulkData(ParentIndex, ParentGetter);

         // Appended before the caller sets the row's fields.
         Append(result);

         return result;
      }
   }
}
