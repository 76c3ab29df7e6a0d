/*
 * Carries a database's name, description, version and stamp as settable properties behind
 * IDatabaseInfo.
 */
using System;

using AlnoLix.ServerAPI.Global;
using AlnoLix.Resource;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.ServerLibrary
{
    public class DatabaseInfo : IDatabaseInfo
    {
        #region Properties

        public string Name { get; set; }

        public string Description { get; set; }

        public string Version { get; set; }

        public string Stamp { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Sets all four properties directly from the arguments, with no validation.
        /// </summary>
        public DatabaseInfo(string name, string description, string version, string stamp)
            : base()
        {
            Name = name;
            Version = version;
            Stamp = stamp;
            Description = description;
        }

        #endregion
    }
}
