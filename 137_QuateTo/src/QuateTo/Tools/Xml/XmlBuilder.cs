namespace QuateTo.Tools.Xml
{
    /// <summary>
    /// Writes the XML that <see cref="XmlLoader"/> reads: ZalneZa.Common's builder under the name its callers use.
    /// </summary>
    public class XmlBuilder : ZalneZa.Common.Xml.XmlBuilder
    {
        public XmlBuilder(string rootElement)
            : base(rootElement)
        {
        }

        public XmlBuilder(string rootElement, int version)
            : base(rootElement, version)
        {
        }
    }
}
