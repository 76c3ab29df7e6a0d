using System.Drawing;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
	/// <summary>
	/// TORVODEX Style of a DataGridView Control
	/// </summary>
	public class TORVODEXSharedStringGridStyle
	{
		/// <summary>
		/// Locked Constructor. This type provides only static methods
		/// </summary>
		private TORVODEXSharedStringGridStyle()
		{
		}

		/// <summary>
		/// Get TORVODEX Style of a ColumnHeader Cell
		/// </summary>
		/// <returns>DataGridViewCellStyle of a ColumnHeader Cell</returns>
		public static DataGridViewCellStyle HeaderColumnStyle()
		{
			DataGridViewCellStyle oStyle = new DataGridViewCellStyle();
			oStyle.Alignment = DataGridViewContentAlignment.BottomLeft;
			// Each call builds new style and Font objects, so grids never share one instance.
			oStyle.BackColor = Color.FromArgb(2, 70, 148);
			oStyle.Font = new Font("Tahoma", 8.0f, FontStyle.Bold);
			oStyle.ForeColor = Color.White;
			oStyle.WrapMode = DataGridViewTriState.True;
			return oStyle;
		}

		/// <summary>
		/// Get TORVODEX Style of a DataGridView Alternating Rows
		/// </summary>
		/// <returns>DataGridViewCellStyle of a DataGridView Alternating Rows</returns>
		public static DataGridViewCellStyle AlternatingRowsDefaultCellStyle()
		{
			DataGridViewCellStyle oStyle = new DataGridViewCellStyle();
			oStyle.BackColor = Color.FromArgb(248, 248, 250);
			oStyle.Font = new Font("Tahoma", 8.0f);
			return oStyle;
		}

		/// <summary>
		/// Get TORVODEX Style of a DataGridView Rows
		/// </summary>
		/// <returns>DataGridViewCellStyle of a DataGridView Rows</returns>
		public static DataGridViewCellStyle RowsDefaultCellStyle()
		{
			DataGridViewCellStyle oStyle = new DataGridViewCellStyle();
			oStyle.BackColor = Color.FromArgb(240, 240, 240);
			oStyle.Font = new Font("Tahoma", 8.0f);
			return oStyle;
		}

		/// <summary>
		/// Style a DataGridView Control with the TORVODEX Style
		/// </summary>
		/// <param name="oDataGridView">DataGridView Control</param>
		public static void SetStyle(DataGridView oDataGridView)
		{
			// 30 pixels leaves room for header text to wrap onto a second line, as set in
			// HeaderColumnStyle.
			oDataGridView.ColumnHeadersHeight = 30;
			oDataGridView.ColumnHeadersDefaultCellStyle = HeaderColumnStyle();
			oDataGridView.RowsDefaultCellStyle = RowsDefaultCellStyle();
			oDataGridView.AlternatingRowsDefaultCellStyle = AlternatingRowsDefaultCellStyle();
		}
	}
}
