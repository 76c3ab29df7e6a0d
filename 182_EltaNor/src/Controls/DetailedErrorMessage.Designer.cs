namespace EltaNor.Controls {
	partial class DetailedErrorMessage {
		/// <summary> 
		/// Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором компонентов

		/// <summary> 
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent() {
			this.pMessage = new System.Windows.Forms.Panel();
			this.txBottom = new System.Windows.Forms.TextBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.txTop = new System.Windows.Forms.TextBox();
			this.tsMain = new System.Windows.Forms.ToolStrip();
			this.tsbDetails = new System.Windows.Forms.ToolStripButton();
			this.txLine = new System.Windows.Forms.Label();
			this.pMessage.SuspendLayout();
			this.panel2.SuspendLayout();
			this.tsMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pMessage
			// 
			this.pMessage.Controls.Add(this.txBottom);
			this.pMessage.Controls.Add(this.tsMain);
			this.pMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pMessage.Location = new System.Drawing.Point(0, 32);
			this.pMessage.Name = "pMessage";
			this.pMessage.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
			this.pMessage.Size = new System.Drawing.Size(314, 260);
			this.pMessage.TabIndex = 5;
			// 
			// txBottom
			// 
			this.txBottom.BackColor = System.Drawing.SystemColors.Control;
			this.txBottom.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txBottom.Location = new System.Drawing.Point(5, 29);
			this.txBottom.Multiline = true;
			this.txBottom.Name = "txBottom";
			this.txBottom.ReadOnly = true;
			this.txBottom.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txBottom.Size = new System.Drawing.Size(304, 226);
			this.txBottom.TabIndex = 3;
			this.txBottom.Text = "a\r\nb\r\nc";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.txLine);
			this.panel2.Controls.Add(this.txTop);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(5, 5, 5, 3);
			this.panel2.Size = new System.Drawing.Size(314, 32);
			this.panel2.TabIndex = 6;
			// 
			// txTop
			// 
			this.txTop.BackColor = System.Drawing.SystemColors.Control;
			this.txTop.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.txTop.Location = new System.Drawing.Point(5, 5);
			this.txTop.Name = "txTop";
			this.txTop.ReadOnly = true;
			this.txTop.Size = new System.Drawing.Size(304, 13);
			this.txTop.TabIndex = 4;
			this.txTop.Text = "a";
			// 
			// tsMain
			// 
			this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbDetails});
			this.tsMain.Location = new System.Drawing.Point(5, 0);
			this.tsMain.Name = "tsMain";
			this.tsMain.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
			this.tsMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.tsMain.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.tsMain.Size = new System.Drawing.Size(304, 29);
			this.tsMain.TabIndex = 8;
			this.tsMain.Text = "toolStrip1";
			// 
			// tsbDetails
			// 
			this.tsbDetails.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDetails.Name = "tsbDetails";
			this.tsbDetails.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
			this.tsbDetails.Size = new System.Drawing.Size(62, 21);
			this.tsbDetails.Text = "tsbDetails";
			this.tsbDetails.Click += new System.EventHandler(this.OnDetailsClick);
			// 
			// txLine
			// 
			this.txLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.txLine.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.txLine.Location = new System.Drawing.Point(5, 27);
			this.txLine.Name = "txLine";
			this.txLine.Size = new System.Drawing.Size(304, 2);
			this.txLine.TabIndex = 8;
			this.txLine.Text = "txLine";
			// 
			// DetailedErrorMessage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pMessage);
			this.Controls.Add(this.panel2);
			this.Name = "DetailedErrorMessage";
			this.Size = new System.Drawing.Size(314, 292);
			this.pMessage.ResumeLayout(false);
			this.pMessage.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.tsMain.ResumeLayout(false);
			this.tsMain.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel pMessage;
		private System.Windows.Forms.TextBox txBottom;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TextBox txTop;
		private System.Windows.Forms.ToolStrip tsMain;
		private System.Windows.Forms.ToolStripButton tsbDetails;
		private System.Windows.Forms.Label txLine;
	}
}
