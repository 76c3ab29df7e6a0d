/*
 * Declares metadata descriptors for dashboard-catalog roles, role and user permissions and
 * settings, dashboard folders with their permissions, and a collapsing-direction lookup, each as a
 * sealed ObjectDescriptor nested in ObjectDescriptorClasses. Each descriptor's constructor builds
 * its typed Properties object by registering PropertyDescriptor entries in order, then marks the
 * properties that point at a parent with RegisterParentProperty. Dependencies are built in a later
 * InitializeDependencies step, because their constructors read other descriptors, and sometimes
 * the descriptor itself, through the shared ObjectDescriptors instances. Seven descriptors
 * override Equals so that an object carrying their base descriptor's Id also counts as equal,
 * while DashboardFolder and DashboardCollapsingDirectionType name themselves as base. The
 * GetBaseDescriptor, GetProperties and GetDependencies overrides give these typed members back to
 * ObjectDescriptor code.
 */
using System;
using System.ServiceModel;
using ZalneZa.Repository.Common.Metadata;


namespace ZalneZa.Repository.Common.Metadata.Generated
{
	#region ObjectDescriptorClasses
	
	public static partial class ObjectDescriptorClasses
	{
		public sealed partial class DashboardCatalogRole : ObjectDescriptor
		{
			/// <summary>
			/// Resolved on each read from the shared ObjectDescriptors instance rather than stored,
			/// so it returns whatever that instance currently holds; GetBaseDescriptor below
			/// returns this same value.
			/// </summary>
			public ObjectDescriptorClasses.ProjectOrModelRole BaseDescriptor { get {return ObjectDescriptors.ProjectOrModelRole;} }
            /// <summary>
            /// Run as a step separate from construction: the dependency constructor reads
            /// ObjectDescriptors.DashboardCatalogRole and three other descriptors' Properties, so
            /// all of those instances must already exist when this is called. Until it runs,
            /// Dependencies stays null.
            /// </summary>
            internal override void InitializeDependencies()
			{
				Dependencies = new DashboardCatalogRoleDependencies();
			}

			/// <summary>
			/// These three overrides let ObjectDescriptor code reach the typed members, so
			/// base-class code and callers using the typed properties work with the same instances.
			/// </summary>
			protected override ObjectDescriptor GetBaseDescriptor() {return BaseDescriptor; }
			protected override ObjectProperties GetProperties() {return Properties; }
			protected override ObjectDependencies GetDependencies() {return Dependencies; }

