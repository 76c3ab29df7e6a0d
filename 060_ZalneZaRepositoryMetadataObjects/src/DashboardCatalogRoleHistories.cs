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

    #region DashboardCatalogRoleHistories

    /// <summary>
    /// Collection of <see cref="DashboardCatalogRoleHistory"/> objects.
    /// </summary>
    public class DashboardCatalogRoleHistories : HistoryCollectionBase<DashboardCatalogRoleHistory>
    {
        #region Creation

        /// <summary>
        /// Creates new history object.
        /// </summary>
        protected override DashboardCatalogRoleHistory CreateHistory()
        {
            // The factory result is cast to the concrete history type; a different type from the
            // factory throws InvalidCastException here.
            return Repository.Factory.CreateDashboardCatalogRoleHistory(Repository, Parent);
        }

        #endregion
    }

    #endregion

    #region DashboardCatalogRoleHistory

    /// <summary>
    /// <para>Declaration of Dashboard catalog role object history.</para>
    /// </summary>
    public class DashboardCatalogRoleHistory : HistoryBase
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardCatalogRoleHistory"/> class.
        /// </summary>
        internal DashboardCatalogRoleHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the value of IDProjectOrModel property.
        /// </summary>
        public ObjectId IDProjectOrModel
        {
            get
            {
                OnAccess();
                // Values are read with the role descriptor's properties, so this history must hold
                // data shaped like a dashboard catalog role.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardCatalogRole.Properties.IDProjectOrModel);
            }
        }

        /// <summary>
        /// Gets the value of Name property.
        /// </summary>
        public String Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.DashboardCatalogRole.Properties.Name);
            }
        }

        /// <summary>
        /// Gets the value of Description property.
        /// </summary>
        public String Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.DashboardCatalogRole.Properties.Description);
            }
        }

        /// <summary>
        /// Gets the value of ChildOrder property.
        /// </summary>
        public Double? ChildOrder
        {
            get
            {
                OnAccess();
                // Nullable because the stored child order can be absent.
                return RawData.GetValue<Double?>(ObjectDescriptors.DashboardCatalogRole.Properties.ChildOrder);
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
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardCatalogRole.Properties.IDProjectContent);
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
                return RawData.GetValue<Int32>(ObjectDescriptors.DashboardCatalogRole.Properties.ProjectContentState);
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
                return RawData.GetValue<Boolean>(ObjectDescriptors.DashboardCatalogRole.Properties.IsProjectContentProtected);
            }
        }
        #endregion
    }
    #endregion
}
