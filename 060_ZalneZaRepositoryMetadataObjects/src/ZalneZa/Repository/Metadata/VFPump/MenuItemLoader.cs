/*
 * Builds a menu item from a "vf-menu-item" element, or marks a separator for a
 * "vf-menu-item-seperator" element; any other element gives an item holding only defaults. For a
 * real item it reads attributes and an optional "un" id on the name child. Captions, shortcuts,
 * actions and icons are handed to XmlHelper, with icon files resolved under the configurator's
 * MediaPath. The unique-id properties create an ObjectId on first read and then cache it, so
 * ShortcutName and IconName stay consistent for one instance.
 */
using System;
using System.Xml;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.VFPump;

namespace ZalneZa.Repository.Metadata.VFPump
{
    class MenuItemLoader
    {
        #region Variables
        private Configurator _configurator;
        private ObjectId _nameStringUniqueId = ObjectId.Empty;
        private ObjectId _shortcutStringUniqueId = ObjectId.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// MenuItemName Constructor
        /// </summary>
        /// <param name="node">Node to process and extract data to create a VF Menu Item Name</param>
        public MenuItemLoader(XmlNode node, Configurator configurator)
        {
            Description = string.Empty;
            _configurator = configurator;
            IconProviderSubsytemId = 0;
            if (node.LocalName == "vf-menu-item")
            {
                foreach (XmlAttribute currentAttribute in node.Attributes)
                {
                    // Matching here is case-sensitive, unlike ContextMenuLoader, so an attribute
                    // named "IconProvider" is ignored.
                    switch (currentAttribute.LocalName)
                    {
                        case "iconprovider":
                            IconProviderSubsytemId = Convert.ToInt32(node.Attributes[currentAttribute.LocalName].Value);
                            break;
                        case "description":
                            Description = node.Attributes[currentAttribute.LocalName].Value;
                            break;
                    }
                }
                var nameNode = node.SelectNodes("name")[0] as XmlElement;
                
                // If the name child or its "un" attribute is absent, or the value cannot be parsed
                // into an ObjectId, the exception is swallowed. The id then stays Empty, and
                // NameUniqueId generates one later.
                try
                {
                    var uidStr = nameNode.Attributes["un"].Value;
                    this._nameStringUniqueId = new ObjectId(uidStr);
                }
                catch
                {

                }

                var shortcutNode = node.SelectNodes("shortcut")[0]; 
                    // GetShortcuts returns an empty table when there is no shortcut child, so
                    // HasShortcut is then false instead of the load failing.
                    Shortcuts = XmlHelper.GetShortcuts(node.SelectNodes("shortcut")[0]);
                    Captions = XmlHelper.GetNames(nameNode);
                    // Each child of the first "actions" element becomes one ActionLoader, in
                    // document order.
                    Actions = XmlHelper.GetActions(node.SelectNodes("actions")[0]);
                    // GetIcons returns null, not an empty table, when the item has no icon
                    // elements.
                    CustomIcons = XmlHelper.GetIcons(node.SelectNodes("icon"), _configurator.MediaPath);
            }
            else if (node.LocalName == "vf-menu-item-seperator")
                IsSeparator = true;
            

        }
        #endregion

        #region Properties

        public ArrayList Actions
        {
            get;
            private set;
        }
        public Hashtable CustomIcons
        {
            get;
            private set;
        }
        public int IconProviderSubsytemId
        {
            get;
            private set;
        }
        public ObjectId NameUniqueId
        {
            get
            {
                // Because the id is created lazily, each load of an item without "un" gets a
                // different id; only an id read from XML stays the same across loads.
                if (_nameStringUniqueId == ObjectId.Empty)
                    _nameStringUniqueId = ObjectId.NewId();
                return _nameStringUniqueId;
            }
        }
        public ObjectId ShortcutUniqueId
        {
            get
            {
                // This field is only assigned here, so the shortcut id is always freshly generated
                // for each instance.
                if (_shortcutStringUniqueId == ObjectId.Empty)
                    _shortcutStringUniqueId = ObjectId.NewId();
                return _shortcutStringUniqueId;
            }
        }
        public string UniqueIdForNameString
        {
            get { return NameUniqueId.ToString(); }
        }
        public string UniqueIdForShortcutString
        {
            get { return ShortcutUniqueId.ToString(); }
        }
        public string ShortcutName
        {
            // If the name id renders as "abc", this gives "abc-sc"; the value comes from the name
            // id, not from ShortcutUniqueId.
            get { return this.UniqueIdForNameString + "-sc"; }
        }
        public string IconName
        {
            get { return this.UniqueIdForNameString + "-ic"; }
        }

        public string Description { get; private set; }
        public Hashtable Captions { get; private set; }
        public Hashtable Shortcuts { get; private set; }
        public bool IsSeparator { get; private set; }

        public bool HasShortcut
        {
            get
            {
                // Shortcuts is null for separators and for unrecognized elements, because the
                // constructor assigns it only for "vf-menu-item".
                if (Shortcuts == null) return false;
                return Shortcuts.Count > 0;
                
            }
        }

        #endregion
    }

    
}
