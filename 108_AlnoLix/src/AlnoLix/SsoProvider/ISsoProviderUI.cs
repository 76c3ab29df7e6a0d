/*
 * Configuration side of an SSO provider: settings and add-member dialogs, the credentials it
 * needs, localized names, icons and descriptive strings.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AlnoLix.SsoProvider
{
  [ComVisible(false)]
  public interface ISsoProviderUI : ISsoProviderBase
  {
    /// <summary>
    /// The DialogResult tells whether the user confirmed. The new parameter string comes back
    /// through ParametersOut.
    /// </summary>
    DialogResult ShowSettingsDialog(string Culture, ISsoProviderHelp providerHelp, out string ParametersOut);
    /// <summary>
    /// Gets the members already known and returns only the ones chosen in the dialog, with updated
    /// parameters.
    /// </summary>
    DialogResult ShowAddDialog(SsoMember[] KnownMembers, string Culture, ISsoProviderHelp providerHelp, out SsoMember[] NewMembers, out string ParametersOut);

    /// <summary>
    /// With NeedPassword, tells whether Init needs credentials; if it does not, Init gets null for
    /// them.
    /// </summary>
    bool NeedUserName { get; }
    bool NeedPassword { get; }

    bool SupportCurrentUser { get; }

    string[] SupportedCultures { get; }

    Icon UserIconLarge { get; }
    Icon UserIconSmall { get; }
    Icon GroupIconLarge { get; }
    Icon GroupIconSmall { get; }
    Icon ProviderIconLarge { get; }
    Icon ProviderIconSmall { get; }

    /// <summary>
    /// These three take a culture name; SupportedCultures lists the ones the provider offers.
    /// </summary>
    string GetProviderName(string Culture);
    string GetProviderDetailedName(string Culture);
    string GetProviderDescription(string Culture);

    string GetProviderInformation();
    string GetProviderCompany();
    string GetProviderVersion();
  }
}
