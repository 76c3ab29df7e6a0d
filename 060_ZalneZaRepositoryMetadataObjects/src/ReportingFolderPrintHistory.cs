using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
namespace ZalneZa.Repository.Metadata.Objects
{
	//----------------------------------------------------------------------------------------
	// Class ReportingFolderPrintHistory
	//----------------------------------------------------------------------------------------

	#region ReportingFolderPrintHistory class

	/// <summary>
	/// Represents a ReportingFolderPrint object.
	/// </summary>
	[Serializable]
	public partial class ReportingFolderPrintHistory : HistoryBase
	{

		/// <summary>
		/// Initializes a new instance of a ReportingFolderPrintHistory.
		/// </summary>
		/// <param name="parent">The parent for the new object.</param> 
		internal ReportingFolderPrintHistory(DataObjectBase parent)
			:base(parent)
		{

		}
			
		#region Properties

		/// <summary>
		/// Reference to the ID of the parent reporting folder object.
		/// </summary>
		public ObjectId IDReportingFolder
		{
			get
			{
				// Every getter calls OnAccess before reading, so the base class can prepare the
				// history record on first use.
				base.OnAccess();
				// Values are read through the ReportingFolderPrint property descriptors, so the
				// raw data follows the print's property layout.
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingFolderPrint.Properties.IDReportingFolder);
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
				return this.RawData.GetValue<string>(ObjectDescriptors.ReportingFolderPrint.Properties.Name);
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
				return this.RawData.GetValue<string>(ObjectDescriptors.ReportingFolderPrint.Properties.Description);
			}
		}

		/// <summary>
		/// Reference of the ID of the XML print layout definition object.
		/// </summary>
		public ObjectId IDXMLPrintLayoutDefinition
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingFolderPrint.Properties.IDXMLPrintLayoutDefinition);
			}
		}

		/// <summary>
		/// Reference of the ID of the XML page layout definition object.
		/// </summary>
		public ObjectId IDXMLPageLayoutDefinition
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingFolderPrint.Properties.IDXMLPageLayoutDefinition);
			}
		}

		/// <summary>
		/// The layout of the print in an serialized form.
		/// </summary>
		public string XMLPrintLayout
		{
			get
			{
				base.OnAccess();
				// Returns the stored serialized text as recorded at that point in history.
				return this.RawData.GetValue<string>(ObjectDescriptors.ReportingFolderPrint.Properties.XMLPrintLayout);
			}
		}

		/// <summary>
		/// The layout of the page in an serialized form.
		/// </summary>
		public string XMLPageLayout
		{
			get
			{
				base.OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ReportingFolderPrint.Properties.XMLPageLayout);
			}
		}

		#endregion

	}

	#endregion

}
