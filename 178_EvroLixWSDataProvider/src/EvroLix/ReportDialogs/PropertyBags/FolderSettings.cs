using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;

namespace EvroLix.ReportDialogs.PropertyBags
{
	/// <summary>
	/// Represent the printer settings for a bunch of reports
	/// </summary>
	public class FolderSettings
	{
		/// <summary>
		/// Gets or sets the folder identifier.
		/// </summary>
		/// <value>The folder identifier.</value>
		public Identifier FolderIdentifier
		{
			// FolderSettings is written and read with XmlSerializer, so every public read-write
			// property here becomes part of the saved XML; renaming one changes the format and old
			// XML will no longer fill it.
			get { return m_refFolderIdentifier; }
			set { m_refFolderIdentifier = value; }
		}

		/// <summary>
		/// Gets or sets if user is allowed to change the report in the selection.
		/// </summary>
		/// <value><c>true</c> if [allow report change]; otherwise, <c>false</c>.</value>
		public bool AllowReportChange
		{
			get { return m_blnAllowReportChange; }
			set { m_blnAllowReportChange = value; }
		}

		/// <summary>
		/// Gets or sets if user is allowed to change the page range.
		/// </summary>
		/// <value><c>true</c> if [allow range change]; otherwise, <c>false</c>.</value>
		public bool AllowRangeChange
		{
			get { return m_blnAllowRangeChange; }
			set { m_blnAllowRangeChange = value; }
		}
		/// <summary>
		/// Gets or sets if user is allowed to change the printer or print options.
		/// </summary>
		/// <value><c>true</c> if [allow print change]; otherwise, <c>false</c>.</value>
		public bool AllowPrintChange
		{
			get { return m_blnAllowPrintChange; }
			set { m_blnAllowPrintChange = value; }
		}
		/// <summary>
		/// Gets or sets if user is allowed to change the page setup.
		/// </summary>
		/// <value><c>true</c> if [allow page change]; otherwise, <c>false</c>.</value>
		public bool AllowPageChange
		{
			get { return m_blnAllowPageChange; }
			set { m_blnAllowPageChange = value; }
		}

		/// <summary>
		/// Gets or sets the reports settings.
		/// </summary>
		/// <value>The reports PrinterSettings.</value>
		public List<ReportSettings> ReportsCollection
		{
			get { return m_refReportsCollection;  }
			set { m_refReportsCollection = value; }
		}

		/// <summary>
		/// Gets or sets the paper size collection.
		/// </summary>
		/// <value>The paper size collection.</value>
		public List<Identifier> PaperSizeCollection
		{
			get { return m_refPaperSizeCollection; }
			set { m_refPaperSizeCollection = value; }
		}

		/// <summary>
		/// Gets or sets the paper Source collection.
		/// </summary>
		/// <value>The paper Source collection.</value>
		public List<Identifier> PaperSourceCollection
		{
			get { return m_refPaperSourceCollection; }
			set { m_refPaperSourceCollection = value; }
		}

		/// <summary>
		/// Gets or sets the paper size.
		/// </summary>
		/// <value>The size of the paper.</value>
		public Identifier PaperSize
		{
			get { return m_refCurrentPaperSize; }
			set { m_refCurrentPaperSize = value; }
		}

		/// <summary>
		/// Gets or sets the paper source.
		/// </summary>
		/// <value>The paper source.</value>
		public Identifier PaperSource
		{
			get { return m_refCurrentPaperSource; }
			set { m_refCurrentPaperSource = value; }
		}

