/*
 * Read-only snapshot of one ProjectUserPermission check-in. It exposes the permission,
 * authorization object and project-or-model ids as they were then stored.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
   #region Using Directives

   using ZalneZa.Common;
   using ZalneZa.Common.Validation;
   using ZalneZa.Repository.Common.Metadata;

   #endregion

   public class ProjectUserPermissionHistory : HistoryBase
   {
	  internal ProjectUserPermissionHistory(DataObjectBase parent) : base(parent)
	  {
	  }


      /// <summary>
      /// Get the value of IDPermission.
      /// </summary>
	  public ZalneZa.Common.ObjectId IDPermission
	  {
		 // OnAccess runs before every read, so the base class can prepare the raw data first. The
		 // column comes from the ProjectUserPermission descriptor, not from a descriptor of its
		 // own.
		 get 
		 {
			OnAccess();
			return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ProjectUserPermission.Properties.IDPermission);
		 }
	  }
      /// <summary>
      /// Get the value of IDAuthorizationObject.
      /// </summary>
	  public ZalneZa.Common.ObjectId IDAuthorizationObject
	  {
		 get 
		 {
			OnAccess();
			return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ProjectUserPermission.Properties.IDAuthorizationObject);
		 }
	  }
      /// <summary>
      /// Get the value of IDProjectOrModel.
      /// </summary>
	  public ZalneZa.Common.ObjectId IDProjectOrModel
	  {
		 get 
		 {
			OnAccess();
			return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ProjectUserPermission.Properties.IDProjectOrModel);
		 }
	  }

   }
}
