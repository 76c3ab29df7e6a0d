using System.Collections.Generic;

using EvroLix.ObjectModel;
using EvroLix.ObjectModel.DrawObjects;

namespace EvroLix.DecisionView
{
	/// <summary>
	/// Defines the layout and content of a onVision report
	/// </summary>
	public class ReportImportDefinition
	{
		private List<DrawOlapBlockData>			olapBlocks;
		private List<DrawListViewActiveXData>	listViews;
		private List<CellContent>				cells;
		private string							gridStylesXML;

		/// <summary>
		/// Constructor
		/// </summary>
		public ReportImportDefinition( )
		{
			// The three lists are created here so their getters never return null. The grid styles
			// string stays null until it is set, and unset styles are then worked out from the
			// report.
			olapBlocks	= new List<DrawOlapBlockData>();
			listViews	= new List<DrawListViewActiveXData>();
			cells		= new List<CellContent>();
		}

		/// <summary>
		/// The defined olap blocks
		/// </summary>
		public List<DrawOlapBlockData> OlapBlocks
		{
			// Each getter returns the live list, so callers fill the definition by adding to it.
			// There is no setter, so the list itself cannot be replaced.
			get { return olapBlocks; }
		}

		/// <summary>
		/// The defined list views
		/// </summary>
		public List<DrawListViewActiveXData> ListViews
		{
			get { return listViews; }
		}

		/// <summary>
		/// The defined detached cells
		/// </summary>
		public List<CellContent> Cells
		{
			get { return cells; }
		}

		/// <summary>
		/// The defined grid styles
		/// </summary>
		/// <remarks>This is a valid GridStyles.xml content. Styles that are not set here will be calculated out of the actual report definition.</remarks>
		public string GridStylesXML
		{
			get { return gridStylesXML; }
			set { gridStylesXML = value; }
		}
	}
}
