namespace Dorveren.CompanyOn.ADFSConfigurationTool
{
    partial class FrmADFSExistingConfigs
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmADFSExistingConfigs));
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.gbxBottom = new System.Windows.Forms.GroupBox();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.gbxLeft = new System.Windows.Forms.GroupBox();
            this.trvADFSData = new System.Windows.Forms.TreeView();
            this.ctxMenuForTokenIssuer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.NewTokenIssuerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteTokenIssuerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NewEndPointMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteSelectedEndPointMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RefreshMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addToEndPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.splBetweenLeftAndRight = new System.Windows.Forms.Splitter();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.gbxRight = new System.Windows.Forms.GroupBox();
            this.dgvProperties = new System.Windows.Forms.DataGridView();
            this.pnlBottom.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.gbxLeft.SuspendLayout();
            this.ctxMenuForTokenIssuer.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.gbxRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.gbxBottom);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 575);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(984, 37);
            this.pnlBottom.TabIndex = 0;
            // 
            // gbxBottom
            // 
            this.gbxBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxBottom.Location = new System.Drawing.Point(0, 0);
            this.gbxBottom.Name = "gbxBottom";
            this.gbxBottom.Size = new System.Drawing.Size(984, 37);
            this.gbxBottom.TabIndex = 0;
            this.gbxBottom.TabStop = false;
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.gbxLeft);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(484, 575);
            this.pnlLeft.TabIndex = 1;
            // 
            // gbxLeft
            // 
            this.gbxLeft.Controls.Add(this.trvADFSData);
            this.gbxLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxLeft.Location = new System.Drawing.Point(0, 0);
            this.gbxLeft.Name = "gbxLeft";
            this.gbxLeft.Size = new System.Drawing.Size(484, 575);
            this.gbxLeft.TabIndex = 0;
            this.gbxLeft.TabStop = false;
            this.gbxLeft.Text = "Existing Configuration";
            // 
            // trvADFSData
            // 
            this.trvADFSData.ContextMenuStrip = this.ctxMenuForTokenIssuer;
            this.trvADFSData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvADFSData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trvADFSData.HideSelection = false;
            this.trvADFSData.Location = new System.Drawing.Point(3, 16);
            this.trvADFSData.Name = "trvADFSData";
            this.trvADFSData.Size = new System.Drawing.Size(478, 556);
            this.trvADFSData.TabIndex = 0;
            this.trvADFSData.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TrvADFSData_AfterSelect);
            this.trvADFSData.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TrvADFSData_MouseUp);
            // 
            // ctxMenuForTokenIssuer
            // 
            this.ctxMenuForTokenIssuer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewTokenIssuerMenuItem,
            this.DeleteTokenIssuerMenuItem,
            this.NewEndPointMenuItem,
            this.DeleteSelectedEndPointMenuItem,
            this.RefreshMenuItem1,
            this.addToEndPoint});
            this.ctxMenuForTokenIssuer.Name = "ctxMenuForTokenIssuer";
            this.ctxMenuForTokenIssuer.Size = new System.Drawing.Size(215, 158);
            // 
            // NewTokenIssuerMenuItem
            // 
            this.NewTokenIssuerMenuItem.Name = "NewTokenIssuerMenuItem";
            this.NewTokenIssuerMenuItem.Size = new System.Drawing.Size(214, 22);
            this.NewTokenIssuerMenuItem.Text = "Add New Token Issuer";
            this.NewTokenIssuerMenuItem.Click += new System.EventHandler(this.NewTokenIssuerMenuItem_Click);
            // 
            // DeleteTokenIssuerMenuItem
            // 
            this.DeleteTokenIssuerMenuItem.Name = "DeleteTokenIssuerMenuItem";
            this.DeleteTokenIssuerMenuItem.Size = new System.Drawing.Size(214, 22);
            this.DeleteTokenIssuerMenuItem.Text = "Delete Selected Token Issuer";
            this.DeleteTokenIssuerMenuItem.Click += new System.EventHandler(this.DeleteTokenIssuerMenuItem_Click);
            // 
            // NewEndPointMenuItem
            // 
            this.NewEndPointMenuItem.Name = "NewEndPointMenuItem";
            this.NewEndPointMenuItem.Size = new System.Drawing.Size(214, 22);
            this.NewEndPointMenuItem.Text = "Add New End Point";
            this.NewEndPointMenuItem.Click += new System.EventHandler(this.NewEndPointMenuItem_Click);
            // 
            // DeleteSelectedEndPointMenuItem
            // 
            this.DeleteSelectedEndPointMenuItem.Name = "DeleteSelectedEndPointMenuItem";
            this.DeleteSelectedEndPointMenuItem.Size = new System.Drawing.Size(214, 22);
            this.DeleteSelectedEndPointMenuItem.Text = "Delete Selected End Point";
            this.DeleteSelectedEndPointMenuItem.Click += new System.EventHandler(this.DeleteSelectedEndPointMenuItem_Click);
            // 
            // RefreshMenuItem1
            // 
            this.RefreshMenuItem1.Name = "RefreshMenuItem1";
            this.RefreshMenuItem1.Size = new System.Drawing.Size(214, 22);
            this.RefreshMenuItem1.Text = "Refresh";
            this.RefreshMenuItem1.Click += new System.EventHandler(this.RefreshMenuItem1_Click);
            // 
            // addToEndPoint
            // 
            this.addToEndPoint.Name = "addToEndPoint";
            this.addToEndPoint.Size = new System.Drawing.Size(214, 22);
            this.addToEndPoint.Text = "Add To End Point";
            this.addToEndPoint.Click += new System.EventHandler(this.AddToEndPoint_Click);
            // 
            // splBetweenLeftAndRight
            // 
            this.splBetweenLeftAndRight.Location = new System.Drawing.Point(484, 0);
            this.splBetweenLeftAndRight.Name = "splBetweenLeftAndRight";
            this.splBetweenLeftAndRight.Size = new System.Drawing.Size(3, 575);
            this.splBetweenLeftAndRight.TabIndex = 2;
            this.splBetweenLeftAndRight.TabStop = false;
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(this.gbxRight);
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRight.Location = new System.Drawing.Point(487, 0);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(497, 575);
            this.pnlRight.TabIndex = 3;
            // 
            // gbxRight
            // 
            this.gbxRight.Controls.Add(this.dgvProperties);
            this.gbxRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxRight.Location = new System.Drawing.Point(0, 0);
            this.gbxRight.Name = "gbxRight";
            this.gbxRight.Size = new System.Drawing.Size(497, 575);
            this.gbxRight.TabIndex = 0;
            this.gbxRight.TabStop = false;
            this.gbxRight.Text = "Properties";
            // 
            // dgvProperties
            // 
            this.dgvProperties.AllowUserToAddRows = false;
            this.dgvProperties.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dgvProperties.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvProperties.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvProperties.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvProperties.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvProperties.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvProperties.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvProperties.Location = new System.Drawing.Point(3, 16);
            this.dgvProperties.Name = "dgvProperties";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvProperties.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvProperties.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvProperties.Size = new System.Drawing.Size(491, 556);
            this.dgvProperties.TabIndex = 0;
            // 
            // FrmADFSExistingConfigs
            // 

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 612);
            this.Controls.Add(this.pnlRight);
            this.Controls.Add(this.splBetweenLeftAndRight);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.pnlBottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmADFSExistingConfigs";
            this.ShowInTaskbar = false;
            this.Text = "ADFS Existing Configurations";
            this.Load += new System.EventHandler(this.FrmADFSExistingConfigs_Load);
            this.pnlBottom.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.gbxLeft.ResumeLayout(false);
            this.ctxMenuForTokenIssuer.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            this.gbxRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvProperties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.GroupBox gbxBottom;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.GroupBox gbxLeft;
        private System.Windows.Forms.TreeView trvADFSData;
        private System.Windows.Forms.Splitter splBetweenLeftAndRight;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.GroupBox gbxRight;
        private System.Windows.Forms.DataGridView dgvProperties;
        private System.Windows.Forms.ContextMenuStrip ctxMenuForTokenIssuer;
        private System.Windows.Forms.ToolStripMenuItem NewTokenIssuerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteTokenIssuerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem NewEndPointMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteSelectedEndPointMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RefreshMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addToEndPoint;
    }
}
