/*
 * Builds the visual framework object model: the framework itself and its menu, toolbar, status
 * bar, tree node and subsystem parts, together with their actions and icon links. Each method runs
 * a single constructor and returns the result, with no fields, caching or argument checks, so
 * calls can be made in any order and never share objects. Most kinds come as a group of four
 * methods: an item, a parent-bound collection, a parent-bound history entry and a parentless
 * history collection. The status bar item type and toolbar item type kinds only have an item
 * method and a collection method. Every method is protected internal virtual, so a derived factory
 * can replace any single creation step.
 */
using System.Xml.Serialization;

using ZalneZa.Common;
using ZalneZa.Common.Collections;

using ZalneZa.Repository.Contracts;

using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// The class has no fields, and every result depends only on the constructor it calls, so one
	/// factory instance can serve any number of calls.
	/// </summary>
	public class ClassFactoryVisualFramework
	{
		/// <summary>
		/// The constructor is protected internal, so only derived factories or code in this
		/// assembly can create a factory.
		/// </summary>
		protected internal ClassFactoryVisualFramework()
		{
		}

		#region [===============------VISUALFRAMEWORK------================]

		/// <summary>
		/// Returns a framework object with no owner. This method does not attach it to any
		/// collection or parent.
		/// </summary>
		protected internal virtual VisualFramework CreateVisualFramework()
		{
			return new VisualFramework();
		}

		/// <summary>
		/// The parent is passed unchanged to the collection constructor. The factory neither
		/// validates it nor keeps a reference to it.
		/// </summary>
		protected internal virtual VisualFrameworks CreateVisualFrameworks(DataObjectBase parent)
		{
			return new VisualFrameworks(parent);
		}
		
		/// <summary>
		/// A single history entry takes the parent at construction, but the matching history
		/// collection below is created without one. Keep this asymmetry when adding a new kind,
		/// because overrides in derived factories must match these signatures exactly.
		/// </summary>
		protected internal virtual VisualFrameworkHistory CreateVisualFrameworkHistory(DataObjectBase parent)
		{
			return new VisualFrameworkHistory(parent);
		}

		protected internal virtual VisualFrameworkHistories CreateVisualFrameworkHistories()
		{
			return new VisualFrameworkHistories();
		}
		
		/// <summary>
		/// Framework actions start the first repeat of the four-method group. The menu, menu item,
		/// status bar item and tree node action kinds further down use the same shape.
		/// </summary>
		protected internal virtual VisualFrameworkAction CreateVisualFrameworkAction()
		{
			return new VisualFrameworkAction();
		}

		protected internal virtual VisualFrameworkActions CreateVisualFrameworkActions(DataObjectBase parent)
		{
			return new VisualFrameworkActions(parent);
		}
		
		protected internal virtual VisualFrameworkActionHistory CreateVisualFrameworkActionHistory(DataObjectBase parent)
		{
			return new VisualFrameworkActionHistory(parent);
		}

		protected internal virtual VisualFrameworkActionHistories CreateVisualFrameworkActionHistories()
		{
			return new VisualFrameworkActionHistories();
		}
		
		/// <summary>
		/// Icon subsystem links follow the same item, collection, history and history collection
		/// order. Only the collection and the single history entry receive a parent.
		/// </summary>
		protected internal virtual VisualFrameworkIconSubsystemLink CreateVisualFrameworkIconSubsystemLink()
		{
			return new VisualFrameworkIconSubsystemLink();
		}

		protected internal virtual VisualFrameworkIconSubsystemLinks CreateVisualFrameworkIconSubsystemLinks(DataObjectBase parent)
		{
			return new VisualFrameworkIconSubsystemLinks(parent);
		}
		
		protected internal virtual VisualFrameworkIconSubsystemLinkHistory CreateVisualFrameworkIconSubsystemLinkHistory(DataObjectBase parent)
		{
			return new VisualFrameworkIconSubsystemLinkHistory(parent);
		}

		protected internal virtual VisualFrameworkIconSubsystemLinkHistories CreateVisualFrameworkIconSubsystemLinkHistories()
		{
			return new VisualFrameworkIconSubsystemLinkHistories();
		}
		
		/// <summary>
		/// Main menus and plain menus are separate types with separate creation methods, so
		/// overriding one does not change how the other is built.
		/// </summary>
		protected internal virtual VisualFrameworkMainMenu CreateVisualFrameworkMainMenu()
		{
			return new VisualFrameworkMainMenu();
		}

		protected internal virtual VisualFrameworkMainMenus CreateVisualFrameworkMainMenus(DataObjectBase parent)
		{
			return new VisualFrameworkMainMenus(parent);
		}
		
		protected internal virtual VisualFrameworkMainMenuHistory CreateVisualFrameworkMainMenuHistory(DataObjectBase parent)
		{
			return new VisualFrameworkMainMenuHistory(parent);
		}

		protected internal virtual VisualFrameworkMainMenuHistories CreateVisualFrameworkMainMenuHistories()
		{
			return new VisualFrameworkMainMenuHistories();
		}
		
		protected internal virtual VisualFrameworkMenu CreateVisualFrameworkMenu()
		{
			return new VisualFrameworkMenu();
		}

		protected internal virtual VisualFrameworkMenus CreateVisualFrameworkMenus(DataObjectBase parent)
		{
			return new VisualFrameworkMenus(parent);
		}
		
		protected internal virtual VisualFrameworkMenuHistory CreateVisualFrameworkMenuHistory(DataObjectBase parent)
		{
			return new VisualFrameworkMenuHistory(parent);
		}

		protected internal virtual VisualFrameworkMenuHistories CreateVisualFrameworkMenuHistories()
		{
			return new VisualFrameworkMenuHistories();
		}
		
		/// <summary>
		/// Menu actions have their own methods, separate from menu item actions below. Each action
		/// type can therefore be replaced on its own.
		/// </summary>
		protected internal virtual VisualFrameworkMenuAction CreateVisualFrameworkMenuAction()
		{
			return new VisualFrameworkMenuAction();
		}

		protected internal virtual VisualFrameworkMenuActions CreateVisualFrameworkMenuActions(DataObjectBase parent)
		{
			return new VisualFrameworkMenuActions(parent);
		}
		
		protected internal virtual VisualFrameworkMenuActionHistory CreateVisualFrameworkMenuActionHistory(DataObjectBase parent)
		{
			return new VisualFrameworkMenuActionHistory(parent);
		}

		protected internal virtual VisualFrameworkMenuActionHistories CreateVisualFrameworkMenuActionHistories()
		{
			return new VisualFrameworkMenuActionHistories();
		}
		
		/// <summary>
		/// This method calls only the menu item constructor. The factory's way to get a menu item's
		/// action collection is the separate CreateVisualFrameworkMenuItemActions call, which takes
		/// its owner as parent.
		/// </summary>
		protected internal virtual VisualFrameworkMenuItem CreateVisualFrameworkMenuItem()
		{
			return new VisualFrameworkMenuItem();
		}

		protected internal virtual VisualFrameworkMenuItems CreateVisualFrameworkMenuItems(DataObjectBase parent)
		{
			return new VisualFrameworkMenuItems(parent);
		}
		
		protected internal virtual VisualFrameworkMenuItemHistory CreateVisualFrameworkMenuItemHistory(DataObjectBase parent)
		{
			return new VisualFrameworkMenuItemHistory(parent);
		}

		protected internal virtual VisualFrameworkMenuItemHistories CreateVisualFrameworkMenuItemHistories()
		{
			return new VisualFrameworkMenuItemHistories();
		}
		
		protected internal virtual VisualFrameworkMenuItemAction CreateVisualFrameworkMenuItemAction()
		{
			return new VisualFrameworkMenuItemAction();
		}

		protected internal virtual VisualFrameworkMenuItemActions CreateVisualFrameworkMenuItemActions(DataObjectBase parent)
		{
			return new VisualFrameworkMenuItemActions(parent);
		}
		
		protected internal virtual VisualFrameworkMenuItemActionHistory CreateVisualFrameworkMenuItemActionHistory(DataObjectBase parent)
		{
			return new VisualFrameworkMenuItemActionHistory(parent);
		}

		protected internal virtual VisualFrameworkMenuItemActionHistories CreateVisualFrameworkMenuItemActionHistories()
		{
			return new VisualFrameworkMenuItemActionHistories();
		}
		
		/// <summary>
		/// Status bar items use the full four-method group, with their actions created by the
		/// separate group that follows.
		/// </summary>
		protected internal virtual VisualFrameworkStatusBarItem CreateVisualFrameworkStatusBarItem()
		{
			return new VisualFrameworkStatusBarItem();
		}

		protected internal virtual VisualFrameworkStatusBarItems CreateVisualFrameworkStatusBarItems(DataObjectBase parent)
		{
			return new VisualFrameworkStatusBarItems(parent);
		}
		
		protected internal virtual VisualFrameworkStatusBarItemHistory CreateVisualFrameworkStatusBarItemHistory(DataObjectBase parent)
		{
			return new VisualFrameworkStatusBarItemHistory(parent);
		}

		protected internal virtual VisualFrameworkStatusBarItemHistories CreateVisualFrameworkStatusBarItemHistories()
		{
			return new VisualFrameworkStatusBarItemHistories();
		}
		
		/// <summary>
		/// Status bar item actions mirror the menu and tree node action groups. Their collection
		/// and single history entry need a parent object.
		/// </summary>
		protected internal virtual VisualFrameworkStatusBarItemAction CreateVisualFrameworkStatusBarItemAction()
		{
			return new VisualFrameworkStatusBarItemAction();
		}

		protected internal virtual VisualFrameworkStatusBarItemActions CreateVisualFrameworkStatusBarItemActions(DataObjectBase parent)
		{
			return new VisualFrameworkStatusBarItemActions(parent);
		}
		
		protected internal virtual VisualFrameworkStatusBarItemActionHistory CreateVisualFrameworkStatusBarItemActionHistory(DataObjectBase parent)
		{
			return new VisualFrameworkStatusBarItemActionHistory(parent);
		}

		protected internal virtual VisualFrameworkStatusBarItemActionHistories CreateVisualFrameworkStatusBarItemActionHistories()
		{
			return new VisualFrameworkStatusBarItemActionHistories();
		}
		
		/// <summary>
		/// Status bar item types get only an item method and a collection method here, with no
		/// history counterparts, unlike the kinds around them.
		/// </summary>
		protected internal virtual VisualFrameworkStatusBarItemType CreateVisualFrameworkStatusBarItemType()
		{
			return new VisualFrameworkStatusBarItemType();
		}

		/// <summary>
		/// The type collection still takes a parent, like every other collection this factory
		/// builds.
		/// </summary>
		protected internal virtual VisualFrameworkStatusBarItemTypes CreateVisualFrameworkStatusBarItemTypes(DataObjectBase parent)
		{
			return new VisualFrameworkStatusBarItemTypes(parent);
		}
		
		/// <summary>
		/// Subsystems use the full four-method group. Their collection and single history entry are
		/// bound to the given parent.
		/// </summary>
		protected internal virtual VisualFrameworkSubSystem CreateVisualFrameworkSubSystem()
		{
			return new VisualFrameworkSubSystem();
		}

		protected internal virtual VisualFrameworkSubSystems CreateVisualFrameworkSubSystems(DataObjectBase parent)
		{
			return new VisualFrameworkSubSystems(parent);
		}
		
		protected internal virtual VisualFrameworkSubSystemHistory CreateVisualFrameworkSubSystemHistory(DataObjectBase parent)
		{
			return new VisualFrameworkSubSystemHistory(parent);
		}

		protected internal virtual VisualFrameworkSubSystemHistories CreateVisualFrameworkSubSystemHistories()
		{
			return new VisualFrameworkSubSystemHistories();
		}
		
		/// <summary>
		/// Toolbars and toolbar items are built by separate groups, so a derived factory can
		/// replace either one alone.
		/// </summary>
		protected internal virtual VisualFrameworkToolBar CreateVisualFrameworkToolBar()
		{
			return new VisualFrameworkToolBar();
		}

		protected internal virtual VisualFrameworkToolBars CreateVisualFrameworkToolBars(DataObjectBase parent)
		{
			return new VisualFrameworkToolBars(parent);
		}
		
		protected internal virtual VisualFrameworkToolBarHistory CreateVisualFrameworkToolBarHistory(DataObjectBase parent)
		{
			return new VisualFrameworkToolBarHistory(parent);
		}

		protected internal virtual VisualFrameworkToolBarHistories CreateVisualFrameworkToolBarHistories()
		{
			return new VisualFrameworkToolBarHistories();
		}
		
		protected internal virtual VisualFrameworkToolBarItem CreateVisualFrameworkToolBarItem()
		{
			return new VisualFrameworkToolBarItem();
		}

		protected internal virtual VisualFrameworkToolBarItems CreateVisualFrameworkToolBarItems(DataObjectBase parent)
		{
			return new VisualFrameworkToolBarItems(parent);
		}
		
		protected internal virtual VisualFrameworkToolBarItemHistory CreateVisualFrameworkToolBarItemHistory(DataObjectBase parent)
		{
			return new VisualFrameworkToolBarItemHistory(parent);
		}

		protected internal virtual VisualFrameworkToolBarItemHistories CreateVisualFrameworkToolBarItemHistories()
		{
			return new VisualFrameworkToolBarItemHistories();
		}
		
		/// <summary>
		/// Like the status bar item types, toolbar item types have only an item method and a
		/// collection method, with no history methods.
		/// </summary>
		protected internal virtual VisualFrameworkToolBarItemType CreateVisualFrameworkToolBarItemType()
		{
			return new VisualFrameworkToolBarItemType();
		}

		protected internal virtual VisualFrameworkToolBarItemTypes CreateVisualFrameworkToolBarItemTypes(DataObjectBase parent)
		{
			return new VisualFrameworkToolBarItemTypes(parent);
		}
		
		/// <summary>
		/// Tree nodes and their actions complete the set, each with the full four-method group.
		/// </summary>
		protected internal virtual VisualFrameworkTreeNode CreateVisualFrameworkTreeNode()
		{
			return new VisualFrameworkTreeNode();
		}

		protected internal virtual VisualFrameworkTreeNodes CreateVisualFrameworkTreeNodes(DataObjectBase parent)
		{
			return new VisualFrameworkTreeNodes(parent);
		}
		
		protected internal virtual VisualFrameworkTreeNodeHistory CreateVisualFrameworkTreeNodeHistory(DataObjectBase parent)
		{
			return new VisualFrameworkTreeNodeHistory(parent);
		}

		protected internal virtual VisualFrameworkTreeNodeHistories CreateVisualFrameworkTreeNodeHistories()
		{
			return new VisualFrameworkTreeNodeHistories();
		}
		
		protected internal virtual VisualFrameworkTreeNodeAction CreateVisualFrameworkTreeNodeAction()
		{
			return new VisualFrameworkTreeNodeAction();
		}

		protected internal virtual VisualFrameworkTreeNodeActions CreateVisualFrameworkTreeNodeActions(DataObjectBase parent)
		{
			return new VisualFrameworkTreeNodeActions(parent);
		}
		
		protected internal virtual VisualFrameworkTreeNodeActionHistory CreateVisualFrameworkTreeNodeActionHistory(DataObjectBase parent)
		{
			return new VisualFrameworkTreeNodeActionHistory(parent);
		}

		/// <summary>
		/// Like every other history collection here, this one is created without a parent.
		/// </summary>
		protected internal virtual VisualFrameworkTreeNodeActionHistories CreateVisualFrameworkTreeNodeActionHistories()
		{
			return new VisualFrameworkTreeNodeActionHistories();
		}

	
		#endregion
	}
}
