using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Base class for Trees providing wrapper for DWCore.Tree
    /// </summary>
    public class DWCoreTreeWrapperBase
    {
        internal Tree.Root m_refDWCoreRoot;
        internal List<SsoProviderWrapper> providers;
        internal SsoImageManager imageManager;

        /// <summary>
        /// Creates a new instance of the <see cref="DWCoreTreeWrapperBase"/> class using the passed DWCore root.
        /// </summary>
        /// <param name="dwCoreRoot">The DWCore root.</param>
        public DWCoreTreeWrapperBase(Tree.Root dwCoreRoot)
        {
            m_refDWCoreRoot = dwCoreRoot;
            // The provider list must exist before the image manager is created from the same root.
            GetSsoProviders();
            imageManager = SsoImageManager.Create(dwCoreRoot);
        }


        internal SsoImageManager SsoImageManager
        {
            get
            {
                return imageManager;
            }
        }


        /// <summary>
        /// Refreshes the sso providers.
        /// </summary>
        public void RefreshSsoProviders()
        {
            // Reloads the backing collection first; the wrapper list and image manager are rebuilt
            // from it afterwards, in that order.
            m_refDWCoreRoot.SsoManagement.Providers.Refresh();
            GetSsoProviders();
            // Recreated after the provider list so the images match the refreshed providers.
            imageManager = SsoImageManager.Create(m_refDWCoreRoot);
        }

        private void GetSsoProviders()
        {
            // Rebuilt from scratch on every call, so entries from a previous refresh never linger.
            providers = new List<SsoProviderWrapper>();

            string basic = Resource.StringResource.Singleton.GetString("Res_Basic_Authentication");
            // The basic login entry always comes first and uses the empty Guid as its id, so a
            // lookup with Guid.Empty resolves to it.
            providers.Add(new SsoProviderWrapper(new Guid(), basic,basic));
            foreach (ZalneZa.Repository.Sso.ISsoProviderInformation info in m_refDWCoreRoot.SsoManagement.Providers)
            {
                providers.Add(new SsoProviderWrapper(info.ProviderType, info.Name,info.Name));
            }
        }

        /// <summary>
        /// Gets the provider by ID.
        /// </summary>
        /// <param name="guid">The ID of the provider.</param>
        /// <returns>The <see cref="SsoProviderWrapper"/> with the passed ID.</returns>
        public SsoProviderWrapper GetProvider(Guid guid)
        {
            // If two providers share an id, the first in list order wins, which makes basic login
            // take precedence for Guid.Empty.
            var result = providers.FirstOrDefault(p => p.ID == guid);
            if (result != null)
            {
                return result;
            }
            else
            {
                // An unknown id throws rather than returning null, so call DoesProviderExist first
                // when the id may be unknown.
                throw new AlnoLix.Tools.DWCoreSsoProviderException(Resource.Strings_Exceptions.Exp_DWCoreSsoProviderIDUnknown, new object[] { guid });
            }
        }

        /// <summary>
        /// Gets the display name of the provider.
        /// </summary>
        /// <param name="guid">The ID of the provider.</param>
        /// <returns>The name that should be shown to the user.</returns>
        public string GetProviderName(Guid guid)
        {
            foreach (SsoProviderWrapper p in this.providers)
            {
                if (p.ID == guid)
                {
                    return p.DisplayName;
                }
            }
            // Same exception as GetProvider for an unknown id.
            throw new AlnoLix.Tools.DWCoreSsoProviderException(Resource.Strings_Exceptions.Exp_DWCoreSsoProviderIDUnknown, new object[] { guid });
        }

        /// <summary>
        /// Determines if a Guid is a known sso provider.
        /// </summary>
        /// <param name="id">The Guid of the provider.</param>
        /// <returns>A bool.</returns>
        public bool DoesProviderExist(Guid id)
        {
            // A linear scan is enough, since the list holds one entry per provider plus basic
            // login.
            foreach (SsoProviderWrapper p in this.providers)
            {
                if (id == p.ID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the registered Sso providers.
        /// </summary>
        /// <value>The registered Sso providers.</value>
        /// <seealso cref="DoesProviderExist"/>
        public IEnumerable<SsoProviderWrapper> Providers
        {
            // Returns the live list, so a RefreshSsoProviders call swaps in a new list and earlier
            // enumerations keep the old one.
            get
            {
                return providers;
            }
        }
    }
}