			/// <summary>
			/// Holds one PropertyDescriptor per column; nothing in this file constructs it, and Id
			/// is not registered here because it comes from the ObjectProperties base.
			/// </summary>
			public sealed class DashboardCatalogRoleProperties : ObjectProperties		
			{
				internal DashboardCatalogRoleProperties(PropertyOwnerDescriptor owner) : base (owner)
				{
					 // Each entry passes the column name, then two ordinals that equal its 1-based
					 // position in this constructor (IDProjectOrModel is 1,
					 // IsProjectContentProtected is 7); inserting a property means renumbering
					 // every later entry. The UInt16 value is nonzero only for Name (50) and
					 // Description (200).
					 IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, (UInt16)(0), true, owner));
					 Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, (UInt16)(50), true, owner));
					 Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, (UInt16)(200), true, owner));
					 ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder", 4, 4, true, (UInt16)(0), true, owner));
					 IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, (UInt16)(0), true, owner));
					 ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, (UInt16)(0), true, owner));
					 IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, (UInt16)(0), true, owner));
				}
				public readonly PropertyDescriptor IDProjectOrModel;
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor ChildOrder;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
			}

			/// <summary>
			/// Each registered dependency links this role's Id to the IDRole property of a child
			/// descriptor, and each of those children registers IDRole as its parent property in
			/// its own constructor.
			/// </summary>
			public sealed class DashboardCatalogRoleDependencies : ObjectDependencies		
			{
				internal DashboardCatalogRoleDependencies()
				{
					 // Argument order is owner descriptor, owner key, dependent descriptor,
					 // dependent key; for example an authorization-object row whose IDRole equals
					 // a role's Id is reached through this entry.
					 DashboardCatalogRoleAuthorizationObject = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardCatalogRole, ObjectDescriptors.DashboardCatalogRole.Properties.Id, ObjectDescriptors.DashboardCatalogRoleAuthorizationObject, ObjectDescriptors.DashboardCatalogRoleAuthorizationObject.Properties.IDRole));
					 DashboardCatalogRoleSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardCatalogRole, ObjectDescriptors.DashboardCatalogRole.Properties.Id, ObjectDescriptors.DashboardCatalogRoleSetting, ObjectDescriptors.DashboardCatalogRoleSetting.Properties.IDRole));
					 DashboardCatalogRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardCatalogRole, ObjectDescriptors.DashboardCatalogRole.Properties.Id, ObjectDescriptors.DashboardCatalogRolePermission, ObjectDescriptors.DashboardCatalogRolePermission.Properties.IDRole));
				}
				public readonly ObjectDependencyDescriptor DashboardCatalogRoleAuthorizationObject;
				public readonly ObjectDependencyDescriptor DashboardCatalogRoleSetting;
				public readonly ObjectDependencyDescriptor DashboardCatalogRolePermission;
			}
		}
		
		/// <summary>
		/// Describes the link rows between a dashboard-catalog role and an authorization object;
		/// its base is ProjectOrModelRoleAuthorizationObject.
		/// </summary>
		public sealed class DashboardCatalogRoleAuthorizationObject : ObjectDescriptor
		{
			/// <summary>
			/// The two identifier strings differ here, and the fourth argument is a name other than
			/// this class name; treat those literals as fixed values.
			/// </summary>
			internal DashboardCatalogRoleAuthorizationObject() : base("0e1c4b45-f3d7-546f-b34e-6d82878640e0", "176e7c16-e41d-4d65-be10-b1e68aaecb6f", "DashboardCatalogRoleAuthorizationObject", "ModelRoleAuthorizationObject")
			{
				// Properties must be assigned before the next line, because RegisterParentProperty
				// reads Properties.IDRole; swapping the two lines would pass a null reference.
				Properties = new DashboardCatalogRoleAuthorizationObjectProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDRole);

			}

			/// <summary>
			/// The new modifier hides the base members with the concrete types, so callers get
			/// IDRole and IDAuthorizationObject without casting; the private setters mean only this
			/// class assigns them.
			/// </summary>
			public new DashboardCatalogRoleAuthorizationObjectProperties Properties {get; private set;}
			public new DashboardCatalogRoleAuthorizationObjectDependencies Dependencies {get; private set;}
			/// <summary>
			/// Also used by Equals below, so whatever
			/// ObjectDescriptors.ProjectOrModelRoleAuthorizationObject holds decides which other
			/// descriptor counts as equal.
			/// </summary>
			public  ObjectDescriptorClasses.ProjectOrModelRoleAuthorizationObject BaseDescriptor { get {return ObjectDescriptors.ProjectOrModelRoleAuthorizationObject;} }
			
			/// <summary>
			/// Returns true at once when other is non-null and has the base descriptor's Id, so
			/// comparing this against ProjectOrModelRoleAuthorizationObject succeeds; any other
			/// case, a null included, falls through to the base comparison.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
			    if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
			    {
			        return true;
			    }
			    return base.Equals(other);
			}
			

            /// <summary>
            /// Creates an empty dependency set; no other descriptor is read, yet Dependencies is
            /// still null until this runs.
            /// </summary>
            internal override void InitializeDependencies()
			{
				Dependencies = new DashboardCatalogRoleAuthorizationObjectDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {return BaseDescriptor; }
			protected override ObjectProperties GetProperties() {return Properties; }
			protected override ObjectDependencies GetDependencies() {return Dependencies; }

			public sealed class DashboardCatalogRoleAuthorizationObjectProperties : ObjectProperties		
			{
				internal DashboardCatalogRoleAuthorizationObjectProperties(PropertyOwnerDescriptor owner) : base (owner)
				{
					 // IDRole comes first (ordinal 1) and is the parent link registered in the
					 // constructor; both columns have a zero UInt16 value and false in the fourth
					 // argument.
					 IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, (UInt16)(0), true, owner));
					 IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, (UInt16)(0), true, owner));
				}
				public readonly PropertyDescriptor IDRole;
				public readonly PropertyDescriptor IDAuthorizationObject;
			}

			/// <summary>
			/// Registers nothing, so this descriptor has no dependent descriptors.
			/// </summary>
			public sealed class DashboardCatalogRoleAuthorizationObjectDependencies : ObjectDependencies		
			{
				internal DashboardCatalogRoleAuthorizationObjectDependencies()
				{
				}
			}
		}
		
		/// <summary>
		/// Describes role-to-permission rows for a dashboard-catalog role; like the other role
		/// children it hangs under the role through IDRole.
		/// </summary>
		public sealed class DashboardCatalogRolePermission : ObjectDescriptor
		{
			/// <summary>
			/// Fixed identifier strings and names passed to the base; the fourth name matches the
			/// ProjectOrModelRolePermission base descriptor.
			/// </summary>
			internal DashboardCatalogRolePermission() : base("f7d4df6b-2745-5852-b704-e16cf4703eb4", "f8678808-7175-4f3c-a150-788b97b51179", "DashboardCatalogRolePermission", "ProjectOrModelRolePermission")
			{
				Properties = new DashboardCatalogRolePermissionProperties(PropertiesOwner);
				// Makes IDRole the parent link, the same column DashboardCatalogRoleDependencies
				// points at for this descriptor.
				RegisterParentProperty(Properties.IDRole);

			}

			public new DashboardCatalogRolePermissionProperties Properties {get; private set;}
			public new DashboardCatalogRolePermissionDependencies Dependencies {get; private set;}
			public  ObjectDescriptorClasses.ProjectOrModelRolePermission BaseDescriptor { get {return ObjectDescriptors.ProjectOrModelRolePermission;} }
			
			/// <summary>
			/// Same shortcut as the other derived descriptors: a non-null object whose Id equals
			/// ProjectOrModelRolePermission's Id is equal; anything else defers to
			/// ObjectDescriptor.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
			    if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
			    {
			        return true;
			    }
			    return base.Equals(other);
			}
			

            /// <summary>
            /// Must run after ObjectDescriptors.DashboardCatalogRolePermission and
            /// ObjectDescriptors.DashboardCatalogRegisterredRolePermission both exist, because the
            /// dependency constructor reads both.
            /// </summary>
            internal override void InitializeDependencies()
			{
				Dependencies = new DashboardCatalogRolePermissionDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {return BaseDescriptor; }
			protected override ObjectProperties GetProperties() {return Properties; }
			protected override ObjectDependencies GetDependencies() {return Dependencies; }

			public sealed class DashboardCatalogRolePermissionProperties : ObjectProperties		
			{
				internal DashboardCatalogRolePermissionProperties(PropertyOwnerDescriptor owner) : base (owner)
				{
					 // Five columns with ordinals 1 to 5; IDProjectContent is the only one passing
					 // true as the fourth argument, and every UInt16 value is zero.
					 IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, (UInt16)(0), true, owner));
					 IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 2, 2, false, (UInt16)(0), true, owner));
					 IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 3, 3, true, (UInt16)(0), true, owner));
					 ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 4, 4, false, (UInt16)(0), true, owner));
					 IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 5, 5, false, (UInt16)(0), true, owner));
				}
				public readonly PropertyDescriptor IDRole;
				public readonly PropertyDescriptor IDPermission;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
			}

			/// <summary>
			/// Unlike the other role children, this one has a dependent of its own, so role
			/// permissions form a second level below the role.
			/// </summary>
			public sealed class DashboardCatalogRolePermissionDependencies : ObjectDependencies		
			{
				internal DashboardCatalogRolePermissionDependencies()
				{
					 // Links this descriptor's Id to IDRolePerm on
					 // DashboardCatalogRegisterredRolePermission; the identifier spelling must
					 // stay as written, since it names a member of another descriptor.
					 DashboardCatalogRegisterredRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardCatalogRolePermission, ObjectDescriptors.DashboardCatalogRolePermission.Properties.Id, ObjectDescriptors.DashboardCatalogRegisterredRolePermission, ObjectDescriptors.DashboardCatalogRegisterredRolePermission.Properties.IDRolePerm));
				}
				public readonly ObjectDependencyDescriptor DashboardCatalogRegisterredRolePermission;
			}
		}
		
		/// <summary>
		/// Describes per-role setting values for a dashboard catalog, parented by the role through
		/// IDRole.
		/// </summary>
		public sealed class DashboardCatalogRoleSetting : ObjectDescriptor
		{
			/// <summary>
			/// Fixed identifier strings and names; the fourth name matches the
			/// ProjectOrModelRoleSetting base.
			/// </summary>
			internal DashboardCatalogRoleSetting() : base("b909443f-847e-567d-bdf2-3804fb133f64", "d4eb130a-f810-480e-a86e-8a69b8d39642", "DashboardCatalogRoleSetting", "ProjectOrModelRoleSetting")
			{
				Properties = new DashboardCatalogRoleSettingProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDRole);

			}

			public new DashboardCatalogRoleSettingProperties Properties {get; private set;}
			public new DashboardCatalogRoleSettingDependencies Dependencies {get; private set;}
			/// <summary>
			/// Read on every access; Equals below compares against this descriptor's Id.
			/// </summary>
			public  ObjectDescriptorClasses.ProjectOrModelRoleSetting BaseDescriptor { get {return ObjectDescriptors.ProjectOrModelRoleSetting;} }
			
			/// <summary>
			/// A non-null object whose Id equals ProjectOrModelRoleSetting's Id returns true
			/// without calling the base; all other inputs, null included, reach base.Equals.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
			    if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
			    {
			        return true;
			    }
			    return base.Equals(other);
			}
			

            internal override void InitializeDependencies()
			{
				Dependencies = new DashboardCatalogRoleSettingDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {return BaseDescriptor; }
			protected override ObjectProperties GetProperties() {return Properties; }
			protected override ObjectDependencies GetDependencies() {return Dependencies; }

			public sealed class DashboardCatalogRoleSettingProperties : ObjectProperties		
			{
				internal DashboardCatalogRoleSettingProperties(PropertyOwnerDescriptor owner) : base (owner)
				{
					 IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, (UInt16)(0), true, owner));
					 IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 2, 2, false, (UInt16)(0), true, owner));
					 // Value is the largest text column in this file, with 2000 as its UInt16
					 // argument, against 50 for names and 200 for descriptions.
					 Value = RegisterProperty(new PropertyDescriptor("Value", 3, 3, true, (UInt16)(2000), true, owner));
					 IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 4, 4, true, (UInt16)(0), true, owner));
					 ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 5, 5, false, (UInt16)(0), true, owner));
					 IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 6, 6, false, (UInt16)(0), true, owner));
				}
				public readonly PropertyDescriptor IDRole;
				public readonly PropertyDescriptor IDSetting;
				public readonly PropertyDescriptor Value;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
			}

			/// <summary>
			/// Empty: no other descriptor depends on role settings.
			/// </summary>
			public sealed class DashboardCatalogRoleSettingDependencies : ObjectDependencies		
			{
				internal DashboardCatalogRoleSettingDependencies()
				{
				}
			}
		}
		
		/// <summary>
		/// Describes per-user permission rows; unlike the role children, it is parented directly by
		/// the project or model rather than by a role.
		/// </summary>
		public sealed class DashboardCatalogUserPermission : ObjectDescriptor
		{
			internal DashboardCatalogUserPermission() : base("136c2c39-7481-577f-894f-1c3dfbc67b4e", "a0501b9f-0cc7-421d-b9a9-3abf99f47f5a", "DashboardCatalogUserPermission", "ProjectOrModelUserPermission")
			{
				Properties = new DashboardCatalogUserPermissionProperties(PropertiesOwner);
				// The parent property is IDProjectOrModel, registered third, so parent position
				// does not depend on ordinal order.
				RegisterParentProperty(Properties.IDProjectOrModel);

			}

			public new DashboardCatalogUserPermissionProperties Properties {get; private set;}
			public new DashboardCatalogUserPermissionDependencies Dependencies {get; private set;}
			/// <summary>
			/// The base is ProjectOrModelUserPermission, which the Equals override below also uses.
			/// </summary>
			public  ObjectDescriptorClasses.ProjectOrModelUserPermission BaseDescriptor { get {return ObjectDescriptors.ProjectOrModelUserPermission;} }
			
			/// <summary>
			/// True for a non-null object carrying ProjectOrModelUserPermission's Id; otherwise the
			/// base comparison decides.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
			    if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
			    {
			        return true;
			    }
			    return base.Equals(other);
			}
			

            internal override void InitializeDependencies()
			{
				Dependencies = new DashboardCatalogUserPermissionDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {return BaseDescriptor; }
			protected override ObjectProperties GetProperties() {return Properties; }
			protected override ObjectDependencies GetDependencies() {return Dependencies; }

			public sealed class DashboardCatalogUserPermissionProperties : ObjectProperties		
			{
				internal DashboardCatalogUserPermissionProperties(PropertyOwnerDescriptor owner) : base (owner)
				{
					 // All three columns pass false as the fourth argument and zero as the UInt16
					 // value.
					 IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 1, 1, false, (UInt16)(0), true, owner));
					 IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, (UInt16)(0), true, owner));
					 IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 3, 3, false, (UInt16)(0), true, owner));
				}
				public readonly PropertyDescriptor IDPermission;
				public readonly PropertyDescriptor IDAuthorizationObject;
				public readonly PropertyDescriptor IDProjectOrModel;
			}

			public sealed class DashboardCatalogUserPermissionDependencies : ObjectDependencies		
			{
				internal DashboardCatalogUserPermissionDependencies()
				{
				}
			}
		}
		
		/// <summary>
		/// Describes per-user setting values, parented by the project or model like
		/// DashboardCatalogUserPermission.
		/// </summary>
		public sealed class DashboardCatalogUserSetting : ObjectDescriptor
		{
			internal DashboardCatalogUserSetting() : base("678748de-54dc-59d5-b9bf-0246fa5d73b9", "3e2aba6c-6ea6-4539-8145-0a63b96523a2", "DashboardCatalogUserSetting", "ProjectOrModelUserSetting")
			{
				Properties = new DashboardCatalogUserSettingProperties(PropertiesOwner);
				// IDProjectOrModel is the only parent link; IDAuthorizationObject is not
				// registered as a parent here.
				RegisterParentProperty(Properties.IDProjectOrModel);

			}

			public new DashboardCatalogUserSettingProperties Properties {get; private set;}
			public new DashboardCatalogUserSettingDependencies Dependencies {get; private set;}
			public  ObjectDescriptorClasses.ProjectOrModelUserSetting BaseDescriptor { get {return ObjectDescriptors.ProjectOrModelUserSetting;} }
			
			/// <summary>
			/// A non-null object with ProjectOrModelUserSetting's Id is equal; other inputs defer
			/// to ObjectDescriptor.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
			    if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
			    {
			        return true;
			    }
			    return base.Equals(other);
			}
			

            internal override void InitializeDependencies()
			{
				Dependencies = new DashboardCatalogUserSettingDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {return BaseDescriptor; }
			protected override ObjectProperties GetProperties() {return Properties; }
			protected override ObjectDependencies GetDependencies() {return Dependencies; }

			public sealed class DashboardCatalogUserSettingProperties : ObjectProperties		
			{
				internal DashboardCatalogUserSettingProperties(PropertyOwnerDescriptor owner) : base (owner)
				{
					 IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, (UInt16)(0), true, owner));
					 // Here IDAuthorizationObject passes true as the fourth argument, whereas
					 // DashboardCatalogUserPermission registers the same column name with false,
					 // so the two descriptors differ on that flag.
					 IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, true, (UInt16)(0), true, owner));
					 IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 3, 3, false, (UInt16)(0), true, owner));
					 // Same 2000 UInt16 value as the role setting's Value column.
					 Value = RegisterProperty(new PropertyDescriptor("Value", 4, 4, true, (UInt16)(2000), true, owner));
					 IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, (UInt16)(0), true, owner));
					 ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, (UInt16)(0), true, owner));
					 IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, (UInt16)(0), true, owner));
				}
				public readonly PropertyDescriptor IDProjectOrModel;
				public readonly PropertyDescriptor IDAuthorizationObject;
				public readonly PropertyDescriptor IDSetting;
				public readonly PropertyDescriptor Value;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
			}

			public sealed class DashboardCatalogUserSettingDependencies : ObjectDependencies		
			{
				internal DashboardCatalogUserSettingDependencies()
				{
				}
			}
		}
		
		/// <summary>
		/// A standalone lookup descriptor: both identifier strings and both names are the same, no
		/// parent property is registered, and there is no Equals override, so only
		/// ObjectDescriptor's comparison applies.
		/// </summary>
		public sealed class DashboardCollapsingDirectionType : ObjectDescriptor
		{
			internal DashboardCollapsingDirectionType() : base("9463c7ae-b890-4dda-bb60-3c1670a7bb9e", "9463c7ae-b890-4dda-bb60-3c1670a7bb9e", "DashboardCollapsingDirectionType", "DashboardCollapsingDirectionType")
			{
				Properties = new DashboardCollapsingDirectionTypeProperties(PropertiesOwner);
			}

			public new DashboardCollapsingDirectionTypeProperties Properties {get; private set;}
			public new DashboardCollapsingDirectionTypeDependencies Dependencies {get; private set;}
			/// <summary>
			/// Points at this same descriptor through ObjectDescriptors, so GetBaseDescriptor
			/// returns the shared instance of this type itself.
			/// </summary>
			public  ObjectDescriptorClasses.DashboardCollapsingDirectionType BaseDescriptor { get {return ObjectDescriptors.DashboardCollapsingDirectionType;} }
			
			

            /// <summary>
            /// Creates an empty dependency set; Dependencies is null before this call.
            /// </summary>
            internal override void InitializeDependencies()
			{
				Dependencies = new DashboardCollapsingDirectionTypeDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {return BaseDescriptor; }
			protected override ObjectProperties GetProperties() {return Properties; }
			protected override ObjectDependencies GetDependencies() {return Dependencies; }

			public sealed class DashboardCollapsingDirectionTypeProperties : ObjectProperties		
			{
				internal DashboardCollapsingDirectionTypeProperties(PropertyOwnerDescriptor owner) : base (owner)
				{
					 // Name (50), Description (200) and Enum, ordinals 1 to 3; Description is the
					 // only one passing true as the fourth argument.
					 Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, (UInt16)(50), true, owner));
					 Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, (UInt16)(200), true, owner));
					 Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, (UInt16)(0), true, owner));
				}
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Enum;
			}

			/// <summary>
			/// Empty: no descriptor is registered as depending on this lookup.
			/// </summary>
			public sealed class DashboardCollapsingDirectionTypeDependencies : ObjectDependencies		
			{
				internal DashboardCollapsingDirectionTypeDependencies()
				{
				}
			}
		}
		
		/// <summary>
		/// Describes a folder that can nest inside another folder and belongs to a dashboard
		/// catalog; its base is itself, and it has no Equals override.
		/// </summary>
		public sealed class DashboardFolder : ObjectDescriptor
		{
			internal DashboardFolder() : base("969e0dd5-05d3-4361-9e1d-64727f880f54", "969e0dd5-05d3-4361-9e1d-64727f880f54", "DashboardFolder", "DashboardFolder")
			{
				Properties = new DashboardFolderProperties(PropertiesOwner);
				// Two parent links are registered, the parent folder first and then the catalog;
				// IDDashboardParentFolder passes true as the fourth argument, IDDashboardCatalog
				// false.
				RegisterParentProperty(Properties.IDDashboardParentFolder);
				RegisterParentProperty(Properties.IDDashboardCatalog);

			}

			public new DashboardFolderProperties Properties {get; private set;}
			public new DashboardFolderDependencies Dependencies {get; private set;}
			/// <summary>
			/// Returns the shared ObjectDescriptors.DashboardFolder instance, this same type.
			/// </summary>
			public  ObjectDescriptorClasses.DashboardFolder BaseDescriptor { get {return ObjectDescriptors.DashboardFolder;} }
			
			

            /// <summary>
            /// Must run after ObjectDescriptors.DashboardFolder exists, because the dependency
            /// constructor reads that same instance to link folders to child folders, and also
            /// reads the Dashboard and both folder-permission descriptors.
            /// </summary>
            internal override void InitializeDependencies()
			{
				Dependencies = new DashboardFolderDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {return BaseDescriptor; }
			protected override ObjectProperties GetProperties() {return Properties; }
			protected override ObjectDependencies GetDependencies() {return Dependencies; }

			public sealed class DashboardFolderProperties : ObjectProperties		
			{
				internal DashboardFolderProperties(PropertyOwnerDescriptor owner) : base (owner)
				{
					 // Nine columns with ordinals 1 to 9; Name (50) is the only one with a nonzero
					 // UInt16 value, and the name and description also have shared-string id
					 // columns.
					 IDDashboardParentFolder = RegisterProperty(new PropertyDescriptor("IDDashboardParentFolder", 1, 1, true, (UInt16)(0), true, owner));
					 IDDashboardCatalog = RegisterProperty(new PropertyDescriptor("IDDashboardCatalog", 2, 2, false, (UInt16)(0), true, owner));
					 Name = RegisterProperty(new PropertyDescriptor("Name", 3, 3, false, (UInt16)(50), true, owner));
					 IDNameProjectSharedString = RegisterProperty(new PropertyDescriptor("IDNameProjectSharedString", 4, 4, false, (UInt16)(0), true, owner));
					 IDDescProjectSharedString = RegisterProperty(new PropertyDescriptor("IDDescProjectSharedString", 5, 5, true, (UInt16)(0), true, owner));
					 ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder", 6, 6, false, (UInt16)(0), true, owner));
					 IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 7, 7, true, (UInt16)(0), true, owner));
					 ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 8, 8, false, (UInt16)(0), true, owner));
					 IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 9, 9, false, (UInt16)(0), true, owner));
				}
				public readonly PropertyDescriptor IDDashboardParentFolder;
				public readonly PropertyDescriptor IDDashboardCatalog;
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor IDNameProjectSharedString;
				public readonly PropertyDescriptor IDDescProjectSharedString;
				public readonly PropertyDescriptor ChildOrder;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
			}

			/// <summary>
			/// Holds two permission dependencies and two containment dependencies, all keyed on
			/// this folder's Id.
			/// </summary>
			public sealed class DashboardFolderDependencies : ObjectDependencies		
			{
				internal DashboardFolderDependencies()
				{
					 // Both permission descriptors use IDFolderOrDashboard as their parent column,
					 // the property each of them registers with RegisterParentProperty.
					 DashboardFolderRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardFolder, ObjectDescriptors.DashboardFolder.Properties.Id, ObjectDescriptors.DashboardFolderRolePermission, ObjectDescriptors.DashboardFolderRolePermission.Properties.IDFolderOrDashboard));
					 DashboardFolderUserPermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardFolder, ObjectDescriptors.DashboardFolder.Properties.Id, ObjectDescriptors.DashboardFolderUserPermission, ObjectDescriptors.DashboardFolderUserPermission.Properties.IDFolderOrDashboard));
					 // Dashboards and subfolders both point back through a column named
					 // IDDashboardParentFolder, so one folder Id can own both kinds of child.
					 Dashboard = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardFolder, ObjectDescriptors.DashboardFolder.Properties.Id, ObjectDescriptors.Dashboard, ObjectDescriptors.Dashboard.Properties.IDDashboardParentFolder));
					 // Self-reference: a folder's Id links to IDDashboardParentFolder on other
					 // folders, which forms the folder tree.
					 DashboardFolder = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardFolder, ObjectDescriptors.DashboardFolder.Properties.Id, ObjectDescriptors.DashboardFolder, ObjectDescriptors.DashboardFolder.Properties.IDDashboardParentFolder));
				}
				public readonly ObjectDependencyDescriptor DashboardFolderRolePermission;
				public readonly ObjectDependencyDescriptor DashboardFolderUserPermission;
				public readonly ObjectDependencyDescriptor Dashboard;
				public readonly ObjectDependencyDescriptor DashboardFolder;
			}
		}
		
		/// <summary>
		/// Describes role permissions on a folder or dashboard; the fourth base-constructor
		/// argument and BaseDescriptor both name DashboardObjectRolePermission.
		/// </summary>
		public sealed class DashboardFolderRolePermission : ObjectDescriptor
		{
			internal DashboardFolderRolePermission() : base("eb80b50c-cf1a-5c2e-9058-54b651836543", "6c1df479-e1e1-4d69-a381-5a65941cf56a", "DashboardFolderRolePermission", "DashboardObjectRolePermission")
			{
				Properties = new DashboardFolderRolePermissionProperties(PropertiesOwner);
				// Single parent link through IDFolderOrDashboard, the column
				// DashboardFolderDependencies targets for this descriptor.
				RegisterParentProperty(Properties.IDFolderOrDashboard);

			}

			public new DashboardFolderRolePermissionProperties Properties {get; private set;}
			public new DashboardFolderRolePermissionDependencies Dependencies {get; private set;}
			public  ObjectDescriptorClasses.DashboardObjectRolePermission BaseDescriptor { get {return ObjectDescriptors.DashboardObjectRolePermission;} }
			
			/// <summary>
			/// A non-null object with DashboardObjectRolePermission's Id returns true; all other
			/// inputs reach base.Equals.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
			    if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
			    {
			        return true;
			    }
			    return base.Equals(other);
			}
			

            /// <summary>
            /// Creates an empty set; nothing depends on folder role permissions.
            /// </summary>
            internal override void InitializeDependencies()
			{
				Dependencies = new DashboardFolderRolePermissionDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {return BaseDescriptor; }
			protected override ObjectProperties GetProperties() {return Properties; }
			protected override ObjectDependencies GetDependencies() {return Dependencies; }

			public sealed class DashboardFolderRolePermissionProperties : ObjectProperties		
			{
				internal DashboardFolderRolePermissionProperties(PropertyOwnerDescriptor owner) : base (owner)
				{
					 // IDModelRole names the role column here, where the catalog-role descriptors
					 // use IDRole; ordinals run 1 to 6 and every UInt16 value is zero.
					 IDFolderOrDashboard = RegisterProperty(new PropertyDescriptor("IDFolderOrDashboard", 1, 1, false, (UInt16)(0), true, owner));
					 IDModelRole = RegisterProperty(new PropertyDescriptor("IDModelRole", 2, 2, false, (UInt16)(0), true, owner));
					 IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 3, 3, false, (UInt16)(0), true, owner));
					 IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 4, 4, true, (UInt16)(0), true, owner));
					 ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 5, 5, false, (UInt16)(0), true, owner));
					 IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 6, 6, false, (UInt16)(0), true, owner));
				}
				public readonly PropertyDescriptor IDFolderOrDashboard;
				public readonly PropertyDescriptor IDModelRole;
				public readonly PropertyDescriptor IDPermission;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
			}

			public sealed class DashboardFolderRolePermissionDependencies : ObjectDependencies		
			{
				internal DashboardFolderRolePermissionDependencies()
				{
				}
			}
		}
		
		/// <summary>
		/// Describes per-user permissions on a folder or dashboard; the fourth base-constructor
		/// argument and BaseDescriptor both name DashboardObjectUserPermission.
		/// </summary>
		public sealed class DashboardFolderUserPermission : ObjectDescriptor
		{
			internal DashboardFolderUserPermission() : base("91615eaa-03f0-5456-b963-e43706772ae6", "19268966-2d87-4a36-b2b3-cf45e4eae22a", "DashboardFolderUserPermission", "DashboardObjectUserPermission")
			{
				Properties = new DashboardFolderUserPermissionProperties(PropertiesOwner);
				// IDFolderOrDashboard is the parent link, matching the
				// DashboardFolderUserPermission entry in DashboardFolderDependencies.
				RegisterParentProperty(Properties.IDFolderOrDashboard);

			}

			public new DashboardFolderUserPermissionProperties Properties {get; private set;}
			public new DashboardFolderUserPermissionDependencies Dependencies {get; private set;}
			public  ObjectDescriptorClasses.DashboardObjectUserPermission BaseDescriptor { get {return ObjectDescriptors.DashboardObjectUserPermission;} }
			
			/// <summary>
			/// True for a non-null object with DashboardObjectUserPermission's Id; otherwise the
			/// base comparison decides.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
			    if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
			    {
			        return true;
			    }
			    return base.Equals(other);
			}
			

            internal override void InitializeDependencies()
			{
				Dependencies = new DashboardFolderUserPermissionDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor() {return BaseDescriptor; }
			protected override ObjectProperties GetProperties() {return Properties; }
			protected override ObjectDependencies GetDependencies() {return Dependencies; }

			public sealed class DashboardFolderUserPermissionProperties : ObjectProperties		
			{
				internal DashboardFolderUserPermissionProperties(PropertyOwnerDescriptor owner) : base (owner)
				{
					 // Three columns, ordinals 1 to 3, all passing false as the fourth argument
					 // and a zero UInt16 value; no project-content columns are registered here.
					 IDFolderOrDashboard = RegisterProperty(new PropertyDescriptor("IDFolderOrDashboard", 1, 1, false, (UInt16)(0), true, owner));
					 IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, (UInt16)(0), true, owner));
					 IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 3, 3, false, (UInt16)(0), true, owner));
				}
				public readonly PropertyDescriptor IDFolderOrDashboard;
				public readonly PropertyDescriptor IDAuthorizationObject;
				public readonly PropertyDescriptor IDPermission;
			}

			/// <summary>
			/// Empty: folder user permissions have no dependents.
			/// </summary>
			public sealed class DashboardFolderUserPermissionDependencies : ObjectDependencies		
			{
				internal DashboardFolderUserPermissionDependencies()
				{
				}
			}
		}
	}
	
	#endregion ObjectDescriptorClasses
}
