using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
	/// <summary>
	/// A drop-down list of hatch styles, each item drawn as a sample of its pattern.
	/// </summary>
	public class HatchStyleComboBox : ComboBox
	{
		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			e.ItemHeight = 18;
			base.OnMeasureItem(e);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0 && Items[e.Index] is HatchStyle)
			{
				Rectangle r = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, e.Bounds.Width - 4, e.Bounds.Height - 4);
				using (HatchBrush brush = new HatchBrush((HatchStyle)Items[e.Index], Color.Black, Color.White))
					e.Graphics.FillRectangle(brush, r);
				e.Graphics.DrawRectangle(Pens.Gray, r);
			}
			e.DrawFocusRectangle();
			base.OnDrawItem(e);
		}
	}
}
