using System.Drawing;

namespace QuateTo.SplashScreen.Resources
{
    /// <summary>
    /// The images of the splash screen, embedded as "QuateTo.SplashScreen.Resources.&lt;name&gt;.png".
    /// </summary>
    internal static class ImageResource
    {
        internal static Bitmap AboutImage
        {
            get { return new Bitmap(typeof(ImageResource).Assembly.GetManifestResourceStream("QuateTo.SplashScreen.Resources.AboutImage.png")); }
        }
    }
}
