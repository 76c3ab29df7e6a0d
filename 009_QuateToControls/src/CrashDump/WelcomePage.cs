/*
 * First page of the crash dump wizard, with its layout and text loaded from resources. The wizard
 * passes its CrashDumpSetting to Initialize, which keeps it as the page's Result and puts the
 * program name into the description label. The page is always valid, is never the last page and
 * leads to the Describing page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuateTo.Tools;
using QuateTo.Controls;

namespace QuateTo.Controls.CrashDump
{
	/// <summary>
	/// The first page of the crash dump wizard, welcoming the user and naming the program
	/// that the report is about.
	/// </summary>
	public class WelcomePage : System.Windows.Forms.UserControl, IWizardPage
	{
		private System.Windows.Forms.Label lblActionDescription;
		private System.Windows.Forms.Label lblAction;
		private System.Windows.Forms.Panel pnlAction;
		private System.Windows.Forms.Label lblOne;
		private System.Windows.Forms.Label lblTwo;
		private System.Windows.Forms.Label lblThree;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Null until IWizardPage.Initialize runs, so Result returns null before then.
		/// </summary>
		private CrashDumpSetting m_Result;

		/// <summary>
		/// Instantiates the wizard page.
		/// </summary>
		public WelcomePage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WelcomePage));
			this.lblActionDescription = new System.Windows.Forms.Label();
			this.lblAction = new System.Windows.Forms.Label();
			this.pnlAction = new System.Windows.Forms.Panel();
			this.lblOne = new System.Windows.Forms.Label();
			this.lblTwo = new System.Windows.Forms.Label();
			this.lblThree = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblActionDescription
			// 
			this.lblActionDescription.AccessibleDescription = resources.GetString("lblActionDescription.AccessibleDescription");
			this.lblActionDescription.AccessibleName = resources.GetString("lblActionDescription.AccessibleName");
			this.lblActionDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblActionDescription.Anchor")));
			this.lblActionDescription.AutoSize = ((bool)(resources.GetObject("lblActionDescription.AutoSize")));
			this.lblActionDescription.BackColor = System.Drawing.Color.White;
			this.lblActionDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblActionDescription.Dock")));
			this.lblActionDescription.Enabled = ((bool)(resources.GetObject("lblActionDescription.Enabled")));
			this.lblActionDescription.Font = ((System.Drawing.Font)(resources.GetObject("lblActionDescription.Font")));
			this.lblActionDescription.Image = ((System.Drawing.Image)(resources.GetObject("lblActionDescription.Image")));
			this.lblActionDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblActionDescription.ImageAlign")));
			this.lblActionDescription.ImageIndex = ((int)(resources.GetObject("lblActionDescription.ImageIndex")));
			this.lblActionDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblActionDescription.ImeMode")));
			this.lblActionDescription.Location = ((System.Drawing.Point)(resources.GetObject("lblActionDescription.Location")));
			this.lblActionDescription.Name = "lblActionDescription";
			this.lblActionDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblActionDescription.RightToLeft")));
			this.lblActionDescription.Size = ((System.Drawing.Size)(resources.GetObject("lblActionDescription.Size")));
			this.lblActionDescription.TabIndex = ((int)(resources.GetObject("lblActionDescription.TabIndex")));
			this.lblActionDescription.Text = resources.GetString("lblActionDescription.Text");
			this.lblActionDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblActionDescription.TextAlign")));
			this.lblActionDescription.Visible = ((bool)(resources.GetObject("lblActionDescription.Visible")));
			// 
			// lblAction
			// 
			this.lblAction.AccessibleDescription = resources.GetString("lblAction.AccessibleDescription");
			this.lblAction.AccessibleName = resources.GetString("lblAction.AccessibleName");
			this.lblAction.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblAction.Anchor")));
			this.lblAction.AutoSize = ((bool)(resources.GetObject("lblAction.AutoSize")));
			this.lblAction.BackColor = System.Drawing.Color.White;
			this.lblAction.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblAction.Dock")));
			this.lblAction.Enabled = ((bool)(resources.GetObject("lblAction.Enabled")));
			this.lblAction.Font = ((System.Drawing.Font)(resources.GetObject("lblAction.Font")));
			this.lblAction.Image = ((System.Drawing.Image)(resources.GetObject("lblAction.Image")));
			this.lblAction.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAction.ImageAlign")));
			this.lblAction.ImageIndex = ((int)(resources.GetObject("lblAction.ImageIndex")));
			this.lblAction.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblAction.ImeMode")));
			this.lblAction.Location = ((System.Drawing.Point)(resources.GetObject("lblAction.Location")));
			this.lblAction.Name = "lblAction";
			this.lblAction.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblAction.RightToLeft")));
			this.lblAction.Size = ((System.Drawing.Size)(resources.GetObject("lblAction.Size")));
			this.lblAction.TabIndex = ((int)(resources.GetObject("lblAction.TabIndex")));
			this.lblAction.Text = resources.GetString("lblAction.Text");
			this.lblAction.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAction.TextAlign")));
			this.lblAction.Visible = ((bool)(resources.GetObject("lblAction.Visible")));
			// 
			// pnlAction
			// 
			this.pnlAction.AccessibleDescription = resources.GetString("pnlAction.AccessibleDescription");
			this.pnlAction.AccessibleName = resources.GetString("pnlAction.AccessibleName");
			this.pnlAction.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlAction.Anchor")));
			this.pnlAction.AutoScroll = ((bool)(resources.GetObject("pnlAction.AutoScroll")));
			this.pnlAction.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlAction.AutoScrollMargin")));
			this.pnlAction.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlAction.AutoScrollMinSize")));
			this.pnlAction.BackColor = System.Drawing.Color.White;
			this.pnlAction.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlAction.BackgroundImage")));
			this.pnlAction.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlAction.Dock")));
			this.pnlAction.Enabled = ((bool)(resources.GetObject("pnlAction.Enabled")));
			this.pnlAction.Font = ((System.Drawing.Font)(resources.GetObject("pnlAction.Font")));
			this.pnlAction.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlAction.ImeMode")));
			this.pnlAction.Location = ((System.Drawing.Point)(resources.GetObject("pnlAction.Location")));
			this.pnlAction.Name = "pnlAction";
			this.pnlAction.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlAction.RightToLeft")));
			this.pnlAction.Size = ((System.Drawing.Size)(resources.GetObject("pnlAction.Size")));
			this.pnlAction.TabIndex = ((int)(resources.GetObject("pnlAction.TabIndex")));
			this.pnlAction.Text = resources.GetString("pnlAction.Text");
			this.pnlAction.Visible = ((bool)(resources.GetObject("pnlAction.Visible")));
			// 
			// lblOne
			// 
			this.lblOne.AccessibleDescription = resources.GetString("lblOne.AccessibleDescription");
			this.lblOne.AccessibleName = resources.GetString("lblOne.AccessibleName");
			this.lblOne.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblOne.Anchor")));
			this.lblOne.AutoSize = ((bool)(resources.GetObject("lblOne.AutoSize")));
			this.lblOne.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblOne.Dock")));
			this.lblOne.Enabled = ((bool)(resources.GetObject("lblOne.Enabled")));
			this.lblOne.Font = ((System.Drawing.Font)(resources.GetObject("lblOne.Font")));
			this.lblOne.Image = ((System.Drawing.Image)(resources.GetObject("lblOne.Image")));
			this.lblOne.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblOne.ImageAlign")));
			this.lblOne.ImageIndex = ((int)(resources.GetObject("lblOne.ImageIndex")));
			this.lblOne.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblOne.ImeMode")));
			this.lblOne.Location = ((System.Drawing.Point)(resources.GetObject("lblOne.Location")));
			this.lblOne.Name = "lblOne";
			this.lblOne.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblOne.RightToLeft")));
			this.lblOne.Size = ((System.Drawing.Size)(resources.GetObject("lblOne.Size")));
			this.lblOne.TabIndex = ((int)(resources.GetObject("lblOne.TabIndex")));
			this.lblOne.Text = resources.GetString("lblOne.Text");
			this.lblOne.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblOne.TextAlign")));
			this.lblOne.Visible = ((bool)(resources.GetObject("lblOne.Visible")));
			// 
			// lblTwo
			// 
			this.lblTwo.AccessibleDescription = resources.GetString("lblTwo.AccessibleDescription");
			this.lblTwo.AccessibleName = resources.GetString("lblTwo.AccessibleName");
			this.lblTwo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTwo.Anchor")));
			this.lblTwo.AutoSize = ((bool)(resources.GetObject("lblTwo.AutoSize")));
			this.lblTwo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTwo.Dock")));
			this.lblTwo.Enabled = ((bool)(resources.GetObject("lblTwo.Enabled")));
			this.lblTwo.Font = ((System.Drawing.Font)(resources.GetObject("lblTwo.Font")));
			this.lblTwo.Image = ((System.Drawing.Image)(resources.GetObject("lblTwo.Image")));
			this.lblTwo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTwo.ImageAlign")));
			this.lblTwo.ImageIndex = ((int)(resources.GetObject("lblTwo.ImageIndex")));
			this.lblTwo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTwo.ImeMode")));
			this.lblTwo.Location = ((System.Drawing.Point)(resources.GetObject("lblTwo.Location")));
			this.lblTwo.Name = "lblTwo";
			this.lblTwo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTwo.RightToLeft")));
			this.lblTwo.Size = ((System.Drawing.Size)(resources.GetObject("lblTwo.Size")));
			this.lblTwo.TabIndex = ((int)(resources.GetObject("lblTwo.TabIndex")));
			this.lblTwo.Text = resources.GetString("lblTwo.Text");
			this.lblTwo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTwo.TextAlign")));
			this.lblTwo.Visible = ((bool)(resources.GetObject("lblTwo.Visible")));
			// 
			// lblThree
			// 
			this.lblThree.AccessibleDescription = resources.GetString("lblThree.AccessibleDescription");
			this.lblThree.AccessibleName = resources.GetString("lblThree.AccessibleName");
			this.lblThree.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblThree.Anchor")));
			this.lblThree.AutoSize = ((bool)(resources.GetObject("lblThree.AutoSize")));
			this.lblThree.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblThree.Dock")));
			this.lblThree.Enabled = ((bool)(resources.GetObject("lblThree.Enabled")));
			this.lblThree.Font = ((System.Drawing.Font)(resources.GetObject("lblThree.Font")));
			this.lblThree.Image = ((System.Drawing.Image)(resources.GetObject("lblThree.Image")));
			this.lblThree.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblThree.ImageAlign")));
			this.lblThree.ImageIndex = ((int)(resources.GetObject("lblThree.ImageIndex")));
			this.lblThree.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblThree.ImeMode")));
			this.lblThree.Location = ((System.Drawing.Point)(resources.GetObject("lblThree.Location")));
			this.lblThree.Name = "lblThree";
			this.lblThree.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblThree.RightToLeft")));
			this.lblThree.Size = ((System.Drawing.Size)(resources.GetObject("lblThree.Size")));
			this.lblThree.TabIndex = ((int)(resources.GetObject("lblThree.TabIndex")));
			this.lblThree.Text = resources.GetString("lblThree.Text");
			this.lblThree.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblThree.TextAlign")));
			this.lblThree.Visible = ((bool)(resources.GetObject("lblThree.Visible")));
			// 
			// WelcomePage
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lblThree);
			this.Controls.Add(this.lblTwo);
			this.Controls.Add(this.lblOne);
			this.Controls.Add(this.lblActionDescription);
			this.Controls.Add(this.lblAction);
			this.Controls.Add(this.pnlAction);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "WelcomePage";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Whether or not the wizard page contains valid information, indicating whether or not the
		/// wizard is ready to finish.
		/// </summary>
		bool IWizardPage.IsValid
		{
			get
			{
				// No input is collected here, so there is nothing to reject.
				return true;
			}
		}

		/// <summary>
		/// The page that displays right before this one.
		/// </summary>
		WizardPage IWizardPage.PreviousPage
		{
			get
			{
				// Returns its own page, since no page comes before it.
				return WizardPage.Welcome;
			}
		}

		/// <summary>
		/// The page that this page leads to.
		/// </summary>
		WizardPage IWizardPage.NextPage
		{
			get
			{
				return WizardPage.Describing;
			}
		}

		/// <summary>
		/// Value indicating whether or not this page is the last one displayed, so that
		/// it returns the created wizard result. 
		/// </summary>
		bool IWizardPage.IsLastPage
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Initializes this wizard page to display the proper fields.
		/// </summary>
		/// <param name="wizardResult">A <see cref="CrashDumpSetting"/> that is the 
		/// result of the wizard.</param>
		void IWizardPage.Initialize(CrashDumpSetting wizardResult)
		{
			this.m_Result = wizardResult;
			// The label's current text is both the format and the destination: any {0} placeholder
			// becomes ProgramName. Only the first call puts in a name, and later calls reformat
			// the already filled text. A null wizardResult throws here.
			lblActionDescription.Text = String.Format(lblActionDescription.Text, m_Result.ProgramName);
		}

		/// <summary>
		/// The result of the wizard.
		/// </summary>
		CrashDumpSetting IWizardPage.Result
		{
			get
			{
				return this.m_Result;
			}
		}
	}
}
