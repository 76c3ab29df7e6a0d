using Torvodex.Dorveren.Security;

namespace Torvodex.Dorveren.SsoProvider2
{
    /// <summary>
    /// Class SecurityObject
    /// </summary>
    public abstract class SecurityObject
    {
        #region Fields (3)

        protected string m_identity;
        protected string m_displayName;
        protected string m_description;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityObject" /> class.
        /// </summary>
        internal SecurityObject()
        {

        }

        #endregion Constructors

        #region Properties (3)

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return m_description; }
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public string DisplayName
        {
            get { return m_displayName; }
        }

        /// <summary>
        /// Gets the identity.
        /// </summary>
        /// <value>The identity.</value>
        public string Identity
        {
            get { return m_identity; }
        }

        #endregion Properties

        #region Methods (3)

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Hashing relies on Identity, so an object whose identity was never loaded throws
            // here.
            return m_identity.GetHashCode();
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>System.String.</returns>
        public override string ToString()
        {
            return m_identity;
        }

        /// <summary>
        /// Loads the specified loader.
        /// </summary>
        /// <param name="loader">The loader.</param>
        internal virtual void Load(XmlLoader loader)
        {
            // Attribute names must match the XML exactly.
            loader.ReadAttribute("Identity", out m_identity);
            loader.ReadAttribute("DisplayName", out m_displayName);
            // An empty or absent display name falls back to the identity.
            if (string.IsNullOrEmpty(m_displayName))
                m_displayName = m_identity;
            loader.ReadAttribute("Description", out m_description);
        }

        #endregion Methods
    }
}
