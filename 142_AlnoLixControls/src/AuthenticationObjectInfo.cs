/*
 * Holds one named entry for the authentication object display: a display name, a type, an optional
 * icon and a Hashtable of related authentication objects, all readable and replaceable through
 * properties.
 */
using System.Collections;
using System.Drawing;

namespace AlnoLix.Controls
{
    internal class AuthenticationObjectInfo
    {
        private AuthenticationObjectInfoType m_AuthenticationObjectInfoType;
        private Image m_Icon;
        private string m_Displayname;
        /// <summary>
        /// Starts as an empty table, so the property returns a usable collection until a caller
        /// assigns another one through the setter.
        /// </summary>
        private Hashtable m_AuthenticationObjects = new Hashtable();

        internal AuthenticationObjectInfo(string sDisplayName, AuthenticationObjectInfoType oAuthenticationObjectInfoType)
        {
            m_Displayname = sDisplayName;
            m_AuthenticationObjectInfoType = oAuthenticationObjectInfoType;
        }

        /// <summary>
        /// The type is not set here, so it keeps the enum's default value until the property is
        /// assigned.
        /// </summary>
        internal AuthenticationObjectInfo(string sDisplayName)
        {
            m_Displayname = sDisplayName;
        }

        public string Displayname
        {
            get { return m_Displayname; }
            set { m_Displayname = value; }
        }

        public AuthenticationObjectInfoType AuthenticationObjectInfoType
        {
            get { return m_AuthenticationObjectInfoType; }
            set { m_AuthenticationObjectInfoType = value; }
        }

        /// <summary>
        /// Im Moment ist temp keine Implementierung vorgesehen. Eventuell als später als User/Group Pictures.
        /// </summary>
        public Image Icon
        {
            get { return m_Icon; }
            set { m_Icon = value; }
        }

        public Hashtable AuthenticationObjects
        {
            get { return m_AuthenticationObjects; }
            set { m_AuthenticationObjects = value; }
        }

    }
}
