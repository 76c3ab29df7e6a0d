/*
 * Turns an XML description of a Visual Framework configuration into repository objects of a
 * project, inside one transaction that is rolled back on any error. Create parses the sections
 * under vf-configuration. It then rebuilds the framework in a fixed order: subsystems, main menu,
 * toolbars, context menus, status bar, navigation tree, and finally the language setting. The
 * builders share lookup tables that are filled along the way: subsystems by id, menus by id, main
 * menu items by lowercase description, and actions by subsystem and action number. This lets later
 * steps link to objects made earlier. Captions go through CreateString, which also records every
 * culture used, so the language setting can list them at the end.
 */
using System;

namespace AlnoLix.Tree.VFPump
{
    /// <summary>
    /// The configurator interprets the xml data and stores it into the repository.
    /// </summary>
    internal class Configurator
    {
        // The neutral language, also know as the culture invariant language.
        private const string NeutralLanguage = "en";
        // Internal logger used for debugging.
        private Logger _logger;
        // The menu items are stored in a collection for easy access.
        private System.Collections.Hashtable _menuItems;
        // The menus are stored in a collection for easy access.
        private System.Collections.Hashtable _menus;
        // The subsystems are stored in a collection for easy access.
        private System.Collections.Hashtable _subsystems;
        // The actions are stored in a collection for easy access.
        private System.Collections.Hashtable _actions;
        // The xml data is stored in this field.
        private string _xmlData;
        // This field stores the project we will make a vf xml for.
        private Project _project;
        // When an id is required, this id counter is increased and assigned.
        private int _idCount;
        // This field stores the path to where the images should resides.
        private string _mediaPath;
        // The languages created for the visual framework are stored here.
        private System.Collections.Hashtable _visualFrameworkLanguages;
        // This field stores the name of the configuration.
        private string _visualFrameworkName;

        /// <summary>
        /// Constructs the configurator object.
        /// </summary>
        /// <param name="xml">Visual framework information in the xml format.</param>
        /// <param name="project">Target project.</param>
        /// <param name="vfname">Name of the Visual Framework xml.</param>
        public Configurator(string xml, Project project, string vfname)
        {
            // Only stores the inputs and creates empty lookup tables; no XML is parsed and the
            // repository is untouched until Create runs.
            _visualFrameworkName = vfname;
            _visualFrameworkLanguages = new System.Collections.Hashtable();
            // The media path starts as the current directory and nothing in this class changes it
            // afterwards.
            _mediaPath = ".";
            _project = project;
            _xmlData = xml;
            _menuItems = new System.Collections.Hashtable();
            _subsystems = new System.Collections.Hashtable();
            _actions = new System.Collections.Hashtable();
            _menus = new System.Collections.Hashtable();
            _logger = new Logger();
        }

        /// <summary>
        /// The path to where the images resides.
        /// </summary>
        public string MediaPath
        {
            get
            {
                return _mediaPath;
            }
        }

        /// <summary>
        /// Returns a vf subsystem identied by its id.
        /// </summary>
        /// <param name="subsystemid"></param>
        /// <returns></returns>
        private VisualFrameworkSubSystem GetSubsystem(int subsystemid)
        {
            // Subsystems are keyed by the decimal string of their configured id, so id 3 is looked
            // up as "3"; an unknown id yields null.
            return _subsystems[subsystemid.ToString()] as VisualFrameworkSubSystem;
        }

        private void SetMenu(VisualFrameworkMenu menu, int id)
        {
            // Keys are boxed ints, matching GetMenu; Hashtable.Add throws ArgumentException for an
            // id already present, and id 1 is taken by the main menu in Create.
            _menus.Add(id, menu);
        }

        /// <summary>
        /// Return a menu identied by its id.
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private VisualFrameworkMenu GetMenu(int i)
        {
            // A context menu id with no registered menu gives null, which CreateTree treats as a
            // node without a context menu.
            if (_menus.ContainsKey(i))
                return _menus[i] as VisualFrameworkMenu;
            return null;
        }


        /// <summary>
        /// Increases the id count and returns the previous id.
        /// </summary>
        private int NextID
        {
            get
            {
                // Post-increment returns the current value and then bumps it, so starting from 0
                // the calls yield 0, 1, 2 and so on. Menu item identifiers, some separators,
                // status bar names and the status bar action number all draw from this one
                // counter, so their values interleave in creation order.
                return _idCount++;
            }
        }

        /// <summary>
        /// Returns the specified project culture languge.
        /// </summary>
        /// <param name="culture"></param>
        /// <returns></returns>
        private ProjectLanguage GetLanguage(string culture)
        {
            foreach (ProjectLanguage pl in _project.ProjectLanguages)
            {
                if (pl.Culture.ToLower().Equals(culture.ToLower()))
                    try
                    {
                        _visualFrameworkLanguages.Add(culture, pl);
                        return pl;
                    }
                    catch(Exception e)
                    {
                        _logger.WriteErrorLine("Could not retrieve or create the specified language " + culture, e);
                        return pl;
                    }

            }
            _logger.WriteLine("Creating new project language " + culture);
            ProjectLanguage ppl = _project.ProjectLanguages.Add();
            ppl.Description = "Visual Framework Language";
            ppl.Culture = culture;
            ppl.Description = "VF";
            ppl.Name = culture;
            ppl.Checkin();
            try
            {
                _visualFrameworkLanguages.Add(culture, ppl);
            }
            catch (Exception e)
            {
                _logger.WriteErrorLine("Could not retrieve or create the specified language " + culture, e);
            }
            return ppl;
        }

