/*
 * Lists a repository's database interfaces with check boxes showing whether each is enabled, and
 * on OK writes back only those whose state the user changed. The connection's FlatRoot must be an
 * IDWCoreAdministration, or the cast in the constructor throws. The list items are the interface
 * objects themselves, and a Format handler shows each one as name, description and version.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AlnoLix.Resource;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// The database interfaces of a connected repository, each checked when enabled; OK switches
	/// the changed ones on or off (the interface's Enabled setter tells the database).
	/// </summary>
	public class frmManageDatabaseInterfaces : Form
	{
		private CheckedListBox lstInterfaces = new CheckedListBox();

		public frmManageDatabaseInterfaces(RepositoryConnection connection)
		{
			Text = StringResource.Singleton.GetString("Cap_SupportedInterfaces");
			IDWCoreAdministration administration = (IDWCoreAdministration)connection.FlatRoot;
			foreach (IDatabaseInterfaceInfo databaseInterface in administration.DatabaseInterfaces)
				lstInterfaces.Items.Add(databaseInterface, databaseInterface.Enabled);
			// The items stay IDatabaseInterfaceInfo objects so that btnOK_Click can cast them
			// back. The Format handler changes only the text shown, for example "Name -
			// Description (Version)".
			lstInterfaces.Format += delegate(object sender, ListControlConvertEventArgs e)
			{
				IDatabaseInterfaceInfo info = (IDatabaseInterfaceInfo)e.ListItem;
				e.Value = string.Format("{0} - {1} ({2})", info.Name, info.Description, info.Version);
			};
			lstInterfaces.SetBounds(12, 12, 456, 200);
			Button btnOK = new Button();
			Button btnCancel = new Button();
			btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
			btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
			btnOK.SetBounds(312, 222, 75, 23);
			btnCancel.SetBounds(393, 222, 75, 23);
			btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.Click += new EventHandler(btnOK_Click);
			Controls.AddRange(new Control[] { lstInterfaces, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(480, 257);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				for (int i = 0; i < lstInterfaces.Items.Count; i++)
				{
					IDatabaseInterfaceInfo info = (IDatabaseInterfaceInfo)lstInterfaces.Items[i];
					bool enabled = lstInterfaces.GetItemChecked(i);
					// Interfaces whose state did not change are skipped, so their Enabled setters
					// are never called.
					if (info.Enabled != enabled)
						info.Enabled = enabled;
				}
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				// If a setter throws, the changes already made to earlier items stay in place and
				// the dialog stays open. The exception goes to the message stack, and its text is
				// shown as an error.
				SnapinEnvironment.Singleton.MessageStack.Add(ex);
				SnapinEnvironment.Singleton.Messages.Error(ex.Message);
			}
		}
	}
}
