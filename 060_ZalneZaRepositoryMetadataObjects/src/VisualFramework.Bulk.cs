/*
 * Builds in-memory trees of visual framework records (the framework itself, its menus, menu items,
 * actions and link records) so they can be handed to a bulk execution step. Each class ending in
 * BulkData holds one record's values in the Data store it inherits from BulkDataBase. Its typed
 * properties read and write the Data slot named by an ordinal from the matching descriptor. Each
 * class ending in Bulk is a collection whose AddData creates, appends and returns a new item.
 * Parents create their child collections lazily, giving each a fixed parent index and a lambda
 * that returns the parent's Id. PrepareChildData passes one shared list to every child collection
 * that has been created, in a fixed order.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
/// <summary>
/// Root item for one visual framework record. Its own values live in Data. Its ten child
/// collections stay null until first read through the properties at the end of the class.
/// </summary>
public sealed class VisualFrameworkBulkData: BulkDataBase
{
	/// <summary>
	/// These ten fields back the lazy collection properties below. Each stays null until its
	/// property is first read. PrepareChildData tests each for null, so a child type that no code
	/// touched adds nothing to the list.
	/// </summary>
	private VisualFrameworkSubSystemBulk _bulkVisualFrameworkSubSystem;
	private VisualFrameworkMenuBulk _bulkVisualFrameworkMenu;
	private VisualFrameworkTreeNodeBulk _bulkVisualFrameworkTreeNode;
	private VisualFrameworkMainMenuBulk _bulkVisualFrameworkMainMenu;
	private VisualFrameworkStatusBarItemBulk _bulkVisualFrameworkStatusBarItem;
	private VisualFrameworkToolBarBulk _bulkVisualFrameworkToolBar;
	private VisualFrameworkRoleBulk _bulkVisualFrameworkRole;
	private VisualFrameworkUserSettingBulk _bulkVisualFrameworkUserSetting;
	private VisualFrameworkUserPermissionBulk _bulkVisualFrameworkUserPermission;
	private VisualFrameworkPreferredRoleBulk _bulkVisualFrameworkPreferredRole;

	#region Constructors
	/// <summary>
	/// The parent index and getter are passed to the base unchanged, so the code that creates this
	/// item decides how it links to its parent. Being internal, the constructor can only be called
	/// from within this assembly.
	/// </summary>
	internal VisualFrameworkBulkData(int parentIndex, Func<ObjectId> parentGetter)
		: base(5, parentIndex, parentGetter)
	{

	}
	#endregion

	#region Properties
	/// <summary>
	/// The position of each value in Data comes from the VisualFramework descriptor's property
	/// ordinal, not from this class. Reordering the descriptor therefore moves every property here
	/// with it. ObjectId values are read back through ToObjectId rather than a direct cast.
	/// </summary>
	public ObjectId IDProject
	{
		get { return Data[VisualFramework.ObjectType.Properties.IDProject.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFramework.ObjectType.Properties.IDProject.OrdinalIndex] = value; }
	}

	/// <summary>
	/// Name and Description are stored and read as plain strings, with no checks on the way in.
	/// </summary>
	public string Name
	{
		get { return (string)Data[VisualFramework.ObjectType.Properties.Name.OrdinalIndex]; }
		set { Data[VisualFramework.ObjectType.Properties.Name.OrdinalIndex] = value; }
	}

	public string Description
	{
		get { return (string)Data[VisualFramework.ObjectType.Properties.Description.OrdinalIndex]; }
		set { Data[VisualFramework.ObjectType.Properties.Description.OrdinalIndex] = value; }
	}

	/// <summary>
	/// The property is called ProjectSharedStringID, but the descriptor entry it maps to is
	/// IDProjectSharedString. Keep both names in mind when searching for usages.
	/// </summary>
	public ObjectId ProjectSharedStringID
	{
		get { return Data[VisualFramework.ObjectType.Properties.IDProjectSharedString.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFramework.ObjectType.Properties.IDProjectSharedString.OrdinalIndex] = value; }
	}

	#endregion

	#region DataBulk Overrides
	internal override ObjectDescriptor ObjectType
	{
		// Reports ObjectDescriptors.VisualFramework to the base class as this item's type.
		get { return ObjectDescriptors.VisualFramework; }
	}

	protected override void InitializeDefaultValues()
	{
		// Seeds slot 2 with an empty string by its raw number, not by a descriptor ordinal. If the
		// descriptor's property order changes, this number has to change with it.
		Data[2] = String.Empty;
	}

	/// <summary>
	/// Hands the same list to each created child collection in a fixed order, subsystems first and
	/// preferred roles last. Records from all children end up in one list, in that order. Adding a
	/// new child collection means adding its null-checked call here too, or its records are never
	/// prepared.
	/// </summary>
	protected override void PrepareChildData(List<TypedObjectData> dataList)
	{
		if(_bulkVisualFrameworkSubSystem != null) { _bulkVisualFrameworkSubSystem.PrepareBulkExecution(dataList); }
		if(_bulkVisualFrameworkMenu != null) { _bulkVisualFrameworkMenu.PrepareBulkExecution(dataList); }
		if(_bulkVisualFrameworkTreeNode != null) { _bulkVisualFrameworkTreeNode.PrepareBulkExecution(dataList); }
		if(_bulkVisualFrameworkMainMenu != null) { _bulkVisualFrameworkMainMenu.PrepareBulkExecution(dataList); }
		if(_bulkVisualFrameworkStatusBarItem != null) { _bulkVisualFrameworkStatusBarItem.PrepareBulkExecution(dataList); }
		if(_bulkVisualFrameworkToolBar != null) { _bulkVisualFrameworkToolBar.PrepareBulkExecution(dataList); }
		if(_bulkVisualFrameworkRole != null) { _bulkVisualFrameworkRole.PrepareBulkExecution(dataList); }
		if(_bulkVisualFrameworkUserSetting != null) { _bulkVisualFrameworkUserSetting.PrepareBulkExecution(dataList); }
		if(_bulkVisualFrameworkUserPermission != null) { _bulkVisualFrameworkUserPermission.PrepareBulkExecution(dataList); }
		if(_bulkVisualFrameworkPreferredRole != null) { _bulkVisualFrameworkPreferredRole.PrepareBulkExecution(dataList); }
	}

	#endregion

	#region BulkCollection Properties

	public VisualFrameworkSubSystemBulk VisualFrameworkSubSystemBulk
	{
		get
		{
			// Created on first read and cached in the field, so later reads return the same
			// collection. The getter is a lambda, not a copy of Id: it reads Id each time it runs.
			// An Id assigned to this item after the collection was created is still the one its
			// children see.
			return _bulkVisualFrameworkSubSystem ??	(_bulkVisualFrameworkSubSystem = new VisualFrameworkSubSystemBulk(1, () => Id));
		}
	}

	public VisualFrameworkMenuBulk VisualFrameworkMenuBulk
	{
		get
		{
			return _bulkVisualFrameworkMenu ??	(_bulkVisualFrameworkMenu = new VisualFrameworkMenuBulk(1, () => Id));
		}
	}

	public VisualFrameworkTreeNodeBulk VisualFrameworkTreeNodeBulk
	{
		get
		{
			return _bulkVisualFrameworkTreeNode ??	(_bulkVisualFrameworkTreeNode = new VisualFrameworkTreeNodeBulk(1, () => Id));
		}
	}

	public VisualFrameworkMainMenuBulk VisualFrameworkMainMenuBulk
	{
		get
		{
			return _bulkVisualFrameworkMainMenu ??	(_bulkVisualFrameworkMainMenu = new VisualFrameworkMainMenuBulk(1, () => Id));
		}
	}

	public VisualFrameworkStatusBarItemBulk VisualFrameworkStatusBarItemBulk
	{
		get
		{
			return _bulkVisualFrameworkStatusBarItem ??	(_bulkVisualFrameworkStatusBarItem = new VisualFrameworkStatusBarItemBulk(1, () => Id));
		}
	}

	public VisualFrameworkToolBarBulk VisualFrameworkToolBarBulk
	{
		get
		{
			return _bulkVisualFrameworkToolBar ??	(_bulkVisualFrameworkToolBar = new VisualFrameworkToolBarBulk(1, () => Id));
		}
	}

	public VisualFrameworkRoleBulk VisualFrameworkRoleBulk
	{
		get
		{
			return _bulkVisualFrameworkRole ??	(_bulkVisualFrameworkRole = new VisualFrameworkRoleBulk(1, () => Id));
		}
	}

	public VisualFrameworkUserSettingBulk VisualFrameworkUserSettingBulk
	{
		get
		{
			return _bulkVisualFrameworkUserSetting ??	(_bulkVisualFrameworkUserSetting = new VisualFrameworkUserSettingBulk(1, () => Id));
		}
	}

	public VisualFrameworkUserPermissionBulk VisualFrameworkUserPermissionBulk
	{
		get
		{
			// User permissions are the only child of this item created with parent index 3. Every
			// other collection in this class passes 1.
			return _bulkVisualFrameworkUserPermission ??	(_bulkVisualFrameworkUserPermission = new VisualFrameworkUserPermissionBulk(3, () => Id));
		}
	}

	public VisualFrameworkPreferredRoleBulk VisualFrameworkPreferredRoleBulk
	{
		get
		{
			return _bulkVisualFrameworkPreferredRole ??	(_bulkVisualFrameworkPreferredRole = new VisualFrameworkPreferredRoleBulk(1, () => Id));
		}
	}

	#endregion
}

/// <summary>
/// Collection of icon-to-subsystem link items that all share the parent index and getter given to
/// this constructor.
/// </summary>
public sealed class VisualFrameworkIconSubsystemLinkBulk: BulkCollection
{
	#region Constructors
	internal VisualFrameworkIconSubsystemLinkBulk(int parentIndex, Func<ObjectId> parentGetter)
		: base(parentIndex, parentGetter)
	{
	
	}
	#endregion

	#region BulkCollection Methods

	/// <summary>
	/// Creates an item bound to this collection's parent index and getter, appends it, and returns
	/// it so the caller can fill in its properties. Every call adds a new item, with no check for
	/// an item that has the same ids.
	/// </summary>
	public VisualFrameworkIconSubsystemLinkBulkData AddData()
	{
		VisualFrameworkIconSubsystemLinkBulkData result = new VisualFrameworkIconSubsystemLinkBulkData(ParentIndex, ParentGetter);
		Append(result);
		return result;
	}

	#endregion
}

/// <summary>
/// Link record holding a subsystem id and an action id. It owns no child collections, which is why
/// both overrides below are empty.
/// </summary>
public sealed class VisualFrameworkIconSubsystemLinkBulkData: BulkDataBase
{
	#region Constructors
	internal VisualFrameworkIconSubsystemLinkBulkData(int parentIndex, Func<ObjectId> parentGetter)
		: base(3, parentIndex, parentGetter)
	{

	}
	#endregion

	#region Properties
	public ObjectId VisualFrameworkSubSystemID
	{
		get { return Data[VisualFrameworkIconSubsystemLink.ObjectType.Properties.IDVisualFrameworkSubSystem.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFrameworkIconSubsystemLink.ObjectType.Properties.IDVisualFrameworkSubSystem.OrdinalIndex] = value; }
	}

	public ObjectId VisualFrameworkActionID
	{
		get { return Data[VisualFrameworkIconSubsystemLink.ObjectType.Properties.IDVisualFrameworkAction.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFrameworkIconSubsystemLink.ObjectType.Properties.IDVisualFrameworkAction.OrdinalIndex] = value; }
	}

	#endregion

	#region DataBulk Overrides
	internal override ObjectDescriptor ObjectType
	{
		get { return ObjectDescriptors.VisualFrameworkIconSubsystemLink; }
	}

	/// <summary>
	/// No defaults are seeded here, so each slot keeps whatever the base class put there until its
	/// property is set.
	/// </summary>
	protected override void InitializeDefaultValues()
	{

	}

	/// <summary>
	/// Empty because this item owns no child collections, so nothing below it is added to the list.
	/// </summary>
	protected override void PrepareChildData(List<TypedObjectData> dataList)
	{

	}

	#endregion
}

/// <summary>
/// Collection of main-menu items. The root item creates it with parent index 1 and a getter
/// returning the root's Id.
/// </summary>
public sealed class VisualFrameworkMainMenuBulk: BulkCollection
{
	#region Constructors
	internal VisualFrameworkMainMenuBulk(int parentIndex, Func<ObjectId> parentGetter)
		: base(parentIndex, parentGetter)
	{
	
	}
	#endregion

	#region BulkCollection Methods

	/// <summary>
	/// Same pattern as the other AddData methods: bind to this collection's parent index and
	/// getter, append, return.
	/// </summary>
	public VisualFrameworkMainMenuBulkData AddData()
	{
		VisualFrameworkMainMenuBulkData result = new VisualFrameworkMainMenuBulkData(ParentIndex, ParentGetter);
		Append(result);
		return result;
	}

	#endregion
}

/// <summary>
/// Joins a framework id to a menu id. Like the icon link, it has no seeded defaults and no
/// children.
/// </summary>
public sealed class VisualFrameworkMainMenuBulkData: BulkDataBase
{
	#region Constructors
	internal VisualFrameworkMainMenuBulkData(int parentIndex, Func<ObjectId> parentGetter)
		: base(3, parentIndex, parentGetter)
	{

	}
	#endregion

	#region Properties
	public ObjectId VisualFrameworkID
	{
		get { return Data[VisualFrameworkMainMenu.ObjectType.Properties.IDVisualFramework.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFrameworkMainMenu.ObjectType.Properties.IDVisualFramework.OrdinalIndex] = value; }
	}

	public ObjectId VisualFrameworkMenuID
	{
		get { return Data[VisualFrameworkMainMenu.ObjectType.Properties.IDVisualFrameworkMenu.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFrameworkMainMenu.ObjectType.Properties.IDVisualFrameworkMenu.OrdinalIndex] = value; }
	}

	#endregion

	#region DataBulk Overrides
	internal override ObjectDescriptor ObjectType
	{
		get { return ObjectDescriptors.VisualFrameworkMainMenu; }
	}

	protected override void InitializeDefaultValues()
	{

	}

	protected override void PrepareChildData(List<TypedObjectData> dataList)
	{

	}

	#endregion
}

/// <summary>
/// Collection of menu-action items. A menu item data creates it with parent index 2.
/// </summary>
public sealed class VisualFrameworkMenuActionBulk: BulkCollection
{
	#region Constructors
	internal VisualFrameworkMenuActionBulk(int parentIndex, Func<ObjectId> parentGetter)
		: base(parentIndex, parentGetter)
	{
	
	}
	#endregion

	#region BulkCollection Methods

	/// <summary>
	/// Each call appends a fresh item. Nothing removes or merges earlier ones.
	/// </summary>
	public VisualFrameworkMenuActionBulkData AddData()
	{
		VisualFrameworkMenuActionBulkData result = new VisualFrameworkMenuActionBulkData(ParentIndex, ParentGetter);
		Append(result);
		return result;
	}

	#endregion
}

/// <summary>
/// Pairs an action id with a menu id and owns nothing below itself.
/// </summary>
public sealed class VisualFrameworkMenuActionBulkData: BulkDataBase
{
	#region Constructors
	internal VisualFrameworkMenuActionBulkData(int parentIndex, Func<ObjectId> parentGetter)
		: base(3, parentIndex, parentGetter)
	{

	}
	#endregion

	#region Properties
	public ObjectId VisualFrameworkActionID
	{
		get { return Data[VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkAction.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkAction.OrdinalIndex] = value; }
	}

	public ObjectId VisualFrameworkMenuID
	{
		get { return Data[VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkMenu.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkMenu.OrdinalIndex] = value; }
	}

	#endregion

	#region DataBulk Overrides
	internal override ObjectDescriptor ObjectType
	{
		get { return ObjectDescriptors.VisualFrameworkMenuAction; }
	}

	protected override void InitializeDefaultValues()
	{

	}

	protected override void PrepareChildData(List<TypedObjectData> dataList)
	{

	}

	#endregion
}

/// <summary>
/// Collection of menu items. The root item creates it with parent index 1.
/// </summary>
public sealed class VisualFrameworkMenuBulk: BulkCollection
{
	#region Constructors
	internal VisualFrameworkMenuBulk(int parentIndex, Func<ObjectId> parentGetter)
		: base(parentIndex, parentGetter)
	{
	
	}
	#endregion

	#region BulkCollection Methods

	/// <summary>
	/// The returned item starts with the defaults seeded by its InitializeDefaultValues, here slots
	/// 2 and 4.
	/// </summary>
	public VisualFrameworkMenuBulkData AddData()
	{
		VisualFrameworkMenuBulkData result = new VisualFrameworkMenuBulkData(ParentIndex, ParentGetter);
		Append(result);
		return result;
	}

	#endregion
}

/// <summary>
/// One menu, owning a collection of actions and a collection of top-level menu items. Both are
/// created only when read.
/// </summary>
public sealed class VisualFrameworkMenuBulkData: BulkDataBase
{
	private VisualFrameworkMenuActionBulk _bulkVisualFrameworkMenuAction;
	private VisualFrameworkMenuItemBulk _bulkVisualFrameworkMenuItem;

	#region Constructors
	/// <summary>
	/// Passes 5 to the base, the same value the root item passes.
	/// </summary>
	internal VisualFrameworkMenuBulkData(int parentIndex, Func<ObjectId> parentGetter)
		: base(5, parentIndex, parentGetter)
	{

	}
	#endregion

	#region Properties
	public ObjectId IDVisualFramework
	{
		get { return Data[VisualFrameworkMenu.ObjectType.Properties.IDVisualFramework.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFrameworkMenu.ObjectType.Properties.IDVisualFramework.OrdinalIndex] = value; }
	}

	/// <summary>
	/// Identifier is read with a plain int cast, so the slot must hold a boxed int whenever it is
	/// read. A nullable or differently typed value there would not convert.
	/// </summary>
	public int Identifier
	{
		get { return (int)Data[VisualFrameworkMenu.ObjectType.Properties.Identifier.OrdinalIndex]; }
		set { Data[VisualFrameworkMenu.ObjectType.Properties.Identifier.OrdinalIndex] = value; }
	}

	public string Description
	{
		get { return (string)Data[VisualFrameworkMenu.ObjectType.Properties.Description.OrdinalIndex]; }
		set { Data[VisualFrameworkMenu.ObjectType.Properties.Description.OrdinalIndex] = value; }
	}

	public string Name
	{
		get { return (string)Data[VisualFrameworkMenu.ObjectType.Properties.Name.OrdinalIndex]; }
		set { Data[VisualFrameworkMenu.ObjectType.Properties.Name.OrdinalIndex] = value; }
	}

	#endregion

	#region DataBulk Overrides
	internal override ObjectDescriptor ObjectType
	{
		get { return ObjectDescriptors.VisualFrameworkMenu; }
	}

	protected override void InitializeDefaultValues()
	{
		// Seeds slots 2 and 4 by raw number with 0 and an empty string. Since the getters cast
		// directly, each value's type has to match the property at that ordinal.
		Data[2] = 0;
		Data[4] = string.Empty;
	}

	/// <summary>
	/// Prepares actions before menu items, so action records reach the list first.
	/// </summary>
	protected override void PrepareChildData(List<TypedObjectData> dataList)
	{
		if(_bulkVisualFrameworkMenuAction != null) { _bulkVisualFrameworkMenuAction.PrepareBulkExecution(dataList); }
		if(_bulkVisualFrameworkMenuItem != null) { _bulkVisualFrameworkMenuItem.PrepareBulkExecution(dataList); }
	}

	#endregion

	#region BulkCollection Properties

	public VisualFrameworkMenuActionBulk VisualFrameworkMenuActionBulk
	{
		get
		{
			// Menu actions get parent index 2, while menu items directly under this menu get 1.
			// Nested items under a menu item use 2 instead.
			return _bulkVisualFrameworkMenuAction ??	(_bulkVisualFrameworkMenuAction = new VisualFrameworkMenuActionBulk(2, () => Id));
		}
	}

	public VisualFrameworkMenuItemBulk VisualFrameworkMenuItemBulk
	{
		get
		{
			return _bulkVisualFrameworkMenuItem ??	(_bulkVisualFrameworkMenuItem = new VisualFrameworkMenuItemBulk(1, () => Id));
		}
	}

	#endregion
}

/// <summary>
/// Collection of menu-item-action items. A menu item data creates it with parent index 2.
/// </summary>
public sealed class VisualFrameworkMenuItemActionBulk: BulkCollection
{
	#region Constructors
	internal VisualFrameworkMenuItemActionBulk(int parentIndex, Func<ObjectId> parentGetter)
		: base(parentIndex, parentGetter)
	{
	
	}
	#endregion

	#region BulkCollection Methods

	/// <summary>
	/// Binds the new item to this collection's parent index and getter, so it receives the owning
	/// menu item's Id.
	/// </summary>
	public VisualFrameworkMenuItemActionBulkData AddData()
	{
		VisualFrameworkMenuItemActionBulkData result = new VisualFrameworkMenuItemActionBulkData(ParentIndex, ParentGetter);
		Append(result);
		return result;
	}

	#endregion
}

/// <summary>
/// Pairs an action id with a menu item id. It has no defaults and no children.
/// </summary>
public sealed class VisualFrameworkMenuItemActionBulkData: BulkDataBase
{
	#region Constructors
	internal VisualFrameworkMenuItemActionBulkData(int parentIndex, Func<ObjectId> parentGetter)
		: base(3, parentIndex, parentGetter)
	{

	}
	#endregion

	#region Properties
	public ObjectId VisualFrameworkActionID
	{
		get { return Data[VisualFrameworkMenuItemAction.ObjectType.Properties.IDVisualFrameworkAction.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFrameworkMenuItemAction.ObjectType.Properties.IDVisualFrameworkAction.OrdinalIndex] = value; }
	}

	public ObjectId VisualFrameworkMenuItemID
	{
		get { return Data[VisualFrameworkMenuItemAction.ObjectType.Properties.IDVisualFrameworkMenuItem.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFrameworkMenuItemAction.ObjectType.Properties.IDVisualFrameworkMenuItem.OrdinalIndex] = value; }
	}

	#endregion

	#region DataBulk Overrides
	internal override ObjectDescriptor ObjectType
	{
		get { return ObjectDescriptors.VisualFrameworkMenuItemAction; }
	}

	protected override void InitializeDefaultValues()
	{

	}

	protected override void PrepareChildData(List<TypedObjectData> dataList)
	{

	}

	#endregion
}

/// <summary>
/// Collection of menu items. It is used both under a menu (parent index 1) and under another menu
/// item (parent index 2).
/// </summary>
public sealed class VisualFrameworkMenuItemBulk: BulkCollection
{
	#region Constructors
	internal VisualFrameworkMenuItemBulk(int parentIndex, Func<ObjectId> parentGetter)
		: base(parentIndex, parentGetter)
	{
	
	}
	#endregion

	#region BulkCollection Methods

	/// <summary>
	/// The index the item receives is whichever one this collection was created with. The same item
	/// type can therefore carry 1 or 2, depending on where it was added.
	/// </summary>
	public VisualFrameworkMenuItemBulkData AddData()
	{
		VisualFrameworkMenuItemBulkData result = new VisualFrameworkMenuItemBulkData(ParentIndex, ParentGetter);
		Append(result);
		return result;
	}

	#endregion
}

/// <summary>
/// One menu item that can own further menu items, so items nest to any depth. Each level's
/// collection exists only once it has been read, which keeps the structure finite.
/// </summary>
public sealed class VisualFrameworkMenuItemBulkData: BulkDataBase
{
	/// <summary>
	/// The second field has the same type as the collection that holds this item, which is what
	/// lets menu items nest.
	/// </summary>
	private VisualFrameworkMenuItemActionBulk _bulkVisualFrameworkMenuItemAction;
	private VisualFrameworkMenuItemBulk _bulkVisualFrameworkMenuItem;

	#region Constructors
	internal VisualFrameworkMenuItemBulkData(int parentIndex, Func<ObjectId> parentGetter)
		: base(10, parentIndex, parentGetter)
	{

	}
	#endregion

	#region Properties
	public ObjectId IDVisualFrameworkMenu
	{
		get { return Data[VisualFrameworkMenuItem.ObjectType.Properties.IDVisualFrameworkMenu.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFrameworkMenuItem.ObjectType.Properties.IDVisualFrameworkMenu.OrdinalIndex] = value; }
	}

	/// <summary>
	/// Holds the parent menu item's id as a plain value. It is set independently of the nesting
	/// collection's parent getter.
	/// </summary>
	public ObjectId IDParentMenuItem
	{
		get { return Data[VisualFrameworkMenuItem.ObjectType.Properties.IDParentMenuItem.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFrameworkMenuItem.ObjectType.Properties.IDParentMenuItem.OrdinalIndex] = value; }
	}

	/// <summary>
	/// The only nullable property in this document. The double? cast lets this slot be null,
	/// whereas IsSeparator and Identifier cast to non-nullable types.
	/// </summary>
	public double? ChildOrder
	{
		get { return (double?)Data[VisualFrameworkMenuItem.ObjectType.Properties.ChildOrder.OrdinalIndex]; }
		set { Data[VisualFrameworkMenuItem.ObjectType.Properties.ChildOrder.OrdinalIndex] = value; }
	}

	public bool IsSeparator
	{
		get { return (bool)Data[VisualFrameworkMenuItem.ObjectType.Properties.IsSeparator.OrdinalIndex]; }
		set { Data[VisualFrameworkMenuItem.ObjectType.Properties.IsSeparator.OrdinalIndex] = value; }
	}

	public ObjectId SharedMediaIconID
	{
		get { return Data[VisualFrameworkMenuItem.ObjectType.Properties.IDSharedMediaIcon.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFrameworkMenuItem.ObjectType.Properties.IDSharedMediaIcon.OrdinalIndex] = value; }
	}

	public ObjectId ProjectSharedStringID
	{
		get { return Data[VisualFrameworkMenuItem.ObjectType.Properties.IDProjectSharedString.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFrameworkMenuItem.ObjectType.Properties.IDProjectSharedString.OrdinalIndex] = value; }
	}

	/// <summary>
	/// A second shared-string id, kept separate from ProjectSharedStringID above.
	/// </summary>
	public ObjectId ProjectSharedStringShortCutID
	{
		get { return Data[VisualFrameworkMenuItem.ObjectType.Properties.IDProjectSharedStringShortCut.OrdinalIndex].ToObjectId(); }
		set { Data[VisualFrameworkMenuItem.ObjectType.Properties.IDProjectSharedStringShortCut.OrdinalIndex] = value; }
	}

	public int Identifier
	{
		get { return (int)Data[VisualFrameworkMenuItem.ObjectType.Properties.Identifier.OrdinalIndex]; }
		set { Data[VisualFrameworkMenuItem.ObjectType.Properties.Identifier.OrdinalIndex] = value; }
	}

	public string Description
	{
		get { return (string)Data[VisualFrameworkMenuItem.ObjectType.Properties.Description.OrdinalIndex]; }
		set { Data[VisualFrameworkMenuItem.ObjectType.Properties.Description.OrdinalIndex] = value; }
	}

	#endregion

	#region DataBulk Overrides
	internal override ObjectDescriptor ObjectType
	{
		get { return ObjectDescriptors.VisualFrameworkMenuItem; }
	}

	protected override void InitializeDefaultValues()
	{
		// Seeds slots 4 and 8 by raw number with false and 0. Both are below the 10 passed to the
		// base constructor.
		Data[4] = false;
		Data[8] = 0;
	}

	/// <summary>
	/// Prepares this item's actions first, then the collection of items nested under it, passing
	/// the same list to both.
	/// </summary>
	protected override void PrepareChildData(List<TypedObjectData> dataList)
	{
		if(_bulkVisualFrameworkMenuItemAction != null) { _bulkVisualFrameworkMenuItemAction.PrepareBulkExecution(dataList); }
		if(_bulkVisualFrameworkMenuItem != null) { _bulkVisualFrameworkMenuItem.PrepareBulkExecution(dataList); }
	}

	#endregion

	#region BulkCollection Properties

	public VisualFrameworkMenuItemActionBulk VisualFrameworkMenuItemActionBulk
	{
		get
		{
			// Both collections here use parent index 2, whereas a menu creates its item collection
			// with 1. A menu item placed under a menu and one placed under another menu item are
			// therefore built with different parent indexes.
			return _bulkVisualFrameworkMenuItemAction ??	(_bulkVisualFrameworkMenuItemAction = new VisualFrameworkMenuItemActionBulk(2, () => Id));
		}
	}

	public VisualFrameworkMenuItemBulk VisualFrameworkMenuItemBulk
	{
		get
		{
			// Cached in its own field like the others, so each menu item has at most one
			// collection of nested items.
			return _bulkVisualFrameworkMenuItem ??	(_bulkVisualFrameworkMenuItem = new VisualFrameworkMenuItemBulk(2, () => Id));
		}
	}

	#endregion
}

/// <summary>
/// Collection of preferred-role items. The root item creates it last in its property list, with
/// parent index 1.
/// </summary>
public sealed class VisualFrameworkPreferredRoleBulk: BulkCollection
{
	#region Constructors
	internal VisualFrameworkPreferredRoleBulk(int parentIndex, Func<ObjectId> parentGetter)
		: base(parentIndex, parentGetter)
	{
	
	}
	#endregion

	#region BulkCollection Methods

	/// <summary>
	/// Same pattern as the other collections: create the item with this collection's parent index
	/// and getter, append it, and return it for the caller to fill.
	/// </summary>
	public VisualFrameworkPreferredRoleBulkData AddData()
	{
		VisualFrameworkPreferredRoleBulkData result = new VisualFrameworkPreferredRoleBulkData(ParentIndex, ParentGetter);
		Append(result);
		return result;
	}

	#endregion
}


}
