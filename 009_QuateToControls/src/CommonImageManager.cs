/*
 * Provides one lazily created CommonImageManager for the CommonImages enum: the first Singleton
 * read constructs it, and later reads return the same object. It names its own assembly as the
 * resource source for the ImageManager base.
 */
using System.Reflection;
using QuateTo.Tools;

namespace QuateTo.Controls
{
    /// <summary>
    /// Contains all torvodex.kit common controls images.
    /// </summary>
    public sealed class CommonImageManager : ImageManager<CommonImages>
    {
        private static CommonImageManager instance = null;

        private CommonImageManager()
        { }

        /// <summary>
        /// Returns the image manager singleton.
        /// </summary>
        public static CommonImageManager Singleton
        {
            get
            {
                if (instance == null)
                {
                    instance = new CommonImageManager();
                }

                return instance;
            }
        }

        protected override Assembly ResourceAssembly 
        {
            get
            {
                return GetType().Assembly;
            }
        }

        /// <summary>
        /// Each enum value's numeric value serves as its image index.
        /// </summary>
        protected override int GetIndex(CommonImages image)
        {
            return (int)image;
        }
    }
}
