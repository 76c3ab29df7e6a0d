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
    /// This is the class for the metadata historical object: AleaRole
    /// </summary>
    public class AleaRoleHistory : HistoryBase
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        /// <param name="parent">The parent object</param>
        internal AleaRoleHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the historical value for the property: IDProjectOrModel
        /// </summary>
        public ObjectId IDProjectOrModel
        {
            get 
            {
                // Access hook runs before every read, so the values below are read only after it
                // has run.
                this.OnAccess();
                return this.RawData.GetValue<ObjectId>(ObjectDescriptors.AleaRole.Properties.IDProjectOrModel);
            }
        }
        /// <summary>
        /// Gets the historical value for the property: Name
        /// </summary>
        public string Name
        {
            get 
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(ObjectDescriptors.AleaRole.Properties.Name);
            }
        }
        /// <summary>
        /// Gets the historical value for the property: Description
        /// </summary>
        public string Description
        {
            get 
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(ObjectDescriptors.AleaRole.Properties.Description);
            }
        }
        /// <summary>
        /// Gets the historical value for the property: ChildOrder
        /// </summary>
        public double? ChildOrder
        {
            get 
            {
                this.OnAccess();
                // Nullable because a stored role may carry no ordering value; callers must handle
                // null.
                return this.RawData.GetValue<double?>(ObjectDescriptors.AleaRole.Properties.ChildOrder);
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
                return this.RawData.GetValue<ObjectId>(ObjectDescriptors.AleaRole.Properties.IDProjectContent);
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
                return this.RawData.GetValue<int>(ObjectDescriptors.AleaRole.Properties.ProjectContentState);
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
                // Protection flag as it was stored at this point in history.
                return this.RawData.GetValue<bool>(ObjectDescriptors.AleaRole.Properties.IsProjectContentProtected);
            }
        }
        #endregion
    }
}
#endregion
