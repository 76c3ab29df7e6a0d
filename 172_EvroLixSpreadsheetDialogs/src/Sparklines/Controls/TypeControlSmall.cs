namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using EvroLix.SpreadsheetDialogs.Sparklines.Model;

    /// <summary>
    /// Shows as a button with small icon and the selected sparkline type's name. 
    /// When drop down, shows as large icon. 
    /// In the SparklineDialog, ease the user's dilemma to choose a sparkline type 
    /// to compare the real appearance in an envionment where we have already put them together.
    /// </summary>
    public partial class TypeControlSmall : UserControl
    {
        private TypeControlDropdown dropdown;
        private TypeControl types;

        /// <summary>
        /// Type of delegate InvokeDelegate.
        /// </summary>
        private delegate void InvokeDelegate();

        /// <summary>
        /// Specify your own delegate to handle sparkline type changed event.
        /// </summary>
        public event EventHandler<EventArgs> SparklineTypeChanged;

        /// <summary>
        /// Initializes a new instance of the TypeControlSmall class.
        /// </summary>
        public TypeControlSmall()
        {
            InitializeComponent();
            // The designer sets AutoCheck to false, so Checked is only changed in code and serves
            // as the "drop-down is open" flag.
            this.radioButtonType.Click += new EventHandler(radioButtonType_Click);

            // dropdown
            this.dropdown = new TypeControlDropdown();
            // Manual start position is required, otherwise the Location set when the drop-down is
            // opened would be ignored.
            this.dropdown.StartPosition = FormStartPosition.Manual;
            this.types = this.dropdown.Types;
            this.types.SparklineTypeChanged += new EventHandler<EventArgs>(this.OnSparklineTypeChanged);
            // Copy the current type's image and text once, so the button is correct before any
            // type change happens.
            this.radioButtonType.Image = this.types.SparklineTypeImage;
            this.radioButtonType.Text = this.types.SparklineTypeText;
        }

        /// <summary>
        /// Gets or sets sparkline type.
        /// </summary>
        [Browsable(false)]
        public SparklineType SparklineType
        {
            get { return this.types.SparklineType; }
            set { this.types.SparklineType = value; }
        }

        /// <summary>
        /// OnSparklineTypeChanged handler.
        /// </summary>
        /// <param name="o">Nothing.</param>
        /// <param name="e">Nothing.</param>
        protected virtual void OnSparklineTypeChanged(object o, EventArgs e)
        {
            this.radioButtonType.Image = this.types.SparklineTypeImage;
            this.radioButtonType.Text = this.types.SparklineTypeText;

            if (this.dropdown != null && this.dropdown.Visible)
            {
                // hide dropdown
                if (!this.dropdown.LastTypeChangeByKeyboard)
                {
                    // The hide is deferred so that the handlers of the current click can finish
                    // first.
                    this.BeginInvoke(new InvokeDelegate(this.dropdown.Hide));
                }
            }

            if (this.SparklineTypeChanged != null)
            {
                // Forwards the original sender, which is the inner TypeControl and not this
                // control.
                this.SparklineTypeChanged(o, e);
            }
        }

        /// <summary>
        /// Event handler for dropdown deactivate. Hide dropdown and clear ratio button state.
        /// </summary>
        /// <param name="sender">Extra parameter. Can be null.</param>
        /// <param name="e">Extra parameter. Can be null.</param>
        private void dropdown_Deactivate(object sender, EventArgs e)
        {
            // The handler is attached again on every open, so it must come off here or handlers
            // would pile up.
            this.dropdown.Deactivate -= new EventHandler(this.dropdown_Deactivate);

            // Do not call control's Hide() here, which might result in "on Deactivate", "off Deactivate" problem.
            // Call BeginInvoke to hide the form, which occurs when there are no messages being processed.
            // That is to say, after (Deactivate + click event)
            this.BeginInvoke(new InvokeDelegate(this.dropdown.Hide));

            // take focus back
            this.Focus();

            // restore button state
            this.radioButtonType.Checked = false;
        }

        /// <summary>
        /// Event handler for radio button "click" event. Show/Hide dropdown.
        /// </summary>
        /// <param name="sender">Extra parameter. Can be null.</param>
        /// <param name="e">Extra parameter. Can be null.</param>
        private void radioButtonType_Click(object sender, EventArgs e)
        {
            // Checked being set means the drop-down is currently shown, so this click closes it.
            if (this.radioButtonType.Checked)
            {
                // hide
                this.dropdown.Hide();
                this.radioButtonType.Checked = false;
            }
            else
            {
                // show
                Point p = this.PointToScreen(this.radioButtonType.Location);
                // The button's Location is in this control's coordinates, so converting from here
                // gives its screen corner. Offsetting by its height puts the drop-down just under
                // the button.
                p.Offset(0, this.radioButtonType.Height);
                this.dropdown.Location = p; 
                this.radioButtonType.Checked = true;

                // Showing with the parent form as owner lets the drop-down keep that form's
                // caption active.
                this.dropdown.Show(this.ParentForm);
                // Subscribed once per open and removed in dropdown_Deactivate.
                this.dropdown.Deactivate += new EventHandler(this.dropdown_Deactivate);
            }
        }
    }
}
