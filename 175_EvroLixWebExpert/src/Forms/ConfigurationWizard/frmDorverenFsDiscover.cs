/*
 * Hosts the discovery page control in its own dialog: Load initializes it and closing the form
 * closes it. OK sets DialogResult.OK only when the page is valid; otherwise the dialog stays open.
 * SettingsBag passes straight through to the control, so the getter returns whatever bag the
 * control holds.
 */
using System;
using System.Windows.Forms;
using EvroLix.WebConfiguration.Configuration;

namespace EvroLix.WebExpert.Forms.ConfigurationWizard
{
	/// <summary>The dialog that hosts the IFS server discovery page; OK keeps the chosen server in the settings bag.</summary>
	public class frmDorverenFsDiscover : Form
	{
		private readonly ctlDorverenFsDiscover ctlDorverenFsDiscover = new ctlDorverenFsDiscover { Dock = DockStyle.Fill };

		public frmDorverenFsDiscover()
		{
			Text = Resources.Strings.Cap_IFS_Discovery;
			Width = 480;
			Height = 240;
			Button btnOK = new Button { Text = "OK", Dock = DockStyle.Bottom };
			btnOK.Click += delegate { if (ctlDorverenFsDiscover.IsValid) DialogResult = DialogResult.OK; };
			Controls.Add(ctlDorverenFsDiscover);
			Controls.Add(btnOK);
			AcceptButton = btnOK;
			Load += delegate { ctlDorverenFsDiscover.Initialize(); };
			FormClosed += delegate { ctlDorverenFsDiscover.Close(); };
		}

		public SettingsBag SettingsBag
		{
			get { return ctlDorverenFsDiscover.SettingsBag; }
			set { ctlDorverenFsDiscover.SettingsBag = value; }
		}
	}
}
