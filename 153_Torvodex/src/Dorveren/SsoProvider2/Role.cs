using System;
using System.Collections.Generic;
using System.Collections;

using Torvodex.Dorveren.Security;

namespace Torvodex.Dorveren.SsoProvider2
{
    /// <summary>
    /// Class Role
    /// </summary>
    public sealed class Role : SecurityObject, IEnumerable<Role>
    {
        #region Fields (2)

        private List<Role> roles;
        private Boolean isRoot;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="Role" /> class.
        /// </summary>
        /// <param name="root">if set to <c>true</c> [root].</param>
        internal Role(bool root)
        {
            // A root role gets the fixed identity "Roles" and reads no attributes of its own.
            roles = new List<Role>();
            isRoot = root;
            if (isRoot)
            {
                m_identity = "Roles";
                m_displayName = "Roles";
            }
        }

        #endregion Constructors

        #region Properties (2)

        /// <summary>
        /// Gets the number of child roles.
        /// </summary>
        /// <value>The number of child roles.</value>
        public int ChildCount
        {
            get { return roles.Count; }
        }

        /// <summary>
        /// Gets the Role at the specified index.
        /// </summary>
        /// <value></value>
        public Role this[int index]
        {
            get { return roles[index]; }
        }

        #endregion Properties

        #region Methods (3)

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the collection.</returns>
        public IEnumerator<Role> GetEnumerator()
        {
            // Enumerates only direct children, not the whole tree.
            return roles.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return roles.GetEnumerator();
        }

        /// <summary>
        /// Loads the specified loader.
        /// </summary>
        /// <param name="loader">The loader.</param>
        internal override void Load(XmlLoader loader)
        {
            if (!isRoot)
                base.Load(loader);

            // Each child element is read as a role, recursively, so nested elements form a tree.
            for (int i = 0; i < loader.NodesCount; i++)
            {
                loader.SelectElement(i);

                Role role = new Role(false);
                role.Load(loader);
                roles.Add(role);

                // Each SelectElement is paired with an UnSelectElement, so the loader returns to
                // the parent before it moves to the next child.
                loader.UnSelectElement();
            }
        }

        #endregion Methods
    }
}
