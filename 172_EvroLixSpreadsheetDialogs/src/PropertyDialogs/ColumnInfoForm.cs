/*
 * Edits a column's title and its size setting, chosen by radio button: a default size, a custom
 * size, optimal sizing, or a size taken from a formula variable picked in a context browser. The
 * caller fills the properties, and each setter also records the starting value. The caller then
 * calls ShowRCDialog, and pressing OK runs CheckData, which compares the controls against those
 * recorded values. Invalid input keeps the dialog open with an error mark, an unchanged setting
 * closes it as Cancel, and any change closes it as OK. Set Checked after Default and Custom,
 * because filling a size box can check that box's own radio button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using EvroLix.SpreadsheetDialogs.Resources;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EvroLix.SpreadsheetDialogs.PropertyDialogs
{
    public class ColumnInfoForm : Form, IColumnInfo, IRCInfo
    {
        private bool bMeasure;
        /// <summary>
        /// These fields hold the radio choice, title, size values and variable ID recorded by the
        /// property setters, and CheckData compares the edited controls against them to decide
        /// whether anything changed.
        /// </summary>
        private RCType eOldChecked;
        private string sOldTitle = "";

        /// <summary>
        /// Converts between display text in the current measure unit and logical units, validates
        /// the size boxes and supplies the unit label text.
        /// </summary>
        private MeasuresConversion mc;
        private ErrorProvider errorProvider;
        /// <summary>
        /// A second provider is used for the variable combo so its error icon can sit to the
        /// combo's left, apart from the size-box errors.
        /// </summary>
        private ErrorProvider errorOutputVariable;
        private IContainer components;
        private Label labelTitle;
        private TextBox textBoxTitle;
        private GroupBox groupBoxSize;
        private Label labelUnit2;
        private Label labelUnit1;
        private ContextBrowserComboBox comboBoxVariableOutput;
        private RadioButton rbVariable;
        private TextBox tbDefault;
        private TextBox tbCustom;
        private RadioButton rbCustom;
        private RadioButton rbOptimal;
        private RadioButton rbDefault;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">Connection</param>
        /// <param name="sReportID">Report ID</param>
        /// <param name="bMeasure">Measure</param>
        /// <param name="engine">Engine</param>
        public ColumnInfoForm(IApplicationConnection connection, EngineContextID engine, string sReportID, bool bMeasure)
        {
            InitializeComponent();
            
            this.bMeasure = bMeasure;

            AcceptButton = btnOK;

            mc = new MeasuresConversion();

            errorProvider = new ErrorProvider(this);
            
            errorOutputVariable = new ErrorProvider(this);
            errorOutputVariable.SetIconAlignment(comboBoxVariableOutput, ErrorIconAlignment.MiddleLeft);
            
            // Any failure while locating the report or its context is swallowed, including a
            // report ID that is not a valid GUID; the context then stays null and the variable
            // browser gets no structure context.
            IReportContext iReportContext = null;
            try
            {
                IReportCatalog rc = connection.ReportCatalog.RealReporting;
                IReportBase reportBase = rc.FindReport(new Guid(sReportID));
                if (reportBase != null)
                {
                    iReportContext = reportBase.FindContext(engine);
                }
            }
            catch (Exception)
            {
            }

            comboBoxVariableOutput.ApplicationConnection = connection;
            // Limits the browser to calculation formula variables with a single selection, scoped
            // to the report context found above.
            comboBoxVariableOutput.Document.StructureMode = ContextStructureMode.CalculationFormulaVariables | ContextStructureMode.SelectionSingle;
            comboBoxVariableOutput.SelectionMode = SelectionMode.One;
            comboBoxVariableOutput.Document.StructureContext = iReportContext != null ? iReportContext.ContextObject : null;
            comboBoxVariableOutput.Reload();
            comboBoxVariableOutput.SelectionChanged += comboBoxVariableOutput_SelectionChanged;
        }

        /// <summary>
        /// Show Dialog
        /// </summary>
        public bool ShowRCDialog()
        {
            // Gives true only when CheckData produced OK, meaning the size setting or the title
            // changed; Cancel, Escape or closing the window give false.
            if (this.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region Properties
        /// <summary>
        /// Title property
        /// </summary>
        public string Title
        {
            get
            {
                return textBoxTitle.Text;
            }

            set
            {
                // Records the starting title so CheckData can detect an edit.
                sOldTitle = value;
                textBoxTitle.Text = value;
                
            }
        }

        /// <summary>
        /// Default property
        /// </summary>
        public long Default
        {
            get
            {
                return mc.StringToLogicalUnits(tbDefault.Text);
            }

            set
            {
                // A value of -1 means no stored size, so the box keeps its text, but the unit
                // label is still refreshed. The checked cast throws OverflowException for values
                // outside the int range.
                if (value != -1)
                {
                    // The recorded value is taken after a round trip through the display text. It
                    // therefore equals what StringToLogicalUnits later reads back from an
                    // untouched box, even when conversion rounds. Comparing with the raw value
                    // could report a change the user never made.
                    nOldDefault = mc.StringToLogicalUnits(mc.LogicalUnitsToString(checked((int)value)));
                    tbDefault.Text = mc.LogicalUnitsToString(checked((int)value));
                }
                labelUnit2.Text = mc.GetMeasureUnit();
            }
        }
        private long nOldDefault = -1;

        /// <summary>
        /// Custom
        /// </summary>
        public long Custom
        {
            get
            {
                return mc.StringToLogicalUnits(tbCustom.Text);
            }

            set
            {
                if (value != -1)
                {
                    // Same round-trip recording as Default, for the custom size.
                    nOldCustom = mc.StringToLogicalUnits(mc.LogicalUnitsToString(checked((int)value)));
                    tbCustom.Text = mc.LogicalUnitsToString(checked((int)value));
                }
                labelUnit1.Text = mc.GetMeasureUnit();
            }
        }
        private long nOldCustom = -1;
        private string sOldVariable = "";


        /// <summary>
        /// VariableID property
        /// </summary>
        public string VariableID
        {
            get
            {
                // Reads the first selected item, so a selection must exist; CheckData ensures
                // exactly one before OK closes the dialog with Variable chosen.
                return comboBoxVariableOutput.SelectedItems[0].ID.ToString();
            }

            set
            {
                // Null is stored as empty so that CheckData can call ToUpper on it for the
                // case-insensitive comparison.
                sOldVariable = value ?? "";

                ContextObjectID expression = null;
                IContextObject ex = null;
                if (!string.IsNullOrEmpty(value))
                    expression = new ContextObjectID(value);
                if (expression != null)
                {
                    // An empty ID, or one that cannot be resolved in the browser's context, leaves
                    // the current selection unchanged.
                    ex = expression.FindContextObject(comboBoxVariableOutput.ApplicationConnection.Project, comboBoxVariableOutput.Document.StructureContext);
                    if (ex != null)
                    {
                        comboBoxVariableOutput.SelectItem(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Specifies what kind of customization the user choosed.
        /// </summary>
        public RCType Checked
        {
            get
            {
                // The buttons are tested in fixed order, and when none of the first three is
                // checked, even if no button is checked at all, the result is Variable.
                if (rbDefault.Checked)
                    return RCType.Default;
                if (rbCustom.Checked)
                    return RCType.Custom;
                if (rbOptimal.Checked)
                    return RCType.Optimal;
                else return RCType.Variable;
            }
            set
            {
                // The recorded choice is the requested value; checking a button raises
                // CheckedChanged, which clears the error marks.
                eOldChecked = value;
                switch (value)
                {
                    case RCType.Default: rbDefault.Checked = true; break;
                    case RCType.Custom: rbCustom.Checked = true; break;
                    case RCType.Optimal: rbOptimal.Checked = true; break;
                    case RCType.Variable: rbVariable.Checked = true; break;
                }
            }
        }
        #endregion Properties

        /// <summary>
        /// Check if data have changed.
        /// </summary>
        private DialogResult CheckData()
        {
            // Returns None to keep the dialog open after a validation error, Cancel when nothing
            // differs from the recorded values, and OK otherwise. Example: Default was chosen and
            // stays chosen, and the box still converts to nOldDefault, so the switch falls
            // through; with an unchanged title the result is Cancel.
            switch (Checked)
            {
                case RCType.Default:
                    if (!mc.ValidateTextBox(tbDefault, errorProvider))
                        return DialogResult.None;
                    if ((Checked != eOldChecked) || (mc.StringToLogicalUnits(tbDefault.Text) != nOldDefault))
                        return DialogResult.OK;
                    break;

                case RCType.Custom:
                    if (!mc.ValidateTextBox(tbCustom, errorProvider))
                        return DialogResult.None;
                    if ((Checked != eOldChecked) || (mc.StringToLogicalUnits(tbCustom.Text) != nOldCustom))
                        return DialogResult.OK;
                    break;

                case RCType.Optimal:
                    if (Checked != eOldChecked)
                        return DialogResult.OK;
                    break;

                // This case returns directly and checks the title itself, and the variable ID
                // match ignores case.
                case RCType.Variable:
                    if (comboBoxVariableOutput.SelectedItems.Count != 1)
                    {
                        errorOutputVariable.SetError(comboBoxVariableOutput, Strings.LISTVIEWTABCTRL_MISSINGVARIABLE);
                        return DialogResult.None;
                    }
                    else if ((comboBoxVariableOutput.SelectedItems.Count == 1) && (comboBoxVariableOutput.SelectedItems[0].ID.ToString().ToUpper().CompareTo(sOldVariable.ToUpper()) == 0) && (textBoxTitle.Text == sOldTitle))
                        return DialogResult.Cancel;
                    else return DialogResult.OK;
            }
            // Default, Custom and Optimal reach this point only when their own setting is
            // unchanged, so a title edit alone still counts as a change.
            if (textBoxTitle.Text != sOldTitle)
                return DialogResult.OK;
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Variable Text change
        /// </summary>
        private void comboBoxVariableOutput_SelectionChanged(object sender, EventArgs e)
        {
            // Picking a variable selects the Variable option automatically.
            if (!rbVariable.Checked)
                rbVariable.Checked = true;
        }

        /// <summary>
        /// Escape keypress
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // 0x100 is WM_KEYDOWN; Escape closes the dialog with Cancel and reports the key as
            // handled.
            if (msg.Msg == 0x100 && keyData == Keys.Escape)
            {
                Close();
                DialogResult = DialogResult.Cancel;
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void tbCustom_TextChanged(object sender, EventArgs e)
        {
            // Typing a size selects its option, which is also why setting the Custom or Default
            // property can move the radio choice.
            if (!rbCustom.Checked)
                rbCustom.Checked = true;
        }

        private void tbDefault_TextChanged(object sender, EventArgs e)
        {
            if (!rbDefault.Checked)
                rbDefault.Checked = true;
        }

        /// <summary>
        /// OK Button clicked
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Replaces the button's preset OK result; None keeps the modal dialog open so the user
            // can correct the input.
            DialogResult = CheckData();
        }

        /// <summary>
        /// Clears the error marks when radioButtons are clicked
        /// </summary>
        private void CheckedChanged(object sender, EventArgs e)
        {
            // Clears all three error marks whenever any size option changes, since an old mark may
            // refer to an input that no longer applies.
            errorProvider.SetError(tbDefault, "");
            errorProvider.SetError(tbCustom, "");
            errorOutputVariable.SetError(comboBoxVariableOutput, "");
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnInfoForm));
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.groupBoxSize = new System.Windows.Forms.GroupBox();
            this.labelUnit2 = new System.Windows.Forms.Label();
            this.labelUnit1 = new System.Windows.Forms.Label();
            this.comboBoxVariableOutput = new EltaNor.Controls.ContextBrowserComboBox();
            this.rbVariable = new System.Windows.Forms.RadioButton();
            this.tbDefault = new System.Windows.Forms.TextBox();
            this.tbCustom = new System.Windows.Forms.TextBox();
            this.rbCustom = new System.Windows.Forms.RadioButton();
            this.rbOptimal = new System.Windows.Forms.RadioButton();
            this.rbDefault = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBoxSize.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // textBoxTitle
            // 
            resources.ApplyResources(this.textBoxTitle, "textBoxTitle");
            this.textBoxTitle.Name = "textBoxTitle";
            // 
            // groupBoxSize
            // 
            resources.ApplyResources(this.groupBoxSize, "groupBoxSize");
            this.groupBoxSize.Controls.Add(this.labelUnit2);
            this.groupBoxSize.Controls.Add(this.labelUnit1);
            this.groupBoxSize.Controls.Add(this.comboBoxVariableOutput);
            this.groupBoxSize.Controls.Add(this.rbVariable);
            this.groupBoxSize.Controls.Add(this.tbDefault);
            this.groupBoxSize.Controls.Add(this.tbCustom);
            this.groupBoxSize.Controls.Add(this.rbCustom);
            this.groupBoxSize.Controls.Add(this.rbOptimal);
            this.groupBoxSize.Controls.Add(this.rbDefault);
            this.groupBoxSize.Name = "groupBoxSize";
            this.groupBoxSize.TabStop = false;
            // 
            // labelUnit2
            // 
            resources.ApplyResources(this.labelUnit2, "labelUnit2");
            this.labelUnit2.Name = "labelUnit2";
            // 
            // labelUnit1
            // 
            resources.ApplyResources(this.labelUnit1, "labelUnit1");
            this.labelUnit1.Name = "labelUnit1";
            // 
            // comboBoxVariableOutput
            // 
            resources.ApplyResources(this.comboBoxVariableOutput, "comboBoxVariableOutput");
            this.comboBoxVariableOutput.Name = "comboBoxVariableOutput";
            // 
            // rbVariable
            // 
            resources.ApplyResources(this.rbVariable, "rbVariable");
            this.rbVariable.Name = "rbVariable";
            this.rbVariable.TabStop = true;
            this.rbVariable.UseVisualStyleBackColor = true;
            this.rbVariable.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // tbDefault
            // 
            resources.ApplyResources(this.tbDefault, "tbDefault");
            this.tbDefault.Name = "tbDefault";
            this.tbDefault.TextChanged += new System.EventHandler(this.tbDefault_TextChanged);
            // 
            // tbCustom
            // 
            resources.ApplyResources(this.tbCustom, "tbCustom");
            this.tbCustom.Name = "tbCustom";
            this.tbCustom.TextChanged += new System.EventHandler(this.tbCustom_TextChanged);
            // 
            // rbCustom
            // 
            resources.ApplyResources(this.rbCustom, "rbCustom");
            this.rbCustom.Name = "rbCustom";
            this.rbCustom.TabStop = true;
            this.rbCustom.UseVisualStyleBackColor = true;
            this.rbCustom.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // rbOptimal
            // 
            resources.ApplyResources(this.rbOptimal, "rbOptimal");
            this.rbOptimal.Name = "rbOptimal";
            this.rbOptimal.TabStop = true;
            this.rbOptimal.UseVisualStyleBackColor = true;
            this.rbOptimal.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // rbDefault
            // 
            resources.ApplyResources(this.rbDefault, "rbDefault");
            this.rbDefault.Name = "rbDefault";
            this.rbDefault.TabStop = true;
            this.rbDefault.UseVisualStyleBackColor = true;
            this.rbDefault.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ColumnInfoForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBoxSize);
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.labelTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColumnInfoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.groupBoxSize.ResumeLayout(false);
            this.groupBoxSize.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
