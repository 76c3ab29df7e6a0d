using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// History list for one node. Each entry is created through the factory for the parent node.
    /// </summary>
    public class
        DashboardWidgetNetworkNodeHistories : HistoryCollectionBase<DashboardWidgetNetworkNodeHistory>
    {
      protected override DashboardWidgetNetworkNodeHistory CreateHistory()
      {
        return Repository.Factory.CreateDashboardWidgetNetworkNodeHistory(Repository, Parent);
      }
    }

    /// <summary>
    /// Read-only snapshot of one earlier version of a node, holding raw ids instead of resolved
    /// objects.
    /// </summary>
    public class 
        DashboardWidgetNetworkNodeHistory : HistoryBase
    {
        internal
            DashboardWidgetNetworkNodeHistory(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>
        /// Dashboard Widget Network parent
        /// </summary>
        public ObjectId
          IDDashboardWidgetNetwork
        {
          // Unlike the live node, a missing network id here is returned as it is and does not
          // throw.
          get
          {
            OnAccess();
            return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidgetNetworkNode.Properties.IDDashboardWidgetNetwork);
          }
        }
        /// <summary>
        /// Leading dashboard widget
        /// </summary>
        public ObjectId
          IDDashboardWidget
        {
          // A missing widget id is also returned as it is, without the exception the live property
          // throws.
          get
          {
            OnAccess();
            return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidgetNetworkNode.Properties.IDDashboardWidget);
          }
        }
        /// <summary>
        /// Name of the input parameter which widget correspond to. It has to be same as input paremeter defined on 
        ///Dashboard Server side. Name is unique per widget or property input.
        /// </summary>
        public string
          ParameterName
        {
          get
          {
            // OnAccess is called before every read so that the snapshot values can be prepared.
            OnAccess();
            return RawData.GetValue<string>(ObjectDescriptors.DashboardWidgetNetworkNode.Properties.ParameterName);
          }
        }
        /// <summary>
        /// Orinetation of parameter
        /// </summary>
        public int
          Orientation
        {
          get
          {
            OnAccess();
            return RawData.GetValue<int>(ObjectDescriptors.DashboardWidgetNetworkNode.Properties.Orientation);
          }
        }
        /// <summary>
        /// Horizontal or verticla order of the child object. 
        /// </summary>
        public double
          ChildOrder
        {
          get
          {
            OnAccess();
            return RawData.GetValue<double>(ObjectDescriptors.DashboardWidgetNetworkNode.Properties.ChildOrder);
          }
        }
        /// <summary>
        /// Project Content information container
        /// </summary>
        public ObjectId
          IDProjectContent
        {
          get
          {
            OnAccess();
            return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidgetNetworkNode.Properties.IDProjectContent);
          }
        }
        /// <summary>
        /// Project Content state
        /// </summary>
        public int
          ProjectContentState
        {
          // Returned as the raw int, not cast to ProjectContentState.
          get
          {
            OnAccess();
            return RawData.GetValue<int>(ObjectDescriptors.DashboardWidgetNetworkNode.Properties.ProjectContentState);
          }
        }
        /// <summary>
        /// Project Content Protected status
        /// </summary>
        public bool
          IsProjectContentProtected
        {
          get
          {
            OnAccess();
            return RawData.GetValue<bool>(ObjectDescriptors.DashboardWidgetNetworkNode.Properties.IsProjectContentProtected);
          }
        }
    }
}
