/*
 * Describes a book of reports with its page setup, header and footer captions and its reports, and
 * converts it to and from XML. Load and Save call LoadDefinition and SaveDefinition with full set
 * to true, so the base Book data is handled first; internal callers can pass false to handle only
 * the report part. The page settings sit in one ReportLayout element, followed by sibling Header,
 * Footer and Reports elements. Every SelectElement or BeginElement is paired with an unselect or
 * end, so each read and write happens at the right nesting level.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider.Books
{
	[DataContract]
	public class ReportBook : Book
	{
		/// <summary>
		/// The lists and both captions exist from construction on. Both lists have private setters
		/// and are filled in place by LoadDefinition.
		/// </summary>
		public ReportBook()
		{
			AvailablePaperSizes = new List<PaperSize>();
			Reports = new List<BookReport>();
			Header = new PageCaption();
			Footer = new PageCaption();
		}

		[DataMember]
		public ReportLayoutMode ReportLayout { get; set; }

		[DataMember]
		public BookEditMode EditMode { get; set; }

		[DataMember]
		public bool GlobalPageNumbering { get; set; }

		[DataMember]
		public PaperSize PaperSize { get; set; }

		[DataMember]
		public List<PaperSize> AvailablePaperSizes { get; private set; }

		/// <summary>
		/// True exactly when PaperSize is null. Setting true clears PaperSize, while setting false
		/// does nothing, so an explicit size only comes from assigning PaperSize.
		/// </summary>
		[DataMember]
		public bool UseDefaultPaperSize
		{
			get
			{
				return PaperSize == null;
			}
			set
			{
				if (value)
				{
					PaperSize = null;
				}
			}
		}

		[DataMember]
		public bool Landscape { get; set; }

		[DataMember]
		public bool CenterHorizontally { get; set; }

		[DataMember]
		public bool CenterVertically { get; set; }

		[DataMember]
		public int LeftMargin { get; set; }

		[DataMember]
		public int RightMargin { get; set; }

		[DataMember]
		public int TopMargin { get; set; }

		[DataMember]
		public int BottomMargin { get; set; }

		[DataMember]
		public int HeaderMargin { get; set; }

		[DataMember]
		public int FooterMargin { get; set; }

		[DataMember]
		public ScalingMode ScalingType { get; set; }

		[DataMember]
		public int ScalingValue { get; set; }

		[DataMember]
		public bool RowHeadings { get; set; }

		[DataMember]
		public bool RowHeadingsOnlyOnFirstPage { get; set; }

		[DataMember]
		public bool ColumnHeadings { get; set; }

		[DataMember]
		public bool ColumnHeadingsOnlyOnFirstPage { get; set; }

		[DataMember]
		public bool CellGrid { get; set; }

		[DataMember]
		public PageCaption Header { get; private set; }

		[DataMember]
		public PageCaption Footer { get; private set; }

		[DataMember]
		public List<BookReport> Reports { get; private set; }

		protected override void Load(XmlLoader loader)
		{
			LoadDefinition(loader, true);
		}

		/// <summary>
		/// Paper sizes and reports are appended to the existing lists, so loading twice into one
		/// instance adds them twice.
		/// </summary>
		internal void LoadDefinition(XmlLoader loader, bool full)
		{
			if (full)
			{
				base.Load(loader);
			}

			// Without a ReportLayout element the method returns here, and Header, Footer and
			// Reports are not read either.
			if (!loader.SelectElement("ReportLayout"))
			{
				return;
			}

			loader.ReadElement<ReportLayoutMode>("LayoutMode", value => ReportLayout = value);
			loader.ReadElement<BookEditMode>("EditMode", value => EditMode = value);
			loader.ReadElement<bool>("GlobalPageNumbering", value => GlobalPageNumbering = value);
			loader.ReadElement<bool>("Landscape", value => Landscape = value);
			loader.ReadElement<bool>("CenterHorizontally", value => CenterHorizontally = value);
			loader.ReadElement<bool>("CenterVertically", value => CenterVertically = value);

			if (loader.SelectElement("Margins"))
			{
				loader.ReadElement<int>("Left", value => LeftMargin = value);
				loader.ReadElement<int>("Right", value => RightMargin = value);
				loader.ReadElement<int>("Top", value => TopMargin = value);
				loader.ReadElement<int>("Bottom", value => BottomMargin = value);
				loader.ReadElement<int>("Header", value => HeaderMargin = value);
				loader.ReadElement<int>("Footer", value => FooterMargin = value);
				loader.UnselectElement();
			}

			if (loader.SelectElement("Scaling"))
			{
				loader.ReadAttribute<ScalingMode>("Mode", value => ScalingType = value);
				loader.ReadAttribute<int>("Factor", value => ScalingValue = value);
				loader.UnselectElement();
			}

			/// Paper size must be loaded / saved before available list of paper sizes
			PaperSize = PaperSize.Load(loader);

			// PaperSize.Load runs once per child of PaperSizes, and each result is appended to
			// AvailablePaperSizes.
			if (loader.SelectElement("PaperSizes"))
			{
				loader.ForEachChildElement(() => AvailablePaperSizes.Add(PaperSize.Load(loader)));
				loader.UnselectElement();
			}

			loader.ReadElement<bool>("RowHeadings", value => RowHeadings = value);
			loader.ReadElement<bool>("RowHeadingsOnlyOnFirstPage", value => RowHeadingsOnlyOnFirstPage = value);
			loader.ReadElement<bool>("ColumnHeadings", value => ColumnHeadings = value);
			loader.ReadElement<bool>("ColumnHeadingsOnlyOnFirstPage", value => ColumnHeadingsOnlyOnFirstPage = value);
			loader.ReadElement<bool>("CellGrid", value => CellGrid = value);

			// Closes the ReportLayout selection, because Header, Footer and Reports are siblings
			// of it and not children.
			loader.UnselectElement();

			if (loader.SelectElement("Header"))
			{
				// A new caption replaces the existing one, so fields missing from the XML keep
				// PageCaption's constructor defaults rather than earlier values.
				Header = new PageCaption();
				Header.Load(loader);
				loader.UnselectElement();
			}

			if (loader.SelectElement("Footer"))
			{
				Footer = new PageCaption();
				Footer.Load(loader);
				loader.UnselectElement();
			}

			if (loader.SelectElement("Reports"))
			{
				// A new BookReport is created on each pass before it is added, so every list entry
				// is a separate object.
				BookReport report;
				loader.ForEachChildElement
				(
					() =>
					{
						report = new BookReport();
						report.LoadInternal(loader);
						Reports.Add(report);
					}
				);
				loader.UnselectElement();
			}
		}

		protected override void Save(XmlBuilder builder)
		{
			SaveDefinition(builder, true);
		}

		/// <summary>
		/// Uses the same element names and nesting that LoadDefinition reads, so a change on one
		/// side needs the matching change on the other.
		/// </summary>
		internal void SaveDefinition(XmlBuilder builder, bool full)
		{
			if (full)
			{
				base.Save(builder);
			}
			builder.BeginElement("ReportLayout");

			builder.AddElement("LayoutMode", ReportLayout);
			builder.AddElement("EditMode", EditMode);
			builder.AddElement("GlobalPageNumbering", GlobalPageNumbering);
			builder.AddElement("Landscape", Landscape);
			builder.AddElement("CenterHorizontally", CenterHorizontally);
			builder.AddElement("CenterVertically", CenterVertically);

			builder.BeginElement("Margins");
			builder.AddElement("Left", LeftMargin);
			builder.AddElement("Right", RightMargin);
			builder.AddElement("Top", TopMargin);
			builder.AddElement("Bottom", BottomMargin);
			builder.AddElement("Header", HeaderMargin);
			builder.AddElement("Footer", FooterMargin);
			builder.EndElement();

			builder.BeginElement("Scaling");
			builder.AddAttribute("Mode", ScalingType);
			builder.AddAttribute("Factor", ScalingValue);
			builder.EndElement();

			// Nothing is written for a null PaperSize, which is the state UseDefaultPaperSize
			// reports as true.
			if (PaperSize != null)
			{
				PaperSize.Save(builder);
			}

			// The PaperSizes wrapper is written even when the list is empty.
			builder.BeginElement("PaperSizes");
			/// Paper size must be loaded / saved before available list of paper sizes
			foreach (PaperSize size in AvailablePaperSizes)
			{
				size.Save(builder);
			}
			builder.EndElement();

			builder.AddElement("RowHeadings", RowHeadings);
			builder.AddElement("RowHeadingsOnlyOnFirstPage", RowHeadingsOnlyOnFirstPage);
			builder.AddElement("ColumnHeadings", ColumnHeadings);
			builder.AddElement("ColumnHeadingsOnlyOnFirstPage", ColumnHeadingsOnlyOnFirstPage);
			builder.AddElement("CellGrid", CellGrid);
			builder.EndElement();

			if (Header != null)
			{
				builder.BeginElement("Header");
				Header.Save(builder);
				builder.EndElement();
			}

			if (Footer != null)
			{
				builder.BeginElement("Footer");
				Footer.Save(builder);
				builder.EndElement();
			}

			// The Reports wrapper is always written, and each report adds its own content through
			// SaveInternal.
			builder.BeginElement("Reports");
			foreach (BookReport report in Reports)
			{
				report.SaveInternal(builder);
			}
			builder.EndElement();
		}
	}
}
