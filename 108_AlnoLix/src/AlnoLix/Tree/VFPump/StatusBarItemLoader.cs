/*
 * Reads the type attribute of an XML node and exposes it as Type. Every other attribute is
 * ignored, and Type stays null when the node has no type attribute.
 */
using System;
using System.Xml;

namespace AlnoLix.Tree.VFPump
{
    class StatusBarItemLoader
    {
        private string type;

        public StatusBarItemLoader(XmlNode node)
        {
            foreach (XmlAttribute attribute in node.Attributes)
            {
                switch (attribute.LocalName)
                {
                    case "type":
                        this.type = node.Attributes["type"].Value;
                        break;
                    default:
                        break;
                }
            }            
        }

        public string Type
        {
            get { return this.type; }
        }
    }
}
