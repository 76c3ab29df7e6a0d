/*
 * Builds a small fixed dialog with a single panel, which shows either the SAP client and language
 * boxes or an event agent state list, depending on the DialogTabs value passed in. Undefined
 * leaves the panel empty. The caller fills and reads the values through the properties. OK and
 * Cancel close the dialog through their DialogResult, while Help only raises HelpClicked and
 * leaves the dialog open.
 */
using System;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
	/// <summary>
	/// The provider-specific settings of a data source: the SAP client and language, or the state
	/// of the Alea event agent. DialogTabs chooses which page shows.
	/// </summary>
	public class frmProviderSpecificInfo : Form
	{
		public enum DialogTabs
		{
			Undefined,
			Sap,
			Alea
		}

		public delegate void OnButtonHelp(object sender, EventArgs e);
		public event OnButtonHelp HelpClicked;

		private TextBox txtSAPClient = new TextBox();
		private TextBox txtSAPLanguage = new TextBox();
		private ComboBox cboAleaEVAState = new ComboBox();

		public frmProviderSpecificInfo(DialogTabs tab)
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new System.Drawing.Size(300, 110);
			Panel page = new Panel();
			page.SetBounds(0, 0, 300, 70);
			if (tab == DialogTabs.Sap)
			{
				AddRow(page, 8, "SAP client", txtSAPClient);
				AddRow(page, 36, "SAP language", txtSAPLanguage);
			}
			else if (tab == DialogTabs.Alea)
			{
				cboAleaEVAState.DropDownStyle = ComboBoxStyle.DropDownList;
				// The list is filled only on the Alea page, with one entry for each
				// EventAgentState value, so on the other pages it stays empty.
				foreach (EventAgentState state in Enum.GetValues(typeof(EventAgentState)))
					cboAleaEVAState.Items.Add(state);
				AddRow(page, 8, "Event agent", cboAleaEVAState);
			}
			Button btnOK = new Button();
			Button btnCancel = new Button();
			Button btnHelp = new Button();
			btnOK.Text = "OK";
			btnCancel.Text = "Cancel";
			btnHelp.Text = "Help";
			btnOK.DialogResult = DialogResult.OK;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.SetBounds(50, 78, 75, 23);
			btnCancel.SetBounds(131, 78, 75, 23);
			btnHelp.SetBounds(212, 78, 75, 23);
			btnHelp.Click += new EventHandler(btnHelp_Click);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			Controls.AddRange(new Control[] { page, btnOK, btnCancel, btnHelp });
		}

		private static void AddRow(Panel page, int top, string caption, Control input)
		{
			Label label = new Label();
			label.Text = caption;
			// The label sits 3 pixels below the top of its input so that its text lines up with
			// the box; for example, a row at top 36 places its label at 39.
			label.SetBounds(8, top + 3, 100, 20);
			input.SetBounds(110, top, 180, 20);
			page.Controls.Add(label);
			page.Controls.Add(input);
		}

		public string SAPClient
		{
			get { return txtSAPClient.Text; }
			set { txtSAPClient.Text = value; }
		}

		public string SAPLanguage
		{
			get { return txtSAPLanguage.Text; }
			set { txtSAPLanguage.Text = value; }
		}

		public EventAgentState AleaEVAState
		{
			// Returns Any while nothing is selected, for example before a value has been set or
			// chosen.
			get { return cboAleaEVAState.SelectedItem == null ? EventAgentState.Any : (EventAgentState)cboAleaEVAState.SelectedItem; }
			set { cboAleaEVAState.SelectedItem = value; }
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			if (HelpClicked != null)
				HelpClicked(this, e);
		}
	}
}