		/// <summary>
		/// Collections start empty instead of null, so a new object serializes and can be
		/// enumerated without checks.
		/// </summary>
		private List<ReportSettings> m_refReportsCollection = new List<ReportSettings>();
		private List<Identifier> m_refPaperSizeCollection = new List<Identifier>();
		private List<Identifier> m_refPaperSourceCollection = new List<Identifier>();
		private Identifier m_refFolderIdentifier;
		private Identifier m_refCurrentPaperSize;
		private Identifier m_refCurrentPaperSource;
		private bool m_blnOverrideReportOrientation;
		/// <summary>
		/// Portrait is the default; Landscape has no field of its own and is always the inverse of
		/// this flag.
		/// </summary>
		private bool m_blnPortrait = true;
		private bool m_blnOverrideReportCentering;
		private bool m_blnCenterHorizontally;
		private bool m_blnCenterVertically;
		private bool m_blnOverrideReportMargin;
		private int m_intLeftMargin;
		private int m_intRightMargin;
		private int m_intTopMargin;
		private int m_intBottomMargin;
		private int m_intHeaderMargin;
		private int m_intFooterMargin;
		private bool m_blnOverrideReportHeader;
		/// <summary>
		/// Header and footer text start empty and are centered until changed.
		/// </summary>
		private string m_strReportHeader = "";
		private HorizontalAlignment m_enumReportHeaderAlignment = HorizontalAlignment.Center;
		private bool m_blnUseHeaderSeparatorLine;
		private bool m_blnOverrideReportFooter;
		private string m_strReportFooter = "";
		private HorizontalAlignment m_enumReportFooterAlignment = HorizontalAlignment.Center;
		private bool m_blnUseFooterSeparatorLine;
		private bool m_blnUseGlobalPageNumbering;
		private bool m_blnUseCoverPage;
		private SimplePage m_refCoverPage;
		private bool m_blnUseIndexPage;
		private SimplePage m_refIndexPage;
		private List<Font> m_refFontCollection = new List<Font>();
		private bool m_blnAllowReportChange;
		private bool m_blnAllowRangeChange;
		private bool m_blnAllowPageChange;
		private bool m_blnAllowPrintChange;
		private int m_intDefaultLeftMargin;
		private int m_intDefaultRightMargin;
		private int m_intDefaultTopMargin;
		private int m_intDefaultBottomMargin;
		private int m_intDefaultHeaderMargin;
		private int m_intDefaultFooterMargin;

		/// <summary>
		/// Gets or sets if report X use the defaut orientation.
		/// </summary>
		/// <value><c>true</c> if [Override Orientation]; otherwise, <c>false</c>.</value>
		public bool OverrideReportOrientation
		{
			get { return m_blnOverrideReportOrientation; }
			set { m_blnOverrideReportOrientation = value; }
		}
		/// <summary>
		/// Gets or sets if the report should be printted in Portrait mode.
		/// </summary>
		/// <value><c>true</c> if portrait; otherwise, <c>false</c>.</value>
		public bool Portrait
		{
			get { return m_blnPortrait; }
			set { m_blnPortrait = value; }
		}
		/// <summary>
		/// Gets or sets if the report should be printted in Landscape mode.
		/// </summary>
		/// <value><c>true</c> if landscape; otherwise, <c>false</c>.</value>
		public bool Landscape
		{
			// Setting Landscape overwrites Portrait, since both share one field; setting both in
			// sequence keeps only the last value.
			get { return !m_blnPortrait; }
			set { m_blnPortrait = !value; }
		}
		
		/// <summary>
		/// Gets or sets if report X use the defaut centering.
		/// </summary>
		/// <value><c>true</c> if [override centering]; otherwise, <c>false</c>.</value>
		public bool OverrideReportCentering
		{
			get { return m_blnOverrideReportCentering; }
			set { m_blnOverrideReportCentering = value; }
		}
		/// <summary>
		/// Gets or sets if the report should be centered Horizontally.
		/// </summary>
		/// <value><c>true</c> if [center horizontally]; otherwise, <c>false</c>.</value>
		public bool CenterHorizontally
		{
			get { return m_blnCenterHorizontally; }
			set { m_blnCenterHorizontally = value; }
		}
		/// <summary>
		/// Gets or sets if the report should be centered Vertically.
		/// </summary>
		/// <value><c>true</c> if [center vertical]; otherwise, <c>false</c>.</value>
		public bool CenterVertically
		{
			get { return m_blnCenterVertically; }
			set { m_blnCenterVertically = value; }
		}
		
		/// <summary>
		/// Gets or sets if report X use the defaut Margin.
		/// </summary>
		/// <value><c>true</c> if [override margin]; otherwise, <c>false</c>.</value>
		public bool OverrideReportMargin
		{
			get { return m_blnOverrideReportMargin; }
			set { m_blnOverrideReportMargin = value; }
		}
		/// <summary>
		/// Gets / Sets left margin
		/// </summary>
		/// <value>Left margin (mm)</value>
		public int MarginLeft
		{
			get { return m_intLeftMargin; }
			set { m_intLeftMargin = value; }
		}
		/// <summary>
		/// Gets / Sets right margin
		/// </summary>
		/// <value>Right margin (mm)</value>
		public int MarginRight
		{
			get { return m_intRightMargin; }
			set { m_intRightMargin = value; }
		}
		/// <summary>
		/// Gets / Sets top margin
		/// </summary>
		/// <value>Top margin (mm)</value>
		public int MarginTop
		{
			get { return m_intTopMargin; }
			set { m_intTopMargin = value; }
		}
		/// <summary>
		/// Gets / Sets bottom margin
		/// </summary>
		/// <value>Bottom margin (mm)</value>
		public int MarginBottom
		{
			get { return m_intBottomMargin; }
			set { m_intBottomMargin = value; }
		}

