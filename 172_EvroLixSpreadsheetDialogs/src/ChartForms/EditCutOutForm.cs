/*
 * A dialog that edits an ICutting shown in cuttingEditor1. The three radio buttons pick the cut
 * type by replacing the editor's cutting with the result of AsNone, AsLinear or AsRadial. The
 * orientation combo box writes its choice straight into the current cutting. Assigning Cutting
 * detaches the radio handlers, syncs the radios and the combo box to the new cutting, and attaches
 * the handlers again, so the sync itself never triggers a conversion. The help button opens a
 * fixed help topic through the application context.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EvroLix.Forms.Chart.Interfaces.Interiors;
namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    /// <summary>
    /// A form to edit a cutOutEffect
    /// </summary>
    public class EditCutOutForm : Form
    {
        /// <summary>
        /// Used only to open the application help.
        /// </summary>
        private EltaNor.Common.IApplicationContext _appContext;
        /// <summary>
        /// constructor of EditCutOutForm
        /// </summary>
        /// <param name="appContext"></param>
        public EditCutOutForm(EltaNor.Common.IApplicationContext appContext)
        {
            // The radio buttons must exist before BindEvents subscribes to them.
            InitializeComponent();
            _appContext = appContext;
            BindEvents();
        }
        /// <summary>
        /// The cutting to edit
        /// </summary>
        public ICutting Cutting
        {
            get { return cuttingEditor1.Cutting; }
            set
            {
                // The editor is updated first because the sync steps below read the cutting back
                // through this property's getter; the combo box sync reads Cutting.Orientation, so
                // the value must not be null.
                cuttingEditor1.Cutting = value;
                UnbindEvents();
                InitializeRadioBoxes();
                InitializeOrienatationCombobox();
                BindEvents();
            }
        }
        /// <summary>
        /// Must stay paired with UnbindEvents: each call adds another subscription, and a second
        /// one would make every handler run twice.
        /// </summary>
        private void BindEvents()
        {
            rbNone.CheckedChanged += new EventHandler(rbNone_CheckedChanged);
            rbLinear.CheckedChanged += new EventHandler(rbLinear_CheckedChanged);
            rbRadial.CheckedChanged += new EventHandler(rbRadial_CheckedChanged);
        }
        private void UnbindEvents()
        {
            // Removal works with a fresh delegate because delegates with the same target and
            // method compare equal.
            rbNone.CheckedChanged -= new EventHandler(rbNone_CheckedChanged);
            rbLinear.CheckedChanged -= new EventHandler(rbLinear_CheckedChanged);
            rbRadial.CheckedChanged -= new EventHandler(rbRadial_CheckedChanged);
        }
        private void InitializeRadioBoxes()
        {
            // All three are cleared first so that a cutting of none of the three types leaves no
            // button checked.
            rbNone.Checked = false;
            rbLinear.Checked = false;
            rbRadial.Checked = false;
            if (cuttingEditor1.Cutting is EvroLix.Forms.Chart.Interiors.Cutting.UnCut)
                rbNone.Checked = true;
            else if (cuttingEditor1.Cutting is EvroLix.Forms.Chart.Interiors.Cutting.LinearCut)
                rbLinear.Checked = true;
            else if (cuttingEditor1.Cutting is EvroLix.Forms.Chart.Interiors.Cutting.RadialCut)
                rbRadial.Checked = true;
        }
        private void InitializeOrienatationCombobox()
        {
            // Clearing first keeps repeated Cutting assignments from stacking items. The combo's
            // SelectedIndexChanged handler stays attached, so the selection below writes the same
            // orientation back into the cutting.
            comboBoxOrientation.Items.Clear();
            comboBoxOrientation.Items.Add(new EltaNor.Controls.EnumNodeItem<EvroLix.Forms.Chart.Interiors.Cutting.CuttingOrientation>(EvroLix.Forms.Chart.Interiors.Cutting.CuttingOrientation.Horizonatl, EvroLix.SpreadsheetDialogs.Resources.Strings.CuttingOrientation_Horizontal));
            comboBoxOrientation.Items.Add(new EltaNor.Controls.EnumNodeItem<EvroLix.Forms.Chart.Interiors.Cutting.CuttingOrientation>(EvroLix.Forms.Chart.Interiors.Cutting.CuttingOrientation.Vertical, EvroLix.SpreadsheetDialogs.Resources.Strings.CuttingOrientation_Vertical));
            comboBoxOrientation.Items.Add(new EltaNor.Controls.EnumNodeItem<EvroLix.Forms.Chart.Interiors.Cutting.CuttingOrientation>(EvroLix.Forms.Chart.Interiors.Cutting.CuttingOrientation.Automatic, EvroLix.SpreadsheetDialogs.Resources.Strings.CuttingOrientation_Automatic));
            // Indexes 0, 1 and 2 follow the order of the Add calls above; an orientation outside
            // these three cases leaves no item selected.
            switch (Cutting.Orientation)
            {
                case EvroLix.Forms.Chart.Interiors.Cutting.CuttingOrientation.Horizonatl:
                    comboBoxOrientation.SelectedIndex = 0;
                    break;
                case EvroLix.Forms.Chart.Interiors.Cutting.CuttingOrientation.Vertical:
                    comboBoxOrientation.SelectedIndex = 1;
                    break;
                case EvroLix.Forms.Chart.Interiors.Cutting.CuttingOrientation.Automatic:
                    comboBoxOrientation.SelectedIndex = 2;
                    break;
            }
        }

        private void rbNone_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on the button being cleared as well as on the one being set;
            // this test lets only the newly checked button act.
            if (rbNone.Checked)
            {
                // The cutting is replaced by the converted one rather than changed in place, and
                // the editor is invalidated so it repaints.
                cuttingEditor1.Cutting = cuttingEditor1.Cutting.AsNone();
                cuttingEditor1.Invalidate();
            }
        }

        private void rbLinear_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLinear.Checked)
            {
                cuttingEditor1.Cutting = cuttingEditor1.Cutting.AsLinear();
                cuttingEditor1.Invalidate();
            }
        }

        private void rbRadial_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRadial.Checked)
            {
                cuttingEditor1.Cutting = cuttingEditor1.Cutting.AsRadial();
                cuttingEditor1.Invalidate();
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            _appContext.ApplicationHelp.Open(EltaNor.Common.HelpIDs.HID_SPREADSHEETDIALOGS_EDITCUTOUT);
        }

        private void comboBoxOrientation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The as-cast gives null when nothing is selected, such as right after Items.Clear,
            // and then nothing is written.
            EltaNor.Controls.EnumNodeItem<EvroLix.Forms.Chart.Interiors.Cutting.CuttingOrientation> item = comboBoxOrientation.SelectedItem as EltaNor.Controls.EnumNodeItem<EvroLix.Forms.Chart.Interiors.Cutting.CuttingOrientation>;
            if (item != null)
            {
                // Unlike the radio buttons, this changes the existing cutting object instead of
                // replacing it.
                Cutting.Orientation = item.Value;
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Panel pnlLine;
        private Button btnCancel;
        private Button btnOK;
        private Button btnHelp;
        private RadioButton rbNone;
        private RadioButton rbLinear;
        private RadioButton rbRadial;
        private GroupBox gbPosition;
        private Panel pnlCutOutEditor;
        private EvroLix.SpreadsheetDialogs.Common.CuttingEditor.CuttingEditor cuttingEditor1;
        private Label labelOrientation;
        private ComboBox comboBoxOrientation;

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditCutOutForm));
            this.pnlLine = new Panel();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.btnHelp = new Button();
            this.rbNone = new RadioButton();
            this.rbLinear = new RadioButton();
            this.rbRadial = new RadioButton();
            this.gbPosition = new GroupBox();
            this.pnlCutOutEditor = new Panel();
            this.cuttingEditor1 = new EvroLix.SpreadsheetDialogs.Common.CuttingEditor.CuttingEditor();
            this.labelOrientation = new Label();
            this.comboBoxOrientation = new ComboBox();
            this.gbPosition.SuspendLayout();
            this.pnlCutOutEditor.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLine
            // 
            resources.ApplyResources(this.pnlLine, "pnlLine");
            this.pnlLine.BackColor = SystemColors.ButtonShadow;
            this.pnlLine.Name = "pnlLine";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            // 
            // rbNone
            // 
            resources.ApplyResources(this.rbNone, "rbNone");
            this.rbNone.Name = "rbNone";
            this.rbNone.TabStop = true;
            this.rbNone.UseVisualStyleBackColor = true;
            // 
            // rbLinear
            // 
            resources.ApplyResources(this.rbLinear, "rbLinear");
            this.rbLinear.Name = "rbLinear";
            this.rbLinear.TabStop = true;
            this.rbLinear.UseVisualStyleBackColor = true;
            // 
            // rbRadial
            // 
            resources.ApplyResources(this.rbRadial, "rbRadial");
            this.rbRadial.Name = "rbRadial";
            this.rbRadial.TabStop = true;
            this.rbRadial.UseVisualStyleBackColor = true;
            // 
            // gbPosition
            // 
            resources.ApplyResources(this.gbPosition, "gbPosition");
            this.gbPosition.Controls.Add(this.pnlCutOutEditor);
            this.gbPosition.Name = "gbPosition";
            this.gbPosition.TabStop = false;
            // 
            // pnlCutOutEditor
            // 
            resources.ApplyResources(this.pnlCutOutEditor, "pnlCutOutEditor");
            this.pnlCutOutEditor.Controls.Add(this.cuttingEditor1);
            this.pnlCutOutEditor.Name = "pnlCutOutEditor";
            // 
            // cuttingEditor1
            // 
            resources.ApplyResources(this.cuttingEditor1, "cuttingEditor1");
            this.cuttingEditor1.Name = "cuttingEditor1";
            // 
            // labelOrientation
            // 
            resources.ApplyResources(this.labelOrientation, "labelOrientation");
            this.labelOrientation.Name = "labelOrientation";
            // 
            // comboBoxOrientation
            // 
            this.comboBoxOrientation.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxOrientation, "comboBoxOrientation");
            this.comboBoxOrientation.Name = "comboBoxOrientation";
            this.comboBoxOrientation.SelectedIndexChanged += new EventHandler(this.comboBoxOrientation_SelectedIndexChanged);
            // 
            // EditCutOutForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.comboBoxOrientation);
            this.Controls.Add(this.labelOrientation);
            this.Controls.Add(this.gbPosition);
            this.Controls.Add(this.rbRadial);
            this.Controls.Add(this.rbLinear);
            this.Controls.Add(this.rbNone);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pnlLine);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditCutOutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.gbPosition.ResumeLayout(false);
            this.pnlCutOutEditor.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
