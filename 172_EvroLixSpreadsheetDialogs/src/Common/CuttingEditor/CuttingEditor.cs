/*
 * A Windows Forms control that previews a cutting as a shaded rectangle centred in the control and
 * lets the user edit its cutting points by dragging them or through text editors and check boxes.
 * Assigning Cutting rebuilds the list of draggable points and calls UpdateControls to show and
 * place the child editors that suit that kind of cutting. Painting builds a cached matrix that
 * moves the origin to the control's centre, and mouse input is mapped back through its inverse.
 * Event handlers on child controls are detached whenever code sets their values, so programmatic
 * updates do not echo back into the cutting.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using EvroLix.Forms;
using EvroLix.Forms.Chart.Interiors.Cutting;
using EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using ChartInteriorTest.bridaLor.FrontTier.EvroLix.SpreadsheetDialogs.Common.CuttingEditor;

namespace EvroLix.SpreadsheetDialogs.Common.CuttingEditor
{
    /// <summary>
    /// Provides capabilities for editing cutting options.
    /// </summary>
    public class CuttingEditor : Control
    {
        /// <summary>
        /// InitializeComponent has to run before BindEvents, because the handlers attach to child
        /// controls that it creates.
        /// </summary>
        public CuttingEditor()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            BindEvents();
        }

        /// <summary>
        /// Index 0 is the left border point, 1 the right border point and 2 the free point of a
        /// radial cutting; UpdateTexts and the fixed-point conversions depend on this order.
        /// </summary>
        private readonly IList<CuttingEditorBorderPoint> _points = new List<CuttingEditorBorderPoint>(2);
        private ICutting _cutting = EvroLix.Forms.Chart.Interiors.Cutting.Cutting.UnCut;
        private CuttingEditorBorderPoint _selectedPoint;
        /// <summary>
        /// Stays null until the first paint builds it, so mouse moves before then are ignored;
        /// ClearTransforms resets both matrices when the control is resized.
        /// </summary>
        private Matrix _transform;
        private Matrix _invertTransform;
        /// <summary>
        /// The shape size and origin come from the last paint and stay zero before it; point
        /// mapping and the fixed-point conversions read them.
        /// </summary>
        private int _shapeWidth;
        private int _shapeHeight;
        private int _shapeLeft;
        private int _shapeTop;

        private CheckBox checkBoxInvert;
        private CheckBox checkBoxFixed;

        /// <summary>
        /// The shape takes a third of the control's width and 70% of its height.
        /// </summary>
        private static readonly double PartialWidth = 1.0 / 3;
        private static readonly double PartialHeight = 0.7;
        private static readonly Brush cuttingShapeBrush = new SolidBrush(Color.LightBlue);
        private static readonly Pen cuttingShapePen = new Pen(Color.LightBlue);
        private BordelCuttingPointTextEdit bordelCuttingPointTextEditLeft;
        private BordelCuttingPointTextEdit bordelCuttingPointTextEditRight;
        private FreeCuttingPointTextEdit freeCuttingPointTextEdit1;

        /// <summary>
        /// The inverse is built once from _transform and cached until ClearTransforms; callers must
        /// make sure _transform is not null first.
        /// </summary>
        private Matrix InvertTransform
        {
            get
            {
                if (_invertTransform == null)
                {
                    _invertTransform = _transform.Clone();
                    _invertTransform.Invert();
                }

                return _invertTransform;
            }
        }

        internal int ShapeWidth
        {
            get
            {
                return _shapeWidth;
            }
        }
        
        internal int ShapeHeight
        {
            get
            {
                return _shapeHeight;
            }
        }

        /// <summary>
        /// Gets or sets the cutting to be edited.
        /// </summary>
        [System.ComponentModel.DesignOnly(true)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(null)]
        public ICutting Cutting
        {
            get
            {
                return _cutting;
            }

            // An UnCut cutting gets no points, and _selectedPoint is left unchanged; any other
            // cutting gets two border points, plus a free point if it is radial, and the first
            // point starts selected.
            set
            {
                _cutting = value;
                _points.Clear();

                if (!(_cutting is UnCut))
                {
                    _points.Add(new CuttingEditorBorderPoint(this,  _cutting.FirstCuttingPoint));
                    _points.Add(new CuttingEditorBorderPoint(this, _cutting.SecondCuttingPoint));

                    var radialCutting = _cutting as IRadialCutting;
                    if(radialCutting != null)
                        _points.Add(new CuttingEditorFreePoint(this, radialCutting.ThirdCuttingPoint));

                    _selectedPoint = _points[0];
                    _selectedPoint.Selected = true;
                }
                UpdateControls();
            }
        }
        /// <summary>
        /// Handlers are detached while the check boxes are set, so that setting Checked does not
        /// toggle Invert or convert the points again.
        /// </summary>
        private void UpdateControls()
        {
            UnbindEvents();
            SuspendLayout();
            checkBoxFixed.Visible = false;

            if (_cutting is IRadialCutting)
            {
                checkBoxFixed.Visible = true;
                checkBoxInvert.Visible = false;
                freeCuttingPointTextEdit1.Visible = true;
                
                ChangeVisibilityForLeftRightCuttingPointEditors(true);

                // The Fixed check box sits above the left editor; with a 200-pixel-high control, a
                // 20-pixel editor and a 17-pixel check box, y = 100 - 20 - 17 - 4 = 59.
                checkBoxFixed.Location = new Point(0,
                    Bounds.Height / 2 - bordelCuttingPointTextEditLeft.Height - checkBoxFixed.Height - 4);

                // Centres the free point editor horizontally along the bottom edge.
                freeCuttingPointTextEdit1.Location = new Point(Bounds.Width / 2 - freeCuttingPointTextEdit1.Width / 2,
                                                              Bounds.Height - freeCuttingPointTextEdit1.Height);

                CalculateLetRightCuttingPointEditorsPositon();

                if (((IRadialCutting)_cutting).ThirdCuttingPoint is CuttingPointFixed)
                {
                    checkBoxFixed.Checked = true;
                }
                else
                {
                    checkBoxFixed.Checked = false;
                }
            }else
                if(_cutting is LinearCut)
                {
                    checkBoxFixed.Visible = false;
                    checkBoxInvert.Visible = true;
                    freeCuttingPointTextEdit1.Visible = false;

                    ChangeVisibilityForLeftRightCuttingPointEditors(true);
                    CalculateLetRightCuttingPointEditorsPositon();
                }
                else
                {
                    // Any other cutting, UnCut included, hides every child editor.
                    checkBoxFixed.Visible = false;
                    checkBoxInvert.Visible = false;
                    freeCuttingPointTextEdit1.Visible = false;
                    ChangeVisibilityForLeftRightCuttingPointEditors(false);
                }

            // Runs for every kind of cutting while handlers are detached, so it only mirrors the
            // current value.
            checkBoxInvert.Checked = _cutting.Invert;
            UpdateTexts();
            ResumeLayout();
            BindEvents();
        }

        /// <summary>
        /// Centres both border editors vertically, the left one at the left edge and the right one
        /// flush with the right edge; for a height of 200 and an editor height of 20, y = 90.
        /// </summary>
        private void CalculateLetRightCuttingPointEditorsPositon()
        {
            int y = Bounds.Height / 2 - bordelCuttingPointTextEditLeft.Height / 2;

            bordelCuttingPointTextEditLeft.Location = new Point(0, y);
            bordelCuttingPointTextEditRight.Location = new Point(Bounds.Width - bordelCuttingPointTextEditRight.Width, y);
        }

        private void ChangeVisibilityForLeftRightCuttingPointEditors(bool visible)
        {
            bordelCuttingPointTextEditLeft.Visible = visible;
            bordelCuttingPointTextEditRight.Visible = visible;
        }

        /// <summary>
        /// With an empty list nothing is assigned, and the editors keep whatever points they had.
        /// </summary>
        private void UpdateTexts()
        {
            for (int i = 0; i < _points.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        bordelCuttingPointTextEditLeft.CuttingPoint = _points[0].CuttingPoint;
                        break;
                    case 1:
                        bordelCuttingPointTextEditRight.CuttingPoint = _points[1].CuttingPoint;
                        break;
                    case 2:
                        freeCuttingPointTextEdit1.CuttingPoint = _points[2].CuttingPoint;
                        break;
                }
            }
        }
        #region Overrides

        /// <summary>
        /// The cutting's orientation and the graphics transform are put back in finally, so
        /// whatever drawing changes in them does not persist even when drawing fails.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Matrix currentTransform = e.Graphics.Transform.Clone();
            CuttingOrientation orientation = _cutting.Orientation;
            try
            {
                OnDrawShape(_cutting, e.Graphics, Bounds);
            }
            finally
            {
                _cutting.Orientation = orientation;
                e.Graphics.Transform = currentTransform;
            }
        }

        /// <summary>
        /// Dropping the matrices makes the next paint re-centre on the new size, and UpdateControls
        /// moves the editors to match.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ClearTransforms();
            Invalidate();
            UpdateControls();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Point positions are known only after a paint has built the transform.
            if (_transform == null)
                return;

            // A snapshot taken before any point moves lets a rejected move be undone as a whole.
            IMementable mementable = _cutting as IMementable;
            Memento memento = mementable.CreateMemento();

            UnbindEvents();
            try
            {
                bool somethingChanged = false;
                // The non-short-circuit |= makes sure every point gets the move, even after an
                // earlier point has already reported a change.
                foreach (CuttingEditorBorderPoint point in _points)
                    somethingChanged |= point.OnMouseMove(TransformMousePosition(e.Location));

                if (somethingChanged)
                    UpdateTexts();
            }
            catch (ArgumentException)
            {
                // An ArgumentException from a point restores the snapshot, so a rejected move
                // leaves the cutting unchanged.
                mementable.SetMemento(memento);
            }
            BindEvents();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Without a selected point, which is the case for a cutting with no points, clicks do
            // nothing.
            if (_selectedPoint == null)
                return;

            if (e.Button != MouseButtons.Left)
                return;

            // Only a point currently under the mouse can take the selection; a click on empty
            // space keeps the old selection.
            CuttingEditorBorderPoint selectedPoint = GetSelectedPoint();

            if (selectedPoint == null)
                return;


            _selectedPoint.Selected = false;
            _selectedPoint = selectedPoint;
            _selectedPoint.Selected = true;
            _selectedPoint.Pressed = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_selectedPoint == null)
                return;

            if (e.Button != MouseButtons.Left)
                return;

            // Releasing the left button ends the drag but keeps the point selected.
            _selectedPoint.Pressed = false;
            Invalidate();
        }

        #endregion

        private CuttingEditorBorderPoint GetSelectedPoint()
        {
            // When points overlap, the first in list order wins: the left border point, then the
            // right, then the free point.
            foreach (CuttingEditorBorderPoint point in _points)
                if (point.MouseOwer)
                    return point;

            return null;
        }

        /// <summary>
        /// Only the width and height of rect are used, so the control's position within its parent
        /// does not affect the drawing.
        /// </summary>
        private void OnDrawShape(ICutting cutting, Graphics graphics, Rectangle rect)
        {
            GraphicsState savedState = graphics.Save();
            try
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.Transform = GetTransformMatrix(graphics, rect);
                // The shape is a fixed fraction of the control, wherever the control stands. For a
                // 300x200 control it is 100 wide and 140 high.
                _shapeWidth = (int)(rect.Width * PartialWidth);
                _shapeHeight = (int)(rect.Height * PartialHeight);
                    
                // The rectangle is centred on the translated origin; for 300x200 this gives left
                // -50 and top -70. Integer division truncates toward zero, so a width of 101 gives
                // a left of -50.
                _shapeLeft = ((0 - _shapeWidth) / 2);
                _shapeTop = ((0 - _shapeHeight) / 2);
                    
                Rectangle cuttingBorder = new Rectangle(_shapeLeft, _shapeTop, _shapeWidth, _shapeHeight);
                GraphicsPath cuttingBoarder = new GraphicsPath();
                cuttingBoarder.AddRectangle(cuttingBorder);

                // The cutting's region is clipped to the rectangle so the shaded fill never spills
                // outside the shape.
                Region cuttingBorderRegion = _cutting.CreateCuttingRegion(cuttingBoarder);
                cuttingBorderRegion.Intersect(cuttingBoarder);

                graphics.FillRegion(cuttingShapeBrush, cuttingBorderRegion);
                graphics.DrawRectangle(Pens.Gray, cuttingBorder);

                // Points are drawn after the fill and the outline so they stay visible on top.
                foreach (CuttingEditorBorderPoint point in _points)
                    point.OnDraw(graphics);
                }
            catch (Exception)
            {
            }

            // Any drawing exception is swallowed above, so this restore still runs.
            graphics.Restore(savedState);
        }

        /// <summary>
        /// Maps a client pixel into shape-centred coordinates; in a 300x200 control the mouse at
        /// (150,100) becomes (0,0).
        /// </summary>
        private Point TransformMousePosition(Point mousePoint)
        {
            Point[] transformedPoint = new[]
            {
                mousePoint   
            };
            InvertTransform.TransformPoints(transformedPoint);
            return transformedPoint[0];
        }

        /// <summary>
        /// The matrix is built once from the graphics' current transform plus a shift to the
        /// centre, and later changes to that transform are not picked up until ClearTransforms.
        /// </summary>
        private Matrix GetTransformMatrix(Graphics graphics, Rectangle rect)
        {
            if (_transform != null)
                return _transform;

            _transform = graphics.Transform.Clone();
            int centerX = rect.Width / 2;
            int centerY = rect.Height / 2;
            _transform.Translate(centerX, centerY);
            return _transform;
        }

        /// <summary>
        /// The point is placed inside a shape whose top-left corner is (0,0) and then shifted by
        /// half the shape's size; with a 100x140 shape, (100,70) becomes (50,0). The shift
        /// truncates the same way as _shapeLeft, so an odd width stays aligned with the drawn
        /// rectangle.
        /// </summary>
        internal Point CuttingPointToScreanPoint(CuttingPoint cuttingPoint)
        {
            var point =
                Point.Round(cuttingPoint.
                                GetScreenPoint(_shapeWidth, _shapeHeight, 0, 0));

            point.X += (int)(this._shapeWidth * -.5);
            point.Y += (int)(this._shapeHeight * -.5);

            return point;
        }

        private void CheckBoxInvertCheckedChanged(object sender, EventArgs e)
        {
            if (_cutting == null)
                return;

            // This flips the stored flag instead of reading Checked, and it depends on
            // UpdateControls keeping the box in step with Invert.
            _cutting.Invert = !_cutting.Invert;
            Invalidate();
        }

        private void CheckBoxFixedCheckedChanged(object sender, EventArgs e)
        {
            var radialCutting = _cutting as IRadialCutting;
            if (radialCutting == null)
                return;

            if (checkBoxFixed.Checked)
                ConvertToHorizontallyFixedPoints(radialCutting);
            else
                ConvertFromHorizontallyFixedPoints(radialCutting);


            // UpdateControls reassigns the editors to the new point objects and syncs the check
            // box without re-entering this handler.
            UpdateControls();
            Invalidate();
        }

        private void ConvertFromHorizontallyFixedPoints(IRadialCutting radialCutting)
        {
            float y = 0;
            // Reads the stored Y as a pixel offset, turns it into a fraction of the shape height
            // and adds the first point's Y; for a height of 140, an offset of 35 and a first Y of
            // 0.25, this gives 0.5. X is kept as it is.
            y = radialCutting.SecondCuttingPoint.Point.Y / _shapeHeight;
            y += radialCutting.FirstCuttingPoint.Point.Y;
            radialCutting.SecondCuttingPoint = new CuttingPointRelative(
                radialCutting.SecondCuttingPoint.Point.X, y);

            y = radialCutting.ThirdCuttingPoint.Point.Y / _shapeHeight;
            y += radialCutting.FirstCuttingPoint.Point.Y;
            radialCutting.ThirdCuttingPoint = new CuttingPointRelative(
                radialCutting.ThirdCuttingPoint.Point.X, y);
   
            // The replaced cutting points need new draggable wrappers in the same list slots.
            _points[1] = new CuttingEditorBorderPoint(this,radialCutting.SecondCuttingPoint);
            _points[2] = new CuttingEditorFreePoint(this, radialCutting.ThirdCuttingPoint);
        }

        private void ConvertToHorizontallyFixedPoints(IRadialCutting radialCutting)
        {
            PointF diff = PointF.Empty;

            float x = 0;
            x = radialCutting.ThirdCuttingPoint.Point.X;
            // The vertical pixel offset from the first point is measured at the current shape
            // size, while X keeps the point's own value; with a 100x140 shape, the first point at
            // screen (0,35), the third at (50,105) and a raw X of 0.5, the result is (0.5, 70).
            diff = Diff(radialCutting.ThirdCuttingPoint, radialCutting.FirstCuttingPoint);
            diff.X = x;
            radialCutting.ThirdCuttingPoint = new CuttingPointFixedVertically(
                radialCutting.FirstCuttingPoint, diff);

            _points[2] = new CuttingEditorFreePoint(this, radialCutting.ThirdCuttingPoint);


            x = radialCutting.SecondCuttingPoint.Point.X;
            diff = Diff(radialCutting.SecondCuttingPoint, radialCutting.FirstCuttingPoint);
            diff.X = x;
            radialCutting.SecondCuttingPoint = new CuttingPointFixedVertically(
                radialCutting.FirstCuttingPoint, diff);

            _points[1] = new CuttingEditorBorderPoint(this, radialCutting.SecondCuttingPoint);
        }

        /// <summary>
        /// Both points are placed at the size from the last paint, so before any paint the result
        /// is measured against a zero-sized shape.
        /// </summary>
        private PointF Diff(CuttingPoint first, CuttingPoint second)
        {
            PointF a = first.GetScreenPoint(_shapeWidth, _shapeHeight, 0, 0);
            PointF b = second.GetScreenPoint(_shapeWidth, _shapeHeight, 0, 0);
            return new PointF(a.X - b.X, a.Y - b.Y);
        }

        /// <summary>
        /// A change in an editor only needs a repaint for the preview to follow it.
        /// </summary>
        private void bordelCuttingPointTextEditRight_Changed(object sender, EventArgs e)
        {
            Invalidate();
        }
        
        private void bordelCuttingPointTextEditLeft_Changed(object sender, EventArgs e)
        {
            Invalidate();
        }
        
        private void freeCuttingPointTextEdit1_Changed(object sender, EventArgs e)
        {
            Invalidate();
        }


        /// <summary>
        /// Must stay paired with UnbindEvents; binding twice would run each handler twice, and a
        /// double Invert toggle would cancel itself out.
        /// </summary>
        private void BindEvents()
        {
            checkBoxInvert.CheckedChanged += CheckBoxInvertCheckedChanged;
            checkBoxFixed.CheckedChanged += CheckBoxFixedCheckedChanged;            
            freeCuttingPointTextEdit1.Changed += freeCuttingPointTextEdit1_Changed;
            bordelCuttingPointTextEditLeft.Changed += bordelCuttingPointTextEditLeft_Changed;
            bordelCuttingPointTextEditRight.Changed += bordelCuttingPointTextEditRight_Changed;
        }

        private void UnbindEvents()
        {
            checkBoxInvert.CheckedChanged -= CheckBoxInvertCheckedChanged;
            checkBoxFixed.CheckedChanged -= CheckBoxFixedCheckedChanged;
            freeCuttingPointTextEdit1.Changed -= freeCuttingPointTextEdit1_Changed;
            bordelCuttingPointTextEditLeft.Changed -= bordelCuttingPointTextEditLeft_Changed;
            bordelCuttingPointTextEditRight.Changed -= bordelCuttingPointTextEditRight_Changed;
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CuttingEditor));
            this.checkBoxInvert = new System.Windows.Forms.CheckBox();
            this.checkBoxFixed = new System.Windows.Forms.CheckBox();
            this.freeCuttingPointTextEdit1 = new ChartInteriorTest.bridaLor.FrontTier.EvroLix.SpreadsheetDialogs.Common.CuttingEditor.FreeCuttingPointTextEdit();
            this.bordelCuttingPointTextEditLeft = new ChartInteriorTest.bridaLor.FrontTier.EvroLix.SpreadsheetDialogs.Common.CuttingEditor.BordelCuttingPointTextEdit();
            this.bordelCuttingPointTextEditRight = new ChartInteriorTest.bridaLor.FrontTier.EvroLix.SpreadsheetDialogs.Common.CuttingEditor.BordelCuttingPointTextEdit();
            this.SuspendLayout();
            // 
            // checkBoxInvert
            // 
            resources.ApplyResources(this.checkBoxInvert, "checkBoxInvert");
            this.checkBoxInvert.Name = "checkBoxInvert";
            this.checkBoxInvert.UseVisualStyleBackColor = true;
            // 
            // checkBoxFixed
            // 
            resources.ApplyResources(this.checkBoxFixed, "checkBoxFixed");
            this.checkBoxFixed.Name = "checkBoxFixed";
            this.checkBoxFixed.UseVisualStyleBackColor = true;
            // 
            // freeCuttingPointTextEdit1
            // 
            this.freeCuttingPointTextEdit1.CuttingPoint = null;
            resources.ApplyResources(this.freeCuttingPointTextEdit1, "freeCuttingPointTextEdit1");
            this.freeCuttingPointTextEdit1.Name = "freeCuttingPointTextEdit1";
            // 
            // bordelCuttingPointTextEditLeft
            // 
            this.bordelCuttingPointTextEditLeft.CuttingPoint = null;
            resources.ApplyResources(this.bordelCuttingPointTextEditLeft, "bordelCuttingPointTextEditLeft");
            this.bordelCuttingPointTextEditLeft.Name = "bordelCuttingPointTextEditLeft";
            // 
            // bordelCuttingPointTextEditRight
            // 
            this.bordelCuttingPointTextEditRight.CuttingPoint = null;
            resources.ApplyResources(this.bordelCuttingPointTextEditRight, "bordelCuttingPointTextEditRight");
            this.bordelCuttingPointTextEditRight.Name = "bordelCuttingPointTextEditRight";
            // 
            // CuttingEditor
            // 
            this.Controls.Add(this.checkBoxInvert);
            this.Controls.Add(this.checkBoxFixed);
            this.Controls.Add(this.freeCuttingPointTextEdit1);
            this.Controls.Add(this.bordelCuttingPointTextEditLeft);
            this.Controls.Add(this.bordelCuttingPointTextEditRight);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Component Designer generated code

        /// <summary>
        /// The matrices are disposed and cleared together, so the next paint rebuilds _transform
        /// and the next mouse use rebuilds the inverse from it instead of keeping a stale one.
        /// </summary>
        private void ClearTransforms()
        {
            if (_transform != null)
            {
                _transform.Dispose();
                _transform = null;
            }
            if (_invertTransform != null)
            {
                _invertTransform.Dispose();
                _invertTransform = null;
            }
        }
    }
}
