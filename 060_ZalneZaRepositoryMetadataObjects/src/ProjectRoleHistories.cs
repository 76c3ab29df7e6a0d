/*
 * Provides historical entries of ProjectRole records. The history collection obtains each entry
 * from Repository.Factory, given the repository and the parent object. Every getter calls OnAccess
 * first and then reads one value from RawData using the ProjectRole property descriptors, so
 * history entries share the property definitions of current roles. The properties have no setters,
 * so entries cannot be changed through this class.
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

    public class ProjectRoleHistories : HistoryCollectionBase<ProjectRoleHistory>
    {
        #region Overrides

        protected override ProjectRoleHistory CreateHistory()
        {
            return Repository.Factory.CreateProjectRoleHistory(Repository, Parent);
        }
        #endregion 
    }

    #endregion

    #region History class

    public class ProjectRoleHistory : HistoryBase
    {
        #region Constructors
        internal ProjectRoleHistory(DataObjectBase parent) : base(parent)
        {}
        #endregion 
        
        #region Properties

        public ObjectId IDProjectOrModel
        {
            get 
	        { 
              OnAccess();
              return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectRole.Properties.IDProjectOrModel);
	        }
        }

        public string Name
        {
            get 
	        { 
              OnAccess();
              // Text values are read as string with no conversion or default applied here.
              return RawData.GetValue<string>(ObjectDescriptors.ProjectRole.Properties.Name);
	        }
        }

        public string Description
        {
            get 
	        { 
              OnAccess();
              return RawData.GetValue<string>(ObjectDescriptors.ProjectRole.Properties.Description);
	        }
        }

        public double? ChildOrder
        {
            get 
	        { 
              OnAccess();
              // ChildOrder is read as a nullable double, so an entry may carry no order value at
              // all, and callers must handle null.
              return RawData.GetValue<double?>(ObjectDescriptors.ProjectRole.Properties.ChildOrder);
	        }
        }

        public ObjectId IDProjectContent
        {
            get 
	        { 
              OnAccess();
              // The project content id, its state as a plain int, and the protection flag are read
              // from the same descriptor set as the role's own fields.
              return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectRole.Properties.IDProjectContent);
	        }
        }

        public int ProjectContentState
        {
            get 
	        { 
              OnAccess();
              return RawData.GetValue<int>(ObjectDescriptors.ProjectRole.Properties.ProjectContentState);
	        }
        }

        public bool IsProjectContentProtected
        {
            get 
	        { 
              OnAccess();
              return RawData.GetValue<bool>(ObjectDescriptors.ProjectRole.Properties.IsProjectContentProtected);
	        }
        }
		
        #endregion
    }

    #endregion

    #endregion
}
