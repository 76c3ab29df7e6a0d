/*
 * Dialog for editing the layered interiors of a chart fill. The layers editor holds the layer
 * list, the fill type and settings controls edit the selected layer, and the preview shows the
 * layers. Initialize must be called with the fill and factory before the type control is used,
 * since the type handler creates new interiors through layersEditor.Factory. Selecting a layer
 * pushes its type and interior to the other two controls; changing the type builds a new default
 * interior that replaces the selected layer; reordering refreshes the preview; OK commits through
 * UpdateInteriors.
 */
using System;
using System.Windows.Forms;

using EvroLix.Forms.Chart;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EltaNor.Common;
using EvroLix.Forms.Colors;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    public partial class FillGradientsForm : Form
    {
        /// <summary>
        /// Kept for the help button and handed to the layers editor in Initialize.
        /// </summary>
        private IApplicationContext _appContext;

        /// <summary>
        /// Initializes the dialog and hooks up the events of its child controls.
        /// </summary>
        /// <param name="appContext">The current application context.</param>
        public FillGradientsForm(IApplicationContext appContext)
        {
            InitializeComponent();
            
            _appContext = appContext;

            fillTypeControl.Changed += new ChangedEventHandler(fillTypeControl_Changed);

            layersEditor.SelectionChanged += new SelectionChangedEventHandler(layersEditor_SelectionChanged);
            fillSettingsControl.GradientTypeChanged += new GradientTypeChangedEventHandler(fillSettingsControl_GradientTypeChanged);
            layersEditor.OrderPositionChanged+=new OrderPositionChangedEventHandler(layersEditor_OrderPositionChanged);
        }

        /// <summary>
        /// Initializes the dialog with a list of layers/interiors/and a factory for creating
        /// new ones.
        /// </summary>
        /// <param name="fill">The fill whose layers are edited.</param>
        /// <param name="factory">The factory for creating new interiors.</param>
        public void Initialize(Fill fill, IInteriorFactory factory)
        {            
            layersEditor.Interiors = fill.Interiors;
            layersEditor.Factory = factory;
            layersEditor.AppContext = _appContext;
            // The settings control shares the factory's color table and the factory itself with
            // the layers editor.
            fillSettingsControl.ColorTable = factory.ColorTable;
            fillSettingsControl.Factory = factory;
            layersPreview.WhiteBackground = false;
        }

        private void fillSettingsControl_GradientTypeChanged(object sender, PainterEventArgs e)
        {
            // A gradient type change in the settings control replaces the selected layer with the
            // interior carried by the event.
            layersEditor.UpdateSelected(e.Interior);
        }

        private void fillTypeControl_Changed(object sender, FillTypeEventArgs e)
        {
            IInteriorDefinition def = null;

            // Each type gets a fresh default interior: automatic, solid black, empty, linear
            // gradient, black cross hatch, or an image with no picture placed at Best. A type not
            // listed leaves def null, and that null is still passed to UpdateSelected.
            switch (e.Type)
            {
                case InteriorDefinitionType.Automatic:
                    def = layersEditor.Factory.CreateAutomatic();
                    fillSettingsControl.Interior = def;
                    break;
                case InteriorDefinitionType.Solid:
                    def = layersEditor.Factory.CreateSimple(System.Drawing.Color.Black);
                    fillSettingsControl.Interior = def;
                    break;
                case InteriorDefinitionType.None:
                    def = layersEditor.Factory.CreateEmpty();
                    fillSettingsControl.Interior = def;
                    break;
                case InteriorDefinitionType.Gradient:
                    def = layersEditor.Factory.CreateLinearGradient();
                    fillSettingsControl.Interior = def;
                    break;
                case InteriorDefinitionType.Pattern:
                    def = layersEditor.Factory.CreatePattern(
                        new ColorIndex(System.Drawing.Color.Black),
                        System.Drawing.Drawing2D.HatchStyle.Cross);
                    fillSettingsControl.Interior = def;
                    break;
                case InteriorDefinitionType.Image:
                    def = layersEditor.Factory.CreateImage(null,
                        ImagePositionType.Best,
                        string.Empty);
                    fillSettingsControl.Interior = def;
                    break;

            }

            // Update the interior in the layers editor.
            layersEditor.UpdateSelected(def);
        }

        private void layersEditor_SelectionChanged(object sender, PainterEventArgs e)
        {
            // Keeps the type selector and the settings control in step with the layer just
            // selected.
            fillTypeControl.Type = e.Interior.InteriorDefinitionType;
            fillSettingsControl.Interior = e.Interior;
        }

        private void layersEditor_OrderPositionChanged(object sender, PaintersEventArgs e)
        {
            // The preview takes the reordered list from the event rather than reading it back from
            // the editor.
            layersPreview.Interiors = e.Interiors; 
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape on a key message closes with Cancel and returns true so the key is not
            // handled further; every other key goes to the base handling.
            if (msg.Msg == 0x100 && keyData == Keys.Escape)
            {
                this.Close();
                this.DialogResult = DialogResult.Cancel;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Runs in the Click handler, before the OK button's DialogResult closes the form, so
            // the edits are committed first.
            layersEditor.UpdateInteriors();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            _appContext.ApplicationHelp.Open(
                    HelpIDs.HID_SPREADSHEETDIALOGS_FILLGRADIENT);
        }
    }
}