		/// <summary>
		/// Gets or sets the Header margin.
		/// </summary>
		/// <value>The Header margin (mm).</value>
		public int MarginHeader
		{
			get { return m_intHeaderMargin; }
			set { m_intHeaderMargin = value; }
		}

		/// <summary>
		/// Gets or sets the footer margin.
		/// </summary>
		/// <value>The footer margin (mm).</value>
		public int MarginFooter
		{
			get { return m_intFooterMargin; }
			set { m_intFooterMargin = value; }
		}

		/// <summary>
		/// Gets or sets if report X use the defaut Header (Header is printed at the page top).
		/// </summary>
		/// <value><c>true</c> if [override report header]; otherwise, <c>false</c>.</value>
		public bool OverrideReportHeader
		{
			get { return m_blnOverrideReportHeader; }
			set { m_blnOverrideReportHeader = value; }
		}
		/// <summary>
		/// Gets or sets the report header string.
		/// </summary>
		/// <value>The report header.</value>
		public string ReportHeaderText
		{
			get { return m_strReportHeader; }
			set { m_strReportHeader = value; }
		}
		/// <summary>
		/// Gets or sets the report header alignment.
		/// </summary>
		/// <value>The report header alignment.</value>
		public HorizontalAlignment ReportHeaderAlignment
		{
			get { return m_enumReportHeaderAlignment; }
			set { m_enumReportHeaderAlignment = value; }
		}

		/// <summary>
		/// Gets or sets if a line should be printed before the hreader.
		/// </summary>
		/// <value><c>true</c> if [Header separator line]; otherwise, <c>false</c>.</value>
		public bool HeaderSeparatorLine
		{
			get { return m_blnUseHeaderSeparatorLine; }
			set { m_blnUseHeaderSeparatorLine = value; }
		}

		/// <summary>
		/// Gets or sets if report X use the defaut footer (footer is printed at the page bottom).
		/// </summary>
		/// <value><c>true</c> if [override report footer]; otherwise, <c>false</c>.</value>
		public bool OverrideReportFooter
		{
			get { return m_blnOverrideReportFooter; }
			set { m_blnOverrideReportFooter = value; }
		}
		/// <summary>
		/// Gets or sets the report footer string.
		/// </summary>
		/// <value>The report footer.</value>
		public string ReportFooterText
		{
			get { return m_strReportFooter; }
			set { m_strReportFooter = value; }
		}

		/// <summary>
		/// Gets or sets if a line should be printed before the footer.
		/// </summary>
		/// <value><c>true</c> if [footer separator line]; otherwise, <c>false</c>.</value>
		public bool FooterSeparatorLine
		{
			get { return m_blnUseFooterSeparatorLine;}
			set { m_blnUseFooterSeparatorLine = value;}
		}

		/// <summary>
		/// Gets or sets the report footer alignment.
		/// </summary>
		/// <value>The report footer alignment.</value>
		public HorizontalAlignment ReportFooterAlignment
		{
			get { return m_enumReportFooterAlignment; }
			set { m_enumReportFooterAlignment = value; }
		}

