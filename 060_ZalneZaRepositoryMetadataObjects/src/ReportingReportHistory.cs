using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;


namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Read-only snapshot of a report in one revision. Every getter calls OnAccess first and reads
    /// from the history row through the ReportingReport descriptors.
    /// </summary>
    public class ReportingReportHistory : HistoryBase
    {
        internal ReportingReportHistory(DataObjectBase parent): base(parent) {}
        
        #region Properties

        /// <summary>
        /// Gets the value of IDReportingParentFolder. 
        /// </summary>
        public ObjectId IDReportingParentFolder
        {
            get
            {
                // OnAccess comes before the read so the row data is ready for RawData.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReport.Properties.IDReportingParentFolder);
            }
        }
        /// <summary>
        /// Gets the value of IDReportingReportType. 
        /// </summary>
        public ObjectId IDReportingReportType
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReport.Properties.IDReportingReportType);
            }
        }
        /// <summary>
        /// Gets the value of IDProjectLanguageDefault. 
        /// </summary>
        public ObjectId IDProjectLanguageDefault
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReport.Properties.IDProjectLanguageDefault);
            }
        }
        /// <summary>
        /// Gets the value of Name. 
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingReport.Properties.Name);
            }
        }
        /// <summary>
        /// Gets the value of Description. 
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingReport.Properties.Description);
            }
        }
        /// <summary>
        /// Gets the value of IDProjectNameSharedString. 
        /// </summary>
        public ObjectId IDProjectNameSharedString
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReport.Properties.IDProjectNameSharedString);
            }
        }
        /// <summary>
        /// Gets the value of IDProjectSharedMedia. 
        /// </summary>
        public ObjectId IDProjectSharedMedia
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReport.Properties.IDProjectSharedMedia);
            }
        }
        /// <summary>
        /// Gets the value of IDReportingPOVAreaBackground. 
        /// </summary>
        public ObjectId IDReportingPOVAreaBackground
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReport.Properties.IDReportingPOVAreaBackground);
            }
        }
        /// <summary>
        /// Gets the value of ReportStream. 
        /// </summary>
        public byte[] ReportStream
        {
            get
            {
                OnAccess();
                // The byte array is returned as RawData holds it; a caller changing it may change
                // the stored history value.
                return RawData.GetValue<byte[]>(ObjectDescriptors.ReportingReport.Properties.ReportStream);
            }
        }
        /// <summary>
        /// Gets the value of ChildOrder. 
        /// </summary>
        public double ChildOrder
        {
            get
            {
                OnAccess();
                // ChildOrder is a double, so sibling order can take values between whole numbers.
                return RawData.GetValue<double>(ObjectDescriptors.ReportingReport.Properties.ChildOrder);
            }
        }
        /// <summary>
        /// Gets the value of IDXMLReportDefinition. 
        /// </summary>
        public ObjectId IDXMLReportDefinition
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReport.Properties.IDXMLReportDefinition);
            }
        }
        /// <summary>
        /// Gets the value of IDXMLObjectDefinition. 
        /// </summary>
        public ObjectId IDXMLObjectDefinition
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReport.Properties.IDXMLObjectDefinition);
            }
        }
        /// <summary>
        /// Gets the value of IDLinkedReport. 
        /// </summary>
        public ObjectId IDLinkedReport
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReport.Properties.IDLinkedReport);
            }
        }
        /// <summary>
        /// Gets the value of OldName. 
        /// </summary>
        public string OldName
        {
            get
            {
                OnAccess();
                // OldName is read from the history row like any other column of the report.
                return RawData.GetValue<string>(ObjectDescriptors.ReportingReport.Properties.OldName);
            }
        }
        /// <summary>
        /// Gets the value of IDReportTemplate. 
        /// </summary>
        public ObjectId IDReportTemplate
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReport.Properties.IDReportTemplate);
            }
        }
        /// <summary>
        /// Gets the value of IDXMLContextDefinition. 
        /// </summary>
        public ObjectId IDXMLContextDefinition
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReport.Properties.IDXMLContextDefinition);
            }
        }
        /// <summary>
        /// Gets the value of IDXMLTemplateDefinition. 
        /// </summary>
        public ObjectId IDXMLTemplateDefinition
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReport.Properties.IDXMLTemplateDefinition);
            }
        }
        /// <summary>
        /// Gets the value of IDXMLTemplateContextDef. 
        /// </summary>
        public ObjectId IDXMLTemplateContextDef
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReport.Properties.IDXMLTemplateContextDef);
            }
        }
        /// <summary>
        /// Gets the value of IDProjectContent. 
        /// </summary>
        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReport.Properties.IDProjectContent);
            }
        }
        /// <summary>
        /// Gets the value of ProjectContentState. 
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                // Handed back as a plain int; the meaning of the values is not defined here.
                return RawData.GetValue<int>(ObjectDescriptors.ReportingReport.Properties.ProjectContentState);
            }
        }
        /// <summary>
        /// Gets the value of IDProjectDescSharedString. 
        /// </summary>
        public ObjectId IDProjectDescSharedString
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReport.Properties.IDProjectDescSharedString);
            }
        }
        /// <summary>
        /// Gets the value of IsProjectContentProtected. 
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.ReportingReport.Properties.IsProjectContentProtected);
            }
        }
        /// <summary>
        /// Gets the value of FileStream. 
        /// </summary>
        public byte[] FileStream
        {
            get
            {
                OnAccess();
                // Handed back as held in RawData, with no copy made here.
                return RawData.GetValue<byte[]>(ObjectDescriptors.ReportingReport.Properties.FileStream);
            }
        }
        /// <summary>
        /// Gets the value of XMLReport. 
        /// </summary>
        public string XMLReport
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingReport.Properties.XMLReport);
            }
        }
        /// <summary>
        /// Gets the value of XMLObjectRef. 
        /// </summary>
        public string XMLObjectRef
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingReport.Properties.XMLObjectRef);
            }
        }
        /// <summary>
        /// Gets the value of KeyStream. 
        /// </summary>
        public byte[] KeyStream
        {
            get
            {
                OnAccess();
                // Handed back as held in RawData, with no copy made here.
                return RawData.GetValue<byte[]>(ObjectDescriptors.ReportingReport.Properties.KeyStream);
            }
        }
        /// <summary>
        /// Gets the value of XMLContext. 
        /// </summary>
        public string XMLContext
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingReport.Properties.XMLContext);
            }
        }
        /// <summary>
        /// Gets the value of XMLTemplate. 
        /// </summary>
        public string XMLTemplate
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingReport.Properties.XMLTemplate);
            }
        }
        /// <summary>
        /// Gets the value of XMLTemplateContext. 
        /// </summary>
        public string XMLTemplateContext
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingReport.Properties.XMLTemplateContext);
            }
        }
        #endregion
    }
}
