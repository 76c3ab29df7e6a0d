using System;
using ZalneZa.Repository.Common;
using ZalneZa.Common;

using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
/// <summary>
	/// Holds definitions for all object, sub-object and property descriptors in the repository ZalneZa.Repository.Common.
	///
	/// This is a guarded file, containing definitions that must be kept in synch with the database. Do not modify.
	/// </summary>
	public static partial class ObjectDescriptorClasses
	{
				
				public sealed class VisualFrameworkMenu : ObjectDescriptor
				{
					internal VisualFrameworkMenu () : base ("f3665e38-90ad-4dda-9868-d74f80086684", "f3665e38-90ad-4dda-9868-d74f80086684", "VisualFrameworkMenu", "VisualFrameworkMenu")
					{
						Properties = new VisualFrameworkMenuProperties (PropertiesOwner);
						RegisterParentProperty (Properties.IDVisualFramework);
					}
					
					#region Properties

					public new VisualFrameworkMenuProperties Properties { get; private set; }

					public sealed class VisualFrameworkMenuProperties : ObjectProperties
					{
						public readonly PropertyDescriptor IDVisualFramework;
						public readonly PropertyDescriptor Identifier;
						public readonly PropertyDescriptor Description;
						public readonly PropertyDescriptor Name;

						internal VisualFrameworkMenuProperties(PropertyOwnerDescriptor owner) : base(owner)
						{
							IDVisualFramework = RegisterProperty (new PropertyDescriptor ("IDVisualFramework", 1, 1, false, 0, true, owner));
							Identifier = RegisterProperty (new PropertyDescriptor ("Identifier", 2, 2, false, 0, true, owner));
							Description = RegisterProperty (new PropertyDescriptor ("Description", 3, 3, true, 200, true, owner));
							Name = RegisterProperty (new PropertyDescriptor ("Name", 4, 4, false, 50, true, owner));
						}
					}
					#endregion properties
					
					#region Dependencies

					public new VisualFrameworkMenuDependencies Dependencies { get; private set; }

					public sealed class VisualFrameworkMenuDependencies : ObjectDependencies
					{
						public readonly ObjectDependencyDescriptor VisualFrameworkMenuAction;
						public readonly ObjectDependencyDescriptor VisualFrameworkMenuItem;

						internal VisualFrameworkMenuDependencies()
						{
							this.VisualFrameworkMenuAction = RegisterDependency (new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkMenu, ObjectDescriptors.VisualFrameworkMenu.Properties.Id, ObjectDescriptors.VisualFrameworkMenuAction, ObjectDescriptors.VisualFrameworkMenuAction.Properties.IDVisualFrameworkMenu));
							this.VisualFrameworkMenuItem = RegisterDependency (new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkMenu, ObjectDescriptors.VisualFrameworkMenu.Properties.Id, ObjectDescriptors.VisualFrameworkMenuItem, ObjectDescriptors.VisualFrameworkMenuItem.Properties.IDVisualFrameworkMenu));
						}
					}
					#endregion dependencies

					public new VisualFrameworkMenu BaseDescriptor
					{
							get { return ObjectDescriptors.VisualFrameworkMenu; }
					}
					
					internal override void InitializeDependencies ()
					{
						Dependencies = new VisualFrameworkMenuDependencies ();
					}
				
					protected override ObjectDescriptor GetBaseDescriptor ()
					{
						return BaseDescriptor;
					}
					
					protected override ObjectProperties GetProperties()
					{
						return Properties;
					}
					
					protected override ObjectDependencies GetDependencies()
					{
						return Dependencies;
					}
				
				}

				public sealed class VisualFrameworkMenuAction : ObjectDescriptor
				{
					internal VisualFrameworkMenuAction () : base ("4048d2cb-b8eb-4dfa-9851-f3955dff93bb", "4048d2cb-b8eb-4dfa-9851-f3955dff93bb", "VisualFrameworkMenuAction", "VisualFrameworkMenuAction")
					{
						Properties = new VisualFrameworkMenuActionProperties (PropertiesOwner);
						RegisterParentProperty (Properties.IDVisualFrameworkMenu);
					}
					
					#region Properties

					public new VisualFrameworkMenuActionProperties Properties { get; private set; }

					public sealed class VisualFrameworkMenuActionProperties : ObjectProperties
					{
						public readonly PropertyDescriptor IDVisualFrameworkAction;
						public readonly PropertyDescriptor IDVisualFrameworkMenu;

						internal VisualFrameworkMenuActionProperties(PropertyOwnerDescriptor owner) : base(owner)
						{
							IDVisualFrameworkAction = RegisterProperty (new PropertyDescriptor ("IDVisualFrameworkAction", 1, 1, false, 0, true, owner));
							IDVisualFrameworkMenu = RegisterProperty (new PropertyDescriptor ("IDVisualFrameworkMenu", 2, 2, false, 0, true, owner));
						}
					}
					#endregion properties
					
					#region Dependencies

					public new VisualFrameworkMenuActionDependencies Dependencies { get; private set; }

					public sealed class VisualFrameworkMenuActionDependencies : ObjectDependencies
					{


						internal VisualFrameworkMenuActionDependencies()
						{
						}
					}
					#endregion dependencies

					public new VisualFrameworkMenuAction BaseDescriptor
					{
							get { return ObjectDescriptors.VisualFrameworkMenuAction; }
					}
					
					internal override void InitializeDependencies ()
					{
						Dependencies = new VisualFrameworkMenuActionDependencies ();
					}
				
					protected override ObjectDescriptor GetBaseDescriptor ()
					{
						return BaseDescriptor;
					}
					
					protected override ObjectProperties GetProperties()
					{
						return Properties;
					}
					
					protected override ObjectDependencies GetDependencies()
					{
						return Dependencies;
					}
				
				}

				public sealed class VisualFrameworkMenuItem : ObjectDescriptor
				{
					internal VisualFrameworkMenuItem () : base ("a217dfea-a986-4f42-adb7-0505ba1b140c", "a217dfea-a986-4f42-adb7-0505ba1b140c", "VisualFrameworkMenuItem", "VisualFrameworkMenuItem")
					{
						Properties = new VisualFrameworkMenuItemProperties (PropertiesOwner);
						RegisterParentProperty (Properties.IDVisualFrameworkMenu);
						RegisterParentProperty (Properties.IDParentMenuItem);
					}
					
					#region Properties

					public new VisualFrameworkMenuItemProperties Properties { get; private set; }

					public sealed class VisualFrameworkMenuItemProperties : ObjectProperties
					{
						public readonly PropertyDescriptor IDVisualFrameworkMenu;
						public readonly PropertyDescriptor IDParentMenuItem;
						public readonly PropertyDescriptor ChildOrder;
						public readonly PropertyDescriptor IsSeparator;
						public readonly PropertyDescriptor IDSharedMediaIcon;
						public readonly PropertyDescriptor IDProjectSharedString;
						public readonly PropertyDescriptor IDProjectSharedStringShortCut;
						public readonly PropertyDescriptor Identifier;
						public readonly PropertyDescriptor Description;

						internal VisualFrameworkMenuItemProperties(PropertyOwnerDescriptor owner) : base(owner)
						{
							IDVisualFrameworkMenu = RegisterProperty (new PropertyDescriptor ("IDVisualFrameworkMenu", 1, 1, true, 0, true, owner));
							IDParentMenuItem = RegisterProperty (new PropertyDescriptor ("IDParentMenuItem", 2, 2, true, 0, true, owner));
							ChildOrder = RegisterProperty (new PropertyDescriptor ("ChildOrder", 3, 3, true, 0, true, owner));
							IsSeparator = RegisterProperty (new PropertyDescriptor ("IsSeparator", 4, 4, false, 0, true, owner));
							IDSharedMediaIcon = RegisterProperty (new PropertyDescriptor ("IDSharedMediaIcon", 5, 5, true, 0, true, owner));
							IDProjectSharedString = RegisterProperty (new PropertyDescriptor ("IDProjectSharedString", 6, 6, true, 0, true, owner));
							IDProjectSharedStringShortCut = RegisterProperty (new PropertyDescriptor ("IDProjectSharedStringShortCut", 7, 7, true, 0, true, owner));
							Identifier = RegisterProperty (new PropertyDescriptor ("Identifier", 8, 8, false, 0, true, owner));
							Description = RegisterProperty (new PropertyDescriptor ("Description", 9, 9, true, 200, true, owner));
						}
					}
					#endregion properties
					
					#region Dependencies

					public new VisualFrameworkMenuItemDependencies Dependencies { get; private set; }

					public sealed class VisualFrameworkMenuItemDependencies : ObjectDependencies
					{
						public readonly ObjectDependencyDescriptor VisualFrameworkMenuItemAction;
						public readonly ObjectDependencyDescriptor VisualFrameworkMenuItem;

						internal VisualFrameworkMenuItemDependencies()
						{
							this.VisualFrameworkMenuItemAction = RegisterDependency (new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkMenuItem, ObjectDescriptors.VisualFrameworkMenuItem.Properties.Id, ObjectDescriptors.VisualFrameworkMenuItemAction, ObjectDescriptors.VisualFrameworkMenuItemAction.Properties.IDVisualFrameworkMenuItem));
							this.VisualFrameworkMenuItem = RegisterDependency (new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkMenuItem, ObjectDescriptors.VisualFrameworkMenuItem.Properties.Id, ObjectDescriptors.VisualFrameworkMenuItem, ObjectDescriptors.VisualFrameworkMenuItem.Properties.IDParentMenuItem));
						}
					}
					#endregion dependencies

					public new VisualFrameworkMenuItem BaseDescriptor
					{
							get { return ObjectDescriptors.VisualFrameworkMenuItem; }
					}
					
					internal override void InitializeDependencies ()
					{
						Dependencies = new VisualFrameworkMenuItemDependencies ();
					}
				
					protected override ObjectDescriptor GetBaseDescriptor ()
					{
						return BaseDescriptor;
					}
					
					protected override ObjectProperties GetProperties()
					{
						return Properties;
					}
					
					protected override ObjectDependencies GetDependencies()
					{
						return Dependencies;
					}
				
				}

				public sealed class VisualFrameworkMenuItemAction : ObjectDescriptor
				{
					internal VisualFrameworkMenuItemAction () : base ("f6900bc7-62e3-4055-9163-fae15878d19f", "f6900bc7-62e3-4055-9163-fae15878d19f", "VisualFrameworkMenuItemAction", "VisualFrameworkMenuItemAction")
					{
						Properties = new VisualFrameworkMenuItemActionProperties (PropertiesOwner);
						RegisterParentProperty (Properties.IDVisualFrameworkMenuItem);
					}
					
					#region Properties

					public new VisualFrameworkMenuItemActionProperties Properties { get; private set; }

					public sealed class VisualFrameworkMenuItemActionProperties : ObjectProperties
					{
						public readonly PropertyDescriptor IDVisualFrameworkAction;
						public readonly PropertyDescriptor IDVisualFrameworkMenuItem;

						internal VisualFrameworkMenuItemActionProperties(PropertyOwnerDescriptor owner) : base(owner)
						{
							IDVisualFrameworkAction = RegisterProperty (new PropertyDescriptor ("IDVisualFrameworkAction", 1, 1, false, 0, true, owner));
							IDVisualFrameworkMenuItem = RegisterProperty (new PropertyDescriptor ("IDVisualFrameworkMenuItem", 2, 2, false, 0, true, owner));
						}
					}
					#endregion properties
					
					#region Dependencies

					public new VisualFrameworkMenuItemActionDependencies Dependencies { get; private set; }

					public sealed class VisualFrameworkMenuItemActionDependencies : ObjectDependencies
					{


						internal VisualFrameworkMenuItemActionDependencies()
						{
						}
					}
					#endregion dependencies

					public new VisualFrameworkMenuItemAction BaseDescriptor
					{
							get { return ObjectDescriptors.VisualFrameworkMenuItemAction; }
					}
					
					internal override void InitializeDependencies ()
					{
						Dependencies = new VisualFrameworkMenuItemActionDependencies ();
					}
				
					protected override ObjectDescriptor GetBaseDescriptor ()
					{
						return BaseDescriptor;
					}
					
					protected override ObjectProperties GetProperties()
					{
						return Properties;
					}
					
					protected override ObjectDependencies GetDependencies()
					{
						return Dependencies;
					}
				
				}

				public sealed class VisualFrameworkPreferredRole : ObjectDescriptor
				{
					internal VisualFrameworkPreferredRole () : base ("5fea3aae-a93b-5a82-b71d-141967182d7d", "de2ac5c8-8454-4436-839e-62c8541a12c7", "VisualFrameworkPreferredRole", "PreferredModelRoleAuthorizationObject")
					{
						Properties = new VisualFrameworkPreferredRoleProperties (PropertiesOwner);
						RegisterParentProperty (Properties.IDProjectOrModel);
					}
					
					#region Properties

					public new VisualFrameworkPreferredRoleProperties Properties { get; private set; }

					public sealed class VisualFrameworkPreferredRoleProperties : ObjectProperties
					{
						public readonly PropertyDescriptor IDProjectOrModel;
						public readonly PropertyDescriptor IDAuthorizationObject;
						public readonly PropertyDescriptor IDRole;

						internal VisualFrameworkPreferredRoleProperties(PropertyOwnerDescriptor owner) : base(owner)
						{
							IDProjectOrModel = RegisterProperty (new PropertyDescriptor ("IDProjectOrModel", 1, 1, false, 0, true, owner));
							IDAuthorizationObject = RegisterProperty (new PropertyDescriptor ("IDAuthorizationObject", 2, 2, false, 0, true, owner));
							IDRole = RegisterProperty (new PropertyDescriptor ("IDRole", 3, 3, false, 0, true, owner));
						}
					}
					#endregion properties
					
					#region Dependencies

					public new VisualFrameworkPreferredRoleDependencies Dependencies { get; private set; }

					public sealed class VisualFrameworkPreferredRoleDependencies : ObjectDependencies
					{


						internal VisualFrameworkPreferredRoleDependencies()
						{
						}
					}
					#endregion dependencies

					public new PreferredModelRoleAuthorizationObject BaseDescriptor
					{
							get { return ObjectDescriptors.PreferredModelRoleAuthorizationObject; }
					}
					
					protected override bool Equals(ObjectDescriptor other)
					{
						// Compare ignoring type (this is not our Id)
						if (!Object.ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
						{
							return true;
						}
					
						// Not equal otherwise
						return base.Equals(other);
					}
					
					internal override void InitializeDependencies ()
					{
						Dependencies = new VisualFrameworkPreferredRoleDependencies ();
					}
				
					protected override ObjectDescriptor GetBaseDescriptor ()
					{
						return BaseDescriptor;
					}
					
					protected override ObjectProperties GetProperties()
					{
						return Properties;
					}
					
					protected override ObjectDependencies GetDependencies()
					{
						return Dependencies;
					}
				
				}

				public sealed class VisualFrameworkRegisterredRolePermission : ObjectDescriptor
				{
					internal VisualFrameworkRegisterredRolePermission () : base ("ef6c6900-b53e-50c8-97d3-504f657e219b", "dc2017c5-563a-4f42-85a9-b5d06e0008c0", "VisualFrameworkRegisterredRolePermission", "RegisterredModelRolePermission")
					{
						Properties = new VisualFrameworkRegisterredRolePermissionProperties (PropertiesOwner);
						RegisterParentProperty (Properties.IDRolePerm);
					}
					
					#region Properties

					public new VisualFrameworkRegisterredRolePermissionProperties Properties { get; private set; }

					public sealed class VisualFrameworkRegisterredRolePermissionProperties : ObjectProperties
					{
						public readonly PropertyDescriptor IDRolePerm;
						public readonly PropertyDescriptor IDRegisterredApplication;

						internal VisualFrameworkRegisterredRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
						{
							IDRolePerm = RegisterProperty (new PropertyDescriptor ("IDRolePerm", 1, 1, false, 0, true, owner));
							IDRegisterredApplication = RegisterProperty (new PropertyDescriptor ("IDRegisterredApplication", 2, 2, false, 0, true, owner));
						}
					}
					#endregion properties
					
					#region Dependencies

					public new VisualFrameworkRegisterredRolePermissionDependencies Dependencies { get; private set; }

					public sealed class VisualFrameworkRegisterredRolePermissionDependencies : ObjectDependencies
					{


						internal VisualFrameworkRegisterredRolePermissionDependencies()
						{
						}
					}
					#endregion dependencies

					public new RegisterredModelRolePermission BaseDescriptor
					{
							get { return ObjectDescriptors.RegisterredModelRolePermission; }
					}
					
					protected override bool Equals(ObjectDescriptor other)
					{
						// Compare ignoring type (this is not our Id)
						if (!Object.ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
						{
							return true;
						}
					
						// Not equal otherwise
						return base.Equals(other);
					}
					
					internal override void InitializeDependencies ()
					{
						Dependencies = new VisualFrameworkRegisterredRolePermissionDependencies ();
					}
				
					protected override ObjectDescriptor GetBaseDescriptor ()
					{
						return BaseDescriptor;
					}
					
					protected override ObjectProperties GetProperties()
					{
						return Properties;
					}
					
					protected override ObjectDependencies GetDependencies()
					{
						return Dependencies;
					}
				
				}

				public sealed class VisualFrameworkRole : ObjectDescriptor
				{
					internal VisualFrameworkRole () : base ("66bace2e-3f89-56d5-8c98-95681b0705bf", "cd60bf7e-4109-4131-a525-60a31e32f6e8", "VisualFrameworkRole", "ProjectOrModelRole")
					{
						Properties = new VisualFrameworkRoleProperties (PropertiesOwner);
						RegisterParentProperty (Properties.IDProjectOrModel);
					}
					
					#region Properties

					public new VisualFrameworkRoleProperties Properties { get; private set; }

					public sealed class VisualFrameworkRoleProperties : ObjectProperties
					{
						public readonly PropertyDescriptor IDProjectOrModel;
						public readonly PropertyDescriptor Name;
						public readonly PropertyDescriptor Description;
						public readonly PropertyDescriptor ChildOrder;
						public readonly PropertyDescriptor IDProjectContent;
						public readonly PropertyDescriptor ProjectContentState;
						public readonly PropertyDescriptor IsProjectContentProtected;

						internal VisualFrameworkRoleProperties(PropertyOwnerDescriptor owner) : base(owner)
						{
							IDProjectOrModel = RegisterProperty (new PropertyDescriptor ("IDProjectOrModel", 1, 1, false, 0, true, owner));
							Name = RegisterProperty (new PropertyDescriptor ("Name", 2, 2, false, 50, true, owner));
							Description = RegisterProperty (new PropertyDescriptor ("Description", 3, 3, true, 200, true, owner));
							ChildOrder = RegisterProperty (new PropertyDescriptor ("ChildOrder", 4, 4, true, 0, true, owner));
							IDProjectContent = RegisterProperty (new PropertyDescriptor ("IDProjectContent", 5, 5, true, 0, true, owner));
							ProjectContentState = RegisterProperty (new PropertyDescriptor ("ProjectContentState", 6, 6, false, 0, true, owner));
							IsProjectContentProtected = RegisterProperty (new PropertyDescriptor ("IsProjectContentProtected", 7, 7, false, 0, true, owner));
						}
					}
					#endregion properties
					
					#region Dependencies

					public new VisualFrameworkRoleDependencies Dependencies { get; private set; }

					public sealed class VisualFrameworkRoleDependencies : ObjectDependencies
					{
						public readonly ObjectDependencyDescriptor VisualFrameworkRoleAuthorizationObject;
						public readonly ObjectDependencyDescriptor VisualFrameworkRoleSetting;
						public readonly ObjectDependencyDescriptor VisualFrameworkRolePermission;

						internal VisualFrameworkRoleDependencies()
						{
							this.VisualFrameworkRoleAuthorizationObject = RegisterDependency (new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkRole, ObjectDescriptors.VisualFrameworkRole.Properties.Id, ObjectDescriptors.VisualFrameworkRoleAuthorizationObject, ObjectDescriptors.VisualFrameworkRoleAuthorizationObject.Properties.IDRole));
							this.VisualFrameworkRoleSetting = RegisterDependency (new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkRole, ObjectDescriptors.VisualFrameworkRole.Properties.Id, ObjectDescriptors.VisualFrameworkRoleSetting, ObjectDescriptors.VisualFrameworkRoleSetting.Properties.IDRole));
							this.VisualFrameworkRolePermission = RegisterDependency (new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkRole, ObjectDescriptors.VisualFrameworkRole.Properties.Id, ObjectDescriptors.VisualFrameworkRolePermission, ObjectDescriptors.VisualFrameworkRolePermission.Properties.IDRole));
						}
					}
					#endregion dependencies

					public new ProjectOrModelRole BaseDescriptor
					{
							get { return ObjectDescriptors.ProjectOrModelRole; }
					}
					
					protected override bool Equals(ObjectDescriptor other)
					{
						// Compare ignoring type (this is not our Id)
						if (!Object.ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
						{
							return true;
						}
					
						// Not equal otherwise
						return base.Equals(other);
					}
					
					internal override void InitializeDependencies ()
					{
						Dependencies = new VisualFrameworkRoleDependencies ();
					}
				
					protected override ObjectDescriptor GetBaseDescriptor ()
					{
						return BaseDescriptor;
					}
					
					protected override ObjectProperties GetProperties()
					{
						return Properties;
					}
					
					protected override ObjectDependencies GetDependencies()
					{
						return Dependencies;
					}
				
				}

				public sealed class VisualFrameworkRoleAuthorizationObject : ObjectDescriptor
				{
					internal VisualFrameworkRoleAuthorizationObject () : base ("6ac8d511-b789-565a-91a1-7a239d2b360f", "176e7c16-e41d-4d65-be10-b1e68aaecb6f", "VisualFrameworkRoleAuthorizationObject", "ModelRoleAuthorizationObject")
					{
						Properties = new VisualFrameworkRoleAuthorizationObjectProperties (PropertiesOwner);
						RegisterParentProperty (Properties.IDRole);
					}
					
					#region Properties

					public new VisualFrameworkRoleAuthorizationObjectProperties Properties { get; private set; }

					public sealed class VisualFrameworkRoleAuthorizationObjectProperties : ObjectProperties
					{
						public readonly PropertyDescriptor IDRole;
						public readonly PropertyDescriptor IDAuthorizationObject;

						internal VisualFrameworkRoleAuthorizationObjectProperties(PropertyOwnerDescriptor owner) : base(owner)
						{
							IDRole = RegisterProperty (new PropertyDescriptor ("IDRole", 1, 1, false, 0, true, owner));
							IDAuthorizationObject = RegisterProperty (new PropertyDescriptor ("IDAuthorizationObject", 2, 2, false, 0, true, owner));
						}
					}
					#endregion properties
					
					#region Dependencies

					public new VisualFrameworkRoleAuthorizationObjectDependencies Dependencies { get; private set; }

					public sealed class VisualFrameworkRoleAuthorizationObjectDependencies : ObjectDependencies
					{


						internal VisualFrameworkRoleAuthorizationObjectDependencies()
						{
						}
					}
					#endregion dependencies

					public new ProjectOrModelRoleAuthorizationObject BaseDescriptor
					{
							get { return ObjectDescriptors.ProjectOrModelRoleAuthorizationObject; }
					}
					
					protected override bool Equals(ObjectDescriptor other)
					{
						// Compare ignoring type (this is not our Id)
						if (!Object.ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
						{
							return true;
						}
					
						// Not equal otherwise
						return base.Equals(other);
					}
					
					internal override void InitializeDependencies ()
					{
						Dependencies = new VisualFrameworkRoleAuthorizationObjectDependencies ();
					}
				
					protected override ObjectDescriptor GetBaseDescriptor ()
					{
						return BaseDescriptor;
					}
					
					protected override ObjectProperties GetProperties()
					{
						return Properties;
					}
					
					protected override ObjectDependencies GetDependencies()
					{
						return Dependencies;
					}
				
				}

				public sealed class VisualFrameworkRolePermission : ObjectDescriptor
				{
					internal VisualFrameworkRolePermission () : base ("4fc8592c-7583-59ff-887b-b91319964fda", "f8678808-7175-4f3c-a150-788b97b51179", "VisualFrameworkRolePermission", "ProjectOrModelRolePermission")
					{
						Properties = new VisualFrameworkRolePermissionProperties (PropertiesOwner);
						RegisterParentProperty (Properties.IDRole);
					}
					
					#region Properties

					public new VisualFrameworkRolePermissionProperties Properties { get; private set; }

					public sealed class VisualFrameworkRolePermissionProperties : ObjectProperties
					{
						public readonly PropertyDescriptor IDRole;
						public readonly PropertyDescriptor IDPermission;
						public readonly PropertyDescriptor IDProjectContent;
						public readonly PropertyDescriptor ProjectContentState;
						public readonly PropertyDescriptor IsProjectContentProtected;

						internal VisualFrameworkRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
						{
							IDRole = RegisterProperty (new PropertyDescriptor ("IDRole", 1, 1, false, 0, true, owner));
							IDPermission = RegisterProperty (new PropertyDescriptor ("IDPermission", 2, 2, false, 0, true, owner));
							IDProjectContent = RegisterProperty (new PropertyDescriptor ("IDProjectContent", 3, 3, true, 0, true, owner));
							ProjectContentState = RegisterProperty (new PropertyDescriptor ("ProjectContentState", 4, 4, false, 0, true, owner));
							IsProjectContentProtected = RegisterProperty (new PropertyDescriptor ("IsProjectContentProtected", 5, 5, false, 0, true, owner));
						}
					}
					#endregion properties
					
					#region Dependencies

					public new VisualFrameworkRolePermissionDependencies Dependencies { get; private set; }

					public sealed class VisualFrameworkRolePermissionDependencies : ObjectDependencies
					{
						public readonly ObjectDependencyDescriptor VisualFrameworkRegisterredRolePermission;

						internal VisualFrameworkRolePermissionDependencies()
						{
							this.VisualFrameworkRegisterredRolePermission = RegisterDependency (new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkRolePermission, ObjectDescriptors.VisualFrameworkRolePermission.Properties.Id, ObjectDescriptors.VisualFrameworkRegisterredRolePermission, ObjectDescriptors.VisualFrameworkRegisterredRolePermission.Properties.IDRolePerm));
						}
					}
					#endregion dependencies

					public new ProjectOrModelRolePermission BaseDescriptor
					{
							get { return ObjectDescriptors.ProjectOrModelRolePermission; }
					}
					
					protected override bool Equals(ObjectDescriptor other)
					{
						// Compare ignoring type (this is not our Id)
						if (!Object.ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
						{
							return true;
						}
					
						// Not equal otherwise
						return base.Equals(other);
					}
					
					internal override void InitializeDependencies ()
					{
						Dependencies = new VisualFrameworkRolePermissionDependencies ();
					}
				
					protected override ObjectDescriptor GetBaseDescriptor ()
					{
						return BaseDescriptor;
					}
					
					protected override ObjectProperties GetProperties()
					{
						return Properties;
					}
					
					protected override ObjectDependencies GetDependencies()
					{
						return Dependencies;
					}
				
				}

				public sealed class VisualFrameworkRoleSetting : ObjectDescriptor
				{
					internal VisualFrameworkRoleSetting () : base ("e8668070-922c-523e-b0b5-29ea1922568e", "d4eb130a-f810-480e-a86e-8a69b8d39642", "VisualFrameworkRoleSetting", "ProjectOrModelRoleSetting")
					{
						Properties = new VisualFrameworkRoleSettingProperties (PropertiesOwner);
						RegisterParentProperty (Properties.IDRole);
					}
					
					#region Properties

					public new VisualFrameworkRoleSettingProperties Properties { get; private set; }

					public sealed class VisualFrameworkRoleSettingProperties : ObjectProperties
					{
						public readonly PropertyDescriptor IDRole;
						public readonly PropertyDescriptor IDSetting;
						public readonly PropertyDescriptor Value;
						public readonly PropertyDescriptor IDProjectContent;
						public readonly PropertyDescriptor ProjectContentState;
						public readonly PropertyDescriptor IsProjectContentProtected;

						internal VisualFrameworkRoleSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
						{
							IDRole = RegisterProperty (new PropertyDescriptor ("IDRole", 1, 1, false, 0, true, owner));
							IDSetting = RegisterProperty (new PropertyDescriptor ("IDSetting", 2, 2, false, 0, true, owner));
							Value = RegisterProperty (new PropertyDescriptor ("Value", 3, 3, true, 2000, true, owner));
							IDProjectContent = RegisterProperty (new PropertyDescriptor ("IDProjectContent", 4, 4, true, 0, true, owner));
							ProjectContentState = RegisterProperty (new PropertyDescriptor ("ProjectContentState", 5, 5, false, 0, true, owner));
							IsProjectContentProtected = RegisterProperty (new PropertyDescriptor ("IsProjectContentProtected", 6, 6, false, 0, true, owner));
						}
					}
					#endregion properties
					
					#region Dependencies

					public new VisualFrameworkRoleSettingDependencies Dependencies { get; private set; }

					public sealed class VisualFrameworkRoleSettingDependencies : ObjectDependencies
					{


						internal VisualFrameworkRoleSettingDependencies()
						{
						}
					}
					#endregion dependencies

					public new ProjectOrModelRoleSetting BaseDescriptor
					{
							get { return ObjectDescriptors.ProjectOrModelRoleSetting; }
					}
					
					protected override bool Equals(ObjectDescriptor other)
					{
						// Compare ignoring type (this is not our Id)
						if (!Object.ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
						{
							return true;
						}
					
						// Not equal otherwise
						return base.Equals(other);
					}
					
					internal override void InitializeDependencies ()
					{
						Dependencies = new VisualFrameworkRoleSettingDependencies ();
					}
				
					protected override ObjectDescriptor GetBaseDescriptor ()
					{
						return BaseDescriptor;
					}
					
					protected override ObjectProperties GetProperties()
					{
						return Properties;
					}
					
					protected override ObjectDependencies GetDependencies()
					{
						return Dependencies;
					}
				
				}
	}
}
