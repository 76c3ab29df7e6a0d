namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;

    using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	
    /// <summary>
    /// Repository class to support read/write operations over 'ReportingBook' object
    /// </summary>

    public class ReportingBookHistory : HistoryBase
    {
        /// <summary>
        /// The parent is the report book whose past values this entry reads.
        /// </summary>
        internal ReportingBookHistory(DataObjectBase parent) : base(parent)
        {
        }

		#region IDReportingParentBookFolder implementation

		/// <summary>
        /// Gets the object of valid time corresponding to IDReportingParentBookFolder
        /// </summary>
        public ObjectId IDReportingParentBookFolder
        {
            get
            {
                // Every getter calls OnAccess first; a new property must do the same to read
                // loaded data.
                OnAccess();
                // Gives the parent folder id at this point in history, which may differ from the
                // current folder.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBook.Properties.IDReportingParentBookFolder);
            }
        }
		#endregion

		#region Name implementation

		/// <summary>
        /// Gets the object of valid time corresponding to Name
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingBook.Properties.Name);
            }
        }
		#endregion

		#region Description implementation

		/// <summary>
        /// Gets the object of valid time corresponding to Description
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingBook.Properties.Description);
            }
        }
		#endregion

		#region IDProjectNameSharedString implementation

		/// <summary>
        /// Gets the object of valid time corresponding to IDProjectNameSharedString
        /// </summary>
        public ObjectId IDProjectNameSharedString
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBook.Properties.IDProjectNameSharedString);
            }
        }
		#endregion

		#region ChildOrder implementation

		/// <summary>
        /// Gets the object of valid time corresponding to ChildOrder
        /// </summary>
        public double ChildOrder
        {
            get
            {
                OnAccess();
                // A double, so a new order can fall between two existing ones without renumbering.
                return RawData.GetValue<double>(ObjectDescriptors.ReportingBook.Properties.ChildOrder);
            }
        }
		#endregion

		#region IsPrintable implementation

		/// <summary>
        /// Gets the object of valid time corresponding to IsPrintable
        /// </summary>
        public bool IsPrintable
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.ReportingBook.Properties.IsPrintable);
            }
        }
		#endregion

		#region IsSchedulable implementation

		/// <summary>
        /// Gets the object of valid time corresponding to IsSchedulable
        /// </summary>
        public bool IsSchedulable
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.ReportingBook.Properties.IsSchedulable);
            }
        }
		#endregion

		#region EditMode implementation

		/// <summary>
        /// Gets the object of valid time corresponding to EditMode
        /// </summary>
        public int EditMode
        {
            get
            {
                OnAccess();
                // Stored as a plain int; the meaning of each value is not defined here.
                return RawData.GetValue<int>(ObjectDescriptors.ReportingBook.Properties.EditMode);
            }
        }
		#endregion

		#region IDXMLSettingsDefinition implementation

		/// <summary>
        /// Gets the object of valid time corresponding to IDXMLSettingsDefinition
        /// </summary>
        public ObjectId IDXMLSettingsDefinition
        {
            get
            {
                OnAccess();
                // Only an id; the XML text itself is in XMLSettings below.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBook.Properties.IDXMLSettingsDefinition);
            }
        }
		#endregion

		#region IDXMLTocDefinition implementation

		/// <summary>
        /// Gets the object of valid time corresponding to IDXMLTocDefinition
        /// </summary>
        public ObjectId IDXMLTocDefinition
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBook.Properties.IDXMLTocDefinition);
            }
        }
		#endregion

		#region IDXMLPageSettingsDefinition implementation

		/// <summary>
        /// Gets the object of valid time corresponding to IDXMLPageSettingsDefinition
        /// </summary>
        public ObjectId IDXMLPageSettingsDefinition
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBook.Properties.IDXMLPageSettingsDefinition);
            }
        }
		#endregion

		#region IsDynamic implementation

		/// <summary>
        /// Gets the object of valid time corresponding to IsDynamic
        /// </summary>
        public bool IsDynamic
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.ReportingBook.Properties.IsDynamic);
            }
        }
		#endregion

		#region ReportLayoutMode implementation

		/// <summary>
        /// Gets the object of valid time corresponding to ReportLayoutMode
        /// </summary>
        public int ReportLayoutMode
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(ObjectDescriptors.ReportingBook.Properties.ReportLayoutMode);
            }
        }
		#endregion

		#region IDReportingBookType implementation

		/// <summary>
        /// Gets the object of valid time corresponding to IDReportingBookType
        /// </summary>
        public ObjectId IDReportingBookType
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBook.Properties.IDReportingBookType);
            }
        }
		#endregion

		#region IDProjectDescSharedString implementation

		/// <summary>
        /// Gets the object of valid time corresponding to IDProjectDescSharedString
        /// </summary>
        public ObjectId IDProjectDescSharedString
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBook.Properties.IDProjectDescSharedString);
            }
        }
		#endregion

		#region IDProjectContent implementation

		/// <summary>
        /// Gets the object of valid time corresponding to IDProjectContent
        /// </summary>
        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBook.Properties.IDProjectContent);
            }
        }
		#endregion

		#region ProjectContentState implementation

		/// <summary>
        /// Gets the object of valid time corresponding to ProjectContentState
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(ObjectDescriptors.ReportingBook.Properties.ProjectContentState);
            }
        }
		#endregion

		#region IsProjectContentProtected implementation

		/// <summary>
        /// Gets the object of valid time corresponding to IsProjectContentProtected
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.ReportingBook.Properties.IsProjectContentProtected);
            }
        }
		#endregion

		#region XMLSettings implementation

		/// <summary>
        /// Gets the object of valid time corresponding to XMLSettings
        /// </summary>
        public string XMLSettings
        {
            get
            {
                OnAccess();
                // The XML text as stored at this point in history; no parsing is done.
                return RawData.GetValue<string>(ObjectDescriptors.ReportingBook.Properties.XMLSettings);
            }
        }
		#endregion

		#region XMLToc implementation

		/// <summary>
        /// Gets the object of valid time corresponding to XMLToc
        /// </summary>
        public string XMLToc
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingBook.Properties.XMLToc);
            }
        }
		#endregion

		#region XMLPageSettings implementation

		/// <summary>
        /// Gets the object of valid time corresponding to XMLPageSettings
        /// </summary>
        public string XMLPageSettings
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingBook.Properties.XMLPageSettings);
            }
        }
		#endregion
    }
}
