using EltaNor.ObjectModel.bridaLor.Engine;
using System.Drawing;

namespace EvroLix.Application
{
	/// <summary>
	/// Settings for spreadsheet popup.
	/// </summary>
	public class SpreadsheetPopupSettings
	{
		/// <summary>
		/// Engine, report and report object are set only in the constructor; the other settings can
		/// be changed later.
		/// </summary>
		EngineID engine;
		string report;
		string reportObject;
		string title;
		Point location;
		Size size;
		bool scrollbars;

		/// <summary>
		/// Creates a new instance of <see cref="SpreadsheetPopupSettings"/>.
		/// </summary>
		/// <param name="id">Specifies what to show with this popup.</param>
		/// <param name="reportUName">Report to popup</param>
		/// <param name="reportObjectName">Report object to popup.</param>
		public SpreadsheetPopupSettings(EngineID id, string reportUName, string reportObjectName)
		{
			engine = id;
			report = reportUName;
			reportObject = reportObjectName;
			// Empty location and size are the starting values; scrollbars are shown by default.
			location = Point.Empty;
			size = Size.Empty;
			scrollbars = true;
		}

		/// <summary>
		/// Gets the engine.
		/// </summary>
		public EngineID Engine
		{
			get { return engine; }
		}

		/// <summary>
		/// Gets the report.
		/// </summary>
		public string Report
		{
			get { return report; }
		}

		/// <summary>
		/// Gets the report object.
		/// </summary>
		public string ReportObject
		{
			get { return reportObject; }
		}

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		/// <summary>
		/// Gets or sets the location.
		/// </summary>
		public Point Location
		{
			get { return location; }
			set { location = value; }
		}

		/// <summary>
		/// Gets or sets the size.
		/// </summary>
		public Size Size
		{
			get { return size; }
			set { size = value; }
		}

		/// <summary>
		/// Gets or sets a bool value indicating if we should show
		/// scrollbars or not.
		/// </summary>
		public bool ShowScrollbars
		{
			get { return scrollbars; }
			set { scrollbars = value; }
		}
	}
}
