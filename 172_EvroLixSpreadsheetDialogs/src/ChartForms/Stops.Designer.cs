namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    partial class Stops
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Stops));
            this.gbStops = new System.Windows.Forms.GroupBox();
            this.cbPresetColors = new System.Windows.Forms.ComboBox();
            this.lblPresetColors = new System.Windows.Forms.Label();
            this.btnMinus = new System.Windows.Forms.Button();
            this.btnPlus = new System.Windows.Forms.Button();
            this.numUDPosition = new System.Windows.Forms.NumericUpDown();
            this.numUDTransparency = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblColor = new System.Windows.Forms.Label();
            this.colorComboBox = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
            this.pnlStopsEditor = new System.Windows.Forms.Panel();
            this.gradientStopsEditor = new EvroLix.SpreadsheetDialogs.Common.GradientEditor.GradientStepsEditor();
            this.gbStops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUDPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDTransparency)).BeginInit();
            this.pnlStopsEditor.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbStops
            // 
            this.gbStops.Controls.Add(this.cbPresetColors);
            this.gbStops.Controls.Add(this.lblPresetColors);
            this.gbStops.Controls.Add(this.btnMinus);
            this.gbStops.Controls.Add(this.btnPlus);
            this.gbStops.Controls.Add(this.numUDPosition);
            this.gbStops.Controls.Add(this.numUDTransparency);
            this.gbStops.Controls.Add(this.label2);
            this.gbStops.Controls.Add(this.label1);
            this.gbStops.Controls.Add(this.lblColor);
            this.gbStops.Controls.Add(this.colorComboBox);
            this.gbStops.Controls.Add(this.pnlStopsEditor);
            resources.ApplyResources(this.gbStops, "gbStops");
            this.gbStops.Name = "gbStops";
            this.gbStops.TabStop = false;
            // 
            // cbPresetColors
            // 
            this.cbPresetColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbPresetColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPresetColors.FormattingEnabled = true;
            resources.ApplyResources(this.cbPresetColors, "cbPresetColors");
            this.cbPresetColors.Name = "cbPresetColors";
            this.cbPresetColors.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbPresetColors_DrawItem);
            this.cbPresetColors.SelectedIndexChanged += new System.EventHandler(this.cbPresetColors_SelectedIndexChanged);
            // 
            // lblPresetColors
            // 
            resources.ApplyResources(this.lblPresetColors, "lblPresetColors");
            this.lblPresetColors.Name = "lblPresetColors";
            // 
            // btnMinus
            // 
            resources.ApplyResources(this.btnMinus, "btnMinus");
            this.btnMinus.Name = "btnMinus";
            this.btnMinus.UseVisualStyleBackColor = true;
            this.btnMinus.Click += new System.EventHandler(this.btnMinus_Click);
            // 
            // btnPlus
            // 
            resources.ApplyResources(this.btnPlus, "btnPlus");
            this.btnPlus.Name = "btnPlus";
            this.btnPlus.UseVisualStyleBackColor = true;
            this.btnPlus.Click += new System.EventHandler(this.btnPlus_Click);
            // 
            // numUDPosition
            // 
            this.numUDPosition.DecimalPlaces = 1;
            resources.ApplyResources(this.numUDPosition, "numUDPosition");
            this.numUDPosition.Name = "numUDPosition";
            this.numUDPosition.ValueChanged += new System.EventHandler(this.numUDPosition_ValueChanged);
            // 
            // numUDTransparency
            // 
            resources.ApplyResources(this.numUDTransparency, "numUDTransparency");
            this.numUDTransparency.Name = "numUDTransparency";
            this.numUDTransparency.ValueChanged += new System.EventHandler(this.numUDTrasparency_ValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblColor
            // 
            resources.ApplyResources(this.lblColor, "lblColor");
            this.lblColor.Name = "lblColor";
            // 
            // colorComboBox
            // 
            this.colorComboBox.Color = ((EvroLix.Forms.Colors.ColorIndex)(resources.GetObject("colorComboBox.Color")));
            this.colorComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboBox, "colorComboBox");
            this.colorComboBox.Name = "colorComboBox";
            this.colorComboBox.SupportKeys = true;
            this.colorComboBox.SelectedColorChanged += new System.EventHandler<System.EventArgs>(this.colorComboBox_SelectedColorChanged);
            // 
            // pnlStopsEditor
            // 
            resources.ApplyResources(this.pnlStopsEditor, "pnlStopsEditor");
            this.pnlStopsEditor.Controls.Add(this.gradientStopsEditor);
            this.pnlStopsEditor.Name = "pnlStopsEditor";
            // 
            // gradientStopsEditor
            // 
            resources.ApplyResources(this.gradientStopsEditor, "gradientStopsEditor");
            this.gradientStopsEditor.Name = "gradientStopsEditor";
            this.gradientStopsEditor.SelectionChanged += new System.EventHandler<EvroLix.SpreadsheetDialogs.Common.GradientEditor.GradientColorSelectedEventArgs>(this.gradientStepsEditor_SelectionChanged);
            // 
            // Stops
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbStops);
            this.Name = "Stops";
            this.gbStops.ResumeLayout(false);
            this.gbStops.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUDPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUDTransparency)).EndInit();
            this.pnlStopsEditor.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbStops;
        private System.Windows.Forms.Panel pnlStopsEditor;
        private EvroLix.SpreadsheetDialogs.Common.GradientEditor.GradientStepsEditor gradientStopsEditor;
        private System.Windows.Forms.NumericUpDown numUDPosition;
        private System.Windows.Forms.NumericUpDown numUDTransparency;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblColor;
        private EvroLix.SpreadsheetDialogs.Common.ColorComboBox colorComboBox;
        private System.Windows.Forms.Button btnMinus;
        private System.Windows.Forms.Button btnPlus;
        private System.Windows.Forms.Label lblPresetColors;
        private System.Windows.Forms.ComboBox cbPresetColors;
    }
}
