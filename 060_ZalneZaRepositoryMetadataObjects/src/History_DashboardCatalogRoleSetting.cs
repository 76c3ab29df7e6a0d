

/*
 * Provides read-only history records for DashboardCatalogRoleSetting. The collection creates each
 * record through the repository factory, passing its own Repository and Parent. Each record
 * property calls OnAccess before reading one raw value by the setting's property descriptor. The
 * values are raw: ids instead of resolved objects, and ProjectContentState as a plain int rather
 * than the enum.
 */
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.ContentPackages;




using ZalneZa.Repository.Common.Exceptions;
namespace ZalneZa.Repository.Metadata.Objects
{
    public class DashboardCatalogRoleSettingHistories : HistoryCollectionBase<DashboardCatalogRoleSettingHistory>
    {
        public DashboardCatalogRoleSettingHistories() { }

        /// <summary>
        /// Each record is built by the repository factory from this collection's Repository and
        /// Parent.
        /// </summary>
        protected override DashboardCatalogRoleSettingHistory CreateHistory()
        {
            return Repository.Factory.CreateDashboardCatalogRoleSettingHistory(Repository, Parent);
        }
    }


    public  class DashboardCatalogRoleSettingHistory : HistoryBase
    {
        #region Constructors
        internal DashboardCatalogRoleSettingHistory(DataObjectBase parent)
            : base(parent) { }
        #endregion


        /// <summary>
        /// Gets the IDRole.
        /// </summary>
        public ZalneZa.Common.ObjectId IDRole
        {
            get
            {
                // OnAccess runs before every read, so each property getter goes through it before
                // RawData is read.
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.DashboardCatalogRoleSetting.Properties.IDRole);
            }
        }


        /// <summary>
        /// Gets the IDSetting.
        /// </summary>
        public ZalneZa.Common.ObjectId IDSetting
        {
            get
            {
                OnAccess();
                // Returns only the raw id; no Setting object is resolved, and no empty-id check is
                // made as the live Setting property does.
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.DashboardCatalogRoleSetting.Properties.IDSetting);
            }
        }


        /// <summary>
        /// Gets the Value.
        /// </summary>
        public string Value
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.DashboardCatalogRoleSetting.Properties.Value);
            }
        }


        /// <summary>
        /// Gets the IDProjectContent.
        /// </summary>
        public ZalneZa.Common.ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.DashboardCatalogRoleSetting.Properties.IDProjectContent);
            }
        }


        /// <summary>
        /// Gets the ProjectContentState.
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                // Returned as the stored int, without the ProjectContentState enum cast that the
                // live object applies.
                return RawData.GetValue<int>(ObjectDescriptors.DashboardCatalogRoleSetting.Properties.ProjectContentState);
            }
        }


        /// <summary>
        /// Gets the IsProjectContentProtected.
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.DashboardCatalogRoleSetting.Properties.IsProjectContentProtected);
            }
        }
    }
}
