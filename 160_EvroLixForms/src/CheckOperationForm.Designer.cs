namespace EvroLix.Forms
{
    partial class CheckOperationForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckOperationForm));
            this.checkRecursive = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.checkCheckOut = new System.Windows.Forms.CheckBox();
            this.checkNotNextTime = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.labelAddComment = new System.Windows.Forms.Label();
            this.errorProvCommentTooLong = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvCommentTooLong)).BeginInit();
            this.SuspendLayout();
            // 
            // checkRecursive
            // 
            resources.ApplyResources(this.checkRecursive, "checkRecursive");
            this.checkRecursive.Name = "checkRecursive";
            this.checkRecursive.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // checkCheckOut
            // 
            resources.ApplyResources(this.checkCheckOut, "checkCheckOut");
            this.checkCheckOut.Name = "checkCheckOut";
            this.checkCheckOut.UseVisualStyleBackColor = true;
            // 
            // checkNotNextTime
            // 
            resources.ApplyResources(this.checkNotNextTime, "checkNotNextTime");
            this.checkNotNextTime.Name = "checkNotNextTime";
            this.checkNotNextTime.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBoxComment
            // 
            this.errorProvCommentTooLong.SetIconAlignment(this.textBoxComment, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxComment.IconAlignment"))));
            resources.ApplyResources(this.textBoxComment, "textBoxComment");
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.TextChanged += new System.EventHandler(this.textBoxComment_TextChanged);
            // 
            // labelAddComment
            // 
            resources.ApplyResources(this.labelAddComment, "labelAddComment");
            this.labelAddComment.Name = "labelAddComment";
            // 
            // errorProvCommentTooLong
            // 
            this.errorProvCommentTooLong.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errorProvCommentTooLong.ContainerControl = this;
            // 
            // CheckOperationForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelAddComment);
            this.Controls.Add(this.textBoxComment);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.checkNotNextTime);
            this.Controls.Add(this.checkCheckOut);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkRecursive);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckOperationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.errorProvCommentTooLong)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkRecursive;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.CheckBox checkCheckOut;
        private System.Windows.Forms.CheckBox checkNotNextTime;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxComment;
        private System.Windows.Forms.Label labelAddComment;
        private System.Windows.Forms.ErrorProvider errorProvCommentTooLong;
    }
}
