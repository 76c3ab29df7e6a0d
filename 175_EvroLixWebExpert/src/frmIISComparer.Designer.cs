namespace EvroLix.WebExpert
{
    partial class frmIISComparer
    {
        private System.Windows.Forms.Button btnDump1;
        private System.Windows.Forms.Button btnDump2AndCompare;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.RichTextBox richTextBox2;
        private System.Windows.Forms.RichTextBox richTextBox3;
        private System.Windows.Forms.RichTextBox richTextBox4;
        private System.Windows.Forms.RichTextBox richTextBox5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblComputer;
        private System.Windows.Forms.TextBox txtComputer;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtItem;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            btnDump1 = new System.Windows.Forms.Button();
            btnDump2AndCompare = new System.Windows.Forms.Button();
            richTextBox1 = new System.Windows.Forms.RichTextBox();
            richTextBox2 = new System.Windows.Forms.RichTextBox();
            richTextBox3 = new System.Windows.Forms.RichTextBox();
            richTextBox4 = new System.Windows.Forms.RichTextBox();
            richTextBox5 = new System.Windows.Forms.RichTextBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            lblComputer = new System.Windows.Forms.Label();
            txtComputer = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            txtItem = new System.Windows.Forms.TextBox();
            label5 = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // btnDump1
            // 
            btnDump1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnDump1.Location = new System.Drawing.Point(16, 349);
            btnDump1.Name = "btnDump1";
            btnDump1.Size = new System.Drawing.Size(368, 24);
            btnDump1.TabIndex = 0;
            btnDump1.Text = "btnDump1";
            btnDump1.Click += new System.EventHandler(btnDump1_Click);
            // 
            // btnDump2AndCompare
            // 
            btnDump2AndCompare.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnDump2AndCompare.Location = new System.Drawing.Point(16, 533);
            btnDump2AndCompare.Name = "btnDump2AndCompare";
            btnDump2AndCompare.Size = new System.Drawing.Size(216, 23);
            btnDump2AndCompare.TabIndex = 0;
            btnDump2AndCompare.Text = "btnDump2AndCompare";
            btnDump2AndCompare.Click += new System.EventHandler(btnDump2AndCompare_Click);
            // 
            // richTextBox1
            // 
            richTextBox1.AcceptsTab = true;
            richTextBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            richTextBox1.Location = new System.Drawing.Point(16, 40);
            richTextBox1.Name = "richTextBox1";
            richTextBox1.Size = new System.Drawing.Size(467, 301);
            richTextBox1.TabIndex = 4;
            richTextBox1.Text = "";
            // 
            // richTextBox2
            // 
            richTextBox2.AcceptsTab = true;
            richTextBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            richTextBox2.Location = new System.Drawing.Point(494, 40);
            richTextBox2.Name = "richTextBox2";
            richTextBox2.Size = new System.Drawing.Size(373, 301);
            richTextBox2.TabIndex = 5;
            richTextBox2.Text = "";
            // 
            // richTextBox3
            // 
            richTextBox3.AcceptsTab = true;
            richTextBox3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            richTextBox3.Location = new System.Drawing.Point(16, 405);
            richTextBox3.Name = "richTextBox3";
            richTextBox3.Size = new System.Drawing.Size(240, 120);
            richTextBox3.TabIndex = 6;
            richTextBox3.Text = "";
            // 
            // richTextBox4
            // 
            richTextBox4.AcceptsTab = true;
            richTextBox4.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            richTextBox4.Location = new System.Drawing.Point(325, 405);
            richTextBox4.Name = "richTextBox4";
            richTextBox4.Size = new System.Drawing.Size(232, 120);
            richTextBox4.TabIndex = 7;
            richTextBox4.Text = "";
            // 
            // richTextBox5
            // 
            richTextBox5.AcceptsTab = true;
            richTextBox5.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            richTextBox5.Location = new System.Drawing.Point(627, 405);
            richTextBox5.Name = "richTextBox5";
            richTextBox5.Size = new System.Drawing.Size(240, 120);
            richTextBox5.TabIndex = 8;
            richTextBox5.Text = "";
            richTextBox5.TextChanged += new System.EventHandler(richTextBox5_TextChanged);
            // 
            // label1
            // 
            label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            label1.Location = new System.Drawing.Point(16, 389);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(240, 16);
            label1.TabIndex = 9;
            label1.Text = "Exists in 1 with different value";
            // 
            // label2
            // 
            label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            label2.Location = new System.Drawing.Point(321, 389);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(232, 16);
            label2.TabIndex = 10;
            label2.Text = "New in dump2";
            // 
            // label3
            // 
            label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            label3.Location = new System.Drawing.Point(627, 389);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(240, 16);
            label3.TabIndex = 11;
            label3.Text = "In dump1 but not in dump2 anymore";
            // 
            // lblComputer
            // 
            lblComputer.Location = new System.Drawing.Point(16, 16);
            lblComputer.Name = "lblComputer";
            lblComputer.Size = new System.Drawing.Size(96, 20);
            lblComputer.TabIndex = 12;
            lblComputer.Text = "lblComputer";
            lblComputer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtComputer
            // 
            txtComputer.Location = new System.Drawing.Point(120, 16);
            txtComputer.Name = "txtComputer";
            txtComputer.Size = new System.Drawing.Size(136, 20);
            txtComputer.TabIndex = 13;
            txtComputer.Text = "localhost";
            // 
            // label4
            // 
            label4.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label4.ForeColor = System.Drawing.Color.Red;
            label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            label4.Location = new System.Drawing.Point(355, 525);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(472, 34);
            label4.TabIndex = 14;
            label4.Text = "Please don\'t localize me";
            // 
            // txtItem
            // 
            txtItem.Location = new System.Drawing.Point(384, 16);
            txtItem.Name = "txtItem";
            txtItem.Size = new System.Drawing.Size(483, 20);
            txtItem.TabIndex = 16;
            txtItem.Text = "onVision";
            // 
            // label5
            // 
            label5.Location = new System.Drawing.Point(304, 16);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(72, 20);
            label5.TabIndex = 15;
            label5.Text = "label5";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frmIISComparer
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(883, 570);
            Controls.Add(txtItem);
            Controls.Add(label5);
            Controls.Add(label4);
            Controls.Add(txtComputer);
            Controls.Add(lblComputer);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(richTextBox5);
            Controls.Add(richTextBox4);
            Controls.Add(richTextBox3);
            Controls.Add(richTextBox2);
            Controls.Add(richTextBox1);
            Controls.Add(btnDump2AndCompare);
            Controls.Add(btnDump1);
            Name = "frmIISComparer";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "frmIISComparer";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
