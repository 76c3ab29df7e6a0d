/*
 * A tool window that hosts a given control and keeps itself docked beside its owner, matching the
 * owner's top and height on the left or right side. On load it subscribes to the owner's move,
 * resize and closing events and docks. Moves of the owner re-dock a docked window or snap an
 * undocked one that is close. Moving the window itself snaps it within 8 pixels or undocks it.
 * Closing it while the owner is open only hides it and updates the owner's indicator.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using AlnoLix.Global;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Zusammenfassung für frmDockableChild.
	/// </summary>
	public class frmDockableChild : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		private DockableParent m_Parent;
		private System.Windows.Forms.Control m_Control;
		/// <summary>
		/// Set by the owner's Closing handler; until then the window's own close is cancelled and
		/// turned into a hide.
		/// </summary>
		private bool m_ParentClosing;

		enum DockLocation
		{
			Left,
			Right
		};

		private DockLocation	m_DockLocation;
		private bool			m_IsDocked;

		
		public frmDockableChild(DockableParent oParent, System.Windows.Forms.Control oControl, string sCaption)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			m_Parent = oParent;
			m_Control = oControl;

			// As an owned form it stays in front of the parent.
			m_Parent.AddOwnedForm(this);

			this.Text = sCaption;
			this.Width = m_Control.Width;

			this.pnlMain.Controls.Add(this.m_Control);

		}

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

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDockableChild));
			this.pnlMain = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			resources.ApplyResources(this.pnlMain, "pnlMain");
			this.pnlMain.Name = "pnlMain";
			// 
			// frmDockableChild
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDockableChild";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.frmSearchObject_Load);
			this.Move += new System.EventHandler(this.frmSearchObject_Move);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Picks a side first: left when the right side has no room on the primary screen, e.g.
		/// parent Right 1700 plus width 300 exceeds 1920; else right when off-screen left or not
		/// yet docked. Then re-applies the stored side so the window follows the parent.
		/// </summary>
		private void DockOnParent()
		{
			// Falls nicht Platz auf rechter Seite
			if (m_Parent.Right + this.Width >
				System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width)
			{
				DockOnParentLeft();
			}
			else if (this.Left < 0)
			{
					DockOnParentRight();
			}
			else if (m_IsDocked == false)
			{
				DockOnParentRight();
			}
			if (m_DockLocation == DockLocation.Left)
			{
				DockOnParentLeft();
			}
			else if (m_DockLocation == DockLocation.Right)
			{
				DockOnParentRight();
			}
		}

		private void DockOnParentRight()
		{
			this.Top = m_Parent.Top;
			this.Height = m_Parent.Height;
			this.Left = m_Parent.Right;
			m_IsDocked = true;
			m_DockLocation = DockLocation.Right;
		}

		private void DockOnParentLeft()
		{
			this.Top = m_Parent.Top;
			this.Height = m_Parent.Height;;
			// Aligns this window's right edge with the parent's left edge; the result can be
			// negative near the screen edge.
			this.Left = m_Parent.Left - this.Width;
			m_IsDocked = true;
			m_DockLocation = DockLocation.Left;
		}

		private void DockOnParentIfClose()
		{
			int nTop = 0;
			int nLeft = 0;
			int nRight = 0;

			nTop = m_Parent.Top;
			nLeft = m_Parent.Left;
			nRight = m_Parent.Right;

			// Snap tolerance is 8 pixels for both the horizontal gap and the top offset: Left 1005
			// against parent Right 1000, tops 3 apart, docks right.
			if ((this.Left - nRight) <= 8 && (this.Left - nRight >= -8) && 
				(this.Top - nTop) <= 8 && (this.Top - nTop >= -8))
			{
				DockOnParentRight();
			}
			else if ((this.Right - nLeft) <= 8 && (this.Right - nLeft >= -8) && 
				(this.Top - nTop) <= 8 && (this.Top - nTop >= -8))
			{
				DockOnParentLeft();
			}
			else
			{
				// Outside the tolerance the window is undocked, so parent moves only snap it again
				// once it comes close.
				m_IsDocked = false;
			}
		}

		private void frmSearchObject_Load(object sender, System.EventArgs e)
		{
			this.Hide();
			m_Control.Enabled = true;
			// Overrides the constructor's width with the hosted control's width plus 10.
			this.Width = m_Control.Width + 10;
			// Enter pressed in this window triggers the parent's accept button.
			this.AcceptButton = m_Parent.Accept;
			m_Parent.Move += new EventHandler(m_Parent_Move);
			m_Parent.Resize += new EventHandler(m_Parent_Resize);
			m_Parent.Closing += new CancelEventHandler(m_Parent_Closing);
			Closing += new CancelEventHandler(frmSearchObject_Closing);

			DockOnParent();
			this.Show();
		}

		private void m_Parent_Move(object sender, EventArgs e)
		{
			if (m_IsDocked == true)
			{
				DockOnParent();
			}
			else
			{
				DockOnParentIfClose();
			}
		}

		private void m_Parent_Resize(object sender, EventArgs e)
		{
			if (m_IsDocked == true)
			{
				DockOnParent();
			}
		}

		private void m_Parent_Closing(object sender, CancelEventArgs e)
		{
			m_ParentClosing = true;
		}

		private void frmSearchObject_Closing(object sender, CancelEventArgs e)
		{
			if (m_ParentClosing == false)
			{
				// The close is cancelled and the window hidden, so the same instance can be shown
				// again later.
				e.Cancel = true;
				m_Parent.ShowDockableWindow = false;
				m_Parent.ToggleDockableIndicator(true);
				this.Hide();
			}
		}

		private void frmSearchObject_Move(object sender, EventArgs e)
		{
			DockOnParentIfClose();
		}
	}
}
