/*
 * A drop-down list that previews a sample text in chosen foreground and background colors and lets
 * the user change those colors, each either solid or as a start-to-end horizontal gradient. The
 * closed box is painted by OnPaint with the two gradient brushes, and the drop-down lists two or
 * four color entries depending on ShowEndBound. Picking an entry opens MyColorDialog beside the
 * control, seeded with that entry's current color; the color chosen there goes to the matching
 * color property, which rebuilds its brush, and then OnColorChanged is raised. The four color
 * fields feed the two brushes, which OnSizeChanged, the color setters and ShowEndBound each
 * rebuild.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// A combobox drawn to show and edit the text color and background color,
    /// optionally as start/end gradients
    /// </summary>
    internal class SubComboBox : ComboBox
    {
        ///<summary>
        ///Called when a color is changed
        ///</summary>
        public event ColorChanged OnColorChanged;
        //Internal colors
        Color cLeft = Color.White;
        /// <summary>
        /// Background gradient end; cLeft is its start. Used only when ShowEndBound is true, except
        /// by the EndColor setter.
        /// </summary>
        Color cRight = Color.Black;
        /// <summary>
        /// tLeft and tRight are the text gradient's start and end; without end bounds only tLeft is
        /// used, as a solid color.
        /// </summary>
        Color tLeft = Color.Black;
        Color tRight = Color.White;
        //Drawing
        Color[] colorArray;
        /// <summary>
        /// Area of the drop-down arrow, set in OnSizeChanged; OnPaint narrows the sample text by
        /// its width.
        /// </summary>
        Rectangle buttonRect;
        Font userFont;
        /// <summary>
        /// Both brushes stay null until OnSizeChanged or a color setter builds them, and each is
        /// built over the ClientRectangle of that moment.
        /// </summary>
        System.Drawing.Drawing2D.LinearGradientBrush textBrush;
        System.Drawing.Drawing2D.LinearGradientBrush backBrush;
        /// <summary>
        /// A new dialog is created on every selection change.
        /// </summary>
        MyColorDialog clrDlg;
        string lastSelected;

        bool m_showEnd;

        public SubComboBox(Color[] colors, bool showEndBound)
        {
            colorArray = colors;
            userFont = this.Font;
            buttonRect = Rectangle.Empty;
            textBrush = null;
            backBrush = null;
            m_showEnd = showEndBound;

            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DrawMode = DrawMode.OwnerDrawVariable;
            this.IntegralHeight = true;
            this.MaxDropDownItems = 10;
            // With UserPaint set, the closed box is drawn by OnPaint rather than by the system, so
            // it shows the color sample instead of the selected entry.
            this.SetStyle(ControlStyles.UserPaint, true);
            // Gradient mode offers separate start and end entries for text and background; plain
            // mode offers one entry for each.
            if (m_showEnd)
            {
                this.Items.Add(EltaNor.ObjectProperties.Resources.Strings.STARTFORECOLOR);
                this.Items.Add(EltaNor.ObjectProperties.Resources.Strings.STARTBACKCOLOR);
                this.Items.Add(EltaNor.ObjectProperties.Resources.Strings.ENDFORECOLOR);
                this.Items.Add(EltaNor.ObjectProperties.Resources.Strings.ENDBACKCOLOR);
            }
            else
            {
                this.Items.Add(EltaNor.ObjectProperties.Resources.Strings.FORE_COLOR);
                this.Items.Add(EltaNor.ObjectProperties.Resources.Strings.BACK_COLOR);
            }
        }


        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // Screen point of the control's bottom-right corner, where the color dialog is placed.
            Point ptUR = this.PointToScreen(new Point(this.Width, this.Height));
            lastSelected = SelectedItem as string;

            // If the selected entry matches none of the names below, the dialog starts from an
            // empty Color.
            Color selectedColor = new Color();
            if (lastSelected == EltaNor.ObjectProperties.Resources.Strings.STARTBACKCOLOR || 
                lastSelected == EltaNor.ObjectProperties.Resources.Strings.BACK_COLOR)
            {
                selectedColor = this.BeginColor;
            }
            else if (lastSelected == EltaNor.ObjectProperties.Resources.Strings.STARTFORECOLOR || 
                lastSelected == EltaNor.ObjectProperties.Resources.Strings.FORE_COLOR)
            {
                selectedColor = this.BeginColorText;
            }
            else if (lastSelected == EltaNor.ObjectProperties.Resources.Strings.ENDBACKCOLOR)
            {
                selectedColor = this.EndColor;
            }
            else if (lastSelected == EltaNor.ObjectProperties.Resources.Strings.ENDFORECOLOR)
            {
                selectedColor = this.EndColorText;
            }
            // The palette passed to the constructor is handed to every dialog.
            clrDlg = new MyColorDialog(ptUR.X, ptUR.Y, colorArray,selectedColor);
            clrDlg.OnColorSelected += new colorSelected(clrDlg_OnColorSelected);
            if (clrDlg == null) return;
            clrDlg.Show();
        }

        void clrDlg_OnColorSelected(Color color)
        {
          
            // The entry is read again when the color arrives, so the color goes to whatever entry
            // is selected at that moment.
            if ((string) SelectedItem == EltaNor.ObjectProperties.Resources.Strings.STARTBACKCOLOR || 
                (string)SelectedItem == EltaNor.ObjectProperties.Resources.Strings.BACK_COLOR)
            {
                this.BeginColor = color;
            }
            else if ((string)SelectedItem == EltaNor.ObjectProperties.Resources.Strings.STARTFORECOLOR || 
                (string)SelectedItem == EltaNor.ObjectProperties.Resources.Strings.FORE_COLOR)
            {
                this.BeginColorText = color;
            }
            else if ((string)SelectedItem == EltaNor.ObjectProperties.Resources.Strings.ENDBACKCOLOR)
            {
                this.EndColor = color;
            }
            else if ((string)SelectedItem == EltaNor.ObjectProperties.Resources.Strings.ENDFORECOLOR)
            {
                this.EndColorText = color;
            }
            //fire color changed event here
            if (OnColorChanged != null)
                OnColorChanged();
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            // The height of one line of text in userFont sets the sample's height. For example, a
            // client height of 20 and a text height of 14 put the sample's top at 10 - 7 = 3.
            SizeF size = g.MeasureString("A", userFont);
            float fHeight = size.Height;
            float fWidth = this.ClientRectangle.Width - buttonRect.Width;           
            RectangleF rect = new RectangleF(2, (this.ClientRectangle.Height / 2f) - (fHeight / 2), fWidth - 2,fHeight);
            // The whole client area is filled first, so the arrow, the border and the text are
            // drawn over the background gradient.
            g.FillRectangle(backBrush, ClientRectangle);
            ControlPaint.DrawComboButton(g, buttonRect, ButtonState.Flat);
            ControlPaint.DrawBorder(g, ClientRectangle, System.Drawing.SystemPens.ControlDark.Color, ButtonBorderStyle.Solid);
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            g.DrawString(EltaNor.ObjectProperties.Resources.Strings.SAMPLE_TEXT, this.Font,textBrush, rect);
        }
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= this.Items.Count)
                return;
            // Each entry gets its text height and 1.1 times its text width; text 100 pixels wide
            // gets an item width of 110.
            SizeF sf = e.Graphics.MeasureString(Items[e.Index] as string, userFont);
            e.ItemHeight = (int)sf.Height;
            e.ItemWidth = (int)(1.1f * sf.Width);
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Only entries whose bounds start at x = 0 are drawn, and the negative index reported
            // for an empty selection is skipped.
            if (e.Index < 0 || e.Bounds.X != 0)
                return;
            e.DrawBackground();
            // A selected entry is drawn in the system highlight-text color over the highlighted
            // background that DrawBackground drew.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e.Graphics.DrawString(this.Items[e.Index] as string, userFont, SystemBrushes.HighlightText, e.Bounds);
            }
            else
            {
                e.Graphics.DrawString(this.Items[e.Index] as string, userFont, SystemBrushes.WindowText, e.Bounds);
            }
            e.DrawFocusRectangle();
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The arrow area is 15 pixels wide, beginning 14 pixels before the client width; a
            // width of 120 gives x = 106.
            buttonRect = new Rectangle(this.ClientRectangle.Width - 14, 0, 15, this.ClientRectangle.Height);
            // The brushes are rebuilt here because each gradient spans the client rectangle it was
            // built with; without end bounds both ends share one color, which gives a solid fill.
            if (this.ShowEndBound)
            {
                textBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, tLeft, tRight, 0.0f);
                backBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, cLeft, cRight, 0.0f);
            }
            else
            {
                textBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, tLeft, tLeft, 0.0f);
                backBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, cLeft, cLeft, 0.0f);
            }
        }

        #region Public Methods
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                // userFont is kept beside base.Font so that measuring and drawing of entries use
                // the font last set here.
                userFont = value;
                int iMaxHeight = (int)(this.CreateGraphics().MeasureString("A", userFont).Height);
                // The item height is one pixel less than the measured height of a line in the new
                // font.
                this.ItemHeight = iMaxHeight - 1;
            }
        }
        public Color BeginColor
        {
            get
            {
                return cLeft;
            }
            set
            {
                cLeft = value;
                // Rebuilds the background brush right away, as a gradient to cRight or as a solid
                // fill, to match ShowEndBound.
                if (this.ShowEndBound)
                {
                    backBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, cLeft, cRight, 0.0f);
                }
                else
                {
                    backBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, cLeft, cLeft, 0.0f);
                }
            }
        }
        public Color EndColor
        {
            get
            {
                return cRight;
            }
            set
            {
                cRight = value;
                // Unlike BeginColor, this always builds the two-color gradient, whatever
                // ShowEndBound is.
                backBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, cLeft, cRight, 0.0f);
            }
        }
        public Color BeginColorText
        {
            get
            {
                return tLeft;
            }
            set
            {
                tLeft = value;
                // Same rule as BeginColor, applied to the text brush.
                if (this.ShowEndBound)
                {
                    textBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, tLeft, tRight, 0.0f);
                }
                else
                {
                    textBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, tLeft, tLeft, 0.0f);
                }
            }
        }
        public Color EndColorText
        {
            get
            {
                return tRight;
            }
            set
            {
                tRight = value;
                // Always builds the text gradient from tLeft to tRight, whatever ShowEndBound is.
                textBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, tLeft, tRight, 0.0f);
            }
        }
        public bool ShowEndBound
        {
            get
            {
                return this.m_showEnd;
            }
            set
            {
                // Setting the current value again does nothing, so the entries and the selection
                // are left as they are.
                if (m_showEnd == value) return;
                m_showEnd = value;
                // Clearing the entries also clears the selection before the entries for the new
                // mode are added.
                this.Items.Clear();
                if (this.m_showEnd)
                {
                    this.Items.Add(EltaNor.ObjectProperties.Resources.Strings.STARTFORECOLOR);
                    this.Items.Add(EltaNor.ObjectProperties.Resources.Strings.STARTBACKCOLOR);
                    this.Items.Add(EltaNor.ObjectProperties.Resources.Strings.ENDFORECOLOR);
                    this.Items.Add(EltaNor.ObjectProperties.Resources.Strings.ENDBACKCOLOR);
                    // Both brushes are rebuilt for the new mode; the stored end colors are kept
                    // and come back when gradients are turned on again.
                    textBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, tLeft, tRight, 0.0f);
                    backBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, cLeft, cRight, 0.0f);

                }
                else
                {
                    this.Items.Add(EltaNor.ObjectProperties.Resources.Strings.FORE_COLOR);
                    this.Items.Add(EltaNor.ObjectProperties.Resources.Strings.BACK_COLOR);
                    textBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, tLeft, tLeft, 0.0f);
                    backBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, cLeft, cLeft, 0.0f);
                }
            }
        }
        #endregion
    }
}
