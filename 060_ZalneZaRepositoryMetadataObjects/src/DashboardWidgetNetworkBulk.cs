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
    /// Represents a widgetnetwork, is used to determine which widgets is child or parent
    /// </summary>
    public sealed class DashboardWidgetNetworkBulk : BulkCollection
    {
	    /// <summary>
	    /// A collection of widget network records that share one parent index and parent id getter.
	    /// </summary>
	    internal DashboardWidgetNetworkBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

	    /// <summary>
	    /// Creates a record bound to this collection's parent, appends it to the batch and returns
	    /// it so the caller can fill in its columns.
	    /// </summary>
	    public DashboardWidgetNetworkBulkData AddData()
        {
            var newDataRecord = new DashboardWidgetNetworkBulkData(ParentIndex, ParentGetter);
            Append(newDataRecord);
            return newDataRecord;
        }
    }

    /// <summary>
    /// Represents a widgetnetwork, is used to determine which widgets is child or parent
    /// </summary>
    public sealed class DashboardWidgetNetworkBulkData : BulkDataBase
    {
        private DashboardWidgetNetworkNodeBulk _bulkDashboardWidgetNetworkNode;
        /// <summary>
        /// Reserves 12 column slots; the node collection is created only when first used.
        /// </summary>
        internal DashboardWidgetNetworkBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(12, parentIndex, parentGetter)
        {
        }

	    /// <summary>
        /// Contains reference to the dashboard which is used as widget network node container
        /// </summary>
        public ObjectId IDDashboard
        {
            get { return DataConversion.ToObjectId(Data[DashboardWidgetNetwork.ObjectType.Properties.IDDashboard.OrdinalIndex]); }
            set { Data[DashboardWidgetNetwork.ObjectType.Properties.IDDashboard.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the Name used for this widgetnetwork;
        /// think of Cascade, Parent, Sync
        /// </summary>
        public string Name
        {
            // Name is given an empty string by default, assuming slot 2 is this column.
            get { return (string) Data[DashboardWidgetNetwork.ObjectType.Properties.Name.OrdinalIndex]; }
            set { Data[DashboardWidgetNetwork.ObjectType.Properties.Name.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the type of parametervalue, such as 'string'
        /// does not have to be a known dotnet type, but can be for instance memberexpressions for dimensions
        /// </summary>
        public string ParameterValueType
        {
            get { return (string) Data[DashboardWidgetNetwork.ObjectType.Properties.ParameterValueType.OrdinalIndex]; }
            set { Data[DashboardWidgetNetwork.ObjectType.Properties.ParameterValueType.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the serialized parameter value for this widget network
        /// </summary>
        public string ParameterValue
        {
            get { return (string) Data[DashboardWidgetNetwork.ObjectType.Properties.ParameterValue.OrdinalIndex]; }
            set { Data[DashboardWidgetNetwork.ObjectType.Properties.ParameterValue.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets whether the parameter value should be stored in this widget network, or
        /// whether the parameter value should be retrieved from another widgetnetwork
        /// </summary>
        public bool StoreValue
        {
            // Unboxes to bool, so the slot must be set to a boolean before reading; the default is
            // false.
            get { return (bool) Data[DashboardWidgetNetwork.ObjectType.Properties.StoreValue.OrdinalIndex]; }
            set { Data[DashboardWidgetNetwork.ObjectType.Properties.StoreValue.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Captionprojectsharedstring is reference to the dashboardwidgetnetwork caption which can be 
        /// a formatted string.
        /// </summary>
        public ObjectId CaptionProjectSharedStringID
        {
            get { return DataConversion.ToObjectId(Data[DashboardWidgetNetwork.ObjectType.Properties.IDCaptionProjectSharedString.OrdinalIndex]); }
            set { Data[DashboardWidgetNetwork.ObjectType.Properties.IDCaptionProjectSharedString.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[DashboardWidgetNetwork.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[DashboardWidgetNetwork.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            get { return (ProjectContentState) (int) Data[DashboardWidgetNetwork.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[DashboardWidgetNetwork.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int) value; }
        }

        public bool IsProjectContentProtected
        {
            get { return (bool) Data[DashboardWidgetNetwork.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[DashboardWidgetNetwork.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Active
        /// </summary>
        public bool Active
        {
            get { return (bool) Data[DashboardWidgetNetwork.ObjectType.Properties.Active.OrdinalIndex]; }
            set { Data[DashboardWidgetNetwork.ObjectType.Properties.Active.OrdinalIndex] = value; }
        }

        public ObjectId LeadingWidgetID
        {
            get { return DataConversion.ToObjectId(Data[DashboardWidgetNetwork.ObjectType.Properties.IDLeadingWidget.OrdinalIndex]); }
            set { Data[DashboardWidgetNetwork.ObjectType.Properties.IDLeadingWidget.OrdinalIndex] = value; }
        }

        #region BulkDataBase implementation

        internal override ObjectDescriptor ObjectType
        {
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardWidgetNetwork; }
        }


        #endregion

        #region ObjectDataBase implementation

        /// <summary>
        /// Slot numbers must match the property ordinals: slot 8 gets an int zero so the state
        /// getter can unbox it, and the other slots get false for the bool getters.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[2] = string.Empty;
            Data[5] = false;
            Data[8] = 0;
            Data[9] = false;
            Data[10] = false;
        }

        /// <summary>
        /// Child nodes are added after this record is prepared, and only if the node collection was
        /// ever accessed, so an untouched network contributes no node rows.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            if (_bulkDashboardWidgetNetworkNode != null)
            {
                _bulkDashboardWidgetNetworkNode.PrepareBulkExecution(dataList);
            }
        }
        #endregion
        /// <summary>
        /// Node collections
        /// </summary>
        public DashboardWidgetNetworkNodeBulk DashboardWidgetNetworkNodeBulk
        {
            // Lazily created with parent index 1; the lambda reads Id when it is called rather
            // than when the collection is created, so nodes pick up the network's id as it stands
            // at that later time.
            get { return _bulkDashboardWidgetNetworkNode ?? (_bulkDashboardWidgetNetworkNode = new DashboardWidgetNetworkNodeBulk(1, () => Id)); }
        }
    }
}
