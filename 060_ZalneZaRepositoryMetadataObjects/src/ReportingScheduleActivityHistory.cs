namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;
    using System;

    /// <summary>
    ///  Class for working with ReportingScheduleActivityHistory objects
    /// </summary>
    public class ReportingScheduleActivityHistory : HistoryBase
    {   
        /// <summary>
        /// Creates instance of ReportingScheduleActivityHistory object.
        /// </summary>
        /// <param name="parent">Owner object.</param>
        internal ReportingScheduleActivityHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Data members properties

        /// <summary>
        /// History entries are read-only snapshots read from the stored activity row; OnAccess runs
        /// before each read so the entry's data is available first.
        /// </summary>
        public ObjectId IDReportingSchedule
        {
            get
            {
                OnAccess();
                // Get value from raw data.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingScheduleActivity.Properties.IDReportingSchedule);
            }
        }

        /// <summary>
        /// Gets the value of ExecutionTime property.
        /// </summary>
        /// <value>Value of the ExecutionTime property.</value>
        public DateTime ExecutionTime
        {
            get
            {
                OnAccess();
                return RawData.GetValue<DateTime>(ObjectDescriptors.ReportingScheduleActivity.Properties.ExecutionTime);
            }
        }

        /// <summary>
        /// Gets the value of Duration property.
        /// </summary>
        /// <value>Value of the Duration property.</value>
        public double Duration
        {
            get
            {
                OnAccess();
                return RawData.GetValue<double>(ObjectDescriptors.ReportingScheduleActivity.Properties.Duration);
            }
        }

        /// <summary>
        /// The raw result type id is returned as stored, with no enum conversion and no empty
        /// check.
        /// </summary>
        public ObjectId IDScheduleResultType
        {
            get
            {
                OnAccess();
                // Get value from raw data.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingScheduleActivity.Properties.IDScheduleResultType);
            }
        }

        public string Message
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingScheduleActivity.Properties.Message);
            }
        }

        /// <summary>
        /// The raw XML result definition id is returned; it may be null, because the definition is
        /// optional on the activity.
        /// </summary>
        public ObjectId IDXMLResultDefinition
        {
            get
            {
                OnAccess();
                // Get value from raw data.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingScheduleActivity.Properties.IDXMLResultDefinition);
            }
        }

        public string XMLResult
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingScheduleActivity.Properties.XMLResult);
            }
        }

        #endregion
    }
}
