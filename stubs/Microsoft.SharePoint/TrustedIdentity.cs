// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll): the farm's security token service
// manager with its trusted identity token issuers (ADFS) and trusted root authorities, and a web application's
// IIS settings per zone, kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Microsoft.SharePoint.Administration.Claims;

namespace Microsoft.SharePoint.Administration
{
    public enum SPUrlZone
    {
        Default,
        Intranet,
        Internet,
        Custom,
        Extranet
    }

    /// <summary>The IIS side of a web application in one zone: its SSL bindings and the claims providers it trusts.</summary>
    public partial class SPIisSettings
    {
        public List<SPSecureBinding> SecureBindings { get; } = new List<SPSecureBinding>();
        public List<SPAuthenticationProvider> ClaimsAuthenticationProviders { get; } = new List<SPAuthenticationProvider>();
    }

    public class SPSecureBinding
    {
        public int Port { get; set; } = 443;
    }

    public class SPAuthenticationProvider
    {
        public string DisplayName { get; set; }
    }
}

namespace Microsoft.SharePoint.Administration.Claims
{
    /// <summary>The farm's security token service settings: one per farm.</summary>
    public class SPSecurityTokenServiceManager
    {
        public static SPSecurityTokenServiceManager Local { get; } = new SPSecurityTokenServiceManager();

        public SPTrustedLoginProviderCollection TrustedLoginProviders { get; } = new SPTrustedLoginProviderCollection();
        public SPTrustedRootAuthorityCollection TrustedRootAuthorities { get; } = new SPTrustedRootAuthorityCollection();

        /// <summary>
        /// Empty: settings take effect at once here, whereas SharePoint stores them in the
        /// configuration database only on Update.
        /// </summary>
        public void Update()
        {
        }
    }

    public class SPTrustedClaimTypeInformation
    {
        public SPTrustedClaimTypeInformation(string displayName, string inputClaimType, string mappedClaimType)
        {
            DisplayName = displayName;
            InputClaimType = inputClaimType;
            MappedClaimType = mappedClaimType;
        }

        public string DisplayName { get; private set; }
        public string InputClaimType { get; private set; }
        public string MappedClaimType { get; private set; }
    }

    /// <summary>A trusted identity token issuer: its sign-in URL, default realm and the realms of its web applications.</summary>
    public class SPTrustedLoginProvider
    {
        internal SPTrustedLoginProvider(string name, string description, Uri signInUrl, string defaultProviderRealm,
            X509Certificate2 signingCertificate, IEnumerable<SPTrustedClaimTypeInformation> claimTypes)
        {
            Id = Guid.NewGuid();
            Name = name;
            Description = description;
            ProviderUri = signInUrl;
            DefaultProviderRealm = defaultProviderRealm;
            SigningCertificate = signingCertificate;
            ClaimTypeInformation = claimTypes.ToList();
        }

        public Guid Id { get; private set; }
        public string Name { get; private set; }
        public string Description { get; set; }
        public Uri ProviderUri { get; set; }
        public string DefaultProviderRealm { get; set; }
        public X509Certificate2 SigningCertificate { get; set; }
        public List<SPTrustedClaimTypeInformation> ClaimTypeInformation { get; private set; }
        public IEnumerable<string> ClaimTypes => ClaimTypeInformation.Select(c => c.MappedClaimType);
        public bool HasClaimTypeInformation => ClaimTypeInformation.Count > 0;
        /// <summary>The realm each web application (by its URL) asks this issuer for.</summary>
        public Dictionary<Uri, string> ProviderRealms { get; } = new Dictionary<Uri, string>();

        /// <summary>
        /// Empty, and the argument is ignored; changes to the issuer are live without it, unlike
        /// SharePoint, which saves them here.
        /// </summary>
        public void Update(bool ensure)
        {
        }

        public void Delete()
        {
            SPSecurityTokenServiceManager.Local.TrustedLoginProviders.Remove(this);
        }
    }

    public class SPTrustedLoginProviderCollection : IEnumerable
    {
        private readonly List<SPTrustedLoginProvider> providers = new List<SPTrustedLoginProvider>();

        public int Count => providers.Count;

        public SPTrustedLoginProvider this[string name] =>
            providers.FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

        public SPTrustedLoginProvider Add(string name, string description, Uri signInUrl, string defaultProviderRealm,
            X509Certificate2 signingCertificate, SPTrustedClaimTypeInformation identityClaim, IEnumerable<SPTrustedClaimTypeInformation> claimTypes)
        {
            if (this[name] != null)
            {
                // Names are compared ignoring case, as the indexer does.
                throw new ArgumentException("A trusted identity token issuer named " + name + " already exists.");
            }
            var provider = new SPTrustedLoginProvider(name, description, signInUrl, defaultProviderRealm, signingCertificate,
                new[] { identityClaim }.Concat(claimTypes.Where(c => c.MappedClaimType != identityClaim.MappedClaimType)));
            providers.Add(provider);
            return provider;
        }

        internal void Remove(SPTrustedLoginProvider provider)
        {
            providers.Remove(provider);
        }

        public IEnumerator GetEnumerator()
        {
            return providers.ToList().GetEnumerator();
        }
    }

    public class SPTrustedRootAuthority
    {
        public SPTrustedRootAuthority(string name, X509Certificate2 certificate)
        {
            Name = name;
            Certificate = certificate;
        }

        public string Name { get; private set; }
        public X509Certificate2 Certificate { get; private set; }
    }

    public class SPTrustedRootAuthorityCollection : IEnumerable
    {
        private readonly List<SPTrustedRootAuthority> authorities = new List<SPTrustedRootAuthority>();

        public SPTrustedRootAuthority this[string name] => authorities.FirstOrDefault(a => a.Name == name);

        public SPTrustedRootAuthority Add(SPTrustedRootAuthority authority)
        {
            authorities.Add(authority);
            return authority;
        }

        public IEnumerator GetEnumerator()
        {
            return authorities.ToList().GetEnumerator();
        }
    }
}
