/*
 * A panel for one row of a TableControl that places its ColumnControl children side by side and
 * handles row selection. A click on any cell is forwarded to the row. When the table allows row
 * selection, the row then clears the other rows, selects itself, repaints with a focus rectangle
 * and raises RowSelectionChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
	/// <summary>
	/// A row of a TableControl: a panel whose ColumnControls are laid out from left to right.
	/// </summary>
	public class RowControl : Panel
	{
		public enum HeightMeasurement { Pixel, Percent, Auto }

		private ColumnCollection columns;
		private HeightMeasurement m_HeightTyp = HeightMeasurement.Auto;
		private int m_HeightPixel;
		private double m_HeightPercent;
		private bool m_Selected;
		private bool m_IsSelectable = true;
		private RowSelectionChangedHandler m_RowSelectionChanged;

		public RowControl()
		{
			columns = new ColumnCollection(this);
			// Each column added through Columns gets its Click routed to the row, so clicking
			// inside a cell selects the row.
			columns.AddColumn += new ColumnHandler(Columns_AddColumn);
		}

		public ColumnCollection Columns
		{
			get { return columns; }
		}

		/// <summary>
		/// Unlike the column width properties, the height settings trigger no layout or repaint
		/// when changed.
		/// </summary>
		public HeightMeasurement HeightTyp
		{
			get { return m_HeightTyp; }
			set { m_HeightTyp = value; }
		}

		public int HeightPixel
		{
			get { return m_HeightPixel; }
			set { m_HeightPixel = value; }
		}

		public double HeightPercent
		{
			get { return m_HeightPercent; }
			set { m_HeightPercent = value; }
		}

		public bool IsSelectable
		{
			get { return m_IsSelectable; }
			set { m_IsSelectable = value; }
		}

		public bool Selected
		{
			get { return m_Selected; }
			set
			{
				// Setting the same value again returns early, so the event fires only on a real
				// change.
				if (m_Selected == value)
					return;
				m_Selected = value;
				this.Invalidate(true);
				// The index is the row's position among its parent's controls, or -1 when the row
				// has no parent.
				if (m_RowSelectionChanged != null)
					m_RowSelectionChanged(this, new RowSelectionChangedArgs(Parent == null ? -1 : Parent.Controls.IndexOf(this), value));
			}
		}

		public event RowSelectionChangedHandler RowSelectionChanged
		{
			add { m_RowSelectionChanged += value; }
			remove { m_RowSelectionChanged -= value; }
		}

		private void Columns_AddColumn(object sender, ColumnArgs e)
		{
			if (e.Column != null)
				e.Column.Click += new EventHandler(Column_Click);
		}

		private void Column_Click(object sender, EventArgs e)
		{
			this.OnClick(e);
		}

		/// <summary>
		/// A click selects the row where its table allows row selection and the row is selectable.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			TableControl oTable = Parent as TableControl;
			if (oTable != null && oTable.AllowRowSelect && m_IsSelectable)
			{
				// Every other row is cleared through its Selected setter. Each row that was
				// selected therefore raises its own event before this row raises its event.
				foreach (RowControl oRow in oTable.Rows)
				{
					if (oRow != this)
						oRow.Selected = false;
				}
				this.Selected = true;
			}
			base.OnClick(e);
		}

		/// <summary>
		/// Pixel columns keep their width, percent and auto columns share what is left of the client width.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			int iFixed = 0, iAuto = 0;
			double dPercent = 0;
			foreach (Control oControl in Controls)
			{
				ColumnControl oCol = oControl as ColumnControl;
				if (oCol == null || !oCol.Visible) continue;
				// The first pass totals pixel widths, percent values and the count of auto columns
				// over visible columns only. Hidden or non-column controls are skipped and keep
				// their bounds.
				if (oCol.WidthType == ColumnControl.WidthMeasurement.Pixel) iFixed += oCol.WidthPixel;
				else if (oCol.WidthType == ColumnControl.WidthMeasurement.Percent) dPercent += oCol.WidthPercent;
				else iAuto++;
			}
			int iFree = Math.Max(0, ClientSize.Width - iFixed);
			// Example: a 500 px row holding a 100 px column, a 20 % column and two auto columns
			// gives iFree 400. The percent column gets 80 px, iFreeAfterPercent is 320, and each
			// auto column gets 160. A percent total above 100 leaves 0 for the auto columns.
			int iFreeAfterPercent = Math.Max(0, iFree - (int)(iFree * dPercent / 100));
			int x = 0;
			foreach (Control oControl in Controls)
			{
				ColumnControl oCol = oControl as ColumnControl;
				if (oCol == null || !oCol.Visible) continue;
				int iWidth;
				if (oCol.WidthType == ColumnControl.WidthMeasurement.Pixel) iWidth = oCol.WidthPixel;
				else if (oCol.WidthType == ColumnControl.WidthMeasurement.Percent) iWidth = (int)(iFree * oCol.WidthPercent / 100);
				else iWidth = iFreeAfterPercent / iAuto;
				oCol.SetBounds(x, 0, iWidth, ClientSize.Height);
				x += iWidth;
			}
			base.OnLayout(levent);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_Selected)
				ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
		}
	}
}
