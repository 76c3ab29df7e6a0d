#region Using directives
using System;
using EvroLix.Forms.Chart;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using System.Windows.Forms;
#endregion

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    #region EditBorderForm
    /// <summary>
    /// Allows to edit Border object.
    /// </summary>
    public partial class EditBorderForm : Form
    {
        #region Private fields
        /// <summary>
        /// Set only by Initialize, and only when both the border and its Interior are non-null; OK
        /// writes back into this same object.
        /// </summary>
        private Border border;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the EditBorderForm class.
        /// </summary>
        public EditBorderForm()
        {
            InitializeComponent();
            gradientSettings.Visible = true;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initializes EditBorderForm.
        /// </summary>
        /// <param name="border">Border object, which will be checked and editted by the user.</param>
        /// <param name="factory">Factory, that must be used to create Interior objects.</param>
        public void Initialize(Border border, IInteriorFactory factory)
        {
            // A null factory leaves the control's color table as the designer set it, which is
            // null.
            if (factory != null)
            {
                gradientSettings.ColorTable = factory.ColorTable;
                gradientSettings.Factory = factory;
            }
            if (border != null && border.Interior != null)
            {
                this.border = border;
                // When a factory is given, a non-gradient interior is replaced by a new linear
                // gradient. The border keeps its old interior until OK is pressed.
                if (border.Interior is IGradientInterior)
                    gradientSettings.GradientInterior = (IGradientInterior)border.Interior;
                else if (factory != null)
                    gradientSettings.GradientInterior = factory.CreateLinearGradient();
                // NumericUpDown.Value throws ArgumentOutOfRangeException if the value is outside
                // the Minimum..Maximum range set from resources.
                numUDWidth.Value = (decimal)border.Width;
                numUDRound.Value = border.Radius;

            }
        }
        #endregion

        #region Processing keys
        /// <summary>
        /// Allows to close the form by 'ESC' key instead of just 'Cancel' button.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // 0x100 is WM_KEYDOWN. Returning true marks the key as handled.
            if (msg.Msg == 0x100 && keyData == Keys.Escape)
            {
                Close();
                DialogResult = DialogResult.Cancel;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
        #region Event Handlers
        private void btnOK_Click(object sender, EventArgs e)
        {

            // The border is changed only here, so Cancel and Escape leave it as it was. Without a
            // gradient (no factory for a non-gradient interior) the interior is kept. Radius
            // drops any fraction, so 2.7 becomes 2.
            if (gradientSettings.GradientInterior != null)
                border.Interior = gradientSettings.GradientInterior;
            border.Width = (float)numUDWidth.Value;
            border.Radius = (int)numUDRound.Value;

        }
        #endregion
    }
    #endregion
}
