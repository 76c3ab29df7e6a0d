/*
 * Exposes historical entries of ProjectRoleAuthorizationObject records as getter-only properties.
 * The history collection creates each entry through Repository.Factory from the repository and the
 * parent object. Each property calls OnAccess before it reads its value from RawData.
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

    public class ProjectRoleAuthorizationObjectHistories : HistoryCollectionBase<ProjectRoleAuthorizationObjectHistory>
    {
        #region Overrides

        protected override ProjectRoleAuthorizationObjectHistory CreateHistory()
        {
            return Repository.Factory.CreateProjectRoleAuthorizationObjectHistory(Repository, Parent);
        }
        #endregion 
    }

    #endregion

    #region History class

    public class ProjectRoleAuthorizationObjectHistory : HistoryBase
    {
        #region Constructors
        internal ProjectRoleAuthorizationObjectHistory(DataObjectBase parent) : base(parent)
        {}
        #endregion 
        
        #region Properties

        public ObjectId IDRole
        {
            get 
	        { 
              OnAccess();
              // Values are read through the property descriptors of ProjectRoleAuthorizationObject
              // itself, so history entries and current records use the same property definitions.
              return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectRoleAuthorizationObject.Properties.IDRole);
	        }
        }

        public ObjectId IDAuthorizationObject
        {
            get 
	        { 
              OnAccess();
              return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectRoleAuthorizationObject.Properties.IDAuthorizationObject);
	        }
        }
		
        #endregion
    }

    #endregion

    #endregion
}
