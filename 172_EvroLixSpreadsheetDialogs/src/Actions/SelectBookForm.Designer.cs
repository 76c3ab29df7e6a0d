namespace EvroLix.SpreadsheetDialogs.Actions
{
	public partial class SelectBookForm
	{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectBookForm));
			this.bookBrowser = new EltaNor.Controls.BookBrowser();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.radioShowDlg = new System.Windows.Forms.RadioButton();
			this.radioBook = new System.Windows.Forms.RadioButton();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// bookBrowser
			// 
			resources.ApplyResources(this.bookBrowser, "bookBrowser");
			this.bookBrowser.Name = "bookBrowser";
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// radioShowDlg
			// 
			resources.ApplyResources(this.radioShowDlg, "radioShowDlg");
			this.radioShowDlg.Name = "radioShowDlg";
			this.radioShowDlg.UseVisualStyleBackColor = true;
			this.radioShowDlg.CheckedChanged += new System.EventHandler(this.radioShowDlg_CheckedChanged);
			// 
			// radioBook
			// 
			resources.ApplyResources(this.radioBook, "radioBook");
			this.radioBook.Checked = true;
			this.radioBook.Name = "radioBook";
			this.radioBook.TabStop = true;
			this.radioBook.UseVisualStyleBackColor = true;
			this.radioBook.CheckedChanged += new System.EventHandler(this.radioFolder_CheckedChanged);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// SelectBookForm
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.bookBrowser);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.radioShowDlg);
			this.Controls.Add(this.radioBook);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectBookForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.ComponentModel.IContainer components;
		private EltaNor.Controls.BookBrowser bookBrowser;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.RadioButton radioShowDlg;
		private System.Windows.Forms.RadioButton radioBook;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label label1;
	}
}
