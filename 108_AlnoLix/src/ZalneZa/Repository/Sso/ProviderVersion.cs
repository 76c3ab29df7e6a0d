using AlnoLix.Global;
using AlnoLix.ServerAPI.Database;
using System;

namespace ZalneZa.Repository.Sso
{
    /// <summary>
    /// Class ProviderVersion
    /// </summary>
    public class ProviderVersion : ISsoProviderVersion
    {
        /// <summary>
        /// Construction
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        internal ProviderVersion(string name, string folder, DatabaseVersion from, DatabaseVersion to, Version runtimeVersion)
        {
            this.Name = name;
            this.SourceFolder = folder;
            this.From = from;
            this.To = to;
            this.RuntimeVersion = runtimeVersion;
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Source folder
        /// </summary>
        public string SourceFolder { get; private set; }

        /// <summary>
        /// From version
        /// </summary>
        public DatabaseVersion From { get; private set; }

        /// <summary>
        /// To versiom
        /// </summary>
        public DatabaseVersion To { get; private set; }

        /// <summary>
        /// Runtime version
        /// </summary>
        public Version RuntimeVersion { get; private set; }

        /// <summary>
        /// Check it belog a version
        /// </summary>
        /// <param name="version">version</param>
        /// <returns>true or false</returns>
        internal bool BelongsTo(DatabaseVersion version)
        {
            return (version >= this.From) && (this.To == null || version <= this.To);
        }

        /// <summary>
        /// Check it belog a version
        /// </summary>
        /// <param name="version">version</param>
        /// <returns>true or false</returns>
        internal bool BelongsTo(IDatabaseInterfaceInfo version)
        {
            // Converts the interface info first and then applies the same inclusive range.
            DatabaseVersion v = new DatabaseVersion(version.Version);
            return (v >= this.From) && (this.To == null || v <= this.To);
        }

        /// <summary>
        /// Format output
        /// </summary>
        /// <returns>text</returns>
        public override string ToString()
        {
            // An open range prints "?" as its upper end, for example "Name (1.0 - ?)".
            return string.Format("{0} ({1} - {2})", this.Name, this.From.InterfaceVersion, (this.To != null ? this.To.InterfaceVersion : "?" ));
        }

    }
}
