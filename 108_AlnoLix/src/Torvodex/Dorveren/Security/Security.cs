using System.Collections.Generic;

namespace Torvodex.Dorveren.Security
{
    /// <summary>
    /// Security object representing a tenant.
    /// </summary>
    public sealed class Tenant : SecurityObject
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Tenant()
        {
        }
    }

    /// <summary>
    /// Security object representing an accounting entity.
    /// </summary>
    public sealed class AccountingEntity : SecurityObject
    {
        /// <summary>
        /// Set the description for this object.
        /// </summary>
        /// <param name="description">New description.</param>
        internal void SetDescription(string description)
        {
            m_description = description;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AccountingEntity()
        {
        }

    }

    /// <summary>
    /// Security object representing a user.
    /// </summary>
    public sealed class User : SecurityObject
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public User()
        {
        }
    }

    /// <summary>
    /// Security object representing a role and its child roles.
    /// </summary>
    public sealed class Role : SecurityObject, System.Collections.Generic.IEnumerable<Role>
    {
        private System.Collections.Generic.List<Role> roles;
        private bool isRoot;

        /// <summary>
        /// Role object. A role is a named group of permissions.
        /// </summary>
        /// <param name="root">flag to indicate the role is the root object. This is used to load the roles from the security model.</param>
        internal Role(bool root)
        {
            roles = new List<Role>();
            isRoot = root;
            if (isRoot)
            {
                m_identity = "Roles";
                m_displayName = "Roles";
            }
        }

        /// <summary>
        /// The number of roles in this instance
        /// </summary>
        public int ChildCount
        {
            get { return roles.Count; }
        }

        /// <summary>
        /// Retrieves a role at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get.</param>
        /// <returns>The element at the specified index.</returns>
        public Role this[int index]
        {
            get { return roles[index]; }
        }

        #region public System.Collections.Generic.IEnumerator<Role> GetEnumerator();
        /// <summary>
        /// Returns an enumerator that iterates through the System.Collections.Generic.List.
        /// </summary>
        /// <returns>A System.Collections.Generic.List.Enumerator object for the System.Collections.Generic.List.</returns>
        public System.Collections.Generic.IEnumerator<Role> GetEnumerator()
        {
            return roles.GetEnumerator();
        }
        #endregion

        #region System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return roles.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Loads the class instance with information from the given XmlLoader object
        /// </summary>
        /// <param name="loader">The object to load class information from.</param>
        internal override void Load(Security.XmlLoader loader)
        {
            if (!isRoot)
                base.Load(loader);
            for (int i = 0; i < loader.NodesCount; i++)
            {
                loader.SelectElement(i);
                Role child = new Role(false);
                child.Load(loader);
                // Children are added in the order the document lists them, which matches the
                // indexer and enumeration order.
                roles.Add(child);
                loader.UnSelectElement();
            }
        }

    }
}
