using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Provides a description of a concrete history format for the <see cref="ObjectDescriptors.ReportingSlice">ReportingSlice</see>
    /// type.
    /// The history data format is represented by an instance of this type.
    /// </summary>
    public class ReportingSliceHistory : HistoryBase
    {
        /// <summary>
        /// Only the history machinery builds these objects, so the constructor is internal and
        /// takes the owning data object.
        /// </summary>
        internal ReportingSliceHistory(DataObjectBase parent)
         : base(parent)
        { }


        /// <summary>
        /// Provides access to the history data of the <see cref="ObjectProperties.IDReporting">IDReporting</see> property.
        /// </summary>
        public ZalneZa.Common.ObjectId IDReporting
        {
#pragma warning disable 0618
            get 
            {
                // OnAccess must run before RawData is read, so that each property reads data
                // prepared by the base class and not a stale buffer.
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingSlice.Properties.IDReporting); 
            }
#pragma warning restore 0618
        }

        /// <summary>
        /// Provides access to the history data of the <see cref="ObjectProperties.IDReportingReport">IDReportingReport</see> property.
        /// </summary>
        public ZalneZa.Common.ObjectId IDReportingReport
        {
#pragma warning disable 0618
            get 
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingSlice.Properties.IDReportingReport); 
            }
#pragma warning restore 0618
        }

        /// <summary>
        /// Provides access to the history data of the <see cref="ObjectProperties.Name">Name</see> property.
        /// </summary>
        public string Name
        {
#pragma warning disable 0618
            get 
            {
                OnAccess();
                // The value is read as a plain string, so it comes back exactly as stored, with no
                // trimming and no case change.
                return RawData.GetValue<string>(ObjectDescriptors.ReportingSlice.Properties.Name); 
            }
#pragma warning restore 0618
        }

        /// <summary>
        /// Provides access to the history data of the <see cref="ObjectProperties.Description">Description</see> property.
        /// </summary>
        public string Description
        {
#pragma warning disable 0618
            get 
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingSlice.Properties.Description); 
            }
#pragma warning restore 0618
        }

        /// <summary>
        /// Provides access to the history data of the <see cref="ObjectProperties.IDProjectContent">IDProjectContent</see> property.
        /// </summary>
        public ZalneZa.Common.ObjectId IDProjectContent
        {
#pragma warning disable 0618
            get 
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingSlice.Properties.IDProjectContent); 
            }
#pragma warning restore 0618
        }

        /// <summary>
        /// Provides access to the history data of the <see cref="ObjectProperties.ProjectContentState">ProjectContentState</see> property.
        /// </summary>
        public int ProjectContentState
        {
#pragma warning disable 0618
            get 
            {
                OnAccess();
                // The value stays an int here, unlike the bulk classes, which expose
                // ProjectContentState as an enum.
                return RawData.GetValue<int>(ObjectDescriptors.ReportingSlice.Properties.ProjectContentState); 
            }
#pragma warning restore 0618
        }

        /// <summary>
        /// Provides access to the history data of the <see cref="ObjectProperties.IsProjectContentProtected">IsProjectContentProtected</see> property.
        /// </summary>
        public bool IsProjectContentProtected
        {
#pragma warning disable 0618
            get 
            {
                OnAccess();
                // GetValue<bool> decides what a missing stored value becomes. This getter does no
                // null handling of its own.
                return RawData.GetValue<bool>(ObjectDescriptors.ReportingSlice.Properties.IsProjectContentProtected); 
            }
#pragma warning restore 0618
        }

        /// <summary>
        /// Provides access to the history data of the <see cref="ObjectProperties.Definition">Definition</see> property.
        /// </summary>
        public string Definition
        {
#pragma warning disable 0618
            get 
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingSlice.Properties.Definition); 
            }
#pragma warning restore 0618
        }
    }
}
