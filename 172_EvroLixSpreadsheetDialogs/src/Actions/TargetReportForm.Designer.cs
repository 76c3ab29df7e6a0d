using System;
using System.Windows.Forms;
using QuateTo.Controls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.FormulaEditor;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;
using Strings = EvroLix.SpreadsheetDialogs.Resources.Strings;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    class TargetReportForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.RadioButton radioReport;
        private System.Windows.Forms.RadioButton radioCell;
        private System.Windows.Forms.TextBox textCell;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Label label2;
        private EltaNor.Controls.ReportBrowser reportBrowser;
        private Button _btnSetFormula;

        private readonly IApplicationConnection _appConnection;
        private readonly ActionsList _actionsList;
        private readonly Jump _jump;
        private readonly JumpTargetParameter _jumpTarget;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TargetReportForm));
            this.label1 = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.radioReport = new System.Windows.Forms.RadioButton();
            this.radioCell = new System.Windows.Forms.RadioButton();
            this.textCell = new System.Windows.Forms.TextBox();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.reportBrowser = new EltaNor.Controls.ReportBrowser();
            this._btnSetFormula = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // radioReport
            // 
            resources.ApplyResources(this.radioReport, "radioReport");
            this.radioReport.Checked = true;
            this.radioReport.Name = "radioReport";
            this.radioReport.TabStop = true;
            this.radioReport.UseVisualStyleBackColor = true;
            this.radioReport.CheckedChanged += new System.EventHandler(this.radioReport_CheckedChanged);
            // 
            // radioCell
            // 
            resources.ApplyResources(this.radioCell, "radioCell");
            this.radioCell.Name = "radioCell";
            this.radioCell.UseVisualStyleBackColor = true;
            this.radioCell.CheckedChanged += new System.EventHandler(this.radioCell_CheckedChanged);
            // 
            // textCell
            // 
            resources.ApplyResources(this.textCell, "textCell");
            this.textCell.Name = "textCell";
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // reportBrowser
            // 
            this.reportBrowser.CheckboxSelectionMode = false;
            resources.ApplyResources(this.reportBrowser, "reportBrowser");
            this.reportBrowser.Name = "reportBrowser";
            // 
            // _btnSetFormula
            // 
            resources.ApplyResources(this._btnSetFormula, "_btnSetFormula");
            this._btnSetFormula.Name = "_btnSetFormula";
            this._btnSetFormula.UseVisualStyleBackColor = true;
            // 
            // TargetReportForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this._btnSetFormula);
            this.Controls.Add(this.reportBrowser);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.textCell);
            this.Controls.Add(this.radioCell);
            this.Controls.Add(this.radioReport);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TargetReportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public TargetReportForm(IApplicationConnection appConnection, ActionsList actionsList, Jump actJump)
        {
            _appConnection = appConnection;
            InitializeComponent();
            _btnSetFormula.Click += new EventHandler(BtnSetFormula_Click);
            radioCell.Text = Strings.ACTIONS_TARGETREPORTFORM_CELLREF;
            reportBrowser.ApplicationConnection = appConnection;
            reportBrowser.Document.StructureMode =
                ReportingStructureMode.SingleReports | ReportingStructureMode.CompositeReports | ReportingStructureMode.TableReports | (ReportingStructureMode)0x60;
            reportBrowser.Document.SelectionStructureMode = ReportingStructureMode.SingleReports | ReportingStructureMode.CompositeReports | ReportingStructureMode.TableReports;
            reportBrowser.SelectionMode = SelectionMode.One;
            reportBrowser.Reload(false);
            _actionsList = actionsList;
            _jump = actJump;
            _jumpTarget = _jump.GetSetting(ParameterTypes.JumpTarget) as JumpTargetParameter;
            switch (_jumpTarget.ValidMember)
            {
                case ValidMembers.Formula:
                    textCell.Text = _jumpTarget.Formula;
                    reportBrowser.Enabled = false;
                    radioCell.Checked = true;
                    textCell.Focus();
                    textCell.SelectAll();
                    break;
                case ValidMembers.IReport:
                    reportBrowser.SelectItem(_jumpTarget.Report != null ? _jumpTarget.Report : actionsList.Source);
                    radioReport.Checked = true;
                    reportBrowser.Select();
                    reportBrowser.Focus();
                    break;
            }

            // Used for TABS
            this.radioReport.TabIndex = 1;
            this.reportBrowser.TabIndex = 2;
            this.radioCell.TabIndex = 3;
            this.textCell.TabIndex = 4;
            this._btnSetFormula.TabIndex = 5;
            this.buttonOK.TabIndex = 6;
            this.buttonCancel.TabIndex = 7;
            this.buttonHelp.TabIndex = 8;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (radioCell.Checked)
            {
                bool isValid = _actionsList.EngineContext.Callback.CheckFormula(textCell.Text, _actionsList.CellColumn, _actionsList.CellRow, false);
                if (!isValid)
                {
                    _appConnection.Parent.Messages.Error(Strings.ACTIONS_ERROR_FORMULA_NOTVALID);
                    DialogResult = DialogResult.None;
                    return;
                }
                if (_jump != null)
                {
                    _jump.Formula = textCell.Text;
                }
            }
            else if (radioReport.Checked)
            {
                IReportBase activeReport = reportBrowser.ActiveReport;
                if (activeReport == null)
                {
                    _appConnection.Parent.Messages.Error(Strings.ACTIONS_ERROR_REPORT_NOTVALID);
                    DialogResult = DialogResult.None;
                    return;
                }
                if (_jump != null)
                {
                    _jump.Report = activeReport;
                }
            }
            else
            {
                DialogResult = DialogResult.None;
                return;
            }
			
			// Set modified
            if (_jump != null)
            {
                _jump.IsModified = true;   
            }

            if (_actionsList != null)
            {
                _actionsList.IsModified = true;
            }
        }

        private void radioReport_CheckedChanged(object sender, EventArgs e)
        {
            if (radioReport.Checked)
            {
                reportBrowser.Enabled = true;
                reportBrowser.Focus();
            }
            else
            {
                reportBrowser.Enabled = false;
            }
        }

        private void radioCell_CheckedChanged(object sender, EventArgs e)
        {
            if (radioCell.Checked)
            {
                textCell.Enabled = true;
                textCell.Focus();
            }
            else
            {
                textCell.Enabled = false;
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            _appConnection.Parent.ApplicationHelp.Open(HelpIDs.HID_OVFORMS_REPORTSELECTION);
        }

        private void BtnSetFormula_Click(object sender, EventArgs e)
        {
            string sFormula = textCell.Text;
            this.PerformCustomDialog(_jump, Strings.ACTIONS_TARGETREPORTFORM_CUSTOMDLG_CAPTION, ref sFormula, true);
            textCell.Text = sFormula; 
        }

        private DialogResult PerformCustomDialog(IAction action, string caption, ref String text, Boolean showTab)
        {
            if (action == null || String.IsNullOrEmpty(caption) || text == null)
            {
                return DialogResult.Cancel;
            }
            IEngineContext context = _appConnection.ReportCatalog.RealReporting.Engines.FindEngineContext(_actionsList.Engine.Engine);
            using (CustomDataDialog dlg = new CustomDataDialog(this._appConnection, new SpreadsheetParser(context, this._actionsList.CellRow, this._actionsList.CellColumn)))
            {
                dlg.Owner = this;
                dlg.LocalContext = _actionsList.Source.FindContext(_actionsList.Engine);
                dlg.ShowEditor();
                dlg.Text = caption;
                dlg.EnabledTabVariables = showTab;
                if (!String.IsNullOrEmpty(text))
                {
                    CustomDataCollection collection = new CustomDataCollection();
                    collection.Add(string.Empty, text, CustomDataType.Calculation);
                    dlg.CustomDataCollection = collection;
                }
                if (dlg.ShowDialog( this ) != DialogResult.OK)
                {
                    return DialogResult.Cancel;
                }
                if (dlg.CustomDataCollection.Count > 0)
                {
                    ICustomData data = dlg.CustomDataCollection[0];
                    text = data.Text;
                    action.IsModified = true;
                    _actionsList.IsModified = true;
                    return DialogResult.OK;
                }
            }
            return DialogResult.Cancel;
        }
    }
}
