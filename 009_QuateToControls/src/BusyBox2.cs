/*
 * Shows a topmost dialog with a read-only message above a BusyBar that starts animating in the
 * constructor. The two-argument constructor hides the Stop button and the separator. The
 * three-argument one shows them and subscribes a handler that a button click invokes. Each
 * constructor sets the client height, builds the bar and then places the controls, and every later
 * Resize repeats the placement that the button's visibility selects.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuateTo.Controls
{
	/// <summary>
	/// Summary description for BusyBox.
	/// </summary>
	public class BusyBox2 : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imgList_32_32;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RichTextBox rtxtMessage;
        private System.Windows.Forms.GroupBox gboxSplit;
        private System.Windows.Forms.Panel pnlBusyBar;
		
		private event BusyTerminatedHandler m_eventTerminated;
		private BusyBar m_refBusyBarControl;

		public BusyBox2(string title, string message)
		{
			InitializeComponent();

			InitializeWithoutInterruption(title, message);

			ResizeNoCancel();

			m_refBusyBarControl.Start();
		}

		public BusyBox2(string title, string message, BusyTerminatedHandler progressTerminatedHandler)
		{
			InitializeComponent();

			InitializeWithInterruption(title, message, progressTerminatedHandler);

			ResizeWithCancel();

			m_refBusyBarControl.Start();
		}

		private void InitializeWithoutInterruption(string title, string message)
		{
			// Only an exact empty string is replaced by a space; any other title, including null,
			// is assigned as given.
			Text                  = (title     == string.Empty) ? " " : title;
			rtxtMessage.Text      = message;
			btnCancel.Visible     = false;
			gboxSplit.Visible     = false;

			// Height is the message plus the bar panel plus three 8-pixel gaps, e.g. 40 + 20 + 24
			// = 84; ResizeNoCancel then recomputes the message height from this client height.
			ClientSize = new Size(ClientSize.Width, (8 + rtxtMessage.Height +
                                                     8 + pnlBusyBar.Height +
                                                     8));
			
			InitializeBusyBarControl();
		}

		private void InitializeWithInterruption(string title, string message, BusyTerminatedHandler progressTerminatedHandler)
		{
			Text                  = (title     == string.Empty) ? " " : title;
			rtxtMessage.Text      = message;
			btnCancel.Visible     = true;
			gboxSplit.Visible     = true;

			// Adds 41 pixels of gaps and margins to the three control heights; ResizeWithCancel
			// then derives the message height from the resulting client height.
			ClientSize = new Size(ClientSize.Width, (rtxtMessage.Height +
                                                     pnlBusyBar.Height +
                                                     32 +
                                                     btnCancel.Height +
                                                     9));

			btnCancel.Text = QuateTo.Controls.Strings.Stop;

			m_eventTerminated += progressTerminatedHandler;

			InitializeBusyBarControl();
		}

		/// <summary>
		/// With PercentageChange off, Change 2 and Tick 30 advance the bar 2 pixels every 30 ms;
		/// filling pnlBusyBar makes the bar's width follow the panel width set by the resize
		/// methods.
		/// </summary>
		private void InitializeBusyBarControl()
		{
			m_refBusyBarControl                = new BusyBar();
			m_refBusyBarControl.Dock           = DockStyle.Fill;
			m_refBusyBarControl.PercentageChange = false;
			m_refBusyBarControl.Change           = 2;
			m_refBusyBarControl.BusyBarStyle   = BusyBarStyle.Solid;
			m_refBusyBarControl.Tick           = 30;

			pnlBusyBar.Controls.Add(m_refBusyBarControl);
		}

		private void BusyInterrupted()
		{
			// The no-cancel constructor never subscribes, so the event can be null.
			if(m_eventTerminated!=null) 
			{
				EventArgs e = new EventArgs();

				m_eventTerminated(this, e);
			}
		}

		private void ResizeHandler()
		{
			if(btnCancel.Visible)
			{
				ResizeWithCancel();
			}
			else
			{
				ResizeNoCancel();
			}
		}

		private void ResizeNoCancel()
		{
			// The panel keeps 8-pixel side margins and sits 9 pixels above the bottom, and the
			// message fills the space from 8 down to the panel top. A 300×100 client with a
			// 20-pixel panel gives panel top 71, width 284 and message height 63.
			pnlBusyBar.Left               = 8;
			pnlBusyBar.Width              = ClientSize.Width - 16;
			pnlBusyBar.Top                = ClientSize.Height - 9 - pnlBusyBar.Height;

			rtxtMessage.Left              = 8;
			rtxtMessage.Top               = 8;
			rtxtMessage.Width             = pnlBusyBar.Width;
			rtxtMessage.Height            = pnlBusyBar.Top - 8;
		}

		private void ResizeWithCancel()
		{
			// Placement runs bottom-up: the button sits 7 pixels from the right and 9 from the
			// bottom, the separator 8 above it, and the panel 8 above that.
			btnCancel.Left                = ClientSize.Width - 7 - btnCancel.Width;
			btnCancel.Top                 = ClientSize.Height - 9 - btnCancel.Height;

			gboxSplit.Left                = -8;
			gboxSplit.Width               = Width + 8;
			gboxSplit.Top                 = btnCancel.Top - 8;

			pnlBusyBar.Top                = gboxSplit.Top - 8 - pnlBusyBar.Height;
			pnlBusyBar.Left               = 8;
			pnlBusyBar.Width              = ClientSize.Width - 16;

			rtxtMessage.Left              = pnlBusyBar.Left;
			rtxtMessage.Top               = 8;
			rtxtMessage.Width             = pnlBusyBar.Width;
			rtxtMessage.Height            = pnlBusyBar.Top - 8;
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BusyBox2));
            this.gboxSplit = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.rtxtMessage = new System.Windows.Forms.RichTextBox();
            this.imgList_32_32 = new System.Windows.Forms.ImageList(this.components);
            this.pnlBusyBar = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // gboxSplit
            // 
            resources.ApplyResources(this.gboxSplit, "gboxSplit");
            this.gboxSplit.Name = "gboxSplit";
            this.gboxSplit.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // rtxtMessage
            // 
            this.rtxtMessage.AutoWordSelection = true;
            this.rtxtMessage.BackColor = System.Drawing.SystemColors.Control;
            this.rtxtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.rtxtMessage, "rtxtMessage");
            this.rtxtMessage.Name = "rtxtMessage";
            this.rtxtMessage.ReadOnly = true;
            this.rtxtMessage.TabStop = false;
            // 
            // imgList_32_32
            // 
            this.imgList_32_32.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imgList_32_32, "imgList_32_32");
            this.imgList_32_32.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // pnlBusyBar
            // 
            resources.ApplyResources(this.pnlBusyBar, "pnlBusyBar");
            this.pnlBusyBar.Name = "pnlBusyBar";
            // 
            // BusyBox2
            // 
            this.AcceptButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.rtxtMessage);
            this.Controls.Add(this.pnlBusyBar);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gboxSplit);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BusyBox2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.BusyBox_Deactivate);
            this.Load += new System.EventHandler(this.BusyBox2_Load);
            this.Resize += new System.EventHandler(this.BusyBox_Resize);
            this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// The two assignments leave the size unchanged, but each one raises Resize, so the layout
		/// runs again once the form is loaded.
		/// </summary>
		private void BusyBox2_Load(object sender, System.EventArgs e)
		{
		/*
		 * By resizing the form slightly, we enable it to update, 
		 * but the form stays same size because we resize to the
		 * same size we were.
		 */
			Size = new Size(Width + 1, Height + 1);
			Size = new Size(Width - 1, Height - 1);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			BusyInterrupted();
		}

		private void BusyBox_Resize(object sender, System.EventArgs e)
		{
			ResizeHandler();
		}

		/// <summary>
		/// Together with TopMost, this keeps the box in front and active while it is open.
		/// </summary>
		private void BusyBox_Deactivate(object sender, System.EventArgs e)
		{
			Activate();
		}
	}
}
