using System;
using System.Collections.Generic;
using System.Xml;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Finds all instances of XmlNodes which names match with any of the strings of the string[] passed by parameter.
    /// </summary>
    /// <example>
    /// string xml = "<root><child1><child2 /></child1><child3 /></root>" 
    /// XmlFinder xmlFinder = new XmlFinder(xml, new[] { "child3", "child2" }); 
    /// foreach (XmlNode node in xmlFinder.Nodes)
    /// { 
    ///     //Something with every node 
    /// } 
    /// </example> 
    public class XmlFinder
    {
        public IEnumerable<XmlNode> Nodes
        {
            get
            {
                // The matches are found once in the constructor. Enumerating again returns the
                // same list.
                foreach (XmlNode node in _resultNodes)
                {
                    yield return node;
                }
            }
        }

        public XmlDocument Document
        {
            get
            {
                return _document;
            }
        }

        public string Xml
        {
            get
            {
                return _document.InnerXml;
            }
        }

        #region Private class members

        private readonly XmlDocument _document;
        private readonly List<XmlNode> _resultNodes = new List<XmlNode>();

        #endregion
        #region Constructor

        public XmlFinder(string xml, string[] nodeNames)
        {
            _document = new XmlDocument();
            // With no resolver, external entities and DTDs are not fetched while the document
            // loads.
            _document.XmlResolver = null;
            _document.LoadXml(xml);

            FindXmlNode(_document, nodeNames);
        }

        #endregion

        #region FindXmlNode
        
        private void FindXmlNode(XmlNode parent, string[] nodeNames)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                bool ignoreTraverse = false;
                foreach (string nodeName in nodeNames)
                {
                    // Names are compared without regard to case, so "Child2" matches "child2".
                    if (String.Compare(nodeName, node.Name, true) == 0)
                    {
                        _resultNodes.Add(node);
                        ignoreTraverse = true;
                    }
                }

                // The children of a matched node are not searched. In the example above child2 is
                // found only because child1 does not match.
                if (!ignoreTraverse && node.HasChildNodes)
                {
                    FindXmlNode(node, nodeNames);
                }
            }
        }
        #endregion
    }
}
