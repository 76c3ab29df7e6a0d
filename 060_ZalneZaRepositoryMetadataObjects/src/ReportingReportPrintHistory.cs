/*
 * Exposes read-only history values for a report print record. Each getter calls OnAccess and then
 * reads RawData through the ReportingReportPrint property descriptors. The values are the ids of
 * the print folder, the report and the XML content definition, plus the XML content string.
 */
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;


namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingReportPrintHistory : HistoryBase
    {
        /// <summary>
        /// Only code inside the assembly can create instances, passing in the parent data object
        /// that goes to HistoryBase.
        /// </summary>
        internal ReportingReportPrintHistory(DataObjectBase parent): base(parent) {}
        
        #region Properties

        /// <summary>
        /// Gets the value of IDReportingFolderPrint. 
        /// </summary>
        public ObjectId IDReportingFolderPrint
        {
            get
            {
                // Every getter here calls OnAccess before reading RawData, and an added property
                // should keep that order.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportPrint.Properties.IDReportingFolderPrint);
            }
        }
        /// <summary>
        /// Gets the value of IDReportingReport. 
        /// </summary>
        public ObjectId IDReportingReport
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportPrint.Properties.IDReportingReport);
            }
        }
        /// <summary>
        /// Gets the value of IDXMLContentDefinition. 
        /// </summary>
        public ObjectId IDXMLContentDefinition
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportPrint.Properties.IDXMLContentDefinition);
            }
        }
        /// <summary>
        /// Gets the value of XMLContent. 
        /// </summary>
        public string XMLContent
        {
            get
            {
                OnAccess();
                // XMLContent is read as a string, while the other three properties are ObjectId
                // values.
                return RawData.GetValue<string>(ObjectDescriptors.ReportingReportPrint.Properties.XMLContent);
            }
        }
        #endregion
    }
}
