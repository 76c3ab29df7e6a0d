using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls
{
	/// <summary>
	/// The settings of one view column (ColumnNode): width, header text, font, colour and icon,
	/// and the font, brush and alignment of its cells.
	/// </summary>
	internal class TreeColumn : ITreeColumn
	{
		private readonly ListViewBox _view;
		private readonly int _id;

		public TreeColumn(ListViewBox view, int width, int id)
		{
			_view = view;
			_id = id;
			Width = width;
			IsSortable = true;
			IsSizable = true;
			HeaderText = String.Empty;
			HeaderColor = SystemColors.ControlText;
			HeaderIcon = -1;
			ItemAlignment = HorizontalAlignment.Left;
		}

		public int Width { get; set; }
		public bool IsSortable { get; set; }
		public bool IsSizable { get; set; }
		public string HeaderText { get; set; }
		public Font HeaderFont { get; set; }
		public Color HeaderColor { get; set; }
		public int HeaderIcon { get; set; }
		/// <summary>Null: the cells take the view's font.</summary>
		public Font ItemFont { get; set; }
		/// <summary>Null: the cells take the view's text brush.</summary>
		public SolidBrush ItemBrush { get; set; }
		public HorizontalAlignment ItemAlignment { get; set; }
	}
}
