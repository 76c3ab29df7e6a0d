using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Defines a Reporting Extensions Book Folder History object. 
    /// </summary>
    /// <remarks>The Reporting Book Folder History object is an object that tracks all of the changes done
    /// to <see cref="Model.Objects.ReportingBookFolder"/> objects.</remarks>
    public class ReportingBookFolderHistory : HistoryBase
    {

        /// <summary>
        /// All getters read through ReportingBookFolder property descriptors, because a history row
        /// carries the same columns as a live folder.
        /// </summary>
        internal ReportingBookFolderHistory(DataObjectBase parent) : base(parent) { }

        /// <summary>
        /// Gets the IDReportingParentBookFolder property value.
        /// </summary>
        /// <value>The IDReportingParentBookFolder property value.</value>
        public ObjectId IDReportingParentBookFolder
        {
            get
            {
                // OnAccess is called before every read so that the history data is loaded before
                // RawData is used.
                OnAccess();
                return RawData.GetValue<ObjectId>
                    (ObjectDescriptors.ReportingBookFolder.Properties.IDReportingParentBookFolder);
            }
        }

        /// <summary>
        /// Gets the IDReporting property value.
        /// </summary>
        /// <value>The IDReporting property value.</value>
        public ObjectId IDReporting
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>
                    (ObjectDescriptors.ReportingBookFolder.Properties.IDReporting);
            }
        }

        /// <summary>
        /// Gets the IDProjectNameSharedString property value.
        /// </summary>
        /// <value>The IDProjectNameSharedString property value.</value>
        public ObjectId IDProjectNameSharedString
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>
                    (ObjectDescriptors.ReportingBookFolder.Properties.IDProjectNameSharedString);
            }
        }

        /// <summary>
        /// Gets the Description property value.
        /// </summary>
        /// <value>The Description property value.</value>
        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>
                    (ObjectDescriptors.ReportingBookFolder.Properties.Description);
            }
        }

        /// <summary>
        /// Gets the ChildOrder property value.
        /// </summary>
        /// <value>The ChildOrder property value.</value>
        public double ChildOrder
        {
            get
            {
                OnAccess();
                // ChildOrder is read as a double, so ordering values between whole numbers can be
                // kept.
                return RawData.GetValue<double>
                    (ObjectDescriptors.ReportingBookFolder.Properties.ChildOrder);
            }
        }

        /// <summary>
        /// Gets the IDReportingBookFolderType property value.
        /// </summary>
        /// <value>The IDReportingBookFolderType property value.</value>
        public ObjectId IDReportingBookFolderType
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>
                    (ObjectDescriptors.ReportingBookFolder.Properties.IDReportingBookFolderType);
            }
        }

        /// <summary>
        /// Gets the Name property value.
        /// </summary>
        /// <value>The Name property value.</value>
        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>
                    (ObjectDescriptors.ReportingBookFolder.Properties.Name);
            }
        }

        /// <summary>
        /// Gets the IDProjectDescSharedString property value.
        /// </summary>
        /// <value>The IDProjectDescSharedString property value.</value>
        public ObjectId IDProjectDescSharedString
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>
                    (ObjectDescriptors.ReportingBookFolder.Properties.IDProjectDescSharedString);
            }
        }

        /// <summary>
        /// Gets the IDProjectContent property value.
        /// </summary>
        /// <value>The IDProjectContent property value.</value>
        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>
                    (ObjectDescriptors.ReportingBookFolder.Properties.IDProjectContent);
            }
        }

        /// <summary>
        /// Gets the ProjectContentState property value.
        /// </summary>
        /// <value>The ProjectContentState property value.</value>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                // The state is returned as the raw int. The live object maps it to the
                // ProjectContentState enum.
                return RawData.GetValue<int>
                    (ObjectDescriptors.ReportingBookFolder.Properties.ProjectContentState);
            }
        }

        /// <summary>
        /// Gets the IsProjectContentProtected property value.
        /// </summary>
        /// <value>The IsProjectContentProtected property value.</value>
        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>
                    (ObjectDescriptors.ReportingBookFolder.Properties.IsProjectContentProtected);
            }
        }

    }

}
