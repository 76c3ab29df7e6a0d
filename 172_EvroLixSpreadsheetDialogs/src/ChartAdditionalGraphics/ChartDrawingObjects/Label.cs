/*
 * Keeps a chart label's position and text, and turns the colors and border width of its LabelInfo
 * into GDI+ brushes and a pen, using an IColorTable to look up each color. The constructor
 * subscribes to LabelInfo.Changed and then runs the handler once, so the drawing objects exist
 * right away. Each later change rebuilds all of them. UpdateDPIForPens rescales only the border
 * pen, and the next change event puts the unscaled width back.
 */
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model;
using System.Drawing;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ChartDrawingObjects
{
    using EvroLix.Forms.Colors;

    public class Label
    {
        #region fields
        /// <summary>
        /// The constructor always overwrites this default with its colorTable argument.
        /// </summary>
        private IColorTable _colorTable = ColorTable.Empty;

        private LabelInfo _labelInfo;
        private Point _location;
        private string _text;

        private Brush _fontBrush;
        private Pen _borderPen;
        private Brush _backgroundBrush;
        #endregion

        #region Additional properties, which are not defined in LabelInfo <<
        internal LabelInfo LabelInfo
        {
            get
            {
                return _labelInfo;
            }
        }
        public Point Loacation
        {
            get
            {
                return _location;
            }
            set
            {
                _location = value;
            }
        }
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }
        #endregion

        #region ( Constructors ) <<

        public Label(LabelInfo labelInfo, IColorTable colorTable)
        {
            _colorTable = colorTable;

            _labelInfo = labelInfo;

            // Calling the handler directly makes FontBrush, BorderPen and BackgroundBrush non-null
            // before any Changed event fires; the handler ignores its sender.
            _labelInfo.Changed += new ChangedHandler(_labelInfo_Changed);
            _labelInfo_Changed(this);
        }

        #endregion

        #region private helpers <<
        /// <summary>
        /// Builds new drawing objects from the current LabelInfo each time; the pen gets
        /// BorderWidth unscaled, so any earlier DPI adjustment is lost until UpdateDPIForPens runs
        /// again.
        /// </summary>
        private void _labelInfo_Changed(object sender)
        {
            _fontBrush = new SolidBrush(_colorTable.GetColor(_labelInfo.Forecolor));
            _borderPen = new Pen(_colorTable.GetColor(_labelInfo.BorderColor));
            _borderPen.Width = _labelInfo.BorderWidth;
            _backgroundBrush = new SolidBrush(_colorTable.GetColor(_labelInfo.BackgroundColor));
        }
        #endregion
        #region Functional >>>

        /// <summary>
        /// Scales from a 96 DPI base: BorderWidth 2 at dpi 144 gives 2*144/96 = 3, and 1 at dpi 120
        /// gives 1.25, which the int cast truncates to 1; the checked cast throws OverflowException
        /// when the result is out of int range.
        /// </summary>
        public void UpdateDPIForPens(double dpi)
        {
            _borderPen.Width = checked((int) (_labelInfo.BorderWidth*dpi/96.0));
        }

        #endregion

        internal Brush FontBrush
        {
            get { return _fontBrush; }
        }

        internal Pen BorderPen
        {
            get { return _borderPen; }
        }

        internal Brush BackgroundBrush
        {
            get { return _backgroundBrush; }
        }
    }
}
