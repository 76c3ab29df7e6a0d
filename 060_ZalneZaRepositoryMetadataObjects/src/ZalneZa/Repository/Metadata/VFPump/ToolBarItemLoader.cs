/*
 * Reads one toolbar entry. The element name decides whether it is a button that refers to a menu
 * item through its "menuid" attribute, or a separator.
 */
using System.Xml;

namespace ZalneZa.Repository.Metadata.VFPump
{
    class ToolBarItemLoader
    {
        #region Variables

        private bool separator;
        private string menuid;

        #endregion

        #region Constructors

        public ToolBarItemLoader(XmlNode node)
        {
            // Any other element name leaves IsSeparator false and MenuId null.
            switch (node.LocalName)
            {
                case "vf-toolbar-item":
                    foreach (XmlAttribute currentAttribute in node.Attributes)
                    {
                        switch (currentAttribute.LocalName)
                        {
                            // The match is exact and case-sensitive; without this attribute,
                            // MenuId stays null even for a "vf-toolbar-item".
                            case "menuid":
                                menuid = node.Attributes["menuid"].Value;
                                break;
                        }
                    }
                    this.separator = false;
                    break;
                case "vf-toolbar-item-separator":
                    this.separator = true;
                    break;            
            }
            
        }
        #endregion

        #region Properties

        public string MenuId
        {
            get { return menuid; }
        }
        public bool IsSeparator
        {
            get { return separator; }
        }
        #endregion
    }
}
