/*
 * Describes one database interface for administration. The constructor derives a two-part Version
 * and a display description from the name. The Enabled setter forwards each real state change to
 * the administration object as an activate or deactivate action keyed by the Interface string. All
 * other properties are fixed once constructed.
 */
using System;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Resource;

namespace AlnoLix.ServerLibrary
{
    internal class DatabaseInterfaceInfo : IDatabaseInterfaceInfo
    {
        #region Construction

        IDWCoreAdministration _administration;
        bool _enabled;

        public DatabaseInterfaceInfo(IDWCoreAdministration administration, Guid id, string name, string version, bool enabled)
        {
            _administration = administration;
            Id = id;
            Name = name;
            Interface = version;
            Version = new Version(name);
            Version = new Version(Version.Major, Version.Minor, 0, 0);
            _enabled = enabled;
            Description = GetDbInterfaceDescription(Name);
        }//public DatabaseInterfaceInfo(...)

        #endregion //Construction

        #region IDatabaseInterfaceInfo Members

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
                // Assigning the current value returns early, so no action reaches the
                // administration object and repeated assignments of the same state have no side
                // effect.
                if (_enabled == value)
                {
                    //Nothing to do
                    return;
                }
                _enabled = value;
                // true sends Activate and false sends Deactivate, keyed
                // by Interface.
                _administration.DatabaseInterfaceAction(Interface, _enabled ? DatabaseInterfaceActionStyle.Activate : DatabaseInterfaceActionStyle.Deactivate);
            }//set
        }

        public override string ToString()
        {
            // Shows Name followed by Interface in parentheses.
            return string.Format("{0} ({1})", Name, Interface);
        }//public override string ToString()

        #endregion //IDatabaseInterfaceInfo Members

        #region Static Methods

        /// <summary>
        /// Matches the exact string passed in, which the constructor takes from Name, so "1.10" and
        /// "1.1" hit different cases and any other text, such as "1.9.0", falls through to an empty
        /// description. Each case formats the shared resource template with the version and its own
        /// fixed second argument.
        /// </summary>
        private static string GetDbInterfaceDescription(string version)
        {
            string strDescription = string.Empty;

            switch (version)
            {
                case "1.0":
                    strDescription = string.Format(Strings_Server.DbInterface_Description, version, "5.0 - 5.0.1");
                    break;
                case "1.1":
					strDescription = string.Format(Strings_Server.DbInterface_Description, version, "5.0.2 - 5.0.3");
                    break;
                case "1.2":
					strDescription = string.Format(Strings_Server.DbInterface_Description, version, "5.1");
                    break;
                case "1.3":
					strDescription = string.Format(Strings_Server.DbInterface_Description, version, "5.1.1 - 5.1.4");
                    break;
                case "1.4":
					strDescription = string.Format(Strings_Server.DbInterface_Description, version, "5.2 - 5.2.3");
                    break;
                case "1.5":
                    strDescription = string.Format(Strings_Server.DbInterface_Description, version, "10.0 - 10.0.2");
                    break;
                case "1.6":
                    strDescription = string.Format(Strings_Server.DbInterface_Description, version, "10.1 - 10.1.1");
                    break;
                case "1.7":
                    strDescription = string.Format(Strings_Server.DbInterface_Description, version, "10.1.2 - 10.1.3");
                    break;
                case "1.8":
                    strDescription = string.Format(Strings_Server.DbInterface_Description, version, "10.1.4");
                    break;
                case "1.9":
                    strDescription = string.Format(Strings_Server.DbInterface_Description, version, "10.1.5 - 10.1.7");
                    break;
                case "1.10":
                	strDescription = string.Format(Strings_Server.DbInterface_Description, version, "10.3");
                    break;
                case "1.11":
                	strDescription = string.Format(Strings_Server.DbInterface_Description, version, "10.3.1 - 10.3.2");
                    break;

            }
            return strDescription;
        }//private static string GetDbInterfaceDescription(string version)

        #endregion //Static Methods
    }//internal class DatabaseInterfaceInfo : IDatabaseInterfaceInfo
}
