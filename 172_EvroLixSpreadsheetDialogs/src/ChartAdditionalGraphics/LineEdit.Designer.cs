namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
  public partial class LineEdit
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LineEdit));
      EvroLix.Forms.Colors.ColorIndex colorIndex1 = new EvroLix.Forms.Colors.ColorIndex();
      EvroLix.Forms.Colors.ColorIndex colorIndex2 = new EvroLix.Forms.Colors.ColorIndex();
      EvroLix.Forms.Colors.ColorIndex colorIndex3 = new EvroLix.Forms.Colors.ColorIndex();
      EvroLix.Forms.Colors.ColorIndex colorIndex4 = new EvroLix.Forms.Colors.ColorIndex();
      this.comboBoxLineType = new System.Windows.Forms.ComboBox();
      this.buttonCanacel = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.groupBoxLine = new System.Windows.Forms.GroupBox();
      this.colorComboBoxLineColor = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
      this.labelLineColor = new System.Windows.Forms.Label();
      this.numericUpDownLineWidth = new System.Windows.Forms.NumericUpDown();
      this.labelLineWidth = new System.Windows.Forms.Label();
      this.labelDashStyle = new System.Windows.Forms.Label();
      this.checkBoxLabelEneabled = new System.Windows.Forms.CheckBox();
      this.labelFont = new System.Windows.Forms.Label();
      this.buttonFont = new System.Windows.Forms.Button();
      this.labelForeColor = new System.Windows.Forms.Label();
      this.labelBackground = new System.Windows.Forms.Label();
      this.labelBorderColor = new System.Windows.Forms.Label();
      this.labelBorderType = new System.Windows.Forms.Label();
      this.groupBoxLabel = new System.Windows.Forms.GroupBox();
      this.colorComboBoxBorderColor = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
      this.colorComboBoxBackColor = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
      this.colorComboBoxForeColor = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
      this.labelBorderWidth = new System.Windows.Forms.Label();
      this.numericUpDownBorderWidth = new System.Windows.Forms.NumericUpDown();
      this.comboBoxBorderType = new EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ComboBoxes.BorderTypeCombo();
      this.labelPreview1 = new LabelPreview(this.components);
      this.groupBoxCustomLabelText = new System.Windows.Forms.GroupBox();
      this.comboBoxCustomLabel = new QuaneRaControls.ListViewCombo();
      this.buttonHelp = new System.Windows.Forms.Button();
      this.groupBoxLine.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this.numericUpDownLineWidth).BeginInit();
      this.groupBoxLabel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this.numericUpDownBorderWidth).BeginInit();
      this.groupBoxCustomLabelText.SuspendLayout();
      this.SuspendLayout();

      // comboBoxLineType
      this.comboBoxLineType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.comboBoxLineType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxLineType.FormattingEnabled = true;
      resources.ApplyResources(this.comboBoxLineType, "comboBoxLineType");
      this.comboBoxLineType.Name = "comboBoxLineType";
      this.comboBoxLineType.SelectedIndexChanged += new System.EventHandler(this.comboBoxLineType_SelectedIndexChanged);

      // buttonCanacel
      this.buttonCanacel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.buttonCanacel, "buttonCanacel");
      this.buttonCanacel.Name = "buttonCanacel";
      this.buttonCanacel.UseVisualStyleBackColor = true;

      // buttonOK
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.buttonOK, "buttonOK");
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.UseVisualStyleBackColor = true;

      // groupBoxLine
      this.groupBoxLine.Controls.Add(this.colorComboBoxLineColor);
      this.groupBoxLine.Controls.Add(this.labelLineColor);
      this.groupBoxLine.Controls.Add(this.numericUpDownLineWidth);
      this.groupBoxLine.Controls.Add(this.labelLineWidth);
      this.groupBoxLine.Controls.Add(this.labelDashStyle);
      this.groupBoxLine.Controls.Add(this.comboBoxLineType);
      resources.ApplyResources(this.groupBoxLine, "groupBoxLine");
      this.groupBoxLine.Name = "groupBoxLine";
      this.groupBoxLine.TabStop = false;

      // colorComboBoxLineColor
      this.colorComboBoxLineColor.Color = colorIndex1;
      this.colorComboBoxLineColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.colorComboBoxLineColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.colorComboBoxLineColor.FormattingEnabled = true;
      resources.ApplyResources(this.colorComboBoxLineColor, "colorComboBoxLineColor");
      this.colorComboBoxLineColor.Name = "colorComboBoxLineColor";
      this.colorComboBoxLineColor.ShowCustomColor = true;
      this.colorComboBoxLineColor.SupportKeys = true;
      this.colorComboBoxLineColor.SelectedColorChanged += new System.EventHandler<System.EventArgs>(this.colorComboBoxLineColor_SelectedColorChanged);

      // labelLineColor
      resources.ApplyResources(this.labelLineColor, "labelLineColor");
      this.labelLineColor.Name = "labelLineColor";

      // numericUpDownLineWidth
      resources.ApplyResources(this.numericUpDownLineWidth, "numericUpDownLineWidth");
      this.numericUpDownLineWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.numericUpDownLineWidth.Name = "numericUpDownLineWidth";
      this.numericUpDownLineWidth.Value = new decimal(new int[] { 100, 0, 0, 0 });
      this.numericUpDownLineWidth.ValueChanged += new System.EventHandler(this.numericUpDownLineWidth_ValueChanged);

      // labelLineWidth
      resources.ApplyResources(this.labelLineWidth, "labelLineWidth");
      this.labelLineWidth.Name = "labelLineWidth";

      // labelDashStyle
      resources.ApplyResources(this.labelDashStyle, "labelDashStyle");
      this.labelDashStyle.Name = "labelDashStyle";

      // checkBoxLabelEneabled
      resources.ApplyResources(this.checkBoxLabelEneabled, "checkBoxLabelEneabled");
      this.checkBoxLabelEneabled.Checked = true;
      this.checkBoxLabelEneabled.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxLabelEneabled.ForeColor = System.Drawing.SystemColors.WindowText;
      this.checkBoxLabelEneabled.Name = "checkBoxLabelEneabled";
      this.checkBoxLabelEneabled.UseVisualStyleBackColor = true;
      this.checkBoxLabelEneabled.CheckedChanged += new System.EventHandler(this.checkBoxLabelEneabled_CheckedChanged);

      // labelFont
      resources.ApplyResources(this.labelFont, "labelFont");
      this.labelFont.Name = "labelFont";

      // buttonFont
      resources.ApplyResources(this.buttonFont, "buttonFont");
      this.buttonFont.Name = "buttonFont";
      this.buttonFont.UseVisualStyleBackColor = true;
      this.buttonFont.Click += new System.EventHandler(this.buttonFont_Click);

      // labelForeColor
      resources.ApplyResources(this.labelForeColor, "labelForeColor");
      this.labelForeColor.Name = "labelForeColor";

      // labelBackground
      resources.ApplyResources(this.labelBackground, "labelBackground");
      this.labelBackground.Name = "labelBackground";

      // labelBorderColor
      resources.ApplyResources(this.labelBorderColor, "labelBorderColor");
      this.labelBorderColor.Name = "labelBorderColor";

      // labelBorderType
      resources.ApplyResources(this.labelBorderType, "labelBorderType");
      this.labelBorderType.Name = "labelBorderType";

      // groupBoxLabel
      this.groupBoxLabel.Controls.Add(this.colorComboBoxBorderColor);
      this.groupBoxLabel.Controls.Add(this.colorComboBoxBackColor);
      this.groupBoxLabel.Controls.Add(this.colorComboBoxForeColor);
      this.groupBoxLabel.Controls.Add(this.labelBorderWidth);
      this.groupBoxLabel.Controls.Add(this.numericUpDownBorderWidth);
      this.groupBoxLabel.Controls.Add(this.labelBorderColor);
      this.groupBoxLabel.Controls.Add(this.comboBoxBorderType);
      this.groupBoxLabel.Controls.Add(this.labelPreview1);
      this.groupBoxLabel.Controls.Add(this.buttonFont);
      this.groupBoxLabel.Controls.Add(this.labelBorderType);
      this.groupBoxLabel.Controls.Add(this.labelFont);
      this.groupBoxLabel.Controls.Add(this.labelForeColor);
      this.groupBoxLabel.Controls.Add(this.labelBackground);
      this.groupBoxLabel.ForeColor = System.Drawing.SystemColors.WindowText;
      resources.ApplyResources(this.groupBoxLabel, "groupBoxLabel");
      this.groupBoxLabel.Name = "groupBoxLabel";
      this.groupBoxLabel.TabStop = false;

      // colorComboBoxBorderColor
      this.colorComboBoxBorderColor.Color = colorIndex2;
      this.colorComboBoxBorderColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.colorComboBoxBorderColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.colorComboBoxBorderColor.FormattingEnabled = true;
      resources.ApplyResources(this.colorComboBoxBorderColor, "colorComboBoxBorderColor");
      this.colorComboBoxBorderColor.Name = "colorComboBoxBorderColor";
      this.colorComboBoxBorderColor.ShowCustomColor = true;
      this.colorComboBoxBorderColor.SupportKeys = true;
      this.colorComboBoxBorderColor.SelectedColorChanged += new System.EventHandler<System.EventArgs>(this.colorComboBoxBorderColor_SelectedColorChanged);

      // colorComboBoxBackColor
      this.colorComboBoxBackColor.Color = colorIndex3;
      this.colorComboBoxBackColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.colorComboBoxBackColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.colorComboBoxBackColor.FormattingEnabled = true;
      resources.ApplyResources(this.colorComboBoxBackColor, "colorComboBoxBackColor");
      this.colorComboBoxBackColor.Name = "colorComboBoxBackColor";
      this.colorComboBoxBackColor.ShowCustomColor = true;
      this.colorComboBoxBackColor.SupportKeys = true;
      this.colorComboBoxBackColor.SelectedColorChanged += new System.EventHandler<System.EventArgs>(this.colorComboBoxBackColor_SelectedColorChanged);

      // colorComboBoxForeColor
      this.colorComboBoxForeColor.Color = colorIndex4;
      this.colorComboBoxForeColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.colorComboBoxForeColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.colorComboBoxForeColor.FormattingEnabled = true;
      resources.ApplyResources(this.colorComboBoxForeColor, "colorComboBoxForeColor");
      this.colorComboBoxForeColor.Name = "colorComboBoxForeColor";
      this.colorComboBoxForeColor.ShowCustomColor = true;
      this.colorComboBoxForeColor.SupportKeys = true;
      this.colorComboBoxForeColor.SelectedColorChanged += new System.EventHandler<System.EventArgs>(this.colorComboBoxForeColor_SelectedColorChanged);

      // labelBorderWidth
      resources.ApplyResources(this.labelBorderWidth, "labelBorderWidth");
      this.labelBorderWidth.Name = "labelBorderWidth";

      // numericUpDownBorderWidth
      resources.ApplyResources(this.numericUpDownBorderWidth, "numericUpDownBorderWidth");
      this.numericUpDownBorderWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.numericUpDownBorderWidth.Name = "numericUpDownBorderWidth";
      this.numericUpDownBorderWidth.Value = new decimal(new int[] { 100, 0, 0, 0 });
      this.numericUpDownBorderWidth.ValueChanged += new System.EventHandler(this.numericUpDownBorderWidth_ValueChanged);

      // comboBoxBorderType
      this.comboBoxBorderType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.comboBoxBorderType.DropDownHeight = 114;
      this.comboBoxBorderType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxBorderType.FormattingEnabled = true;
      resources.ApplyResources(this.comboBoxBorderType, "comboBoxBorderType");
      this.comboBoxBorderType.Name = "comboBoxBorderType";
      this.comboBoxBorderType.SelectedIndexChanged += new System.EventHandler(this.comboBoxBorderType_SelectedIndexChanged);

      // labelPreview1
      this.labelPreview1.BackColor = System.Drawing.SystemColors.Control;
      this.labelPreview1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.labelPreview1.LabelInfo = null;
      resources.ApplyResources(this.labelPreview1, "labelPreview1");
      this.labelPreview1.Name = "labelPreview1";
      this.labelPreview1.TabStop = false;

      // groupBoxCustomLabelText
      this.groupBoxCustomLabelText.Controls.Add(this.comboBoxCustomLabel);
      resources.ApplyResources(this.groupBoxCustomLabelText, "groupBoxCustomLabelText");
      this.groupBoxCustomLabelText.Name = "groupBoxCustomLabelText";
      this.groupBoxCustomLabelText.TabStop = false;

      // comboBoxCustomLabel
      resources.ApplyResources(this.comboBoxCustomLabel, "comboBoxCustomLabel");
      this.comboBoxCustomLabel.Name = "comboBoxCustomLabel";
      this.comboBoxCustomLabel.ShowNodeIconEdit = false;
      this.comboBoxCustomLabel.TextChanged += new System.EventHandler<QuaneRaControls.ListControlTextChangedEventArgs>(this.comboBoxCustomLabel_TextChanged);
      this.comboBoxCustomLabel.SelectionChanging += new System.EventHandler<QuaneRaControls.ListControlCancelEventArgs>(this.comboBoxCustomLabel_SelectionChanging);
      this.comboBoxCustomLabel.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.comboBoxCustomLabel_SelectionChanged);
      this.comboBoxCustomLabel.BranchOpening += new System.EventHandler<QuaneRaControls.ListControlCancelEventArgs>(this.comboBoxCustomLabel_BranchOpening);
      this.comboBoxCustomLabel.Leave += new System.EventHandler(this.comboBoxCustomLabel_Leave);
      this.comboBoxCustomLabel.LostFocus += new System.EventHandler(this.comboBoxCustomLabel_Leave);

      // buttonHelp
      resources.ApplyResources(this.buttonHelp, "buttonHelp");
      this.buttonHelp.Name = "buttonHelp";
      this.buttonHelp.UseVisualStyleBackColor = true;
      this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);

      // LineEdit
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.buttonHelp);
      this.Controls.Add(this.groupBoxCustomLabelText);
      this.Controls.Add(this.checkBoxLabelEneabled);
      this.Controls.Add(this.groupBoxLabel);
      this.Controls.Add(this.groupBoxLine);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCanacel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.Name = "LineEdit";
      this.ShowInTaskbar = false;
      this.groupBoxLine.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)this.numericUpDownLineWidth).EndInit();
      this.groupBoxLabel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)this.numericUpDownBorderWidth).EndInit();
      this.groupBoxCustomLabelText.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private LabelPreview labelPreview1;
    private System.Windows.Forms.ComboBox comboBoxLineType;
    private System.Windows.Forms.Button buttonCanacel;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.GroupBox groupBoxLine;
    private System.Windows.Forms.Label labelDashStyle;
    private System.Windows.Forms.Label labelLineWidth;
    private System.Windows.Forms.NumericUpDown numericUpDownLineWidth;
    private System.Windows.Forms.Label labelLineColor;
    private System.Windows.Forms.CheckBox checkBoxLabelEneabled;
    private System.Windows.Forms.Label labelFont;
    private System.Windows.Forms.Button buttonFont;
    private System.Windows.Forms.Label labelForeColor;
    private System.Windows.Forms.Label labelBackground;
    private System.Windows.Forms.Label labelBorderColor;
    private EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ComboBoxes.BorderTypeCombo comboBoxBorderType;
    private System.Windows.Forms.Label labelBorderType;
    private System.Windows.Forms.GroupBox groupBoxLabel;
    private System.Windows.Forms.Label labelBorderWidth;
    private System.Windows.Forms.NumericUpDown numericUpDownBorderWidth;
    private System.Windows.Forms.GroupBox groupBoxCustomLabelText;
    private QuaneRaControls.ListViewCombo comboBoxCustomLabel;
    private EvroLix.SpreadsheetDialogs.Common.ColorComboBox colorComboBoxLineColor;
    private EvroLix.SpreadsheetDialogs.Common.ColorComboBox colorComboBoxBorderColor;
    private EvroLix.SpreadsheetDialogs.Common.ColorComboBox colorComboBoxBackColor;
    private EvroLix.SpreadsheetDialogs.Common.ColorComboBox colorComboBoxForeColor;
    private System.Windows.Forms.Button buttonHelp;
  }
}
