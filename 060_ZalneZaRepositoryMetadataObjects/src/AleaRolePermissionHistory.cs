#region Auto-generated classes
using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This is the class for the metadata historical object: AleaRolePermission
    /// </summary>
    public class AleaRolePermissionHistory : HistoryBase
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        /// <param name="parent">The parent object</param>
        internal AleaRolePermissionHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the historical value for the property: IDRole
        /// </summary>
        public ObjectId IDRole
        {
            get 
            {
                // Access hook runs before every read, so the values below are read only after it
                // has run.
                this.OnAccess();
                return this.RawData.GetValue<ObjectId>(ObjectDescriptors.AleaRolePermission.Properties.IDRole);
            }
        }
        /// <summary>
        /// Gets the historical value for the property: IDPermission
        /// </summary>
        public ObjectId IDPermission
        {
            get 
            {
                this.OnAccess();
                return this.RawData.GetValue<ObjectId>(ObjectDescriptors.AleaRolePermission.Properties.IDPermission);
            }
        }
        /// <summary>
        /// Gets the historical value for the property: IDProjectContent
        /// </summary>
        public ObjectId IDProjectContent
        {
            get 
            {
                this.OnAccess();
                // Identifier of the project content as stored at this point in history; it can be
                // empty.
                return this.RawData.GetValue<ObjectId>(ObjectDescriptors.AleaRolePermission.Properties.IDProjectContent);
            }
        }
        /// <summary>
        /// Gets the historical value for the property: ProjectContentState
        /// </summary>
        public int ProjectContentState
        {
            get 
            {
                this.OnAccess();
                // Raw stored state number, returned without mapping to named states.
                return this.RawData.GetValue<int>(ObjectDescriptors.AleaRolePermission.Properties.ProjectContentState);
            }
        }
        /// <summary>
        /// Gets the historical value for the property: IsProjectContentProtected
        /// </summary>
        public bool IsProjectContentProtected
        {
            get 
            {
                this.OnAccess();
                return this.RawData.GetValue<bool>(ObjectDescriptors.AleaRolePermission.Properties.IsProjectContentProtected);
            }
        }
        #endregion
    }
}
#endregion
