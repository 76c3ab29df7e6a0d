using System;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// History list for one network. Each entry is created through the repository factory for the
    /// parent object.
    /// </summary>
    public class
        DashboardWidgetNetworkHistories : HistoryCollectionBase<DashboardWidgetNetworkHistory>
    {
      protected override DashboardWidgetNetworkHistory CreateHistory()
      {
        // Every entry is tied to the same parent object as this collection.
        return Repository.Factory.CreateDashboardWidgetNetworkHistory(Repository, Parent);
      }
    }

    /// <summary>
    /// Read-only snapshot of one earlier version of a network. The fields mirror the live object's
    /// stored values.
    /// </summary>
    public class 
        DashboardWidgetNetworkHistory : HistoryBase
    {
        /// <summary>
        /// The parent is the live network whose history this entry describes.
        /// </summary>
        internal
            DashboardWidgetNetworkHistory(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>
        /// Parent dashboard
        /// </summary>
        public ObjectId
          IDDashboard
        {
          get
          {
            // OnAccess is called before every read so that the snapshot values can be prepared
            // before RawData is used.
            OnAccess();
            // Returns the raw id, not a Dashboard object, because the historic parent may no
            // longer exist.
            return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidgetNetwork.Properties.IDDashboard);
          }
        }
        /// <summary>
        /// Dashboard Widget Network name
        /// </summary>
        public string
          Name
        {
          get
          {
            OnAccess();
            return RawData.GetValue<string>(ObjectDescriptors.DashboardWidgetNetwork.Properties.Name);
          }
        }
        /// <summary>
        /// Parameter value type. You can specify type of input parameter value. It can be left empty
        /// which mean widget will just place value in format as it was send to Dashboard Server (no specific understanding). 
        /// You can also specify some value which will trigger Dashboard to understand that this parameter value is suitable as LEVEL member. 
        /// It will then also send also Level information (Dimension Member Unique Name or Description). To see the value you 
        /// have to be subscribed to ParameterChanged2 service. Types of standard values you can specify are: 
        ///  - TIMELEVEL
        ///  - SALESLEVEL
        ///  - PURCHASELEVEL
        ///  - FINANCIALLEVEL
        /// 
        /// For example value Sales Member Unique Name has Parameter Value Type set to SALESLEVEL.
        /// </summary>
        public string
          ParameterValueType
        {
          get
          {
            OnAccess();
            // Returns the value as it was stored at that point in the history, which may differ
            // from the live value.
            return RawData.GetValue<string>(ObjectDescriptors.DashboardWidgetNetwork.Properties.ParameterValueType);
          }
        }
        /// <summary>
        /// Parameter value holder. The incoming value of parameter is stored here. Next time the Dashboard is back to Dashboard Server the 
        /// value is then set by using SetParemeter SOAP API method. This value can be Dimension Member or anything else.
        /// </summary>
        public string
          ParameterValue
        {
          get
          {
            OnAccess();
            return RawData.GetValue<string>(ObjectDescriptors.DashboardWidgetNetwork.Properties.ParameterValue);
          }
        }
        /// <summary>
        /// Determine if widget should keep backup of input parameter values in case user switches to some other dashboard and comes back. 
        /// Currently the value is only stored at runtime and until you close 4GL or your Excel spreadsheet. Currently backup is not serialized.
        /// </summary>
        public bool
          StoreValue
        {
          get
          {
            OnAccess();
            // The backup flag as it was stored in this version.
            return RawData.GetValue<bool>(ObjectDescriptors.DashboardWidgetNetwork.Properties.StoreValue);
          }
        }
        /// <summary>
        /// Widget caption can be also:
        ///    - Indirect from any other shared string (type string here)
        ///    - Indirect from custom
        ///    - Indirect from Asset Description
        /// 
        /// This is for indirect from other shared string.
        /// </summary>
        public ObjectId
          IDCaptionProjectSharedString
        {
          get
          {
            OnAccess();
            // Only the raw id is kept in history; it is not resolved to a shared string.
            return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidgetNetwork.Properties.IDCaptionProjectSharedString);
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
            return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidgetNetwork.Properties.IDProjectContent);
          }
        }
        /// <summary>
        /// Project Content state
        /// </summary>
        public int
          ProjectContentState
        {
          get
          {
            OnAccess();
            // Returned as the raw int, not cast to ProjectContentState as on the live object.
            return RawData.GetValue<int>(ObjectDescriptors.DashboardWidgetNetwork.Properties.ProjectContentState);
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
            return RawData.GetValue<bool>(ObjectDescriptors.DashboardWidgetNetwork.Properties.IsProjectContentProtected);
          }
        }
        /// <summary>
        /// Enable the network when Dashboard refreshes. Basically it enable the start nodes of network and
        ///removes disabled and currently executing from the previous Dashboard. During dashboard refersh user can see previewdash
        ///without this network.
        /// </summary>
        public bool
          Active
        {
          get
          {
            OnAccess();
            // Shows whether the network was active in this version.
            return RawData.GetValue<bool>(ObjectDescriptors.DashboardWidgetNetwork.Properties.Active);
          }
        }
        /// <summary>
        /// Leading widget information
        /// </summary>
        public ObjectId
          IDLeadingWidget
        {
          get
          {
            OnAccess();
            // Only the raw widget id is kept; it is not resolved to a widget.
            return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidgetNetwork.Properties.IDLeadingWidget);
          }
        }
    }
}
