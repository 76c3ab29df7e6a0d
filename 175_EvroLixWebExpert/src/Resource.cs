/*
 * Serves images embedded as manifest resources in the executing assembly through one lazily
 * created shared instance.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;

namespace EvroLix.WebExpert
{
    public class Resource
    {
        #region Constants

        private const string c_AboutImageResourceName = "EvroLix.WebExpert.Resources.ExpertAbout.jpg";

        #endregion

        #region Singleton

        /// <summary>
        /// Created on the first read of Instance and reused after that; the constructor is private,
        /// so no other code can create one.
        /// </summary>
        private static Resource s_Resource;

        public static Resource Instance
        {
            get
            {
                if (s_Resource == null)
                    s_Resource = new Resource();
                return s_Resource;
            }
        }

        #endregion

        #region Constructor/Destructor

        private Resource()
        { 
        }

        #endregion
        
        #region Methods

        public Image GetEmbeddedAboutImage()
        {
            return GetEmbeddedImage(c_AboutImageResourceName);
        }

        /// <summary>
        /// Compares the given name with every manifest resource name, ignoring case, decodes the
        /// first match into an Image, and returns null when no name matches.
        /// </summary>
        public Image GetEmbeddedImage(string resourceName)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string[] resources = assembly.GetManifestResourceNames();
            foreach (string resource in resources)
            {
                if (String.Compare(resource, resourceName, true) == 0)
                {
                    Stream stream = assembly.GetManifestResourceStream(resource);
                    Image image = Image.FromStream(stream);
                    return image;
                }
            }
            return null;
        }

        #endregion

    }
}
