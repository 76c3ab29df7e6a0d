/*
 * Edits the CAS and PTR connection values of a SettingsBag: the setter copies them into the text
 * boxes, and OK validates them. OK writes them back only when every check passes, so a refused OK
 * leaves the bag unchanged. The bag must be set before the form is shown, since OK writes into it.
 */
using System;
using System.Windows.Forms;
using EvroLix.WebConfiguration.Configuration;

namespace EvroLix.WebExpert.Forms
{
	/// <summary>The single sign-on (CAS) settings of a new application: CAS and PTR server, port and application.</summary>
	public class frmDorverenSSO : Form
	{
		private readonly TextBox txtCasServerName = new TextBox();
		private readonly TextBox txtCasServerPort = new TextBox();
		private readonly TextBox txtCasApplicationName = new TextBox();
		private readonly TextBox txtPtrServerName = new TextBox();
		private readonly TextBox txtPtrServerPort = new TextBox();
		private readonly TextBox txtPtrApplicationName = new TextBox();
		private readonly ErrorProvider errorProvider = new ErrorProvider();
		private SettingsBag m_refSettingsBag;

		public frmDorverenSSO()
		{
			Text = "Single sign-on";
			TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
			AddRow(table, "CAS server", txtCasServerName);
			AddRow(table, "CAS port", txtCasServerPort);
			AddRow(table, "CAS application", txtCasApplicationName);
			AddRow(table, "PTR server", txtPtrServerName);
			AddRow(table, "PTR port", txtPtrServerPort);
			AddRow(table, "PTR application", txtPtrApplicationName);
			Button btnOK = new Button { Text = "OK" };
			Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			btnOK.Click += btnOK_Click;
			table.Controls.Add(btnOK);
			table.Controls.Add(btnCancel);
			Controls.Add(table);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}

		public SettingsBag SettingsBag
		{
			get { return m_refSettingsBag; }
			set
			{
				// value must not be null, and the ports are shown through ToString.
				m_refSettingsBag = value;
				txtCasServerName.Text = value.CasServerName;
				txtCasServerPort.Text = value.CasServerPort.ToString();
				txtCasApplicationName.Text = value.CasApplicationName;
				txtPtrServerName.Text = value.PtrServerName;
				txtPtrServerPort.Text = value.PtrServerPort.ToString();
				txtPtrApplicationName.Text = value.PtrApplicationName;
			}
		}

		/// <summary>
		/// The two-column table fills row by row, so each label lands left of its box and the OK
		/// and Cancel buttons share the last row.
		/// </summary>
		private static void AddRow(TableLayoutPanel table, string label, TextBox textBox)
		{
			table.Controls.Add(new Label { Text = label, AutoSize = true });
			textBox.Width = 240;
			table.Controls.Add(textBox);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			uint casPort, ptrPort;
			// Old markers are cleared first. The checks then run in order, and the first failure
			// marks one box and returns, so only one error shows at a time.
			errorProvider.Clear();
			if (txtCasServerName.Text.Trim() == "" || txtPtrServerName.Text.Trim() == "")
			{
				// When both server names are blank, the CAS box is the one marked.
				errorProvider.SetError(txtCasServerName.Text.Trim() == "" ? txtCasServerName : txtPtrServerName, Resources.Strings.Msg_CasPtrServerEmptyString);
				return;
			}
			if (txtCasApplicationName.Text.Trim() == "")
			{
				errorProvider.SetError(txtCasApplicationName, Resources.Strings.Msg_EmptyCasApplicationName);
				return;
			}
			if (txtPtrApplicationName.Text.Trim() == "")
			{
				errorProvider.SetError(txtPtrApplicationName, Resources.Strings.Msg_EmptyPtrApplicationName);
				return;
			}
			// Ports must parse as unsigned integers: "8080" passes, while "", "-1" or "80a" fail.
			// Because of the short-circuit, both values are set only when the check passes.
			if (!uint.TryParse(txtCasServerPort.Text, out casPort) || !uint.TryParse(txtPtrServerPort.Text, out ptrPort))
			{
				errorProvider.SetError(txtCasServerPort, Resources.Strings.Msg_CasPtrServerEmptyString);
				return;
			}
			// Names are stored trimmed, so " host " is saved as "host".
			m_refSettingsBag.CasServerName = txtCasServerName.Text.Trim();
			m_refSettingsBag.CasServerPort = casPort;
			m_refSettingsBag.CasApplicationName = txtCasApplicationName.Text.Trim();
			m_refSettingsBag.PtrServerName = txtPtrServerName.Text.Trim();
			m_refSettingsBag.PtrServerPort = ptrPort;
			m_refSettingsBag.PtrApplicationName = txtPtrApplicationName.Text.Trim();
			DialogResult = DialogResult.OK;
		}
	}
}
