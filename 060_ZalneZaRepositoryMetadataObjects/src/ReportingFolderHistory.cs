using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
namespace ZalneZa.Repository.Metadata.Objects
{
	//----------------------------------------------------------------------------------------
	// Class ReportingFolderHistory
	//----------------------------------------------------------------------------------------

	#region ReportingFolderHistory class

	/// <summary>
	/// Represents a ReportingFolder object.
	/// </summary>
	[Serializable]
	public partial class ReportingFolderHistory : HistoryBase
	{

		/// <summary>
		/// Initializes a new instance of a ReportingFolderHistory.
		/// </summary>
		/// <param name="parent">The parent for the new object.</param> 
		internal ReportingFolderHistory(DataObjectBase parent)
			:base(parent)
		{

		}
			
		#region Properties

		/// <summary>
		/// A reference to the Id of the project language.
		/// </summary>
		public ObjectId IDProjectLanguage
		{
			get
			{
				// Every getter calls OnAccess before reading the raw data, so the base class can
				// prepare the history record on first use.
				base.OnAccess();
				// History values are read through the ReportingFolder property descriptors, so
				// this record's raw data follows the folder's property layout.
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingFolder.Properties.IDProjectLanguage);
			}
		}

		/// <summary>
		/// The name of the repository item.
		/// </summary>
		public string Name
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ReportingFolder.Properties.Name);
			}
		}

		/// <summary>
		/// The description of the repository item.
		/// </summary>
		public string Description
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ReportingFolder.Properties.Description);
			}
		}

		/// <summary>
		/// A reference to the Id of the parent folder.
		/// </summary>
		public ObjectId IDReportingParentFolder
		{
			get
			{
				base.OnAccess();
				// May hold a null or empty id when the folder had no parent folder at that point
				// in history.
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingFolder.Properties.IDReportingParentFolder);
			}
		}

		/// <summary>
		/// The display order of the item.
		/// </summary>
		public double ChildOrder
		{
			get
			{
				base.OnAccess();
				// The display order is stored as a double, which allows an item to be placed
				// between two neighbours without renumbering.
				return this.RawData.GetValue<double>(ObjectDescriptors.ReportingFolder.Properties.ChildOrder);
			}
		}

		/// <summary>
		/// A reference to the Id of the project name shared string.
		/// </summary>
		public ObjectId IDProjectNameSharedString
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingFolder.Properties.IDProjectNameSharedString);
			}
		}

		/// <summary>
		/// A reference to the Id of the dependendent report for the pov background.
		/// </summary>
		public ObjectId IDReporting
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingFolder.Properties.IDReporting);
			}
		}

		/// <summary>
		/// A reference to the Id of the pov background image.
		/// </summary>
		public ObjectId IDReportingPOVAreaBackground
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingFolder.Properties.IDReportingPOVAreaBackground);
			}
		}

		/// <summary>
		/// Determines if the folder is adhoc.
		/// </summary>
		public bool IsAdhoc
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<bool>(ObjectDescriptors.ReportingFolder.Properties.IsAdhoc);
			}
		}

		/// <summary>
		/// Determines if the folder is a list dependent.
		/// </summary>
		public bool IsListDependent
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<bool>(ObjectDescriptors.ReportingFolder.Properties.IsListDependent);
			}
		}

		/// <summary>
		/// Determines if the folder is a private folder.
		/// </summary>
		public bool IsPrivate
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<bool>(ObjectDescriptors.ReportingFolder.Properties.IsPrivate);
			}
		}

		/// <summary>
		/// A flag to determine if the item is a template.
		/// </summary>
		public bool IsTemplate
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<bool>(ObjectDescriptors.ReportingFolder.Properties.IsTemplate);
			}
		}

		/// <summary>
		/// A reference to the Id of the reporting folder type.
		/// </summary>
		public ObjectId IDReportingFolderType
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingFolder.Properties.IDReportingFolderType);
			}
		}

		/// <summary>
		/// A reference to the Id of the project folder content.
		/// </summary>
		public ObjectId IDProjectContent
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingFolder.Properties.IDProjectContent);
			}
		}

		/// <summary>
		/// The state of the folder content.
		/// </summary>
		public int ProjectContentState
		{
			get
			{
				base.OnAccess();
				// The content state is kept as a raw int; this class does not map it to named
				// values.
				return this.RawData.GetValue<int>(ObjectDescriptors.ReportingFolder.Properties.ProjectContentState);
			}
		}

		/// <summary>
		/// A reference to the Id of the project description shared string.
		/// </summary>
		public ObjectId IDProjectDescSharedString
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingFolder.Properties.IDProjectDescSharedString);
			}
		}

		/// <summary>
		/// Determines if the project content of the folder can change.
		/// </summary>
		public bool IsProjectContentProtected
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<bool>(ObjectDescriptors.ReportingFolder.Properties.IsProjectContentProtected);
			}
		}

		#endregion

	}

	#endregion

}
