using System.ComponentModel;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// Base class for object folder property pages
    /// </summary>
    [TypeConverter(typeof(ObjectFolderTypeConverter))]
    public class ObjectFolderPropertiesBase
    {
        /// <summary>
        /// Set once in the constructor; this class never replaces it.
        /// </summary>
        private IObjectFolder _objectFolder;

        /// <summary>
        /// Gets the folder shown on the property page
        /// </summary>
        public IObjectFolder ObjectFolder
        {
            get
            {
                return _objectFolder;
            }
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="objectFolder">Folder object</param>
        public ObjectFolderPropertiesBase(IObjectFolder objectFolder)
        {
            _objectFolder = objectFolder;
        }
    }
}
