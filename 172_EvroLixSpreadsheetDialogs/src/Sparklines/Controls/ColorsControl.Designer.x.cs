/*
 * Creates the check boxes, color combo boxes and labels, applies their layout, text and starting
 * colors from the resource manager, and adds them to Controls. The main color check box stays
 * checked because AutoCheck is off. Dispose releases the designer container.
 */
namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    partial class ColorsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only when disposing is true, and only if it was ever
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorsControl));
            this.checkBoxFirstValue = new System.Windows.Forms.CheckBox();
            this.checkBoxLastValue = new System.Windows.Forms.CheckBox();
            this.checkBoxColor = new System.Windows.Forms.CheckBox();
            this.checkBoxHighest = new System.Windows.Forms.CheckBox();
            this.checkBoxLowest = new System.Windows.Forms.CheckBox();
            this.checkBoxNegative = new System.Windows.Forms.CheckBox();
            this.colorComboFirst = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
            this.colorComboLast = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
            this.colorComboColor = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
            this.colorComboHighest = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
            this.colorComboLowest = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
            this.colorComboNegative = new EvroLix.SpreadsheetDialogs.Common.ColorComboBox();
            this.labelShow = new System.Windows.Forms.Label();
            this.labelColor = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // checkBoxFirstValue
            // 
            resources.ApplyResources(this.checkBoxFirstValue, "checkBoxFirstValue");
            this.checkBoxFirstValue.Name = "checkBoxFirstValue";
            this.checkBoxFirstValue.UseVisualStyleBackColor = true;
            this.checkBoxFirstValue.CheckedChanged += new System.EventHandler(this.checkBoxFirstValue_CheckedChanged);
            // 
            // checkBoxLastValue
            // 
            resources.ApplyResources(this.checkBoxLastValue, "checkBoxLastValue");
            this.checkBoxLastValue.Name = "checkBoxLastValue";
            this.checkBoxLastValue.UseVisualStyleBackColor = true;
            this.checkBoxLastValue.CheckedChanged += new System.EventHandler(this.checkBoxLastValue_CheckedChanged);
            // 
            // checkBoxColor
            // 
            this.checkBoxColor.AutoCheck = false;
            resources.ApplyResources(this.checkBoxColor, "checkBoxColor");
            this.checkBoxColor.BackColor = System.Drawing.SystemColors.Control;
            this.checkBoxColor.Checked = true;
            this.checkBoxColor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxColor.Name = "checkBoxColor";
            this.checkBoxColor.UseVisualStyleBackColor = false;
            // 
            // checkBoxHighest
            // 
            resources.ApplyResources(this.checkBoxHighest, "checkBoxHighest");
            this.checkBoxHighest.Name = "checkBoxHighest";
            this.checkBoxHighest.UseVisualStyleBackColor = true;
            this.checkBoxHighest.CheckedChanged += new System.EventHandler(this.checkBoxHighest_CheckedChanged);
            // 
            // checkBoxLowest
            // 
            resources.ApplyResources(this.checkBoxLowest, "checkBoxLowest");
            this.checkBoxLowest.Name = "checkBoxLowest";
            this.checkBoxLowest.UseVisualStyleBackColor = true;
            this.checkBoxLowest.CheckedChanged += new System.EventHandler(this.checkBoxLowest_CheckedChanged);
            // 
            // checkBoxNegative
            // 
            resources.ApplyResources(this.checkBoxNegative, "checkBoxNegative");
            this.checkBoxNegative.Name = "checkBoxNegative";
            this.checkBoxNegative.UseVisualStyleBackColor = true;
            this.checkBoxNegative.CheckedChanged += new System.EventHandler(this.checkBoxNegative_CheckedChanged);
            // 
            // colorComboFirst
            // 
            this.colorComboFirst.Color = ((EvroLix.Forms.Colors.ColorIndex)(resources.GetObject("colorComboFirst.Color")));
            this.colorComboFirst.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.colorComboFirst.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.colorComboFirst, "colorComboFirst");
            this.colorComboFirst.Name = "colorComboFirst";
            this.colorComboFirst.SupportKeys = true;
            // 
            // colorComboLast
            // 
            this.colorComboLast.Color = ((EvroLix.Forms.Colors.ColorIndex)(resources.GetObject("colorComboLast.Color")));
            this.colorComboLast.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.colorComboLast.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorComboLast.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboLast, "colorComboLast");
            this.colorComboLast.Name = "colorComboLast";
            this.colorComboLast.SupportKeys = true;
            // 
            // colorComboColor
            // 
            this.colorComboColor.Color = ((EvroLix.Forms.Colors.ColorIndex)(resources.GetObject("colorComboColor.Color")));
            this.colorComboColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.colorComboColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorComboColor.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboColor, "colorComboColor");
            this.colorComboColor.Name = "colorComboColor";
            this.colorComboColor.SupportKeys = true;
            // 
            // colorComboHighest
            // 
            this.colorComboHighest.Color = ((EvroLix.Forms.Colors.ColorIndex)(resources.GetObject("colorComboHighest.Color")));
            this.colorComboHighest.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.colorComboHighest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorComboHighest.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboHighest, "colorComboHighest");
            this.colorComboHighest.Name = "colorComboHighest";
            this.colorComboHighest.SupportKeys = true;
            // 
            // colorComboLowest
            // 
            this.colorComboLowest.Color = ((EvroLix.Forms.Colors.ColorIndex)(resources.GetObject("colorComboLowest.Color")));
            this.colorComboLowest.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.colorComboLowest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorComboLowest.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboLowest, "colorComboLowest");
            this.colorComboLowest.Name = "colorComboLowest";
            this.colorComboLowest.SupportKeys = true;
            // 
            // colorComboNegative
            // 
            this.colorComboNegative.Color = ((EvroLix.Forms.Colors.ColorIndex)(resources.GetObject("colorComboNegative.Color")));
            this.colorComboNegative.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.colorComboNegative.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorComboNegative.FormattingEnabled = true;
            resources.ApplyResources(this.colorComboNegative, "colorComboNegative");
            this.colorComboNegative.Name = "colorComboNegative";
            this.colorComboNegative.SupportKeys = true;
            // 
            // labelShow
            // 
            resources.ApplyResources(this.labelShow, "labelShow");
            this.labelShow.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelShow.Name = "labelShow";
            // 
            // labelColor
            // 
            resources.ApplyResources(this.labelColor, "labelColor");
            this.labelColor.Name = "labelColor";
            // 
            // ColorsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxColor);
            this.Controls.Add(this.colorComboColor);
            this.Controls.Add(this.checkBoxFirstValue);
            this.Controls.Add(this.colorComboFirst);
            this.Controls.Add(this.checkBoxLastValue);
            this.Controls.Add(this.colorComboLast);
            this.Controls.Add(this.checkBoxHighest);
            this.Controls.Add(this.colorComboHighest);
            this.Controls.Add(this.checkBoxLowest);
            this.Controls.Add(this.colorComboLowest);
            this.Controls.Add(this.checkBoxNegative);
            this.Controls.Add(this.colorComboNegative);
            this.Controls.Add(this.labelColor);
            this.Controls.Add(this.labelShow);
            this.Name = "ColorsControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
