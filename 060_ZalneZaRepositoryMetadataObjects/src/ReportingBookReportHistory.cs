using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents the history (values of some properties) of a specific 
    /// revision of ReportingBookReport.
    /// </summary>
    /// <remarks>
    /// History object wraps primary properties of its type for a specific object at the specific revision of the object.
    /// </remarks>
    public class ReportingBookReportHistory : HistoryBase
    {
        /// <summary>
        /// History values are read from the raw data of the parent with the property descriptors of
        /// ReportingBookReport, so they mirror that object's stored values at this revision.
        /// </summary>
        internal ReportingBookReportHistory(DataObjectBase parent) : base(parent)
        {
        }
        #region Properties

        /// <summary>
        /// Gets the value stored in the underlying property 'IDReportingBook'.
        /// </summary>
        public ObjectId IDReportingBook
        {
            get
            {
                // OnAccess runs before every read so the data is ready before the raw value is
                // taken.
                OnAccess();
                return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReport.Properties.IDReportingBook);
            }
        }

        /// <summary>
        /// Gets the value stored in the underlying property 'IDReportingReport'.
        /// </summary>
        public ObjectId IDReportingReport
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReport.Properties.IDReportingReport);
            }
        }

        /// <summary>
        /// Gets the value stored in the underlying property 'Position'.
        /// </summary>
        public int Position
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReport.Properties.Position);
            }
        }

        /// <summary>
        /// Gets the value stored in the underlying property 'IDReportingBookReportType'.
        /// </summary>
        public ObjectId IDReportingBookReportType
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReport.Properties.IDReportingBookReportType);
            }
        }

        /// <summary>
        /// Gets the value stored in the underlying property 'IDXMLSelection'.
        /// </summary>
        public ObjectId IDXMLSelection
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReport.Properties.IDXMLSelection);
            }
        }

        /// <summary>
        /// Gets the value stored in the underlying property 'IsChild'.
        /// </summary>
        public bool IsChild
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReport.Properties.IsChild);
            }
        }

        /// <summary>
        /// Gets the value stored in the underlying property 'IDProjectContent'.
        /// </summary>
        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReport.Properties.IDProjectContent);
            }
        }

        /// <summary>
        /// Gets the value stored in the underlying property 'ProjectContentState'.
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReport.Properties.ProjectContentState);
            }
        }

        /// <summary>
        /// Gets the value stored in the underlying property 'IsProjectContentProtected'.
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReport.Properties.IsProjectContentProtected);
            }
        }

        /// <summary>
        /// Gets the value stored in the underlying property 'XMLSelection'.
        /// </summary>
        public string XMLSelection
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookReport.Properties.XMLSelection);
            }
        }

        #endregion
    }
}
