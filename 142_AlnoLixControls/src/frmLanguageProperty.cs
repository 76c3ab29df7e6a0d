using System;
using System.Globalization;
using System.Windows.Forms;
using AlnoLix.Resource;
using AlnoLix.Tree;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Shows a project language and edits its variable value (the value the reports' language setting
	/// refers to). On OK a changed value is checked out, set and checked in.
	/// </summary>
	public class frmLanguageProperty : Form
	{
		private ProjectLanguage m_ProjectLanguage;
		private Label lblLanguage = new Label();
		private TextBox txtValue = new TextBox();
		private Button btnOK = new Button();
		private Button btnCancel = new Button();
		private bool m_VariableChanged;

		public frmLanguageProperty(ProjectLanguage projectLanguage)
		{
			m_ProjectLanguage = projectLanguage;
			lblLanguage.Text = new CultureInfo(projectLanguage.Culture).DisplayName;
			txtValue.Text = projectLanguage.Value;
			this.Text = lblLanguage.Text;
			lblLanguage.SetBounds(12, 12, 300, 20);
			txtValue.SetBounds(12, 38, 300, 20);
			btnOK.SetBounds(156, 70, 75, 23);
			btnCancel.SetBounds(237, 70, 75, 23);
			btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
			btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
			btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.Click += new EventHandler(btnOK_Click);
			this.Controls.AddRange(new Control[] { lblLanguage, txtValue, btnOK, btnCancel });
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.ClientSize = new System.Drawing.Size(324, 105);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// True once OK has stored a new variable value.
		/// </summary>
		public bool ProjectLanguageVariableChanged
		{
			get { return m_VariableChanged; }
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (txtValue.Text != m_ProjectLanguage.Value)
			{
				m_ProjectLanguage.Checkout(true);
				m_ProjectLanguage.Value = txtValue.Text;
				m_ProjectLanguage.Checkin();
				m_VariableChanged = true;
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
