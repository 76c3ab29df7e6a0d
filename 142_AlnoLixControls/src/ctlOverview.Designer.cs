namespace AlnoLix.Controls
{
    partial class ctlOverview
    {
        /// <summary>

        /// Required designer variable.

        /// </summary>

        private System.Windows.Forms.Panel parent;

        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>

        /// Component initialization.

        /// </summary>

        private void InitializeComponent()

        {
            this.parent = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // parent
            // 
            this.parent.AutoScroll = true;
            this.parent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.parent.Location = new System.Drawing.Point(0, 0);
            this.parent.Name = "parent";
            this.parent.Size = new System.Drawing.Size(592, 488);
            this.parent.TabIndex = 0;
            // 
            // PermissionOverview
            // 
            this.Controls.Add(this.parent);
            this.Name = "PermissionOverview";
            this.Size = new System.Drawing.Size(592, 488);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
