using System.Drawing;
using System.Windows.Forms;

namespace AlnoLix.Admin.SnapIn.TransferWizard
{
	/// <summary>
	/// The name (and whether a new ID is given) under which a copied or imported object is stored.
	/// The wizard skips this page unless the result asks for a name change.
	/// </summary>
	public class ChangeNamePage : UserControl, IWizardPage
	{
		private TextBox txtNewName;
		private CheckBox chkNewID;
		private WizardResult m_Result;

		public ChangeNamePage()
		{
			Label lblNewName = new Label();
			lblNewName.Text = "New name:";
			lblNewName.Location = new Point(10, 13);
			lblNewName.AutoSize = true;
			txtNewName = new TextBox();
			txtNewName.Location = new Point(120, 10);
			txtNewName.Width = 250;
			chkNewID = new CheckBox();
			chkNewID.Text = "Create with a new ID";
			chkNewID.Location = new Point(120, 40);
			chkNewID.AutoSize = true;
			Controls.Add(lblNewName);
			Controls.Add(txtNewName);
			Controls.Add(chkNewID);
			// TransferWizard.ShowPage finds this page by its name.
			Name = "ChangeNamePage";
		}

		bool IWizardPage.IsValid
		{
			get { return txtNewName.Text.Trim().Length > 0; }
		}

		WizardPage IWizardPage.PreviousPage
		{
			get { return m_Result.TransferType == TransferType.Copy ? WizardPage.Destination : WizardPage.SelectFile; }
		}

		WizardPage IWizardPage.NextPage
		{
			get
			{
				// A step back from Finish lands here again, and is then skipped backwards.
				m_Result.AfterChangeNamePage = true;
				return WizardPage.Finish;
			}
		}

		bool IWizardPage.IsLastPage
		{
			get { return false; }
		}

		void IWizardPage.Initialize(WizardResult wizardResult)
		{
			m_Result = wizardResult;
			if (txtNewName.Text.Length == 0)
				txtNewName.Text = string.IsNullOrEmpty(m_Result.NewName) ? m_Result.ObjectName : m_Result.NewName;
		}

		WizardResult IWizardPage.Result
		{
			get
			{
				m_Result.NewName = txtNewName.Text.Trim();
				m_Result.NewID = chkNewID.Checked;
				return m_Result;
			}
		}
	}
}