		/// <summary>
		/// Gets or sets if global page numbering should be used.
		/// </summary>
		/// <value><c>true</c> if [use global page numbering]; otherwise, <c>false</c>.</value>
		public bool UseGlobalPageNumbering
		{
			get { return m_blnUseGlobalPageNumbering; }
			set { m_blnUseGlobalPageNumbering = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [use cover page].
		/// </summary>
		/// <value><c>true</c> if [use cover page]; otherwise, <c>false</c>.</value>
		public bool UseCoverPage
		{
			get { return m_blnUseCoverPage; }
			set { m_blnUseCoverPage = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [use index page].
		/// </summary>
		/// <value><c>true</c> if [use index page]; otherwise, <c>false</c>.</value>
		public bool UseIndexPage
		{
			get { return m_blnUseIndexPage; }
			set { m_blnUseIndexPage = value; }
		}

		/// <summary>
		/// Gets or sets the cover page.
		/// </summary>
		/// <value>The cover page.</value>
		public SimplePage CoverPage
		{
			get { return m_refCoverPage; }
			set { m_refCoverPage = value; }
		}

		/// <summary>
		/// Gets or sets the index page.
		/// </summary>
		/// <value>The index page.</value>
		public SimplePage IndexPage
		{
			get { return m_refIndexPage; }
			set { m_refIndexPage = value; }
		}

		/// <summary>
		/// Gets or sets the fonts.
		/// </summary>
		/// <value>The fonts.</value>
		public List<Font> Fonts
		{
			get { return m_refFontCollection; }
			set { m_refFontCollection = value; }
		}

		/// <summary>
		/// Gets or sets the default left margin.
		/// </summary>
		/// <value>The default left margin.</value>
		public int DefaultLeftMargin
		{
			get { return m_intDefaultLeftMargin; }
			set { m_intDefaultLeftMargin = value; }
		}
		
		/// <summary>
		/// Gets or sets the default right margin.
		/// </summary>
		/// <value>The default right margin.</value>
		public int DefaultRightMargin
		{
			get { return m_intDefaultRightMargin; }
			set { m_intDefaultRightMargin = value; }
		}
		
		/// <summary>
		/// Gets or sets the default top margin.
		/// </summary>
		/// <value>The default top margin.</value>
		public int DefaultTopMargin
		{
			get { return m_intDefaultTopMargin; }
			set { m_intDefaultTopMargin = value; }
		}
		
		/// <summary>
		/// Gets or sets the default bottom margin.
		/// </summary>
		/// <value>The default bottom margin.</value>
		public int DefaultBottomMargin
		{
			get { return m_intDefaultBottomMargin; }
			set { m_intDefaultBottomMargin = value; }
		}

		/// <summary>
		/// Gets or sets the margin of the default header.
		/// </summary>
		/// <value>The default header margin.</value>
		public int DefaultHeaderMargin
		{
			get { return m_intDefaultHeaderMargin; }
			set { m_intDefaultHeaderMargin = value; }
		}

		/// <summary>
		/// Gets or sets the margin of the default footer.
		/// </summary>
		/// <value>The default footer margin.</value>
		public int DefaultFooterMargin
		{
			get { return m_intDefaultFooterMargin; }
			set { m_intDefaultFooterMargin = value; }
		}

		/// <summary>
		/// Serialize FolderSettings objects to XML.
		/// </summary>
		/// <param name="folderSettings"></param>
		/// <returns></returns>
		public static string SerializeToXml(FolderSettings folderSettings)
		{
			// The XmlSerializer output is parsed again so the root element can be trimmed before
			// it is returned.
			var xmlSerializer = new XmlSerializer(typeof(FolderSettings));
			using (var stringWriter = new StringWriter())
			{
				xmlSerializer.Serialize(stringWriter, folderSettings);
				XmlDocument sourceDoc = new XmlDocument();
				sourceDoc.LoadXml(stringWriter.ToString());
				// The root node is looked up by the class name, which is the root element name
				// XmlSerializer uses when no other root is configured.
				var selectSingleNode = sourceDoc.SelectSingleNode("/" + typeof(FolderSettings).Name);
				// Removing every root attribute drops the namespace declarations that
				// XmlSerializer adds, so the stored XML has a plain root element; OuterXml also
				// leaves out the XML declaration.
				selectSingleNode.Attributes.RemoveAll();
				return selectSingleNode.OuterXml;
			}
		}

		/// <summary>
		/// Deserialize the specified XML.
		/// </summary>
		/// <param name="xml"></param>
		/// <returns></returns>
		public static FolderSettings DeserializeFromXml(string xml)
		{
			// Unknown elements are skipped and missing ones keep the values set by the field
			// initializers, so older or partial XML still loads.
			var xmlSerializer = new XmlSerializer(typeof(FolderSettings));
			using (var stringReader = new StringReader(xml))
			{
				// The cast gives null instead of throwing if the result is not a FolderSettings;
				// malformed XML still makes Deserialize throw.
				return xmlSerializer.Deserialize(stringReader) as FolderSettings;
			}
		}
	}
}
