/*
 * Builds a visual framework inside a project from an XML configuration string. Create parses the
 * vf-configuration sections first, then works inside one project transaction. In that transaction
 * it deletes any framework with the same name and adds a built-in subsystem with identifier 1. It
 * then adds the configured subsystems, main menu, toolbars, context menus, status bar, navigation
 * tree and finally the language setting. Hashtables pass state between these steps: subsystems by
 * identifier, menus by identifier, main-menu items by lower-cased description, actions by
 * subsystem and action, and the cultures used. The order matters, and any failure after parsing
 * rolls the transaction back and rethrows.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;

using AlnoLix.Tree;

namespace AlnoLix.Tree.VFPump
{
	class Configurator
	{
		/// <summary>
		/// Culture used as the creator language of every shared string made by CreateString.
		/// </summary>
		private const string neutralLanguage = "en";
		private Logger logger;
		/// <summary>
		/// Main-menu items keyed by lower-cased description; CreateToolBars resolves toolbar
		/// buttons through this table, and a repeated description makes Hashtable.Add throw.
		/// </summary>
		private Hashtable menuItems;
		/// <summary>
		/// Menus keyed by integer identifier: 1 for the main menu, the loader id for each context
		/// menu; CreateTree looks up node context menus here.
		/// </summary>
		private Hashtable menus;
		/// <summary>
		/// Subsystems keyed by their identifier as a string, with "1" reserved for the built-in
		/// subsystem that Create adds.
		/// </summary>
		private Hashtable subsystems;
		/// <summary>
		/// Action cache keyed by the subsystem GUID string directly followed by the action id, so
		/// each subsystem/action pair is created once.
		/// </summary>
		private Hashtable actions;
		private string xmldata;
		private Project project;
		/// <summary>
		/// Starts at 0 and is only advanced through NextID.
		/// </summary>
		private int idCount;
		private string mediaPath;
		/// <summary>
		/// Cultures resolved by GetLanguage, keyed by the culture string exactly as passed;
		/// CreateLanguages writes these keys into a setting.
		/// </summary>
		private Hashtable vfLanguages;
		private string visualframeworkname;

		/// <summary>
		/// Only stores the inputs and creates empty tables; nothing touches the project until
		/// Create is called.
		/// </summary>
		public Configurator(string xml, Project project, string vfname)
		{
			visualframeworkname = vfname;
			vfLanguages = new Hashtable();
			mediaPath = ".";
			this.project = project;
			xmldata = xml;
			menuItems = new Hashtable();
			subsystems = new Hashtable();
			actions = new Hashtable();
			menus = new Hashtable();
			logger = new Logger();
		}

		public string MediaPath
		{
			get
			{
				return mediaPath;
			}
		}

		/// <summary>
		/// Returns null when no subsystem was registered under that identifier by Create or
		/// CreateSubsystems.
		/// </summary>
		private VisualFrameworkSubSystem GetSubsystem(int subsystemid)
		{
			return subsystems[subsystemid.ToString()] as VisualFrameworkSubSystem;
		}

		/// <summary>
		/// Hashtable.Add throws on a repeated id, so a context menu with id 1 or two with the same
		/// id make Create fail and roll back.
		/// </summary>
		private void SetMenu(VisualFrameworkMenu menu, int id)
		{
			menus.Add(id, menu);
		}

		private VisualFrameworkMenu GetMenu(int i)
		{
			if (menus.ContainsKey(i))
			{
				return menus[i] as VisualFrameworkMenu;
			}

			return null;
		}

		/// <summary>
		/// Post-increment: the first read yields 0, the next 1, and so on; menu items, separators,
		/// status bar names and the default status bar action all draw from this one sequence.
		/// </summary>
		private int NextID
		{
			get
			{
				return idCount++;
			}
		}

		/// <summary>
		/// Compares cultures case-insensitively against the project's languages and creates and
		/// checks in a new language only when none matches; the result is recorded in vfLanguages
		/// either way.
		/// </summary>
		private ProjectLanguage GetLanguage(string culture)
		{
			ProjectLanguage language;

			// find language
			foreach (ProjectLanguage lang in project.ProjectLanguages)
			{
				if (lang.Culture.ToLower().Equals(culture.ToLower()))
				{
					try
					{
						// On every repeat lookup of a culture already recorded, Add throws; the
						// exception is only logged and the existing language is still returned.
						vfLanguages.Add(culture, lang);
					}
					catch (Exception e)
					{
						logger.WriteErrorLine("Could not retrieve or create the specified language " + culture, e);
					}
					return lang;
				}
			}

			// create a new language 
			logger.WriteLine("Creating new project language " + culture);
			language = project.ProjectLanguages.Add();
			language.Description = "Visual Framework Language";
			language.Culture = culture;
			language.Description = "VF";
			language.Name = culture;
			language.Checkin();
			try
			{
				vfLanguages.Add(culture, language);
			}
			catch (Exception e)
			{
				logger.WriteErrorLine("Could not retrieve or create the specified language " + culture, e);
			}

			return language;
		}

		/// <summary>
		/// Checks out, deletes and checks in the framework recursively; if any step throws, the
		/// same sequence is tried on the copy found via RummageTrashcan, and a second failure is
		/// swallowed.
		/// </summary>
		private void DeleteVisualFramework(string name)
		{
			try 
			{
				if (project.VisualFrameworks.ContainsName(name))
				{
					logger.WriteLine("Deleting visual framework");
					VisualFramework newvf = project.VisualFrameworks[name];
					newvf.CheckoutRecursive(false, true);
					newvf.DeleteRecursive(true);
					newvf.CheckinRecursive(true);
				}
			} 
			catch 
			{
				try
				{
					VisualFramework newvf = project.VisualFrameworks.RummageTrashcan()[name];
					newvf.CheckoutRecursive(false, true);
					newvf.DeleteRecursive(true);
					newvf.CheckinRecursive(true);
				}
				catch {}
			}
		}
   
		/// <summary>
		/// The neutral culture becomes the creator language, then each key of names is treated as a
		/// culture and gets one value holding its text; each culture resolved here ends up in
		/// vfLanguages.
		/// </summary>
		private ProjectSharedString CreateString(string name, string description, Hashtable names)
		{
			logger.WriteLine("Creating shared string " + name);
			// create the string
			ProjectSharedString pstring = project.ProjectSharedStrings.Add(ExtenderEProjectSharedStringType.Id(EProjectSharedStringType.VisualFrameworkString));
			pstring.Description = description;
			pstring.Name = name;

			// set creator language
			ProjectLanguage language = GetLanguage(neutralLanguage);
			pstring.CreatorLanguage = language;
			pstring.Checkin();

			// set translations
			foreach (string culture in names.Keys)
			{
				logger.WriteLine("  adding language: " + culture + " value: " + names[culture]);
				ProjectSharedStringValue psstringV = pstring.ProjectSharedStringValues.Add();
				psstringV.Content = names[culture] as string;
				psstringV.ProjectLanguage = this.GetLanguage(culture);
				psstringV.Checkin();
			}

			return pstring;
		}

		/// <summary>
		/// Returns the cached action when this subsystem/action pair already exists, so a later
		/// call's iconProviderId is ignored. Otherwise it creates the action under the subsystem.
		/// It names the action "&lt;subsystem GUID&gt;.&lt;actionId&gt;" and adds one icon link.
		/// </summary>
		private VisualFrameworkAction CreateAction(VisualFramework vf, int actionId, int subsystemid, int iconProviderId)
		{
			VisualFrameworkSubSystem subsystem = GetSubsystem(subsystemid);
			logger.WriteLine("Creating action " + actionId + " for subsystem " + subsystem.Description);
			VisualFrameworkAction action;

			// Example: subsystem GUID text followed by action id 5 gives the GUID string with "5"
			// appended, no separator.
			string actionCacheKey = subsystem.ID.ToString() + actionId.ToString();

			if (actions.ContainsKey(actionCacheKey))
			{
				return (actions[actionCacheKey] as VisualFrameworkAction);
			}

			action = subsystem.VisualFrameworkActions.Add();
			action.Action = actionId;
			action.Name = (subsystem.ID.ToString() + "." + actionId.ToString()); 
			action.Description = "Description"; 
			action.Checkin();

			// create icon provider
			if (iconProviderId == 0)
			{
				VisualFrameworkIconSubsystemLink iconProvider = action.VisualFrameworkIconSubsystemLinks.Add();
				iconProvider.VisualFrameworkSubSystem = subsystem;
				iconProvider.VisualFrameworkAction = action;
				iconProvider.Checkin();
			}
			else
			{
				VisualFrameworkIconSubsystemLink iconProvider = action.VisualFrameworkIconSubsystemLinks.Add();
				iconProvider.VisualFrameworkSubSystem = vf.VisualFrameworkSubSystems[GetSubsystem(iconProviderId).ID];
				iconProvider.VisualFrameworkAction = action;
				iconProvider.Checkin();
			}

			actions.Add(actionCacheKey, action);

			return action;
		}

		/// <summary>
		/// Builds the top-level main-menu items. Child elements named name, shortcut, icon, actions
		/// or comments describe the parent, not new items, so they are skipped. Nested items go
		/// through CreateMenuItems with caching on, so they too can be used by toolbars.
		/// </summary>
		private void CreateMainMenu(VisualFramework vf, XmlNodeList nodes, VisualFrameworkMenuItems topnodes)
		{
			logger.WriteLine("Creating main menu");

			VisualFrameworkMenuItem mi;

			foreach (System.Xml.XmlNode node in nodes)
			{
				if (node.LocalName.Equals("name") == false && node.LocalName.Equals("shortcut") == false 
					&& node.LocalName.Equals("icon") == false && node.LocalName.Equals("#comment") == false 
					&& node.LocalName.Equals("actions") == false)
				{
					MenuItemLoader item = new MenuItemLoader(node, this);
					logger.WriteLine("  Adding menu " + item.Description);
					if (item.IsSeparator == true)
					{
						// Top-level separators get neither an Identifier nor a ChildOrder here,
						// unlike separators built in CreateMenuItems.
						mi = topnodes.Add();
						mi.IsSeparator = true;
						mi.Checkin();
					}
					else
					{
						mi = topnodes.Add();
						mi.ProjectSharedString = CreateString(item.Name, item.Description, item.Captions);
						mi.IsSeparator = false;
						if (item.CustomIcons != null) 
						{
							// create shared media icon
							ProjectSharedMedia media = project.ProjectSharedMedias.Add(ExtenderEProjectMediaType.Id(EProjectMediaType.Icon));
							// Only the "standard" entry of CustomIcons is used; the icon is
							// serialized into a memory stream whose buffer becomes the media
							// content.
							Icon icon = item.CustomIcons["standard"] as Icon;
							MemoryStream stream = new MemoryStream();
							icon.Save(stream);
							media.Name = item.Name + "StandardIcon";
							media.Description = "Open node icon";
							media.MediaStream = stream.GetBuffer();
							media.Checkin();
							mi.SharedMediaIcon = media;
						}
						mi.Description = "Description";
						mi.Identifier = NextID;
						if (item.HasShortcut) 
						{
							mi.ProjectSharedStringShortCut = CreateString(item.ShortcutName, item.Description, item.Shortcuts);
						}

						mi.Checkin();
						// Cached under the lower-cased description so toolbar items can refer to
						// it by MenuId.
						menuItems.Add(item.Description.ToLower(), mi);

						foreach (ActionLoader action in item.Actions)
						{
						
							VisualFrameworkMenuItemAction miAction = mi.VisualFrameworkMenuItemActions.Add();
							// Each action takes the item's icon provider subsystem id, which
							// CreateAction resolves through the subsystems table.
							miAction.VisualFrameworkAction = CreateAction(vf, action.Action, action.Subsystem, item.IconProviderSubsytemId);
							miAction.Checkin();
						}

						if (node.ChildNodes.Count > 0) 
						{
							CreateMenuItems(vf, node.ChildNodes, mi, true);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Each context-menu element becomes a menu whose Identifier and Name come from the loader
		/// id. Its items are built like main-menu items with two differences: actions always take
		/// icon provider 0 and nested items are not cached. The menu is registered in menus only
		/// after its items are built.
		/// </summary>
		private void CreateContextMenus(VisualFramework vf, XmlNodeList nodes)
		{
			logger.WriteLine("Creating context menus");
			
			if (nodes == null) return;

			foreach (System.Xml.XmlNode cntxmenu in nodes)
			{
				if (cntxmenu.LocalName.Equals("name") == false && cntxmenu.LocalName.Equals("shortcut") == false 
					&& cntxmenu.LocalName.Equals("#comment") == false)
				{
					ContextMenuLoader loader = new ContextMenuLoader(cntxmenu);
					VisualFrameworkMenu menu = vf.VisualFrameworkMenus.Add();
					logger.WriteLine("Creating context menu" + loader.Id);
					menu.Description = loader.Description;
					menu.Identifier = loader.Id;
					menu.Name = loader.Id.ToString();
					menu.Checkin(true);

					foreach (System.Xml.XmlNode node in cntxmenu.ChildNodes)
					{
						if (node.LocalName.Equals("name") == false && node.LocalName.Equals("shortcut") == false 
							&& node.LocalName.Equals("icon") == false && node.LocalName.Equals("actions") == false 
							&& node.LocalName.Equals("#comment") == false)
						{
							MenuItemLoader item = new MenuItemLoader(node, this);
							logger.WriteLine("  Adding menu item " + item.Description);
							if (item.IsSeparator == true)
							{
								VisualFrameworkMenuItem mi = menu.VisualFrameworkMenuItems.Add();
								mi.IsSeparator = true;
								mi.Identifier = NextID;
								mi.Checkin();
							}
							else
							{
								VisualFrameworkMenuItem mi = menu.VisualFrameworkMenuItems.Add();
								mi.ProjectSharedString = CreateString(item.Name, item.Description, item.Captions);
								mi.IsSeparator = false;
								if (item.CustomIcons != null) 
								{
									// create shared media icon
									ProjectSharedMedia media = project.ProjectSharedMedias.Add(ExtenderEProjectMediaType.Id(EProjectMediaType.Icon));
									Icon icon = item.CustomIcons["standard"] as Icon;
									MemoryStream stream = new MemoryStream();
									icon.Save(stream);
									media.Name = item.Name + "StandardIcon";
									media.Description = "Open node icon";
									media.MediaStream = stream.GetBuffer();
									media.Checkin();
									mi.SharedMediaIcon = media;
								}
								mi.Identifier = NextID;
								mi.Description = "Description";
								if (item.HasShortcut) 
								{
									mi.ProjectSharedStringShortCut = CreateString(item.ShortcutName, item.Description, item.Shortcuts);
								}
								mi.Checkin();

								foreach (ActionLoader action in item.Actions)
								{
									VisualFrameworkMenuItemAction miAction = mi.VisualFrameworkMenuItemActions.Add();
									// 0 makes CreateAction link the icon to the action's own
									// subsystem.
									miAction.VisualFrameworkAction = CreateAction(vf, action.Action, action.Subsystem, 0);
									miAction.Checkin();
								}

								if (node.ChildNodes.Count > 0) 
								{
									// Caching is off, so context-menu items never become toolbar
									// targets.
									CreateMenuItems(vf, node.ChildNodes, mi, false);
								}
							}
						}
					}
					SetMenu(menu, loader.Id);
				}
			}
		}

		/// <summary>
		/// Recursively adds child items; index counts only accepted children. Example: children
		/// name, A, separator, B give A, separator and B ChildOrder 1, 2 and 3. The cache flag is
		/// passed unchanged to every level.
		/// </summary>
		private void CreateMenuItems(VisualFramework vf, XmlNodeList nodes, VisualFrameworkMenuItem parent, bool cache)
		{
			double index = 0;

			foreach (System.Xml.XmlNode node in nodes)
			{
				if (node.LocalName.Equals("name") == false && node.LocalName.Equals("shortcut") == false 
					&& node.LocalName.Equals("icon") == false && node.LocalName.Equals("actions") == false 
					&& node.LocalName.Equals("#comment") == false)
				{
					// Counted before the separator test so separators also take a position.
					index++;
					MenuItemLoader item = new MenuItemLoader(node, this);
					logger.WriteLine("Adding menu item " + item.Description + "." + item.IsSeparator);
					if (item.IsSeparator == true)
					{
						VisualFrameworkMenuItem mi = parent.VisualFrameworkMenuItems.Add();
						mi.IsSeparator = true;
						mi.ChildOrder = new DoubleValue(index, false);
						mi.Identifier = NextID;
						mi.Checkin();
					}
					else
					{

						VisualFrameworkMenuItem mi = parent.VisualFrameworkMenuItems.Add();
						if (item.CustomIcons != null) 
						{
							// create shared media icon
							ProjectSharedMedia media = project.ProjectSharedMedias.Add(ExtenderEProjectMediaType.Id(EProjectMediaType.Icon));
							Icon icon = item.CustomIcons["standard"] as Icon;
							MemoryStream stream = new MemoryStream();
							icon.Save(stream);
							media.Name = item.Name + "StandardIcon";
							media.Description = "Standard icon";
							media.MediaStream = stream.GetBuffer();
							media.Filename = "Test";
							media.Checkin();
							mi.SharedMediaIcon = media;
						}
						mi.ProjectSharedString = CreateString(item.Name, item.Description, item.Captions);
						mi.IsSeparator = false;
						mi.ChildOrder = new DoubleValue(index, false);
						mi.Description = "Description";
						mi.Identifier = NextID;
						if (item.HasShortcut) 
						{
							mi.ProjectSharedStringShortCut = CreateString(item.ShortcutName, item.Description, item.Shortcuts);
						}
						mi.Checkin();
						// Only items under the main menu pass cache as true.
						if (cache) { menuItems.Add(item.Description.ToLower(), mi); }
						foreach (ActionLoader action in item.Actions)
						{
							VisualFrameworkMenuItemAction miAction = mi.VisualFrameworkMenuItemActions.Add();
							miAction.VisualFrameworkAction = CreateAction(vf, action.Action, action.Subsystem, item.IconProviderSubsytemId);
							miAction.Checkin();
						}

						if (node.ChildNodes.Count > 0) 
						{
							CreateMenuItems(vf, node.ChildNodes, mi, cache);
						}
					}
				}
			}
		}

		/// <summary>
		/// Each toolbar element gets a ChildOrder from 1 upward and a shared string from its
		/// loader. Its non-name, non-comment children become button items numbered from 1 within
		/// that toolbar. This must run after CreateMainMenu, whose items it looks up.
		/// </summary>
		private void CreateToolBars(VisualFramework vf, XmlNodeList nodes)
		{
			logger.WriteLine("Creating toolbars");

			if (nodes == null) return;

			double index = 0;
			foreach (System.Xml.XmlNode tb in nodes)
			{
				index++;
				ToolBarLoader loader = new ToolBarLoader(tb);
				VisualFrameworkToolBar toolbar = vf.VisualFrameworkToolBars.Add();
				toolbar.ProjectSharedString = CreateString(loader.Name, loader.Description, loader.Names);
				toolbar.ChildOrder = new DoubleValue(index, false);
				
				toolbar.Name = loader.Name;
				logger.WriteLine("Creating toolbar" + loader.Description);
				toolbar.Checkin();
				double tindex = 0;

				foreach (System.Xml.XmlNode item in tb.ChildNodes)
				{
					if (item.LocalName.Equals("name") == false && item.LocalName.Equals("#comment") == false)
					{
						tindex++;
						ToolBarItemLoader itemloader = new ToolBarItemLoader(item);
						VisualFrameworkToolBarItem toolbaritem = toolbar.VisualFrameworkToolBarItems.Add();
						if (itemloader.IsSeparator == false)
						{
							// The MenuId is lower-cased to match the menuItems keys; an unknown id
							// yields null, leaving the button without a menu item.
							VisualFrameworkMenuItem menuitem = menuItems[itemloader.MenuId.ToLower()] as VisualFrameworkMenuItem;
							toolbaritem.VisualFrameworkMenuItem = menuitem;
						}
						toolbaritem.ChildOrder = new DoubleValue(tindex, false);
						toolbaritem.IsSeparator = itemloader.IsSeparator;
						toolbaritem.ToolBarItemTypeEnum = EVisualFrameworkToolBarItemType.Button;
						toolbaritem.Checkin();
					}
				}
			}
		}

		/// <summary>
		/// Creates one default action in the built-in subsystem 1 and links every status bar item
		/// to it. Each item's type comes from the loader, and types other than text, progress, date
		/// or time leave the type unset. Items are ordered from 1 and named "SB" plus the next id.
		/// </summary>
		private void CreateStatusBars(VisualFramework vf, XmlNodeList nodes)
		{
			logger.WriteLine("Creating statusbars");

			if (nodes == null) return;

			double index = 0;

			// create default subsystem for statusbaritems
			VisualFrameworkSubSystem subsystem = vf.VisualFrameworkSubSystems[this.GetSubsystem(1).ID];
			VisualFrameworkAction defaultAction = subsystem.VisualFrameworkActions.Add();
			// The action number comes from the shared id counter, so it cannot equal any menu item
			// identifier drawn from it.
			defaultAction.Action = NextID;
			defaultAction.Description = "default status bar item action";
			defaultAction.Name = "10000";
			defaultAction.Checkin();

			foreach (System.Xml.XmlNode item in nodes)
			{

				index++;
				StatusBarItemLoader itemloader = new StatusBarItemLoader(item);
				VisualFrameworkStatusBarItem statbaritem = vf.VisualFrameworkStatusBarItems.Add();

				switch (itemloader.Type)
				{
					case "text":
						statbaritem.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Text;
						break;
					case "progress":
						statbaritem.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Progress;
						break;
					case "date":
						statbaritem.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Date;
						break;
					case "time":
						statbaritem.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Time;
						break;
				}

				statbaritem.ChildOrder = new DoubleValue(index, false);
				statbaritem.Name = "SB" + NextID.ToString();
				statbaritem.Checkin();
				// The shared action was checked in earlier, so it is checked out before its Name
				// and Description are rewritten through the link and checked in afterward.
				defaultAction.Checkout();
				VisualFrameworkStatusBarItemAction action = statbaritem.VisualFrameworkStatusBarItemActions.Add();
				action.VisualFrameworkAction = defaultAction;
				action.VisualFrameworkAction.Name = statbaritem.Name;
				action.VisualFrameworkAction.Description = statbaritem.Name;
				action.Checkin();
				defaultAction.Checkin();
			}
		}

		/// <summary>
		/// Recursively builds navigation tree nodes in document order, numbering siblings from 1. A
		/// node gets the menu registered under its ContextMenuId, if any, so context menus must
		/// already exist. It also gets optional open and closed icons and its action id as
		/// Identifier. Other steps set its query, its caption string and one action.
		/// </summary>
		private void CreateTree(VisualFramework vf, XmlNodeList nodes, VisualFrameworkTreeNodes vfTreeNodes)
		{
			double index = 0;
			logger.WriteLine("Creating navigation tree");
			if (nodes == null) return;
			foreach (System.Xml.XmlNode node in nodes)
			{
				if (node.LocalName.Equals("name") == false && node.LocalName.Equals("icon") == false && node.LocalName.Equals("#comment") == false)
				{
					index++;
					TreeNodeLoader loader = new TreeNodeLoader(node, this);
					VisualFrameworkTreeNode vftn = vfTreeNodes.Add();
					VisualFrameworkMenu menu = this.GetMenu(loader.ContextMenuId);
					if (menu != null) { vftn.VisualFrameworkMenu = menu; }
					if (loader.CustomIcons != null)
					{
						// create shared media icon for open node
						ProjectSharedMedia media = project.ProjectSharedMedias.Add(ExtenderEProjectMediaType.Id(EProjectMediaType.Icon));
						Icon icon = loader.CustomIcons["open"] as Icon;
						MemoryStream stream = new MemoryStream();
						icon.Save(stream);
						// Tree node icons get a fresh GUID name each, since the loader provides no
						// name for them.
						media.Name = Guid.NewGuid().ToString();
						media.Description = "Open node icon";
						media.MediaStream = stream.GetBuffer();
						media.Filename = "Test";
						media.Checkin();
						vftn.SharedMediaIconExpanded = media;
						// create shared media icon for collapsed node
						stream = new MemoryStream();
						icon = loader.CustomIcons["closed"] as Icon;
						icon.Save(stream);
						media = project.ProjectSharedMedias.Add(ExtenderEProjectMediaType.Id(EProjectMediaType.Icon));
						media.Name = Guid.NewGuid().ToString();
						media.Description = "Closed node icon";
						media.MediaStream = stream.GetBuffer();
						media.Filename = "Test";
						media.Checkin();
						vftn.SharedMediaIconCollapsed = media;
					}
					vftn.Identifier = loader.ActionId;
					vftn.ChildOrder = new DoubleValue(index, false);
					// The caption string has an empty description.
					vftn.ProjectSharedString = CreateString(loader.Name, String.Empty, loader.Captions);
					vftn.Query = loader.Query;
					vftn.Checkin(true);

					VisualFrameworkTreeNodeAction action = vftn.VisualFrameworkTreeNodeActions.Add();
					action.VisualFrameworkAction = CreateAction(vf, loader.ActionId, loader.SubsystemId, loader.IconProviderSubsystemId);
					action.Checkin();
					if (node.HasChildNodes == true)
					{
						CreateTree(vf, node.ChildNodes, vftn.VisualFrameworkTreeNodes);
					}
				}
			}
		}

		/// <summary>
		/// Recursively creates subsystems, treating only vf-subsystem elements as entries. Nested
		/// ones are added under their parent and top-level ones under the framework. Each is
		/// registered under its identifier string, so a repeat or identifier 1 makes Add throw.
		/// </summary>
		private void CreateSubsystems(VisualFramework vf, XmlNodeList nodes, VisualFrameworkSubSystem parent)
		{
			if (nodes == null) return;
			foreach (System.Xml.XmlNode node in nodes)
			{
				if (node.LocalName.Equals("vf-subsystem"))
				{
					SubsystemLoader subsystemloader = new SubsystemLoader(node);
					VisualFrameworkSubSystem subsystem;

					if (parent != null)
					{
						subsystem = parent.VisualFrameworkSubSystems.Add();
					}
					else
					{
						subsystem = vf.VisualFrameworkSubSystems.Add();
					}

					subsystem.AssemblyName = subsystemloader.Implementation;
					subsystem.Description = subsystemloader.Description;
					subsystem.Name = subsystemloader.Description;
					subsystem.Identifier = subsystemloader.SubsystemId;
					subsystem.Checkin(true);
					subsystems.Add(subsystemloader.SubsystemId.ToString(), subsystem);
					if (node.HasChildNodes == true)
					{
						CreateSubsystems(vf, node.ChildNodes, subsystem);
					}
				}
			}
		}

		/// <summary>
		/// Ensures the root has a VF_Languages setting and a project user setting for it. It then
		/// stores every collected culture followed by "#", e.g. "en" and "de" give "en#de#", in
		/// Hashtable key order. It runs last so all strings have registered their cultures.
		/// </summary>
		private void CreateLanguages()
		{
            Setting s;
			if (project.Root().Settings.ContainsName("VF_Languages"))
			{
				s = project.Root().Settings["VF_Languages"];
			}
			else
			{
				s = project.Root().Settings.Add(ExtenderESettingType.Id(ESettingType.VisualFramework));
				s.SettingDataTypeEnum = ESettingDataType.String;
                s.SettingAuthenticationLevelEnum = ESettingAuthenticationLevel.Independent;
				s.Name = "VF_Languages";
				s.Checkin(true);
			}

			// find setting
			ProjectUserSetting puser = null;
			// Linear search for the user setting that refers to this setting object.
			foreach (ProjectUserSetting p in project.ProjectUserSettings)
			{
				if (p.Setting.Equals(s))
				{
					puser = p;
					break;
				}
			}

			if (puser == null)
			{
				puser = project.ProjectUserSettings.Add();
				puser.Setting = s;
				puser.Checkin(true);
			}

			// The user setting may have just been checked in, so it is checked out before its
			// value is replaced.
			puser.Checkout(true);
			// set new value
			string value = String.Empty;
			foreach (string langs in vfLanguages.Keys)
			{
				value = value + langs + "#";
			}

			puser.Value = value;
			puser.AuthorizationObject = null;
			puser.Setting = s;
			puser.Checkin(true);
		}

		/// <summary>
		/// Entry point: parse errors are logged and rethrown before any transaction starts; later
		/// errors roll back everything created.
		/// </summary>
		public void Create()
		{
			logger.WriteLine("Project: " + project.Name);
			logger.WriteLine("Configuration: " + visualframeworkname);
			logger.WriteLine("Loading XML");
			XmlNodeList mitems = null;
			XmlNodeList tbitems = null;
			XmlNodeList stbitems = null;
			XmlNodeList tree = null;
			XmlNodeList cntxmenus = null;
			XmlNodeList subsystemnodes = null;
			XmlNodeList descriptions = null;

			try
			{

				XmlDocument doc = new XmlDocument();
				// With no resolver, external DTDs and entities are not fetched while loading.
				doc.XmlResolver = null;

				doc.LoadXml(xmldata);
            
				// Only the first vf-configuration element is read; if there is none, the indexer
				// returns null and ChildNodes throws, which the catch below logs and rethrows.
				XmlNodeList configuration = doc.GetElementsByTagName("vf-configuration")[0].ChildNodes;
            
			
				// Every child must be one of the seven section names; anything else, an XML
				// comment included, throws. Sections that are absent stay null.
				foreach (System.Xml.XmlNode node in configuration)
				{
					switch (node.LocalName)
					{
						case "vf-subsystems":
							subsystemnodes = node.ChildNodes;
							break;
						case "vf-description":
							descriptions = node.ChildNodes;
							break;
						case "vf-main-menu":
							mitems = node.ChildNodes;
							break;
						case "vf-toolbars":
							tbitems = node.ChildNodes;
							break;
						case "vf-statusbar":
							stbitems = node.ChildNodes;
							break;
						case "vf-navigation-tree":
							tree = node.ChildNodes;
							break;
						case "vf-context-menus":
							cntxmenus = node.ChildNodes;
							break;
						default:
							throw new Exception("Invalid xml tag " + node.LocalName);
					}
				}
			}
			catch (Exception e)
			{
				logger.WriteErrorLine("Could not parse XML.", e);
				throw;
			}

			try
			{
				project.Root().BeginTransaction();
				// Reads the vf-description section for the application caption translations and
				// the version text.
				ProjectLoader ploader = new ProjectLoader(descriptions);
			
				// delete VF if already present
				if (project.VisualFrameworks.ContainsName(visualframeworkname))
				{
					this.DeleteVisualFramework(visualframeworkname);
				}
			
				VisualFramework vf = project.VisualFrameworks.Add();
				vf.Name = visualframeworkname;
				vf.ProjectSharedString = CreateString("VFApplicationCaption", "The caption of the configured application.",ploader.Names);
				vf.Description = visualframeworkname + ", Version " + ploader.Version;
				vf.Checkin(true);
			
				logger.WriteLine("Creating Visual Framework Subsystem");
				// The built-in subsystem is registered under "1", which CreateStatusBars and any
				// action or icon provider with subsystem 1 rely on.
				VisualFrameworkSubSystem subsystem = vf.VisualFrameworkSubSystems.Add();
				subsystem.AssemblyName = "QuateTo.VisualFrameworkSubsystem";
				subsystem.Description = "1";
				subsystem.Name = "Visual Framework Subsystem";
				subsystem.Identifier = 1;
				subsystem.Checkin(true);
				subsystems.Add("1", subsystem);
				Guid subsystemid = subsystem.ID;
			
				// Must precede every step that creates actions, since CreateAction finds
				// subsystems only in the table filled here.
				this.CreateSubsystems(vf, subsystemnodes, null);
			
				VisualFrameworkMenu menu = vf.VisualFrameworkMenus.Add();
				menu.Description = "Main Menu";
				menu.Identifier = 1;
				menu.Name = "MainMenu";
				menu.Checkin();
				// Registered under 1, so a tree node whose context-menu id is 1 receives the main
				// menu.
				this.SetMenu(menu, 1);

				this.CreateMainMenu(vf, mitems, menu.VisualFrameworkMenuItems);

				// Runs after the main menu because toolbar buttons are resolved through the cached
				// main-menu items.
				this.CreateToolBars(vf, tbitems);

				// Runs before CreateTree so tree nodes can find their context menus.
				this.CreateContextMenus(vf, cntxmenus);

				this.CreateStatusBars(vf, stbitems);

				this.CreateTree(vf, tree, vf.VisualFrameworkTreeNodes);

				// Last, so the cultures of every shared string created above are included.
				this.CreateLanguages();
				project.Root().CommitTransaction();
				logger.WriteLine("Done!");
			}
			catch (Exception e)
			{
				logger.WriteErrorLine(e);
				project.Root().RollbackTransaction();
				throw;
			}
		}
	}
}
