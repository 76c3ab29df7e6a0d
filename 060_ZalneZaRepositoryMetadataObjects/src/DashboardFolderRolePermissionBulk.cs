namespace ZalneZa.Repository.Metadata.Objects
{
   using System;
   using ZalneZa.Common;
   using ZalneZa.Repository.Common;
   using ZalneZa.Repository.Common.Metadata;
   using ZalneZa.Repository.Metadata.Objects.Bulk;
   

   /// <summary>
   /// Represents the child objects of type <see cref="DashboardFolderRolePermission"/> for an object within a parent domain.
   /// </summary>
   public sealed class DashboardFolderRolePermissionBulk : BulkCollection
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="DashboardFolderRolePermissionBulk"/> class.
      /// </summary>
      internal DashboardFolderRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
      {
      }

      /// <summary>
      /// Adds a new Dashboard folder role permission object to the parent collection.
      /// </summary>
      public DashboardFolderRolePermissionBulkData AddData()
      {
         // The role-permission row shares this bulk's parent index and getter, so its folder id
         // comes from the owning folder.
         DashboardFolderRolePermissionBulkData result = new DashboardFolderRolePermissionBulkData(ParentIndex, ParentGetter);

         // Appended first; fields are set on the returned row afterwards.
         Append(result);

         return result;
      }
   }
}
