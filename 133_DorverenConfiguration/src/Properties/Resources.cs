namespace Dorveren.Configuration.Properties
{
    /// <summary>
    /// The wizard's resources: the picture at the top of its window (bg.png, embedded under this
    /// class's namespace).
    /// </summary>
    internal class Resources
    {
        internal static System.Drawing.Bitmap bg
        {
            get
            {
                using (System.IO.Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("Dorveren.Configuration.Properties.bg.png"))
                {
                    return new System.Drawing.Bitmap(stream);
                }
            }
        }
    }
}
