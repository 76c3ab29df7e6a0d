/*
 * Offers the names of running processes as candidates for the server list, leaving out names
 * already listed. The caller fills AllAddedServers, calls LoadRunningProcesses, shows the dialog
 * and, after OK, reads AddedServers for the selection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using AlnoLix.Resource;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// Picks server processes to add to the server list: the running processes not yet listed.
	/// </summary>
	public class frmAddServer : Form
	{
		private ListBox lstProcesses = new ListBox();

		public frmAddServer()
		{
			AllAddedServers = new List<string>();
			lstProcesses.SelectionMode = SelectionMode.MultiExtended;
			lstProcesses.Sorted = true;
			lstProcesses.SetBounds(12, 12, 296, 240);
			Button btnOK = new Button();
			Button btnCancel = new Button();
			btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
			btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
			btnOK.SetBounds(152, 262, 75, 23);
			btnCancel.SetBounds(233, 262, 75, 23);
			btnOK.DialogResult = DialogResult.OK;
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { lstProcesses, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(320, 297);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>The servers already in the list, which are not offered again.</summary>
		public List<string> AllAddedServers { get; set; }

		public void LoadRunningProcesses()
		{
			lstProcesses.Items.Clear();
			// Names are compared without regard to case, both when removing duplicates and when
			// checking AllAddedServers, so svc and SVC appear once. The sorted list box puts the
			// remaining names in order.
			foreach (string name in Process.GetProcesses().Select(p => p.ProcessName).Distinct(StringComparer.OrdinalIgnoreCase))
			{
				if (!AllAddedServers.Contains(name, StringComparer.OrdinalIgnoreCase))
					lstProcesses.Items.Add(name);
			}
		}

		public IEnumerable<string> AddedServers
		{
			// Any number of names can be selected, and the list is copied at the moment it is
			// read.
			get { return lstProcesses.SelectedItems.Cast<string>().ToList(); }
		}
	}
}
