using EvroLix.ObjectModel.DrawObjects;

namespace EvroLix.DecisionView
{
	/// <summary>
	/// Contains content description of a single cell
	/// </summary>
	public class CellContent
	{
		/// <summary>
		/// The cell position
		/// </summary>
		public LPointData	cellPos;

		/// <summary>
		/// The cell content
		/// </summary>
		public string		content;

		/// <summary>
		/// The cell style name
		/// </summary>
		public string		styleName;

		/// <summary>
		/// Protects the cell which means that the content must not be overwritten on the client
		/// </summary>
		public bool			protection = true;

		/// <summary>
		/// Constructor
		/// </summary>
		public CellContent( )
		{}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="column">Column</param>
		/// <param name="row">Row</param>
		public CellContent( int column, int row )
		{
			// The column is passed first and the row second, so callers must keep that order. The
			// parameterless constructor leaves the position unset, while protection still defaults
			// to true.
			this.cellPos = new LPointData( column, row );
		}
	}
}
