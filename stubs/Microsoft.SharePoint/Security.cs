// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll): users, groups, permission
// levels (role definitions) and role assignments, kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.SharePoint
{
    [Flags]
    public enum SPBasePermissions : ulong
    {
        EmptyMask = 0,
        ViewListItems = 0x1,
        AddListItems = 0x2,
        EditListItems = 0x4,
        DeleteListItems = 0x8,
        ViewVersions = 0x40,
        ViewFormPages = 0x1000,
        ManageWeb = 0x40000000,
        Open = 0x10000,
        ManagePersonalViews = 0x200000,
        AddDelPrivateWebParts = 0x10000000,
        UpdatePersonalWebParts = 0x20000000,
        EditMyUserInfo = 0x1000000000,
        FullMask = 0x7FFFFFFFFFFFFFFF
    }

    public enum SPRoleType
    {
        None,
        Guest,
        Reader,
        Contributor,
        WebDesigner,
        Administrator,
        Editor
    }

    public class SPRoleDefinition
    {
        public SPRoleDefinition()
        {
        }

        internal SPRoleDefinition(string name, SPRoleType type, SPBasePermissions permissions)
        {
            Name = name;
            Type = type;
            BasePermissions = permissions;
        }

        public int Id { get; internal set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public SPBasePermissions BasePermissions { get; set; }
        public SPRoleType Type { get; private set; }

        /// <summary>
        /// Does nothing in this stub, because changes to the name, description or permissions
        /// already live on the object; in SharePoint, Update saves those changes to the web's role
        /// definitions.
        /// </summary>
        public void Update()
        {
        }
    }

    public class SPRoleDefinitionCollection : IEnumerable
    {
        private readonly List<SPRoleDefinition> definitions = new List<SPRoleDefinition>();

        /// <summary>
        /// Seeds only Full Control, Contribute and Read, and ignores the web argument. A SharePoint
        /// web with its default permission levels also has others, such as Design, Edit and Limited
        /// Access.
        /// </summary>
        internal SPRoleDefinitionCollection(SPWeb web)
        {
            const SPBasePermissions read = SPBasePermissions.ViewListItems | SPBasePermissions.ViewVersions | SPBasePermissions.ViewFormPages | SPBasePermissions.Open;
            const SPBasePermissions contribute = read | SPBasePermissions.AddListItems | SPBasePermissions.EditListItems | SPBasePermissions.DeleteListItems
                                                 | SPBasePermissions.ManagePersonalViews | SPBasePermissions.AddDelPrivateWebParts | SPBasePermissions.UpdatePersonalWebParts | SPBasePermissions.EditMyUserInfo;
            Add(new SPRoleDefinition("Full Control", SPRoleType.Administrator, SPBasePermissions.FullMask));
            Add(new SPRoleDefinition("Contribute", SPRoleType.Contributor, contribute));
            Add(new SPRoleDefinition("Read", SPRoleType.Reader, read));
        }

        public int Count => definitions.Count;
        public SPRoleDefinition this[string name] => definitions.FirstOrDefault(d => d.Name == name) ?? throw new SPException("Permission level cannot be found: " + name);
        public SPRoleDefinition this[int index] => definitions[index];

        public SPRoleDefinition GetByType(SPRoleType roleType)
        {
            return definitions.FirstOrDefault(d => d.Type == roleType) ?? throw new SPException("Permission level cannot be found.");
        }

        public void Add(SPRoleDefinition role)
        {
            if (definitions.Any(d => d.Name == role.Name))
            {
                throw new SPException("A permission level with this name already exists.");
            }
            role.Id = definitions.Count + 1073741825;
            definitions.Add(role);
        }

        public void Delete(string name)
        {
            definitions.Remove(this[name]);
        }

        public IEnumerator GetEnumerator()
        {
            return definitions.ToList().GetEnumerator();
        }
    }

    public class SPRoleDefinitionBindingCollection : IEnumerable
    {
        private readonly List<SPRoleDefinition> bindings = new List<SPRoleDefinition>();

        public int Count => bindings.Count;

        public void Add(SPRoleDefinition roleDefinition)
        {
            if (!bindings.Contains(roleDefinition))
            {
                bindings.Add(roleDefinition);
            }
        }

        public bool Contains(SPRoleDefinition roleDefinition)
        {
            return bindings.Contains(roleDefinition);
        }

        public IEnumerator GetEnumerator()
        {
            return bindings.GetEnumerator();
        }
    }

    public class SPRoleAssignment
    {
        public SPRoleAssignment(SPPrincipal principal)
        {
            Member = principal;
        }

        public SPPrincipal Member { get; private set; }
        public SPRoleDefinitionBindingCollection RoleDefinitionBindings { get; } = new SPRoleDefinitionBindingCollection();
    }

    public partial class SPRoleAssignmentCollection : IEnumerable
    {
        private readonly List<SPRoleAssignment> assignments = new List<SPRoleAssignment>();

        public int Count => assignments.Count;

        public void Add(SPRoleAssignment roleAssignment)
        {
            assignments.RemoveAll(a => a.Member == roleAssignment.Member);
            assignments.Add(roleAssignment);
        }

        internal SPRoleDefinitionBindingCollection RolesOf(SPUser user, SPRoleAssignmentCollection inherited)
        {
            var roles = new SPRoleDefinitionBindingCollection();
            foreach (SPRoleAssignment assignment in assignments.Concat(inherited == this ? new List<SPRoleAssignment>() : inherited.assignments)
                         .Where(a => a.Member == user || (a.Member is SPGroup && ((SPGroup)a.Member).Users.Contains(user))))
            {
                foreach (SPRoleDefinition role in assignment.RoleDefinitionBindings)
                {
                    roles.Add(role);
                }
            }
            return roles;
        }

        internal bool Grants(SPUser user, SPBasePermissions permissions)
        {
            SPBasePermissions granted = SPBasePermissions.EmptyMask;
            foreach (SPRoleAssignment assignment in assignments.Where(a => a.Member == user || (a.Member is SPGroup && ((SPGroup)a.Member).Users.Contains(user))))
            {
                foreach (SPRoleDefinition role in assignment.RoleDefinitionBindings)
                {
                    granted |= role.BasePermissions;
                }
            }
            return (granted & permissions) == permissions;
        }

        public IEnumerator GetEnumerator()
        {
            return assignments.ToList().GetEnumerator();
        }
    }

    public abstract partial class SPMember
    {
    }

    public abstract partial class SPPrincipal : SPMember
    {
        private static int lastId;

        protected SPPrincipal(string name)
        {
            Name = name;
            ID = ++lastId;
        }

        public int ID { get; private set; }
        public string Name { get; set; }
    }

    public partial class SPUser : SPPrincipal
    {
        /// <summary>A user of the in-memory farm; the host makes its accounts with this.</summary>
        public SPUser(string loginName, string name, bool isSiteAdmin) : base(name)
        {
            LoginName = loginName;
            IsSiteAdmin = isSiteAdmin;
        }

        public string LoginName { get; private set; }
        public string Notes { get; set; }
        public bool IsSiteAdmin { get; set; }
        public SPRegionalSettings RegionalSettings { get; set; }
    }

    public partial class SPUserCollection : IEnumerable
    {
        private readonly List<SPUser> users = new List<SPUser>();

        public int Count => users.Count;
        public SPUser this[string loginName] => users.FirstOrDefault(u => u.LoginName.Equals(loginName, StringComparison.OrdinalIgnoreCase)) ?? throw new SPException("User cannot be found.");

        public void Add(SPUser user)
        {
            if (!users.Contains(user))
            {
                users.Add(user);
            }
        }

        internal bool Contains(SPUser user)
        {
            return users.Contains(user);
        }

        public IEnumerator GetEnumerator()
        {
            return users.ToList().GetEnumerator();
        }
    }

    public partial class SPGroup : SPPrincipal
    {
        internal SPGroup(string name, string description) : base(name)
        {
            Description = description;
        }

        public string Description { get; set; }
        public SPUserCollection Users { get; } = new SPUserCollection();

        public void AddUser(SPUser user)
        {
            Users.Add(user);
        }

        /// <summary>
        /// Does nothing in this stub, since changes to the description and users already live on
        /// the in-memory group; in SharePoint, Update writes the group's changed properties back to
        /// the site collection.
        /// </summary>
        public void Update()
        {
        }
    }

    public partial class SPGroupCollection : IEnumerable
    {
        private readonly List<SPGroup> groups = new List<SPGroup>();

        internal SPGroupCollection()
        {
        }
        public int Count => groups.Count;
        public SPGroup this[string name] => groups.FirstOrDefault(g => g.Name == name) ?? throw new SPException("Group cannot be found.");

        /// <summary>
        /// The owner argument is never used here, so the new group has no owner; SharePoint makes
        /// the given member the owner of the group it creates.
        /// </summary>
        public void Add(string name, SPMember owner, SPUser defaultUser, string description)
        {
            if (groups.Any(g => g.Name == name))
            {
                throw new SPException("The specified name is already in use.");
            }
            var group = new SPGroup(name, description);
            if (defaultUser != null)
            {
                group.AddUser(defaultUser);
            }
            groups.Add(group);
        }

        public IEnumerator GetEnumerator()
        {
            return groups.ToList().GetEnumerator();
        }
    }
}
