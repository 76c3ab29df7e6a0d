/*
 * Creates the tree's visual-framework objects (menus, toolbars, status bar items, tree nodes,
 * subsystems and their actions), each call returning a new instance. Every creator is virtual, so
 * a derived factory can return its own subclasses without callers changing. Items are built from
 * their containing DataCollectionBase and a ReadOnly flag, collections from their owning
 * DataObjectBase and the flag, History objects from an owner alone, and Histories sets from no
 * arguments. The factory keeps no state, so creators can be called in any order and never affect
 * one another. Arguments pass through unchecked, leaving null handling to each constructor.
 */
using AlnoLix.LogAPI;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerConnect;
using AlnoLix.Tools;
using AlnoLix.Resource;
using QuateTo.Tools;
using AlnoLix.Tree;



namespace AlnoLix.Tree
{
    /// <summary>
    /// Holds no fields; each method is a thin virtual wrapper around one constructor, which gives a
    /// single point where a derived factory can take control of object creation for the visual
    /// framework.
    /// </summary>
    public  class ClassFactoryVisualFramework
    {
		/// <summary>
		/// Protected internal, so only this assembly or a derived factory can create an instance.
		/// </summary>
		protected internal ClassFactoryVisualFramework()
        {
        }

		/// <summary>
		/// Item creator: Parent is the collection that will hold the new VisualFramework, and
		/// ReadOnly goes unchanged to its constructor. Two calls with the same arguments still give
		/// two separate objects.
		/// </summary>
		protected internal virtual VisualFramework CreateVisualFramework(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFramework(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworks CreateVisualFrameworks(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworks(Parent, ReadOnly);
        }

		/// <summary>
		/// History creators differ from item creators in taking a DataObjectBase owner and no
		/// ReadOnly flag.
		/// </summary>
		protected internal virtual VisualFrameworkHistory CreateVisualFrameworkHistory(DataObjectBase Parent)
        {
            return new VisualFrameworkHistory(Parent);
        }

		protected internal virtual VisualFrameworkHistories CreateVisualFrameworkHistories()
        {
            return new VisualFrameworkHistories();
        }

		protected internal virtual VisualFrameworkAction CreateVisualFrameworkAction(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkAction(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkActions CreateVisualFrameworkActions(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkActions(Parent, ReadOnly);
        }

		protected internal virtual VisualFrameworkActionHistory CreateVisualFrameworkActionHistory(DataObjectBase Parent)
        {
            return new VisualFrameworkActionHistory(Parent);
        }

		protected internal virtual VisualFrameworkActionHistories CreateVisualFrameworkActionHistories()
        {
            return new VisualFrameworkActionHistories();
        }

		/// <summary>
		/// VisualFrameworkIconSubsystemLink has its own complete four-creator set, independent of
		/// both VisualFrameworkSubSystem and the icon-related code elsewhere.
		/// </summary>
		protected internal virtual VisualFrameworkIconSubsystemLink CreateVisualFrameworkIconSubsystemLink(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkIconSubsystemLink(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkIconSubsystemLinks CreateVisualFrameworkIconSubsystemLinks(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkIconSubsystemLinks(Parent, ReadOnly);
        }

		protected internal virtual VisualFrameworkIconSubsystemLinkHistory CreateVisualFrameworkIconSubsystemLinkHistory(DataObjectBase Parent)
        {
            return new VisualFrameworkIconSubsystemLinkHistory(Parent);
        }

		protected internal virtual VisualFrameworkIconSubsystemLinkHistories CreateVisualFrameworkIconSubsystemLinkHistories()
        {
            return new VisualFrameworkIconSubsystemLinkHistories();
        }

		/// <summary>
		/// VisualFrameworkMainMenu and VisualFrameworkMenu are separate kinds with separate
		/// creators. Overriding one leaves the other as it is.
		/// </summary>
		protected internal virtual VisualFrameworkMainMenu CreateVisualFrameworkMainMenu(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkMainMenu(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkMainMenus CreateVisualFrameworkMainMenus(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkMainMenus(Parent, ReadOnly);
        }

		protected internal virtual VisualFrameworkMainMenuHistory CreateVisualFrameworkMainMenuHistory(DataObjectBase Parent)
        {
            return new VisualFrameworkMainMenuHistory(Parent);
        }

		protected internal virtual VisualFrameworkMainMenuHistories CreateVisualFrameworkMainMenuHistories()
        {
            return new VisualFrameworkMainMenuHistories();
        }

		/// <summary>
		/// Menu, MenuAction, MenuItem and MenuItemAction each have four creators, and none of them
		/// delegates to another.
		/// </summary>
		protected internal virtual VisualFrameworkMenu CreateVisualFrameworkMenu(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkMenu(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkMenus CreateVisualFrameworkMenus(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkMenus(Parent, ReadOnly);
        }

		protected internal virtual VisualFrameworkMenuHistory CreateVisualFrameworkMenuHistory(DataObjectBase Parent)
        {
            return new VisualFrameworkMenuHistory(Parent);
        }

		protected internal virtual VisualFrameworkMenuHistories CreateVisualFrameworkMenuHistories()
        {
            return new VisualFrameworkMenuHistories();
        }

		protected internal virtual VisualFrameworkMenuAction CreateVisualFrameworkMenuAction(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkMenuAction(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkMenuActions CreateVisualFrameworkMenuActions(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkMenuActions(Parent, ReadOnly);
        }

		protected internal virtual VisualFrameworkMenuActionHistory CreateVisualFrameworkMenuActionHistory(DataObjectBase Parent)
        {
            return new VisualFrameworkMenuActionHistory(Parent);
        }

		protected internal virtual VisualFrameworkMenuActionHistories CreateVisualFrameworkMenuActionHistories()
        {
            return new VisualFrameworkMenuActionHistories();
        }

		/// <summary>
		/// For example, CreateVisualFrameworkMenuItem(coll, true) returns a new
		/// VisualFrameworkMenuItem built from coll and true. CreateVisualFrameworkMenuItems(owner,
		/// true) builds its collection from the owning object instead.
		/// </summary>
		protected internal virtual VisualFrameworkMenuItem CreateVisualFrameworkMenuItem(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkMenuItem(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkMenuItems CreateVisualFrameworkMenuItems(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkMenuItems(Parent, ReadOnly);
        }

		protected internal virtual VisualFrameworkMenuItemHistory CreateVisualFrameworkMenuItemHistory(DataObjectBase Parent)
        {
            return new VisualFrameworkMenuItemHistory(Parent);
        }

		protected internal virtual VisualFrameworkMenuItemHistories CreateVisualFrameworkMenuItemHistories()
        {
            return new VisualFrameworkMenuItemHistories();
        }

		protected internal virtual VisualFrameworkMenuItemAction CreateVisualFrameworkMenuItemAction(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkMenuItemAction(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkMenuItemActions CreateVisualFrameworkMenuItemActions(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkMenuItemActions(Parent, ReadOnly);
        }

		protected internal virtual VisualFrameworkMenuItemActionHistory CreateVisualFrameworkMenuItemActionHistory(DataObjectBase Parent)
        {
            return new VisualFrameworkMenuItemActionHistory(Parent);
        }

		protected internal virtual VisualFrameworkMenuItemActionHistories CreateVisualFrameworkMenuItemActionHistories()
        {
            return new VisualFrameworkMenuItemActionHistories();
        }

		/// <summary>
		/// Status bar items start a group of three kinds: the item, its actions, and its type. Only
		/// the first two get History creators.
		/// </summary>
		protected internal virtual VisualFrameworkStatusBarItem CreateVisualFrameworkStatusBarItem(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkStatusBarItem(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkStatusBarItems CreateVisualFrameworkStatusBarItems(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkStatusBarItems(Parent, ReadOnly);
        }

		protected internal virtual VisualFrameworkStatusBarItemHistory CreateVisualFrameworkStatusBarItemHistory(DataObjectBase Parent)
        {
            return new VisualFrameworkStatusBarItemHistory(Parent);
        }

		protected internal virtual VisualFrameworkStatusBarItemHistories CreateVisualFrameworkStatusBarItemHistories()
        {
            return new VisualFrameworkStatusBarItemHistories();
        }

		protected internal virtual VisualFrameworkStatusBarItemAction CreateVisualFrameworkStatusBarItemAction(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkStatusBarItemAction(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkStatusBarItemActions CreateVisualFrameworkStatusBarItemActions(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkStatusBarItemActions(Parent, ReadOnly);
        }

		protected internal virtual VisualFrameworkStatusBarItemActionHistory CreateVisualFrameworkStatusBarItemActionHistory(DataObjectBase Parent)
        {
            return new VisualFrameworkStatusBarItemActionHistory(Parent);
        }

		protected internal virtual VisualFrameworkStatusBarItemActionHistories CreateVisualFrameworkStatusBarItemActionHistories()
        {
            return new VisualFrameworkStatusBarItemActionHistories();
        }

		/// <summary>
		/// VisualFrameworkStatusBarItemType has only item and collection creators, with no History
		/// or Histories methods in this factory.
		/// </summary>
		protected internal virtual VisualFrameworkStatusBarItemType CreateVisualFrameworkStatusBarItemType(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkStatusBarItemType(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkStatusBarItemTypes CreateVisualFrameworkStatusBarItemTypes(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkStatusBarItemTypes(Parent, ReadOnly);
        }

		/// <summary>
		/// SubSystem creators keep the full four-method layout, the same as the menu and toolbar
		/// kinds.
		/// </summary>
		protected internal virtual VisualFrameworkSubSystem CreateVisualFrameworkSubSystem(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkSubSystem(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkSubSystems CreateVisualFrameworkSubSystems(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkSubSystems(Parent, ReadOnly);
        }

		protected internal virtual VisualFrameworkSubSystemHistory CreateVisualFrameworkSubSystemHistory(DataObjectBase Parent)
        {
            return new VisualFrameworkSubSystemHistory(Parent);
        }

		protected internal virtual VisualFrameworkSubSystemHistories CreateVisualFrameworkSubSystemHistories()
        {
            return new VisualFrameworkSubSystemHistories();
        }

		/// <summary>
		/// Toolbar kinds mirror the status bar ones: ToolBar and ToolBarItem have four creators
		/// each, and ToolBarItemType has two.
		/// </summary>
		protected internal virtual VisualFrameworkToolBar CreateVisualFrameworkToolBar(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkToolBar(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkToolBars CreateVisualFrameworkToolBars(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkToolBars(Parent, ReadOnly);
        }

		protected internal virtual VisualFrameworkToolBarHistory CreateVisualFrameworkToolBarHistory(DataObjectBase Parent)
        {
            return new VisualFrameworkToolBarHistory(Parent);
        }

		protected internal virtual VisualFrameworkToolBarHistories CreateVisualFrameworkToolBarHistories()
        {
            return new VisualFrameworkToolBarHistories();
        }

		protected internal virtual VisualFrameworkToolBarItem CreateVisualFrameworkToolBarItem(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkToolBarItem(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkToolBarItems CreateVisualFrameworkToolBarItems(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkToolBarItems(Parent, ReadOnly);
        }

		protected internal virtual VisualFrameworkToolBarItemHistory CreateVisualFrameworkToolBarItemHistory(DataObjectBase Parent)
        {
            return new VisualFrameworkToolBarItemHistory(Parent);
        }

		protected internal virtual VisualFrameworkToolBarItemHistories CreateVisualFrameworkToolBarItemHistories()
        {
            return new VisualFrameworkToolBarItemHistories();
        }

		/// <summary>
		/// VisualFrameworkToolBarItemType, like the status bar item type, lacks History support
		/// here; these two type kinds are the only ones in this factory without it.
		/// </summary>
		protected internal virtual VisualFrameworkToolBarItemType CreateVisualFrameworkToolBarItemType(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkToolBarItemType(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkToolBarItemTypes CreateVisualFrameworkToolBarItemTypes(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkToolBarItemTypes(Parent, ReadOnly);
        }

		/// <summary>
		/// Tree nodes and their actions each get the full four creators, so any of the four can be
		/// overridden independently.
		/// </summary>
		protected internal virtual VisualFrameworkTreeNode CreateVisualFrameworkTreeNode(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkTreeNode(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkTreeNodes CreateVisualFrameworkTreeNodes(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkTreeNodes(Parent, ReadOnly);
        }

		protected internal virtual VisualFrameworkTreeNodeHistory CreateVisualFrameworkTreeNodeHistory(DataObjectBase Parent)
        {
            return new VisualFrameworkTreeNodeHistory(Parent);
        }

		protected internal virtual VisualFrameworkTreeNodeHistories CreateVisualFrameworkTreeNodeHistories()
        {
            return new VisualFrameworkTreeNodeHistories();
        }

		protected internal virtual VisualFrameworkTreeNodeAction CreateVisualFrameworkTreeNodeAction(DataCollectionBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkTreeNodeAction(Parent, ReadOnly);
        }        

		protected internal virtual VisualFrameworkTreeNodeActions CreateVisualFrameworkTreeNodeActions(DataObjectBase Parent, bool ReadOnly)
        {
            return new VisualFrameworkTreeNodeActions(Parent, ReadOnly);
        }

		protected internal virtual VisualFrameworkTreeNodeActionHistory CreateVisualFrameworkTreeNodeActionHistory(DataObjectBase Parent)
        {
            return new VisualFrameworkTreeNodeActionHistory(Parent);
        }

		/// <summary>
		/// Last creator; it takes no arguments, so the returned
		/// VisualFrameworkTreeNodeActionHistories set has no owner supplied by this factory.
		/// </summary>
		protected internal virtual VisualFrameworkTreeNodeActionHistories CreateVisualFrameworkTreeNodeActionHistories()
        {
            return new VisualFrameworkTreeNodeActionHistories();
        }
    }
}
