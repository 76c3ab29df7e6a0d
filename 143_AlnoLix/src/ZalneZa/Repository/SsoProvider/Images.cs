/*
 * Serves provider, group, user and toolbar images and icons from resources embedded in the
 * executing assembly, through static properties that all read one shared Instance. A provider
 * subclass sets the file names in its constructor and assigns Instance, so every static property
 * throws a NullReferenceException until that has happened. Images and icons are created once per
 * file name and kept in per-instance dictionaries. A load that fails returns null and is not
 * cached, so it is tried again on the next read.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace ZalneZa.Repository.SsoProvider
{
    internal class Images
    {
        /// <summary>
        /// Cache keyed by resource file name; every read of a name returns the same Image object,
        /// so callers share it.
        /// </summary>
        private Dictionary<string, Image> _images;
        private Dictionary<string, Icon> _icons;

        protected Images()
        {
            _images = new Dictionary<string, Image>();
            _icons = new Dictionary<string, Icon>();
            // Toolbar image names are set here and apply to every subclass unless its constructor
            // overwrites them, since the subclass constructor runs afterwards.
            RefreshImageName = "Refresh_16.png";
            SearchImageName = "Search_16.png";
            PropertiesImageName = "Properties_16.png";
        }

        //// ICONS AND IMAGES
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

        /// <summary>
        /// Assigned by a subclass, such as the LDAP Images.Init, which sets it only while it is
        /// still null.
        /// </summary>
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

        /// <summary>
        /// Builds the icon from the cached bitmap through its HICON handle. If the image is missing
        /// or is not a Bitmap, the resulting exception is swallowed and null is returned; a null
        /// name returns null without any lookup.
        /// </summary>
        protected Icon LoadIcon(string name)
        {
            Icon icon = null;
            if (name != null && !_icons.TryGetValue(name, out icon))
            {
                try
                {
                    var bitmap = LoadImage(name) as Bitmap;
                    icon = Icon.FromHandle(bitmap.GetHicon());
                    _icons.Add(name, icon);
                }
                catch
                {
                }
            }
            return icon;
        }

        /// <summary>
        /// A null name, or a resource that cannot be found or decoded, gives null; only successful
        /// loads enter the cache.
        /// </summary>
        protected Image LoadImage(string name)
        {
            Image image = null;
            if (name != null && !_images.TryGetValue(name, out image))
            {
                try
                {
                    Stream data = GetResourceStream(name);
                    if (data != null)
                    {
                        image = new Bitmap(data);
                        _images.Add(name, image);
                    }
                }
                catch
                {
                }
            }
            return image;
        }

        private static Stream GetResourceStream(string resourceName)
        {
            if (string.IsNullOrEmpty(resourceName))
                return null;

            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // For Ldap_16.png in assembly X the resource looked up is X.Resources.Ldap_16.png;
                // a missing resource gives a null stream.
                return assembly.GetManifestResourceStream(string.Format("{0}.Resources.{1}", assembly.GetName().Name, resourceName));
            }
            catch
            {
            }
            return null;
        }
    }
}
