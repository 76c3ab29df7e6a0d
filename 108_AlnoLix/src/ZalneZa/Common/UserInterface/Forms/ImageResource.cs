/*
 * Loads PNG images embedded as manifest resources named after the assembly, returning a new Image
 * on each property read, or null if loading fails.
 */
using System;
using System.Drawing;
using System.Reflection;

namespace ZalneZa.Common.UserInterface.Forms {
    internal static class ImageResource {
        private static readonly string AboutTemplateResourceName = "AboutTemplate.png";
        private static readonly string SplashTemplateResourceName = "SplashTemplate.png";
        private static readonly string SplashTemplateShadowResourceName = "SplashTemplate_Shadow.png";
        
        public static Image SplashImage {
            get { return GetImage(SplashTemplateResourceName); }
        }

        public static Image SplashShadowImage {
            get { return GetImage(SplashTemplateShadowResourceName); }
        }

        public static Image AboutImage {
            get { return GetImage(AboutTemplateResourceName); }
        }

        public static Image AboutShadowImage {
            get { return GetImage(AboutTemplateResourceName); }
        }

        private static Image GetImage(string imageName) {
            try {
                // For an assembly named Foo, SplashImage reads Foo.Resources.SplashTemplate.png. A
                // missing resource or unreadable data throws, and the catch turns that into a null
                // result.
                return Image.FromStream(typeof(ImageResource).Assembly.GetManifestResourceStream(
                    string.Format("{0}.Resources.{1}", typeof(ImageResource).Assembly.GetName().Name, imageName)));
            } catch (Exception) {
            }
            return null;
        }
    }
}
