namespace ZalneZa.Repository.OldClient.Configuration
{
    /// <summary>
    /// The accessor class for the current user's configuration file. Like the machine file it has a
    /// fixed name.
    /// </summary>
    internal class UserFileConfiguration : FileConfiguration
    {
        public UserFileConfiguration(ClientConfiguration parent, string name, string source)
            : base(parent, ConfigurationScope.User, name, source)
        {
        }

        /// <summary>
        /// Gets the name of the configuration
        /// </summary>
        public override string Name
        {
            get { return "User"; }
            // The name is fixed, so the setter ignores assigned values.
            set { }
        }

        protected override Configuration CreateInstance(string name, string source)
        {
            return new UserFileConfiguration(Parent, name, source);
        }
    }
}
