using System;
using System.Collections.Generic;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This object is used to define a single node in the DashboardWidgetNetwork
    /// A widgetnode relates and group Dashboardwidgets together, and are part of
    /// a WidgetNetwork.
    /// 
    /// An example network is: Cascade, Parent, Sync
    /// </summary>
    public sealed class DashboardWidgetNetworkNodeBulk : BulkCollection
    {
	    /// <summary>
	    /// A collection of node records that share the parent index and id getter of the owning
	    /// network.
	    /// </summary>
	    internal DashboardWidgetNetworkNodeBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

	    /// <summary>
	    /// Creates a node bound to the owning network, appends it and returns it for filling in.
	    /// </summary>
	    public DashboardWidgetNetworkNodeBulkData AddData()
        {
            var newDataRecord = new DashboardWidgetNetworkNodeBulkData(ParentIndex, ParentGetter);
            Append(newDataRecord);
            return newDataRecord;
        }
    }

    /// <summary>
    /// This object is used to define a single node in the DashboardWidgetNetwork
    /// A widgetnode relates and group Dashboardwidgets together, and are part of
    /// a WidgetNetwork.
    /// 
    /// An example network is: Cascade, Parent, Sync
    /// </summary>
    public sealed class DashboardWidgetNetworkNodeBulkData : BulkDataBase
    {
	    /// <summary>
	    /// Reserves 9 column slots for a node row.
	    /// </summary>
	    internal DashboardWidgetNetworkNodeBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(9, parentIndex, parentGetter)
        {
        }

        public ObjectId DashboardWidgetNetworkID
        {
            get { return DataConversion.ToObjectId(Data[DashboardWidgetNetworkNode.ObjectType.Properties.IDDashboardWidgetNetwork.OrdinalIndex]); }
            set { Data[DashboardWidgetNetworkNode.ObjectType.Properties.IDDashboardWidgetNetwork.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Contains reference to the dashboardwidget of the node
        /// </summary>
        public ObjectId DashboardWidgetID
        {
            get { return DataConversion.ToObjectId(Data[DashboardWidgetNetworkNode.ObjectType.Properties.IDDashboardWidget.OrdinalIndex]); }
            set { Data[DashboardWidgetNetworkNode.ObjectType.Properties.IDDashboardWidget.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the name of the parameter, related to the widgetnetwork value
        /// that can be used when specifying query parameters
        /// </summary>
        public string ParameterName
        {
            get { return (string) Data[DashboardWidgetNetworkNode.ObjectType.Properties.ParameterName.OrdinalIndex]; }
            set { Data[DashboardWidgetNetworkNode.ObjectType.Properties.ParameterName.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the orientation of the node, 
        /// 1 = vertical
        /// 2 = hoizontal
        /// </summary>
        public int Orientation
        {
            // Unboxes to int; the default of 0 lies outside the documented values 1 and 2.
            get { return (int) Data[DashboardWidgetNetworkNode.ObjectType.Properties.Orientation.OrdinalIndex]; }
            set { Data[DashboardWidgetNetworkNode.ObjectType.Properties.Orientation.OrdinalIndex] = value; }
        }

        public double ChildOrder
        {
            // The slot must hold a boxed double, so an int assigned straight into Data would fail
            // to unbox here; the default uses 0.0 for that reason.
            get { return (double) Data[DashboardWidgetNetworkNode.ObjectType.Properties.ChildOrder.OrdinalIndex]; }
            set { Data[DashboardWidgetNetworkNode.ObjectType.Properties.ChildOrder.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[DashboardWidgetNetworkNode.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[DashboardWidgetNetworkNode.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            get { return (ProjectContentState) (int) Data[DashboardWidgetNetworkNode.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[DashboardWidgetNetworkNode.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int) value; }
        }

        public bool IsProjectContentProtected
        {
            get { return (bool) Data[DashboardWidgetNetworkNode.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[DashboardWidgetNetworkNode.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        #region BulkDataBase implementation

        internal override ObjectDescriptor ObjectType
        {
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardWidgetNetworkNode; }
        }


        #endregion
        #region ObjectDataBase implementation

        /// <summary>
        /// Slot numbers must match the property ordinals: 3 is an empty string, 4 and 7 are int
        /// zeros, 5 is the double 0.0 and 8 is false.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[3] = string.Empty;
            Data[4] = 0;
            Data[5] = 0.0;
            Data[7] = 0;
            Data[8] = false;
        }

        /// <summary>
        /// Nodes are leaf records and add no child rows.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
        #endregion
    }
}