        /// <summary>
        /// This method first tries to delete the visual framework by its name,
        /// then it tries to summon it back from the trashcan.
        /// </summary>
        /// <param name="name"></param>
        private void DeleteVisualFramework(string name)
        {
            try
            {
                // If the lookup or any step of the recursive checkout, delete and checkin throws,
                // the catch repeats the same delete on the copy found in the trashcan.
                if (_project.VisualFrameworks.ContainsName(name))
                {
                    _logger.WriteLine("Deleting visual framework");
                    VisualFramework vf = _project.VisualFrameworks[name];
                    vf.CheckoutRecursive(false, true);
                    vf.DeleteRecursive(true);
                    vf.CheckinRecursive(true);
                }
            }
            catch
            {
                // Failures on the trashcan path are swallowed, so the caller carries on and adds a
                // new framework with the same name regardless.
                try
                {
                    VisualFramework vf = _project.VisualFrameworks.RummageTrashcan()[name];
                    vf.CheckoutRecursive(false, true);
                    vf.DeleteRecursive(true);
                    vf.CheckinRecursive(true);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Creates a shared project string if it's not already there.
        /// </summary>
        /// <param name="id">Id of the shared string.</param>
        /// <param name="name">Name to be used for the string.</param>
        /// <param name="description">Description to be used.</param>
        /// <param name="names">A hashtable where the key is the culture and the value is the string value</param>
        /// <returns></returns>
        private ProjectSharedString CreateString(Guid id, string name, string description, System.Collections.Hashtable names)
        {
            _logger.WriteLine("Creating shared string " + name);
            // Reusing an existing id updates that string and its per-language values in place
            // instead of adding a second one, which is how a fixed Guid, such as the application
            // caption, maps to the same string on repeated runs.
            ProjectSharedString pss = null;

            //Check if the string has been created before.
            if (_project.ProjectSharedStrings.Contains(id))
            {
                pss = _project.ProjectSharedStrings[id];
                pss.Checkout();
            }
            else
            {
                pss = _project.ProjectSharedStrings.Add(id, ExtenderEProjectSharedStringType.Id(EProjectSharedStringType.VisualFrameworkString));
            }
            pss.Description = description;
            pss.Name = name;

            pss.ProjectSharedStringTypeEnum = EProjectSharedStringType.VisualFrameworkString;
            // The creator language is always the neutral "en"; looking it up also creates it in
            // the project when missing and records it among the framework languages.
            ProjectLanguage language = GetLanguage(_project, NeutralLanguage);
            pss.CreatorLanguage = language;
            // The header is checked in first and the whole string then checked out recursively, so
            // values can be added or edited beneath it; the CheckinRecursive at the end closes
            // that checkout.
            pss.Checkin();

            //Define the texts for different languages
            pss.CheckoutRecursive(true);
            // Each key of names is a culture and its value the text; for example, {"en": "File",
            // "de": "Datei"} yields two values. Values for cultures not in the table are left as
            // they were, and an empty table changes only the header.
            foreach (string culture in names.Keys)
            {
                _logger.WriteLine("  adding language: "+culture+" value: "+names[culture]);
                ProjectLanguage pl = GetLanguage(_project, culture);
                ProjectSharedStringValue pv = null;

                //Check if it's already been created
                foreach (ProjectSharedStringValue ppv in pss.ProjectSharedStringValues)
                {
                    // An existing value for the same language is reused and checked out, so a
                    // second run overwrites the text rather than adding a duplicate value.
                    if (ppv.ProjectLanguage == pl)
                    {
                        pv = ppv;
                        pv.Checkout();
                        break;
                    }
                }
                if (pv == null)
                {
                    pv = pss.ProjectSharedStringValues.Add();
                    pv.ProjectLanguage = pl;
                }

                // The as cast gives null for an entry that is not a string, so such an entry is
                // stored as null content.
                pv.Content = names[culture] as String;
                pv.Checkin();
            }
            pss.CheckinRecursive(true);
            return pss;
        }

        private VisualFrameworkAction CreateAction(VisualFramework vf, int actionId, int subsystemid, int iconProviderId)
        {
            // The subsystem must already be registered by Create or CreateSubsystems; for an
            // unknown id GetSubsystem returns null and the log line below throws
            // NullReferenceException.
            VisualFrameworkSubSystem sub = GetSubsystem(subsystemid);
            _logger.WriteLine("Creating action " + actionId + " for subsystem " + sub.Description);
            // Check if action has been created before.
            Guid idSub = sub.ID;
            // The cache key joins the subsystem Guid text and the action number with no separator,
            // so action 12 gives the Guid text followed by "12". A hit returns the earlier action,
            // so menu items and tree nodes with the same pair share one action object.
            String key = idSub.ToString() + actionId.ToString();
            if (_actions.ContainsKey(key))
                return _actions[key] as VisualFrameworkAction;

            // Create a new action with localized strings.
            VisualFrameworkAction va = sub.VisualFrameworkActions.Add();
            va.Action = actionId;
            // The action name has the form Guid.Action, for example the subsystem Guid text, a dot
            // and 12.
            va.Name = sub.ID.ToString() + "." + actionId.ToString();
            va.Description = "Description";
            va.Checkin();

            // Default internal action
            if (iconProviderId == 0)
            {
                // With provider 0 the icon link points back to the action's own subsystem.
                VisualFrameworkIconSubsystemLink ival = va.VisualFrameworkIconSubsystemLinks.Add();
                ival.VisualFrameworkSubSystem = sub;
                ival.VisualFrameworkAction = va;
                ival.Checkin();
            }
            else
            {
                // External action, stranded icons are icons bound to actions located on an
                // different subsystem then the one you have defined the icon to belong to.
                VisualFrameworkIconSubsystemLink stranded = va.VisualFrameworkIconSubsystemLinks.Add();
                // Otherwise the link goes to the subsystem registered under iconProviderId,
                // resolved by its Guid in the framework's VisualFrameworkSubSystems collection.
                stranded.VisualFrameworkSubSystem = vf.VisualFrameworkSubSystems[GetSubsystem(iconProviderId).ID];
                stranded.VisualFrameworkAction = va;
                stranded.Checkin();
            }
            // Only newly created actions are cached; on a later call with the same key the cached
            // action is returned first, so that call's icon provider argument has no effect.
            _actions.Add(key, va);
            return va;
        }

        /// <summary>
        /// Generates the main menu and saves it in the repository.
        /// </summary>
        /// <param name="nodes">Xml with the menu information.</param>
        private void CreateMainMenu(VisualFramework vf, System.Xml.XmlNodeList nodes, VisualFrameworkMenuItems topnodes)
        {
            _logger.WriteLine("Creating main menu");
            foreach (System.Xml.XmlNode x in nodes)
            {
                // Child elements named name, shortcut, icon and actions, and comment nodes,
                // describe the parent and are skipped; every other child becomes a top-level menu
                // item.
                if (!x.LocalName.Equals("name") && !x.LocalName.Equals("shortcut")
                    && !x.LocalName.Equals("icon") && !x.LocalName.Equals("#comment")
                    && !x.LocalName.Equals("actions"))
                {
                    MenuItemLoader mi = new MenuItemLoader(x, this);
                    _logger.WriteLine("  Adding menu " + mi.Description); // We should always have a top node with a name.
                    // A main menu separator gets no caption, identifier or actions and is checked
                    // in immediately.
                    if (mi.IsSeparator)
                    {
                        VisualFrameworkMenuItem menuItem = topnodes.Add();
                        menuItem.IsSeparator = true;
                        menuItem.Checkin();
                        continue;
                    }
                    VisualFrameworkMenuItem vmi = topnodes.Add();
                    // The caption is a shared string keyed by the item's NameUniqueID, so reruns
                    // update the same string rather than adding one.
                    vmi.ProjectSharedString = CreateString(mi.NameUniqueID, mi.UniqueIdForNameString, mi.Description, mi.Captions);
                    vmi.IsSeparator = false;
                    if (mi.CustomIcons != null)
                    {
                        // Create the default icon
                        ProjectSharedMedia icon = _project.ProjectSharedMedias.Add(ExtenderEProjectMediaType.Id(EProjectMediaType.Icon));
                        // Only the "standard" entry of CustomIcons is used; the icon is saved into
                        // a memory stream whose buffer becomes the media content.
                        System.Drawing.Icon bmp = mi.CustomIcons["standard"] as System.Drawing.Icon;
                        System.IO.MemoryStream m = new System.IO.MemoryStream();
                        bmp.Save(m);
                        icon.ProjectMediaTypeEnum = EProjectMediaType.Icon;
                        icon.Name = mi.UniqueIdForNameString + "StandardIcon";
                        icon.Description = "Open node icon";
                        icon.MediaStream = m.GetBuffer();
                        icon.Checkin();

                        vmi.SharedMediaIcon = icon;
                    }
                    vmi.Description = "Description";

                    // Identifiers come from the shared counter, so top-level items, their children
                    // and context menu items get distinct numbers in creation order.
                    vmi.Identifier = NextID;

                    // Create shortcut
                    if (mi.HasShortcut)
                    {
                        vmi.ProjectSharedStringShortCut = CreateString(mi.ShortcutUniqueID, mi.ShortcutName, mi.Description, mi.Shortcuts);
                    }
                    // After checkin the item is cached under its lowercase description so
                    // CreateToolBars can find it; Hashtable.Add throws for a second item with the
                    // same lowercase description, which rolls back the whole run.
                    vmi.Checkin();

                    // Store the menuitem in cache for future linking
                    _menuItems.Add(mi.Description.ToLower(),vmi);

                    // Create the actions
                    foreach (ActionLoader action in mi.Actions)
                    {
                        VisualFrameworkMenuItemAction vmia = vmi.VisualFrameworkMenuItemActions.Add();
                        // Main menu actions pass the item's icon provider subsystem, unlike
                        // context menu items, which always pass 0.
                        vmia.VisualFrameworkAction = CreateAction(vf, action.Action, action.Subsystem, mi.IconProviderSubsytemId);
                        vmia.Checkin();
                    }
                    // Children are built recursively with caching on, so submenu items can also be
                    // placed on toolbars.
                    if (x.ChildNodes.Count > 0)
                        CreateMenuItems(vf, x.ChildNodes, vmi, true);
                }
            }
        }

        /// <summary>
        /// Generates the context menus and saves it in the repository.
        /// </summary>
        /// <param name="nodes">Xml with the menu information.</param>
        private void CreateContextMenus(VisualFramework vf, System.Xml.XmlNodeList nodes)
        {
            _logger.WriteLine("Creating context menus");
            // A configuration without vf-context-menus leaves this list null; this is the only
            // section builder that returns early on null.
            if (nodes == null)
                return;

            foreach (System.Xml.XmlNode x in nodes)
            {
                // At the menu level only name, shortcut and comment nodes are skipped; every other
                // child becomes a context menu.
                if (!x.LocalName.Equals("name") && !x.LocalName.Equals("shortcut") && !x.LocalName.Equals("#comment"))
                {
                    ContextMenuLoader cml = new ContextMenuLoader(x);
                    // Create a new menu
                    VisualFrameworkMenu menu = vf.VisualFrameworkMenus.Add();
                    _logger.WriteLine("Creating context menu" + cml.Id);
                    menu.Description = cml.Description;
                    // The loader's Id serves as the identifier, as the name text and, through
                    // SetMenu, as the key tree nodes use to attach this menu.
                    menu.Identifier = cml.Id;
                    menu.Name = cml.Id.ToString();
                    menu.Checkin(true);
                    foreach (System.Xml.XmlNode n in x.ChildNodes)
                    {
                        if (!n.LocalName.Equals("name") && !n.LocalName.Equals("shortcut") && !n.LocalName.Equals("icon") && !n.LocalName.Equals("actions") && !n.LocalName.Equals("#comment"))
                        {
                            MenuItemLoader mi = new MenuItemLoader(n, this);
                            _logger.WriteLine("  Adding menu item " + mi.Description); // We should always have a top node with a name.
                            if (mi.IsSeparator)
                            {
                                VisualFrameworkMenuItem item = menu.VisualFrameworkMenuItems.Add();
                                item.IsSeparator = true;
                                // Unlike main menu separators, context menu separators also draw
                                // an identifier from the counter.
                                item.Identifier = NextID;
                                item.Checkin();
                                continue;
                            }
                            VisualFrameworkMenuItem vmi = menu.VisualFrameworkMenuItems.Add();
                            vmi.ProjectSharedString = CreateString(mi.NameUniqueID, mi.UniqueIdForNameString, mi.Description, mi.Captions);
                            vmi.IsSeparator = false;
                            if (mi.CustomIcons != null)
                            {
                                // Create the default icon
                                ProjectSharedMedia icon = _project.ProjectSharedMedias.Add(ExtenderEProjectMediaType.Id(EProjectMediaType.Icon));
                                System.Drawing.Icon bmp = mi.CustomIcons["standard"] as System.Drawing.Icon;
                                System.IO.MemoryStream m = new System.IO.MemoryStream();
                                bmp.Save(m);
                                icon.ProjectMediaTypeEnum = EProjectMediaType.Icon;
                                // Context menu icons are named from IconName, whereas main menu
                                // icons use UniqueIdForNameString.
                                icon.Name = mi.IconName + "StandardIcon";
                                icon.Description = "Open node icon";
                                icon.MediaStream = m.GetBuffer();
                                icon.Checkin();

                                vmi.SharedMediaIcon = icon;
                            }
                            vmi.Identifier = NextID;
                            vmi.Description = "Description";
                            // Create shortcut
                            if (mi.HasShortcut)
                            {
                                vmi.ProjectSharedStringShortCut = CreateString(mi.ShortcutUniqueID, mi.ShortcutName, mi.Description, mi.Shortcuts);
                            }
                            vmi.Checkin();

                            // Create the actions
                            foreach (ActionLoader action in mi.Actions)
                            {
                                VisualFrameworkMenuItemAction vmia = vmi.VisualFrameworkMenuItemActions.Add();
                                // Context menu actions always pass 0, so their icon links point to
                                // the action's own subsystem.
                                vmia.VisualFrameworkAction = CreateAction(vf, action.Action, action.Subsystem, 0);
                                vmia.Checkin();
                            }

                            // Submenus here are built with caching off, so context menu items
                            // never enter the toolbar lookup and cannot clash with main menu
                            // descriptions there.
                            if (n.ChildNodes.Count > 0)
                                CreateMenuItems(vf, n.ChildNodes, vmi, false);
                        }
                    }
                    // The menu is registered only after all its items are built; an Id already in
                    // the table, including 1 used by the main menu, makes SetMenu throw.
                    SetMenu(menu, cml.Id);
                }
            }
        }

        /// <summary>
        /// Builds the children of parent recursively. The cache flag decides whether each
        /// non-separator item is stored by lowercase description for toolbar lookup, and the flag
        /// is passed down unchanged.
        /// </summary>
        void CreateMenuItems(VisualFramework vf, System.Xml.XmlNodeList nodes, VisualFrameworkMenuItem parent, bool cache)
        {
            // The order counts only nodes that pass the filter, separators included, starting at
            // 1; for example, children name, Open, separator, Close get orders 1, 2 and 3.
            double childOrder = 0;
            foreach (System.Xml.XmlNode x in nodes)
            {
                if (!x.LocalName.Equals("name") && !x.LocalName.Equals("shortcut") && !x.LocalName.Equals("icon")
                    && !x.LocalName.Equals("actions") && !x.LocalName.Equals("#comment"))
                {
                    childOrder++;
                    MenuItemLoader mi = new MenuItemLoader(x, this);
                    _logger.WriteLine("Adding menu item " + mi.Description+"."+mi.IsSeparator.ToString()); // We should always have a top node with a name.
                    if (mi.IsSeparator)
                    {
                        VisualFrameworkMenuItem vmis = parent.VisualFrameworkMenuItems.Add();
                        vmis.IsSeparator = true;
                        vmis.ChildOrder = new DoubleValue(childOrder, false);
                        vmis.Identifier = NextID;
                        vmis.Checkin();
                        continue;
                    }
                    VisualFrameworkMenuItem vmi = parent.VisualFrameworkMenuItems.Add();
                    if (mi.CustomIcons != null)
                    {
                        // Create the default icon
                        ProjectSharedMedia icon = _project.ProjectSharedMedias.Add(ExtenderEProjectMediaType.Id(EProjectMediaType.Icon));
                        System.Drawing.Icon bmp = mi.CustomIcons["standard"] as System.Drawing.Icon;
                        System.IO.MemoryStream m = new System.IO.MemoryStream();
                        bmp.Save(m);
                        icon.ProjectMediaTypeEnum = EProjectMediaType.Icon;
                        // Submenu icons take IconName as is with a fixed file name; every call
                        // adds a new media entry to the project.
                        icon.Name = mi.IconName;
                        icon.Description = "Standard icon";
                        icon.MediaStream = m.GetBuffer();
                        icon.Filename = "Test";
                        icon.Checkin();

                        vmi.SharedMediaIcon = icon;
                    }

                    vmi.ProjectSharedString = CreateString(mi.NameUniqueID, mi.UniqueIdForNameString, mi.Description, mi.Captions);
                    vmi.IsSeparator = false;
                    vmi.ChildOrder = new DoubleValue(childOrder, false);
                    vmi.Description = "Description";
                    vmi.Identifier = NextID;
                    // Create shortcut
                    if (mi.HasShortcut)
                    {
                        vmi.ProjectSharedStringShortCut = CreateString(mi.ShortcutUniqueID, mi.ShortcutName, mi.Description, mi.Shortcuts);
                    }
                    vmi.Checkin();
                    // Caching happens after checkin, as at the top level; a duplicate lowercase
                    // description throws and rolls back the whole run.
                    if (cache)
                        _menuItems.Add(mi.Description.ToLower(), vmi);

                    // Create the actions
                    foreach (ActionLoader action in mi.Actions)
                    {
                        VisualFrameworkMenuItemAction vmia = vmi.VisualFrameworkMenuItemActions.Add();
                        vmia.VisualFrameworkAction = CreateAction(vf, action.Action, action.Subsystem, mi.IconProviderSubsytemId);
                        vmia.Checkin();
                    }

                    if (x.ChildNodes.Count > 0)
                        CreateMenuItems(vf, x.ChildNodes, vmi, cache);
                }
            }
        }

        /// <summary>
        /// Generates the toolbars and save them in the repository.
        /// </summary>
        /// <param name="nodes">Xml with the toolbar information.</param>
        private void CreateToolBars(VisualFramework vf, System.Xml.XmlNodeList nodes)
        {
            _logger.WriteLine("Creating toolbars");
            double childOrder = 0;
            // Every child of vf-toolbars becomes a toolbar; no name or comment filter applies at
            // this level.
            foreach (System.Xml.XmlNode x in nodes)
            {
                childOrder++;
                ToolBarLoader tbl = new ToolBarLoader(x);
                VisualFrameworkToolBar toolbar = vf.VisualFrameworkToolBars.Add();
                // Toolbar captions get a new random Guid, so unlike menu captions a new shared
                // string is created on every run.
                toolbar.ProjectSharedString = CreateString(System.Guid.NewGuid(), tbl.Name, tbl.Description, tbl.Names);
                toolbar.ChildOrder = new DoubleValue(childOrder, false);
                toolbar.Name = tbl.Name;
                _logger.WriteLine("Creating toolbar" + tbl.Description);
                toolbar.Checkin();

                // Item order restarts at 1 for each toolbar and counts only children past the name
                // and comment filter.
                double childOrderToolbar = 0;
                foreach (System.Xml.XmlNode n in x.ChildNodes)
                {
                    if (!n.LocalName.Equals("name") && !n.LocalName.Equals("#comment"))
                    {
                        childOrderToolbar++;
                        ToolBarItemLoader tbill = new ToolBarItemLoader(n);
                        VisualFrameworkToolBarItem toolbaritem = toolbar.VisualFrameworkToolBarItems.Add();
                        if (!tbill.IsSeparator) {
                            // Main menu items must already exist: the lowercased MenuId is matched
                            // against descriptions cached by CreateMainMenu, and an unknown id
                            // yields null, leaving the button without a menu item.
                            VisualFrameworkMenuItem vmi = _menuItems[tbill.MenuId.ToLower()] as VisualFrameworkMenuItem;
                            toolbaritem.VisualFrameworkMenuItem = vmi;
                        }
                        toolbaritem.ChildOrder = new DoubleValue(childOrderToolbar, false);
                        toolbaritem.IsSeparator = tbill.IsSeparator;
                        // Every toolbar item, separators included, is typed as a button.
                        toolbaritem.ToolBarItemTypeEnum = EVisualFrameworkToolBarItemType.Button;
                        toolbaritem.Checkin();

                    }
                }
            }
        }

        /// <summary>
        /// Generates the statusbars and save them in the repository.
        /// </summary>
        /// <param name="nodes">Xml with the statusbar information.</param>
        private void CreateStatusBars(VisualFramework vf, System.Xml.XmlNodeList nodes)
        {
            _logger.WriteLine("Creating statusbars");
            double childOrder = 0;
            // Relies on the default subsystem registered under "1" in Create; one action is made
            // there and shared by every status bar item.
            VisualFrameworkSubSystem vfss = vf.VisualFrameworkSubSystems[GetSubsystem(1).ID];
            VisualFrameworkAction va = vfss.VisualFrameworkActions.Add();
            // The action number comes from the shared counter, so creating it also advances later
            // menu item identifiers.
            va.Action = NextID;
            va.Description = "default status bar item action";
            va.Name = "10000";
            va.Checkin();

            foreach (System.Xml.XmlNode x in nodes)
            {
                childOrder++;
                StatusBarItemLoader stl = new StatusBarItemLoader(x);
                VisualFrameworkStatusBarItem statusbar = vf.VisualFrameworkStatusBarItems.Add();
                string type = string.Empty;
                // Maps the loader's type string. The user and conn types are text items whose name
                // carries a marker, and any unlisted value gives Unknown.
                switch (stl.Type)
                {
                    case "text":
                        statusbar.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Text;
                        break;
                    case "progress":
                        statusbar.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Progress;
                        break;
                    case "date":
                        statusbar.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Date;
                        break;
                    case "time":
                        statusbar.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Time;
                        break;
                    case "user":
                        statusbar.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Text;
                        type = "USER";
                        break;
                    case "conn":
                        statusbar.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Text;
                        type = "CONN";
                        break;
                    default:
                        statusbar.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Unknown;
                        break;
                }
                statusbar.ChildOrder = new DoubleValue(childOrder, false);
                // Names join the marker with a fresh counter value; a user item drawn when the
                // counter is 7 is named "SBUSER7", and a plain text item drawn at 7 would be
                // "SB7".
                statusbar.Name = "SB" + type + (NextID.ToString());
                statusbar.Checkin();

                // The shared action is checked out again on each pass and renamed to the current
                // item, so after the loop it carries the last item's name and description.
                va.Checkout();
                VisualFrameworkStatusBarItemAction sbia = statusbar.VisualFrameworkStatusBarItemActions.Add();
                sbia.VisualFrameworkAction = va;
                sbia.VisualFrameworkAction.Name = statusbar.Name;
                sbia.VisualFrameworkAction.Description = statusbar.Name;
                sbia.Checkin();
                va.Checkin();
            }
        }

        void CreateTree(VisualFramework vf, System.Xml.XmlNodeList nodes, VisualFrameworkTreeNodes visualFrameworkTreeNodes)
        {
            double childOrder = 0;
            _logger.WriteLine("Creating navigation tree");
            foreach (System.Xml.XmlNode x in nodes)
            {
                // Name, icon and comment children are skipped; every other child is a tree node,
                // and its own children are passed down to build the subtree.
                if (!x.LocalName.Equals("name") && !x.LocalName.Equals("icon") && !x.LocalName.Equals("#comment"))
                {
                    childOrder++;
                    TreeNodeLoader tnl = new TreeNodeLoader(x, this);
                    VisualFrameworkTreeNode vftn = visualFrameworkTreeNodes.Add();
                    // Context menus are built before the tree so this lookup can succeed; a
                    // missing id simply leaves the node without a context menu.
                    VisualFrameworkMenu vfm = GetMenu(tnl.ContextMenuId);
                    if (vfm != null)
                        vftn.VisualFrameworkMenu = vfm;

                    if (tnl.CustomIcons != null)
                    {
                        // Create the expand icon
                        ProjectSharedMedia expandIcon = _project.ProjectSharedMedias.Add(ExtenderEProjectMediaType.Id(EProjectMediaType.Icon));
                        // When CustomIcons is present, both its "open" and "closed" entries are
                        // read; they become the expanded and collapsed icons under fresh Guid
                        // names.
                        System.Drawing.Icon bmp = tnl.CustomIcons["open"] as System.Drawing.Icon;
                        System.IO.MemoryStream m = new System.IO.MemoryStream();
                        bmp.Save(m);

                        expandIcon.ProjectMediaTypeEnum = EProjectMediaType.Icon;
                        expandIcon.Name = System.Guid.NewGuid().ToString();
                        expandIcon.Description = "Open node icon";
                        expandIcon.MediaStream = m.GetBuffer();
                        expandIcon.Filename = "Test";

                        expandIcon.Checkin();

                        vftn.SharedMediaIconExpanded = expandIcon;

                        // Create the collapse icon
                        m = new System.IO.MemoryStream();
                        bmp = tnl.CustomIcons["closed"] as System.Drawing.Icon;
                        bmp.Save(m);

                        ProjectSharedMedia collapseIcon = _project.ProjectSharedMedias.Add(ExtenderEProjectMediaType.Id(EProjectMediaType.Icon));
                        collapseIcon.ProjectMediaTypeEnum = EProjectMediaType.Icon;
                        collapseIcon.Name = System.Guid.NewGuid().ToString();
                        collapseIcon.Description = "Closed node icon";
                        collapseIcon.MediaStream = m.GetBuffer();
                        collapseIcon.Filename = "Test";

                        collapseIcon.Checkin();

                        vftn.SharedMediaIconCollapsed = collapseIcon;
                    }

                    // The node's identifier equals its action number and is not drawn from the
                    // counter.
                    vftn.Identifier = tnl.ActionId;
                    vftn.ChildOrder = new DoubleValue(childOrder, false);
                    vftn.ProjectSharedString = CreateString(tnl.UniqueStringID, tnl.Name, String.Empty, tnl.Captions);
                    vftn.Query = tnl.Query;

                    // The node is checked in before its action is added and before children are
                    // built under its VisualFrameworkTreeNodes.
                    vftn.Checkin(true);

                    // Create treenode action
                    VisualFrameworkTreeNodeAction vfnta = vftn.VisualFrameworkTreeNodeActions.Add();
                    // Actions come through CreateAction's cache, so two nodes with the same
                    // subsystem and action number share one action.
                    vfnta.VisualFrameworkAction = CreateAction(vf, tnl.ActionId, tnl.SubsystemId, tnl.IconProviderSubsystemId);
                    vfnta.Checkin();

                    if (x.HasChildNodes)
                        CreateTree(vf, x.ChildNodes, vftn.VisualFrameworkTreeNodes);
                }
            }
        }

        private void CreateSubsystems(VisualFramework vf, System.Xml.XmlNodeList nodes, VisualFrameworkSubSystem parent)
        {
            foreach (System.Xml.XmlNode x in nodes)
            {
                // Only vf-subsystem elements count; any other node, including comments, is ignored
                // at every depth.
                if (x.LocalName.Equals("vf-subsystem"))
                {
                    SubsystemLoader ssl = new SubsystemLoader(x);
                    VisualFrameworkSubSystem sub = null;
                    // Nested elements become children of their parent subsystem; top-level ones go
                    // into the framework's collection.
                    if (parent != null)
                        sub = parent.VisualFrameworkSubSystems.Add();
                    else
                        sub = vf.VisualFrameworkSubSystems.Add();

                    sub.AssemblyName = ssl.Implementation;
                    sub.Description = ssl.Description;
                    // Name and description both take the loader's Description.
                    sub.Name = ssl.Description;
                    sub.Identifier = ssl.SubsystemId;
                    sub.Checkin(true);
                    // Registration uses the id string regardless of depth, so ids must be unique
                    // across the whole tree and differ from 1, which Create already uses for the
                    // default subsystem; a repeat makes Add throw.
                    _subsystems.Add(ssl.SubsystemId.ToString(), sub);
                    if (x.HasChildNodes)
                    {
                        CreateSubsystems(vf, x.ChildNodes, sub);
                    }
                }
            }
        }

        #region copyNeeded to work with old kernel <kernel version="11.0">

        private ProjectLanguage GetLanguage(Project project, string culture)
        {
            // Delegates to CheckCreateLanguage, which finds or creates the language and records
            // the culture for the language setting.
            return CheckCreateLanguage(project, culture);
        }

        private ProjectLanguage CheckCreateLanguage(Project project, string culture)
        {
            bool found = false;
            ProjectLanguage pl = null;
            foreach (ProjectLanguage ppl in project.ProjectLanguages)
            {
                // Cultures match case-insensitively; the recorded table key is the culture string
                // as the caller passed it.
                if (ppl.Culture.ToLower().Equals(culture.ToLower()))
                {
                    pl = ppl;
                    found = true;
                    // Make sure the language is added as a language to use.
                    if (!_visualFrameworkLanguages.ContainsKey(culture))
                        _visualFrameworkLanguages.Add(culture, ppl);

                    break;
                }
            }
            if (!found)
            {
                // New languages take their names from .NET culture data; GetCultureInfo throws for
                // a name it does not recognise, which aborts and rolls back the run.
                System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.GetCultureInfo(culture);
                _logger.WriteLine(string.Format("Adding language ({0}) to the project.", culture));
                pl = project.ProjectLanguages.Add();
                pl.Description = cultureInfo.EnglishName;
                pl.Culture = culture;
                pl.Name = cultureInfo.Name;
                pl.Value = cultureInfo.EnglishName;
                pl.Checkin();
                if (!_visualFrameworkLanguages.ContainsKey(culture))
                    _visualFrameworkLanguages.Add(culture, pl);
            }
            return pl;
        }
        #endregion

        private void CreateLanguageSetting()
        {

            // Check to see if the setting exist, if not create it.
            Setting s;
            // The VF_Languages setting lives on the project root and is created once, as a string
            // setting.
            if (!_project.Root().Settings.ContainsName("VF_Languages"))
            {
                s = _project.Root().Settings.Add();
                s.SettingTypeEnum = ESettingType.VisualFramework;
                s.SettingDataTypeEnum = ESettingDataType.String;
                s.SettingAuthenticationLevelEnum = ESettingAuthenticationLevel.Independent;
                s.Name = "VF_Languages";
                s.Checkin(true);
            }
            else
            {
                s = _project.Root().Settings["VF_Languages"];
            }

            // If not specified a user setting is created.
            ProjectUserSetting pus = null;
            // Looks for the project user setting bound to that setting and creates one when none
            // exists.
            foreach (ProjectUserSetting lpus in _project.ProjectUserSettings)
            {
                if (lpus.Setting.Equals(s))
                {
                    pus = lpus;
                    break;
                }
            }
            if (pus == null)
            {
                pus = _project.ProjectUserSettings.Add();
                pus.Setting = s;
                pus.Checkin(true);
            }
            pus.Checkout(true);
            string val = string.Empty;
            // Each recorded culture is followed by "#", so en and de give "en#de#" in Hashtable
            // order; with no cultures the value is empty.
            foreach (string key in _visualFrameworkLanguages.Keys)
            {
                val += key + "#";
            }

            {
                // The value is replaced rather than merged, so it lists only the cultures recorded
                // by this configurator.
                pus.Value = val;
                pus.AuthorizationObject = null;
                pus.Setting = s;
                pus.Checkin(true);
            }
        }
        /// <summary>
        /// Creates the configuration in the project.
        /// </summary>
        public void Create()
        {
            _logger.WriteLine("Project: " + _project.Name);
            _logger.WriteLine("Configuration: " + _visualFrameworkName);
            _logger.WriteLine("Loading XML");
            //Generate the xml documents that describes the location of where
            //the information should resides.
            System.Xml.XmlNodeList menu = null;
            System.Xml.XmlNodeList toolbars = null;
            System.Xml.XmlNodeList statusbar = null;
            System.Xml.XmlNodeList tree = null;
            System.Xml.XmlNodeList contextmenu = null;
            System.Xml.XmlNodeList subsystems = null;
            System.Xml.XmlNodeList description = null;
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

                doc.LoadXml(_xmlData);
                // The first vf-configuration element is the root; if there is none, the indexer
                // returns null and the resulting exception is logged and rethrown.
                System.Xml.XmlNodeList list = doc.GetElementsByTagName("vf-configuration")[0].ChildNodes;
                foreach (System.Xml.XmlNode n in list)
                {
                    // Each known section keeps its child list, and a repeated section replaces the
                    // earlier one; any other child, including a comment, is rejected as an invalid
                    // tag.
                    switch (n.LocalName)
                    {
                        case "vf-subsystems":
                            subsystems = n.ChildNodes;
                            break;
                        case "vf-description":
                            description = n.ChildNodes;
                            break;
                        case "vf-main-menu":
                            menu = n.ChildNodes;
                            break;
                        case "vf-toolbars":
                            toolbars = n.ChildNodes;
                            break;
                        case "vf-statusbar":
                            statusbar = n.ChildNodes;
                            break;
                        case "vf-navigation-tree":
                            tree = n.ChildNodes;
                            break;
                        case "vf-context-menus":
                            contextmenu = n.ChildNodes;
                            break;
                        default:
                            throw new Exception("Invalid xml tag " + n.LocalName);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.WriteErrorLine("Could not parse XML.", e);
                // Parse errors are rethrown before any transaction starts, so the repository is
                // left untouched.
                throw;
            }

            try
            {
                // All repository changes below share one transaction. The subsystem, main menu,
                // toolbar, status bar and tree lists are iterated without a null check, so leaving
                // out any of those sections throws and rolls everything back.
                _project.Root().BeginTransaction();

                // Setup the project.
                ProjectLoader pl = new ProjectLoader(description);

                // An existing framework of the same name is deleted first, so each run rebuilds
                // it; shared strings with fixed ids survive and are updated.
                if (_project.VisualFrameworks.ContainsName(_visualFrameworkName))
                {
                    DeleteVisualFramework(_visualFrameworkName);
                }

                // Create the visual framework elemnent to use

                VisualFramework vf = _project.VisualFrameworks.Add();
				// A fixed id makes CreateString reuse the same caption string on every run.
				string appCaptionId = "{994cc684-d1ca-40ed-9027-bddbd4436d91}";
                Guid id = new Guid(appCaptionId);
                vf.Name = _visualFrameworkName;
                vf.ProjectSharedString = CreateString(id, "VFApplicationCaption", "The caption of the configured application.", pl.Names);
                vf.Description = _project.Name + ", Version " + pl.Version;
                vf.Checkin(true);

                _logger.WriteLine("Creating Visual Framework Subsystem");
                // Create the subsystem visual framework subsystem as the default subsystem.
                VisualFrameworkSubSystem sub = vf.VisualFrameworkSubSystems.Add();
                sub.AssemblyName = "QuateTo.VisualFrameworkSubsystem";
                sub.Description = "1";
                sub.Name = "Visual Framework Subsystem";
                sub.Identifier = 1;
                sub.Checkin(true);
                _subsystems.Add("1", sub);
                Guid idSub = sub.ID;
                // Subsystems must exist before any action is created, since CreateAction resolves
                // them by id.
                CreateSubsystems(vf, subsystems, null);

                VisualFrameworkMenu vfm = vf.VisualFrameworkMenus.Add();
                vfm.Description = "Main Menu";
                vfm.Identifier = 1;
                vfm.Name = "MainMenu";
                vfm.Checkin();
                // The main menu takes menu id 1, so context menus must use other ids.
                SetMenu(vfm, 1);

                // The order matters: toolbars read the main menu item cache, the tree reads the
                // context menu table, and the language setting lists the cultures gathered from
                // all earlier captions.
                CreateMainMenu(vf, menu, vfm.VisualFrameworkMenuItems);
                CreateToolBars(vf, toolbars);
                CreateContextMenus(vf, contextmenu);
                CreateStatusBars(vf, statusbar);
                CreateTree(vf, tree, vf.VisualFrameworkTreeNodes);
                CreateLanguageSetting();

                _project.Root().CommitTransaction();

                _logger.WriteLine("Done!");
            }
            catch (Exception e)
            {
                _logger.WriteErrorLine(e);
                _project.Root().RollbackTransaction();
                throw;
            }
        }                
    }
}
