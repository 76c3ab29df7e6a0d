/*
 * Holds one dashboard folder record for bulk insertion, plus up to four kinds of child records:
 * role permissions, user permissions, dashboards and nested folders. Property accessors map to
 * Data slots through the DashboardFolder descriptor's ordinal indexes, and InitializeDefaultValues
 * seeds four slots by position. Each child collection is created on first access and is given a
 * callback that reads this record's Id. When a bulk run is prepared, PrepareChildData passes the
 * shared list to each collection that was created. Nested folders make the structure recursive.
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
   /// Represents a data bulk of a Dashboard folder object.
   /// </summary>
   public sealed class DashboardFolderBulkData : BulkDataBase
   {
      /// <summary>
      /// The four child collection fields stay null until their property is first read. A null
      /// field means no child records of that kind, and PrepareChildData skips it.
      /// </summary>
      private DashboardFolderRolePermissionBulk _bulkDashboardFolderRolePermission;
 
      private DashboardFolderUserPermissionBulk _bulkDashboardFolderUserPermission;
 
      private DashboardBulk _bulkDashboard;
 
      private DashboardFolderBulk _bulkDashboardFolder;
      /// <summary>
      /// Initializes a new instance of the <see cref="DashboardFolderBulkData"/> class.
      /// </summary>
      internal DashboardFolderBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(10, parentIndex, parentGetter)
      {
      }

      public ObjectId IDDashboardParentFolder
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardFolder.Properties.IDDashboardParentFolder.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolder.Properties.IDDashboardParentFolder.OrdinalIndex] = value;
         }
      }
      public ObjectId IDDashboardCatalog
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardFolder.Properties.IDDashboardCatalog.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolder.Properties.IDDashboardCatalog.OrdinalIndex] = value;
         }
      }
      public String Name
      {
         get
         {
            return (String)Data[ObjectDescriptors.DashboardFolder.Properties.Name.OrdinalIndex];
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolder.Properties.Name.OrdinalIndex] = value;
         }
      }
      public ObjectId NameProjectSharedStringID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardFolder.Properties.IDNameProjectSharedString.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolder.Properties.IDNameProjectSharedString.OrdinalIndex] = value;
         }
      }
      public ObjectId DescProjectSharedStringID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardFolder.Properties.IDDescProjectSharedString.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolder.Properties.IDDescProjectSharedString.OrdinalIndex] = value;
         }
      }
      /// <summary>
      /// The (Double) unbox succeeds only when the slot holds a boxed double. A boxed int, even 0,
      /// makes it throw InvalidCastException.
      /// </summary>
      public Double ChildOrder
      {
         get
         {
            return (Double)Data[ObjectDescriptors.DashboardFolder.Properties.ChildOrder.OrdinalIndex];
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolder.Properties.ChildOrder.OrdinalIndex] = value;
         }
      }
      public ObjectId ProjectContentID
      {
         get
         {
            return DataConversion.ToObjectId(Data[ObjectDescriptors.DashboardFolder.Properties.IDProjectContent.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolder.Properties.IDProjectContent.OrdinalIndex] = value;
         }
      }
      /// <summary>
      /// The value is stored as a boxed Int32 by the setter and unboxed as Int32 before the enum
      /// cast. Values written any other way would not unbox.
      /// </summary>
      public ProjectContentState ProjectContentState
      {
         get
         {
            return (ProjectContentState)((Int32)Data[ObjectDescriptors.DashboardFolder.Properties.ProjectContentState.OrdinalIndex]);
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolder.Properties.ProjectContentState.OrdinalIndex] = (Int32)value;
         }
      }
      public bool IsProjectContentProtected
      {
         get
         {
            return (bool)Data[ObjectDescriptors.DashboardFolder.Properties.IsProjectContentProtected.OrdinalIndex];
         }

         set
         {
            Data[ObjectDescriptors.DashboardFolder.Properties.IsProjectContentProtected.OrdinalIndex] = value;
         }
      }
      internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.DashboardFolder; } }

      /// <summary>
      /// Seeds slots by fixed position: String.Empty at 3, 0.0 at 6, an Int32 zero at 8 and false
      /// at 9. The 0.0 must stay a double literal because a boxed int 0 would fail a (Double)
      /// unbox, and the zero at 8 is an Int32 because the enum getters unbox Int32. Slot 9 is the
      /// highest index written, one below the 10 passed to the base constructor.
      /// </summary>
      protected override void InitializeDefaultValues()
      {
         Data[3] = String.Empty;
         Data[6] = 0.0;
         Data[8] = 0;
         Data[9] = false;
      }

      /// <summary>
      /// Lets each created child collection add to the same dataList, in a fixed order: role
      /// permissions, user permissions, dashboards, then nested folders. Collections never accessed
      /// are null and add nothing. Changing this order changes the order of entries in the list.
      /// </summary>
      protected override void PrepareChildData(List<TypedObjectData> dataList)
      {
         if (_bulkDashboardFolderRolePermission != null)
         {
            _bulkDashboardFolderRolePermission.PrepareBulkExecution(dataList);
         }

         if (_bulkDashboardFolderUserPermission != null)
         {
            _bulkDashboardFolderUserPermission.PrepareBulkExecution(dataList);
         }

         if (_bulkDashboard != null)
         {
            _bulkDashboard.PrepareBulkExecution(dataList);
         }

         if (_bulkDashboardFolder != null)
         {
            _bulkDashboardFolder.PrepareBulkExecution(dataList);
         }
      }

      /// <summary>
      /// The first read creates the collection with parentIndex 1 and a lambda that captures this.
      /// The lambda reads Id each time it is invoked, so children get the Id this record holds at
      /// that moment, not at creation. Later reads return the same instance, so records added
      /// through it are kept.
      /// </summary>
      public DashboardFolderRolePermissionBulk DashboardFolderRolePermissionBulk
      {
         get
         {
            return _bulkDashboardFolderRolePermission ?? (_bulkDashboardFolderRolePermission = new DashboardFolderRolePermissionBulk(1, () => Id));
         }
      }
      public DashboardFolderUserPermissionBulk DashboardFolderUserPermissionBulk
      {
         get
         {
            return _bulkDashboardFolderUserPermission ?? (_bulkDashboardFolderUserPermission = new DashboardFolderUserPermissionBulk(1, () => Id));
         }
      }
      public DashboardBulk DashboardBulk
      {
         get
         {
            return _bulkDashboard ?? (_bulkDashboard = new DashboardBulk(1, () => Id));
         }
      }
      /// <summary>
      /// Each nested folder record returned by this collection has its own four lazily created
      /// collections, so folder trees of any depth can be built in one bulk.
      /// </summary>
      public DashboardFolderBulk DashboardFolderBulk
      {
         get
         {
            return _bulkDashboardFolder ?? (_bulkDashboardFolder = new DashboardFolderBulk(1, () => Id));
         }
      }
   }
}
