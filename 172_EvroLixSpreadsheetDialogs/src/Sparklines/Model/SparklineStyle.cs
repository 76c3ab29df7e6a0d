namespace EvroLix.SpreadsheetDialogs.Sparklines.Model
{
	using System.Xml.Serialization;
	using EvroLix.Forms.Colors;

	/// <summary>
	/// The look of a sparkline group: its type, the markers and their colours, the axis and how empty cells show;
	/// saved with the group through XmlSerializer.
	/// </summary>
	public class SparklineStyle
	{
		private EssentialData _markers = new EssentialData();
		private EssentialData _negative = new EssentialData();
		private EssentialData _first = new EssentialData();
		private EssentialData _last = new EssentialData();
		private EssentialData _high = new EssentialData();
		private EssentialData _low = new EssentialData();
		private Axis _axisMinimum = new Axis();
		private Axis _axisMaximum = new Axis();
		private ColorIndex _colorSeries = new ColorIndex();
		private ColorIndex _colorAxis = new ColorIndex();
		private ColorIndex _colorUnderBenchmark = new ColorIndex();
		private float _lineWeight = 1;

		/// <summary>The style of a sparkline with nothing to draw.</summary>
		public static SparklineStyle Empty
		{
			get { return new SparklineStyle(); }
		}

		[XmlAttribute("type")]
		public SparklineType Type { get; set; }

		[XmlElement("Markers")]
		public EssentialData Markers { get { return _markers; } set { _markers = value; } }

		[XmlElement("Negative")]
		public EssentialData Negative { get { return _negative; } set { _negative = value; } }

		[XmlElement("First")]
		public EssentialData First { get { return _first; } set { _first = value; } }

		[XmlElement("Last")]
		public EssentialData Last { get { return _last; } set { _last = value; } }

		[XmlElement("High")]
		public EssentialData High { get { return _high; } set { _high = value; } }

		[XmlElement("Low")]
		public EssentialData Low { get { return _low; } set { _low = value; } }

		[XmlElement("ColorSeries")]
		public ColorIndex ColorSeries { get { return _colorSeries; } set { _colorSeries = value; } }

		[XmlElement("ColorAxis")]
		public ColorIndex ColorAxis { get { return _colorAxis; } set { _colorAxis = value; } }

		[XmlElement("ColorUnderBenchmark")]
		public ColorIndex ColorUnderBenchmark { get { return _colorUnderBenchmark; } set { _colorUnderBenchmark = value; } }

		/// <summary>The line width in 96-DPI pixels.</summary>
		[XmlAttribute("lineWeight")]
		public float LineWeight { get { return _lineWeight; } set { _lineWeight = value; } }

		[XmlAttribute("showAxis")]
		public bool ShowAxis { get; set; }

		[XmlElement("AxisMinimum")]
		public Axis AxisMinimum { get { return _axisMinimum; } set { _axisMinimum = value; } }

		[XmlElement("AxisMaximum")]
		public Axis AxisMaximum { get { return _axisMaximum; } set { _axisMaximum = value; } }

		/// <summary>High and low values are taken per sparkline, not for the whole group.</summary>
		[XmlAttribute("localMinMax")]
		public bool LocalMinMax { get; set; }

		[XmlAttribute("normalizeYAxis")]
		public bool NormalizeYAxis { get; set; }

		[XmlAttribute("displayEmptyDataAs")]
		public DisplayEmptyCellsAs DisplayEmptyDataAs { get; set; }
	}
}
