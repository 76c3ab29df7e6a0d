/*
 * Holds a subsystem and action number pair, given directly or read from the attributes of an XML
 * element.
 */
using System;
using System.Xml;

namespace ZalneZa.Repository.Metadata.VFPump
{
    class ActionLoader
    {

        private Int32 action;
        private Int32 subsystem;

        public ActionLoader(Int32 subsystem, Int32 action)
        {
            this.subsystem = subsystem;
            this.action = action;
        }

        public ActionLoader(XmlNode node)
        {
            // Only an element named "action" is read. Any other element leaves both numbers at 0.
            switch (node.LocalName)
            {
                case "action":
                    foreach (XmlAttribute attr in node.Attributes)
                    {
                        // Other attributes are ignored, and a missing one leaves its field at 0.
                        switch (attr.LocalName)
                        {
                            case "subsystem":
                                // The text is parsed with Convert.ToInt32, so subsystem="3" gives
                                // 3 and non-numeric text throws a FormatException.
                                subsystem = Convert.ToInt32(node.Attributes[attr.LocalName].Value);
                                break;
                            case "action":
                                action = Convert.ToInt32(node.Attributes[attr.LocalName].Value);
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }

        }

        public Int32 Action
        {
            get { return this.action; }
        }


        public Int32 Subsystem
        {
            get { return this.subsystem; }
        }
    }
}
