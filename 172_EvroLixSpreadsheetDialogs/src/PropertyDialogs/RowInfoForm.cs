/*
 * Dialog for editing a row's title, its size mode (optimal, a custom length, or a variable picked
 * in a context browser) and its header size (default or custom). The caller sets the properties
 * before calling ShowRCDialog, and each setter stores the incoming value as an "old" value. When
 * OK is clicked, CheckData and CheckHeaderData compare the controls against those stored values
 * and pick the result: OK if something changed, None to keep the dialog open on invalid input, and
 * Cancel if nothing changed. The caller then reads the same properties back. Lengths are converted
 * between text and logical units by one shared MeasuresConversion.
 */
namespace EvroLix.SpreadsheetDialogs.PropertyDialogs
{
    using System;
    using System.Windows.Forms;
    using EvroLix.SpreadsheetDialogs;

    using EltaNor.Common;
    using EltaNor.Controls;
    using EltaNor.ObjectModel.bridaLor;
    using EltaNor.ObjectModel.bridaLor.Engine;
    using EvroLix.SpreadsheetDialogs.Resources;

    /// <summary>
    /// Dialog to input data for row default properties
    /// </summary>
    public class RowInfoForm : Form, IRowInfo, IRCInfo
    {
        // measure mode
        private bool bMeasure = false;

        // old values
        private string sOldTitle = "";
        /// <summary>
        /// Stays -1 when the caller passes -1 to Custom, so the text box stays empty and any parsed
        /// entry counts as a change.
        /// </summary>
        private decimal nOldCustom = -1;
        private decimal nOldCustomHeader = -1;
        private string sOldVariable = "";

        private RCType eOldChecked = RCType.Optimal;
        private bool bOldHeaderChecked = false;

        /// <summary>
        /// Shared by every length property and by validation, so text parsing and unit labels use
        /// the same unit.
        /// </summary>
        private MeasuresConversion mc = null;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.ErrorProvider errorOutputVariable;

        /// <summary>
        /// Constructor
        /// </summary>
        public RowInfoForm(IApplicationConnection connection, EngineContextID engine, string sReportID, bool bMeasure)
        {
            // Controls must exist before the setters and the combo setup below touch them.
            InitializeComponent();

            // Enter triggers btnOK, so it runs the same validation as clicking OK.
            this.AcceptButton = btnOK;
            this.mc = new MeasuresConversion();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this);
            // A separate provider lets the variable error icon sit to the left of the combo, and
            // lets it be cleared independently of the length errors.
            this.errorOutputVariable = new System.Windows.Forms.ErrorProvider(this);
            this.errorOutputVariable.SetIconAlignment(this.comboBoxVariableOutput, ErrorIconAlignment.MiddleLeft);


            IReportContext reportContext = null;

            // Any exception here, including a report ID that Guid cannot parse, is swallowed and
            // leaves reportContext null.
            try
            {
                // Get report context
                IReportCatalog rc = connection.ReportCatalog.RealReporting;
                IReportBase rep = rc.FindReport(new Guid(sReportID));

                if (rep != null)
                {
                    reportContext = rep.FindContext(engine);
                }
            }
            catch (Exception) { }


            // Inizializza la combo box con il contesto corrente
            this.comboBoxVariableOutput.ApplicationConnection = connection;
            // Restricts the browser to variables of the report's context with a single selection,
            // and reloads only after the context is assigned.
            this.comboBoxVariableOutput.Document.StructureMode = ContextStructureMode.Variable;
            this.comboBoxVariableOutput.SelectionMode = SelectionMode.One;
            this.comboBoxVariableOutput.Document.StructureContext = reportContext.ContextObject;
            this.comboBoxVariableOutput.Reload();
            // Subscribed after Reload, so selection changes made during the reload do not reach
            // the handler.
            this.comboBoxVariableOutput.SelectionChanged += new EventHandler(comboBoxVariableOutput_SelectionChanged);

            // init mode
            this.bMeasure = bMeasure;
        }


        /// <summary>
        /// show RC dialog
        /// </summary>
        public bool ShowRCDialog()
        {
            // Only OK returns true. Pressing OK with nothing changed yields Cancel, so an
            // unchanged dialog also reports false.
            if (this.ShowDialog() == DialogResult.OK)
                return true;

            return false;
        }

        #region IRowInfo Members

        /// <summary>
        /// Title
        /// </summary>
        public string Title
        {
            get
            {
                return this.textBoxTitle.Text;
            }
            set
            {
                this.sOldTitle = value;
                this.textBoxTitle.Text = value;
            }
        }

        #endregion

