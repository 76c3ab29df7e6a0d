/*
 * Reads a toolbar definition. The id and description come from attributes matched
 * case-insensitively, and localized names come from the first "name" child via XmlHelper.GetNames.
 */
using System;
using System.Xml;
using System.Collections;

namespace ZalneZa.Repository.Metadata.VFPump
{
    class ToolBarLoader
    {
        #region Variables
        private Hashtable names;
        private int id;
        private string description = string.Empty;
        #endregion

        #region Constructors

        public ToolBarLoader(XmlNode node)
        {
            foreach (XmlAttribute currentAttribute in node.Attributes)
            {
                switch (currentAttribute.LocalName.ToLower())
                {
                    case "id":
                        // Id stays 0 when the attribute is absent; a non-numeric value throws.
                        id = Convert.ToInt32(node.Attributes[currentAttribute.LocalName].Value);
                        break;
                    case "description":
                        description = node.Attributes[currentAttribute.LocalName].Value;
                        break;
                }
            }
            this.names = XmlHelper.GetNames(node.SelectNodes("name")[0]);
        }
        #endregion

        #region Properties

        public Hashtable Names { get { return names; } }
        public string Description { get { return description; } }
        public int Id { get { return id; } }
        /// <summary>
        /// Joins id and description; for example, Id 3 and Description "Main" give "3.Main", and
        /// with no description attribute the result is "3.".
        /// </summary>
        public string Name { get { return Id.ToString() + "." + Description; } }
        #endregion
    }
}
