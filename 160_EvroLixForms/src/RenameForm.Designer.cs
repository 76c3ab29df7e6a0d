namespace EvroLix.Forms
{
    partial class RenameForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenameForm));
            this.txUniqueName = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbUniqueName = new System.Windows.Forms.TextBox();
            this.tbId = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.textsEditor = new EltaNor.Controls.TextsEditor();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txUniqueName
            // 
            resources.ApplyResources(this.txUniqueName, "txUniqueName");
            this.txUniqueName.Name = "txUniqueName";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbUniqueName
            // 
            resources.ApplyResources(this.tbUniqueName, "tbUniqueName");
            this.tbUniqueName.Name = "tbUniqueName";
            this.tbUniqueName.TextChanged += new System.EventHandler(this.OnUniqueNameChanged);
            // 
            // tbId
            // 
            resources.ApplyResources(this.tbId, "tbId");
            this.tbId.Name = "tbId";
            this.tbId.ReadOnly = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label4);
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
            // textsEditor
            // 
            resources.ApplyResources(this.textsEditor, "textsEditor");
            this.textsEditor.ApplicationContext = null;
            this.textsEditor.BackColor = System.Drawing.SystemColors.Control;
            this.textsEditor.CommonSubSystem = null;
            this.textsEditor.FullModeOnly = false;
            this.textsEditor.Name = "textsEditor";
            // 
            // RenameForm
            // 
            this.AcceptButton = this.bOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tbId);
            this.Controls.Add(this.tbUniqueName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txUniqueName);
            this.Controls.Add(this.textsEditor);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenameForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private EltaNor.Controls.TextsEditor textsEditor;
        private System.Windows.Forms.Label txUniqueName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbUniqueName;
        private System.Windows.Forms.TextBox tbId;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bCancel;
    }
}
