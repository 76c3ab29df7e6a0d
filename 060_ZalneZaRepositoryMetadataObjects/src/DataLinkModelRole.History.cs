/*
 * Exposes read-only historical snapshots of DataLinkModelRole objects. DataLinkModelRoleHistories
 * asks the repository factory for each DataLinkModelRoleHistory entry, passing its own repository
 * and parent object. Each entry reads its values by property descriptor from the RawData inherited
 * from HistoryBase. Every getter calls OnAccess before reading, so whatever the base does on
 * access runs once per property read.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// The object to store information about the historical states of DataLinkModelRole objects.
    /// </summary>
    public class DataLinkModelRoleHistories : HistoryCollectionBase<DataLinkModelRoleHistory>
    {
        /// <summary>
        /// Entries are made through Repository.Factory with this collection's Repository and
        /// Parent, not by calling the internal constructor directly.
        /// </summary>
        protected override DataLinkModelRoleHistory CreateHistory()
        {
            return this.Repository.Factory.CreateDataLinkModelRoleHistory(this.Repository, Parent);
        }
    }

    /// <summary>
    /// The object representing the historical state of DataLinkModelRole business objects.
    /// </summary>
    public class DataLinkModelRoleHistory : HistoryBase
    {
        #region Construction and Initialization

        /// <summary>
        /// Only forwards the parent to HistoryBase; the class holds no state of its own.
        /// </summary>
        internal DataLinkModelRoleHistory(DataObjectBase parent) : base(parent)
        {
        }

        #endregion

        #region Properties//GENERATOR-SECTION:History

        /// <summary>
        /// ID Data
        /// </summary>
        public ObjectId IDProjectOrModel
        {
            get 
            {
                // OnAccess runs before RawData is read, here and in every getter below; a new
                // property must keep that order.
                OnAccess();
                // Named IDProjectOrModel here, after the descriptor, while the bulk package
                // exposes the same slot as DataLinkModelID.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkModelRole.Properties.IDProjectOrModel); 
            }
        }

        /// <summary>
        /// Name Data
        /// </summary>
        public string Name
        {
            get 
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.DataLinkModelRole.Properties.Name); 
            }
        }

        /// <summary>
        /// Description Data
        /// </summary>
        public string Description
        {
            get 
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.DataLinkModelRole.Properties.Description); 
            }
        }

        /// <summary>
        /// Decimal Data
        /// </summary>
        public double? ChildOrder
        {
            get 
            {
                OnAccess();
                // Typed double? to match the nullable ChildOrder property of the bulk package.
                return RawData.GetValue<double?>(ObjectDescriptors.DataLinkModelRole.Properties.ChildOrder); 
            }
        }

        /// <summary>
        /// ID Data
        /// </summary>
        public ObjectId IDProjectContent
        {
            get 
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkModelRole.Properties.IDProjectContent); 
            }
        }

        /// <summary>
        /// Integer Data
        /// </summary>
        public int ProjectContentState
        {
            get 
            {
                OnAccess();
                // Returned as the raw int; unlike the bulk package, no conversion to
                // ProjectContentState is made, so callers cast it themselves, as in
                // (ProjectContentState)history.ProjectContentState.
                return RawData.GetValue<int>(ObjectDescriptors.DataLinkModelRole.Properties.ProjectContentState); 
            }
        }

        /// <summary>
        /// TrueFalse Data
        /// </summary>
        public bool IsProjectContentProtected
        {
            get 
            {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.DataLinkModelRole.Properties.IsProjectContentProtected); 
            }
        }

        #endregion
    }
}
