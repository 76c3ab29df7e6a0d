/*
 * Pane document subclass that only forwards the parent pane, data mode and column count to its
 * base.
 */
using QuaneRaControls;

namespace EltaNor.Panes.AdHocPane
{
	/// <summary>
	/// Basislist view document
	/// </summary>
	public class BaseListViewDocument : PaneDocument
	{
		#region Constructors

		public BaseListViewDocument(Pane parent, DocDataMode mode, int columnsCount) : 
			base(parent, mode, columnsCount)
		{
		}
		#endregion

	}
}
