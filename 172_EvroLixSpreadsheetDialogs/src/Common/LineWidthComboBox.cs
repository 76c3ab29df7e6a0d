/*
 * Combo box whose drop-down is a line-width picker. The popup control holds the current width;
 * choosing a width in it repaints the edit area and raises LineWidthChanged again. A click or
 * Enter in the popup closes the drop-down.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs.Common
{
    public class LineWidthComboBox : CustomComboBox
    {
        private LineWidthControl _lineWidthControl = null;

        public event EventHandler<EventArgs> LineWidthChanged;

        public LineWidthComboBox()
        {
            this._lineWidthControl = new LineWidthControl();
            this.PopUpControl = _lineWidthControl;
            this._lineWidthControl.LineWidthChanged +=
                new EventHandler<EventArgs>(OnLineWidthChanged);
            this._lineWidthControl.ListBoxClicked +=
                new EventHandler<EventArgs>(OnCloseDropDown);
            this._lineWidthControl.EnterPressed +=
                new EventHandler<EventArgs>(OnCloseDropDown);
            this.SupportKeys = true;
        }

        /// <summary>
        /// Reads and writes straight through to the popup control, which owns the value.
        /// </summary>
        public float LineWidth
        {
            get
            {
                return _lineWidthControl.LineWidth;
            }
            set
            {
                _lineWidthControl.LineWidth = value;
            }
        }

        /// <summary>
        /// Only the edit portion draws text: the width, centered within the box width less 18
        /// pixels, so a width of 100 and text 20 wide put it at x=31.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
            {
                SizeF textSize = e.Graphics.MeasureString(_lineWidthControl.LineWidth.ToString(), this.Font);
                int startUpPositionX = Convert.ToInt32(Math.Round((this.Bounds.Width - textSize.Width - 18) / 2));
                int startUpPositionY = Convert.ToInt32(Math.Round((this.Bounds.Height - textSize.Height) / 2));
                //Draw text
                e.Graphics.DrawString(_lineWidthControl.LineWidth.ToString(),
                    this.Font, Brushes.Black,
                    startUpPositionX, startUpPositionY);
            }
            if ((e.State & DrawItemState.Focus) == DrawItemState.Focus)
            {
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// Invalidates first so the edit area shows the new width, then forwards the event with the
        /// popup control as sender.
        /// </summary>
        protected virtual void OnLineWidthChanged(object sender, EventArgs e)
        {
            this.Invalidate();
            if (LineWidthChanged != null)
            {
                LineWidthChanged(sender, e);
            }
        }
        protected virtual void OnCloseDropDown(object sender, EventArgs e)
        {
            this.HidePopUpForm();
        }
    }
}
