using System.ComponentModel;
using System.Windows.Forms;
using EvroLix.SpreadsheetDialogs.Common;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    partial class AxisControl
    {
        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private IContainer components = null;
        private CheckBox checkBoxShowXAxis;
        private ColorComboBox colorComboAxis;
        private CheckBox checkBoxHLValuesForAll;
        private Label labelScaling;
        private Label separator;
        private Panel groupBoxAxisMin;
        private Panel groupBoxAxisMax;
        private Label labelColor;
        private RadioButton radioButtonMinUserDefined;
        private RadioButton radioButtonMinEachSparkline;
        private RadioButton radioButtonMinWholeGroup;
        private TextBox textBoxValueMinimum;
        private TextBox textBoxValueMaximum;
        private RadioButton radioButtonMaxUserDefined;
        private RadioButton radioButtonMaxEachSparkline;
        private RadioButton radioButtonMaxWholeGroup;
        private CheckBox checkBoxNormalize;
        private Label separator2;
        private Label labelAxisMin;
        private Label labelAxisMax;
        


        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxisControl));
            this.checkBoxShowXAxis = new System.Windows.Forms.CheckBox();
            this.checkBoxHLValuesForAll = new System.Windows.Forms.CheckBox();
            this.labelScaling = new System.Windows.Forms.Label();
            this.separator = new System.Windows.Forms.Label();
            this.groupBoxAxisMin = new System.Windows.Forms.Panel();
            this.textBoxValueMinimum = new System.Windows.Forms.TextBox();
            this.radioButtonMinUserDefined = new System.Windows.Forms.RadioButton();
            this.radioButtonMinEachSparkline = new System.Windows.Forms.RadioButton();
            this.radioButtonMinWholeGroup = new System.Windows.Forms.RadioButton();
            this.groupBoxAxisMax = new System.Windows.Forms.Panel();
            this.textBoxValueMaximum = new System.Windows.Forms.TextBox();
            this.radioButtonMaxUserDefined = new System.Windows.Forms.RadioButton();
            this.radioButtonMaxEachSparkline = new System.Windows.Forms.RadioButton();
            this.radioButtonMaxWholeGroup = new System.Windows.Forms.RadioButton();
            this.labelAxisMax = new System.Windows.Forms.Label();
            this.labelColor = new System.Windows.Forms.Label();
            this.colorComboAxis = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
            this.checkBoxNormalize = new System.Windows.Forms.CheckBox();
            this.separator2 = new System.Windows.Forms.Label();
            this.labelAxisMin = new System.Windows.Forms.Label();
            this.groupBoxAxisMin.SuspendLayout();
            this.groupBoxAxisMax.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxShowXAxis
            // 
            resources.ApplyResources(this.checkBoxShowXAxis, "checkBoxShowXAxis");
            this.checkBoxShowXAxis.Name = "checkBoxShowXAxis";
            this.checkBoxShowXAxis.UseVisualStyleBackColor = true;
            // 
            // checkBoxHLValuesForAll
            // 
            resources.ApplyResources(this.checkBoxHLValuesForAll, "checkBoxHLValuesForAll");
            this.checkBoxHLValuesForAll.Name = "checkBoxHLValuesForAll";
            this.checkBoxHLValuesForAll.UseVisualStyleBackColor = true;
            // 
            // labelScaling
            // 
            resources.ApplyResources(this.labelScaling, "labelScaling");
            this.labelScaling.Name = "labelScaling";
            // 
            // separator
            // 
            this.separator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.separator, "separator");
            this.separator.Name = "separator";
            // 
            // groupBoxAxisMin
            // 
            this.groupBoxAxisMin.Controls.Add(this.textBoxValueMinimum);
            this.groupBoxAxisMin.Controls.Add(this.radioButtonMinUserDefined);
            this.groupBoxAxisMin.Controls.Add(this.radioButtonMinEachSparkline);
            this.groupBoxAxisMin.Controls.Add(this.radioButtonMinWholeGroup);
            resources.ApplyResources(this.groupBoxAxisMin, "groupBoxAxisMin");
            this.groupBoxAxisMin.Name = "groupBoxAxisMin";
            // 
            // textBoxValueMinimum
            // 
            resources.ApplyResources(this.textBoxValueMinimum, "textBoxValueMinimum");
            this.textBoxValueMinimum.Name = "textBoxValueMinimum";
            // 
            // radioButtonMinUserDefined
            // 
            resources.ApplyResources(this.radioButtonMinUserDefined, "radioButtonMinUserDefined");
            this.radioButtonMinUserDefined.Name = "radioButtonMinUserDefined";
            this.radioButtonMinUserDefined.TabStop = true;
            this.radioButtonMinUserDefined.UseVisualStyleBackColor = true;
            // 
            // radioButtonMinEachSparkline
            // 
            resources.ApplyResources(this.radioButtonMinEachSparkline, "radioButtonMinEachSparkline");
            this.radioButtonMinEachSparkline.Name = "radioButtonMinEachSparkline";
            this.radioButtonMinEachSparkline.TabStop = true;
            this.radioButtonMinEachSparkline.UseVisualStyleBackColor = true;
            // 
            // radioButtonMinWholeGroup
            // 
            resources.ApplyResources(this.radioButtonMinWholeGroup, "radioButtonMinWholeGroup");
            this.radioButtonMinWholeGroup.Name = "radioButtonMinWholeGroup";
            this.radioButtonMinWholeGroup.TabStop = true;
            this.radioButtonMinWholeGroup.UseVisualStyleBackColor = true;
            // 
            // groupBoxAxisMax
            // 
            this.groupBoxAxisMax.Controls.Add(this.textBoxValueMaximum);
            this.groupBoxAxisMax.Controls.Add(this.radioButtonMaxUserDefined);
            this.groupBoxAxisMax.Controls.Add(this.radioButtonMaxEachSparkline);
            this.groupBoxAxisMax.Controls.Add(this.radioButtonMaxWholeGroup);
            resources.ApplyResources(this.groupBoxAxisMax, "groupBoxAxisMax");
            this.groupBoxAxisMax.Name = "groupBoxAxisMax";
            // 
            // textBoxValueMaximum
            // 
            resources.ApplyResources(this.textBoxValueMaximum, "textBoxValueMaximum");
            this.textBoxValueMaximum.Name = "textBoxValueMaximum";
            // 
            // radioButtonMaxUserDefined
            // 
            resources.ApplyResources(this.radioButtonMaxUserDefined, "radioButtonMaxUserDefined");
            this.radioButtonMaxUserDefined.Name = "radioButtonMaxUserDefined";
            this.radioButtonMaxUserDefined.TabStop = true;
            this.radioButtonMaxUserDefined.UseVisualStyleBackColor = true;
            // 
            // radioButtonMaxEachSparkline
            // 
            resources.ApplyResources(this.radioButtonMaxEachSparkline, "radioButtonMaxEachSparkline");
            this.radioButtonMaxEachSparkline.Name = "radioButtonMaxEachSparkline";
            this.radioButtonMaxEachSparkline.TabStop = true;
            this.radioButtonMaxEachSparkline.UseVisualStyleBackColor = true;
            // 
            // radioButtonMaxWholeGroup
            // 
            resources.ApplyResources(this.radioButtonMaxWholeGroup, "radioButtonMaxWholeGroup");
            this.radioButtonMaxWholeGroup.Name = "radioButtonMaxWholeGroup";
            this.radioButtonMaxWholeGroup.TabStop = true;
            this.radioButtonMaxWholeGroup.UseVisualStyleBackColor = true;
            // 
            // labelAxisMax
            // 
            resources.ApplyResources(this.labelAxisMax, "labelAxisMax");
            this.labelAxisMax.Name = "labelAxisMax";
            // 
            // labelColor
            // 
            resources.ApplyResources(this.labelColor, "labelColor");
            this.labelColor.Name = "labelColor";
            // 
            // colorComboAxis
            // 
            this.colorComboAxis.Color = ((EvroLix.Forms.Colors.ColorIndex)(resources.GetObject("colorComboAxis.Color")));
            this.colorComboAxis.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.colorComboAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorComboAxis.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboAxis, "colorComboAxis");
            this.colorComboAxis.Name = "colorComboAxis";
            this.colorComboAxis.SupportKeys = true;
            // 
            // checkBoxNormalize
            // 
            resources.ApplyResources(this.checkBoxNormalize, "checkBoxNormalize");
            this.checkBoxNormalize.Name = "checkBoxNormalize";
            this.checkBoxNormalize.UseVisualStyleBackColor = true;
            this.checkBoxNormalize.CheckedChanged += new System.EventHandler(this.checkBoxNormalize_CheckedChanged);
            // 
            // separator2
            // 
            this.separator2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.separator2, "separator2");
            this.separator2.Name = "separator2";
            // 
            // labelAxisMin
            // 
            resources.ApplyResources(this.labelAxisMin, "labelAxisMin");
            this.labelAxisMin.Name = "labelAxisMin";
            // 
            // AxisControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.labelAxisMax);
            this.Controls.Add(this.labelAxisMin);
            this.Controls.Add(this.separator2);
            this.Controls.Add(this.checkBoxNormalize);
            this.Controls.Add(this.labelColor);
            this.Controls.Add(this.groupBoxAxisMax);
            this.Controls.Add(this.groupBoxAxisMin);
            this.Controls.Add(this.separator);
            this.Controls.Add(this.labelScaling);
            this.Controls.Add(this.checkBoxHLValuesForAll);
            this.Controls.Add(this.colorComboAxis);
            this.Controls.Add(this.checkBoxShowXAxis);
            this.Name = "AxisControl";
            this.groupBoxAxisMin.ResumeLayout(false);
            this.groupBoxAxisMin.PerformLayout();
            this.groupBoxAxisMax.ResumeLayout(false);
            this.groupBoxAxisMax.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
