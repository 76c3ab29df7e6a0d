namespace Torvodex.Olap.XmlaDriver
{
    /// <summary>
    /// An xml serializable class that enables Username Tokens to be passed
    /// in the soap header, used to create a loose version of WSSE headers.
    /// </summary>
    [System.Xml.Serialization.XmlRoot(Namespace="http://schemas.xmlsoap.org/ws/2002/04/secext")]
    public class Security : System.Web.Services.Protocols.SoapHeader
    {
        internal WsseUsernameToken m_usernameToken;

        [System.Xml.Serialization.XmlNamespaceDeclarationsAttribute()]
        public System.Xml.Serialization.XmlSerializerNamespaces xmlns;

        public Security()
        {
            xmlns = new System.Xml.Serialization.XmlSerializerNamespaces();
            // The namespace is given the "wsse" prefix so the header serializes with that prefix
            // instead of a generated one.
            xmlns.Add("wsse", "http://schemas.xmlsoap.org/ws/2002/04/secext");
        }

        /// <summary>
        /// A username token object.
        /// </summary>

        [System.Xml.Serialization.XmlElement(Namespace="http://schemas.xmlsoap.org/ws/2002/04/secext")]
        public WsseUsernameToken UsernameToken
        {
            get
            {
                return m_usernameToken;
            }
            set
            {
                m_usernameToken = value;
            }
        }
    }

    /// <summary>
    /// Username token container class
    /// </summary>

    [System.Xml.Serialization.XmlType(TypeName = "UsernameToken", Namespace = "http://schemas.xmlsoap.org/ws/2002/04/secext")]
    public class WsseUsernameToken
    {
        /// <summary>
        /// These fields default to empty strings rather than null, so a token that is never
        /// populated still serializes its elements.
        /// </summary>
        private string m_userId = string.Empty;
        private string m_password = string.Empty;

        public WsseUsernameToken()
        {
        }

        /// <summary>
        /// Username.
        /// </summary>

        public string Username
        {
            get
            {
                return m_userId;
            }
            set
            {
                m_userId = value;
            }
        }

        /// <summary>
        /// Password.
        /// </summary>

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Password
        {
            get
            {
                return m_password;
            }
            set
            {
                m_password = value;
            }
        }
    }
}
