/*
 * Holds the check-in history entries of a ProjectUserPermission, and creates each entry through
 * the repository factory for the parent it belongs to.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
   #region Using Directives

   using ZalneZa.Common;
   using ZalneZa.Common.Validation;
   using ZalneZa.Repository.Common.Metadata;

   #endregion

   public class ProjectUserPermissionHistories : HistoryCollectionBase<ProjectUserPermissionHistory>
   {
	  /// <summary>
	  /// Passes the owning parent so that each entry reads that object's history.
	  /// </summary>
	  protected override ProjectUserPermissionHistory CreateHistory()
	  {
		 return Repository.Factory.CreateProjectUserPermissionHistory(Repository, Parent);
	  }
	   
      public ProjectUserPermissionHistories()
	  {
	  }
   }
}
