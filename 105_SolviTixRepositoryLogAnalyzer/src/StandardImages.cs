using AlnoLix.Resource;

namespace SolviTix.Repository.LogAnalyzer
{
    /// <summary>
    /// The node icons of the log levels: indexes into the icon list of the entries view
    /// (AlnoLix.Resource's ImageManager.Singleton.ImageList).
    /// </summary>
    internal static class StandardImages
    {
        public const int Cross = (int)Images.Error;
        public const int Warning = (int)Images.Exclamation;
        public const int Information = (int)Images.Info;
        public const int Book = (int)Images.Log;
    }
}
