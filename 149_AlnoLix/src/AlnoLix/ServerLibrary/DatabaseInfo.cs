namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Plain holder for the four values that describe a database. The setters stay public, so any
    /// caller can change the values after construction.
    /// </summary>
    public class DatabaseInfo : ServerAPI.Database.IDatabaseInfo
    {
        #region Public properties

        public string Name { get; set; }

        public string Description { get; set; }

        public string Version { get; set; }

        public string Stamp { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the DatabaseInfo class.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="version"></param>
        /// <param name="stamp"></param>
        public DatabaseInfo(string name, string description, string version, string stamp)
        {
            // Each argument is stored exactly as passed. Null is accepted for every field.
            Name = name;
            Version = version;
            Stamp = stamp;
            Description = description;
        }
    
    }
}
