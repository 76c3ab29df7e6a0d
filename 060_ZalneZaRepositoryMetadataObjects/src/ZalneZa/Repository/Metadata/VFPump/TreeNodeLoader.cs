/*
 * Builds a tree-node definition from a "vf-tree-node" element: integer ids for action, subsystem,
 * icon provider and context menu, an optional query, captions from the first "name" child, and
 * icons loaded from the configurator's MediaPath. Any other element name gives an object with zero
 * ids, an empty query, and null Captions and CustomIcons. As in MenuItemLoader, an optional "un"
 * attribute on the name child supplies the unique id; otherwise one is generated and cached on
 * first read.
 */
using System;
using System.Xml;
using System.Collections;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.VFPump
{
    class TreeNodeLoader
    {
        #region Variables
        private Configurator _configurator;
        private ObjectId _nameStringUniqueId = ObjectId.Empty;
        #endregion

        #region Constructors

        public TreeNodeLoader(XmlNode node, Configurator configurator)
        { 
            _configurator = configurator;
            Query = string.Empty;
            if (node.LocalName == "vf-tree-node")
            {
                foreach (XmlAttribute currentAttribute in node.Attributes)
                {
                    // Attribute names are matched case-sensitively. Absent numeric attributes stay
                    // 0, and any non-numeric value throws from Convert.ToInt32.
                    switch (currentAttribute.LocalName)
                    {
                        case "action":
                            ActionId = Convert.ToInt32(node.Attributes[currentAttribute.LocalName].Value);
                            break;
                        case "subsystem":
                            SubsystemId = Convert.ToInt32(node.Attributes[currentAttribute.LocalName].Value);
                            break;
                        case "iconprovider":
                            IconProviderSubsystemId = Convert.ToInt32(node.Attributes[currentAttribute.LocalName].Value);
                            break;
                        case "contextmenu":
                            ContextMenuId = Convert.ToInt32(node.Attributes[currentAttribute.LocalName].Value);
                            break;
                        case "query":
                            Query = node.Attributes[currentAttribute.LocalName].Value;
                            break;
                    }
                }

                var nameNode = node.SelectNodes("name")[0] as XmlElement;
                
                // A missing or unparsable "un" value is ignored here, so UniqueStringId falls back
                // to a generated id.
                try
                {
                    var uidStr = nameNode.Attributes["un"].Value;
                    this._nameStringUniqueId = new ObjectId(uidStr);
                }
                catch
                {

                }

                // Each child element of the name node becomes a key mapped to its text, for
                // example a locale element mapped to its caption.
                Captions = XmlHelper.GetNames(nameNode);
                this.Captions = XmlHelper.GetNames(node.SelectNodes("name")[0]);
                // Null when the node has no icon elements.
                CustomIcons = XmlHelper.GetIcons(node.SelectNodes("icon"), _configurator.MediaPath);
            }
        }
        #endregion

        #region Properties
        public ObjectId UniqueStringId
        {
            get
            {
                if (_nameStringUniqueId == ObjectId.Empty)
                    _nameStringUniqueId = ObjectId.NewId();
                return _nameStringUniqueId;
            }
        }

        public int SubsystemId { get; private set; }
        public Hashtable CustomIcons { get; private set; }
        public int IconProviderSubsystemId { get; private set; }
        public int ActionId { get; private set; }
        public Hashtable Captions { get; private set; }
        /// <summary>
        /// SubsystemId 4 and ActionId 12 give "VFTNN4.12"; all nodes without these attributes share
        /// "VFTNN0.0".
        /// </summary>
        public string Name { get { return "VFTNN" + SubsystemId + "." + ActionId; } }
        public int ContextMenuId { get; private set; }
        public string Query { get; private set; }
        #endregion
    }
}
