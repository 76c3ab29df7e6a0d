/*
 * XmlSerializer shapes for XMLA SOAP traffic in the xml-analysis namespace. Session, BeginSession
 * and EndSession are SOAP headers, and Session and EndSession carry the session id as an
 * attribute. Discover and Execute are request bodies whose XML fields hold restrictions,
 * properties or the command, and the two response classes expose the returned element.
 */
using System.Xml.Serialization;
using System.Web.Services.Protocols;
using System.Xml;

namespace Torvodex.Olap.XmlaDriver
{
    [XmlRoot(Namespace="urn:schemas-microsoft-com:xml-analysis", IsNullable=false)]
    [XmlTypeAttribute(Namespace="urn:schemas-microsoft-com:xml-analysis")]
    public class Session : SoapHeader
    {
        [XmlAttribute] public string SessionId;
    }

    [XmlTypeAttribute(Namespace="urn:schemas-microsoft-com:xml-analysis")]
    public class ExecuteResponse
    {
        /// <summary>
        /// The @ prefix escapes the C# keyword, so the element serializes as "return".
        /// </summary>
        public System.Xml.XmlElement @return;
    }

    [XmlTypeAttribute(Namespace="urn:schemas-microsoft-com:xml-analysis")]
    public class Execute
    {
        /// <summary>
        /// With IsNullable set, a null field serializes as an element marked xsi:nil="true" instead
        /// of being left out.
        /// </summary>
        [XmlElement(IsNullable=true)] public XmlElement Command;
        [XmlElement(IsNullable=true)] public XmlElement Properties;
    }

    [XmlTypeAttribute(Namespace="urn:schemas-microsoft-com:xml-analysis")]
    public class DiscoverResponse
    {
        public XmlElement @return;
    }

    [XmlTypeAttribute(Namespace="urn:schemas-microsoft-com:xml-analysis")]
    public class Discover
    {
        [XmlElement(IsNullable=true)] public string RequestType;
        [XmlElement(IsNullable=true)] public XmlElement Restrictions;
        [XmlElement(IsNullable=true)] public XmlElement Properties;
    }

    [XmlRoot(Namespace="urn:schemas-microsoft-com:xml-analysis", IsNullable=false)]
    [XmlTypeAttribute(Namespace="urn:schemas-microsoft-com:xml-analysis")]
    public class BeginSession : SoapHeader
    {
    }

    [XmlRoot(Namespace="urn:schemas-microsoft-com:xml-analysis", IsNullable=false)]
    [XmlTypeAttribute(Namespace="urn:schemas-microsoft-com:xml-analysis")]
    public class EndSession : SoapHeader
    {
        [XmlAttribute] public string SessionId;
    }

    [XmlTypeAttribute(Namespace="urn:schemas-microsoft-com:xml-analysis")]
    public class BeginSessionX {}
}
