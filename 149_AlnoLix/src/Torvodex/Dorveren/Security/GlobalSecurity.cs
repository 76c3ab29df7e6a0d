/*
 * Security objects (tenants, accounting entities, users and roles) are read from XML through an
 * XmlLoader. SecurityObject.Load reads the Identity, DisplayName and Description attributes, and
 * uses the identity as the display name when the display name is empty. Role extends this into a
 * tree. A root role has fixed names and skips the attribute read. Every role builds one child Role
 * for each element node the loader currently exposes, selecting that node before loading it and
 * unselecting it afterwards.
 */
using System.Collections;
using System.Collections.Generic;

using QuateTo;

namespace Torvodex.Dorveren.Security
{
    public abstract class SecurityObject
    {
        #region data members

        protected string m_identity;
        protected string m_displayName;
        protected string m_description;

        #endregion

        #region constructors

        /// <summary>
        /// Internal constructor, so only classes in this assembly can derive; all fields stay null
        /// until Load assigns them.
        /// </summary>
        internal SecurityObject()
        {
        }

        #endregion

        #region properties

        public string Identity
        {
            get { return m_identity; }
        }

        public string DisplayName
        {
            get { return m_displayName; }
        }
        public string Description
        {
            get { return m_description; }
        }

        #endregion

        #region public members

        /// <summary>
        /// Hashing uses the identity alone, so Load must have set a non-null identity before the
        /// object is hashed or used as a key.
        /// </summary>
        public override int GetHashCode()
        {
            return m_identity.GetHashCode();
        }

        public override string ToString()
        {
            return m_identity;
        }

        #endregion

        #region public internal members

        internal virtual void Load(XmlLoader loader)
        {
            // load Identity
            loader.ReadAttribute("Identity", out m_identity);

            // load display name
            loader.ReadAttribute("DisplayName", out m_displayName);

            // If display name is empty, use identity as display
            if (string.IsNullOrEmpty(m_displayName))
            {
                // Example: Identity "admin" with an empty DisplayName gives DisplayName "admin".
                m_displayName = m_identity;
            }

            // load description
            loader.ReadAttribute("Description", out m_description);
        }

        #endregion
    }

    public sealed class Tenant : SecurityObject
    {
        public Tenant() { }
    }


    public sealed class AccountingEntity : SecurityObject
    {
        internal void SetDescription(string description)
        {
            m_description = description;
        }

        public AccountingEntity() { }
    }

    public sealed class User : SecurityObject
    {
        public User() { }
    }

    public sealed class Role : SecurityObject, IEnumerable<Role>
    {
        #region data members

        /// <summary>
        /// Child roles in the order they were loaded; the indexer, ChildCount and both enumerators
        /// read this list directly.
        /// </summary>
        List<Role> roles;
        bool isRoot;

        #endregion

        #region constructors

        /// <summary>
        /// A root role is a container named "Roles" whose names come from here rather than from
        /// XML.
        /// </summary>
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

        #endregion

        #region properties

        public int ChildCount
        {
            get { return roles.Count; }
        }

        public Role this[int index]
        {
            get { return roles[index]; }
        }

        #endregion

        #region public members

        public IEnumerator<Role> GetEnumerator()
        {
            return roles.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return roles.GetEnumerator();
        }

        #endregion

        #region public internal members

        internal override void Load(XmlLoader loader)
        {
            // A root role keeps the fixed "Roles" names from the constructor, so only non-root
            // roles read attributes.
            if (!isRoot)
            {
                base.Load(loader);
            }

            // load roles
            for (int i = 0; i < loader.NodesCount; i++)
            {
                // Select and UnSelect must stay paired. The child reads its attributes and its own
                // NodesCount relative to the selected element, and UnSelectElement restores the
                // parent context so that the next index refers to a sibling.
                loader.SelectElement(i);

                // Children load recursively, so nested elements become grandchild roles.
                Role role = new Role(false);
                role.Load(loader);
                roles.Add(role);

                loader.UnSelectElement();
            }
        }

        #endregion
    }
}
