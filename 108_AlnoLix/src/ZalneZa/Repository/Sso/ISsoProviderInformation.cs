/*
 * Describes one registered single sign-on provider as the host sees it: type GUIDs, capability
 * flags, display text, icons, configuration, user and group lookups, and dialogs. Most members
 * repeat those of ISsoProvider and ISsoProviderUi with the same signatures, though some have other
 * names (NeedsUserPassword, Name, ShowAddDialog), and this settings dialog also takes a repository
 * registration. Instances are IDisposable, so whoever holds one disposes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZalneZa.Repository.SsoApi;
using AlnoLix.Tools.Configuration;

namespace ZalneZa.Repository.Sso {
    public interface ISsoProviderInformation : IDisposable {

        SsoDefinition.Provider Type { get; }
        System.Guid ProviderType { get; }
        System.Guid ProviderUserType { get; }
        System.Guid ProviderGroupType { get; }

        bool NeedsUserName { get; }
        bool NeedsUserPassword { get; }
        bool SupportsCurrentUser { get; }

        string Name { get; }
        string Description { get; }
        string Version { get; }
        string Company { get; }

        string ExtendedInformation { get; }

        string AssemblyName { get; }

        bool IsWorking { get; }

        Image ProviderIconLarge { get; }
        Image ProviderIconSmall { get; }
        Image UserIconLarge { get; }
        Image UserIconSmall { get; }
        Image GroupIconLarge { get; }
        Image GroupIconSmall { get; }

        /// <summary>
        /// Returns name and type pairs, the same shape as
        /// ISsoProviderBase.GetConfigurationDefinition; SaveConfiguration takes pairs of strings
        /// instead.
        /// </summary>
        List<Tuple<string, System.Type>> GetConfigurationDefinition();
        void SaveConfiguration(List<Tuple<string, string>> values);

        bool SetUserContext(string userName, string password, string[] additionalParameters);
        bool SetUserContext(string ticket);
        bool IsValid(SsoMember member);
        SsoUser GetCurrentUser(out string providerTicket);
        System.Collections.Generic.IEnumerable<SsoGroup> GetUserGroups(SsoUser user, System.Collections.Generic.IEnumerable<SsoGroup> registeredGroups);
        System.Collections.Generic.IEnumerable<SsoUser> GetGroupUsers(SsoGroup group);
        SsoMember UpdateMember(SsoMember member);

        bool ShowSettingsDialog(IRepositoryRegistration repository);
        bool ShowAddDialog(out System.Collections.Generic.IEnumerable<SsoMember> members);

        T Service<T>() where T : class;
    }
}
