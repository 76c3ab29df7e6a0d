/*
 * Parses an XML configuration whose root is vf-configuration and creates the repository objects of
 * a visual framework from it, checking each one in as soon as it is filled. Create first checks
 * the top-level element names, then builds the parts in a fixed order. The order matters because
 * later parts look up earlier ones through the hashtables this class fills: subsystems by id,
 * menus by id, main-menu items by description, actions by subsystem and number, and languages by
 * culture. Loader classes read the XML nodes, while this class creates the repository objects. The
 * caches and the id counter are never cleared, so each instance supports one Create; a second call
 * would register subsystem 1 again, and Hashtable.Add throws on that.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.VFPump
{
    /// <summary>
    /// Builds one visual framework in a project from an XML configuration inside a single
    /// repository transaction; an existing framework with the same name is replaced. The loaders
    /// read their icon files from its media path.
    /// </summary>
    class Configurator
    {
        /// <summary>
        /// Creator language of every string made here; GetLanguage adds it to the project if it is
        /// missing, so it always ends up in the VF_Languages list.
        /// </summary>
        private const string NeutralLanguage = "en";
        private readonly string _xml;
        private readonly Project _project;
        private readonly string _visualFrameworkName;
        // Menu items by lower-cased description, so toolbar items can refer to menu entries.
        private readonly Hashtable _menuItems = new Hashtable();
        // Menus by id: the main menu takes 1, each context menu its loader id.
        private readonly Hashtable _menus = new Hashtable();
        // Subsystems by id; 1 is the built-in framework subsystem.
        private readonly Hashtable _subsystems = new Hashtable();
        // Actions by subsystem id and action number, so each is created once per subsystem.
        private readonly Hashtable _actions = new Hashtable();
        /// <summary>
        /// Project languages by lower-cased culture, filled by GetLanguage; its values become the
        /// VF_Languages setting at the end of Create.
        /// </summary>
        private readonly Hashtable _languages = new Hashtable();
        /// <summary>
        /// Counter behind NextID, starting at 0 and shared by menu item identifiers and by status
        /// bar names and action numbers.
        /// </summary>
        private int _idCount;

        public Configurator(string xml, Project project, string vfname)
        {
            _xml = xml;
            _project = project;
            _visualFrameworkName = vfname;
            // The default "." is the current working directory, so relative icon paths resolve
            // against it.
            MediaPath = ".";
        }

        /// <summary>
        /// The folder the configuration's icon files are read from.
        /// </summary>
        public string MediaPath { get; private set; }

        private int NextID
        {
            // Post-increment: returns the current value and then advances it, so the first call
            // yields 0, the next 1, and every caller gets a distinct number within this instance.
            get { return _idCount++; }
        }

        private static bool IsItemNode(XmlNode node, params string[] skipped)
        {
            // Text, comment and whitespace nodes never count as items; an element counts unless
            // its local name is one of skipped, compared case-sensitively.
            return node.NodeType == XmlNodeType.Element && Array.IndexOf(skipped, node.LocalName) < 0;
        }

        /// <summary>
        /// The project language of the culture (case-insensitive); a missing one is created.
        /// </summary>
        private ProjectLanguage GetLanguage(string culture)
        {
            // Cached cultures are looked up in lower case, so "DE" and "de" share one project
            // language.
            var language = _languages[culture.ToLower()] as ProjectLanguage;
            if (language != null) return language;

            // Without a break, the loop keeps the last project language whose culture matches,
            // ignoring case.
            foreach (ProjectLanguage lang in _project.ProjectLanguages)
            {
                if (string.Equals(lang.Culture, culture, StringComparison.OrdinalIgnoreCase))
                    language = lang;
            }
            if (language == null)
            {
                // A culture the project lacks gets a new language named after the culture, checked
                // in at once so that later values can point at it.
                language = _project.ProjectLanguages.Add();
                language.Culture = culture;
                language.Description = "VF";
                language.Name = culture;
                language.Checkin(true);
            }
            _languages[culture.ToLower()] = language;
            return language;
        }

        /// <summary>
        /// Creates a visual-framework string with the given id, its creator language the neutral "en", and one
        /// value per culture of names.
        /// </summary>
        private ProjectSharedString CreateString(ObjectId id, string name, string description, Hashtable names)
        {
            // The id comes from the caller: ids given by the loaders for menu items, shortcuts and
            // tree nodes, and fresh ObjectId.NewId values for toolbars and the application
            // caption.
            var sharedString = _project.ProjectSharedStrings.Add(id, ExtenderEProjectSharedStringType.Id(EProjectSharedStringType.VisualFrameworkString));
            sharedString.Description = description;
            sharedString.Name = name;
            sharedString.CreatorLanguage = GetLanguage(NeutralLanguage);
            sharedString.Checkin(true);

            // One value per entry in names, keyed by culture and holding the text; an empty table
            // gives a string with no values. Each culture passes through GetLanguage, so it is
            // added to the project and recorded for VF_Languages.
            foreach (string culture in names.Keys)
            {
                var value = sharedString.ProjectSharedStringValues.Add();
                value.Content = names[culture] as string;
                value.ProjectLanguage = GetLanguage(culture);
                value.Checkin(true);
            }
            return sharedString;
        }

        private ProjectSharedMedia CreateIcon(Hashtable icons, string key, string name, string description)
        {
            // icons must hold an Icon under key; it is saved in .ico format into memory, and those
            // bytes become the media content.
            var media = _project.ProjectSharedMedias.Add(ExtenderEProjectMediaType.Id(EProjectMediaType.Icon));
            var stream = new MemoryStream();
            ((Icon)icons[key]).Save(stream);
            media.Name = name;
            media.Description = description;
            media.MediaStream = stream.ToArray();
            media.Filename = name + ".ico";
            media.Checkin(true);
            return media;
        }

        private VisualFrameworkAction CreateAction(VisualFramework vf, int actionId, int subsystemId, int iconProviderId)
        {
            var subsystem = (VisualFrameworkSubSystem)_subsystems[subsystemId];
            // The key joins the subsystem's Id and the action number with a dot, so an action
            // number is created only once per subsystem, however many menu items and tree nodes
            // use it; the same text becomes the action's Name.
            string key = subsystem.Id + "." + actionId;
            // A repeated request returns the first action unchanged, so the iconProviderId passed
            // by later callers has no effect.
            if (_actions.ContainsKey(key))
                return (VisualFrameworkAction)_actions[key];

            var action = subsystem.VisualFrameworkActions.Add();
            action.Action = actionId;
            action.Name = key;
            action.Description = "Description";
            action.Checkin(true);

            // The icons come from the action's own subsystem unless the item names another one.
            var iconProvider = action.VisualFrameworkIconSubsystemLinks.Add();
            // 0 means no separate icon provider; any other id must already be registered in
            // _subsystems.
            iconProvider.VisualFrameworkSubSystem = iconProviderId == 0 ? subsystem : (VisualFrameworkSubSystem)_subsystems[iconProviderId];
            iconProvider.VisualFrameworkAction = action;
            iconProvider.Checkin(true);

            _actions.Add(key, action);
            return action;
        }

        /// <summary>
        /// Child nodes named name, shortcut, icon or actions describe the parent; every other element is a menu
        /// item. ChildOrder counts the items from 1 within each parent.
        /// </summary>
        private void CreateMenuItems(VisualFramework vf, XmlNodeList nodes, VisualFrameworkMenuItems items, bool cache)
        {
            // ChildOrder is a double, so the counter is kept as one; separators count toward it
            // too.
            double index = 0;
            foreach (XmlNode node in nodes)
            {
                if (!IsItemNode(node, "name", "shortcut", "icon", "actions")) continue;
                index++;
                var item = new MenuItemLoader(node, this);
                var mi = items.Add();
                mi.ChildOrder = index;
                mi.Identifier = NextID;
                mi.IsSeparator = item.IsSeparator;
                // A separator is checked in with only its order, identifier and flag: no caption,
                // icon or actions, and its child nodes are never visited.
                if (item.IsSeparator)
                {
                    mi.Checkin(true);
                    continue;
                }

                // CreateString turns Captions into a shared string with one value per culture.
                mi.ProjectSharedString = CreateString(item.NameUniqueId, item.UniqueIdForNameString, item.Description, item.Captions);
                // Only the "standard" entry of the item's custom icons is stored, named after
                // IconName.
                if (item.CustomIcons != null)
                    mi.SharedMediaIcon = CreateIcon(item.CustomIcons, "standard", item.IconName, "Standard icon");
                if (item.HasShortcut)
                    mi.ProjectSharedStringShortCut = CreateString(item.ShortcutUniqueId, item.ShortcutName, item.Description, item.Shortcuts);
                mi.Description = "Description";
                mi.Checkin(true);
                // Context menu items are not cached, so toolbars point at main-menu entries only.
                if (cache) _menuItems[item.Description.ToLower()] = mi;

                // Every action of the item is linked through CreateAction, and all of them use the
                // item's icon provider subsystem.
                foreach (ActionLoader action in item.Actions)
                {
                    var miAction = mi.VisualFrameworkMenuItemActions.Add();
                    miAction.VisualFrameworkAction = CreateAction(vf, action.Action, action.Subsystem, item.IconProviderSubsytemId);
                    miAction.Checkin(true);
                }
                // The children include the name, shortcut, icon and actions elements; the
                // recursive call skips these through IsItemNode, so only nested items become
                // submenu entries.
                if (node.HasChildNodes)
                    CreateMenuItems(vf, node.ChildNodes, mi.VisualFrameworkMenuItems, cache);
            }
        }

        private VisualFrameworkMenu CreateMenu(VisualFramework vf, int id, string name, string description)
        {
            var menu = vf.VisualFrameworkMenus.Add();
            menu.Description = description;
            menu.Identifier = id;
            menu.Name = name;
            menu.Checkin(true);
            // Two menus with the same id abort the import.
            _menus.Add(id, menu);
            return menu;
        }

        /// <summary>
        /// Must run before CreateTree, which attaches these menus to tree nodes by id.
        /// </summary>
        private void CreateContextMenus(VisualFramework vf, XmlNodeList nodes)
        {
            if (nodes == null) return;
            foreach (XmlNode node in nodes)
            {
                // Only name and shortcut are skipped here, so any other element, even actions or
                // icon, becomes a context menu.
                if (!IsItemNode(node, "name", "shortcut")) continue;
                var loader = new ContextMenuLoader(node);
                // The menu's name is its id as text, so id 7 gives "7". The id must differ from 1,
                // which the main menu already holds, or CreateMenu throws.
                var menu = CreateMenu(vf, loader.Id, loader.Id.ToString(), loader.Description);
                // Items pass cache false, so context menu entries never enter _menuItems.
                CreateMenuItems(vf, node.ChildNodes, menu.VisualFrameworkMenuItems, false);
            }
        }

        /// <summary>
        /// Runs after the main menu: a toolbar item names its menu item by description.
        /// </summary>
        private void CreateToolBars(VisualFramework vf, XmlNodeList nodes)
        {
            if (nodes == null) return;
            double index = 0;
            foreach (XmlNode node in nodes)
            {
                // Nothing is skipped, so every element child of vf-toolbars becomes a toolbar.
                if (!IsItemNode(node)) continue;
                index++;
                var loader = new ToolBarLoader(node);
                var toolbar = vf.VisualFrameworkToolBars.Add();
                // Each toolbar's caption string gets a fresh id, unlike menu items, whose ids come
                // from the loader.
                toolbar.ProjectSharedString = CreateString(ObjectId.NewId(), loader.Name, loader.Description, loader.Names);
                toolbar.ChildOrder = index;
                toolbar.Name = loader.Name;
                toolbar.Checkin(true);

                double itemIndex = 0;
                foreach (XmlNode itemNode in node.ChildNodes)
                {
                    // Inside a toolbar only the name element is skipped; every other element is an
                    // item.
                    if (!IsItemNode(itemNode, "name")) continue;
                    itemIndex++;
                    var itemLoader = new ToolBarItemLoader(itemNode);
                    var toolbarItem = toolbar.VisualFrameworkToolBarItems.Add();
                    // Separators keep no menu item link. Other items look theirs up with a
                    // lower-cased MenuId against lower-cased descriptions, so the match ignores
                    // case.
                    if (!itemLoader.IsSeparator)
                    {
                        // An unknown menu item leaves the toolbar item without one.
                        var menuItem = _menuItems[itemLoader.MenuId.ToLower()] as VisualFrameworkMenuItem;
                        if (menuItem != null) toolbarItem.IDVisualFrameworkMenuItem = menuItem.Id;
                    }
                    toolbarItem.ChildOrder = itemIndex;
                    toolbarItem.IsSeparator = itemLoader.IsSeparator;
                    // Every toolbar item, separators included, is typed as a button.
                    toolbarItem.IDToolBarItemType = ExtenderEVisualFrameworkToolBarItemType.Id(EVisualFrameworkToolBarItemType.Button);
                    toolbarItem.Checkin(true);
                }
            }
        }

        /// <summary>
        /// Every status bar item gets an action of the framework subsystem named after it.
        /// </summary>
        private void CreateStatusBars(VisualFramework vf, XmlNodeList nodes)
        {
            if (nodes == null) return;
            // Create adds subsystem 1 before this runs. These actions go straight to it and bypass
            // CreateAction, so they get no icon provider link and are not cached.
            var subsystem = (VisualFrameworkSubSystem)_subsystems[1];
            double index = 0;
            foreach (XmlNode node in nodes)
            {
                if (!IsItemNode(node)) continue;
                index++;
                var loader = new StatusBarItemLoader(node);
                var item = vf.VisualFrameworkStatusBarItems.Add();
                // The type text is matched case-sensitively; any other value sets no type.
                switch (loader.Type)
                {
                    case "text": item.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Text; break;
                    case "progress": item.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Progress; break;
                    case "date": item.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Date; break;
                    case "time": item.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Time; break;
                }
                item.ChildOrder = index;
                // NextID is read twice per item: with the counter at 4, the item is named SB4, and
                // its action gets number 5 and the name SB4.
                item.Name = "SB" + NextID;
                item.Checkin(true);

                var action = subsystem.VisualFrameworkActions.Add();
                action.Action = NextID;
                action.Name = item.Name;
                action.Description = item.Name;
                action.Checkin(true);
                var itemAction = item.VisualFrameworkStatusBarItemActions.Add();
                itemAction.VisualFrameworkAction = action;
                itemAction.Checkin(true);
            }
        }

        /// <summary>
        /// Children named name or icon describe the node; every other element is a child node.
        /// </summary>
        private void CreateTree(VisualFramework vf, XmlNodeList nodes, VisualFrameworkTreeNodes treeNodes)
        {
            if (nodes == null) return;
            double index = 0;
            foreach (XmlNode node in nodes)
            {
                if (!IsItemNode(node, "name", "icon")) continue;
                index++;
                var loader = new TreeNodeLoader(node, this);
                var treeNode = treeNodes.Add();
                // A tree node whose context menu id matches no registered menu gets no menu.
                var menu = _menus[loader.ContextMenuId] as VisualFrameworkMenu;
                if (menu != null) treeNode.VisualFrameworkMenu = menu;
                if (loader.CustomIcons != null)
                {
                    // The "open" icon serves the expanded state and "closed" the collapsed one;
                    // each is named with a fresh id.
                    treeNode.SharedMediaIconExpanded = CreateIcon(loader.CustomIcons, "open", ObjectId.NewId().ToString(), "Open node icon");
                    treeNode.SharedMediaIconCollapsed = CreateIcon(loader.CustomIcons, "closed", ObjectId.NewId().ToString(), "Closed node icon");
                }
                // The node's identifier is its action number, the same number that is handed to
                // CreateAction below.
                treeNode.Identifier = loader.ActionId;
                treeNode.ChildOrder = index;
                treeNode.ProjectSharedString = CreateString(loader.UniqueStringId, loader.Name, string.Empty, loader.Captions);
                treeNode.Query = loader.Query;
                treeNode.Checkin(true);

                var action = treeNode.VisualFrameworkTreeNodeActions.Add();
                // Tree nodes and menu items share the action cache, so a node that names an action
                // a menu item already created links to that same object.
                action.VisualFrameworkAction = CreateAction(vf, loader.ActionId, loader.SubsystemId, loader.IconProviderSubsystemId);
                action.Checkin(true);
                if (node.HasChildNodes)
                    CreateTree(vf, node.ChildNodes, treeNode.VisualFrameworkTreeNodes);
            }
        }

        private void CreateSubsystems(VisualFramework vf, XmlNodeList nodes, VisualFrameworkSubSystem parent)
        {
            if (nodes == null) return;
            foreach (XmlNode node in nodes)
            {
                // Only vf-subsystem elements count; nested ones become children of the subsystem
                // just added.
                if (node.LocalName != "vf-subsystem") continue;
                var loader = new SubsystemLoader(node);
                // The description serves as both the description and the name.
                var subsystem = AddSubsystem(vf, parent, loader.Implementation, loader.Description, loader.Description, loader.SubsystemId);
                if (node.HasChildNodes)
                    CreateSubsystems(vf, node.ChildNodes, subsystem);
            }
        }

        private VisualFrameworkSubSystem AddSubsystem(VisualFramework vf, VisualFrameworkSubSystem parent, string assemblyName, string description, string name, int id)
        {
            // A null parent puts the subsystem at the framework's top level.
            var subsystem = parent != null ? parent.VisualFrameworkSubSystems.Add() : vf.VisualFrameworkSubSystems.Add();
            subsystem.AssemblyName = assemblyName;
            subsystem.Description = description;
            subsystem.Name = name;
            subsystem.Identifier = id;
            subsystem.Checkin(true);
            // A repeated subsystem id aborts the import.
            _subsystems.Add(id, subsystem);
            return subsystem;
        }

        /// <summary>
        /// Stores the cultures the framework's strings use, each followed by '#' ("en#de#"), in the project's
        /// VF_Languages setting, which is made on first use.
        /// </summary>
        private void CreateLanguages()
        {
            var settings = _project.Metadata.Settings;
            // The setting is found by name; on first use a string setting of type VisualFramework
            // is created.
            var setting = settings.ContainsName("VF_Languages") ? settings["VF_Languages"]
                : settings.AddNewSetting("VF_Languages", string.Empty, ESettingType.VisualFramework, ESettingDataType.String, null, null, null, null, ESettingAuthenticationLevel.Independent, null, null);

            ProjectUserSetting userSetting = null;
            // Keeps the last project user setting bound to that setting. If there is none, one is
            // added; otherwise the existing one is checked out before its value is replaced.
            foreach (ProjectUserSetting candidate in _project.ProjectUserSettings)
            {
                if (candidate.Setting.Id == setting.Id)
                    userSetting = candidate;
            }
            if (userSetting == null)
            {
                userSetting = _project.ProjectUserSettings.Add();
                userSetting.Setting = setting;
            }
            else
            {
                userSetting.Checkout(true);
            }

            string value = string.Empty;
            // Hashtable gives its values in no defined order, so the culture order in the text can
            // vary; every culture ends with '#', including the last.
            foreach (ProjectLanguage language in _languages.Values)
                value += language.Culture + "#";
            // The value is replaced, not merged, so it lists only the cultures this run's strings
            // used.
            userSetting.Value = value;
            userSetting.AuthorizationObject = null;
            userSetting.Checkin(true);
        }

        public void Create()
        {
            XmlNodeList mainMenu = null, toolbars = null, statusbar = null, tree = null, contextMenus = null, subsystems = null, descriptions = null;

            var doc = new XmlDocument();
            // With no resolver, DTDs and external entities named in the configuration are not
            // fetched.
            doc.XmlResolver = null;
            doc.LoadXml(_xml);
            // Any unknown element aborts before the repository is touched.
            foreach (XmlNode node in doc.GetElementsByTagName("vf-configuration")[0].ChildNodes)
            {
                // Text and comment children of the root are ignored; only element names are
                // checked.
                if (node.NodeType != XmlNodeType.Element) continue;
                switch (node.LocalName)
                {
                    case "vf-subsystems": subsystems = node.ChildNodes; break;
                    case "vf-description": descriptions = node.ChildNodes; break;
                    case "vf-main-menu": mainMenu = node.ChildNodes; break;
                    case "vf-toolbars": toolbars = node.ChildNodes; break;
                    case "vf-statusbar": statusbar = node.ChildNodes; break;
                    case "vf-navigation-tree": tree = node.ChildNodes; break;
                    case "vf-context-menus": contextMenus = node.ChildNodes; break;
                    default: throw new XmlException("Invalid xml tag " + node.LocalName);
                }
            }

            // Commit is the final step, so an exception anywhere inside leaves the using block
            // without committing.
            using (var transaction = _project.Metadata.BeginTransaction())
            {
                // ProjectLoader reads the vf-description children; descriptions stays null when
                // that element is absent.
                var projectLoader = new ProjectLoader(descriptions);

                if (_project.VisualFrameworks.ContainsName(_visualFrameworkName))
                {
                    var old = _project.VisualFrameworks[_visualFrameworkName];
                    // The old framework is checked out, deleted and checked in recursively before
                    // the new one with the same name is added.
                    old.CheckoutRecursive(false, true);
                    old.DeleteRecursive(true);
                    old.CheckinRecursive(true);
                }

                var vf = _project.VisualFrameworks.Add();
                vf.Name = _visualFrameworkName;
                // The application caption gets one value per culture in projectLoader.Names.
                vf.ProjectSharedString = CreateString(ObjectId.NewId(), "VFApplicationCaption", "The caption of the configured application.", projectLoader.Names);
                vf.Description = _visualFrameworkName + ", Version " + projectLoader.Version;
                vf.Checkin(true);

                // The built-in subsystem 1 comes first: actions and the status bar refer to it.
                AddSubsystem(vf, null, "QuateTo.VisualFrameworkSubsystem", "1", "Visual Framework Subsystem", 1);
                CreateSubsystems(vf, subsystems, null);

                // The main menu takes id 1 and is linked as the framework's main menu; its items
                // fill the _menuItems cache that CreateToolBars reads next.
                var menu = CreateMenu(vf, 1, "MainMenu", "Main Menu");
                var mainMenuLink = vf.VisualFrameworkMainMenus.Add();
                mainMenuLink.VisualFrameworkMenu = menu;
                mainMenuLink.Checkin(true);
                if (mainMenu != null)
                    CreateMenuItems(vf, mainMenu, menu.VisualFrameworkMenuItems, true);

                CreateToolBars(vf, toolbars);
                CreateContextMenus(vf, contextMenus);
                CreateStatusBars(vf, statusbar);
                CreateTree(vf, tree, vf.VisualFrameworkTreeNodes);
                // Last, so every culture the strings above used is recorded.
                CreateLanguages();
                transaction.Commit();
            }
        }
    }
}
