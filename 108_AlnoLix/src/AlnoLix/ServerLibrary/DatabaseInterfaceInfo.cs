/*
 * Describes one database interface and lets a caller turn it on or off. The constructor stores the
 * identifying values, derives a two-part Version from the name and a text description from a fixed
 * table of names, and keeps the administration object. Setting Enabled to a new value records it
 * and asks that administration object to enable or disable the interface named by Interface.
 */
using System;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Implements IDatabaseInterfaceInfo.
    /// </summary>
    internal class DatabaseInterfaceInfo : AlnoLix.ServerAPI.Database.IDatabaseInterfaceInfo
    {
        /// <summary>
        /// Used only by the Enabled setter, to apply a change of state.
        /// </summary>
        private AlnoLix.ServerAPI.Database.IGeneralAdministration _administration = null;
        /// <summary>
        /// The initial state comes from the constructor; later changes go through Enabled.
        /// </summary>
        private bool _enabled = false;

        public DatabaseInterfaceInfo(AlnoLix.ServerAPI.Database.IGeneralAdministration administration, Guid id, string name, string version, bool enabled)
        {
            _administration = administration;

            this.Id = id;
            this.Name = name;
            this.Interface = version;
            // The name is parsed as a version and then rebuilt with build and revision set to
            // zero. For example, "1.12" parses to major 1 and minor 12 with build and revision
            // undefined, and the next line turns it into 1.12.0.0. A name that is not a valid
            // version string makes the Version constructor throw.
            this.Version = new Version(name);
            this.Version = new Version(Version.Major, Version.Minor, 0, 0);

            _enabled = enabled;
            // Description is looked up from Name, so it must be set after Name.
            this.Description = GetDbInterfaceDescription(Name);
        }

        /// <summary>
        /// Shows the name followed by the interface in parentheses; for example, name 1.4 and
        /// interface abc give "1.4 (abc)".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1})", Name, Interface);
        }

        #region Utility functions

        /// <summary>
        /// Returns a description for the database interface
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        private static string GetDbInterfaceDescription(string version)
        {
            // Names are matched as exact strings, so "1.10" and "1.1" are different cases, and a
            // name not in the table, such as "2.0", leaves the description empty. Each matched
            // name supplies itself and a fixed range string as the two arguments to the resource
            // format.
            string description = string.Empty;
            switch (version)
            {
                case ("1.0"):
                    description = string.Format(AlnoLix.Resource.Strings_Server.DbInterface_Description, version, "5.0 - 5.0.1");
                    break;
                case ("1.1"):
                    description = string.Format(AlnoLix.Resource.Strings_Server.DbInterface_Description, version, "5.0.2 - 5.0.3");
                    break;
                case ("1.2"):
                    description = string.Format(AlnoLix.Resource.Strings_Server.DbInterface_Description, version, "5.1");
                    break;
                case ("1.3"):
                    description = string.Format(AlnoLix.Resource.Strings_Server.DbInterface_Description, version, "5.1.1 - 5.1.4");
                    break;
                case ("1.4"):
                    description = string.Format(AlnoLix.Resource.Strings_Server.DbInterface_Description, version, "5.2 - 5.2.3");
                    break;
                case ("1.5"):
                    description = string.Format(AlnoLix.Resource.Strings_Server.DbInterface_Description, version, "10.0 - 10.0.2");
                    break;
                case ("1.6"):
                    description = string.Format(AlnoLix.Resource.Strings_Server.DbInterface_Description, version, "10.1 - 10.1.1");
                    break;
                case ("1.7"):
                    description = string.Format(AlnoLix.Resource.Strings_Server.DbInterface_Description, version, "10.1.2 - 10.1.3");
                    break;
                case ("1.8"):
                    description = string.Format(AlnoLix.Resource.Strings_Server.DbInterface_Description, version, "10.1.4");
                    break;
                case ("1.9"):
                    description = string.Format(AlnoLix.Resource.Strings_Server.DbInterface_Description, version, "10.1.5 - 10.1.7");
                    break;
                case ("1.10"):
                    description = string.Format(AlnoLix.Resource.Strings_Server.DbInterface_Description, version, "10.3");
                    break;
                case ("1.11"):
                    description = string.Format(AlnoLix.Resource.Strings_Server.DbInterface_Description, version, "10.3.1 - 10.3.2");
                    break;
                case ("1.12"):
                    description = string.Format(AlnoLix.Resource.Strings_Server.DbInterface_Description, version, "10.4");
                    break;
            }
            return description;
        }

        #endregion

        #region IDatabaseInterfaceInfo Members

        /// <summary>
        /// The private setters are used only by the constructor, so these values stay fixed after
        /// it; only Enabled can change.
        /// </summary>
        public Guid Id
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        public string Description
        {
            get;
            private set;
        }

        public string Interface
        {
            get;
            private set;
        }

        public Version Version
        {
            get;
            private set;
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                // If the value is the same, do not set the value.
                if (_enabled == value)
                {
                    return;
                }
                // Only a real change reaches the administration object, which is told Enable for
                // true or Disable for false and addresses the interface by Interface rather than
                // by Name.
                _enabled = value;
                _administration.DatabaseInterfaceAction(this.Interface, (_enabled ? AlnoLix.ServerAPI.Database.DatabaseInterfaceActionStyle.Enable : AlnoLix.ServerAPI.Database.DatabaseInterfaceActionStyle.Disable));
            }
        }

        #endregion
    }

}
