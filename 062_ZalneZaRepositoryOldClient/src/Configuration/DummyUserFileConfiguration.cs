/*
 * Stands in for a user file configuration that has no backing file. Loading only builds the
 * default configuration, saving and refreshing do nothing, and the instance reports itself as
 * read-only. No name or source is passed to the base.
 */
using System;
namespace ZalneZa.Repository.OldClient.Configuration
{
    /// <summary>
    /// Dummy Configuration which is required for user non AWARE configuration
    /// </summary>
    internal class DummyUserFileConfiguration : UserFileConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DummyUserFileConfiguration"/> class.
        /// </summary>
        /// <param name="parent">The parent configuration source.</param>
        public DummyUserFileConfiguration(ClientConfiguration parent)
            : base(parent, String.Empty, String.Empty)
        {
        }
        #region CreateInstance Overrides
        /// <summary>
        /// Creates an instance of the configuration...
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="source">The source.</param>
        /// <returns>
        /// The new configuration
        /// </returns>
        protected override Configuration CreateInstance(string name, string source)
        {
            // Ignores the name and source and returns a fresh dummy with the same parent, so any
            // copy made through CreateInstance is also a dummy.
            return new DummyUserFileConfiguration(Parent);
        }
        #endregion
        #region Abstract members ....
        /// <summary>
        /// Loads this instance.
        /// </summary>
        protected override void LoadInternal()
        {
            // Nothing is read from storage; the base's default configuration is the whole content.
            CreateDefaultConfiguration();
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        protected override void SaveInternal()
        {
            /*Do nothing*/
        }

        /// <summary>
        /// Refreshes  this instance.
        /// </summary>
        protected override void RefreshInternal()
        {
            /*Do nothing*/
        }

        /// <summary>
        /// Gets a value indicating whether this instance is read only.
        /// </summary>
        internal override bool IsReadOnly
        {
            // Always true; together with the empty SaveInternal, this means changes are never
            // written anywhere.
            get { return true; }
        }
        #endregion
    }
}
