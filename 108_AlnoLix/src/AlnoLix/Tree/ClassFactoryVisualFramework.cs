/*
 * Provides overridable creation methods for the visual-framework object model: each region covers
 * one entity kind with a creator for a single member, for its collection and, for most kinds, for
 * a history record and a history collection. Every method does nothing but call the matching
 * constructor with its arguments unchanged and return a new instance, so nothing is cached or
 * shared between calls. Members are built against a typed collection parent, collections against a
 * DataObjectBase parent, single history records against a DataObjectBase parent, and history
 * collections with no arguments. The StatusBarItemType and ToolBarItemType regions offer only the
 * member and collection creators.
 */
using System.Security.Cryptography;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{	
	/// <summary>
	/// Every creator is virtual, so a subclass can replace how any single kind is built while
	/// inheriting the rest; the return types stay fixed, so an override may only hand back that
	/// type or one derived from it.
	/// </summary>
	public class ClassFactoryVisualFramework
	{
		/// <summary>
		/// The constructor is protected internal, so instances come only from code in this assembly
		/// or from subclasses.
		/// </summary>
		protected internal ClassFactoryVisualFramework() {}
		
		#region VisualFramework
		
		/// <summary>
		/// Builds one VisualFramework inside the given typed collection; the ReadOnly flag reaches
		/// the constructor as given, so the caller decides whether the new object accepts edits.
		/// </summary>
		protected internal virtual VisualFramework CreateVisualFramework( DataCollectionBase<VisualFramework> Parent, bool ReadOnly)
		{
			return new VisualFramework(Parent, ReadOnly);
		}
		
		/// <summary>
		/// Builds the collection type for VisualFramework; its owner is an arbitrary DataObjectBase
		/// rather than a typed collection, unlike the single-member creator above.
		/// </summary>
		protected internal virtual VisualFrameworks CreateVisualFrameworks(DataObjectBase Parent, bool ReadOnly)
		{
			return new VisualFrameworks(Parent, ReadOnly);
		}
		
		/// <summary>
		/// History creators take only a parent object and no ReadOnly flag, so whatever edit state
		/// a history record has is left to its own constructor.
		/// </summary>
		protected internal virtual VisualFrameworkHistory CreateVisualFrameworkHistory(DataObjectBase Parent)
		{
			return new VisualFrameworkHistory(Parent);
		}
		
		/// <summary>
		/// History collections are created with no parent and no flag; any linking to an owner has
		/// to happen after this call.
		/// </summary>
		protected internal virtual VisualFrameworkHistories CreateVisualFrameworkHistories()
		{
			return new VisualFrameworkHistories();
		}
		
		#endregion VisualFramework

		#region VisualFrameworkAction
		
		/// <summary>
		/// Same member pattern as VisualFramework, typed to the VisualFrameworkAction collection so
		/// only that collection kind can be passed as parent.
		/// </summary>
		protected internal virtual VisualFrameworkAction CreateVisualFrameworkAction( DataCollectionBase<VisualFrameworkAction> Parent, bool ReadOnly)
		{
			return new VisualFrameworkAction(Parent, ReadOnly);
		}
		
		/// <summary>
		/// Collection of VisualFrameworkAction objects owned by the given parent object, with the
		/// read-only choice forwarded unchanged.
		/// </summary>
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
		
		#endregion VisualFrameworkAction

		#region VisualFrameworkIconSubsystemLink
		
		/// <summary>
		/// Member creator for the icon/subsystem link kind; like the others it requires the link's
		/// own typed collection as parent.
		/// </summary>
		protected internal virtual VisualFrameworkIconSubsystemLink CreateVisualFrameworkIconSubsystemLink( DataCollectionBase<VisualFrameworkIconSubsystemLink> Parent, bool ReadOnly)
		{
			return new VisualFrameworkIconSubsystemLink(Parent, ReadOnly);
		}
		
		/// <summary>
		/// Collection creator for the link kind; the parent may be any DataObjectBase.
		/// </summary>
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
		
		#endregion VisualFrameworkIconSubsystemLink

		#region VisualFrameworkMainMenu
		
		/// <summary>
		/// Member creator for VisualFrameworkMainMenu, built into its typed collection with the
		/// caller's ReadOnly flag.
		/// </summary>
		protected internal virtual VisualFrameworkMainMenu CreateVisualFrameworkMainMenu( DataCollectionBase<VisualFrameworkMainMenu> Parent, bool ReadOnly)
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
		
		#endregion VisualFrameworkMainMenu

		#region VisualFrameworkMenu
		
		/// <summary>
		/// Member creator for VisualFrameworkMenu; a subclass overriding only this method still
		/// gets the base behaviour for the menu collection and history creators below.
		/// </summary>
		protected internal virtual VisualFrameworkMenu CreateVisualFrameworkMenu( DataCollectionBase<VisualFrameworkMenu> Parent, bool ReadOnly)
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
		
		#endregion VisualFrameworkMenu

		#region VisualFrameworkMenuAction
		
		/// <summary>
		/// Member creator for VisualFrameworkMenuAction, following the same four-method pattern as
		/// the other action kinds in this class.
		/// </summary>
		protected internal virtual VisualFrameworkMenuAction CreateVisualFrameworkMenuAction( DataCollectionBase<VisualFrameworkMenuAction> Parent, bool ReadOnly)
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
		
		#endregion VisualFrameworkMenuAction

		#region VisualFrameworkMenuItem
		
		/// <summary>
		/// Member creator for VisualFrameworkMenuItem, placed into its typed collection.
		/// </summary>
		protected internal virtual VisualFrameworkMenuItem CreateVisualFrameworkMenuItem( DataCollectionBase<VisualFrameworkMenuItem> Parent, bool ReadOnly)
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
		
		#endregion VisualFrameworkMenuItem

		#region VisualFrameworkMenuItemAction
		
		/// <summary>
		/// Member creator for VisualFrameworkMenuItemAction; the parent must be the matching typed
		/// collection.
		/// </summary>
		protected internal virtual VisualFrameworkMenuItemAction CreateVisualFrameworkMenuItemAction( DataCollectionBase<VisualFrameworkMenuItemAction> Parent, bool ReadOnly)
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
		
		#endregion VisualFrameworkMenuItemAction

		#region VisualFrameworkStatusBarItem
		
		/// <summary>
		/// Member creator for VisualFrameworkStatusBarItem, with the ReadOnly flag forwarded as
		/// given.
		/// </summary>
		protected internal virtual VisualFrameworkStatusBarItem CreateVisualFrameworkStatusBarItem( DataCollectionBase<VisualFrameworkStatusBarItem> Parent, bool ReadOnly)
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
		
		#endregion VisualFrameworkStatusBarItem

		#region VisualFrameworkStatusBarItemAction
		
		/// <summary>
		/// Member creator for VisualFrameworkStatusBarItemAction, paired with collection and
		/// history creators below.
		/// </summary>
		protected internal virtual VisualFrameworkStatusBarItemAction CreateVisualFrameworkStatusBarItemAction( DataCollectionBase<VisualFrameworkStatusBarItemAction> Parent, bool ReadOnly)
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
		
		#endregion VisualFrameworkStatusBarItemAction

		#region VisualFrameworkStatusBarItemType
		
		/// <summary>
		/// Member creator for VisualFrameworkStatusBarItemType; this region has no history or
		/// history-collection creator.
		/// </summary>
		protected internal virtual VisualFrameworkStatusBarItemType CreateVisualFrameworkStatusBarItemType( DataCollectionBase<VisualFrameworkStatusBarItemType> Parent, bool ReadOnly)
		{
			return new VisualFrameworkStatusBarItemType(Parent, ReadOnly);
		}
		
		/// <summary>
		/// Collection creator for the status-bar item type kind; together with the member creator
		/// above, these are the only two methods in this region.
		/// </summary>
		protected internal virtual VisualFrameworkStatusBarItemTypes CreateVisualFrameworkStatusBarItemTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new VisualFrameworkStatusBarItemTypes(Parent, ReadOnly);
		}
		
		#endregion VisualFrameworkStatusBarItemType

		#region VisualFrameworkSubSystem
		
		/// <summary>
		/// Member creator for VisualFrameworkSubSystem, built into its typed collection.
		/// </summary>
		protected internal virtual VisualFrameworkSubSystem CreateVisualFrameworkSubSystem( DataCollectionBase<VisualFrameworkSubSystem> Parent, bool ReadOnly)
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
		
		#endregion VisualFrameworkSubSystem

		#region VisualFrameworkToolBar
		
		/// <summary>
		/// Member creator for VisualFrameworkToolBar, following the full four-method pattern.
		/// </summary>
		protected internal virtual VisualFrameworkToolBar CreateVisualFrameworkToolBar( DataCollectionBase<VisualFrameworkToolBar> Parent, bool ReadOnly)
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
		
		#endregion VisualFrameworkToolBar

		#region VisualFrameworkToolBarItem
		
		/// <summary>
		/// Member creator for VisualFrameworkToolBarItem, placed into its typed collection with the
		/// caller's ReadOnly flag.
		/// </summary>
		protected internal virtual VisualFrameworkToolBarItem CreateVisualFrameworkToolBarItem( DataCollectionBase<VisualFrameworkToolBarItem> Parent, bool ReadOnly)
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
		
		#endregion VisualFrameworkToolBarItem

		#region VisualFrameworkToolBarItemType
		
		/// <summary>
		/// Member creator for VisualFrameworkToolBarItemType; like the status-bar type region, only
		/// member and collection creators exist here.
		/// </summary>
		protected internal virtual VisualFrameworkToolBarItemType CreateVisualFrameworkToolBarItemType( DataCollectionBase<VisualFrameworkToolBarItemType> Parent, bool ReadOnly)
		{
			return new VisualFrameworkToolBarItemType(Parent, ReadOnly);
		}
		
		protected internal virtual VisualFrameworkToolBarItemTypes CreateVisualFrameworkToolBarItemTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new VisualFrameworkToolBarItemTypes(Parent, ReadOnly);
		}
		
		#endregion VisualFrameworkToolBarItemType

		#region VisualFrameworkTreeNode
		
		/// <summary>
		/// Member creator for VisualFrameworkTreeNode, placed into its typed collection.
		/// </summary>
		protected internal virtual VisualFrameworkTreeNode CreateVisualFrameworkTreeNode( DataCollectionBase<VisualFrameworkTreeNode> Parent, bool ReadOnly)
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
		
		#endregion VisualFrameworkTreeNode

		#region VisualFrameworkTreeNodeAction
		
		/// <summary>
		/// Member creator for VisualFrameworkTreeNodeAction, the final four-method group in the
		/// class.
		/// </summary>
		protected internal virtual VisualFrameworkTreeNodeAction CreateVisualFrameworkTreeNodeAction( DataCollectionBase<VisualFrameworkTreeNodeAction> Parent, bool ReadOnly)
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
		
		protected internal virtual VisualFrameworkTreeNodeActionHistories CreateVisualFrameworkTreeNodeActionHistories()
		{
			return new VisualFrameworkTreeNodeActionHistories();
		}
		
		#endregion VisualFrameworkTreeNodeAction
		
	}
}
