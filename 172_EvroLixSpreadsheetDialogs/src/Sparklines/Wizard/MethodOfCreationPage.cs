/*
 * First wizard page for creating a sparkline: the user picks a sparkline type and one of three
 * data-source radio buttons, and for the Benchmark type enters a benchmark formula. On first
 * activation the page loads the stored style type, data-source kind and benchmark from the wizard
 * model into its controls. The type control's change event writes the chosen type back into the
 * model's style and shows or hides the benchmark row. Deactivate validates and saves the benchmark
 * when advancing, and NextPage maps the checked radio button to the next page number.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.FormulaEditor;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;
using EvroLix.SpreadsheetDialogs.Common;
using EvroLix.SpreadsheetDialogs.Sparklines.Controls;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.PropertyInfo;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard
{
    internal class MethodOfCreationPage : UserControl, EltaNor.Forms.IWizardPage
    {
        private System.Windows.Forms.RadioButton radioButtonChildren;
        private System.Windows.Forms.RadioButton radioButtonFromSpreadsheet;
        private System.Windows.Forms.Label labelDescription_Children;
        private System.Windows.Forms.Label labelDesription_FromSpreadsheet;
        private System.Windows.Forms.RadioButton radioButtonDescendants;
        private System.Windows.Forms.Label labelDescription_Descendants;
        private EvroLix.SpreadsheetDialogs.Sparklines.Controls.TypeControl sparklineTypeControl;
        private EvroLix.SpreadsheetDialogs.Common.InputFormulaTextBox inputTextBoxBenchmarkValue;
        private System.Windows.Forms.Panel panelSeparator;
        private System.Windows.Forms.ErrorProvider errorProviderBenchmark;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelBenchmark;
        private System.Windows.Forms.Label labelSparklineType;
        private System.Windows.Forms.Label labelDataSource;
        private System.Windows.Forms.Panel panelSeparator2;
        private System.Windows.Forms.Button buttonOpenCustomDataDialog;

        /// <summary>
        /// Source of the model, connection, engine context ID, help and formula validation used
        /// throughout the page.
        /// </summary>
        readonly SparklineWizard _wizard;
        /// <summary>
        /// True only around the stored-type assignment in Activate, and read by
        /// OnSparklineTypeChanged.
        /// </summary>
        bool _applyingStoredType;

        public MethodOfCreationPage(SparklineWizard wizard)
        {
            _wizard = wizard;
            InitializeComponent();
            // Places the error icon at the middle right of the benchmark box; the negative padding
            // pulls it 18 pixels back over the box.
            errorProviderBenchmark.SetIconAlignment(inputTextBoxBenchmarkValue, ErrorIconAlignment.MiddleRight);
            errorProviderBenchmark.SetIconPadding(inputTextBoxBenchmarkValue, -18);
        }

        #region IWizardPage implementation

        public void Activate(bool firstTime, object previousPageData)
        {
            // Controls are filled from the model only on first activation, so later activations
            // keep whatever the user has set on the page.
            if (firstTime)
            {
                ShowHideBenchmarkValue(SparklineType.Line);
                sparklineTypeControl.BorderStyle = BorderStyle.None;
                _applyingStoredType = true;
                sparklineTypeControl.SparklineType = _wizard.Model.Style.Type;
                _applyingStoredType = false;
                // Any PropertyInfo kind other than the three handled in SetRadiobuttons leaves the
                // radio buttons untouched.
                SetRadiobuttons(_wizard.Model.ActiveSparkline.DataspaceFillInfo.Property);
                // A null or empty stored benchmark leaves the box text as it is.
                if (!string.IsNullOrEmpty(_wizard.Model.ActiveSparkline.BenchmarkValue))
                    inputTextBoxBenchmarkValue.Text = _wizard.Model.ActiveSparkline.BenchmarkValue;
            }
        }

		private void SetRadiobuttons(PropertyInfo propertyInfo)
		{
			// None selects the spreadsheet source, while Children and DescendantsOnNamedLevel
			// select their matching buttons.
			if (propertyInfo is None)
				radioButtonFromSpreadsheet.Checked = true;
			else if (propertyInfo is Children)
				radioButtonChildren.Checked = true;
			else if (propertyInfo is DescendantsOnNamedLevel)
				radioButtonDescendants.Checked = true;
		}

        public string Caption
        {
            get { return EvroLix.SpreadsheetDialogs.Resources.Strings.SparklineWizard_CreateSparkline; }
        }

        public bool Deactivate(bool advancing, out object nextPageData)
        {
            // Going back yields null; advancing yields a boxed bool telling whether the
            // descendants option is checked.
            nextPageData = null;
            if (advancing)
            {
                nextPageData = radioButtonDescendants.Checked;
                // The benchmark is checked and saved only while its box is visible; otherwise the
                // stored benchmark is left as it was.
                if (inputTextBoxBenchmarkValue.Visible)
                {
                    // A valid formula is saved to the active sparkline and clears any earlier
                    // error icon. An invalid one shows the error and makes Deactivate return
                    // false.
                    if (_wizard.IsFormulaValid(inputTextBoxBenchmarkValue.Text))
                    {
                        _wizard.Model.ActiveSparkline.BenchmarkValue = inputTextBoxBenchmarkValue.Text;
                        errorProviderBenchmark.SetError(inputTextBoxBenchmarkValue, string.Empty);
                    }
                    else
                    {
                        errorProviderBenchmark.SetError(inputTextBoxBenchmarkValue, "Benchmark value isn't valid");
                        return false;
                    }
                }
            }
            return true;
        }

        public string Description
        {
            get { return EvroLix.SpreadsheetDialogs.Resources.Strings.SparklineWizard_CreateSparklineDescription; }
        }

        public bool ErrorInBox
        {
            get { return false; }
        }

        public string ErrorText
        {
            get { return string.Empty; }
        }

        public void ForEachAction(object parameter, bool isActive)
        {
        }

        /// <summary>
        /// Children leads to page 1, Descendants to 2 and From spreadsheet to 3; with none checked
        /// the result is -1.
        /// </summary>
        public int NextPage
        {
            get
            {
                if (radioButtonChildren.Checked) return 1;
                if (radioButtonDescendants.Checked) return 2;
                if (radioButtonFromSpreadsheet.Checked) return 3;
                return -1;
            }
        }

        public void OnHelp()
        {
            _wizard.ApplicationHelp.Open(HelpIDs.HID_ADAPTUI_SPARKLINEWIZARD);
        }

        public int PreviousPage
        {
            get
            {
                return -1; // no previous page
            }
        }

        public bool ShowFinishButton
        {
            get { return false; }
        }

        public bool ShowHelpButton
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Texts and layout come from the resource file through ApplyResources, and the type-change
        /// and button-click handlers are wired here, so neither handler can run before this call.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodOfCreationPage));
            this.radioButtonChildren = new System.Windows.Forms.RadioButton();
            this.radioButtonFromSpreadsheet = new System.Windows.Forms.RadioButton();
            this.labelDescription_Children = new System.Windows.Forms.Label();
            this.labelDesription_FromSpreadsheet = new System.Windows.Forms.Label();
            this.radioButtonDescendants = new System.Windows.Forms.RadioButton();
            this.labelDescription_Descendants = new System.Windows.Forms.Label();
            this.labelBenchmark = new System.Windows.Forms.Label();
            this.panelSeparator = new System.Windows.Forms.Panel();
            this.errorProviderBenchmark = new System.Windows.Forms.ErrorProvider(this.components);
            this.labelSparklineType = new System.Windows.Forms.Label();
            this.inputTextBoxBenchmarkValue = new EvroLix.SpreadsheetDialogs.Common.InputFormulaTextBox();
            this.sparklineTypeControl = new EvroLix.SpreadsheetDialogs.Sparklines.Controls.TypeControl();
            this.panelSeparator2 = new System.Windows.Forms.Panel();
            this.labelDataSource = new System.Windows.Forms.Label();
            this.buttonOpenCustomDataDialog = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderBenchmark)).BeginInit();
            this.SuspendLayout();
            // 
            // radioButtonChildren
            // 
            resources.ApplyResources(this.radioButtonChildren, "radioButtonChildren");
            this.radioButtonChildren.Name = "radioButtonChildren";
            this.radioButtonChildren.TabStop = true;
            this.radioButtonChildren.UseVisualStyleBackColor = true;
            // 
            // radioButtonFromSpreadsheet
            // 
            resources.ApplyResources(this.radioButtonFromSpreadsheet, "radioButtonFromSpreadsheet");
            this.radioButtonFromSpreadsheet.Name = "radioButtonFromSpreadsheet";
            this.radioButtonFromSpreadsheet.TabStop = true;
            this.radioButtonFromSpreadsheet.UseVisualStyleBackColor = true;
            // 
            // labelDescription_Children
            // 
            resources.ApplyResources(this.labelDescription_Children, "labelDescription_Children");
            this.labelDescription_Children.Name = "labelDescription_Children";
            // 
            // labelDesription_FromSpreadsheet
            // 
            resources.ApplyResources(this.labelDesription_FromSpreadsheet, "labelDesription_FromSpreadsheet");
            this.labelDesription_FromSpreadsheet.Name = "labelDesription_FromSpreadsheet";
            // 
            // radioButtonDescendants
            // 
            resources.ApplyResources(this.radioButtonDescendants, "radioButtonDescendants");
            this.radioButtonDescendants.Name = "radioButtonDescendants";
            this.radioButtonDescendants.TabStop = true;
            this.radioButtonDescendants.UseVisualStyleBackColor = true;
            // 
            // labelDescription_Descendants
            // 
            resources.ApplyResources(this.labelDescription_Descendants, "labelDescription_Descendants");
            this.labelDescription_Descendants.Name = "labelDescription_Descendants";
            // 
            // labelBenchmark
            // 
            resources.ApplyResources(this.labelBenchmark, "labelBenchmark");
            this.labelBenchmark.Name = "labelBenchmark";
            // 
            // panelSeparator
            // 
            this.panelSeparator.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelSeparator, "panelSeparator");
            this.panelSeparator.MinimumSize = new System.Drawing.Size(0, 1);
            this.panelSeparator.Name = "panelSeparator";
            // 
            // errorProviderBenchmark
            // 
            this.errorProviderBenchmark.ContainerControl = this;
            // 
            // labelSparklineType
            // 
            resources.ApplyResources(this.labelSparklineType, "labelSparklineType");
            this.labelSparklineType.Name = "labelSparklineType";
            // 
            // inputTextBoxBenchmarkValue
            // 
            resources.ApplyResources(this.inputTextBoxBenchmarkValue, "inputTextBoxBenchmarkValue");
            this.inputTextBoxBenchmarkValue.Name = "inputTextBoxBenchmarkValue";
            this.inputTextBoxBenchmarkValue.ShowCustomString = false;
            // 
            // sparklineTypeControl
            // 
            this.sparklineTypeControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.sparklineTypeControl, "sparklineTypeControl");
            this.sparklineTypeControl.Name = "sparklineTypeControl";
            this.sparklineTypeControl.SparklineType = EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineType.Line;
            this.sparklineTypeControl.SparklineTypeChanged += new System.EventHandler<System.EventArgs>(this.OnSparklineTypeChanged);
            // 
            // panelSeparator2
            // 
            this.panelSeparator2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelSeparator2, "panelSeparator2");
            this.panelSeparator2.MinimumSize = new System.Drawing.Size(0, 1);
            this.panelSeparator2.Name = "panelSeparator2";
            // 
            // labelDataSource
            // 
            resources.ApplyResources(this.labelDataSource, "labelDataSource");
            this.labelDataSource.Name = "labelDataSource";
            // 
            // buttonOpenCustomDataDialog
            // 
            resources.ApplyResources(this.buttonOpenCustomDataDialog, "buttonOpenCustomDataDialog");
            this.buttonOpenCustomDataDialog.Name = "buttonOpenCustomDataDialog";
            this.buttonOpenCustomDataDialog.UseVisualStyleBackColor = true;
            this.buttonOpenCustomDataDialog.Click += new System.EventHandler(this.buttonOpenCustomDataDialog_Click);
            // 
            // MethodOfCreationPage
            // 
            this.Controls.Add(this.buttonOpenCustomDataDialog);
            this.Controls.Add(this.labelDataSource);
            this.Controls.Add(this.panelSeparator2);
            this.Controls.Add(this.labelSparklineType);
            this.Controls.Add(this.panelSeparator);
            this.Controls.Add(this.labelBenchmark);
            this.Controls.Add(this.inputTextBoxBenchmarkValue);
            this.Controls.Add(this.sparklineTypeControl);
            this.Controls.Add(this.labelDescription_Descendants);
            this.Controls.Add(this.radioButtonDescendants);
            this.Controls.Add(this.labelDesription_FromSpreadsheet);
            this.Controls.Add(this.labelDescription_Children);
            this.Controls.Add(this.radioButtonFromSpreadsheet);
            this.Controls.Add(this.radioButtonChildren);
            this.Name = "MethodOfCreationPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderBenchmark)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Switching type resets markers and negative-point display, then turns on only the default
        /// for the new type: markers for Line, negative points for Benchmark. Any earlier choice
        /// for these two is lost, except while Activate applies the stored type.
        /// </summary>
        private void OnSparklineTypeChanged(object sender, EventArgs e)
        {
            // The type is written into the shared model style first, so the style and the
            // benchmark row match the control even while the stored type is being applied.
            SparklineStyle style = _wizard.Model.Style;
            style.Type = sparklineTypeControl.SparklineType;
            ShowHideBenchmarkValue(style.Type);
            if (_applyingStoredType)
                return;
            style.Markers.Display = false;
            style.Negative.Display = false;
            // For types other than Line and Benchmark, both flags stay off after the reset.
            switch (style.Type)
            {
                case SparklineType.Line:
                {
                    style.Markers.Display = true;
                    return;
                }
                case SparklineType.Benchmark:
                {
                    style.Negative.Display = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Label, formula box and custom-data button are shown or hidden together. Deactivate
        /// relies on the box's visibility to decide whether to validate.
        /// </summary>
        private void ShowHideBenchmarkValue(SparklineType type)
        {
            if (type == SparklineType.Benchmark)
            {
                labelBenchmark.Visible = true;
                inputTextBoxBenchmarkValue.Visible = true;
                buttonOpenCustomDataDialog.Visible = true;
            }
            else
            {
                labelBenchmark.Visible = false;
                inputTextBoxBenchmarkValue.Visible = false;
                buttonOpenCustomDataDialog.Visible = false;
            }
        }

        /// <summary>
        /// Builds the dialog from a given parser and engine context ID, looking up the report
        /// context for that ID.
        /// </summary>
        internal static CustomDataDialog CreateCustomDataDialog(IApplicationConnection connection, EngineContextID engineContextID, IFormulaParser parser)
        {
            CustomDataDialog customDataDialog = new CustomDataDialog(connection, parser);
            IReportContext localContext = connection.ReportCatalog.RealReporting.Engines.FindReportContext(engineContextID);
            InitializeCustomDataDialog(customDataDialog, localContext);
            return customDataDialog;
        }

        internal CustomDataDialog CreateCustomDataDialog()
        {
            // The parser is built from the engine context of the wizard's engine plus the column
            // and row of the cell holding the active sparkline.
            EngineID engineId = _wizard.EngineContextId.Engine;
            IApplicationConnection applicationConnection = _wizard.Connection;
            var cell = _wizard.Model.ActiveSparkline.ContainingCell;
            IEngineContext engineContext = applicationConnection.ReportCatalog.RealReporting.Engines.FindEngineContext(engineId);
            CustomDataDialog customDataDialog = new CustomDataDialog(applicationConnection, new SpreadsheetParser(engineContext, cell.Column, cell.Row));

            // The report context is looked up by the full engine context ID, while the engine
            // context above uses only its engine part.
            IReportContext localContext = applicationConnection.ReportCatalog.RealReporting.Engines.FindReportContext(_wizard.EngineContextId);
            InitializeCustomDataDialog(customDataDialog, localContext);
            return customDataDialog;
        }

        /// <summary>
        /// Restricts the dialog to single selection with the variables tab and formula editor,
        /// disables the MDX function and members tabs, then attaches the report context.
        /// </summary>
        private static void InitializeCustomDataDialog(CustomDataDialog dialog, IReportContext localContext)
        {
            dialog.EnabledTabMDXFunction = false;
            dialog.EnabledTabMembers = false;
            dialog.MultipleSelection = false;
            dialog.EnabledTabVariables = true;
            dialog.ShowAllVariables = true;
            dialog.ShowListBox(false);
            dialog.ShowEditor();
            dialog.LocalContext = localContext;
        }

        private void buttonOpenCustomDataDialog_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog once it closes, whatever the result.
            using (CustomDataDialog dialog = CreateCustomDataDialog())
            {
                // Seeds the dialog with the current box text as one formula item, used as both ID
                // and display text.
                var customDataCollection = new CustomDataCollection();
                var customData = new CustomData
                {
                    ID = inputTextBoxBenchmarkValue.Text,
                    Text = inputTextBoxBenchmarkValue.Text,
                    Type = CustomDataType.Formula
                };
                customDataCollection.Add(customData);
                dialog.CustomDataCollection = customDataCollection;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Only an OK result holding exactly one item updates the box, taking that
                    // item's ID; zero or several items leave the text unchanged. The error icon is
                    // cleared here, but the formula is validated only in Deactivate.
                    if (dialog.CustomDataCollection.Count == 1)
                    {
                        inputTextBoxBenchmarkValue.Text = dialog.CustomDataCollection[0].ID;
                        errorProviderBenchmark.SetError(inputTextBoxBenchmarkValue, string.Empty);
                    }
                }
            }
        }
    }

}
