/*
 * Holds a subsystem number and an action number, given directly or read from the attributes of an
 * XML element named action.
 */
using System;
using System.Xml;
using AlnoLix.Tree;
using AlnoLix.Tree.VFPump;

namespace AlnoLix.Tree.VFPump
{
    internal class ActionLoader
    {
        private int action;
        private int subsystem;

        public ActionLoader(int subsystem, int action)
        {
            this.subsystem = subsystem;
            this.action = action;
        }

        /// <summary>
        /// Only an element with local name action is read; any other leaves both numbers at 0.
        /// Unknown attributes are ignored. A non-numeric or out-of-range value makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public ActionLoader(XmlNode node)
        {
            switch (node.LocalName)
            {
                case "action":
                    {
                        foreach (XmlAttribute att in node.Attributes)
                        { 
                            switch (att.LocalName)
                            {
                                case "subsystem":
                                    this.subsystem = Convert.ToInt32(node.Attributes[att.LocalName].Value);
                                    break;
                                case "action":
                                    this.action = Convert.ToInt32(node.Attributes[att.LocalName].Value);
                                    break;
                            }
                        }
                        break;
                    }
            }
        }

        public int Action
        {
            get { return this.action; }
        }

        public int Subsystem
        {
            get { return this.subsystem; }
        }
    }
}