        #region IRCInfo Members
        /// <summary>
        /// Custom
        /// </summary>
        public long Custom
        {
            get
            {
                // Parses whatever text is shown, using the current measure unit.
                return this.mc.StringToLogicalUnits(this.tbCustom.Text);
            }
            set
            {
                // -1 means no value: the box and nOldCustom stay untouched, but the unit label is
                // still filled.
                if (value != -1)
                {
                    // The stored old value is the displayed text parsed back. CheckData compares
                    // parsed text, so any rounding in the conversion does not look like a user
                    // change. The checked cast throws OverflowException outside the int range.
                    this.nOldCustom = this.mc.StringToLogicalUnits(this.mc.LogicalUnitsToString(checked((int)value)));
                    this.tbCustom.Text = this.mc.LogicalUnitsToString(checked((int)value));
                }

                this.labelUnit1.Text = mc.GetMeasureUnit();
            }
        }

        /// <summary>
        /// VariableID
        /// </summary>
        public string VariableID
        {
            get
            {
                // Reads the first selected item, so it relies on a selection existing; CheckData
                // enforces exactly one in Variable mode.
                return (this.comboBoxVariableOutput.SelectedItems[0].ID).ToString();
            }
            set
            {
                // The raw string is kept for the case-insensitive comparison in CheckData, even
                // when it cannot be resolved below.
                this.sOldVariable = value;

                ContextObjectID cID = null;
                IContextObject co = null;
                // A null or empty ID leaves the combo selection untouched.
                if (!string.IsNullOrEmpty(value))
                {
                    cID = new ContextObjectID(value);
                }

                if (cID != null)
                {
                    co = cID.FindContextObject(this.comboBoxVariableOutput.ApplicationConnection.Project, this.comboBoxVariableOutput.Document.StructureContext);
                    // An ID that does not resolve in the current structure context is silently
                    // ignored.
                    if (co != null)
                    {
                        this.comboBoxVariableOutput.SelectItem(co);
                    }
                }
            }
        }

        /// <summary>
        /// Custom header
        /// </summary>
        public long CustomHeader
        {
            get
            {
                return this.mc.StringToLogicalUnits(this.tbCustomHeader.Text);
            }
            set
            {
                if (value != -1)
                {
                    // Same round trip as Custom, so header values compare as parsed text.
                    this.nOldCustomHeader = this.mc.StringToLogicalUnits(this.mc.LogicalUnitsToString(checked((int)value)));
                    this.tbCustomHeader.Text = this.mc.LogicalUnitsToString(checked((int)value));
                }

                this.labelUnit2.Text = this.mc.GetMeasureUnit();
            }
        }

        /// <summary>
        /// Checked item
        /// </summary>
        public RCType Checked
        {
            get
            {
                // Variable is the fallback whenever neither Custom nor Optimal is checked.
                if (this.rbCustom.Checked)
                    return RCType.Custom;
                if (this.rbOptimal.Checked)
                    return RCType.Optimal;

                return RCType.Variable;
            }
            set
            {
                // Recorded before switching, so a value outside the three cases still becomes the
                // old value without changing any radio button.
                this.eOldChecked = value;

                switch (value)
                {
                    case RCType.Custom:
                        this.rbCustom.Checked = true;
                        break;
                    case RCType.Optimal:
                        this.rbOptimal.Checked = true;
                        break;
                    case RCType.Variable:
                        this.rbVariable.Checked = true;
                        break;
                }
            }
        }


        /// <summary>
        /// Header checked
        /// </summary>
        public bool HeaderChecked
        {
            get
            {
                return this.rbCustomHeader.Checked;
            }
            set
            {
                // Stored so CheckHeaderData can detect a switch between default and custom header.
                this.bOldHeaderChecked = value;

                if (value)
                {
                    this.rbCustomHeader.Checked = true;
                }
                else
                {
                    rbDefaultHeader.Checked = true;
                }
            }
        }

        #endregion


