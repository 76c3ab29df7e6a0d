/*
 * Runs a page-by-page wizard over one SettingsBag that every page control shares, so values
 * entered on one page are seen by the others and by the configuration step. The page list starts
 * with the authentication page alone and is rebuilt when that page is left, choosing the federated
 * path or the local group path from the bag's AuthenticationType. Finish applies the
 * configuration. Only if that succeeds does it append the analysis page and analyse the
 * application whose name matches the bag's virtual directory.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EvroLix.WebConfiguration;
using EvroLix.WebConfiguration.Configuration;

namespace EvroLix.WebExpert.Forms.ConfigurationWizard
{
	/// <summary>
	/// The configuration wizard: the authentication page, then the local group page (or the IFS
	/// discovery and IFS pages for federated sign-in); Finish configures the new application and
	/// shows the environment analysis of it.
	/// </summary>
	public class frmConfigurationWizard : Form
	{
		private readonly SettingsBag settingsBag;
		private readonly ctlAuthenticationType ctlAuthenticationType = new ctlAuthenticationType();
		private readonly ctlAswsLocalGroup ctlAswsLocalGroup = new ctlAswsLocalGroup();
		private readonly ctlDorverenFsDiscover ctlDorverenFsDiscover = new ctlDorverenFsDiscover();
		private readonly ctlDorverenFs ctlDorverenFs = new ctlDorverenFs();
		private readonly ctlAnalyzeEnvironment ctlAnalyzeEnvironment;
		private readonly Panel pnlPage = new Panel { Dock = DockStyle.Fill };
		private readonly Button btnBack = new Button { Text = "< Back" };
		private readonly Button btnNext = new Button { Text = "Next >" };
		private readonly Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
		private List<Control> pages;
		private int page;

		public frmConfigurationWizard(SettingsBag defaultSettingsBag)
		{
			settingsBag = defaultSettingsBag ?? new SettingsBag();
			// The assignment expression sets the form's caption and passes the same string to the
			// analysis control.
			ctlAnalyzeEnvironment = new ctlAnalyzeEnvironment(Text = "WebServices configuration");
			Width = 640;
			Height = 520;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			buttons.Controls.AddRange(new Control[] { btnCancel, btnNext, btnBack });
			Controls.Add(pnlPage);
			Controls.Add(buttons);
			CancelButton = btnCancel;
			ctlAuthenticationType.SettingsBag = settingsBag;
			ctlAuthenticationType.NextButton = btnNext;
			ctlAswsLocalGroup.SettingsBag = settingsBag;
			ctlDorverenFsDiscover.SettingsBag = settingsBag;
			ctlDorverenFs.SettingsBag = settingsBag;
			ctlAnalyzeEnvironment.CloseClicked += Close;
			btnBack.Click += delegate { ShowPage(page - 1); };
			btnNext.Click += btnNext_Click;
			// The discovery control is closed when the form closes, whichever page is showing.
			FormClosed += delegate { ctlDorverenFsDiscover.Close(); };
			pages = new List<Control> { ctlAuthenticationType };
			ShowPage(0);
		}

		/// <summary>Opens the wizard for a new application, with the bag's values as defaults.</summary>
		public static void ShowConfigurationWizardDialogForNewAswsApplication(IWin32Window owner, SettingsBag defaultSettingsBag)
		{
			using (frmConfigurationWizard wizard = new frmConfigurationWizard(defaultSettingsBag))
				wizard.ShowDialog(owner);
		}

		private void ShowPage(int index)
		{
			page = index;
			pnlPage.Controls.Clear();
			pages[page].Dock = DockStyle.Fill;
			pnlPage.Controls.Add(pages[page]);
			// Back is disabled on the first page and on the analysis page, and Next on the
			// analysis page. Page controls are initialized again each time they are shown,
			// including on Back.
			btnBack.Enabled = page > 0 && pages[page] != ctlAnalyzeEnvironment;
			btnNext.Enabled = pages[page] != ctlAnalyzeEnvironment;
			if (pages[page] == ctlAswsLocalGroup) ctlAswsLocalGroup.Initialize();
			else if (pages[page] == ctlDorverenFsDiscover) ctlDorverenFsDiscover.Initialize();
			else if (pages[page] == ctlDorverenFs) ctlDorverenFs.Initialize();
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			Control current = pages[page];
			// Leaving the authentication page always replaces the page list, so changing the type
			// after going Back takes the other path; an invalid page simply stays.
			if (current == ctlAuthenticationType && ctlAuthenticationType.IsValid)
			{
				pages = settingsBag.AuthenticationType == AuthenticationType.DorverenLDAP
					? new List<Control> { ctlAuthenticationType, ctlDorverenFsDiscover, ctlDorverenFs }
					: new List<Control> { ctlAuthenticationType, ctlAswsLocalGroup };
				ShowPage(1);
			}
			else if (current == ctlDorverenFsDiscover && ctlDorverenFsDiscover.IsValid)
				ShowPage(page + 1);
			else if ((current == ctlAswsLocalGroup && ctlAswsLocalGroup.IsValid) || (current == ctlDorverenFs && ctlDorverenFs.IsValid))
				Finish();
		}

		private void Finish()
		{
			try
			{
				if (settingsBag.AuthenticationType == AuthenticationType.DorverenLDAP)
					Configuration.ExecuteConfiguration_NewOrOverwriteDorverenFederationServices(settingsBag, IIsResetMode.Ask);
				else
					Configuration.ExecuteConfiguration_NewOrOverwriteBasicOrWindows(settingsBag, IIsResetMode.Ask);
			}
			catch (Exception ex)
			{
				Console.Log2Console(ex);
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// On failure the error is logged and shown and the wizard stays on the current
				// page, so the user can correct values and press Next again.
				return;
			}
			pages.Add(ctlAnalyzeEnvironment);
			ShowPage(pages.Count - 1);
			// Find returns null when no application name matches case-insensitively, and that null
			// is passed to DoAnalyze.
			ctlAnalyzeEnvironment.DoAnalyze(IISConfiguration.GetWebServicesApplications().Find(a => string.Compare(a.Name, settingsBag.VirutalDirectoryName, true) == 0));
		}
	}
}
