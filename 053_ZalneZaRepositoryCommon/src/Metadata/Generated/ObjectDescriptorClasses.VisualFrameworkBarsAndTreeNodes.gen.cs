/*
 * Builds one metadata descriptor for each stored object kind. Each ObjectDescriptor subclass
 * passes two id strings and two names to its base, creates a nested ObjectProperties subclass
 * whose fields are registered PropertyDescriptors, and marks some of those properties as parent
 * links. Dependencies are built later, by InitializeDependencies. Each ObjectDependencyDescriptor
 * pairs a descriptor's Id with a property of another descriptor, both read through the shared
 * ObjectDescriptors entries. The base class reaches the typed Properties, Dependencies and
 * BaseDescriptor only through the three protected Get overrides. The user permission and user
 * setting descriptors point BaseDescriptor at a ProjectOrModel descriptor and widen Equals to
 * match it, while every other descriptor here points BaseDescriptor at the ObjectDescriptors entry
 * of its own type.
 */
using System;
using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Metadata.Generated {
	public static partial class ObjectDescriptorClasses{
		/// <summary>
		/// Descriptor with a single parent link, IDVisualFramework, and one dependency on the
		/// status bar item action type, which pairs back through IDVFStatusBarItem.
		/// </summary>
		public sealed class VisualFrameworkStatusBarItem : ObjectDescriptor {
			/// <summary>
			/// Properties must be assigned before RegisterParentProperty runs, because the argument
			/// is read from Properties; swapping the two lines would dereference null.
			/// PropertiesOwner is inherited from the base class.
			/// </summary>
			internal VisualFrameworkStatusBarItem()
			:base("fcaf9baf-a6ff-4486-a6b2-5c58452dec5b" , "fcaf9baf-a6ff-4486-a6b2-5c58452dec5b" , "VisualFrameworkStatusBarItem" , "VisualFrameworkStatusBarItem") {
				Properties = new VisualFrameworkStatusBarItemProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDVisualFramework);
			}
			/// <summary>
			/// Assigned once in the constructor; the private setter keeps callers from replacing
			/// the registered property set.
			/// </summary>
			public VisualFrameworkStatusBarItemProperties Properties { get; private set; }
			/// <summary>
			/// Stays null until InitializeDependencies runs, so anything that reads it during
			/// construction sees null.
			/// </summary>
			public VisualFrameworkStatusBarItemDependencies Dependencies { get; private set; }
			/// <summary>
			/// Read from the shared ObjectDescriptors entry on each access rather than returning
			/// this, so it reflects whatever that entry holds at the time of the call.
			/// </summary>
			public VisualFrameworkStatusBarItem BaseDescriptor { get { return ObjectDescriptors.VisualFrameworkStatusBarItem; } }

			/// <summary>
			/// The dependency constructor reads Properties from several ObjectDescriptors entries,
			/// including this type's own. Those entries must already exist when this method is
			/// called, which is why this step is kept out of the constructor.
			/// </summary>
			internal override void InitializeDependencies() {
				Dependencies = new VisualFrameworkStatusBarItemDependencies();
			}

			/// <summary>
			/// These three overrides give the base class its untyped ObjectDescriptor,
			/// ObjectProperties and ObjectDependencies views of the typed members declared above.
			/// </summary>
			protected override ObjectDescriptor GetBaseDescriptor() {
				return BaseDescriptor;
			}

			protected override ObjectProperties GetProperties() {
				return Properties;
			}

			/// <summary>
			/// Returns null if InitializeDependencies has not yet run.
			/// </summary>
			protected override ObjectDependencies GetDependencies() {
				return Dependencies;
			}
			/// <summary>
			/// Each field is assigned exactly once, from RegisterProperty in the constructor. The
			/// registrations follow the order of the numeric arguments, 1 through 5, and both
			/// numbers match for every property of this type.
			/// </summary>
			public sealed class VisualFrameworkStatusBarItemProperties : ObjectProperties {
				public readonly PropertyDescriptor IDVisualFramework;
				public readonly PropertyDescriptor IDStatuBarItemType;
				public readonly PropertyDescriptor ChildOrder;
				public readonly PropertyDescriptor IDProjectSharedString;
				public readonly PropertyDescriptor Name;
				internal VisualFrameworkStatusBarItemProperties(PropertyOwnerDescriptor owner) 
				: base (owner) {
					// This is the field the outer constructor passes to RegisterParentProperty.
					this.IDVisualFramework = RegisterProperty(new PropertyDescriptor("IDVisualFramework" , 1 , 1 , false , 0 , true , owner));
					this.IDStatuBarItemType = RegisterProperty(new PropertyDescriptor("IDStatuBarItemType" , 2 , 2 , false , 0 , true , owner));
					this.ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder" , 3 , 3 , true , 0 , true , owner));
					this.IDProjectSharedString = RegisterProperty(new PropertyDescriptor("IDProjectSharedString" , 4 , 4 , true , 0 , true , owner));
					// Name takes 50 as its fifth argument, the same value every Name property in
					// this file uses; the other properties of this type take 0.
					this.Name = RegisterProperty(new PropertyDescriptor("Name" , 5 , 5 , false , 50 , true , owner));
				}
			}
			/// <summary>
			/// Holds the one dependency of this type. Id is not declared among the registered
			/// fields, so it comes from the ObjectProperties base.
			/// </summary>
			public sealed class VisualFrameworkStatusBarItemDependencies : ObjectDependencies {
				public readonly ObjectDependencyDescriptor VisualFrameworkStatusBarItemAction;
				internal VisualFrameworkStatusBarItemDependencies() {
					// The arguments run: owning descriptor, its Id, the dependent descriptor, and
					// the dependent's property paired with that Id. Here that property is
					// IDVFStatusBarItem, which the action descriptor registers as its parent
					// property.
					this.VisualFrameworkStatusBarItemAction = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkStatusBarItem , ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.Id , ObjectDescriptors.VisualFrameworkStatusBarItemAction , ObjectDescriptors.VisualFrameworkStatusBarItemAction.Properties.IDVFStatusBarItem));
				}
			}
		}
		/// <summary>
		/// Link descriptor with two properties. Its parent is the status bar item, through
		/// IDVFStatusBarItem, and it declares no dependencies of its own.
		/// </summary>
		public sealed class VisualFrameworkStatusBarItemAction : ObjectDescriptor {
			internal VisualFrameworkStatusBarItemAction()
			:base("f7d42c24-cfa4-473a-8690-e2f4656fe37d" , "f7d42c24-cfa4-473a-8690-e2f4656fe37d" , "VisualFrameworkStatusBarItemAction" , "VisualFrameworkStatusBarItemAction") {
				Properties = new VisualFrameworkStatusBarItemActionProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDVFStatusBarItem);
			}
			public VisualFrameworkStatusBarItemActionProperties Properties { get; private set; }
			public VisualFrameworkStatusBarItemActionDependencies Dependencies { get; private set; }
			public VisualFrameworkStatusBarItemAction BaseDescriptor { get { return ObjectDescriptors.VisualFrameworkStatusBarItemAction; } }

			/// <summary>
			/// The dependency set is empty, but it is still created so that GetDependencies returns
			/// an object once initialization has run.
			/// </summary>
			internal override void InitializeDependencies() {
				Dependencies = new VisualFrameworkStatusBarItemActionDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {
				return BaseDescriptor;
			}

			protected override ObjectProperties GetProperties() {
				return Properties;
			}

			protected override ObjectDependencies GetDependencies() {
				return Dependencies;
			}
			/// <summary>
			/// Both properties take 0 as the fifth argument and false as the fourth, and each is
			/// numbered 1 or 2 in both positions.
			/// </summary>
			public sealed class VisualFrameworkStatusBarItemActionProperties : ObjectProperties {
				public readonly PropertyDescriptor IDVisualFrameworkAction;
				public readonly PropertyDescriptor IDVFStatusBarItem;
				internal VisualFrameworkStatusBarItemActionProperties(PropertyOwnerDescriptor owner) 
				: base (owner) {
					this.IDVisualFrameworkAction = RegisterProperty(new PropertyDescriptor("IDVisualFrameworkAction" , 1 , 1 , false , 0 , true , owner));
					this.IDVFStatusBarItem = RegisterProperty(new PropertyDescriptor("IDVFStatusBarItem" , 2 , 2 , false , 0 , true , owner));
				}
			}
			public sealed class VisualFrameworkStatusBarItemActionDependencies : ObjectDependencies {
				internal VisualFrameworkStatusBarItemActionDependencies() {}
			}
		}
		/// <summary>
		/// Registers no parent property, so unlike the item descriptors it is not tied to an owning
		/// object. Its properties are Name, Description and Enum, and its dependency set is empty.
		/// </summary>
		public sealed class VisualFrameworkStatusBarItemType : ObjectDescriptor {
			internal VisualFrameworkStatusBarItemType()
			:base("cd22ddd7-1e30-4183-8964-341885545a79" , "cd22ddd7-1e30-4183-8964-341885545a79" , "VisualFrameworkStatusBarItemType" , "VisualFrameworkStatusBarItemType") {
				// No RegisterParentProperty call follows, in contrast to the item and action
				// descriptors.
				Properties = new VisualFrameworkStatusBarItemTypeProperties(PropertiesOwner);
			}
			public VisualFrameworkStatusBarItemTypeProperties Properties { get; private set; }
			public VisualFrameworkStatusBarItemTypeDependencies Dependencies { get; private set; }
			public VisualFrameworkStatusBarItemType BaseDescriptor { get { return ObjectDescriptors.VisualFrameworkStatusBarItemType; } }

			internal override void InitializeDependencies() {
				Dependencies = new VisualFrameworkStatusBarItemTypeDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {
				return BaseDescriptor;
			}

			protected override ObjectProperties GetProperties() {
				return Properties;
			}

			protected override ObjectDependencies GetDependencies() {
				return Dependencies;
			}
			public sealed class VisualFrameworkStatusBarItemTypeProperties : ObjectProperties {
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Enum;
				internal VisualFrameworkStatusBarItemTypeProperties(PropertyOwnerDescriptor owner) 
				: base (owner) {
					this.Name = RegisterProperty(new PropertyDescriptor("Name" , 1 , 1 , false , 50 , true , owner));
					// Description takes 200 as its fifth argument and true as its fourth, unlike
					// Name and Enum, which both take false.
					this.Description = RegisterProperty(new PropertyDescriptor("Description" , 2 , 2 , true , 200 , true , owner));
					this.Enum = RegisterProperty(new PropertyDescriptor("Enum" , 3 , 3 , false , 0 , true , owner));
				}
			}
			public sealed class VisualFrameworkStatusBarItemTypeDependencies : ObjectDependencies {
				internal VisualFrameworkStatusBarItemTypeDependencies() {}
			}
		}
		/// <summary>
		/// Has two parent links: the visual framework, and a parent sub-system of this same type.
		/// Its third dependency points back at this type through IDParentSubSystem, so sub-systems
		/// can form a tree.
		/// </summary>
		public sealed class VisualFrameworkSubSystem : ObjectDescriptor {
			internal VisualFrameworkSubSystem()
			:base("47dc95fb-fe7f-418b-8383-422c017e1363" , "47dc95fb-fe7f-418b-8383-422c017e1363" , "VisualFrameworkSubSystem" , "VisualFrameworkSubSystem") {
				Properties = new VisualFrameworkSubSystemProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDVisualFramework);
				// Second parent registration. IDParentSubSystem is registered with true as its
				// fourth argument, while IDVisualFramework takes false.
				RegisterParentProperty(Properties.IDParentSubSystem);
			}
			public VisualFrameworkSubSystemProperties Properties { get; private set; }
			public VisualFrameworkSubSystemDependencies Dependencies { get; private set; }
			public VisualFrameworkSubSystem BaseDescriptor { get { return ObjectDescriptors.VisualFrameworkSubSystem; } }

			internal override void InitializeDependencies() {
				Dependencies = new VisualFrameworkSubSystemDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {
				return BaseDescriptor;
			}

			protected override ObjectProperties GetProperties() {
				return Properties;
			}

			protected override ObjectDependencies GetDependencies() {
				return Dependencies;
			}
			public sealed class VisualFrameworkSubSystemProperties : ObjectProperties {
				public readonly PropertyDescriptor IDVisualFramework;
				public readonly PropertyDescriptor AssemblyName;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Identifier;
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor IDParentSubSystem;
				internal VisualFrameworkSubSystemProperties(PropertyOwnerDescriptor owner) 
				: base (owner) {
					this.IDVisualFramework = RegisterProperty(new PropertyDescriptor("IDVisualFramework" , 1 , 1 , false , 0 , true , owner));
					// AssemblyName is the only property in this file with 255 as its fifth
					// argument.
					this.AssemblyName = RegisterProperty(new PropertyDescriptor("AssemblyName" , 2 , 2 , false , 255 , true , owner));
					this.Description = RegisterProperty(new PropertyDescriptor("Description" , 3 , 3 , true , 200 , true , owner));
					this.Identifier = RegisterProperty(new PropertyDescriptor("Identifier" , 4 , 4 , false , 0 , true , owner));
					this.Name = RegisterProperty(new PropertyDescriptor("Name" , 5 , 5 , false , 50 , true , owner));
					this.IDParentSubSystem = RegisterProperty(new PropertyDescriptor("IDParentSubSystem" , 6 , 6 , true , 0 , true , owner));
				}
			}
			/// <summary>
			/// Three dependencies, each keyed on this descriptor's Id. The field named
			/// VisualFrameworkSubSystem shares its name with the enclosing descriptor type.
			/// </summary>
			public sealed class VisualFrameworkSubSystemDependencies : ObjectDependencies {
				public readonly ObjectDependencyDescriptor VisualFrameworkAction;
				public readonly ObjectDependencyDescriptor VisualFrameworkIconSubsystemLink;
				public readonly ObjectDependencyDescriptor VisualFrameworkSubSystem;
				internal VisualFrameworkSubSystemDependencies() {
					// The first two dependencies pair this Id with a property named
					// IDVisualFrameworkSubSystem on the action and icon-link descriptors.
					this.VisualFrameworkAction = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkSubSystem , ObjectDescriptors.VisualFrameworkSubSystem.Properties.Id , ObjectDescriptors.VisualFrameworkAction , ObjectDescriptors.VisualFrameworkAction.Properties.IDVisualFrameworkSubSystem));
					this.VisualFrameworkIconSubsystemLink = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkSubSystem , ObjectDescriptors.VisualFrameworkSubSystem.Properties.Id , ObjectDescriptors.VisualFrameworkIconSubsystemLink , ObjectDescriptors.VisualFrameworkIconSubsystemLink.Properties.IDVisualFrameworkSubSystem));
					// Self-dependency: source and target are both the VisualFrameworkSubSystem
					// entry, linked from Id to IDParentSubSystem. The ObjectDescriptors qualifier
					// keeps each argument pointing at the shared entry rather than at the field of
					// the same name.
					this.VisualFrameworkSubSystem = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkSubSystem , ObjectDescriptors.VisualFrameworkSubSystem.Properties.Id , ObjectDescriptors.VisualFrameworkSubSystem , ObjectDescriptors.VisualFrameworkSubSystem.Properties.IDParentSubSystem));
				}
			}
		}
		/// <summary>
		/// Parent is the visual framework. Its one dependency is the tool bar item type, paired
		/// through IDVisualFrameworkToolBar, which is the property the item registers as its
		/// parent.
		/// </summary>
		public sealed class VisualFrameworkToolBar : ObjectDescriptor {
			internal VisualFrameworkToolBar()
			:base("810b8aea-9765-4e11-99ca-3d7f5f9c549a" , "810b8aea-9765-4e11-99ca-3d7f5f9c549a" , "VisualFrameworkToolBar" , "VisualFrameworkToolBar") {
				Properties = new VisualFrameworkToolBarProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDVisualFramework);
			}
			public VisualFrameworkToolBarProperties Properties { get; private set; }
			public VisualFrameworkToolBarDependencies Dependencies { get; private set; }
			public VisualFrameworkToolBar BaseDescriptor { get { return ObjectDescriptors.VisualFrameworkToolBar; } }

			internal override void InitializeDependencies() {
				Dependencies = new VisualFrameworkToolBarDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {
				return BaseDescriptor;
			}

			protected override ObjectProperties GetProperties() {
				return Properties;
			}

			protected override ObjectDependencies GetDependencies() {
				return Dependencies;
			}
			public sealed class VisualFrameworkToolBarProperties : ObjectProperties {
				public readonly PropertyDescriptor IDVisualFramework;
				public readonly PropertyDescriptor IDSharedMediaIcon;
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor IDProjectSharedString;
				public readonly PropertyDescriptor ChildOrder;
				internal VisualFrameworkToolBarProperties(PropertyOwnerDescriptor owner) 
				: base (owner) {
					// Of this type's properties, only IDVisualFramework and Name take false as
					// their fourth argument.
					this.IDVisualFramework = RegisterProperty(new PropertyDescriptor("IDVisualFramework" , 1 , 1 , false , 0 , true , owner));
					this.IDSharedMediaIcon = RegisterProperty(new PropertyDescriptor("IDSharedMediaIcon" , 2 , 2 , true , 0 , true , owner));
					this.Name = RegisterProperty(new PropertyDescriptor("Name" , 3 , 3 , false , 50 , true , owner));
					this.IDProjectSharedString = RegisterProperty(new PropertyDescriptor("IDProjectSharedString" , 4 , 4 , true , 0 , true , owner));
					this.ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder" , 5 , 5 , true , 0 , true , owner));
				}
			}
			public sealed class VisualFrameworkToolBarDependencies : ObjectDependencies {
				public readonly ObjectDependencyDescriptor VisualFrameworkToolBarItem;
				internal VisualFrameworkToolBarDependencies() {
					// Same four-argument shape as the status bar item dependency: the owner and
					// its Id, then the item descriptor and its IDVisualFrameworkToolBar property.
					this.VisualFrameworkToolBarItem = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkToolBar , ObjectDescriptors.VisualFrameworkToolBar.Properties.Id , ObjectDescriptors.VisualFrameworkToolBarItem , ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IDVisualFrameworkToolBar));
				}
			}
		}
		/// <summary>
		/// Child of a tool bar through IDVisualFrameworkToolBar, with no dependencies of its own.
		/// Next to its type it carries IsSeparator and properties named IDVisualFrameworkMenuItem
		/// and IDSharedMediaIcon.
		/// </summary>
		public sealed class VisualFrameworkToolBarItem : ObjectDescriptor {
			internal VisualFrameworkToolBarItem()
			:base("6005e021-689e-496d-ad73-70b9a7574ea0" , "6005e021-689e-496d-ad73-70b9a7574ea0" , "VisualFrameworkToolBarItem" , "VisualFrameworkToolBarItem") {
				Properties = new VisualFrameworkToolBarItemProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDVisualFrameworkToolBar);
			}
			public VisualFrameworkToolBarItemProperties Properties { get; private set; }
			public VisualFrameworkToolBarItemDependencies Dependencies { get; private set; }
			public VisualFrameworkToolBarItem BaseDescriptor { get { return ObjectDescriptors.VisualFrameworkToolBarItem; } }

			internal override void InitializeDependencies() {
				Dependencies = new VisualFrameworkToolBarItemDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {
				return BaseDescriptor;
			}

			protected override ObjectProperties GetProperties() {
				return Properties;
			}

			protected override ObjectDependencies GetDependencies() {
				return Dependencies;
			}
			public sealed class VisualFrameworkToolBarItemProperties : ObjectProperties {
				public readonly PropertyDescriptor IDVisualFrameworkToolBar;
				public readonly PropertyDescriptor IDToolBarItemType;
				public readonly PropertyDescriptor IsSeparator;
				public readonly PropertyDescriptor ChildOrder;
				public readonly PropertyDescriptor IDVisualFrameworkMenuItem;
				public readonly PropertyDescriptor IDSharedMediaIcon;
				internal VisualFrameworkToolBarItemProperties(PropertyOwnerDescriptor owner) 
				: base (owner) {
					this.IDVisualFrameworkToolBar = RegisterProperty(new PropertyDescriptor("IDVisualFrameworkToolBar" , 1 , 1 , false , 0 , true , owner));
					this.IDToolBarItemType = RegisterProperty(new PropertyDescriptor("IDToolBarItemType" , 2 , 2 , false , 0 , true , owner));
					// IsSeparator takes false as its fourth argument, like the tool bar link and
					// the type link, while the last three properties take true.
					this.IsSeparator = RegisterProperty(new PropertyDescriptor("IsSeparator" , 3 , 3 , false , 0 , true , owner));
					this.ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder" , 4 , 4 , true , 0 , true , owner));
					this.IDVisualFrameworkMenuItem = RegisterProperty(new PropertyDescriptor("IDVisualFrameworkMenuItem" , 5 , 5 , true , 0 , true , owner));
					// IDSharedMediaIcon is numbered 6 here, but 2 on the tool bar, so the same
					// property name does not share a position across types.
					this.IDSharedMediaIcon = RegisterProperty(new PropertyDescriptor("IDSharedMediaIcon" , 6 , 6 , true , 0 , true , owner));
				}
			}
			public sealed class VisualFrameworkToolBarItemDependencies : ObjectDependencies {
				internal VisualFrameworkToolBarItemDependencies() {}
			}
		}
		/// <summary>
		/// Same shape as the status bar item type: Name, Description and Enum with matching
		/// arguments, no parent property and an empty dependency set.
		/// </summary>
		public sealed class VisualFrameworkToolBarItemType : ObjectDescriptor {
			internal VisualFrameworkToolBarItemType()
			:base("35ae1cff-55a3-4ede-8b5a-be48699579de" , "35ae1cff-55a3-4ede-8b5a-be48699579de" , "VisualFrameworkToolBarItemType" , "VisualFrameworkToolBarItemType") {
				Properties = new VisualFrameworkToolBarItemTypeProperties(PropertiesOwner);
			}
			public VisualFrameworkToolBarItemTypeProperties Properties { get; private set; }
			public VisualFrameworkToolBarItemTypeDependencies Dependencies { get; private set; }
			public VisualFrameworkToolBarItemType BaseDescriptor { get { return ObjectDescriptors.VisualFrameworkToolBarItemType; } }

			internal override void InitializeDependencies() {
				Dependencies = new VisualFrameworkToolBarItemTypeDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {
				return BaseDescriptor;
			}

			protected override ObjectProperties GetProperties() {
				return Properties;
			}

			protected override ObjectDependencies GetDependencies() {
				return Dependencies;
			}
			public sealed class VisualFrameworkToolBarItemTypeProperties : ObjectProperties {
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Enum;
				internal VisualFrameworkToolBarItemTypeProperties(PropertyOwnerDescriptor owner) 
				: base (owner) {
					this.Name = RegisterProperty(new PropertyDescriptor("Name" , 1 , 1 , false , 50 , true , owner));
					this.Description = RegisterProperty(new PropertyDescriptor("Description" , 2 , 2 , true , 200 , true , owner));
					this.Enum = RegisterProperty(new PropertyDescriptor("Enum" , 3 , 3 , false , 0 , true , owner));
				}
			}
			public sealed class VisualFrameworkToolBarItemTypeDependencies : ObjectDependencies {
				internal VisualFrameworkToolBarItemTypeDependencies() {}
			}
		}
		/// <summary>
		/// Has two parent links, the visual framework and a parent tree node, and is the only
		/// descriptor in this file that overrides HasLazyLoadingProperties.
		/// </summary>
		public sealed class VisualFrameworkTreeNode : ObjectDescriptor {
			internal VisualFrameworkTreeNode()
			:base("a0d98b1a-a50a-4819-8cd0-27234f9acd3c" , "a0d98b1a-a50a-4819-8cd0-27234f9acd3c" , "VisualFrameworkTreeNode" , "VisualFrameworkTreeNode") {
				Properties = new VisualFrameworkTreeNodeProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDVisualFramework);
				// Second parent link to the same type, paired by the self-dependency that the
				// dependency class registers on IDParentTreeNode.
				RegisterParentProperty(Properties.IDParentTreeNode);
			}
			public VisualFrameworkTreeNodeProperties Properties { get; private set; }
			public VisualFrameworkTreeNodeDependencies Dependencies { get; private set; }
			public VisualFrameworkTreeNode BaseDescriptor { get { return ObjectDescriptors.VisualFrameworkTreeNode; } }

			/// <summary>
			/// Returns true unconditionally; every other descriptor here leaves the base class
			/// value in place.
			/// </summary>
			public override bool HasLazyLoadingProperties { get { return true; } }

			internal override void InitializeDependencies() {
				Dependencies = new VisualFrameworkTreeNodeDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {
				return BaseDescriptor;
			}

			protected override ObjectProperties GetProperties() {
				return Properties;
			}

			protected override ObjectDependencies GetDependencies() {
				return Dependencies;
			}
			/// <summary>
			/// Nine registered properties. All but the last use the same number in both numeric
			/// positions.
			/// </summary>
			public sealed class VisualFrameworkTreeNodeProperties : ObjectProperties {
				public readonly PropertyDescriptor IDVisualFramework;
				public readonly PropertyDescriptor ChildOrder;
				public readonly PropertyDescriptor IDParentTreeNode;
				public readonly PropertyDescriptor IDSharedMediaIconExpanded;
				public readonly PropertyDescriptor IDSharedMediaIconCollapsed;
				public readonly PropertyDescriptor IDProjectSharedString;
				public readonly PropertyDescriptor IDVisualFrameworkMenu;
				public readonly PropertyDescriptor Identifier;
				public readonly PropertyDescriptor Query;
				internal VisualFrameworkTreeNodeProperties(PropertyOwnerDescriptor owner) 
				: base (owner) {
					this.IDVisualFramework = RegisterProperty(new PropertyDescriptor("IDVisualFramework" , 1 , 1 , false , 0 , true , owner));
					this.ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder" , 2 , 2 , true , 0 , true , owner));
					this.IDParentTreeNode = RegisterProperty(new PropertyDescriptor("IDParentTreeNode" , 3 , 3 , true , 0 , true , owner));
					this.IDSharedMediaIconExpanded = RegisterProperty(new PropertyDescriptor("IDSharedMediaIconExpanded" , 4 , 4 , true , 0 , true , owner));
					this.IDSharedMediaIconCollapsed = RegisterProperty(new PropertyDescriptor("IDSharedMediaIconCollapsed" , 5 , 5 , true , 0 , true , owner));
					this.IDProjectSharedString = RegisterProperty(new PropertyDescriptor("IDProjectSharedString" , 6 , 6 , true , 0 , true , owner));
					this.IDVisualFrameworkMenu = RegisterProperty(new PropertyDescriptor("IDVisualFrameworkMenu" , 7 , 7 , true , 0 , true , owner));
					// Apart from IDVisualFramework, Identifier is the only property of this type
					// that takes false as its fourth argument.
					this.Identifier = RegisterProperty(new PropertyDescriptor("Identifier" , 8 , 8 , false , 0 , true , owner));
					// Query is the one registration in this file whose first two numbers differ,
					// 17 and 9. The second number continues the 1 to 8 run before it, so for this
					// type the two sequences can't be treated as equal. Query also takes 2000 as
					// its fifth argument.
					this.Query = RegisterProperty(new PropertyDescriptor("Query" , 17 , 9 , true , 2000 , true , owner));
				}
			}
			public sealed class VisualFrameworkTreeNodeDependencies : ObjectDependencies {
				public readonly ObjectDependencyDescriptor VisualFrameworkTreeNodeAction;
				public readonly ObjectDependencyDescriptor VisualFrameworkTreeNode;
				internal VisualFrameworkTreeNodeDependencies() {
					// Pairs this Id with IDVisualFrameworkTreeNode on the action descriptor, which
					// that descriptor registers as its parent.
					this.VisualFrameworkTreeNodeAction = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkTreeNode , ObjectDescriptors.VisualFrameworkTreeNode.Properties.Id , ObjectDescriptors.VisualFrameworkTreeNodeAction , ObjectDescriptors.VisualFrameworkTreeNodeAction.Properties.IDVisualFrameworkTreeNode));
					// Self-dependency from Id to IDParentTreeNode, the same pattern the sub-system
					// descriptor uses for nesting.
					this.VisualFrameworkTreeNode = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkTreeNode , ObjectDescriptors.VisualFrameworkTreeNode.Properties.Id , ObjectDescriptors.VisualFrameworkTreeNode , ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDParentTreeNode));
				}
			}
		}
		/// <summary>
		/// Link descriptor whose parent is a tree node, through IDVisualFrameworkTreeNode. Its
		/// dependency set is empty.
		/// </summary>
		public sealed class VisualFrameworkTreeNodeAction : ObjectDescriptor {
			internal VisualFrameworkTreeNodeAction()
			:base("ad13e0f1-7847-4c88-a109-cbe2d6d0adf3" , "ad13e0f1-7847-4c88-a109-cbe2d6d0adf3" , "VisualFrameworkTreeNodeAction" , "VisualFrameworkTreeNodeAction") {
				Properties = new VisualFrameworkTreeNodeActionProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDVisualFrameworkTreeNode);
			}
			public VisualFrameworkTreeNodeActionProperties Properties { get; private set; }
			public VisualFrameworkTreeNodeActionDependencies Dependencies { get; private set; }
			public VisualFrameworkTreeNodeAction BaseDescriptor { get { return ObjectDescriptors.VisualFrameworkTreeNodeAction; } }

			internal override void InitializeDependencies() {
				Dependencies = new VisualFrameworkTreeNodeActionDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {
				return BaseDescriptor;
			}

			protected override ObjectProperties GetProperties() {
				return Properties;
			}

			protected override ObjectDependencies GetDependencies() {
				return Dependencies;
			}
			public sealed class VisualFrameworkTreeNodeActionProperties : ObjectProperties {
				public readonly PropertyDescriptor IDVisualFrameworkAction;
				public readonly PropertyDescriptor IDVisualFrameworkTreeNode;
				internal VisualFrameworkTreeNodeActionProperties(PropertyOwnerDescriptor owner) 
				: base (owner) {
					this.IDVisualFrameworkAction = RegisterProperty(new PropertyDescriptor("IDVisualFrameworkAction" , 1 , 1 , false , 0 , true , owner));
					this.IDVisualFrameworkTreeNode = RegisterProperty(new PropertyDescriptor("IDVisualFrameworkTreeNode" , 2 , 2 , false , 0 , true , owner));
				}
			}
			public sealed class VisualFrameworkTreeNodeActionDependencies : ObjectDependencies {
				internal VisualFrameworkTreeNodeActionDependencies() {}
			}
		}
		/// <summary>
		/// Descriptor tied to ProjectOrModelUserPermission. It passes two distinct id strings and
		/// two names to the base, returns that other descriptor as BaseDescriptor, and widens
		/// Equals to match that descriptor's Id.
		/// </summary>
		public sealed class VisualFrameworkUserPermission : ObjectDescriptor {
			internal VisualFrameworkUserPermission()
			:base("48ffca6c-5cde-5282-a33a-7105b0e97378" , "a0501b9f-0cc7-421d-b9a9-3abf99f47f5a" , "VisualFrameworkUserPermission" , "ProjectOrModelUserPermission") {
				Properties = new VisualFrameworkUserPermissionProperties(PropertiesOwner);
				// The only parent link is IDProjectOrModel.
				RegisterParentProperty(Properties.IDProjectOrModel);
			}
			public VisualFrameworkUserPermissionProperties Properties { get; private set; }
			public VisualFrameworkUserPermissionDependencies Dependencies { get; private set; }
			/// <summary>
			/// Typed as ProjectOrModelUserPermission rather than this class, so GetBaseDescriptor
			/// hands the base class a different descriptor from this one.
			/// </summary>
			public ProjectOrModelUserPermission BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelUserPermission; } }

			/// <summary>
			/// Returns true when other carries the same Id as the ProjectOrModelUserPermission
			/// entry, and otherwise falls back to base equality. Passing
			/// ObjectDescriptors.ProjectOrModelUserPermission itself takes the first branch,
			/// because its Id equals itself. A null other skips the Id check and is left to
			/// base.Equals.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other) {
				// ReferenceEquals tests for null by reference, regardless of any == operator
				// defined on ObjectDescriptor.
				if(!object.ReferenceEquals(other , null) && BaseDescriptor.Id.Equals(other.Id)) return true;
				return base.Equals(other);
			}
			internal override void InitializeDependencies() {
				Dependencies = new VisualFrameworkUserPermissionDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {
				return BaseDescriptor;
			}

			protected override ObjectProperties GetProperties() {
				return Properties;
			}

			protected override ObjectDependencies GetDependencies() {
				return Dependencies;
			}
			public sealed class VisualFrameworkUserPermissionProperties : ObjectProperties {
				public readonly PropertyDescriptor IDPermission;
				public readonly PropertyDescriptor IDAuthorizationObject;
				public readonly PropertyDescriptor IDProjectOrModel;
				internal VisualFrameworkUserPermissionProperties(PropertyOwnerDescriptor owner) 
				: base (owner) {
					// All three properties take false as their fourth argument and 0 as their
					// fifth.
					this.IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission" , 1 , 1 , false , 0 , true , owner));
					this.IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject" , 2 , 2 , false , 0 , true , owner));
					this.IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel" , 3 , 3 , false , 0 , true , owner));
				}
			}
			public sealed class VisualFrameworkUserPermissionDependencies : ObjectDependencies {
				internal VisualFrameworkUserPermissionDependencies() {}
			}
		}
		public sealed partial class VisualFrameworkUserSetting : ObjectDescriptor {
			/// <summary>
			/// Same pattern as the permission descriptor: distinct id strings, the second name
			/// matching ProjectOrModelUserSetting, and IDProjectOrModel as the only parent link.
			/// </summary>
			internal VisualFrameworkUserSetting()
			:base("efdd1ef0-c9b2-5124-b733-2670006bff13" , "3e2aba6c-6ea6-4539-8145-0a63b96523a2" , "VisualFrameworkUserSetting" , "ProjectOrModelUserSetting") {
				Properties = new VisualFrameworkUserSettingProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDProjectOrModel);
			}
			public VisualFrameworkUserSettingProperties Properties { get; private set; }
			public VisualFrameworkUserSettingDependencies Dependencies { get; private set; }
			/// <summary>
			/// Returns the ProjectOrModelUserSetting entry, which Equals below compares against by
			/// Id.
			/// </summary>
			public ProjectOrModelUserSetting BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelUserSetting; } }

			/// <summary>
			/// As with the permission descriptor, an other whose Id matches the
			/// ProjectOrModelUserSetting entry counts as equal before base equality is consulted.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other) {
				if(!object.ReferenceEquals(other , null) && BaseDescriptor.Id.Equals(other.Id)) return true;
				return base.Equals(other);
			}
			internal override void InitializeDependencies() {
				Dependencies = new VisualFrameworkUserSettingDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {
				return BaseDescriptor;
			}

			protected override ObjectProperties GetProperties() {
				return Properties;
			}

			protected override ObjectDependencies GetDependencies() {
				return Dependencies;
			}
			public sealed class VisualFrameworkUserSettingProperties : ObjectProperties {
				public readonly PropertyDescriptor IDProjectOrModel;
				public readonly PropertyDescriptor IDAuthorizationObject;
				public readonly PropertyDescriptor IDSetting;
				public readonly PropertyDescriptor Value;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
				internal VisualFrameworkUserSettingProperties(PropertyOwnerDescriptor owner) 
				: base (owner) {
					this.IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel" , 1 , 1 , false , 0 , true , owner));
					// Here IDAuthorizationObject takes true as its fourth argument, whereas the
					// permission descriptor registers it with false.
					this.IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject" , 2 , 2 , true , 0 , true , owner));
					this.IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting" , 3 , 3 , false , 0 , true , owner));
					// Value takes 2000 as its fifth argument, the same as Query on the tree node.
					this.Value = RegisterProperty(new PropertyDescriptor("Value" , 4 , 4 , true , 2000 , true , owner));
					this.IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent" , 5 , 5 , true , 0 , true , owner));
					// ProjectContentState and IsProjectContentProtected both take false as their
					// fourth argument and 0 as their fifth.
					this.ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState" , 6 , 6 , false , 0 , true , owner));
					this.IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected" , 7 , 7 , false , 0 , true , owner));
				}
			}
			/// <summary>
			/// Empty dependency set, still created by InitializeDependencies so that
			/// GetDependencies returns an object afterwards.
			/// </summary>
			public sealed class VisualFrameworkUserSettingDependencies : ObjectDependencies {
				internal VisualFrameworkUserSettingDependencies() {}
			}
		}
	}
}
