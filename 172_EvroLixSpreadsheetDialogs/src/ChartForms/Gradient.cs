/*
 * Edits one chart gradient fill. A type combo box, an angle spinner, center-position spinners
 * paired with track bars, horizontal and vertical scale, a fixed-to-width or fixed-to-height
 * choice with an offset, and a common-center check box all write straight into one shared
 * IGradientInterior, which the stops editor and preview also receive. Assigning GradientInterior
 * enables the controls, hands the interior to the stops editor and preview, then loads every
 * control with the change handlers detached so loading does not write back. After that, each
 * handler copies one user change into the interior. Picking another type converts the interior,
 * reassigns it through the same property and raises GradientTypeChanged. Center positions appear
 * as percentages, with Y shown as 100 minus the percentage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    /// <summary>
    /// Summary description for Gradient.
    /// </summary>
    public class Gradient : UserControl
    {
        /// <summary>
        /// Upper end of the position track bars, equal to the Maximum of 100 they get in
        /// InitializeComponent; trackBarPositionY_Scroll subtracts the bar value from it to undo
        /// the inverted Y scale.
        /// </summary>
        private const int TRACKBARMAX = 100;
        /// <summary>
        /// The gradient being edited; handlers change it in place through its properties. It is
        /// null until GradientInterior first receives a non-null value, and a later null assignment
        /// leaves the previous object here.
        /// </summary>
        private IGradientInterior interior;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label lblGradient;
        private System.Windows.Forms.Panel pnlLine;
        private PreviewControl previewControl;
        private System.Windows.Forms.NumericUpDown numUDPositionY;
        private System.Windows.Forms.NumericUpDown numUDPositionX;
        private System.Windows.Forms.Panel pnlPreview;
        /// <summary>
        /// Backing delegate for the public GradientTypeChanged event, invoked only from
        /// cbGradient_SelectedIndexChanged after a null check.
        /// </summary>
        private event GradientTypeChangedEventHandler GradientTypeChangedEvent;
        private System.Windows.Forms.NumericUpDown numUDAngle;
        private System.Windows.Forms.Label lblAngle;
        private GradientTypeComboBox cbGradient;
        private System.Windows.Forms.Panel pnlScale;
        private System.Windows.Forms.Label lblVertical;
        private System.Windows.Forms.Label lblHorizontal;
        private System.Windows.Forms.Label lblScale;
        private System.Windows.Forms.NumericUpDown numUDScaleVertical;
        private System.Windows.Forms.NumericUpDown numUDScaleHorizontal;
        private System.Windows.Forms.Panel pnlGrow;
        private System.Windows.Forms.RadioButton rbWidth;
        private System.Windows.Forms.RadioButton rbHeight;
        private System.Windows.Forms.Label lblGrow;
        private System.Windows.Forms.Panel pnlStops;
        /// <summary>
        /// Stop editor that receives the same interior object and the ColorTable exposed by this
        /// control.
        /// </summary>
        private Stops stops; 
        /// <summary>
        /// Mirrors numUDPositionX on a 0 to 100 scale; the two are kept in step by handlers that
        /// unhook the partner's handler while copying.
        /// </summary>
        private System.Windows.Forms.TrackBar trackBarPositionX;
        /// <summary>
        /// Mirrors numUDPositionY on the same inverted 0 to 100 scale as the spinner.
        /// </summary>
        private System.Windows.Forms.TrackBar trackBarPositionY;
        private System.Windows.Forms.Label lblFixedTo;
        /// <summary>
        /// Offset of the fixed center, from -1 to 1 in steps of 0.05, read and written only for
        /// interiors implementing IGeometryGradientInteriorFixed.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numUDOffset;
        private System.Windows.Forms.CheckBox checkBoxCommonCenter;

        /// <summary>
        /// Forwards subscriptions to the private delegate so the class can test it for null and
        /// invoke it directly; listeners receive the interior as it stands after a type conversion.
        /// </summary>
        public event GradientTypeChangedEventHandler GradientTypeChanged
        {
            add
            {
                GradientTypeChangedEvent += value;
            }
            remove
            {
                GradientTypeChangedEvent -= value;
            }
        }

        public Gradient()
        {
            InitializeComponent();
            // No interior exists yet, so everything starts disabled until the first non-null
            // GradientInterior is assigned.
            EnabledControl(false);
        }

        public IGradientInterior GradientInterior
        {
            get 
            {
                return interior; 
            }
            set
            {
                // A null value only disables the controls; the previous interior and the values
                // shown stay as they were.
                if (value != null)
                {
                    // Enabling must come before InitializeInterior, because ShowGradient then
                    // disables the position controls again for a linear gradient; reversing the
                    // order would leave them enabled.
                    EnabledControl(true);
                    interior = value;
                    // The stops editor gets the same object, so stop edits there and edits here
                    // change one interior.
                    stops.GradientInterior = value;
                    stops.Invalidate();
                    InitializeInterior(value);
                    this.previewControl.Interiors = new IInteriorDefinition[] { interior };
                }
                else
                {
                    EnabledControl(false);
                }
            }
        }

        /// <summary>
        /// Passed straight through to the type combo box; nothing else in this control reads it.
        /// </summary>
        public EvroLix.Forms.Chart.Interfaces.Interiors.IInteriorFactory Factory
        {
            get
            {
                return this.cbGradient.Factory;
            }

            set
            {
                this.cbGradient.Factory = value;
            }
        }

        /// <summary>
        /// Turns the editing controls on or off as a group. The scale and offset spinners are
        /// reached through their panels pnlScale and pnlGrow, and lblAngle is the only label
        /// affected.
        /// </summary>
        private void EnabledControl(bool bEnabled)
        {
            this.cbGradient.Enabled = bEnabled;
            this.pnlGrow.Enabled = bEnabled;
            this.pnlScale.Enabled = bEnabled;
            this.pnlStops.Enabled = bEnabled;
            this.numUDPositionY.Enabled = bEnabled;
            this.numUDPositionX.Enabled = bEnabled;
            this.trackBarPositionX.Enabled = bEnabled;
            this.trackBarPositionY.Enabled = bEnabled;
            this.numUDAngle.Enabled = bEnabled;
            this.lblAngle.Enabled = bEnabled;
            this.checkBoxCommonCenter.Enabled = bEnabled;
        }

        /// <summary>
        /// Handlers stay detached for the whole load, so that setting control values, above all the
        /// combo's SelectedItem, neither writes into the interior nor re-enters the
        /// GradientInterior setter. They are reattached last.
        /// </summary>
        private void InitializeInterior(IGradientInterior interior)
        {
            DetachEvents();
            InitializeComboBox(interior);
            InitializeControl(interior);
            AttachEvents();
        }

        /// <summary>
        /// Selects the combo entry whose Type matches the interior and shows that type's controls.
        /// If no entry matches, for example while the combo has no items, neither the selection nor
        /// the visibility changes.
        /// </summary>
        private void InitializeComboBox(IGradientInterior interior)
        {
            // Recuperar el tipo del gradiente
            GradientType type = GradientTypeHelper.GetGradientType(interior);

            // Se recorren las entradas del combo y se selecciona la que coincide con el tipo.
            // Se muestra el grupo de controles que corresponden con el tipo.
            foreach (GradientValue value in this.cbGradient.Items)
            {
                if (value.Type == type)
                {
                    this.cbGradient.SelectedItem = value;
                    ShowGradient(type);
                    break;
                }
            }
        }

        /// <summary>
        /// Loads only the values the interior's type uses; a type outside the switch loads nothing
        /// but the common-center flag.
        /// </summary>
        private void InitializeControl(IGradientInterior interior)
        {
            GradientType type = GradientTypeHelper.GetGradientType(interior);

            switch (type)
            {
                case GradientType.Linear:

                    InitLinear();
                    break;

                case GradientType.Triangular:

                    InitTriangular();
                    break;

                case GradientType.Radial:

                    InitRadial();
                    break;

                case GradientType.Rectangular:

                    InitRectangular();
                    break;

                case GradientType.Path:
                    
                    InitPath();
                    break;

                case GradientType.RadialFixed:

                    InitRadialFixed();
                    break;

                case GradientType.RectangularFixed:
                    
                    InitRectangularFixed();
                    break;

            }
            // checkBoxCommonCenter is not among the handlers DetachEvents removes, so when this
            // assignment changes the box it writes the same value back through
            // checkBoxCommonCenter_CheckedChanged.
            this.checkBoxCommonCenter.Checked = interior.HasCommonCenter;
        }

        /// <summary>
        /// Stored by the stops editor; this control only forwards it.
        /// </summary>
        public EvroLix.Forms.Colors.IColorTable ColorTable
        {
            get
            {
                return this.stops.ColorTable;
            }
            set
            {
                this.stops.ColorTable = value;
            }
        }

        /// <summary>
        /// Runs only on a user change, since every load detaches it. Each As* call converts the
        /// current interior to the chosen type, and assigning the result through GradientInterior
        /// reloads all controls, the stops editor and the preview for the new object.
        /// </summary>
        private void cbGradient_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Se recupera el tipo del control
            ComboBox combo = (ComboBox)sender;
            // Items are read as GradientValue entries, the same type InitializeComboBox iterates
            // over.
            GradientType type = ((GradientValue)combo.SelectedItem).Type;

            switch (type)
            {
                case GradientType.Linear:

                    GradientInterior = (interior.AsLinearGradient());
                    break;

                case GradientType.Radial:

                    GradientInterior = (interior.AsRadialGradient());
                    break;

                case GradientType.RadialFixed:

                    GradientInterior = (interior.AsRadialFixedGradient());
                    break;

                case GradientType.Rectangular:

                    GradientInterior = (interior.AsRectangularGradient());
                    break;

                case GradientType.RectangularFixed:

                    GradientInterior = (interior.AsRectangularFixedGradient());
                    break;

                case GradientType.Triangular:

                    GradientInterior = (interior.AsTriangularGradient());
                    break;

                case GradientType.Path:

                    GradientInterior = (interior.AsPathGradient());
                    break;

            }
            // Listeners are notified after the reload, with the interior this control now holds;
            // if the conversion returned null, that is still the previous interior.
            if (GradientTypeChangedEvent != null)
            {
                GradientTypeChangedEvent(this, new PainterEventArgs(interior));
            }
        }

        /// <summary>
        /// Se muestran los controles para el gradiente linear, se ocultan el resto
        /// </summary>
        private void ShowLinear()
        {
            // A linear gradient has no center, so the position controls stay visible but are
            // disabled rather than hidden.
            SetPositionsEnabled(false);
            SetAngleVisible(true);
            SetScaleVisible(false);
            SetGrowVisible(false);
        }

        /// <summary>
        /// Se muestran los controles para el gradiente triangular, se ocultan el resto
        /// </summary>
        private void ShowTriangular()
        {
            SetPositionsEnabled(true);
            SetAngleVisible(true);
            SetScaleVisible(true);
            SetGrowVisible(false);
        }

        /// <summary>
        /// Se muestran los controles para el gradiente radial, se ocultan el resto
        /// </summary>
        private void ShowRadial()
        {
            SetPositionsEnabled(true);
            SetAngleVisible(false);
            SetScaleVisible(true);
            SetGrowVisible(false);
        }

        /// <summary>
        /// Se muestran los controles para el gradiente rectangular, se ocultan el resto
        /// </summary>
        private void ShowRectangular()
        {
            SetPositionsEnabled(true);
            SetAngleVisible(false);
            SetScaleVisible(true);
            SetGrowVisible(false);
        }

        /// <summary>
        /// Se muestran los controles para el gradiente tipo path
        /// </summary>
        private void ShowPath()
        {
            SetPositionsEnabled(true);
            SetAngleVisible(false);
            SetScaleVisible(true);
            SetGrowVisible(false);
        }

        /// <summary>
        /// Se muestran los controles para el gradiente radial fijo
        /// </summary>
        private void ShowRadialFixed()
        {
            // Only the two fixed types show the grow panel, matching InitGrow, which loads it only
            // for IGeometryGradientInteriorFixed interiors.
            SetPositionsEnabled(true);
            SetAngleVisible(false);
            SetScaleVisible(true);
            SetGrowVisible(true);
        }

        /// <summary>
        /// Se muestran los controles para el gradiente rectangular fijo
        /// </summary>
        private void ShowRectangularFixed()
        {
            SetPositionsEnabled(true);
            SetAngleVisible(true);
            SetScaleVisible(true);
            SetGrowVisible(true);
        }

        /// <summary>
        /// Se establece si están activos los controles de la posición.
        /// </summary>
        /// <param name="bEnabled"></param>
        private void SetPositionsEnabled(bool bEnabled)
        {
            // Position controls are only ever enabled or disabled, never hidden, unlike the angle,
            // scale and grow groups.
            this.numUDPositionY.Enabled = bEnabled;
            this.numUDPositionX.Enabled = bEnabled;
            this.trackBarPositionX.Enabled = bEnabled;
            this.trackBarPositionY.Enabled = bEnabled;
        }

        /// <summary>
        /// Se establece si están visibles los controles del ángulo.
        /// </summary>
        /// <param name="bEnable"></param>
        private void SetAngleVisible(bool bEnable)
        {
            this.lblAngle.Visible = bEnable;
            this.numUDAngle.Visible = bEnable;
        }

        /// <summary>
        /// Se establece si están visibles los controles de la escala.
        /// </summary>
        /// <param name="bVisible"></param>
        private void SetScaleVisible(bool bVisible)
        {
            this.pnlScale.Visible = bVisible;
        }

        /// <summary>
        /// Se establece si están visibles los controles del crecimiento
        /// </summary>
        /// <param name="bVisible"></param>
        private void SetGrowVisible(bool bVisible)
        {
            this.pnlGrow.Visible = bVisible;
        }

        private void SetGrowWidthEnabled(bool bEnable)
        {
            // The gradient for Fixed Width or Fixed Height is defined by three gradients,
            // but only two are used in each case, so no position control is disabled here.
        }

        /// <summary>
        /// Removal matches delegates by target and method, so these new delegates undo the
        /// subscriptions made in InitializeComponent or AttachEvents. The rbHeight and
        /// checkBoxCommonCenter handlers are not removed here.
        /// </summary>
        private void DetachEvents()
        {
            this.cbGradient.SelectedIndexChanged -= new System.EventHandler(this.cbGradient_SelectedIndexChanged);
            this.numUDPositionY.ValueChanged -= new System.EventHandler(this.numUDPositionY_ValueChanged);
            this.numUDPositionX.ValueChanged -= new System.EventHandler(this.numUDPositionX_ValueChanged);
            this.numUDAngle.ValueChanged -= new System.EventHandler(this.numUDAngle_ValueChanged);
            this.numUDScaleVertical.ValueChanged -= new System.EventHandler(this.numUDScaleVertical_ValueChanged);
            this.numUDScaleHorizontal.ValueChanged -= new System.EventHandler(this.numUDScaleHorizontal_ValueChanged);
            this.rbWidth.CheckedChanged -= new System.EventHandler(this.rbWidth_CheckedChanged);
            this.trackBarPositionY.Scroll -= new System.EventHandler(this.trackBarPositionY_Scroll);
            this.trackBarPositionX.Scroll -= new System.EventHandler(this.trackBarPositionX_Scroll);
            this.numUDOffset.ValueChanged -= new System.EventHandler(this.numUDOffset_ValueChanged);
        }

        /// <summary>
        /// Called last in InitializeInterior, once every control value has been loaded.
        /// </summary>
        private void AttachEvents()
        {
            this.cbGradient.SelectedIndexChanged += new System.EventHandler(this.cbGradient_SelectedIndexChanged);
            this.numUDPositionY.ValueChanged += new System.EventHandler(this.numUDPositionY_ValueChanged);
            this.numUDPositionX.ValueChanged += new System.EventHandler(this.numUDPositionX_ValueChanged);
            this.numUDAngle.ValueChanged += new System.EventHandler(this.numUDAngle_ValueChanged);
            this.numUDScaleVertical.ValueChanged += new System.EventHandler(this.numUDScaleVertical_ValueChanged);
            this.numUDScaleHorizontal.ValueChanged += new System.EventHandler(this.numUDScaleHorizontal_ValueChanged);
            this.rbWidth.CheckedChanged += new System.EventHandler(this.rbWidth_CheckedChanged);
            this.trackBarPositionY.Scroll += new System.EventHandler(this.trackBarPositionY_Scroll);
            this.trackBarPositionX.Scroll += new System.EventHandler(this.trackBarPositionX_Scroll);
            this.numUDOffset.ValueChanged += new System.EventHandler(this.numUDOffset_ValueChanged);
        }

        /// <summary>
        /// Narrower set used while InitGrowControls rewrites one position axis after the width or
        /// height choice changes; the combo, angle and scale handlers stay attached.
        /// </summary>
        private void DetachGrowEvents()
        {
            this.numUDPositionY.ValueChanged -= new System.EventHandler(this.numUDPositionY_ValueChanged);
            this.numUDPositionX.ValueChanged -= new System.EventHandler(this.numUDPositionX_ValueChanged);
            this.trackBarPositionY.Scroll -= new System.EventHandler(this.trackBarPositionY_Scroll);
            this.trackBarPositionX.Scroll -= new System.EventHandler(this.trackBarPositionX_Scroll);
            this.numUDOffset.ValueChanged -= new System.EventHandler(this.numUDOffset_ValueChanged);
        }

        private void AttachGrowEvents()
        {
            this.numUDPositionY.ValueChanged += new System.EventHandler(this.numUDPositionY_ValueChanged);
            this.numUDPositionX.ValueChanged += new System.EventHandler(this.numUDPositionX_ValueChanged);
            this.trackBarPositionY.Scroll += new System.EventHandler(this.trackBarPositionY_Scroll);
            this.trackBarPositionX.Scroll += new System.EventHandler(this.trackBarPositionX_Scroll);
            this.numUDOffset.ValueChanged += new System.EventHandler(this.numUDOffset_ValueChanged);
        }

        /// <summary>
        /// Each Show method sets all four groups (positions, angle, scale, grow), so calling this
        /// again fully replaces the previous layout.
        /// </summary>
        private void ShowGradient(GradientType type)
        {
            switch (type)
            {
                case GradientType.Linear:

                    ShowLinear();
                    break;

                case GradientType.Triangular:

                    ShowTriangular();
                    break;

                case GradientType.Radial:

                    ShowRadial();
                    break;

                case GradientType.Rectangular:

                    ShowRectangular();
                    break;

                case GradientType.Path:

                    ShowPath();
                    break;

                case GradientType.RadialFixed:

                    ShowRadialFixed();
                    break;

                case GradientType.RectangularFixed:

                    ShowRectangularFixed();
                    break;

            }
        }

        /// <summary>
        /// Reads the field, not a parameter. The angle spinner accepts 0 to 359, and
        /// NumericUpDown.Value throws ArgumentOutOfRangeException for anything outside its range.
        /// </summary>
        private void InitLinear()
        {
            numUDAngle.Value = (decimal)interior.Angle;
        }

        private void InitTriangular()
        {
            numUDAngle.Value = (decimal)interior.Angle;
            
            InitScale(interior);
        }

        private void InitRadial()
        {
            InitScale(interior);
        }

        private void InitRectangular()
        {
            numUDAngle.Value = (decimal)interior.Angle;

            InitScale(interior);
        }

        private void InitPath()
        {
            InitScale(interior);
        }

        /// <summary>
        /// InitGrow runs after InitScale, so for fixed types it rewrites the axis that is not
        /// fixed, this time clamping the track bar.
        /// </summary>
        private void InitRadialFixed()
        {
            InitScale(interior);
            InitGrow(interior);
        }

        private void InitRectangularFixed()
        {
            numUDAngle.Value = (decimal)interior.Angle;

            InitScale(interior);
            InitGrow(interior);
        }

        /// <summary>
        /// Interiors that are not IGeometryGradientInterior leave the position and scale controls
        /// untouched. Center coordinates are fractions shown as percentages, with Y inverted: a
        /// center of (0.3, 0.25) shows X 30 and Y 75.
        /// </summary>
        private void InitScale(IGradientInterior interior)
        {
            IGeometryGradientInterior geometryGradient = interior as IGeometryGradientInterior;

            if (geometryGradient != null)
            {
                this.numUDPositionX.Value = (decimal)(geometryGradient.CenterPosition.X * 100);
                this.numUDPositionY.Value = 100 - (decimal)(geometryGradient.CenterPosition.Y * 100);

                // The casts truncate fractional percentages, so 33.7 becomes 33. The bars are
                // assigned directly here, without the clamping that SetTrackBarPosition applies.
                this.trackBarPositionX.Value = (int)this.numUDPositionX.Value;
                this.trackBarPositionY.Value = (int)this.numUDPositionY.Value;
                
                // Scale factors are copied unchanged into spinners that range from -50 to 50 with
                // two decimals.
                this.numUDScaleHorizontal.Value = (decimal)geometryGradient.Scale.X;
                this.numUDScaleVertical.Value = (decimal)geometryGradient.Scale.Y;
            }
        }

        /// <summary>
        /// Loads the width or height choice, the free position axis and the offset for fixed
        /// interiors; any other interior is skipped.
        /// </summary>
        private void InitGrow(IGradientInterior interior)
        {
            IGeometryGradientInteriorFixed geometryGradientFixed = interior as IGeometryGradientInteriorFixed;

            if (geometryGradientFixed != null)
            {
                if (geometryGradientFixed.DiameterFixedToWidth == true)
                {
                    this.rbWidth.Checked = true;
                }
                else
                {
                    // InitializeComponent wires rbHeight's CheckedChanged to
                    // rbWidth_CheckedChanged and DetachEvents leaves it attached, so checking
                    // rbHeight here can run that handler during the load.
                    this.rbHeight.Checked = true;
                }

                SetGrowWidthEnabled(this.rbWidth.Checked);
                InitGrowControls(geometryGradientFixed);

                // The offset spinner accepts -1 to 1.
                this.numUDOffset.Value = (decimal)geometryGradientFixed.OffsetOfFixedCenter;
            }
        }

        /// <summary>
        /// Refreshes only the axis that is not fixed: fixed to width reloads the Y spinner and bar,
        /// fixed to height reloads X. With width fixed and center Y 0.4, both the Y spinner and the
        /// bar show 60.
        /// </summary>
        private void InitGrowControls(IGeometryGradientInterior interior)
        {
            if (this.rbWidth.Checked)
            {
                this.numUDPositionY.Value = 100 - (decimal)(interior.CenterPosition.Y * 100);
                SetTrackBarPosition(this.trackBarPositionY, (int)this.numUDPositionY.Value);
            }
            else
            {
                this.numUDPositionX.Value = (decimal)(interior.CenterPosition.X * 100);
                SetTrackBarPosition(this.trackBarPositionX, (int)this.numUDPositionX.Value);
            }
        }

        /// <summary>
        /// TrackBar.Value throws outside Minimum..Maximum, so values are clamped first; with the 0
        /// to 100 bars, 130 becomes 100 and -5 becomes 0.
        /// </summary>
        private void SetTrackBarPosition(TrackBar trackbar, int value)
        {
            if (value > trackbar.Maximum)
            {
                trackbar.Value = trackbar.Maximum;
            }
            else if (value < trackbar.Minimum)
            {
                trackbar.Value = trackbar.Minimum;
            }
            else
            {
                trackbar.Value = value;
            }
        }

        /// <summary>
        /// PointF is a value type, so the whole center is reassigned with X kept and only Y
        /// replaced. Non-geometry interiors ignore the call.
        /// </summary>
        private void ChangeGradientInteriorCenterPositionY(float y)
        {
            IGeometryGradientInterior interior = this.interior as IGeometryGradientInterior;
            if (interior == null)
            {
                return;
            }
            interior.CenterPosition = new PointF(interior.CenterPosition.X, y);
        }
        
        /// <summary>
        /// Same as the Y version, but keeps Y and replaces X.
        /// </summary>
        private void ChangeGradientInteriorCenterPositionX(float x)
        {
            IGeometryGradientInterior interior = this.interior as IGeometryGradientInterior;
            if (interior == null)
            {
                return;
            }
            interior.CenterPosition = new PointF(x, interior.CenterPosition.Y);
        }

        /// <summary>
        /// Keeps the vertical scale and replaces the horizontal one; the spinner steps by 0.05
        /// between -50 and 50.
        /// </summary>
        private void numUDScaleHorizontal_ValueChanged(object sender, System.EventArgs e)
        {
            IGeometryGradientInterior interior = this.interior as IGeometryGradientInterior;
            if (interior == null)
            {
                return;
            }

            interior.Scale = new PointF((float)this.numUDScaleHorizontal.Value, interior.Scale.Y);
        }

        /// <summary>
        /// Keeps the horizontal scale and replaces the vertical one.
        /// </summary>
        private void numUDScaleVertical_ValueChanged(object sender, System.EventArgs e)
        {
            IGeometryGradientInterior interior = this.interior as IGeometryGradientInterior;
            if (interior == null)
            {
                return;
            }

            interior.Scale = new PointF(interior.Scale.X, (float)this.numUDScaleVertical.Value);
        }

        /// <summary>
        /// Converts the inverted percentage back, so a spinner value of 75 gives center Y (100 -
        /// 75) / 100 = 0.25. The bar's Scroll handler is unhooked while the bar follows, and the
        /// clamp keeps the bar within 0 to 100.
        /// </summary>
        private void numUDPositionY_ValueChanged(object sender, System.EventArgs e)
        {
            ChangeGradientInteriorCenterPositionY((float)decimal.Divide(100 - this.numUDPositionY.Value, 100));
            
            this.trackBarPositionY.Scroll -= new System.EventHandler(this.trackBarPositionY_Scroll);
            SetTrackBarPosition(this.trackBarPositionY, (int)this.numUDPositionY.Value);
            this.trackBarPositionY.Scroll += new System.EventHandler(this.trackBarPositionY_Scroll);
        }
        
        /// <summary>
        /// A spinner value of 30 gives center X 0.30; decimal.Divide keeps the quotient exact until
        /// the float conversion.
        /// </summary>
        private void numUDPositionX_ValueChanged(object sender, System.EventArgs e)
        {
            ChangeGradientInteriorCenterPositionX((float)decimal.Divide(this.numUDPositionX.Value, 100));

            this.trackBarPositionX.Scroll -= new System.EventHandler(this.trackBarPositionX_Scroll);
            SetTrackBarPosition(this.trackBarPositionX, (int)this.numUDPositionX.Value);
            this.trackBarPositionX.Scroll += new System.EventHandler(this.trackBarPositionX_Scroll);
        }
        
        /// <summary>
        /// Writes the angle whatever the gradient type; the spinner is visible only for the types
        /// whose Show method turns it on.
        /// </summary>
        private void numUDAngle_ValueChanged(object sender, System.EventArgs e)
        {
            this.interior.Angle = (float)this.numUDAngle.Value;
        }

        /// <summary>
        /// Reached from either radio button. It stores the choice, then reloads the free axis with
        /// the position and offset handlers detached, so the refresh does not write back into the
        /// center.
        /// </summary>
        private void rbWidth_CheckedChanged(object sender, System.EventArgs e)
        {
            IGeometryGradientInteriorFixed interior = this.interior as IGeometryGradientInteriorFixed;
            if (interior == null)
            {
                return;
            }

            interior.DiameterFixedToWidth = this.rbWidth.Checked;
            SetGrowWidthEnabled(this.rbWidth.Checked);
            DetachGrowEvents();
            InitGrowControls(interior);
            AttachGrowEvents();
        }

        /// <summary>
        /// A bar value of 75 sets center Y to (100 - 75) / 100 = 0.25, the same mapping the spinner
        /// uses. The spinner's handler is unhooked while it copies the bar, so the center is set
        /// only once.
        /// </summary>
        private void trackBarPositionY_Scroll(object sender, System.EventArgs e)
        {
            ChangeGradientInteriorCenterPositionY((Gradient.TRACKBARMAX - this.trackBarPositionY.Value) / 100.0f);

            this.numUDPositionY.ValueChanged -= new System.EventHandler(this.numUDPositionY_ValueChanged);
            this.numUDPositionY.Value = this.trackBarPositionY.Value;
            this.numUDPositionY.ValueChanged += new System.EventHandler(this.numUDPositionY_ValueChanged);
        }
        
        /// <summary>
        /// A bar value of 40 sets center X to 0.40, and the spinner then shows 40 without running
        /// its own handler.
        /// </summary>
        private void trackBarPositionX_Scroll(object sender, System.EventArgs e)
        {
            ChangeGradientInteriorCenterPositionX(this.trackBarPositionX.Value / 100.0f);

            this.numUDPositionX.ValueChanged -= new System.EventHandler(this.numUDPositionX_ValueChanged);
            this.numUDPositionX.Value = this.trackBarPositionX.Value;
            this.numUDPositionX.ValueChanged += new System.EventHandler(this.numUDPositionX_ValueChanged);
        }

        /// <summary>
        /// Only fixed interiors take the offset; other interiors ignore the change.
        /// </summary>
        private void numUDOffset_ValueChanged(object sender, EventArgs e)
        {
            IGeometryGradientInteriorFixed interior = this.interior as IGeometryGradientInteriorFixed;
            if (interior == null)
            {
                return;
            }

            interior.OffsetOfFixedCenter = (float)this.numUDOffset.Value;
        }

        /// <summary>
        /// Also runs when InitializeControl assigns Checked, because this handler is never
        /// detached.
        /// </summary>
        private void checkBoxCommonCenter_CheckedChanged(object sender, EventArgs e)
        {
            this.interior.HasCommonCenter = this.checkBoxCommonCenter.Checked;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container is disposed only on explicit disposal; base.Dispose runs in
            // both cases.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Gradient));
            this.lblGradient = new System.Windows.Forms.Label();
            this.pnlLine = new System.Windows.Forms.Panel();
            this.numUDPositionY = new System.Windows.Forms.NumericUpDown();
            this.numUDPositionX = new System.Windows.Forms.NumericUpDown();
            this.pnlPreview = new System.Windows.Forms.Panel();
            this.numUDAngle = new System.Windows.Forms.NumericUpDown();
            this.lblAngle = new System.Windows.Forms.Label();
            this.pnlScale = new System.Windows.Forms.Panel();
            this.lblVertical = new System.Windows.Forms.Label();
            this.lblHorizontal = new System.Windows.Forms.Label();
            this.lblScale = new System.Windows.Forms.Label();
            this.numUDScaleVertical = new System.Windows.Forms.NumericUpDown();
            this.numUDScaleHorizontal = new System.Windows.Forms.NumericUpDown();
            this.pnlGrow = new System.Windows.Forms.Panel();
            this.numUDOffset = new System.Windows.Forms.NumericUpDown();
            this.lblFixedTo = new System.Windows.Forms.Label();
            this.rbWidth = new System.Windows.Forms.RadioButton();
            this.rbHeight = new System.Windows.Forms.RadioButton();
            this.lblGrow = new System.Windows.Forms.Label();
            this.pnlStops = new System.Windows.Forms.Panel();
            this.trackBarPositionX = new System.Windows.Forms.TrackBar();
            this.trackBarPositionY = new System.Windows.Forms.TrackBar();
            this.checkBoxCommonCenter = new System.Windows.Forms.CheckBox();
            this.stops = new EvroLix.SpreadsheetDialogs.ChartForms.Stops();
            this.previewControl = new EvroLix.SpreadsheetDialogs.ChartForms.PreviewControl();
            this.cbGradient = new EvroLix.SpreadsheetDialogs.ChartForms.GradientTypeComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.numUDPositionY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDPositionX)).BeginInit();
            this.pnlPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUDAngle)).BeginInit();
            this.pnlScale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUDScaleVertical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDScaleHorizontal)).BeginInit();
            this.pnlGrow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUDOffset)).BeginInit();
            this.pnlStops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPositionX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPositionY)).BeginInit();
            this.SuspendLayout();
            // 
            // lblGradient
            // 
            resources.ApplyResources(this.lblGradient, "lblGradient");
            this.lblGradient.Name = "lblGradient";
            // 
            // pnlLine
            // 
            resources.ApplyResources(this.pnlLine, "pnlLine");
            this.pnlLine.BackColor = SystemColors.ControlDark;
            this.pnlLine.Name = "pnlLine";
            // 
            // numUDPositionY
            // 
            resources.ApplyResources(this.numUDPositionY, "numUDPositionY");
            this.numUDPositionY.Name = "numUDPositionY";
            this.numUDPositionY.ValueChanged += new System.EventHandler(this.numUDPositionY_ValueChanged);
            // 
            // numUDPositionX
            // 
            resources.ApplyResources(this.numUDPositionX, "numUDPositionX");
            this.numUDPositionX.Name = "numUDPositionX";
            this.numUDPositionX.ValueChanged += new System.EventHandler(this.numUDPositionX_ValueChanged);
            // 
            // pnlPreview
            // 
            resources.ApplyResources(this.pnlPreview, "pnlPreview");
            this.pnlPreview.BorderStyle = BorderStyle.FixedSingle;
            this.pnlPreview.Controls.Add(this.previewControl);
            this.pnlPreview.Name = "pnlPreview";
            // 
            // numUDAngle
            // 
            resources.ApplyResources(this.numUDAngle, "numUDAngle");
            this.numUDAngle.Maximum = new decimal(new int[] {
            359,
            0,
            0,
            0});
            this.numUDAngle.Name = "numUDAngle";
            this.numUDAngle.ValueChanged += new System.EventHandler(this.numUDAngle_ValueChanged);
            // 
            // lblAngle
            // 
            resources.ApplyResources(this.lblAngle, "lblAngle");
            this.lblAngle.Name = "lblAngle";
            // 
            // pnlScale
            // 
            this.pnlScale.Controls.Add(this.lblVertical);
            this.pnlScale.Controls.Add(this.lblHorizontal);
            this.pnlScale.Controls.Add(this.lblScale);
            this.pnlScale.Controls.Add(this.numUDScaleVertical);
            this.pnlScale.Controls.Add(this.numUDScaleHorizontal);
            resources.ApplyResources(this.pnlScale, "pnlScale");
            this.pnlScale.Name = "pnlScale";
            // 
            // lblVertical
            // 
            resources.ApplyResources(this.lblVertical, "lblVertical");
            this.lblVertical.Name = "lblVertical";
            // 
            // lblHorizontal
            // 
            resources.ApplyResources(this.lblHorizontal, "lblHorizontal");
            this.lblHorizontal.Name = "lblHorizontal";
            // 
            // lblScale
            // 
            resources.ApplyResources(this.lblScale, "lblScale");
            this.lblScale.Name = "lblScale";
            // 
            // numUDScaleVertical
            // 
            this.numUDScaleVertical.DecimalPlaces = 2;
            this.numUDScaleVertical.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            resources.ApplyResources(this.numUDScaleVertical, "numUDScaleVertical");
            this.numUDScaleVertical.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numUDScaleVertical.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            -2147483648});
            this.numUDScaleVertical.Name = "numUDScaleVertical";
            this.numUDScaleVertical.ValueChanged += new System.EventHandler(this.numUDScaleVertical_ValueChanged);
            // 
            // numUDScaleHorizontal
            // 
            this.numUDScaleHorizontal.DecimalPlaces = 2;
            this.numUDScaleHorizontal.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            resources.ApplyResources(this.numUDScaleHorizontal, "numUDScaleHorizontal");
            this.numUDScaleHorizontal.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numUDScaleHorizontal.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            -2147483648});
            this.numUDScaleHorizontal.Name = "numUDScaleHorizontal";
            this.numUDScaleHorizontal.ValueChanged += new System.EventHandler(this.numUDScaleHorizontal_ValueChanged);
            // 
            // pnlGrow
            // 
            this.pnlGrow.Controls.Add(this.numUDOffset);
            this.pnlGrow.Controls.Add(this.lblFixedTo);
            this.pnlGrow.Controls.Add(this.rbWidth);
            this.pnlGrow.Controls.Add(this.rbHeight);
            this.pnlGrow.Controls.Add(this.lblGrow);
            resources.ApplyResources(this.pnlGrow, "pnlGrow");
            this.pnlGrow.Name = "pnlGrow";
            // 
            // numUDOffset
            // 
            this.numUDOffset.DecimalPlaces = 2;
            this.numUDOffset.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            resources.ApplyResources(this.numUDOffset, "numUDOffset");
            this.numUDOffset.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUDOffset.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numUDOffset.Name = "numUDOffset";
            this.numUDOffset.ValueChanged += new System.EventHandler(this.numUDOffset_ValueChanged);
            // 
            // lblFixedTo
            // 
            resources.ApplyResources(this.lblFixedTo, "lblFixedTo");
            this.lblFixedTo.Name = "lblFixedTo";
            // 
            // rbWidth
            // 
            resources.ApplyResources(this.rbWidth, "rbWidth");
            this.rbWidth.Name = "rbWidth";
            this.rbWidth.TabStop = true;
            this.rbWidth.UseVisualStyleBackColor = true;
            // 
            // rbHeight
            // 
            resources.ApplyResources(this.rbHeight, "rbHeight");
            this.rbHeight.Name = "rbHeight";
            this.rbHeight.TabStop = true;
            this.rbHeight.UseVisualStyleBackColor = true;
            this.rbHeight.CheckedChanged += new System.EventHandler(this.rbWidth_CheckedChanged);
            // 
            // lblGrow
            // 
            resources.ApplyResources(this.lblGrow, "lblGrow");
            this.lblGrow.Name = "lblGrow";
            // 
            // pnlStops
            // 
            resources.ApplyResources(this.pnlStops, "pnlStops");
            this.pnlStops.Controls.Add(this.stops);
            this.pnlStops.Name = "pnlStops";
            // 
            // trackBarPositionX
            // 
            resources.ApplyResources(this.trackBarPositionX, "trackBarPositionX");
            this.trackBarPositionX.Maximum = 100;
            this.trackBarPositionX.MaximumSize = new System.Drawing.Size(165, 18);
            this.trackBarPositionX.Name = "trackBarPositionX";
            this.trackBarPositionX.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarPositionX.Value = 50;
            this.trackBarPositionX.Scroll += new System.EventHandler(this.trackBarPositionX_Scroll);
            // 
            // trackBarPositionY
            // 
            resources.ApplyResources(this.trackBarPositionY, "trackBarPositionY");
            this.trackBarPositionY.Maximum = 100;
            this.trackBarPositionY.MaximumSize = new System.Drawing.Size(18, 165);
            this.trackBarPositionY.Name = "trackBarPositionY";
            this.trackBarPositionY.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarPositionY.Value = 50;
            this.trackBarPositionY.Scroll += new System.EventHandler(this.trackBarPositionY_Scroll);
            // 
            // checkBoxCommonCenter
            // 
            resources.ApplyResources(this.checkBoxCommonCenter, "checkBoxCommonCenter");
            this.checkBoxCommonCenter.Name = "checkBoxCommonCenter";
            this.checkBoxCommonCenter.UseVisualStyleBackColor = true;
            this.checkBoxCommonCenter.CheckedChanged += new System.EventHandler(this.checkBoxCommonCenter_CheckedChanged);
            // 
            // stops
            // 
            this.stops.ColorTable = null;
            resources.ApplyResources(this.stops, "stops");
            this.stops.GradientInterior = null;
            this.stops.Name = "stops";
            // 
            // previewControl
            // 
            this.previewControl.BackColor = SystemColors.ButtonShadow;
            resources.ApplyResources(this.previewControl, "previewControl");
            this.previewControl.Name = "previewControl";
            this.previewControl.WhiteBackground = false;
            // 
            // cbGradient
            // 
            this.cbGradient.DrawMode = DrawMode.OwnerDrawFixed;
            this.cbGradient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGradient.Factory = null;
            resources.ApplyResources(this.cbGradient, "cbGradient");
            this.cbGradient.Name = "cbGradient";
            this.cbGradient.SelectedIndexChanged += new System.EventHandler(this.cbGradient_SelectedIndexChanged);
            // 
            // Gradient
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxCommonCenter);
            this.Controls.Add(this.trackBarPositionY);
            this.Controls.Add(this.trackBarPositionX);
            this.Controls.Add(this.pnlStops);
            this.Controls.Add(this.pnlGrow);
            this.Controls.Add(this.pnlScale);
            this.Controls.Add(this.lblAngle);
            this.Controls.Add(this.numUDAngle);
            this.Controls.Add(this.pnlPreview);
            this.Controls.Add(this.numUDPositionX);
            this.Controls.Add(this.numUDPositionY);
            this.Controls.Add(this.pnlLine);
            this.Controls.Add(this.cbGradient);
            this.Controls.Add(this.lblGradient);
            this.Name = "Gradient";
            ((System.ComponentModel.ISupportInitialize)(this.numUDPositionY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDPositionX)).EndInit();
            this.pnlPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numUDAngle)).EndInit();
            this.pnlScale.ResumeLayout(false);
            this.pnlScale.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUDScaleVertical)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDScaleHorizontal)).EndInit();
            this.pnlGrow.ResumeLayout(false);
            this.pnlGrow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUDOffset)).EndInit();
            this.pnlStops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPositionX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPositionY)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
