/*
 * Shows the four border types in a drop-down list and draws each item as a preview shape (text for
 * none, then an ellipse, a rectangle and a rounded rectangle) instead of text. The constructor
 * picks colours from the visual style when it is active and from fixed colours otherwise.
 * OnMeasureItem and the drop-down height share the same 28-pixel item height, and OnDrawItem reads
 * the item's BorderType to choose the shape.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model;
using EvroLix.SpreadsheetDialogs.Actions;
using System.ComponentModel;
using EvroLix.SpreadsheetDialogs.Resources;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ChartDrawingObjects;
using System.Diagnostics;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ComboBoxes
{
	internal class BorderTypeCombo : ComboBox
	{
        /// <summary>
        /// The dotted selection pen is built from the border pen's colour in the constructor.
        /// </summary>
        private Pen _textControlBorderSelection,
            _textControlBorder;
        private Brush _brushControlSelected, 
            _brushControl;
		private Font _font = new Font("Microsoft Sans Serif", 8f);
		private Pen _linePreviewPen;
		public BorderTypeCombo()
		{
            this.DrawMode = DrawMode.OwnerDrawVariable;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            // Visual-style colours are used only when the OS supports visual styles and the user
            // has them enabled; otherwise the fallback colours below are used.
            if( System.Windows.Forms.VisualStyles.VisualStyleInformation.IsSupportedByOS 
                && System.Windows.Forms.VisualStyles.VisualStyleInformation.IsEnabledByUser)
            {
                _textControlBorder = new Pen(System.Windows.Forms.VisualStyles.VisualStyleInformation.TextControlBorder);
                _brushControl = new SolidBrush(SystemColors.Window);
                _brushControlSelected = new SolidBrush(System.Windows.Forms.VisualStyles.VisualStyleInformation.ControlHighlightHot);
            }
            else
            {
                _textControlBorder = new Pen(Color.FromArgb(10, 36, 106));
                _brushControl = new SolidBrush(SystemColors.Window);
                _brushControlSelected = new SolidBrush(Color.FromArgb(182, 189, 210));
            }
            _textControlBorderSelection = new Pen(_textControlBorder.Color);
            _textControlBorderSelection.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			_linePreviewPen = new Pen(Color.Black);
			this._linePreviewPen.Width = 2f;
			MaxDropDownItems = 4;
			// Four items of 28 pixels plus 2 for the frame gives 114 pixels, so all four types
			// show without scrolling.
			DropDownHeight = MaxDropDownItems * 28 + 2;
			Items.Clear();
			// Items are added only at run time, so the designer shows an empty combo.
			if (!IsInDesigenMode())
			{
				Items.Add(BorderType.none);
				Items.Add(BorderType.oval);
				Items.Add(BorderType.rectangle);
				Items.Add(BorderType.roundrectangle);
			}
		}

		/// <summary>
		/// Design mode needs both a design-time usage mode and a matching host process name; either
		/// check failing gives false.
		/// </summary>
		private bool IsInDesigenMode()
		{
			bool designTime = true ;
			designTime &= LicenseManager.UsageMode==LicenseUsageMode.Designtime ;
			designTime &= System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv" ;
			return designTime ;
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			// Every item, including the edit area, is given the same fixed height of 28 pixels.
			e.ItemHeight = 28;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem (e);
			Rectangle r;
            r = new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 1);

            // Backgrounds are painted only for list items, not the edit area; a selected item gets
            // a highlight rectangle inset by one pixel inside its bounds.
            if ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
            {
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    e.Graphics.FillRectangle(_brushControl, e.Bounds);
                    e.Graphics.FillRectangle(_brushControlSelected, r);
                    e.Graphics.DrawRectangle(_textControlBorder, r);
                }
                else
                    e.Graphics.FillRectangle(_brushControl, e.Bounds);
            }
            
            if ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
            {
                // The shape occupies the middle half of the width; list items are inset 5 pixels
                // top and bottom (28 high gives 18), the edit area only 2.
                r = new Rectangle(e.Bounds.Left + e.Bounds.Width / 4, e.Bounds.Top + 5,
                    e.Bounds.Width / 2, e.Bounds.Height - 2 * 5);
            }
            else
            {
                r = new Rectangle(e.Bounds.Left + e.Bounds.Width / 4, e.Bounds.Top + 2,
                    e.Bounds.Width / 2, e.Bounds.Height - 2 * 2);
            }
            

			// The pen is reset to solid and 1 pixel before every drawing, replacing the 2-pixel
			// width set in the constructor.
			this._linePreviewPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this._linePreviewPen.Width = 1f;
			// e.Index is -1 when there is nothing to draw, so the guard keeps the Items lookup in
			// range.
			if( e.Index >= 0 && e.Index < this.MaxDropDownItems )
				switch((BorderType)Items[e.Index])
				{
					case ChartAdditionalGraphics.Model.BorderType.none:
						Size stringSize = Size.Round(e.Graphics.MeasureString(Strings.LCHG_BorderNone, _font));
						// The text is centred: with a width of 100 and a text width of 30, lft is
						// 35; the edit area moves it 2 pixels lower.
						int lft = (e.Bounds.Width - stringSize.Width) / 2;
						int tp = (e.Bounds.Height - stringSize.Height) / 2;
                        if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
                            tp = tp + 2;
                        e.Graphics.DrawString(Strings.LCHG_BorderNone, _font, Brushes.Black, lft, tp);
                        break;
                    case ChartAdditionalGraphics.Model.BorderType.oval:
						e.Graphics.DrawEllipse(_linePreviewPen, r);
						break;
					case ChartAdditionalGraphics.Model.BorderType.rectangle:
						e.Graphics.DrawRectangle(_linePreviewPen, r);
						break;
					case ChartAdditionalGraphics.Model.BorderType.roundrectangle:
						// The corner size is 30% of the item height, so 28 gives Math.Round(8.4) =
						// 8.
						DrawingObjects.DrawRoundRect(e.Graphics, r, Convert.ToInt32(Math.Round(e.Bounds.Height * 0.3)), _linePreviewPen, _brushControl, false);
						break;
				}
            // Selected items also get a dotted outline around the whole item, drawn on top of the
            // preview.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                r = new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 1);
                e.Graphics.DrawRectangle(_textControlBorderSelection, r);
            }
        }
    }
}