        #region "CheckData()"
        /// <summary>
        /// Check data
        /// </summary>
        private DialogResult CheckData()
        {
            // Each case either returns at once or breaks out to the title comparison, which only
            // Custom and Optimal reach.
            switch (this.Checked)
            {
                case RCType.Custom:
                    if (!this.mc.ValidateTextBox(this.tbCustom, this.errorProvider))
                        return DialogResult.None;

                    // Example: old value 500, and the text parses to 500 with the mode unchanged,
                    // so the code falls through to the title check.
                    if (this.Checked != this.eOldChecked ||
                        this.mc.StringToLogicalUnits(this.tbCustom.Text) != this.nOldCustom)
                        return DialogResult.OK;

                    break;

                case RCType.Optimal:
                    // Optimal has no value of its own, so only a mode change counts here.
                    if (this.Checked != this.eOldChecked)
                        return DialogResult.OK;

                    break;

                case RCType.Variable:
                    // Keeps the dialog open with an error icon until exactly one variable is
                    // chosen.
                    if (this.comboBoxVariableOutput.SelectedItems.Count != 1)
                    {
                        this.errorOutputVariable.SetError(this.comboBoxVariableOutput, Strings.LISTVIEWTABCTRL_MISSINGVARIABLE);
                        return DialogResult.None;
                    }

                    // Compares IDs case-insensitively. An identical variable returns Cancel before
                    // the title is compared, even if the mode was switched.
                    if (this.comboBoxVariableOutput.SelectedItems.Count == 1 &&
                        (this.comboBoxVariableOutput.SelectedItems[0].ID).ToString().ToUpper().CompareTo(this.sOldVariable.ToUpper())==0)
                    {
                        return DialogResult.Cancel;
                    }

                    return DialogResult.OK;

            }

            // With the size unchanged, editing only the title is enough to report OK.
            if (this.textBoxTitle.Text != this.sOldTitle)
            {
                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }


        /// <summary>
        /// Check header data
        /// </summary>
        private DialogResult CheckHeaderData()
        {
            // The header text is validated only when a custom header is selected.
            if (this.rbCustomHeader.Checked)
            {
                if (!this.mc.ValidateTextBox(this.tbCustomHeader, this.errorProvider))
                    return DialogResult.None;
            }

            // A changed header text counts only while custom header is selected. Text typed under
            // default mode is ignored.
            if (this.HeaderChecked != this.bOldHeaderChecked ||
                (this.rbCustomHeader.Checked &&
                this.mc.StringToLogicalUnits(this.tbCustomHeader.Text) != this.nOldCustomHeader))
            {
                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }
        #endregion

        #region "Events"
        private void cbVariable_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.rbVariable.Checked == false)
            {
                this.rbVariable.Checked = true;
            }
        }
        
