using System.Windows.Forms;
using ZalneZa.Common.UserInterface.Controls;

namespace QuateTo.SplashScreen
{
    partial class AboutForm
    {
        private System.ComponentModel.IContainer components;

        private RichTextBox productInfo;
        private Button buttonRegister;
        private Button buttonCopy;
        private Button buttonClose;
        private SmoothLabel labelCategory;

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            productInfo = new System.Windows.Forms.RichTextBox();
            buttonRegister = new System.Windows.Forms.Button();
            buttonCopy = new System.Windows.Forms.Button();
            buttonClose = new System.Windows.Forms.Button();
            labelCategory = new SmoothLabel();
            this.SuspendLayout();
            // 
            // productInfo
            // 
            resources.ApplyResources(this.productInfo, "productInfo");
            this.productInfo.BackColor = System.Drawing.SystemColors.Window;
            this.productInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.productInfo.Name = "productInfo";
            this.productInfo.ReadOnly = true;
            // 
            // buttonRegister
            //
            resources.ApplyResources(this.buttonRegister, "buttonRegister");
            this.buttonRegister.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonRegister.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.buttonRegister.Name = "buttonRegister";
            this.buttonRegister.UseVisualStyleBackColor = false;
            this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
            // 
            // buttonCopy
            // 
            resources.ApplyResources(this.buttonCopy, "buttonCopy");
            this.buttonCopy.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonCopy.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.UseVisualStyleBackColor = false;
            this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = false;
            // 
            // labelCategory
            // 
            resources.ApplyResources(this.labelCategory, "labelCategory");
            this.labelCategory.BackColor = System.Drawing.Color.Transparent;
            this.labelCategory.ForeColor = System.Drawing.Color.White;
            this.labelCategory.Name = "labelCategory";
            // 
            // AboutForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.WindowText;
            this.ControlBox = false;
            this.Controls.Add(this.labelCategory);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonCopy);
            this.Controls.Add(this.buttonRegister);
            this.Controls.Add(this.productInfo);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AboutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TransparencyKey = System.Drawing.Color.FromArgb(255, 242, 0);
            this.AcceptButton = buttonClose;
            this.CancelButton = buttonClose;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
