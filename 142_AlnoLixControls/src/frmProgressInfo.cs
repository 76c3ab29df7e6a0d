/*
 * Small progress window for a long-running task. The caller sets Message and the range, calls
 * PerformStep for each unit of work, and polls Stop to learn whether the cancel button was pressed
 * or the window was closed. Initialize sets the range to 0 to 100 with a step of 1 and localizes
 * the button text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Zusammenfassung für frmProgressInfo.
	/// </summary>
	public class frmProgressInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox gboxSplit;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region private members
		/// <summary>
		/// Set by the cancel button or by closing the window, and never reset, so an instance
		/// reports Stop for the rest of its life.
		/// </summary>
		private bool m_Stop = false;
		#endregion

		#region public contructors
		public frmProgressInfo()
		{
			//
			// Erforderlich für die Unterstützung des Windows Form-Designers
			//
			InitializeComponent();

			Initialize();
		}
		#endregion

		#region dispose: public, protected
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region public properties
		public int Minimum
		{
			get {return this.progressBar.Minimum;}
			set {this.progressBar.Minimum = value;}
		}

		public int Maximum
		{
			get {return this.progressBar.Maximum;}
			set {this.progressBar.Maximum = value;}
		}

		public int Step
		{
			get {return this.progressBar.Step;}
			set {this.progressBar.Step = value;}
		}
		public bool Stop
		{
			get {return this.m_Stop;}
		}

		public string Message
		{
			get {return lblDescription.Text;}
			set {lblDescription.Text = value;}
		}
		#endregion

		#region private operations
		private void Initialize()
		{
			btnCancel.Text = Resource.StringResource.Singleton.GetString("Btn_Abort");
			this.progressBar.Minimum = 0;
			this.progressBar.Maximum = 100;
			this.progressBar.Step = 1;
		}
		#endregion

		#region public Methods
		public void PerformStep()
		{
			progressBar.PerformStep();
			// Update forces an immediate repaint, so the bar is drawn even when the calling code
			// does not return to the message loop between steps.
			this.Update();
		}
		#endregion

		#region event handling
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			m_Stop = true;
		}

		private void frmProgressInfo_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing counts as cancelling, so a caller that polls Stop ends its work once the
			// window goes away.
			m_Stop = true;
		}
		#endregion

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProgressInfo));
			this.lblDescription = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gboxSplit = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.Name = "lblDescription";
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// gboxSplit
			// 
			resources.ApplyResources(this.gboxSplit, "gboxSplit");
			this.gboxSplit.Name = "gboxSplit";
			this.gboxSplit.TabStop = false;
			// 
			// frmProgressInfo
			// 
			this.AcceptButton = this.btnCancel;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.gboxSplit);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.lblDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmProgressInfo";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmProgressInfo_Closing);
			this.ResumeLayout(false);

		}
		#endregion //Windows Form-Designer generated code
	}
}
