using ZalneZa.Common;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;


using ZalneZa.Common.Validation;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a history of <see cref="ApplicationBookingStoreRoleSetting"/> object. A history object of this type is a read-only object that represents an old version of <see cref="ApplicationBookingStoreRoleSetting"/> object.<br/>
    /// This collection is constructed using version data that logically belong to this current object version. This history object is "version-linked", which means that its version interval is determined as it was logically changed by the parent history object.
    /// </summary>
    public class ApplicationBookingStoreRoleSettingHistory : HistoryBase
    {
        #region Constructors

        /// <summary>
        /// A read-only snapshot of one older version of the parent setting; it has no setters.
        /// </summary>
        internal ApplicationBookingStoreRoleSettingHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Properties
        #region 'IDRole' property

        /// <summary>
        /// Value of '<i>IDRole</i>' property.
        /// </summary>
        public ObjectId IDRole
        {
            get
            {
                // Each getter calls OnAccess before reading RawData.
                OnAccess();

                return RawData.GetValue<ObjectId>(ApplicationBookingStoreRoleSetting.ObjectType.Properties.IDRole);
            }
        }

        #endregion

        #region 'IDSetting' property

        /// <summary>
        /// Value of '<i>IDSetting</i>' property.
        /// </summary>
        public ObjectId IDSetting
        {
            get
            {
                OnAccess();

                return RawData.GetValue<ObjectId>(ApplicationBookingStoreRoleSetting.ObjectType.Properties.IDSetting);
            }
        }

        #endregion

        #region 'Value' property

        /// <summary>
        /// Value of this history object.
        /// </summary>
        public string Value
        {
            get
            {
                OnAccess();

                return RawData.GetValue<string>(ApplicationBookingStoreRoleSetting.ObjectType.Properties.Value);
            }
        }

        #endregion

        #region 'IDProjectContent' property

        /// <summary>
        /// Value of '<i>IDProjectContent</i>' property.
        /// </summary>
        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();

                return RawData.GetValue<ObjectId>(ApplicationBookingStoreRoleSetting.ObjectType.Properties.IDProjectContent);
            }
        }

        #endregion

        #region 'ProjectContentState' property

        /// <summary>
        /// Internal.
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                OnAccess();

                // Returned as the raw stored int, not the ProjectContentState enum that the live
                // setting exposes.
                return RawData.GetValue<int>(ApplicationBookingStoreRoleSetting.ObjectType.Properties.ProjectContentState);
            }
        }

        #endregion

        #region 'IsProjectContentProtected' property

        /// <summary>
        /// Internal.
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();

                return RawData.GetValue<bool>(ApplicationBookingStoreRoleSetting.ObjectType.Properties.IsProjectContentProtected);
            }
        }
        #endregion
        #endregion
    }
}
