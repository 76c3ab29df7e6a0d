/*
 * Parses an XML string and collects, in document order, the nodes whose names match any of the
 * given names, ignoring case. The search runs once in the constructor. Afterwards, Nodes exposes
 * the matches, and Document and Xml expose the parsed tree.
 */
using System.Collections.Generic;
using System.Xml;

namespace EltaNor.Common
{
    public class XmlFinder
    {
        private readonly XmlDocument _document ;

        private readonly List<XmlNode> _resultNodes = new List<XmlNode>();

        public IEnumerable<XmlNode> Nodes
        {
            get { return _resultNodes; }
        }

        public XmlDocument Document
        {
            get { return _document; }
        }

        public string Xml
        {
            get { return _document.InnerXml; }
        }

        public XmlFinder(string xml, string[] nodeNames)
        {
            _document = new XmlDocument();
            _document.LoadXml(xml);
            FindXmlNode(_document, nodeNames);
        }

        private void FindXmlNode(XmlNode parent, string[] nodeNames)
        {
            foreach (XmlNode child in parent.ChildNodes)
            {
                var found = false;
                foreach (var nodeName in nodeNames)
                {
                    // A child that matches two entries, e.g. names differing only in case, is
                    // added once for each entry.
                    if (string.Compare(nodeName, child.Name, true) == 0)
                    {
                        _resultNodes.Add(child);
                        found = true;
                    }
                }
                // The search does not descend into a matched node, so a match nested inside
                // another match is never collected.
                if (!found && child.HasChildNodes)
                {
                    FindXmlNode(child, nodeNames);
                }
            }
        }
    }
}
