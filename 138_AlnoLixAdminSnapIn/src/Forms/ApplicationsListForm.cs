/*
 * Builds a fixed-size dialog that lists every application from Applications.All with a check box,
 * pre-checking those found in the selected set. The caller shows the dialog modally and, after OK,
 * reads SelectedApplications for the checked entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using AlnoLix.Resource;
using ZalneZa.Common;

namespace AlnoLix.Admin.SnapIn.Forms
{
	/// <summary>
	/// The applications that may use a registration: every known application, checked when the
	/// registration lists it.
	/// </summary>
	public class ApplicationsListForm : Form
	{
		private CheckedListBox lstApplications = new CheckedListBox();

		public ApplicationsListForm(IEnumerable<ApplicationDescriptor> selected, string registrationName)
		{
			Text = registrationName;
			// Entries are matched by Id with Equals, so a selected descriptor that is a different
			// instance still checks its entry. Selected applications that are missing from
			// Applications.All are not shown.
			foreach (ApplicationDescriptor application in Applications.All)
				lstApplications.Items.Add(application, selected.Any(a => a.Id.Equals(application.Id)));
			lstApplications.SetBounds(12, 12, 356, 220);
			Button btnOK = new Button();
			Button btnCancel = new Button();
			btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
			btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
			btnOK.SetBounds(212, 242, 75, 23);
			btnCancel.SetBounds(293, 242, 75, 23);
			btnOK.DialogResult = DialogResult.OK;
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { lstApplications, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(380, 277);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public IEnumerable<ApplicationDescriptor> SelectedApplications
		{
			// ToList copies the checked items at the moment of reading, so the result no longer
			// follows later changes to the check boxes.
			get { return lstApplications.CheckedItems.Cast<ApplicationDescriptor>().ToList(); }
		}
	}
}
