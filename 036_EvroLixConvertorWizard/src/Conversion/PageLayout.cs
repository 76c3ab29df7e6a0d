using System;
using System.Linq;
using System.Drawing.Printing;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace EvroLix.ConvertorWizard.Conversion
{
	/// <summary>
	/// The page layout saved for a single report.
	/// </summary>
	[Serializable]
	public class PageLayout
	{
		#region Members

		PageSettings settings;
		#endregion

		/// <summary>
		/// Initializes a new instance of the PageLayout class.
		/// </summary>
		public PageLayout()
		{
			// Landscape, PaperSize, PaperSource and Margins are stored in this PageSettings object
			// rather than in their own fields, so they exist only through it.
			settings = new System.Drawing.Printing.PageSettings();
		}

		/// <summary>
		/// Gets or sets which property groups are displayed.
		/// </summary>
		public PropertiesDefinition PropertyGroups { get; set; }

		/// <summary>
		/// Gets or sets whether to apply Landscape settings.
		/// </summary>
		public bool Landscape
		{
			get { return settings.Landscape; }
			set { settings.Landscape = value; }
		}

		/// <summary>
		/// Gets or sets whether the default paper size should be used.
		/// </summary>
		public bool UseDefaultPaperSize { get; set; }

		/// <summary>
		/// Paper size details.
		/// </summary>
		public PaperSize PaperSize
		{
			// With UseDefaultPaperSize set, the getter returns null even though a size may be
			// stored; the serializer then writes no explicit size. PaperSource below follows the
			// same rule.
			get { return (UseDefaultPaperSize) ? null : settings.PaperSize; }
			set { settings.PaperSize = value; }
		}

		/// <summary>
		/// Gets or sets whether the default paper source shuold be used.
		/// </summary>
		public bool UseDefaultPaperSource { get; set; }

		/// <summary>
		/// Paper source details.
		/// </summary>
		public PaperSource PaperSource
		{
			get { return (UseDefaultPaperSource) ? null : settings.PaperSource; }
			set { settings.PaperSource = value; }
		}

		/// <summary>
		/// Gets or sets whether the report should center over the page.
		/// </summary>
		public bool CenterHorizontally { get; set; }

		/// <summary>
		/// Gets or sets whether the report should center over the page.
		/// </summary>
		public bool CenterVertically { get; set; }

		/// <summary>
		/// Gets or sets the report page margins.
		/// </summary>
		public Margins Margins
		{
			get
			{
				// The getter never returns null: missing margins are replaced with a new default
				// Margins object, which then stays stored in the settings.
				if (settings.Margins == null)
					settings.Margins = new Margins();

				return settings.Margins;
			}
			set { settings.Margins = value; }
		}

		/// <summary>
		/// Gets or sets the header margin.
		/// </summary>
		public int HeaderMargin { get; set; }

		/// <summary>
		/// Gets or sets the footer margin.
		/// </summary>
		public int FooterMargin { get; set; }

		/// <summary>
		/// Loads page layout from xml string.
		/// </summary>
		/// <param name="xml">The page layout.</param>
		/// <returns>The PageLayout instance.</returns>
		public static PageLayout Load(string xml)
		{
			// Any failure gives null instead of an exception; the resolver is cleared so no
			// external DTDs or entities are fetched.
			try
			{
				XmlTextReader reader = new XmlTextReader(xml, XmlNodeType.Document, null);
				reader.XmlResolver = null;
				XmlSerializer xmls = new XmlSerializer(typeof(PageLayout));

				return xmls.Deserialize(reader) as PageLayout;

			}
			catch (Exception)
			{
			}

			return null;
		}

		/// <summary>
		/// Calculates pixel size from mm margin.
		/// </summary>
		/// <param name="margin">The size in mm.</param>
		/// <returns>The same size in pixel.</returns>
		public static int FromMM(int margin)
		{
			// 3.937 is the ratio used between millimetres and the pixel unit. Example: 10 mm
			// becomes round(39.37) = 39.
			return (int)Math.Round(margin * 3.937);
		}

		/// <summary>
		/// Calculates mm size from pixel margin.
		/// </summary>
		/// <param name="margin">The size in pixels.</param>
		/// <returns>The same size in mm.</returns>
		public static int ToMM(int margin)
		{
			// This is the reverse of FromMM, but rounding makes the round trip lossy. Example: 39
			// becomes round(9.906) = 10, yet 40 also becomes round(10.16) = 10.
			return (int)Math.Round(margin / 3.937);
		}

		#region Property groups

		/// <summary>
		/// Property groups that are used. These are supposed to go synronous with the PropertiesDefinition collection while it is not allowed to change the order of the groups.
		/// </summary>
		public enum PropertyGroup : int
		{
			/// <summary>
			/// These values are used as indexes into PropertiesDefinition, so renumbering or
			/// reordering them changes which stored flag each group reads.
			/// </summary>
			Paper = 0,		// Paper size and orientation
			Orientation = 1,// Paper orientation
			Centering = 2,	// Center page over page
			Margins = 3,	// Page margins
		}
		#endregion
	}
}
