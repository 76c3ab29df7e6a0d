/*
 * Serves images stored as resources of this assembly through one lazily created shared instance.
 * Plain images go through the base ImageManager<Images>, where GetIndex maps each enum value to
 * its integer value. Flag images go through a nested ImageManager<FlagsImages> that is made on
 * first request and kept in a static field. Special images are loaded by a resource name built
 * from the assembly name.
 */
using System.Drawing;
using System.Reflection;

using QuateTo.Tools;

namespace AlnoLix.Resource
{
    public sealed class ImageManager : ImageManager<Images>
    {
        #region Instance
        private static ImageManager instance;

        private ImageManager()
        {}

        public static ImageManager Singleton
        {
            get
            {
                if (instance == null)
                {
                    instance = new ImageManager();
                }

                return instance;
            }
        }

        private static FlagManager flagManager;

        public Image GetImage(FlagsImages image)
        {
            if (flagManager == null)
            {
                flagManager = new FlagManager();
            }

            return flagManager.GetImage(image);
        }

        public Image GetImage(SpecialImages image)
        {
            string filename = null;

            switch (image)
            {
                case SpecialImages.RepositoryWizard:
                    filename = "repository_wizard.png";
                    break;
            }

            // For RepositoryWizard the name is "<assembly name>.Images.repository_wizard.png". Any
            // other value leaves filename null, which string.Format writes as empty.
            return LoadImage(string.Format("{0}.Images.{1}", GetType().Assembly.GetName().Name, filename));
        }

        protected override Assembly ResourceAssembly
        {
            get { return GetType().Assembly; }
        }

        protected override int GetIndex(Images image)
        {
            return (int)image;
        }

        private class FlagManager : ImageManager<FlagsImages>
        {
            protected override Assembly ResourceAssembly
            {
                get { return GetType().Assembly; }
            }

            protected override int GetIndex(FlagsImages image)
            {
                return (int)image;
            }
        }
        #endregion
    }
}
