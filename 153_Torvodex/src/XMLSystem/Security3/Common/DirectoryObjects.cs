using System;
using System.Collections.Generic;

namespace XMLSystem.Security3.Common
{
    /// <summary>
    /// An entry read from the OpenLDAP directory: its ADs path, distinguished name, entryUUID, cn and
    /// display name.
    /// </summary>
    public abstract class DirectoryObject
    {
        public string Path { get; set; }

        public string DN { get; set; }

        public Guid UUID { get; set; }

        public string CN { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// A person (ou=People) with its login id.
    /// </summary>
    public class People : DirectoryObject
    {
        public string Uid { get; set; }
    }

    /// <summary>
    /// A role (ou=Roles): its numeric id, the cn of its occupants and whether it has sub-roles.
    /// </summary>
    public class Role : DirectoryObject
    {
        public Role()
        {
            Users = new List<string>();
        }

        public int RoleID { get; set; }

        public List<string> Users { get; private set; }

        public bool HasSubordinates { get; set; }

        /// <summary>
        /// Orders roles by the length of their DN, so a parent role comes before its sub-roles.
        /// </summary>
        public static int CompareDNByLength(Role x, Role y)
        {
            return (x.DN ?? string.Empty).Length.CompareTo((y.DN ?? string.Empty).Length);
        }
    }

    /// <summary>
    /// A permission (ou=Permissions).
    /// </summary>
    public class Permission : DirectoryObject
    {
    }

    /// <summary>
    /// A combination (ou=Combinations): the names of its permissions and of the roles it is given to.
    /// </summary>
    public class Combination : DirectoryObject
    {
        public Combination()
        {
            Permissions = new List<string>();
            Roles = new List<string>();
        }

        public List<string> Permissions { get; private set; }

        public List<string> Roles { get; private set; }
    }
}
