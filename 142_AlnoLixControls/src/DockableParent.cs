using System.Windows.Forms;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Base of the dialogs that carry a frmDockableChild beside them (the filter window):
	/// the child docks to this form and follows its moves, resizes and closing.
	/// </summary>
	public abstract class DockableParent : Form, IDockableParent
	{
		public abstract bool ShowDockableWindow { get; set; }

		public abstract Button Accept { get; }

		public abstract Button Cancel { get; }

		public abstract Button Help { get; }

		public abstract void ToggleDockableIndicator(bool bShown);
	}
}
