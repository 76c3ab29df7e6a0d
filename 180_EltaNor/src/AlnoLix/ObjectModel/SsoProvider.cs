/*
 * Presents one SSO provider's identity and services, and falls back to basic authentication when
 * constructed without provider information: an empty ID, the Basic name, an empty description and
 * no services.
 */
using System;
using ZalneZa.Repository.Sso;

namespace AlnoLix.ObjectModel
{
    /// <summary>
    /// One SSO provider of a repository; without provider information it is the repository's own
    /// (basic) authentication.
    /// </summary>
    internal sealed class SsoProvider : ISsoProvider
    {
        private readonly ISsoProviderInformation information;

        public SsoProvider(ISsoProviderInformation _information)
        {
            information = _information;
        }

        public Guid ID
        {
            // Guid.Empty stands for the built-in basic authentication.
            get { return information == null ? Guid.Empty : information.ProviderType; }
        }

        public string Name
        {
            get { return information == null ? SsoType.Basic.ToString() : information.Name; }
        }

        public string Description
        {
            get { return information == null ? string.Empty : information.Description; }
        }

        public SsoType Type
        {
            get
            {
                if (information == null)
                    return SsoType.Basic;
                // Maps each known provider definition onto the public SsoType; any definition not
                // listed here is reported as Custom.
                switch (information.Type)
                {
                    case SsoDefinition.Provider.Basic: return SsoType.Basic;
                    case SsoDefinition.Provider.Windows: return SsoType.Windows;
                    case SsoDefinition.Provider.Ldap: return SsoType.Ldap;
                    case SsoDefinition.Provider.OaFramework: return SsoType.OaFramework;
                    case SsoDefinition.Provider.DorverenBpa: return SsoType.DorverenBpa;
                    case SsoDefinition.Provider.DorverenFs: return SsoType.DorverenFs;
                    case SsoDefinition.Provider.DorverenSso: return SsoType.Dorveren;
                    default: return SsoType.Custom;
                }
            }
        }

        public T Service<T>() where T : class
        {
            if (information == null)
                return null;
            // The information object answers itself when it already implements T; otherwise the
            // request goes on to its own Service lookup.
            return information as T ?? information.Service<T>();
        }
    }
}
