using System;
using System.Windows.Forms;
using EvroLix.Forms.Colors;
using EvroLix.ObjectModel.DrawObjects;
using EvroLix.SpreadsheetDialogs.Common;
using EvroLix.SpreadsheetDialogs.Resources;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace  EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    /// <summary>
    /// Provides the View for the Custom Benchmark setting.
    /// </summary>
    public partial class  BenchmarkOptionsControl : DropDownControl
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public BenchmarkOptionsControl()
        {
            InitializeComponent();
            // The colour combo is the sender of BenchmarkStyleChanged for colour changes.
            colorComboUnderBenchmark.SelectedColorChanged += OnBenchmarkStyleChanged;
            inputFormulaTextBox.FormulaValidation += inputFormulaTextBox_FormulaValidation;
            // Tracks whether the colour list is open, which CanDeactivate reads.
            colorComboUnderBenchmark.DropDown += OnColorComboDropDown;
            colorComboUnderBenchmark.DropDownClosed += OnColorComboDropDownClosed;
        }

        // Fields
        private IColorTable _colorTable;
        /// <summary>
        /// True between the combo's DropDown and DropDownClosed events.
        /// </summary>
        private bool _colorComboBoxOpened;

        #region Events
        /// <summary>
        /// Occurs when the benchmark style has changed.
        /// </summary>
        public event EventHandler<EventArgs> BenchmarkStyleChanged;

        /// <summary>
        /// Occurs when the Benchmark Formula has changed.
        /// </summary>
        public event EventHandler<FormulaValidationEventArgs> FormulaValidation;  
        #endregion

        #region Event handlers

        /// <summary>
        /// Subscribers see the formula first and may cancel it. On cancel, the error icon is shown
        /// and the text is left as typed. Otherwise the text is replaced with e.Formula, which a
        /// subscriber may have rewritten, and the style change is announced.
        /// </summary>
        private void inputFormulaTextBox_FormulaValidation(object sender, FormulaValidationEventArgs e)
        {
            this.OnFormulaValidation(e);
            if (e.Cancel)
            {               
                this.errorProvider.SetIconAlignment(this.inputFormulaTextBox, ErrorIconAlignment.MiddleRight);
                this.errorProvider.SetError(this.inputFormulaTextBox, Strings.ERROR_INVALIDFORMULA);
            }
            else
            {
                // Clear removes every error on this provider, not only the one on the formula box.
                this.errorProvider.Clear();
                this.inputFormulaTextBox.Text = e.Formula;
                // The sender passed on is the formula text box, not this control, and the args are
                // the validation args.
                this.OnBenchmarkStyleChanged(sender, e);
            }            
        }

        #endregion

        // Methods
        #region Protected Methods
        protected virtual void OnBenchmarkStyleChanged(object sender, EventArgs e)
        {
            if (this.BenchmarkStyleChanged != null)
            {
                this.BenchmarkStyleChanged(sender, e);
            }
        }                        

        /// <summary>
        /// Raises the <see cref="FormulaValidation"/> event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="FormulaValidationEventArgs"/> that contains the event data.
        /// </param>
        protected virtual void OnFormulaValidation(FormulaValidationEventArgs e)
        {
            if (this.FormulaValidation != null)
            {
                this.FormulaValidation(this, e);
            }
        }     
        #endregion

        #region Properties
        
        /// <summary>
        /// Gets or sets the benchmark low values color.
        /// </summary>
        /// <value>An <see cref="ColorIndex"/> representing the benchmark low values color.</value>
        public ColorIndex  LowValuesColor
        {
            get { return this.colorComboUnderBenchmark.Color; }
            set { this.colorComboUnderBenchmark.Color = value; }
        }        

        /// <summary>
        /// Gets or sets the benchmark value.
        /// </summary>
        /// <value>A formula string representing the benchmark value.</value>
        public string BenchmarkValue
        {
            get { return this.inputFormulaTextBox.Text; }
            set
            {
                // Null is stored as an empty string.
                if (string.IsNullOrEmpty(value))
                {
                    this.inputFormulaTextBox.Text = string.Empty;
                }
                else
                {
                    this.inputFormulaTextBox.Text = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the color table.
        /// </summary>
        public IColorTable ColorTable
        {
            // Returns null until a value is first assigned.
            get { return _colorTable; }
            set
            {
                // A null table falls back to ColorTable.Empty, so the combo is never given null.
                if (value != null)
                {
                    _colorTable = value;
                }
                else
                {
                    _colorTable = EvroLix.Forms.Colors.ColorTable.Empty;
                }
                
                this.colorComboUnderBenchmark.ColorTable = this._colorTable;
            }
        }

        /// <summary>
        /// Sets the application connection.
        /// </summary>
        public IApplicationConnection Connection
        {
            // Write-only; the value goes straight to the formula box.
            set
            {
                this.inputFormulaTextBox.Connection = value;
            }
        }

        /// <summary>
        /// Sets the engine context id.
        /// </summary>
        public EngineContextID EngineContextID
        {
            // Write-only; the value goes straight to the formula box.
            set
            {
                this.inputFormulaTextBox.EngineContextID = value;
            }
        } 

        /// <summary>
        /// False while the colour list is open, so the control refuses deactivation until the list
        /// closes.
        /// </summary>
        public override bool CanDeactivate
        {
            get{
                return !_colorComboBoxOpened;
            }
        }
        #endregion

        #region Event Handlers

        private void OnColorComboDropDown(object sender, EventArgs e)
        {
            _colorComboBoxOpened = true;
        }

        private void OnColorComboDropDownClosed(object sender, EventArgs e)
        {
            _colorComboBoxOpened = false;
        }

        #endregion
    }
}
