/*
 * Contract for a host that exposes its accept, cancel and help buttons and toggles a dockable
 * window.
 */
using System.Windows.Forms;

namespace AlnoLix.Controls
{
	public interface IDockableParent
	{
		bool ShowDockableWindow
		{
			get; set;
		}

		Button Accept
		{
			get;
		}

		Button Cancel
		{
			get;
		}

		Button Help
		{
			get;
		}
		void ToggleDockableIndicator(bool bShown);
	}
}
