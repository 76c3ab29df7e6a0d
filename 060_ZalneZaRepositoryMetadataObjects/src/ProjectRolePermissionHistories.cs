/*
 * Provides historical entries of ProjectRolePermission records. The history collection creates
 * each entry through Repository.Factory with the repository and the parent object. Each
 * getter-only property calls OnAccess before it reads its value from RawData using the
 * ProjectRolePermission property descriptors, so an entry exposes the same properties as the
 * current record.
 */
using ZalneZa.Common;
using ZalneZa.Common.Security;

using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Common.Application;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;


namespace ZalneZa.Repository.Metadata.Objects
{
    #region History

    #region Collection class

    public class ProjectRolePermissionHistories : HistoryCollectionBase<ProjectRolePermissionHistory>
    {
        #region Overrides

        protected override ProjectRolePermissionHistory CreateHistory()
        {
            return Repository.Factory.CreateProjectRolePermissionHistory(Repository, Parent);
        }
        #endregion 
    }

    #endregion

    #region History class

    public class ProjectRolePermissionHistory : HistoryBase
    {
        #region Constructors
        internal ProjectRolePermissionHistory(DataObjectBase parent) : base(parent)
        {}
        #endregion 
        
        #region Properties

        public ObjectId IDRole
        {
            get 
	        { 
              OnAccess();
              // The role and permission ids are the two references that identify which permission
              // the role held in this entry.
              return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectRolePermission.Properties.IDRole);
	        }
        }

        public ObjectId IDPermission
        {
            get 
	        { 
              OnAccess();
              return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectRolePermission.Properties.IDPermission);
	        }
        }

        public ObjectId IDProjectContent
        {
            get 
	        { 
              OnAccess();
              // The content fields are read with fixed value types: ObjectId for the content id,
              // int for the state and bool for the protection flag, so the stored values must
              // convert to those types.
              return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectRolePermission.Properties.IDProjectContent);
	        }
        }

        public int ProjectContentState
        {
            get 
	        { 
              OnAccess();
              return RawData.GetValue<int>(ObjectDescriptors.ProjectRolePermission.Properties.ProjectContentState);
	        }
        }

        public bool IsProjectContentProtected
        {
            get 
	        { 
              OnAccess();
              return RawData.GetValue<bool>(ObjectDescriptors.ProjectRolePermission.Properties.IsProjectContentProtected);
	        }
        }
		
        #endregion
    }

    #endregion

    #endregion
}
