/*
 * Loads images embedded in the executing assembly, caches them by file name and turns them into
 * icons on request. The static properties forward to a single protected Instance, which must be
 * assigned before any of them is read. Each property passes one of the instance's name properties
 * to LoadImage or LoadIcon. Both loaders return null for a null name or a failed load and cache
 * only successes, so a missing resource is tried again on each call.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace ZalneZa.Repository.SsoProvider
{
    internal class Images
    {
        #region Construction

        /// <summary>
        /// Only the refresh, search and properties names get values here. The provider, group and
        /// user names stay null unless a derived class sets them, and their properties then return
        /// null.
        /// </summary>
        protected Images()
        {
            _images = new Dictionary<string, Image>();
            _icons = new Dictionary<string, Icon>();

            RefreshImageName = "Refresh_16.png";
            SearchImageName = "Search_16.png";
            PropertiesImageName = "Properties_16.png";
        }

        /// <summary>
        /// Caches keyed by resource file name. An image and an icon of the same name are cached
        /// separately.
        /// </summary>
        private Dictionary<string, Image> _images;
        private Dictionary<string, Icon> _icons;

        #endregion

        public static Image Provider
        {
            get { return Instance.LoadImage(Instance.ProviderIconName); }
        }

        public static Image ProviderLarge
        {
            get { return Instance.LoadImage(Instance.ProviderLargeIconName); }
        }

        public static Image Group
        {
            get { return Instance.LoadImage(Instance.GroupIconName); }
        }

        public static Image GroupLarge
        {
            get { return Instance.LoadImage(Instance.GroupLargeIconName); }
        }

        public static Image User
        {
            get { return Instance.LoadImage(Instance.UserIconName); }
        }

        public static Image UserLarge
        {
            get { return Instance.LoadImage(Instance.UserLargeIconName); }
        }

        /// <summary>
        /// Icon properties reuse the image file names and convert the cached bitmap.
        /// </summary>
        public static Icon ProviderIcon
        {
            get { return Instance.LoadIcon(Instance.ProviderIconName); }
        }

        public static Icon ProviderLargeIcon
        {
            get { return Instance.LoadIcon(Instance.ProviderLargeIconName); }
        }

        public static Icon GroupIcon
        {
            get { return Instance.LoadIcon(Instance.GroupIconName); }
        }

        public static Icon GroupLargeIcon
        {
            get { return Instance.LoadIcon(Instance.GroupLargeIconName); }
        }

        public static Icon UserIcon
        {
            get { return Instance.LoadIcon(Instance.UserIconName); }
        }

        public static Icon UserLargeIcon
        {
            get { return Instance.LoadIcon(Instance.UserLargeIconName); }
        }

        public static Image Refresh
        {
            get { return Instance.LoadImage(Instance.RefreshImageName); }
        }

        public static Image Search
        {
            get { return Instance.LoadImage(Instance.SearchImageName); }
        }

        public static Image Properties
        {
            get { return Instance.LoadImage(Instance.PropertiesImageName); }
        }

        #region Members

        protected static Images Instance { get; set; }

        protected string ProviderIconName { get; set; }
        protected string ProviderLargeIconName { get; set; }
        protected string GroupIconName { get; set; }
        protected string GroupLargeIconName { get; set; }
        protected string UserIconName { get; set; }
        protected string UserLargeIconName { get; set; }
        protected string RefreshImageName { get; set; }
        protected string SearchImageName { get; set; }
        protected string PropertiesImageName { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the icon from the cached or freshly loaded bitmap. If the image is missing, the
        /// bitmap is null and the call throws inside the try, so null is returned and nothing is
        /// cached.
        /// </summary>
        protected Icon LoadIcon(string name)
        {
            Icon result = null;
            if (name != null && !_icons.TryGetValue(name, out result))
            {
                try
                {
                    Bitmap bitmap = LoadImage(name) as Bitmap;
                    result = Icon.FromHandle(bitmap.GetHicon());
                    _icons.Add(name, result);
                }
                catch
                {
                    // Ignore Failure.
                }
            }

            return result;
        }

        protected Image LoadImage(string name)
        {
            Image result = null;
            // TryGetValue sets result to null on a miss, so a failed load below still returns
            // null.
            if (name != null && !_images.TryGetValue(name, out result))
            {
                try
                {
                    // Only a found resource stream produces a bitmap; a null stream leaves the
                    // result null and uncached.
                    Stream stream = GetResourceStream(name);
                    if (stream != null)
                    {
                        result = new Bitmap(stream);
                        _images.Add(name, result);
                    }
                }
                catch
                {
                    // Ignore Failure.
                }
            }

            return result;
        }

        private static Stream GetResourceStream(string resourceName)
        {
            // Null or empty names return null without touching the assembly.
            if (string.IsNullOrEmpty(resourceName))
                return null;

            try
            {
                Assembly thisExe = Assembly.GetExecutingAssembly();
                // Resources must sit under "<assembly name>.Resources.", for example
                // "SolviTix.Repository.FsSsoProvider.Resources.Search_16.png" for the assembly of
                // that name.
                return thisExe.GetManifestResourceStream(string.Format("{0}.Resources.{1}", thisExe.GetName().Name, resourceName));
            }
            catch
            {
                // Ignore Failure.
            }

            return null;
        }

        #endregion
    }
}
