/*
 * Turns one "vf-subsystem" element into a subsystem record. The numeric id and the description
 * come from attributes, localized names from the first "name" child, and the implementation string
 * from the text of the first "implementation" child.
 */
using System;
using System.Xml;
using System.Collections;

namespace ZalneZa.Repository.Metadata.VFPump
{
    /// <summary>
    /// Subsystem name loader. Used by the configurator to read xml {locale, name} node
    /// </summary>
    class SubsystemLoader
    {
        #region Variables
        private Hashtable names;
        private string implementation;
        private string description;
        private int id;
        #endregion

        #region Constructors

        public SubsystemLoader(XmlNode node)
        {
            // The element name is checked before anything is read, so a wrong element fails at
            // once with ArgumentException instead of producing a partial record.
            if (!node.LocalName.Equals("vf-subsystem"))
                throw new ArgumentException("The subsystem loader class has expected a vf-subsystem node but a different node has been detected.");
            foreach (XmlAttribute currentAttribute in node.Attributes)
            {
                switch (currentAttribute.LocalName)
                {
                    case "id":
                        // Id stays 0 and Description stays null when the attributes are absent; a
                        // non-numeric id throws from Convert.ToInt32.
                        id = Convert.ToInt32(node.Attributes[currentAttribute.LocalName].Value);
                        break;
                    case "description":
                        description = node.Attributes[currentAttribute.LocalName].Value;
                        break;
                }
            }
            this.names = XmlHelper.GetNames(node.SelectNodes("name")[0]);
            XmlNode impl = node.SelectNodes("implementation")[0];
            // FirstChild is taken as the text node, so the implementation element must contain
            // text.
            this.implementation = impl.FirstChild.Value;

        }

        #endregion

        #region Properties

        public int SubsystemId { get { return id; } }

        public string Description
        {
            get { return description; }
        }
        public string Implementation
        {
            get { return implementation; }
        }
        public Hashtable Names { get { return names; } }

        #endregion
    }
}
