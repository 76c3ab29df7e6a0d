/*
 * Every Show overload forwards to one shared CUXMessageBoxImp instance, filling in an empty title,
 * an OK button or no icon when the caller gives none. The only extra behaviour is for the Hand
 * icon, which switches the title bar to the error style for that one call.
 */
using System;
using System.Windows.Forms;

namespace Ixritra.PM.CUXStyling
{
	/// <summary>
	/// This wrapper class provides proper look and feel for the different flavors of CUX Message boxes in the Public Manager UI
	/// </summary>
	public static class CUXMessageBox
	{
		
		/// <summary>
		/// This single instance is shared by all callers, so its CUXTitleBarStyle is shared state.
		/// The Hand branch below changes it only around one call.
		/// </summary>
		private static CUXMessageBoxImp s_cuxMB = new CUXMessageBoxImp();

		public static DialogResult Show(string message)
		{
			return s_cuxMB.Show(message, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
		}

		public static DialogResult Show(string message, string title)
		{
			return s_cuxMB.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.None);
		}

		public static DialogResult Show(string message, string title, 
										MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			// The previous style is saved and put back in the finally, even if Show throws, so
			// later boxes are not left in the error style.
			if (icon == MessageBoxIcon.Hand)
			{
				CUXTitleBarStyle previousStyle = s_cuxMB.CUXTitleBarStyle;
				s_cuxMB.CUXTitleBarStyle = CUXTitleBarStyle.ErrorDialogStyle;
				try
				{
					return s_cuxMB.Show(message, title, buttons, icon);
				}
				finally
				{
					s_cuxMB.CUXTitleBarStyle = previousStyle;
				}
			}
			
			return s_cuxMB.Show(message, title, buttons,icon);
		}
		
		public static DialogResult Show(string message, string title,
										MessageBoxButtons buttons)
		{
			return s_cuxMB.Show(message, title, buttons, MessageBoxIcon.None);
		}
	}
}
