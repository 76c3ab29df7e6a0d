namespace EvroLix.Forms
{
  partial class CreateReportForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateReportForm));
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.tbName = new System.Windows.Forms.TextBox();
      this.tbUniqueName = new System.Windows.Forms.TextBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.browserCopyReport = new EltaNor.Controls.ReportBrowserComboBox();
      this.browserTemplate = new EltaNor.Controls.ReportBrowserComboBox();
      this.rbCopyReport = new System.Windows.Forms.RadioButton();
      this.rbTemplate = new System.Windows.Forms.RadioButton();
      this.rbBlankReport = new System.Windows.Forms.RadioButton();
      this.browserStyleSheet = new EltaNor.Controls.ReportBrowserComboBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.label4 = new System.Windows.Forms.Label();
      this.bHelp = new System.Windows.Forms.Button();
      this.bOK = new System.Windows.Forms.Button();
      this.bCancel = new System.Windows.Forms.Button();
      this.checkDefaultStyleSheet = new System.Windows.Forms.CheckBox();
      this.txStyleSheet = new System.Windows.Forms.GroupBox();
      this.groupBox1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.txStyleSheet.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // tbName
      // 
      resources.ApplyResources(this.tbName, "tbName");
      this.tbName.Name = "tbName";
      this.tbName.TextChanged += new System.EventHandler(this.OnNameChanged);
      // 
      // tbUniqueName
      // 
      resources.ApplyResources(this.tbUniqueName, "tbUniqueName");
      this.tbUniqueName.Name = "tbUniqueName";
      this.tbUniqueName.TextChanged += new System.EventHandler(this.OnUniqueNameChanged);
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.browserCopyReport);
      this.groupBox1.Controls.Add(this.browserTemplate);
      this.groupBox1.Controls.Add(this.rbCopyReport);
      this.groupBox1.Controls.Add(this.rbTemplate);
      this.groupBox1.Controls.Add(this.rbBlankReport);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // browserCopyReport
      // 
      resources.ApplyResources(this.browserCopyReport, "browserCopyReport");
      this.browserCopyReport.CheckboxSelectionMode = false;
      this.browserCopyReport.CheckSpecialPermission = false;
      this.browserCopyReport.Name = "browserCopyReport";
      this.browserCopyReport.SelectionChanged += new System.EventHandler(this.OnReportBrowserContentChanged);
      // 
      // browserTemplate
      // 
      resources.ApplyResources(this.browserTemplate, "browserTemplate");
      this.browserTemplate.CheckboxSelectionMode = false;
      this.browserTemplate.CheckSpecialPermission = false;
      this.browserTemplate.Name = "browserTemplate";
      this.browserTemplate.SelectionChanged += new System.EventHandler(this.OnReportTemplateBrowserContentChanged);
      // 
      // rbCopyReport
      // 
      resources.ApplyResources(this.rbCopyReport, "rbCopyReport");
      this.rbCopyReport.Name = "rbCopyReport";
      this.rbCopyReport.UseVisualStyleBackColor = true;
      this.rbCopyReport.Click += new System.EventHandler(this.OnSourceTemplateChanged);
      // 
      // rbTemplate
      // 
      resources.ApplyResources(this.rbTemplate, "rbTemplate");
      this.rbTemplate.Name = "rbTemplate";
      this.rbTemplate.UseVisualStyleBackColor = true;
      this.rbTemplate.Click += new System.EventHandler(this.OnSourceTemplateChanged);
      // 
      // rbBlankReport
      // 
      resources.ApplyResources(this.rbBlankReport, "rbBlankReport");
      this.rbBlankReport.Checked = true;
      this.rbBlankReport.Name = "rbBlankReport";
      this.rbBlankReport.TabStop = true;
      this.rbBlankReport.UseVisualStyleBackColor = true;
      this.rbBlankReport.Click += new System.EventHandler(this.OnSourceTemplateChanged);
      // 
      // browserStyleSheet
      // 
      resources.ApplyResources(this.browserStyleSheet, "browserStyleSheet");
      this.browserStyleSheet.CheckboxSelectionMode = false;
      this.browserStyleSheet.CheckSpecialPermission = false;
      this.browserStyleSheet.Name = "browserStyleSheet";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.label4);
      this.panel1.Controls.Add(this.bHelp);
      this.panel1.Controls.Add(this.bOK);
      this.panel1.Controls.Add(this.bCancel);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // label4
      // 
      this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // bHelp
      // 
      resources.ApplyResources(this.bHelp, "bHelp");
      this.bHelp.Name = "bHelp";
      this.bHelp.UseVisualStyleBackColor = true;
      // 
      // bOK
      // 
      resources.ApplyResources(this.bOK, "bOK");
      this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.bOK.Name = "bOK";
      this.bOK.UseVisualStyleBackColor = true;
      // 
      // bCancel
      // 
      resources.ApplyResources(this.bCancel, "bCancel");
      this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bCancel.Name = "bCancel";
      this.bCancel.UseVisualStyleBackColor = true;
      // 
      // checkDefaultStyleSheet
      // 
      resources.ApplyResources(this.checkDefaultStyleSheet, "checkDefaultStyleSheet");
      this.checkDefaultStyleSheet.Name = "checkDefaultStyleSheet";
      this.checkDefaultStyleSheet.UseVisualStyleBackColor = true;
      // 
      // txStyleSheet
      // 
      resources.ApplyResources(this.txStyleSheet, "txStyleSheet");
      this.txStyleSheet.Controls.Add(this.browserStyleSheet);
      this.txStyleSheet.Controls.Add(this.checkDefaultStyleSheet);
      this.txStyleSheet.Name = "txStyleSheet";
      this.txStyleSheet.TabStop = false;
      // 
      // CreateReportForm
      // 
      this.AcceptButton = this.bOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.bCancel;
      this.Controls.Add(this.txStyleSheet);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.tbUniqueName);
      this.Controls.Add(this.tbName);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "CreateReportForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.txStyleSheet.ResumeLayout(false);
      this.txStyleSheet.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox tbName;
    private System.Windows.Forms.TextBox tbUniqueName;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton rbCopyReport;
    private System.Windows.Forms.RadioButton rbTemplate;
    private System.Windows.Forms.RadioButton rbBlankReport;
    private EltaNor.Controls.ReportBrowserComboBox browserStyleSheet;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Button bHelp;
    private System.Windows.Forms.Button bOK;
    private System.Windows.Forms.Button bCancel;
    private EltaNor.Controls.ReportBrowserComboBox browserCopyReport;
    private EltaNor.Controls.ReportBrowserComboBox browserTemplate;
    private System.Windows.Forms.CheckBox checkDefaultStyleSheet;
    private System.Windows.Forms.GroupBox txStyleSheet;
  }
}
