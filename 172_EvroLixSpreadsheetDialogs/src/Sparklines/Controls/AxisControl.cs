/*
 * Edits the axis settings of a SparklineStyle in a drop-down panel: axis visibility and color,
 * shared high/low values, normalization, and whether each of minimum and maximum is a custom
 * value, the same for all, or automatic. Setting SparklineStyle copies the model into the controls
 * while change handling is muted. After that, every checkbox, radio or color change goes through
 * OnAxisStyleChanged, which writes the controls back into the same style object and raises
 * AxisStyleChanged. Typed limits are parsed as doubles on Enter or when focus leaves the box, and
 * are stored only when parsing succeeds.
 */
#region
using System;
using System.Windows.Forms;
using EvroLix.Forms.Colors;
using EvroLix.SpreadsheetDialogs.Common;
using EvroLix.SpreadsheetDialogs.Resources;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;
using Strings = EvroLix.SpreadsheetDialogs.Resources.Strings;
#endregion

namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    public partial class AxisControl : DropDownControl
    {
        #region Fields

        public event EventHandler<EventArgs> AxisStyleChanged;

        /// <summary>
        /// Cleared while the SparklineStyle setter fills the controls. The CheckedChanged events
        /// raised by those assignments then neither write half-loaded values back into the model
        /// nor raise AxisStyleChanged.
        /// </summary>
        private bool _fireEventEnabled=true;
        private SparklineStyle _style;
        private ErrorProvider _error;
        private IColorTable _colorTable;
        /// <summary>
        /// Cleared while the color list is dropped down and read by the CanDeactivate override.
        /// </summary>
        private bool _canDeactivate = true;
        #endregion

        #region ctros

        public AxisControl()
        {
            InitializeComponent();

            _error = new ErrorProvider();
            colorComboAxis.ShowCustomColor = true;

            // Every handler re-reads the full control state, so one change is enough to resync the
            // model and the order of these subscriptions does not matter. Switching radios raises
            // CheckedChanged on both the unchecked and the checked button.
            checkBoxShowXAxis.CheckedChanged += OnAxisStyleChanged;
            colorComboAxis.SelectedColorChanged += OnAxisStyleChanged;

            checkBoxHLValuesForAll.CheckedChanged += OnAxisStyleChanged;
            // checkBoxNormalize_CheckedChanged was subscribed first by InitializeComponent, so
            // NormalizeYAxis is already stored when this handler raises AxisStyleChanged.
            checkBoxNormalize.CheckedChanged += OnAxisStyleChanged;
            radioButtonMaxEachSparkline.CheckedChanged += OnAxisStyleChanged;
            radioButtonMaxUserDefined.CheckedChanged += OnAxisStyleChanged;
            radioButtonMaxWholeGroup.CheckedChanged += OnAxisStyleChanged;
            radioButtonMinEachSparkline.CheckedChanged += OnAxisStyleChanged; 
            radioButtonMinUserDefined.CheckedChanged += OnAxisStyleChanged;
            radioButtonMinWholeGroup.CheckedChanged +=OnAxisStyleChanged;
            
            textBoxValueMinimum.KeyPress += textBoxValueMinimum_KeyPress;
            textBoxValueMaximum.KeyPress += textBoxValueMaximum_KeyPress;
            textBoxValueMinimum.LostFocus += textBoxValueMinimum_LostFocus;
            textBoxValueMaximum.LostFocus += textBoxValueMaximum_LostFocus;

            colorComboAxis.DropDown += OnColorComboDropDown;
            colorComboAxis.DropDownClosed += OnColorComboDropDownClosed;

            // Sets the default X/Y label texts; the SparklineStyle setter switches them for bar
            // sparklines.
            SwapXYAxis = false;
            
        }

        #endregion

        #region Properties


        public SparklineStyle SparklineStyle
        {
            get { return _style; }
            set
            {
                // The finally block restores event firing even if a control assignment throws.
                try
                {
                    _error.Clear();
                    _fireEventEnabled = false;
                    _style = value;

                    // With a null style the controls keep their previous contents, and
                    // OnAxisStyleChanged does nothing until a style is set.
                    if (_style != null)
                    {
                        checkBoxShowXAxis.Checked = _style.ShowAxis;
                        colorComboAxis.Color = _style.ColorAxis;
                        colorComboAxis.Enabled = labelColor.Enabled = _style.ShowAxis;

                        checkBoxHLValuesForAll.Checked = !_style.LocalMinMax;
                        checkBoxNormalize.Checked = _style.NormalizeYAxis;

                        // Loads the maximum first and then the minimum. Radio changes made here
                        // raise no AxisStyleChanged, because firing is disabled.
                        SetAxis(false, true);
                        SetAxis(true, true);
                        SwapXYAxis = (_style.Type == SparklineType.Bar);
                    }
                }
                finally
                {
                    _fireEventEnabled = true;
                }
            }
        }

        public IColorTable ColorTable
        {
            get
            {
                return _colorTable;
            }
            set
            {
                // A null table is replaced by ColorTable.Empty, so the combo is never handed null.
                if (value != null)
                {
                   _colorTable = value;
                }
                else
                {
                    _colorTable = EvroLix.Forms.Colors.ColorTable.Empty;
                }
                colorComboAxis.ColorTable = _colorTable;
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Copies the control state into _style and then forwards the original sender to
        /// AxisStyleChanged subscribers. NormalizeYAxis is not written here;
        /// checkBoxNormalize_CheckedChanged stores it.
        /// </summary>
        protected virtual void OnAxisStyleChanged(object sender, EventArgs e)
        {
            if (_style != null && _fireEventEnabled)
            {
                colorComboAxis.Enabled = labelColor.Enabled = checkBoxShowXAxis.Checked;
                _style.ShowAxis = checkBoxShowXAxis.Checked;
                _style.ColorAxis = colorComboAxis.Color;
                _style.LocalMinMax = !checkBoxHLValuesForAll.Checked;

                SetAxis(false, false);
                SetAxis(true, false);
                if (AxisStyleChanged != null)
                {
                    AxisStyleChanged(sender, e);
                }
            }
        }

        private void textBoxValueMinimum_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter accepts the value; Handled stops the text box from processing the key further.
            if(e.KeyChar == '\r')
            {
                e.Handled = true;
                // On an invalid value the error icon is shown and the parent form stays open.
                if(TestValue(textBoxValueMinimum,radioButtonMinUserDefined))
                {
                    SetAxisValueToModel(textBoxValueMinimum, _style.AxisMinimum);
                    ParentForm.Hide();
                }
            }
                
        }

        private void textBoxValueMaximum_KeyPress(object sender, KeyPressEventArgs e)
        {
            if(e.KeyChar == '\r')
            {
                e.Handled = true;

                if(TestValue(textBoxValueMaximum,radioButtonMaxUserDefined) )
                {
                    SetAxisValueToModel(textBoxValueMaximum, _style.AxisMaximum);
                   ParentForm.Hide();
                }
            }
        }

        private void textBoxValueMinimum_LostFocus(object sender, EventArgs e)
        {
            if (TestValue(textBoxValueMinimum, radioButtonMinUserDefined))
            {
               SetAxisValueToModel(textBoxValueMinimum, _style.AxisMinimum);
            }
        }

        private void textBoxValueMaximum_LostFocus(object sender, EventArgs e)
        {
            if (TestValue(textBoxValueMaximum,radioButtonMaxUserDefined))
            {
               SetAxisValueToModel(textBoxValueMaximum, _style.AxisMaximum);
            }
        }


        /// <summary>
        /// Validates with double.TryParse under the current culture; "1,5" gives 1.5 in a French
        /// culture, while "abc" fails. Success clears every error on the shared provider. Failure
        /// shows the error icon at the left of the box, checks the custom-value radio and selects
        /// the text, so the user can retype at once.
        /// </summary>
        public bool TestValue(TextBox valueTextBox, RadioButton customValueButton)
        {
            try
            {
                double tempValue;
                if (double.TryParse(valueTextBox.Text, out tempValue))
                {
                    _error.Clear();
                    return true;
                }
            }
            catch(ArgumentException)
            {
            }
            _error.SetIconAlignment(valueTextBox, ErrorIconAlignment.MiddleLeft);
            _error.SetError(valueTextBox, Resources.Strings.ACTIONS_ERROR_PARAMETER_VALUENOTVALID);
            // Checking the radio raises CheckedChanged, which runs OnAxisStyleChanged and sets the
            // axis type to Custom.
            customValueButton.Checked = true;
            valueTextBox.SelectAll();
            return false;
        }

        /// <summary>
        /// Parses the text again and stores it in the given axis. OnAxisStyleChanged then resyncs
        /// the axis types and notifies listeners; a failed parse leaves the model untouched.
        /// </summary>
        private void SetAxisValueToModel(TextBox valueTextBox, Axis axis)
        {
            try
            {
                double tempValue;
                if (double.TryParse(valueTextBox.Text, out tempValue))
                {
                    axis.Value = tempValue;
                    OnAxisStyleChanged(this, EventArgs.Empty);
                }
            }
            catch(ArgumentException)
            {
            }
        }

        /// <summary>
        /// Picks the minimum or maximum controls and axis, then copies in one direction. Model to
        /// UI: checks the radio that matches axis.Type and enables the text box only for Custom. UI
        /// to model: the first checked radio sets the type; if no radio is checked, the type is
        /// unchanged.
        /// </summary>
        private void SetAxis(bool isForMinimum, bool modelToUI)
        {
            RadioButton buttonCustomValue, buttonUseCommonValues, buttonForEach;
            TextBox textBoxValue;
            Axis axis;
            if (isForMinimum)
            {
                axis = _style.AxisMinimum;
                buttonCustomValue = radioButtonMinUserDefined;
                buttonUseCommonValues = radioButtonMinWholeGroup;
                buttonForEach = radioButtonMinEachSparkline;
                textBoxValue = textBoxValueMinimum;
            }
            else
            {
                axis = _style.AxisMaximum;
                buttonCustomValue = radioButtonMaxUserDefined;
                buttonUseCommonValues = radioButtonMaxWholeGroup;
                buttonForEach = radioButtonMaxEachSparkline;
                textBoxValue = textBoxValueMaximum;
            }
            if (modelToUI)
            {
                // Disabled first, so only the Custom case below turns the box back on.
                textBoxValue.Enabled = false;
                switch (axis.Type)
                {
                    case AxisType.Custom:
                        buttonCustomValue.Checked = true;
                        textBoxValue.Enabled = true;
                        break;
                    case AxisType.SameForAll:
                        buttonUseCommonValues.Checked = true;
                        break;
                    case AxisType.Automatic:
                        buttonForEach.Checked = true;
                        break;
                }
                // The stored value is shown for every type, so switching to Custom shows the last
                // value. ToString and TryParse both use the current culture, so the text parses
                // back.
                textBoxValue.Text = axis.Value.ToString();
            }
            else
            {
                if (buttonCustomValue.Checked)
                {
                    axis.Type = AxisType.Custom;
                    textBoxValue.Enabled = true;
                }
                else if (buttonUseCommonValues.Checked)
                {
                    axis.Type = AxisType.SameForAll;
                    textBoxValue.Enabled = false;
                }
                else if (buttonForEach.Checked)
                {
                    axis.Type = AxisType.Automatic;
                    textBoxValue.Enabled = false;
                }
            }
        }

        #endregion

        #region Unused properties

        /// <summary>
        /// The getter always returns an empty string and the setter ignores its value.
        /// </summary>
        public string AxisDataSource
        {
            get { return string.Empty; }
            set { }
        }

        /// <summary>
        /// Always reports AutoIndex; assigned values are discarded.
        /// </summary>
        public AxisDataSourceType AxisDataSourceType
        {
            get
            {
                return AxisDataSourceType.AutoIndex;
            }
            set
            {
            }
        }

        /// <summary>
        /// Write-only, and it changes only captions: true shows the swapped X/Y wording used for
        /// bar sparklines. The model's property names stay the same.
        /// </summary>
        public bool SwapXYAxis
        {
            set
            {
                if (value)
                {
                    checkBoxShowXAxis.Text =Strings.AxisControl_ShowYAxis;
                    checkBoxNormalize.Text = Strings.AxisControl_NormalizeXAxis;
                    labelAxisMin.Text = Strings.AxisControl_XAxisMin;
                    labelAxisMax.Text = Strings.AxisControl_XAxisMax;
                }
                else
                {
                    checkBoxShowXAxis.Text = Strings.AxisControl_ShowXAxis;
                    checkBoxNormalize.Text = Strings.AxisControl_NormalizeYAxis;
                    labelAxisMin.Text = Strings.AxisControl_YAxisMin;
                    labelAxisMax.Text = Strings.AxisControl_YAxisMax;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Keeps CanDeactivate false while the color list is open; OnColorComboDropDownClosed sets
        /// it back.
        /// </summary>
        private void OnColorComboDropDown(object sender, EventArgs e)
        {
            _canDeactivate = false;
        }

        private void OnColorComboDropDownClosed(object sender, EventArgs e)
        {
            _canDeactivate = true;
        }

        public override bool CanDeactivate
        {
            get { return _canDeactivate; }
        }


        #endregion

        /// <summary>
        /// Wired by InitializeComponent and not guarded by _fireEventEnabled. It therefore also
        /// runs while the SparklineStyle setter loads the checkbox, writing back the value just
        /// read.
        /// </summary>
        private void checkBoxNormalize_CheckedChanged(object sender, EventArgs e)
        {
             _style.NormalizeYAxis = checkBoxNormalize.Checked;
        }
    }
}
