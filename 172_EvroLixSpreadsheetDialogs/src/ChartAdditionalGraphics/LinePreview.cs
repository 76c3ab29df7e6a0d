/*
 * Draws a preview of one line style taken from a LineGraphicsItemInfo. Once a model is assigned,
 * its Changed event rebuilds the pen from the model's colour, width and dash style and repaints.
 * Size changes recompute where the horizontal line sits. When the control is both Selected and
 * under the mouse, a highlighted rectangle replaces the plain background. Set the colour table
 * before assigning the model, because the pen and the label object read it at that moment.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using EvroLix.Forms.Colors;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ChartDrawingObjects;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model;
using Label = EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ChartDrawingObjects.Label;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
    public class LinePreview : UserControl
    {
        #region CONSTANTS
        /// <summary>
        /// Margin in pixels kept around the line on every side.
        /// </summary>
        private const int indent = 5;
        #endregion //CONSTANTS

        #region FIELDS
        private IColorTable  _colorTable = ColorTable.Empty;

        private LineGraphicsItemInfo _model;

        private Brush _backGroundBrush;
        private Pen _linePen;

        private Pen _selectionBorderColor;
        private Brush _selectionColor;

        /// <summary>
        /// Vertical middle of the area inside the margins, set in OnSizeChanged; OnPaint adds
        /// indent back to get the y coordinate.
        /// </summary>
        private int _heightCenter;
        private int _lineWidth;

        private Rectangle _selectionRectangle;

        /// <summary>
        /// True between MouseEnter and MouseLeave; OnPaint needs it together with _selected to draw
        /// the highlight.
        /// </summary>
        private bool _mouseOwer;

        private Label _label;

        private bool _selected;
        #endregion //FIELDS

        #region CONSTRUCTORS
        public LinePreview(IContainer container)
        {
            container.Add(this);

            InitializeComponent();

            Initialize();
        }

        public LinePreview()
        {
            InitializeComponent();

            Initialize();
        }
        #endregion //CONSTRUCTORS

        #region PROPERTIES
        public LineGraphicsItemInfo LineItemInfo
        {
            get { return _model; }
            set 
            {
                // The checks run before the old model is unhooked, so assigning the same
                // instance again or assigning null keeps the current model set and listened to.
                if (object.ReferenceEquals(_model, value))
                    return;

                if (value == null)
                    return;

                // The old model is unhooked first so its changes no longer repaint this control.
                if (_model != null)
                {
                    _model.Changed -= new ChangedHandler(_model_Changed);
                }

                this._model = value;

                _model.Changed += new ChangedHandler(_model_Changed);
                // Builds the pen right away instead of waiting for the model's next change.
                _model_Changed(this);

                // создаём подпись
                _label = new Label(_model.Label, _colorTable);
                _label.Text = "27";
            }
        }

        public bool Selected
        {
            get { return _selected; }
            set 
            {
                // Repaints only when the value actually changes.
                if (value != _selected)
                {
                    _selected = value;
                    Invalidate();
                }
            }
        }
        #endregion //PROPERTIES

        #region OVERRIDES
        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                // Drops this control's handler from the model's Changed event when the control is
                // disposed.
                UnbindEvents();
            }

            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The highlight needs both flags, so a selected control without the pointer over it
            // shows the plain background.
            if (_selected &&
                _mouseOwer)
            {
                e.Graphics.FillRectangle(_selectionColor, _selectionRectangle);
                e.Graphics.DrawRectangle(_selectionBorderColor, _selectionRectangle);
            }
            else
            {
                e.Graphics.FillRectangle(_backGroundBrush, e.ClipRectangle);
            }

            // Without a model only the background is painted.
            if (_model == null)
                return;

            // For a 100 x 30 control, _lineWidth is 90 and _heightCenter is (30 - 10) / 2 = 10, so
            // the line runs from (5, 15) to (90, 15).
            e.Graphics.DrawLine(_linePen,
                                indent,
                                indent + _heightCenter,
                                _lineWidth,
                                indent + _heightCenter);
        }


        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // Rebuilt so later paints use the new background colour.
            _backGroundBrush = new SolidBrush(BackColor);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The base handler runs only for non-null arguments, while the geometry below is
            // recomputed either way.
            if (e != null)
                base.OnSizeChanged(e);

            _heightCenter = (Bounds.Height - 2 * indent) / 2;
            _lineWidth = Bounds.Width - 2 * indent;

            // One pixel short on width and height, so the outline's right and bottom edges are
            // drawn inside the control.
            _selectionRectangle = new Rectangle(0,
                                                0,
                                                Bounds.Width - 1,
                                                Bounds.Height - 1);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            _mouseOwer = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            _mouseOwer = false;
            Invalidate();
        }
        #endregion //OVERRIDES

        #region METHODS
        public void SetColorTable(IColorTable colorTable)
        {
            if (colorTable != null)
            {
                _colorTable = colorTable;
            }
            else
            {
                _colorTable = ColorTable.Empty;
            }
        }

        public IColorTable GetColorTable()
        {
            return _colorTable;
        }
        #endregion //METHODS

        #region INITIALIZATION

        private void InitializeComponent()
        {
            SuspendLayout();

            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            ResumeLayout(false);
        }

        private void Initialize()
        {
            // Together these make all painting go through OnPaint into a double buffer.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            _model = null;

            if (VisualStyleInformation.IsSupportedByOS &&
                VisualStyleInformation.IsEnabledByUser)
            {
                _selectionBorderColor = new Pen(VisualStyleInformation.TextControlBorder);
                _selectionColor = new SolidBrush(VisualStyleInformation.ControlHighlightHot);
            }
            else
            {
                _selectionBorderColor = new Pen(Color.FromArgb(10, 36, 106));
                _selectionColor = new SolidBrush(Color.FromArgb(182, 189, 210));
            }

            _selectionRectangle = Rectangle.Empty;

            _backGroundBrush = new SolidBrush(BackColor);

            _mouseOwer = false;

            // _model was just set to null, so this returns without building a pen.
            _model_Changed(this);
        }

        void _model_Changed(object sender)
        {
            if (_model == null)
                return;

            // The colour is resolved through the colour table, while width and dash style come
            // straight from the model.
            _linePen = new Pen(_colorTable.GetColor(_model.Color));
            _linePen.Width = _model.Width;
            _linePen.DashStyle = _model.LineType;

            Invalidate();
        }

        public void UnbindEvents()
        {
            if (_model != null)
            {
                _model.Changed -= new ChangedHandler(_model_Changed);
            }
        }
        #endregion //INITIALIZATION
    }
}
