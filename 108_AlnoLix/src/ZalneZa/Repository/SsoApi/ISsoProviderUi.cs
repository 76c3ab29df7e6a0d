/*
 * Extends ISsoProviderBase with what a host displays for a provider: capability flags, six icons,
 * descriptive text, a settings dialog and a register dialog. The register dialog returns its
 * members through an out parameter. The host supplies message, list-control factory and help
 * services through write-only setters.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ZalneZa.Repository.SsoApi {

    public interface ISsoProviderUi : ISsoProviderBase {

        bool NeedsUserName { get; }
        bool NeedsPassword { get; }
        bool SupportsCurrentUser { get; }

        Image UserIconLarge { get; }
        Image UserIconSmall { get; }
        Image GroupIconLarge { get; }
        Image GroupIconSmall { get; }
        Image ProviderIconLarge { get; }
        Image ProviderIconSmall { get; }

        string ProviderName { get; }
        string ProviderDescription { get; }
        string ProviderInformation { get; }
        string ProviderCompany { get; }
        string ProviderVersion { get; }

        ISsoProviderMessage Messages { set; }
        ISsoProviderListControlFactory ControlFactory { set; }
        ISsoProviderHelp Help { set; }

        bool ShowSettingsDialog();
        bool ShowRegisterDialog(out IEnumerable<SsoMember> members);
    }
}
