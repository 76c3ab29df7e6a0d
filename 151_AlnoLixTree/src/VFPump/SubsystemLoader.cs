/*
 * Builds a subsystem description from a vf-subsystem element. It reads the id and description
 * attributes, then a names table from the first name child through XmlHelper.GetNames, then the
 * text of the first implementation child. Any other element is rejected before anything is read.
 */
using System;
using System.Xml;
using System.Collections;

namespace AlnoLix.Tree.VFPump
{
    class SubsystemLoader
    {
        #region indexer

        private Hashtable names;

        public Hashtable Names
        {
            get
            {
                return names;
            }
        }

        private string implementation;

        public string Implementation
        {
            get
            {
                return implementation;
            }
        }

        private string description;

        public string Description
        {
            get
            {
                return description;
            }
        }

        private int id;

        public int SubsystemId
        {
            get
            {
                return id;
            }
        }

        #endregion

        #region constructor

        public SubsystemLoader(XmlNode node)
        {
            // The element name comparison is exact and case-sensitive.
            if (!node.LocalName.Equals("vf-subsystem"))
            {
                throw new ArgumentException(
                    "The subsystem loader class has expected a vf-subsystem node but a different node has been detected.");
            }

            foreach (XmlAttribute attr in node.Attributes)
            {
                // Unlike the other loaders here, attribute names are compared case-sensitively, so
                // an attribute spelled ID is ignored.
                switch (attr.LocalName)
                {
                    case "id":
                        // A non-numeric id makes Convert.ToInt32 throw FormatException. A missing
                        // id leaves SubsystemId at 0.
                        id = Convert.ToInt32(node.Attributes[attr.LocalName].Value);
                        break;
                    case "description":
                        description = node.Attributes[attr.LocalName].Value;
                        break;
                    default:
                        break;
                }
            }

            // When there is no name child, SelectNodes returns an empty list, and the [0] indexer
            // on an XmlNodeList gives null, which is then passed on.
            names = XmlHelper.GetNames(node.SelectNodes("name")[0]);

            // When there is no implementation child, implNode is null and the read below throws
            // NullReferenceException.
            XmlNode implNode = node.SelectNodes("implementation")[0];
            {
                implementation = implNode.FirstChild.Value;
            }
        }

        #endregion
    }
}
