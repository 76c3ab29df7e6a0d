/*
 * A user control that edits an automatic interior's initial color and transparency, with
 * transparency shown as a whole percentage. Setting AutomaticInterior loads the interior's color
 * into the combo box and spinner while the change handlers are detached. After that, each user
 * edit is written back to the interior.
 */
using System;
using System.Windows.Forms;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    public partial class AutomaticSettings : UserControl
    {

        IAutomaticInterior interior;
        IColorTable colorTable;

        public AutomaticSettings()
        {
            InitializeComponent();

            colorComboBox.ShowCustomColor = true;
        }

        public IAutomaticInterior AutomaticInterior
        {
            get
            {
                return interior;
            }
            set
            {
                interior = value;
                // Detaching first keeps change events raised while loading from writing values
                // back into the interior.
                DetachEvents();

                colorComboBox.Color = interior.InitialColor;
                // Transparency is held as a fraction and shown as a percent; the cast truncates,
                // so 0.257 shows as 25.
                numUDTransparency.Value = (int)(interior.InitialColor.Transparency*100);

                AttachEvents();
            }
        }

        private void DetachEvents()
        {
            colorComboBox.SelectedColorChanged -= colorComboBox_SelectedColorChanged;
            numUDTransparency.ValueChanged -= numUDTransparency_ValueChanged;
        }

        private void AttachEvents()
        {
            colorComboBox.SelectedColorChanged += colorComboBox_SelectedColorChanged;
            numUDTransparency.ValueChanged += numUDTransparency_ValueChanged;
        }

        public IColorTable ColorTable
        {
            get
            {
                return colorTable;
            }
            set
            {
                colorTable = value;

                colorComboBox.ColorTable = colorTable;
            }
        }

        private void colorComboBox_SelectedColorChanged(object sender, EventArgs e)
        {
            ColorIndex color = colorComboBox.Color;
            // The chosen color takes the spinner's percentage as a fraction (40 becomes 0.4)
            // before the whole color is stored.
            color.Transparency = (float) numUDTransparency.Value/100F;
            interior.InitialColor = color;
        }

        private void numUDTransparency_ValueChanged(object sender, EventArgs e)
        {
            // Changes only the transparency of the current color; for example, 60 becomes 0.6.
            interior.InitialColor.Transparency = (float) numUDTransparency.Value/100F;
        }

    }
}
