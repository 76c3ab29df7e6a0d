namespace ZalneZa.Repository.Metadata.Objects
{
    #region Using Directives

    using System;
    using Exceptions;

    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Metadata.Cache;
    using ZalneZa.Repository.Resources;

    #endregion

    #region DashboardCatalogRolePermissionHistories

    /// <summary>
    /// Collection of <see cref="DashboardCatalogRolePermissionHistory"/> objects.
    /// </summary>
    public class DashboardCatalogRolePermissionHistories : HistoryCollectionBase<DashboardCatalogRolePermissionHistory>
    {
        #region Creation

        /// <summary>
        /// Creates new history object.
        /// </summary>
        protected override DashboardCatalogRolePermissionHistory CreateHistory()
        {
            // The factory result is cast to the concrete history type; a different type from the
            // factory throws InvalidCastException here.
            return Repository.Factory.CreateDashboardCatalogRolePermissionHistory(Repository, Parent);
        }

        #endregion
    }

    #endregion

    #region DashboardCatalogRolePermissionHistory

    /// <summary>
    /// <para>Declaration of Dashboard catalog role permission link object history.</para>
    /// </summary>
    public class DashboardCatalogRolePermissionHistory : HistoryBase
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardCatalogRolePermissionHistory"/> class.
        /// </summary>
        internal DashboardCatalogRolePermissionHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the value of IDRole property.
        /// </summary>
        public ObjectId IDRole
        {
            get
            {
                OnAccess();
                // Values are read with the permission link descriptor's properties, so this
                // history must hold data shaped like that link.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardCatalogRolePermission.Properties.IDRole);
            }
        }

        /// <summary>
        /// Gets the value of IDPermission property.
        /// </summary>
        public ObjectId IDPermission
        {
            get
            {
                OnAccess();
                // Together with IDRole this identifies which role was linked to which permission
                // at that point in history.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardCatalogRolePermission.Properties.IDPermission);
            }
        }

        /// <summary>
        /// Gets the value of IDProjectContent property.
        /// </summary>
        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardCatalogRolePermission.Properties.IDProjectContent);
            }
        }

        /// <summary>
        /// Gets the value of ProjectContentState property.
        /// </summary>
        public Int32 ProjectContentState
        {
            get
            {
                OnAccess();
                // The state is returned as a raw integer.
                return RawData.GetValue<Int32>(ObjectDescriptors.DashboardCatalogRolePermission.Properties.ProjectContentState);
            }
        }

        /// <summary>
        /// Gets the value of IsProjectContentProtected property.
        /// </summary>
        public Boolean IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<Boolean>(ObjectDescriptors.DashboardCatalogRolePermission.Properties.IsProjectContentProtected);
            }
        }
        #endregion
    }
    #endregion
}
