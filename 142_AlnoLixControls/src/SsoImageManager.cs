/*
 * Builds one 16×16, 32-bit image strip for single-sign-on tree icons and turns an icon kind plus a
 * provider into an image or a strip position. The strip starts with seven fixed icons at indices
 * 0–6, whose positions equal the SsoImageKind values. Behind them come three icons for each SSO
 * provider. Create fills the fixed part and then calls Refresh, which cuts the strip back to those
 * seven icons and appends each provider's provider, group and user icons while recording where
 * each provider's block starts. The GetImage and GetImageIndex overloads accept the provider as an
 * SsoDefinition.Provider value or as a Guid. They read the fixed icons for the Basic provider or
 * an empty Guid, and otherwise add the kind to the provider's start index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ZalneZa.Repository.Sso;
using QuateTo.Tools;
using AlnoLix.Resource;
using AlnoLix.Tree;
using ImageResource = AlnoLix.Resource.ImageManager;

namespace AlnoLix.Controls
{
    public sealed class SsoImageManager : ZalneZa.Common.UserInterface.ImageManager<SsoImages>
    {
        /// <summary>
        /// Maps a provider's ProviderType Guid to the strip index of its first (provider) icon;
        /// Refresh replaces the whole dictionary each time it runs.
        /// </summary>
        private Dictionary<Guid, int> providerIconIndices;
        private int indexBasic;

        /// <summary>
        /// Private, so code outside this class gets instances only from Create, which adds the
        /// single ImageList this list then holds at position 0.
        /// </summary>
        private SsoImageManager()
        {
            ImageLists = new System.Collections.Generic.List<ImageList>();
        }

        public static SsoImageManager Create(Root root)
        {
            // just one image strip for all images
            ImageList allIcons = new ImageList();
            allIcons.ColorDepth = ColorDepth.Depth32Bit;
            allIcons.TransparentColor = Color.Transparent;
            allIcons.ImageSize = new Size(16, 16);
            SsoImageManager instance = new SsoImageManager();
            instance.ImageLists.Add(allIcons);

            // security server icons
            allIcons.Images.Add(ImageResource.Singleton.GetImage(Images.TabSecurityServer));
            allIcons.Images.Add(ImageResource.Singleton.GetImage(Images.SsoUserGroup));
            allIcons.Images.Add(ImageResource.Singleton.GetImage(Images.SsoUser));
            allIcons.Images.Add(ImageResource.Singleton.GetImage(Images.SsoUserNoSecurityServer));
            // indexBasic is 4, the first basic icon; SsoImageKind values are already strip
            // indices, so Basic-provider lookups use them as they are.
            instance.indexBasic = allIcons.Images.Count;

            // basic icons
            allIcons.Images.Add(ImageResource.Singleton.GetImage(Images.Unknown));
            allIcons.Images.Add(ImageResource.Singleton.GetImage(Images.Warn));
            allIcons.Images.Add(ImageResource.Singleton.GetImage(Images.TabUsersGroups));
            
            // Refresh needs the seven fixed icons already in place, because it keeps exactly the
            // first seven and appends provider blocks after them.
            instance.Refresh(root);

            return instance;
        }

        public Image GetImage(SsoImageKind type, SsoDefinition.Provider provider)
        {
            if (provider == SsoDefinition.Provider.Basic)
            {
                // Example: Warning (5) gives index 5.
                return GetImage((int)type, 0);
            }
            int iconIndex;
            if (providerIconIndices.TryGetValue(SsoDefinition.GetProviderId(provider), out iconIndex))
            {
                // Example: with two providers, the second starts at 10, so Group (1) gives index
                // 11, that provider's group icon.
                return GetImage(iconIndex + (int)type, 0);
            }
            return null;
        }

        public Image GetImage(SsoImageKind type, Guid provider)
        {
            // Guid.Empty is treated like the Basic provider and reads the fixed icons directly by
            // kind.
            if (provider == Guid.Empty)
            {
                return GetImage((int)type, 0);
            }
            int iconIndex;
            if (providerIconIndices.TryGetValue(provider, out iconIndex))
            {
                return GetImage(iconIndex + (int)type, 0);
            }
            return null;
        }

        /// <summary>
        /// Same lookup as GetImage but returns the strip position; -1 means the provider has no
        /// icon block.
        /// </summary>
        public int GetImageIndex(SsoImageKind type, SsoDefinition.Provider provider)
        {
            if (provider == global::ZalneZa.Repository.Sso.SsoDefinition.Provider.Basic)
            {
                return (int)type;
            }
            int iconIndex;
            if (providerIconIndices.TryGetValue(SsoDefinition.GetProviderId(provider), out iconIndex))
            {
                return iconIndex + (int)type;
            }
            return -1;
        }

        public int GetImageIndex(SsoImageKind type, Guid provider)
        {
            if (provider == Guid.Empty)
            {
                return (int)type;
            }
            int iconIndex;
            if (providerIconIndices.TryGetValue(provider, out iconIndex))
            {
                return iconIndex + (int)type;
            }
            return -1;
        }

        public void Refresh(Root root)
        {
            // basicCount is 7 (Role is 6) and doubles as the next free strip index while provider
            // icons are appended.
            int basicCount = (int)SsoImageKind.LastOne + 1;
            ImageList allIcons = ImageLists[0];
            // Removing at index 7 until seven images remain drops the previous provider blocks, so
            // repeated Refresh calls don't pile up icons.
            while (allIcons.Images.Count > basicCount)
            {
                allIcons.Images.RemoveAt(basicCount);
            }

            providerIconIndices = new Dictionary<Guid, int>();
            foreach (ISsoProviderInformation provider in root.SsoManagement.Providers)
            {
                allIcons.Images.Add(provider.ProviderIconSmall);
                allIcons.Images.Add(provider.GroupIconSmall);
                allIcons.Images.Add(provider.UserIconSmall);

                // Example: the first provider gets 7 (icons 7, 8, 9), the next one 10.
                // Dictionary.Add throws ArgumentException if two providers report the same
                // ProviderType.
                providerIconIndices.Add(provider.ProviderType, basicCount);
                basicCount += 3;
            }
        }

        // --------------------------------------------------------------------
        #region ImageManager<SsoImages> overrides

        /// <summary>
        /// Get the resource assembly of the control on that the image manager is working on.
        /// </summary>
        /// <returns>null</returns>
        protected override Assembly ResourceAssembly
        {
            get
            {
                return null;
            }
        }

        protected override string GetImageStripName(ImageSize size)
        {
            return null;
        }

        /// <summary>
        /// SsoImages values are used directly as positions in the strip.
        /// </summary>
        protected override int GetIndex(SsoImages image)
        {
            return (int)image;
        }

        #endregion
    }


    /// <summary>
    /// All seven values are fixed strip positions; with a provider, only Server, Group and User
    /// (0–2) land inside that provider's three-icon block.
    /// </summary>
    public enum SsoImageKind
    {
        Server,     // security server
        Group,      // user group
        User,       // user
        UserNoSecurityServer,       // user
        Unknown,
        Warning,
        Role,       // role
        LastOne = Role
    }
}
