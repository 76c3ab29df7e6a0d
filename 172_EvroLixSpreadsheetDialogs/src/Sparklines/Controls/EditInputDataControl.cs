namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using EvroLix.SpreadsheetDialogs.Common;
    using EvroLix.SpreadsheetDialogs.Resources;

    /// <summary>
    /// Edit here to get data for sparkline. data source selecting/editting control.
    /// </summary>
    [DefaultEvent("DataSourceChanged")]
    public partial class EditInputDataControl : UserControl
    {
        private string _oldValue;

        /// <summary>
        /// Initializes a new instance of the EditInputDataControl class.
        /// </summary>
        public EditInputDataControl()
        {
            this.InitializeComponent();
            ControlsTabStopAdapter.FixTabStopOrder(this);
            // This is the baseline, so a first validation only reacts if the text differs from
            // what the designer set.
            this._oldValue = this.dataInputRangeTextBox.Text;
            this.dataInputRangeTextBox.FormulaValidation += new EventHandler<FormulaValidationEventArgs>(this.dataInputRangeTextBox_FormulaValidation);
            this.buttonEdit.Click += new EventHandler(this.buttonEdit_Click);
        }

        /// <summary>
        /// Occurred when data source changed after editing.
        /// </summary>
        public event EventHandler<EventArgs> DataSourceChanged;

        /// <summary>
        /// Occurred when edit button clicked.
        /// </summary>
        public event EventHandler<EventArgs> EditButtonClick;

        /// <summary>
        /// Occurs when the entered formula differs from the last one and has to be validated.
        /// Set Cancel to true in the handler to reject the formula; an error mark is then shown
        /// next to the input box, otherwise DataSourceChanged is raised.
        /// </summary>
        public event EventHandler<FormulaValidationEventArgs> FormulaValidation;

        /// <summary>
        /// Gets or sets data source formula.
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [DesignOnly(true)]
        [Browsable(false)]
        public string DataSourceFormula
        {
            get { return this.dataInputRangeTextBox.Text; }
            // Updating _oldValue makes a formula set from code count as already validated, so it
            // raises neither FormulaValidation nor DataSourceChanged.
            set { this.dataInputRangeTextBox.Formula = value; this._oldValue = value; }
        }

        /// <summary>
        /// Gets or sets text for data source.
        /// </summary>
        public string Text
        {
            // This property is not an override, so callers that hold this control as a Control
            // read the UserControl's own Text and not the box's.
            get { return this.dataInputRangeTextBox.Text; }
            set { this.dataInputRangeTextBox.Text = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show {...} string instead of formula or not.
        /// </summary>
        public bool ShowCustomString
        {
            set
            {
                this.dataInputRangeTextBox.ShowCustomString = value;
                // While the custom string is shown the box is disabled, so the user cannot edit
                // it.
                this.dataInputRangeTextBox.Enabled = !value;
            }
        }

        /// <summary>
        /// Only invocation, no handler.
        /// </summary>
        protected virtual void OnDataSourceChanged()
        {
            if (this.DataSourceChanged != null)
            {
                this.DataSourceChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only invocation, no handler.
        /// </summary>
        protected virtual void OnEditButtonClick()
        {
            if (this.EditButtonClick != null)
            {
                this.EditButtonClick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only invocation, no handler.
        /// </summary>
        /// <param name="e">extend args.</param>
        protected virtual void OnFormulaValidation(FormulaValidationEventArgs e)
        {
            if (this.FormulaValidation != null)
            {
                this.FormulaValidation(this, e);
            }
        }

        /// <summary>
        /// User input forumla, check it!
        /// </summary>
        /// <param name="sender">extended parameter. Not in use.</param>
        /// <param name="e">extended parameter.</param>
        private void dataInputRangeTextBox_FormulaValidation(object sender, FormulaValidationEventArgs e)
        {
            // Unchanged text is ignored, so repeated validation of the same text neither re-raises
            // events nor clears an error mark.
            if (this._oldValue != this.dataInputRangeTextBox.Text)
            {
                this.OnFormulaValidation(e);

                if (e.Cancel)
                {
                    // show error message
                    this.errorProvider.SetIconAlignment(this.dataInputRangeTextBox, ErrorIconAlignment.MiddleRight);
                    // The negative padding draws the icon over the right end of the box instead of
                    // outside it.
                    this.errorProvider.SetIconPadding(this.dataInputRangeTextBox, -18);
                    this.errorProvider.SetError(this.dataInputRangeTextBox, Strings.ERROR_INVALIDRANGE);
                }
                else
                {
                    // Clear removes every error on this provider, not only the one on the input
                    // box.
                    this.errorProvider.Clear();
                    this.OnDataSourceChanged();
                }

                // The baseline is updated even when the text is rejected, so the same invalid text
                // is not validated again until it changes.
                this._oldValue = this.dataInputRangeTextBox.Text;
            }
        }

        /// <summary>
        /// Edit button clicked, delivery event to external.
        /// </summary>
        /// <param name="sender">extend parameter. Not in use.</param>
        /// <param name="e">extend parameter. </param>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            this.OnEditButtonClick();
        }
    }
}
