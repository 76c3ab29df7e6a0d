using System;
using System.Windows.Forms;
using AlnoLix.SsoProvider;

namespace AlnoLix.OaSsoProvider {
  /// <summary>
  ///   The provider settings dialog: the settings string, one field a line (queries, attributes,
  ///   server, root entry, port, authentication flags, account), as the provider splits it.
  /// </summary>
  public class frmSetting : Form {
    private TextBox txtSettings;
    private Button BTN_OK;
    private Button BTN_CANCEL;
    private Button BTN_HELP;
    private ISsoProviderHelp m_ISsoProviderHelp;

    public frmSetting(string Parameter, ISsoProviderHelp providerHelp) {
      m_ISsoProviderHelp = providerHelp;

      txtSettings = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Left = 8, Top = 8, Width = 420, Height = 260 };
      BTN_OK = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 192, Top = 276 };
      BTN_CANCEL = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 272, Top = 276 };
      BTN_HELP = new Button { Text = "Help", Left = 352, Top = 276 };
      BTN_HELP.Click += BTN_HELP_Click;

      Text = EmbeddedStringResourceManager.Singleton.GetString("frmSetting");
      ClientSize = new System.Drawing.Size(436, 308);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      AcceptButton = BTN_OK;
      CancelButton = BTN_CANCEL;
      Controls.AddRange(new Control[] { txtSettings, BTN_OK, BTN_CANCEL, BTN_HELP });

      this.Parameter = Parameter ?? string.Empty;
    }

    /// <summary>
    ///   The settings string, its fields separated by the provider's delimiter.
    /// </summary>
    public string Parameter {
      get { return txtSettings.Text.Replace("\r\n", "\n").Replace('\n', OaSsoProviderBase.SETTINGS_DELIMITER); }
      set { txtSettings.Text = value.Replace(OaSsoProviderBase.SETTINGS_DELIMITER.ToString(), Environment.NewLine); }
    }

    private void BTN_HELP_Click(object sender, EventArgs e) {
      if (m_ISsoProviderHelp != null)
        m_ISsoProviderHelp.ShowHelpTopic(SsoDefinition.GetProviderHelpTopic(SsoDefinition.Provider.OaFramework, SsoDefinition.ProviderHelpTopic.Settings));
    }
  }
}
