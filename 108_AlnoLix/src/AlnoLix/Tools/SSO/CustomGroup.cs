using System;

namespace AlnoLix.Tools.SSO
{
    /// <summary>
    /// Windows custom application group class for server authentication.
    /// </summary>
    [Serializable]
    public class CustomGroup 
    {
        /// <summary>
        /// Values are set only through the constructor and may be null.
        /// </summary>
        private string  m_strName           = null;
        private string  m_strOriginal       = null;
        private string  m_strIdentifier     = null;

        /// <summary>
        /// Sso group object constructor
        /// </summary>
        public CustomGroup(string name,string original,string identifier)
        {
            m_strName = name; 
            m_strOriginal = original;
            m_strIdentifier = identifier;
        }

        /// <summary>
        /// Group name 
        /// </summary>
        public string	Name
        {
            get
            {
                return this.m_strName; 
            }
        }

        /// <summary>
        /// Group identifier
        /// </summary>
        public string Identifier
        {
            get
            {
                return this.m_strIdentifier; 
            }
        }

        /// <summary>
        /// Group original
        /// </summary>
        public string Original
        {
            get
            {
                return this.m_strOriginal;
            }
        }
    }
}
