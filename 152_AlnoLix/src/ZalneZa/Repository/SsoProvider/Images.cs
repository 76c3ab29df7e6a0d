/*
 * Loads bitmaps and icons embedded as manifest resources of the executing assembly and caches them
 * by file name. Static getters read a name slot from the shared Instance, which a subclass sets,
 * and pass it to LoadImage or LoadIcon. LoadImage checks its dictionary and otherwise opens the
 * resource through GetResourceStream and stores the decoded Bitmap. LoadIcon builds on LoadImage,
 * converts that bitmap to an Icon and keeps it in a second dictionary. Failures are swallowed and
 * return null with nothing cached, so a later call tries again.
 */
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Collections.Generic;


namespace ZalneZa.Repository.SsoProvider
{
    /// <summary>
    /// Class encapsultes a set of Images and Icons. Each image is loaded from these same assembly
    /// When calling property getter of an image or an icon, the class will cache the image or icon
    /// </summary>
    internal class Images
    {
        /// <summary>
        /// Caches keyed by resource file name. An entry is added only after a successful load, so
        /// each name maps to one object that every later call reuses.
        /// </summary>
        private Dictionary<string, Image> _images;
        private Dictionary<string, Icon> _icons;

        protected Images()
        {
            _images = new Dictionary<string, Image>();
            _icons = new Dictionary<string, Icon>();

            // Only these three names get defaults here. The provider, group and user slots stay
            // null until a subclass sets them, and while they are null their getters return null.
            RefreshImageName = "Refresh_16.png";
            SearchImageName = "Search_16.png";
            PropertiesImageName = "Properties_16.png";
        }

        #region static properties

        /// <summary>
        /// Every static getter dereferences Instance, so a subclass must assign it before any
        /// getter is read; if it is still null, the call throws.
        /// </summary>
        public static Image Provider
        {
            get
            {
                return Instance.LoadImage(Instance.ProviderIconName);
            }
        }

        public static Image ProviderLarge
        { 
            get
            {
                return Instance.LoadImage(Instance.ProviderLargeIconName);
            }
        }

        public static Image Group
        {
            get
            {
                return Instance.LoadImage(Instance.GroupIconName);
            }
        }

        public static Image GroupLarge
        {
            get
            {
                return Instance.LoadImage(Instance.GroupLargeIconName);
            }
        }

        public static Image User
        {
            get
            {
                return Instance.LoadImage(Instance.UserIconName);
            }
        }

        public static Image UserLarge
        { 
            get
            {
                return Instance.LoadImage(Instance.UserLargeIconName);
            }
        }

        public static Icon ProviderIcon
        { 
            get
            {
                return Instance.LoadIcon(Instance.ProviderIconName);
            }
        }

        public static Icon ProviderLargeIcon
        { 
            get
            {
                return Instance.LoadIcon(Instance.ProviderLargeIconName);
            }
        }

        public static Icon GroupIcon
        {
            get
            {
                return Instance.LoadIcon(Instance.GroupIconName);
            }
        }

        public static Icon GroupLargeIcon
        { 
            get
            {
                return Instance.LoadIcon(Instance.GroupLargeIconName);
            }
        }

        public static Icon UserIcon
        {
            get
            {
                return Instance.LoadIcon(Instance.UserIconName);
            }
        }

        public static Icon UserLargeIcon
        { 
            get
            {
                return Instance.LoadIcon(Instance.UserLargeIconName);
            }
        }

        public static Image Refresh
        {
            get
            {
                return Instance.LoadImage(Instance.RefreshImageName);
            }
        }

        public static Image Search
        {
            get
            {
                return Instance.LoadImage(Instance.SearchImageName);
            }
        }

        public static Image Properties
        {
            get
            {
                return Instance.LoadImage(Instance.PropertiesImageName);
            }
        }

        #endregion

        #region protected static properties

        /// <summary>
        /// Shared by the base class and all subclasses. Whichever object is stored here decides
        /// which names and caches the static getters use.
        /// </summary>
        protected static Images Instance { get; set; }

        #endregion

        #region protected properties

        protected string ProviderIconName { get; set; }
        protected string ProviderLargeIconName { get; set; }
        protected string GroupIconName { get; set; }
        protected string GroupLargeIconName { get; set; }
        protected string UserIconName { get; set; }
        protected string UserLargeIconName {get; set; }

        protected string RefreshImageName { get; set; }
        protected string SearchImageName { get; set; }
        protected string PropertiesImageName { get; set; }

        #endregion

        #region protected methods

        protected Icon LoadIcon(string name)
        {
            Icon icon = null;
            // A null name skips the lookup and returns null. A cache hit returns the stored icon
            // without touching the resource.
            if (name != null && !_icons.TryGetValue(name, out icon))
            {
                try
                {
                    // The bitmap comes through LoadImage, so it is also cached in _images under
                    // the same name. If the resource is missing, source is null and GetHicon
                    // throws; the catch swallows this, and null is returned with no icon cached.
                    Bitmap source = LoadImage(name) as Bitmap;
                    icon = Icon.FromHandle(source.GetHicon());

                    _icons.Add(name, icon);
                }
                catch {}
            }
            return icon;
        }

        protected Image LoadImage(string name)
        {
            Image image = null;
            // A null name or a cache hit skips loading entirely; a hit returns the stored Bitmap.
            if (name != null && !_images.TryGetValue(name, out image))
            {
                // Tries to load new image only if the image is not found in the cache
                try
                {
                    Stream stream = GetResourceStream(name);
                    // A missing resource gives a null stream. The image stays null and no entry is
                    // written, so the next call repeats the lookup.
                    if (stream != null)
                    {
                        image = new Bitmap (stream);
                        _images.Add(name, image);
                    }
                }
                catch {}
            }
            return image;
        }
        #endregion

        #region private methods

        private static Stream GetResourceStream(string resourceName)
        {
            // Empty names return null here rather than building a key that ends in ".Resources.".
            if (string.IsNullOrEmpty(resourceName))
            {
                return null;
            }
            try 
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                // For example, an assembly named Foo and the name Search_16.png give the key
                // Foo.Resources.Search_16.png. GetManifestResourceStream returns null when no
                // embedded resource has that full name.
                string completeName = string.Format("{0}.Resources.{1}", asm.GetName().Name, resourceName);
                
                return asm.GetManifestResourceStream(completeName);
            }
            catch{}
            return null;
        }

        #endregion
    }
}
