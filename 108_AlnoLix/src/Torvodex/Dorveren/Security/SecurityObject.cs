using System;

namespace Torvodex.Dorveren.Security
{
    /// <summary>
    /// Base class representing a security object.
    /// The class is immutable. 
    /// </summary>
    public abstract class SecurityObject
    {
        /// <summary>
        /// The internal name (identity) of this object.
        /// </summary>
        protected string m_identity = null;

        /// <summary>
        /// The display name of this object.
        /// </summary>
        protected string m_displayName = null;

        /// <summary>
        /// The description of this object.
        /// </summary>
        protected string m_description = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        internal SecurityObject() { }

        /// <summary>
        /// Gets the identity of this object.
        /// </summary>
        public string Identity
        {
            get { return m_identity; }
        }

        /// <summary>
        /// Gets the display name for this object.
        /// </summary>
        public string DisplayName
        {
            get { return m_displayName; }
        }

        /// <summary>
        /// Gets the description for this object.
        /// </summary>
        public string Description
        {
            get { return m_description; }
        }

        /// <summary>
        /// Gets a 32-bit signed hash code of the current SecurityObject instance suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>A 32-bit signed hash code of the current SecurityObject instance.</returns>
        public override int GetHashCode()
        {
            return m_identity.GetHashCode();
        }

        /// <summary>
        /// Converts the value of this class instance to a string.
        /// </summary>
        /// <returns>The identity of this object.</returns>
        public override string ToString()
        {
            return m_identity;
        }

        /// <summary>
        /// Loads the class instance with information from the given XmlLoader object
        /// </summary>
        /// <param name="loader">The object to load class information from.</param>
        internal virtual void Load(Torvodex.Dorveren.Security.XmlLoader loader)
        {
            loader.ReadAttribute("Identity", out m_identity);
            loader.ReadAttribute("DisplayName", out m_displayName);
            if (String.IsNullOrEmpty(m_displayName))
                m_displayName = m_identity;
            loader.ReadAttribute("Description", out m_description);
        }

    }

}
