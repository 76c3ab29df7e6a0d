/*
 * Hosts the ManageMediaFiles control for a project in a resizable dialog with a Close button
 * docked below it. The control's help event is raised again as HelpClicked, with this form as
 * sender. The window icon is shown only when one is passed in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AlnoLix.Controls;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tree;
using QuateTo.Controls;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// The media files of a project in a dialog: the ManageMediaFiles control, whose help request
	/// the dialog hands on as HelpClicked.
	/// </summary>
	public class frmManageMediaFiles : Form
	{
		public delegate void OnButtonHelp(object sender, EventArgs args);
		public event OnButtonHelp HelpClicked;

		public frmManageMediaFiles(Project project, IDWCoreDataObject dataObject, Icon dialogIcon, bool hasEditPermission, IMessages messages)
		{
			Text = project.Name;
			ManageMediaFiles mediaFiles = new ManageMediaFiles(project, dataObject, hasEditPermission, messages);
			mediaFiles.Dock = DockStyle.Fill;
			mediaFiles.OnHelpEvent += delegate(object sender, EventArgs e)
			{
				if (HelpClicked != null)
					HelpClicked(this, e);
			};
			Button btnClose = new Button();
			btnClose.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Btn_Close");
			// The Close button's OK result ends the dialog. It is also the CancelButton, so Escape
			// closes the dialog the same way.
			btnClose.DialogResult = DialogResult.OK;
			btnClose.Dock = DockStyle.Bottom;
			// The Fill control is added before the Bottom button. Docking then gives the button
			// its strip first, and the control fills the rest.
			Controls.Add(mediaFiles);
			Controls.Add(btnClose);
			CancelButton = btnClose;
			ClientSize = new Size(640, 420);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ShowIcon = dialogIcon != null;
			if (dialogIcon != null)
				Icon = dialogIcon;
		}
	}
}
