/*
 * Base user control for docking panes: RaiseChanged raises Changed with the control as sender, and
 * HasErrors reports no errors unless a subclass overrides it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuaneRa.Designers
{
    /// <summary>
    /// Base class for controls used in the docking panes (where <see cref="ListDesignerDocumentUserControl"/> is not applicable).
    /// </summary>
	public class ListDesignerPaneUserControl : UserControl, IChangeableObject, IErrorStateObject
	{
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListDesignerPaneUserControl));
			this.SuspendLayout();
			// ListDesignerPaneUserControl
			this.Name = "ListDesignerPaneUserControl";
            resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}


		protected void RaiseChanged()
		{
			EventHandler<EventArgs> handler = Changed;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		public event EventHandler<EventArgs> Changed;

		public virtual bool HasErrors
		{
			get { return false; }
		}
	}
}