        /// <summary>
        /// Picking a variable switches the mode to Variable, so Checked reports what the user is
        /// editing.
        /// </summary>
        private void comboBoxVariableOutput_SelectionChanged(object sender, EventArgs e)
        {
            if (this.rbVariable.Checked == false)
            {
                this.rbVariable.Checked = true;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // On an Escape key-down message, the dialog closes as Cancel without running
            // CheckData.
            if (msg.Msg == 0x100 && keyData == Keys.Escape)
            {
                Close();
                DialogResult = DialogResult.Cancel;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// Typing a length implies the custom mode; tbCustomHeader_TextChanged below does the same
        /// for the header.
        /// </summary>
        private void tbCustom_TextChanged(object sender, EventArgs e)
        {
            if (this.rbCustom.Checked == false)
            {
                this.rbCustom.Checked = true;
            }
        }

        private void tbCustomHeader_TextChanged(object sender, EventArgs e)
        {
            if (this.rbCustomHeader.Checked == false)
            {
                this.rbCustomHeader.Checked = true;
            }
        }

        private void CheckedChanged(object sender, EventArgs e)
        {
            // Any size-mode switch clears both error icons, so an error from the previous mode
            // does not linger.
            this.errorProvider.SetError(this.tbCustom, "");
            this.errorOutputVariable.SetError(this.comboBoxVariableOutput, "");
        }

        private void HeaderCheckedChanged(object sender, EventArgs e)
        {
            // Only the header text box has an error, so only that icon needs clearing.
            this.errorProvider.SetError(this.tbCustomHeader, "");
        }
        #endregion

        #region "Buttons"
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Check data
            this.DialogResult = this.CheckData();

            // None from CheckData has no case, so the dialog stays open and the header is not
            // checked. Cancel lets the header result decide. OK keeps OK unless the header returns
            // None, which still blocks closing.
            switch (this.DialogResult)
            {
                case DialogResult.Cancel:

                    this.DialogResult = this.CheckHeaderData();
                    break;

                case DialogResult.OK:
                    DialogResult checkHeaderData = this.CheckHeaderData();
                    if (checkHeaderData == DialogResult.Cancel)
                    {
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        this.DialogResult = checkHeaderData;
                    }
                    break;
            }
        }
        #endregion


        #region "spagetti"
        /// <summary>
        /// Dono required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The radio buttons in each group box share a container, so WinForms keeps only one of
        /// them checked per group.
        /// </summary>
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.GroupBox groupBoxSize;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBoxHeaderSize;
        private System.Windows.Forms.RadioButton rbCustomHeader;
        private System.Windows.Forms.RadioButton rbDefaultHeader;
        private EltaNor.Controls.ContextBrowserComboBox comboBoxVariableOutput;
        private System.Windows.Forms.RadioButton rbVariable;
        private System.Windows.Forms.RadioButton rbCustom;
        private System.Windows.Forms.RadioButton rbOptimal;
        private System.Windows.Forms.Label labelUnit1;
        private System.Windows.Forms.TextBox tbCustom;
        private System.Windows.Forms.Label labelUnit2;
        private System.Windows.Forms.TextBox tbCustomHeader;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components holds designer-created components that need disposal; it may be null
                // when none were created.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do no modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RowInfoForm));
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.groupBoxSize = new System.Windows.Forms.GroupBox();
            this.labelUnit1 = new System.Windows.Forms.Label();
            this.tbCustom = new System.Windows.Forms.TextBox();
            this.comboBoxVariableOutput = new EltaNor.Controls.ContextBrowserComboBox();
            this.rbVariable = new System.Windows.Forms.RadioButton();
            this.rbCustom = new System.Windows.Forms.RadioButton();
            this.rbOptimal = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBoxHeaderSize = new System.Windows.Forms.GroupBox();
            this.labelUnit2 = new System.Windows.Forms.Label();
            this.tbCustomHeader = new System.Windows.Forms.TextBox();
            this.rbCustomHeader = new System.Windows.Forms.RadioButton();
            this.rbDefaultHeader = new System.Windows.Forms.RadioButton();
            this.groupBoxSize.SuspendLayout();
            this.groupBoxHeaderSize.SuspendLayout();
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
            this.groupBoxSize.Controls.Add(this.labelUnit1);
            this.groupBoxSize.Controls.Add(this.tbCustom);
            this.groupBoxSize.Controls.Add(this.comboBoxVariableOutput);
            this.groupBoxSize.Controls.Add(this.rbVariable);
            this.groupBoxSize.Controls.Add(this.rbCustom);
            this.groupBoxSize.Controls.Add(this.rbOptimal);
            this.groupBoxSize.Name = "groupBoxSize";
            this.groupBoxSize.TabStop = false;
            // 
            // labelUnit1
            // 
            resources.ApplyResources(this.labelUnit1, "labelUnit1");
            this.labelUnit1.Name = "labelUnit1";
            // 
            // tbCustom
            // 
            resources.ApplyResources(this.tbCustom, "tbCustom");
            this.tbCustom.Name = "tbCustom";
            this.tbCustom.TextChanged += new System.EventHandler(this.tbCustom_TextChanged);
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
            // groupBoxHeaderSize
            // 
            resources.ApplyResources(this.groupBoxHeaderSize, "groupBoxHeaderSize");
            this.groupBoxHeaderSize.Controls.Add(this.labelUnit2);
            this.groupBoxHeaderSize.Controls.Add(this.tbCustomHeader);
            this.groupBoxHeaderSize.Controls.Add(this.rbCustomHeader);
            this.groupBoxHeaderSize.Controls.Add(this.rbDefaultHeader);
            this.groupBoxHeaderSize.Name = "groupBoxHeaderSize";
            this.groupBoxHeaderSize.TabStop = false;
            // 
            // labelUnit2
            // 
            resources.ApplyResources(this.labelUnit2, "labelUnit2");
            this.labelUnit2.Name = "labelUnit2";
            // 
            // tbCustomHeader
            // 
            resources.ApplyResources(this.tbCustomHeader, "tbCustomHeader");
            this.tbCustomHeader.Name = "tbCustomHeader";
            this.tbCustomHeader.TextChanged += new System.EventHandler(this.tbCustomHeader_TextChanged);
            // 
            // rbCustomHeader
            // 
            resources.ApplyResources(this.rbCustomHeader, "rbCustomHeader");
            this.rbCustomHeader.Name = "rbCustomHeader";
            this.rbCustomHeader.TabStop = true;
            this.rbCustomHeader.UseVisualStyleBackColor = true;
            this.rbCustomHeader.CheckedChanged += new System.EventHandler(this.HeaderCheckedChanged);
            // 
            // rbDefaultHeader
            // 
            resources.ApplyResources(this.rbDefaultHeader, "rbDefaultHeader");
            this.rbDefaultHeader.Name = "rbDefaultHeader";
            this.rbDefaultHeader.TabStop = true;
            this.rbDefaultHeader.UseVisualStyleBackColor = true;
            this.rbDefaultHeader.CheckedChanged += new System.EventHandler(this.HeaderCheckedChanged);
            // 
            // RowInfoForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBoxHeaderSize);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBoxSize);
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.labelTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RowInfoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.groupBoxSize.ResumeLayout(false);
            this.groupBoxSize.PerformLayout();
            this.groupBoxHeaderSize.ResumeLayout(false);
            this.groupBoxHeaderSize.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
