using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EltaNor.ObjectProperties
{
	// Will display the error message in a tooltip
	// we have had to create a fake control as this is a
	// Hosted control i.e. control displayed on a another controls surface
	// So the error control is definitely visible at a lesser z-index
	// we want it to be at a higher z-index, i.e. on top, this becomes possible if it is
	// a control

	public class ShowError : System.Windows.Forms.Control
	{
		System.Windows.Forms.Control owner;
		ErrorProvider errorProvider;
		private System.ComponentModel.IContainer components;
		public ErrorProvider ErrorProvider
		{
			get
			{
				return this.errorProvider;
			}
		}

        public void SetError(string errorMessage)
        {
            this.errorProvider.SetError(this, errorMessage);
        }

		/// <summary>
		/// Adds the transparent extended window style so the 1x1 host control neither hides what
		/// lies beneath it nor blocks painting there.
		/// </summary>
		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x0020; // transparent pass through
				return cp;
			}
		}

		public ShowError(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// The point argument is not used here; place the control with SetLocation after
		/// construction.
		/// </summary>
		public ShowError(System.Windows.Forms.Control owner, Point point)
		{
			this.owner = owner;
			InitializeComponent();
			this.Location = new System.Drawing.Point(0, 0);
			this.ClientSize = new System.Drawing.Size(1, 1);
			// Climbs the parent chain to the nearest ContainerControl, which the ErrorProvider
			// needs. If no ancestor is a ContainerControl, Parent becomes null and the loop throws
			// a NullReferenceException.
			for (;;) 
			{
				if (owner is ContainerControl) 
				{
					break;
				}
				owner = owner.Parent;
			}
			// Now we have the container control
			ContainerControl cc = (ContainerControl)owner;
			this.errorProvider = new ErrorProvider(cc);
			// Add ourselves to the container control
			owner.Controls.Add(this);
			// And bring into visability
			this.BringToFront();
		}

		/// <summary>
		/// The field owner is still the control passed to the constructor, so the Remove call
		/// targets that control's collection, while setting Parent to null detaches it from the
		/// container it was actually added to.
		/// </summary>
		public void Remove()
		{
			this.Parent = null;
			owner.Controls.Remove(this);
		}

        // Set the top left of the display
        public void SetLocation(Point point)
        {
            int x1 = 0;
			int y1 = 0;
            this.Location = new System.Drawing.Point(point.X +x1, point.Y + y1);
        }

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Left empty so no background is drawn, keeping the host control invisible apart from the
		/// error icon.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
		{
		}
	}
}
