/*
 * A Windows Forms control that edits the color stops of a gradient interior, showing the gradient
 * as a bar over a checkerboard with one thumb per stop. Assigning LinearGradientInterior stores
 * the linear form of the interior with angle 0, rebuilds the thumbs from its colors and selects
 * the first one. Add and remove operations change the interior first, then rebuild every thumb and
 * reselect by index, raising SelectionChanged. Mouse moves go to each thumb, and a left mouse-down
 * selects the thumb whose MouseOwer flag is set. Each thumb is given this control when it is
 * created.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using EvroLix.Forms.Chart;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Chart.Interiors.InteriorDefinition.Gradient;
using EvroLix.Forms.Colors;

#endregion

namespace EvroLix.SpreadsheetDialogs.Common.GradientEditor
{
    /// <summary>
    /// Editor for <see cref="GradientInterior"/>
    /// </summary>
    public class GradientStepsEditor : Control
    {
        #region Constants

        /// <summary>
        /// Specify height of gradient, related with control height
        /// </summary>
        private const float GradientHeightCoeficient = 0.8f;

        #endregion Constants
        #region Fields

        /// <summary>
        /// Thumbs follow the order in which the interior enumerates its colors, so an index into
        /// this list doubles as the color index used by CreateColorAfterIndex.
        /// </summary>
        private readonly List<GradientStepsEditorColorThumb> _stepColorThumbs = new List<GradientStepsEditorColorThumb>(0);

        /// <summary>
        /// Holds the result of AsLinearGradient, not necessarily the object that was assigned;
        /// Painter and ColorTable read it.
        /// </summary>
        private IGradientInterior _linearGradientInterior;

        /// <summary>
        /// Null until an interior is assigned and again after it is cleared; SelectedColor,
        /// OnSelectionChanged and OnMouseDown read it without a null check.
        /// </summary>
        private GradientStepsEditorColorThumb _selectedGradientStepsEditorColorThumb;

        private IContainer components;

        #endregion Fields

        #region Events

        /// <summary>
        /// Raised when new gradient stop color selected/de-selected
        /// </summary>
        public event EventHandler<GradientColorSelectedEventArgs> SelectionChanged;

        #endregion

        #region Properties

        /// <summary>
        ///   Linear gradient interior managed by this editor
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignOnly(true)]
        public IGradientInterior LinearGradientInterior
        {
            get { return _linearGradientInterior; }
            set
            {
                // Clearing resets the interior, the thumbs and the selection, but neither repaints
                // nor raises SelectionChanged.
                if (null == value) { _linearGradientInterior = null; _stepColorThumbs.Clear(); _selectedGradientStepsEditorColorThumb = null; }
                else
                {
                    // Whatever kind of gradient is assigned, the editor works on its linear form
                    // with angle 0.
                    _linearGradientInterior = value.AsLinearGradient();
                    _linearGradientInterior.Angle = 0;
                    // The thumbs must exist before SelectThumb indexes into them; Update then
                    // forces an immediate repaint.
                    InitializeThumbsFromGradientColors();
                    SelectThumb(0);
                    Invalidate();
                    Update();
                }
            }
        }
        private void InitializeThumbsFromGradientColors()
        {
            // Every rebuild creates new thumb objects, so the old selected thumb reference goes
            // stale; callers reselect by index right afterwards.
            _stepColorThumbs.Clear();

            foreach(var gradientColor in _linearGradientInterior)
                _stepColorThumbs.Add(new GradientStepsEditorColorThumb(this, gradientColor));
        }
        
        private void SelectThumb(int index)
        {
            // Clamps to the range 0 to Count-1; for example, RemoveCurrent on the first stop
            // passes -1, which becomes 0.
            var spliceIndex = NumericHelpers.EnsureBoundaries(index, 0, _stepColorThumbs.Count - 1);
            _selectedGradientStepsEditorColorThumb = _stepColorThumbs[spliceIndex];
            // No old thumb is deselected here, because callers invoke this only right after a
            // rebuild, when every thumb is new.
            _selectedGradientStepsEditorColorThumb.Selected = true;
            OnSelectionChanged();
        }


        /// <summary>
        /// Selected gradient color 
        /// </summary>
        public GradientColor SelectedColor
        {
            get { return _selectedGradientStepsEditorColorThumb.GradientColor; }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initialize new instance of editor
        /// </summary>
        public GradientStepsEditor()
        {
            InitializeComponent();
            // The control draws everything itself in OnPaint, skips the separate background erase,
            // and paints through a buffer to avoid flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Remove color selected color
        /// </summary>
        public void RemoveCurrent()
        {
            if (null == _selectedGradientStepsEditorColorThumb)
                return;

            // At least two stops are always kept: with Count 2, nothing is removed.
            if (_linearGradientInterior.Count < 3)
                return;

            // The index is read before removal because the rebuild replaces every thumb.
            var selIndex = GetSelectedThumbIndex();
            _linearGradientInterior.RemoveColor(_selectedGradientStepsEditorColorThumb.GradientColor);
            InitializeThumbsFromGradientColors();
            // Selects the stop before the removed one; removing index 0 gives -1, which is clamped
            // to 0, so the new first stop is selected.
            SelectThumb(--selIndex);
            Invalidate();
        }

        /// <summary>
        /// Add new color near to current
        /// </summary>
        public void AddNewNearToCurrent()
        {
            if (null == _selectedGradientStepsEditorColorThumb)
                return;

            var selIndex = GetSelectedThumbIndex();
            // The new color is built for the slot after the selected index, and the stop at
            // selIndex+1 in the rebuilt list is then selected.
            var gradientColor =  _linearGradientInterior.CreateColorAfterIndex(selIndex);
            _linearGradientInterior.AddColor(gradientColor);
            InitializeThumbsFromGradientColors();
            SelectThumb(++selIndex);
            Invalidate();
        }

        /// <summary>
        /// Add color
        /// </summary>
        /// <param name="color">
        /// Adding color value
        /// </param>
        public void AddColor(GradientColor color)
        {
            // Changes only the interior: the thumbs are not rebuilt and nothing is repainted.
            _linearGradientInterior.AddColor(color);
        }

        /// <summary>
        /// Add colors
        /// </summary>
        /// <param name="colors">
        /// Adding colors value
        /// </param>
        public void AddColors(List<GradientColor> colors)
        {
            // A list with fewer than two colors is ignored and the gradient stays unchanged;
            // otherwise all existing stops are replaced.
            if (colors.Count > 1)
            {
                _linearGradientInterior.ClearColors();
                foreach (var gradientColor in colors)
                {
                    _linearGradientInterior.AddColor(gradientColor);
                }

                InitializeThumbsFromGradientColors();
                SelectThumb(0);
                Invalidate();
            }
        }
        /// <summary>
        /// Change selected color position
        /// </summary>
        /// <param name="position">
        /// Position in percentage
        /// </param>
        public void ChangeSelectedColorPosition(float position)
        {
            if (null != _selectedGradientStepsEditorColorThumb)
            {
                // Only the model changes; the thumb list is not rebuilt or reordered, just
                // repainted.
                _selectedGradientStepsEditorColorThumb.GradientColor.Position = position;
                Invalidate();
            }
        }

        /// <summary>
        /// Null while no interior is set, which FillItWithGradient and ColorTable check.
        /// </summary>
        private IPainter Painter
        {
            get { return _linearGradientInterior; }
        }

        /// <summary>
        /// Finds the thumb by reference and returns -1 when the selection is not in the list.
        /// </summary>
        private int GetSelectedThumbIndex()
        {
            for (int i = 0; i < _stepColorThumbs.Count; i++)
            {
                if (_stepColorThumbs[i] == _selectedGradientStepsEditorColorThumb)
                    return i;
            }

            return -1;
        }

        #endregion

        #region internal properties
        
        internal Rectangle GradientBoundary
        {
            get
            {
                // Inset 6 px on the left and narrowed by 13 px, at 80% of the height; for example,
                // Width 200 and Height 30 give (6, 1, 187, 24).
                return new Rectangle(
                    x: 6,
                    y: 1,
                    width: Width - 10 - 3,
                    height: (int)Math.Round(Height * GradientHeightCoeficient));
            }
        }

        internal Rectangle ControlBoundary
        {
            get
            {
                // Width - 1 keeps the right edge line inside the client area.
                return new Rectangle(0, 0, Width - 1, Height);
            }
        }

        internal IColorTable ColorTable
        {
            get
            {
                var interior = Painter;
                if (null == interior)
                    return null;

                return interior.ColorTable;
            }
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Passes the selected thumb's color, so a selection must exist whenever a handler is
        /// attached.
        /// </summary>
        internal void OnSelectionChanged()
        {
            var handler = SelectionChanged;
            if (null != handler)
                handler(this, new GradientColorSelectedEventArgs(_selectedGradientStepsEditorColorThumb.GradientColor));
        }

        #endregion internal methods
        #region Methods

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Resize"/> event.
        /// </summary>
        /// <param name="e">
        /// An <see cref="T:System.EventArgs"/> that contains the event data.
        /// </param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Repaints because every boundary is derived from Width and Height.
            Invalidate();
        }

        #endregion Methods
        #region Methods

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.
        /// </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            var graphics = e.Graphics;

            var gradientBoundaryFrame = GradientBoundary;
            // Shrinks the frame by 2 px at the top and bottom; for example, (6, 1, 187, 24)
            // becomes (6, 3, 187, 20).
            gradientBoundaryFrame.Inflate(0, -2);
            FillItWithGradient(graphics, gradientBoundaryFrame);

            // The frame is drawn after the fill so that it stays visible on top.
            graphics.DrawRectangle(SystemPens.ControlDark, gradientBoundaryFrame);

            if (null != _linearGradientInterior)
            {
                // Thumbs are painted last, over the gradient bar.
                foreach (var thumb in _stepColorThumbs)
                {
                    thumb.OnPaint(e);
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseMove"/> event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.
        /// </param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Every thumb receives the move; GetSelectedThumb later relies on their MouseOwer
            // flags to find the thumb under the pointer.
            foreach (var thumb in _stepColorThumbs)
            {
                thumb.OnMouseMove(e);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Focus is taken before the button check, so any button focuses the control.
            Focus();
            if (e.Button != MouseButtons.Left) return;

            // When thumbs overlap, the first one in list order with MouseOwer set wins.
            var newSelected = GetSelectedThumb();
            if (newSelected == null) return;

            _selectedGradientStepsEditorColorThumb.Selected = false;
            _selectedGradientStepsEditorColorThumb = newSelected;
            _selectedGradientStepsEditorColorThumb.Selected = true;
            // Pressed stays set until OnMouseUp clears it.
            _selectedGradientStepsEditorColorThumb.Pressed = true;

            OnSelectionChanged();

            Invalidate();
        }

        private GradientStepsEditorColorThumb GetSelectedThumb()
        {
            foreach (var thumb in _stepColorThumbs)
            {
                if (thumb.MouseOwer)
                    return thumb;
            }

            return null;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Only a left-button release clears Pressed.
            if (e.Button != MouseButtons.Left || _selectedGradientStepsEditorColorThumb == null) return;
            _selectedGradientStepsEditorColorThumb.Pressed = false;
            Invalidate();
        }

        /// <summary>
        /// Fills the it with gradient.
        /// </summary>
        /// <param name="graphics">
        /// The graphics.
        /// </param>
        /// <param name="gradientBoundaryFrame">
        /// The gradient boundary frame.
        /// </param>
        private void FillItWithGradient(Graphics graphics, Rectangle gradientBoundaryFrame)
        {
            var painter = Painter;

            var bounds = gradientBoundaryFrame;
            // Insets the area by 2 px on each side, then grows it by 1 px; for example, (6, 3,
            // 187, 20) becomes (8, 5, 183, 16) and then (8, 5, 184, 17).
            bounds.Inflate(-2, -2);
            bounds.Width++;
            bounds.Height++;
            // The checkerboard goes down first so that see-through gradient colors show it.
            graphics.FillRectangle(HatchBrush, bounds);

            var path = new GraphicsPath();
            path.AddRectangle(bounds);
            // The brush is built for a path covering the same rectangle it fills.
            if (null != painter)
                graphics.FillRectangle(painter.GetBrush(graphics, path), bounds);
        }

        #endregion

        #region Static Fields

        /// <summary>
        ///   The hatch brush.
        /// </summary>
        private static readonly Brush HatchBrush = new HatchBrush(HatchStyle.LargeCheckerBoard, Color.Gray, Color.White);

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // Disposes the designer container created in InitializeComponent.
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
