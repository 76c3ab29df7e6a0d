namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Public static fields, so any caller can change these defaults for every later connection.
    /// </summary>
    public static class DatabaseAliasDefaults
    {
        /// <summary>
        /// Language identifier number used as a default for Aleas connection
        /// </summary>
        public static int LanguageIdentifier = 0;
        /// <summary>
        /// Connection port number used as a default for Aleas connection
        /// </summary>
        public static int AleaPort = 8210;
        /// <summary>
        /// Secured connection port number used as a default for Aleas connection
        /// </summary>
        public static int AleaSecuredPort = 8211;
    }
}
