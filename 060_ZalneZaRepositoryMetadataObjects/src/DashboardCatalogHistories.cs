using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// DashboardCatalogHistories is a history container collection of DashboardCatalogHistory objects.
    /// </summary>
    public class DashboardCatalogHistories : HistoryCollectionBase< DashboardCatalogHistory >
    {
        /// <summary>
        /// Creates instance of DashboardCatalog history object.
        /// </summary>
        /// <returns>DashboardCatalog history type object</returns>
        protected override DashboardCatalogHistory CreateHistory()
        {
            // Each history record shares the parent of its container.
            return Repository.Factory.CreateDashboardCatalogHistory(Repository, Parent);
        }
    }

    /// <summary>
    /// DashboardCatalogHistory is a passive version of DashboardCatalog object.
    /// </summary>
    public class DashboardCatalogHistory : HistoryBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardCatalogHistory" /> class.
        /// </summary>
        /// <param name="parent">Parent type being of the library ancestor</param>
        internal DashboardCatalogHistory( DataObjectBase parent ) : base( parent )
        {
        }

        #region Public property and method members

        /// <summary>
        /// Gets the value of the IDProject property for the DashboardCatalogHistory object.
        /// </summary>
        /// <value>Return type: ObjectId</value>
        public ObjectId IDProject
        {
            get
            {
                // Every property reads through OnAccess first, so a record prepares its data
                // before any value is returned.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardCatalog.Properties.IDProject );
            }
        }

        /// <summary>
        /// Gets the value of the Name property for the DashboardCatalogHistory object.
        /// </summary>
        /// <value>Return type: String</value>
        public String Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.DashboardCatalog.Properties.Name );
            }
        }

        /// <summary>
        /// Gets the value of the Description property for the DashboardCatalogHistory object.
        /// </summary>
        /// <value>Return type: String</value>
        public String Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.DashboardCatalog.Properties.Description );
            }
        }

        /// <summary>
        /// Gets the value of the UpgradeVersion property for the DashboardCatalogHistory object.
        /// </summary>
        /// <value>Return type: Int32</value>
        public Int32 UpgradeVersion
        {
            get
            {
                OnAccess();
                // The value types read here use the stored value directly and are not checked for
                // absence.
                return RawData.GetValue<Int32>(ObjectDescriptors.DashboardCatalog.Properties.UpgradeVersion );
            }
        }

        /// <summary>
        /// Gets the value of the IDProjectContent property for the DashboardCatalogHistory object.
        /// </summary>
        /// <value>Return type: ObjectId</value>
        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardCatalog.Properties.IDProjectContent );
            }
        }

        /// <summary>
        /// Gets the value of the ProjectContentState property for the DashboardCatalogHistory object.
        /// </summary>
        /// <value>Return type: Int32</value>
        public Int32 ProjectContentState
        {
            get
            {
                OnAccess();
                return RawData.GetValue<Int32>(ObjectDescriptors.DashboardCatalog.Properties.ProjectContentState );
            }
        }

        /// <summary>
        /// Gets the value of the IsProjectContentProtected property for the DashboardCatalogHistory object.
        /// </summary>
        /// <value>Return type: Boolean</value>
        public Boolean IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<Boolean>(ObjectDescriptors.DashboardCatalog.Properties.IsProjectContentProtected );
            }
        }
        #endregion
    }
}
