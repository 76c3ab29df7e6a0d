/*
 * Declares metadata descriptors for role, permission, setting and preferred-role records tied to
 * projects or models. Each descriptor is an ObjectDescriptor with a nested properties class and a
 * nested dependencies class. Each shown constructor passes two identifier strings and two names to
 * ObjectDescriptor, builds its properties against PropertiesOwner, then marks one property as the
 * link to its parent record. Dependencies connect a parent's Id to a child's key property through
 * the shared instances in ObjectDescriptors, so they are built later in InitializeDependencies,
 * once those instances and their Properties are in place. ProjectRole,
 * ProjectRoleAuthorizationObject, ProjectRolePermission, ProjectPreferredRole and
 * ProjectRegisterredRolePermission point BaseDescriptor at another descriptor and compare equal to
 * it; the rest return their own entry.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class ProjectOrModelRole : ObjectDescriptor
        {
            /// <summary>
            /// Property set for role records. Each field holds what RegisterProperty returns, and
            /// both position numbers run 1 through 7 in declaration order. Name and Description
            /// carry 50 and 200 in the fifth argument, while every other property carries 0.
            /// Description, ChildOrder and IDProjectContent are the ones with the fourth argument
            /// true.
            /// </summary>
            public sealed class ProjectOrModelRoleProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDProjectOrModel;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor ChildOrder;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
                /// <summary>
                /// Registration follows the same order as the numbers passed. A new property
                /// following the shown pattern would take 8 in both number slots.
                /// </summary>
                internal ProjectOrModelRoleProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
                    this.Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
                    this.Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
                    this.ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder", 4, 4, true, 0, true, owner));
                    this.IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
                    this.ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
                    this.IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
                }
            }

            /// <summary>
            /// Names the three child descriptors whose IDRole refers back to a role's Id. Each of
            /// those children registers the same IDRole as its parent property in its own
            /// constructor, so both sides describe one link.
            /// </summary>
            public sealed class ProjectOrModelRoleDependencies : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor ProjectOrModelRoleAuthorizationObject;
                public readonly ObjectDependencyDescriptor ProjectOrModelRoleSetting;
                public readonly ObjectDependencyDescriptor ProjectOrModelRolePermission;
                /// <summary>
                /// Reads ObjectDescriptors.ProjectOrModelRole and three child entries, including
                /// their Properties. It therefore needs all four descriptors to be fully
                /// constructed before it runs.
                /// </summary>
                internal ProjectOrModelRoleDependencies() : base()
                {
                    // The first pair is the role descriptor and its Id, which
                    // ProjectOrModelRoleProperties does not declare and so inherits from
                    // ObjectProperties. The second pair is the child descriptor and its IDRole
                    // key.
                    this.ProjectOrModelRoleAuthorizationObject = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectOrModelRole, ObjectDescriptors.ProjectOrModelRole.Properties.Id, ObjectDescriptors.ProjectOrModelRoleAuthorizationObject, ObjectDescriptors.ProjectOrModelRoleAuthorizationObject.Properties.IDRole));
                    this.ProjectOrModelRoleSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectOrModelRole, ObjectDescriptors.ProjectOrModelRole.Properties.Id, ObjectDescriptors.ProjectOrModelRoleSetting, ObjectDescriptors.ProjectOrModelRoleSetting.Properties.IDRole));
                    this.ProjectOrModelRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectOrModelRole, ObjectDescriptors.ProjectOrModelRole.Properties.Id, ObjectDescriptors.ProjectOrModelRolePermission, ObjectDescriptors.ProjectOrModelRolePermission.Properties.IDRole));
                }
            }
        }
        /// <summary>
        /// Descriptor for records keyed by a role and an authorization object. It is its own base:
        /// BaseDescriptor returns its own ObjectDescriptors entry, and both identifier strings in
        /// its constructor are equal.
        /// </summary>
        public sealed class ProjectOrModelRoleAuthorizationObject : ObjectDescriptor
        {
            public sealed class ProjectOrModelRoleAuthorizationObjectProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDRole;
                public readonly PropertyDescriptor IDAuthorizationObject;
                internal ProjectOrModelRoleAuthorizationObjectProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
                    this.IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
                }
            }

            /// <summary>
            /// Registers no dependencies, so no child descriptor hangs off this one.
            /// </summary>
            public sealed class ProjectOrModelRoleAuthorizationObjectDependencies : ObjectDependencies
            {
                internal ProjectOrModelRoleAuthorizationObjectDependencies() : base()
                {
                }
            }
            /// <summary>
            /// Properties must be assigned before RegisterParentProperty, because the argument is
            /// read from Properties. Swapping the two lines would dereference a null property and
            /// throw.
            /// </summary>
            internal ProjectOrModelRoleAuthorizationObject() : 
                    base("176e7c16-e41d-4d65-be10-b1e68aaecb6f", "176e7c16-e41d-4d65-be10-b1e68aaecb6f", "ProjectOrModelRoleAuthorizationObject", "ModelRoleAuthorizationObject") 
            {
                this.Properties = new ProjectOrModelRoleAuthorizationObjectProperties(PropertiesOwner);
                // IDRole is the parent link, matching the entry ProjectOrModelRoleDependencies
                // ties to a role's Id.
                RegisterParentProperty(Properties.IDRole);
            }
            public ProjectOrModelRoleAuthorizationObjectProperties Properties { get; private set; }
            /// <summary>
            /// Stays null until InitializeDependencies runs. GetDependencies returns whatever is
            /// here when it is called, so it returns null before that.
            /// </summary>
            public ProjectOrModelRoleAuthorizationObjectDependencies Dependencies { get; private set; }
            /// <summary>
            /// Reads the shared ObjectDescriptors entry on every call rather than returning this.
            /// </summary>
            public ProjectOrModelRoleAuthorizationObject BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelRoleAuthorizationObject; } }
            protected override bool Equals(ObjectDescriptor other)
            {
                // The null check comes first so other.BaseDescriptor is never read on a null
                // reference; a null other goes straight to base.Equals. Any descriptor whose
                // BaseDescriptor is ProjectOrModelRoleAuthorizationObject, such as
                // ProjectRoleAuthorizationObject, yields Id == Id and so returns true.
                return (!object.ReferenceEquals(other, null) && Id == other.BaseDescriptor.Id) || base.Equals(other);
            }
            /// <summary>
            /// Kept out of the constructor so dependency construction can wait for the other
            /// descriptors. Even though this dependencies object registers nothing, the call is
            /// what makes Dependencies non-null.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ProjectOrModelRoleAuthorizationObjectDependencies();
            }
            /// <summary>
            /// This and the next two overrides hand the typed BaseDescriptor, Properties and
            /// Dependencies to ObjectDescriptor as their general types.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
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
        /// <summary>
        /// Descriptor for records pairing a role with a permission. It is its own base, and it is
        /// also the descriptor that ProjectRolePermission names in its BaseDescriptor.
        /// </summary>
        public sealed class ProjectOrModelRolePermission : ObjectDescriptor
        {
            public sealed class ProjectOrModelRolePermissionProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDRole;
                public readonly PropertyDescriptor IDPermission;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
                /// <summary>
                /// Positions run 1 through 5. IDProjectContent is the only property here with the
                /// fourth argument true, and all five carry 0 in the fifth.
                /// </summary>
                internal ProjectOrModelRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
                    this.IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 2, 2, false, 0, true, owner));
                    this.IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 3, 3, true, 0, true, owner));
                    this.ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 4, 4, false, 0, true, owner));
                    this.IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 5, 5, false, 0, true, owner));
                }
            }

            /// <summary>
            /// One outgoing link, from a role-permission record to registered role permissions.
            /// </summary>
            public sealed class ProjectOrModelRolePermissionDependencies : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor RegisterredModelRolePermission;
                internal ProjectOrModelRolePermissionDependencies() : base()
                {
                    // A role-permission record's Id is matched by IDRolePerm on
                    // RegisterredModelRolePermission. ProjectRegisterredRolePermission, whose
                    // BaseDescriptor is that descriptor, registers the same IDRolePerm as its
                    // parent property.
                    this.RegisterredModelRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectOrModelRolePermission, ObjectDescriptors.ProjectOrModelRolePermission.Properties.Id, ObjectDescriptors.RegisterredModelRolePermission, ObjectDescriptors.RegisterredModelRolePermission.Properties.IDRolePerm));
                }
            }
            /// <summary>
            /// The first string reappears as the second string in the ProjectRolePermission
            /// constructor, whose BaseDescriptor is this descriptor.
            /// </summary>
            internal ProjectOrModelRolePermission() : 
                    base("f8678808-7175-4f3c-a150-788b97b51179", "f8678808-7175-4f3c-a150-788b97b51179", "ProjectOrModelRolePermission", "ProjectOrModelRolePermission") 
            {
                this.Properties = new ProjectOrModelRolePermissionProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDRole);
            }
            public ProjectOrModelRolePermissionProperties Properties { get; private set; }
            public ProjectOrModelRolePermissionDependencies Dependencies { get; private set; }
            public ProjectOrModelRolePermission BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelRolePermission; } }
            protected override bool Equals(ObjectDescriptor other)
            {
                // Example: for other = ProjectRolePermission, other.BaseDescriptor is
                // ObjectDescriptors.ProjectOrModelRolePermission, so its Id matches this Id and
                // the result is true without consulting base.Equals.
                return (!object.ReferenceEquals(other, null) && Id == other.BaseDescriptor.Id) || base.Equals(other);
            }
            /// <summary>
            /// The dependencies constructor reads ObjectDescriptors.RegisterredModelRolePermission
            /// and its Properties, so this must run only after that descriptor exists.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ProjectOrModelRolePermissionDependencies();
            }
            protected override ObjectDescriptor GetBaseDescriptor()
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
        /// <summary>
        /// Descriptor for per-role setting records, parented by IDRole. It registers no
        /// dependencies of its own.
        /// </summary>
        public sealed class ProjectOrModelRoleSetting : ObjectDescriptor
        {
            public sealed class ProjectOrModelRoleSettingProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDRole;
                public readonly PropertyDescriptor IDSetting;
                public readonly PropertyDescriptor Value;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
                internal ProjectOrModelRoleSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
                    this.IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 2, 2, false, 0, true, owner));
                    // Value is the only property in this class with a nonzero fifth argument,
                    // 2000. Like IDProjectContent, it has the fourth argument true.
                    this.Value = RegisterProperty(new PropertyDescriptor("Value", 3, 3, true, 2000, true, owner));
                    this.IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 4, 4, true, 0, true, owner));
                    this.ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 5, 5, false, 0, true, owner));
                    this.IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 6, 6, false, 0, true, owner));
                }
            }

            public sealed class ProjectOrModelRoleSettingDependencies : ObjectDependencies
            {
                internal ProjectOrModelRoleSettingDependencies() : base()
                {
                }
            }
            /// <summary>
            /// Both strings are equal, as for every descriptor here that is its own base.
            /// </summary>
            internal ProjectOrModelRoleSetting() : 
                    base("d4eb130a-f810-480e-a86e-8a69b8d39642", "d4eb130a-f810-480e-a86e-8a69b8d39642", "ProjectOrModelRoleSetting", "ProjectOrModelRoleSetting") 
            {
                this.Properties = new ProjectOrModelRoleSettingProperties(PropertiesOwner);
                // Ties each setting to its role; ProjectOrModelRoleDependencies uses this same
                // IDRole for its setting link.
                RegisterParentProperty(Properties.IDRole);
            }
            public ProjectOrModelRoleSettingProperties Properties { get; private set; }
            public ProjectOrModelRoleSettingDependencies Dependencies { get; private set; }
            public ProjectOrModelRoleSetting BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelRoleSetting; } }
            protected override bool Equals(ObjectDescriptor other)
            {
                // Same rule as the other self-based descriptors: a descriptor whose BaseDescriptor
                // is ProjectOrModelRoleSetting compares equal to this one.
                return (!object.ReferenceEquals(other, null) && Id == other.BaseDescriptor.Id) || base.Equals(other);
            }
            internal override void InitializeDependencies()
            {
                // Creates an empty dependencies object; its only effect is replacing the null
                // default of Dependencies.
                Dependencies = new ProjectOrModelRoleSettingDependencies();
            }
            protected override ObjectDescriptor GetBaseDescriptor()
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
        /// <summary>
        /// Unlike the role-based descriptors above, this one is parented by IDProjectOrModel rather
        /// than IDRole.
        /// </summary>
        public sealed class ProjectOrModelUserPermission : ObjectDescriptor
        {
            public sealed class ProjectOrModelUserPermissionProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDPermission;
                public readonly PropertyDescriptor IDAuthorizationObject;
                public readonly PropertyDescriptor IDProjectOrModel;
                /// <summary>
                /// None of the three properties has the fourth argument true, and all carry 0 in
                /// the fifth.
                /// </summary>
                internal ProjectOrModelUserPermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 1, 1, false, 0, true, owner));
                    this.IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
                    this.IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 3, 3, false, 0, true, owner));
                }
            }

            public sealed class ProjectOrModelUserPermissionDependencies : ObjectDependencies
            {
                internal ProjectOrModelUserPermissionDependencies() : base()
                {
                }
            }
            internal ProjectOrModelUserPermission() : 
                    base("a0501b9f-0cc7-421d-b9a9-3abf99f47f5a", "a0501b9f-0cc7-421d-b9a9-3abf99f47f5a", "ProjectOrModelUserPermission", "ProjectOrModelUserPermission") 
            {
                this.Properties = new ProjectOrModelUserPermissionProperties(PropertiesOwner);
                // Records are tied upward through the project-or-model key rather than a role key.
                RegisterParentProperty(Properties.IDProjectOrModel);
            }
            public ProjectOrModelUserPermissionProperties Properties { get; private set; }
            public ProjectOrModelUserPermissionDependencies Dependencies { get; private set; }
            public ProjectOrModelUserPermission BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelUserPermission; } }
            protected override bool Equals(ObjectDescriptor other)
            {
                // True when other is this descriptor or any descriptor reporting it as
                // BaseDescriptor; otherwise base.Equals decides.
                return (!object.ReferenceEquals(other, null) && Id == other.BaseDescriptor.Id) || base.Equals(other);
            }
            internal override void InitializeDependencies()
            {
                Dependencies = new ProjectOrModelUserPermissionDependencies();
            }
            protected override ObjectDescriptor GetBaseDescriptor()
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
        /// <summary>
        /// Setting records attached directly to a project or model. IDAuthorizationObject sits
        /// alongside IDSetting and Value here.
        /// </summary>
        public sealed class ProjectOrModelUserSetting : ObjectDescriptor
        {
            public sealed class ProjectOrModelUserSettingProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDProjectOrModel;
                public readonly PropertyDescriptor IDAuthorizationObject;
                public readonly PropertyDescriptor IDSetting;
                public readonly PropertyDescriptor Value;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
                internal ProjectOrModelUserSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
                    // Here IDAuthorizationObject has the fourth argument true. In
                    // ProjectOrModelUserPermission and ProjectPreferredRole it is false.
                    this.IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, true, 0, true, owner));
                    this.IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 3, 3, false, 0, true, owner));
                    this.Value = RegisterProperty(new PropertyDescriptor("Value", 4, 4, true, 2000, true, owner));
                    this.IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
                    this.ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
                    this.IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
                }
            }

            public sealed class ProjectOrModelUserSettingDependencies : ObjectDependencies
            {
                internal ProjectOrModelUserSettingDependencies() : base()
                {
                }
            }
            /// <summary>
            /// Both identifier strings are the same, and the two names match the class name.
            /// </summary>
            internal ProjectOrModelUserSetting() : 
                    base("3e2aba6c-6ea6-4539-8145-0a63b96523a2", "3e2aba6c-6ea6-4539-8145-0a63b96523a2", "ProjectOrModelUserSetting", "ProjectOrModelUserSetting") 
            {
                this.Properties = new ProjectOrModelUserSettingProperties(PropertiesOwner);
                // Parent link is IDProjectOrModel, the first registered property.
                RegisterParentProperty(Properties.IDProjectOrModel);
            }
            public ProjectOrModelUserSettingProperties Properties { get; private set; }
            public ProjectOrModelUserSettingDependencies Dependencies { get; private set; }
            public ProjectOrModelUserSetting BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelUserSetting; } }
            protected override bool Equals(ObjectDescriptor other)
            {
                return (!object.ReferenceEquals(other, null) && Id == other.BaseDescriptor.Id) || base.Equals(other);
            }
            internal override void InitializeDependencies()
            {
                // No links are registered, but the assignment is still needed for GetDependencies
                // to return a non-null object.
                Dependencies = new ProjectOrModelUserSettingDependencies();
            }
            protected override ObjectDescriptor GetBaseDescriptor()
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
        /// <summary>
        /// Descriptor whose BaseDescriptor is PreferredModelRoleAuthorizationObject, a type with a
        /// different name from this one. Its fourth constructor argument carries that base name.
        /// </summary>
        public sealed class ProjectPreferredRole : ObjectDescriptor
        {
            public sealed class ProjectPreferredRoleProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDProjectOrModel;
                public readonly PropertyDescriptor IDAuthorizationObject;
                public readonly PropertyDescriptor IDRole;
                /// <summary>
                /// Holds three keys, in order: project or model, authorization object and role. All
                /// have the fourth argument false.
                /// </summary>
                internal ProjectPreferredRoleProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
                    this.IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
                    this.IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 3, 3, false, 0, true, owner));
                }
            }

            public sealed class ProjectPreferredRoleDependencies : ObjectDependencies
            {
                internal ProjectPreferredRoleDependencies() : base()
                {
                }
            }
            /// <summary>
            /// The two identifier strings differ here, unlike the self-based descriptors, and the
            /// third and fourth names differ too.
            /// </summary>
            internal ProjectPreferredRole() : 
                    base("5b9fb0a2-020a-5dab-b45c-4b7f5ae8f45d", "de2ac5c8-8454-4436-839e-62c8541a12c7", "ProjectPreferredRole", "PreferredModelRoleAuthorizationObject") 
            {
                this.Properties = new ProjectPreferredRoleProperties(PropertiesOwner);
                // The parent link is the project-or-model key, not IDRole, even though a role key
                // is present.
                RegisterParentProperty(Properties.IDProjectOrModel);
            }
            public ProjectPreferredRoleProperties Properties { get; private set; }
            public ProjectPreferredRoleDependencies Dependencies { get; private set; }
            /// <summary>
            /// Typed as the base descriptor class, so callers get its members without a cast.
            /// </summary>
            public PreferredModelRoleAuthorizationObject BaseDescriptor { get { return ObjectDescriptors.PreferredModelRoleAuthorizationObject; } }
            protected override bool Equals(ObjectDescriptor other)
            {
                // Compares the other way round from the ProjectOrModel descriptors. It is true
                // when other's own Id equals PreferredModelRoleAuthorizationObject's Id, so
                // passing that base descriptor returns true. Casting to System.Object makes the
                // call use the Id type's Equals(object) override, with other.Id passed as an
                // object.
                return (!object.ReferenceEquals(other, null) && ((System.Object) BaseDescriptor.Id).Equals(other.Id)) || base.Equals(other);
            }
            internal override void InitializeDependencies()
            {
                // Builds an empty dependencies object; until then GetDependencies yields null.
                Dependencies = new ProjectPreferredRoleDependencies();
            }
            protected override ObjectDescriptor GetBaseDescriptor()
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
        /// <summary>
        /// Descriptor for records pairing a role permission with a registered application. Its
        /// BaseDescriptor is RegisterredModelRolePermission, the child that
        /// ProjectOrModelRolePermission links to.
        /// </summary>
        public sealed class ProjectRegisterredRolePermission : ObjectDescriptor
        {
            public sealed class ProjectRegisterredRolePermissionProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDRolePerm;
                public readonly PropertyDescriptor IDRegisterredApplication;
                internal ProjectRegisterredRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    // IDRolePerm comes first and is the key the ProjectOrModelRolePermission
                    // dependency targets on the base descriptor.
                    this.IDRolePerm = RegisterProperty(new PropertyDescriptor("IDRolePerm", 1, 1, false, 0, true, owner));
                    this.IDRegisterredApplication = RegisterProperty(new PropertyDescriptor("IDRegisterredApplication", 2, 2, false, 0, true, owner));
                }
            }

            public sealed class ProjectRegisterredRolePermissionDependencies : ObjectDependencies
            {
                internal ProjectRegisterredRolePermissionDependencies() : base()
                {
                }
            }
            /// <summary>
            /// Identifier strings differ, and the fourth name is the base descriptor's class name.
            /// </summary>
            internal ProjectRegisterredRolePermission() : 
                    base("e76fa0c9-21cf-5131-bc71-09a230e60f1e", "dc2017c5-563a-4f42-85a9-b5d06e0008c0", "ProjectRegisterredRolePermission", "RegisterredModelRolePermission") 
            {
                this.Properties = new ProjectRegisterredRolePermissionProperties(PropertiesOwner);
                // The parent link is IDRolePerm, matching the key used on the base descriptor in
                // ProjectOrModelRolePermissionDependencies.
                RegisterParentProperty(Properties.IDRolePerm);
            }
            public ProjectRegisterredRolePermissionProperties Properties { get; private set; }
            public ProjectRegisterredRolePermissionDependencies Dependencies { get; private set; }
            public RegisterredModelRolePermission BaseDescriptor { get { return ObjectDescriptors.RegisterredModelRolePermission; } }
            protected override bool Equals(ObjectDescriptor other)
            {
                // Example: with other = ObjectDescriptors.RegisterredModelRolePermission, other.Id
                // equals BaseDescriptor.Id, so the result is true.
                return (!object.ReferenceEquals(other, null) && ((System.Object) BaseDescriptor.Id).Equals(other.Id)) || base.Equals(other);
            }
            internal override void InitializeDependencies()
            {
                Dependencies = new ProjectRegisterredRolePermissionDependencies();
            }
            protected override ObjectDescriptor GetBaseDescriptor()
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
        /// <summary>
        /// Descriptor for roles whose BaseDescriptor is ProjectOrModelRole. Its properties repeat
        /// ProjectOrModelRoleProperties, but its dependencies lead to the Project-prefixed
        /// children.
        /// </summary>
        public sealed class ProjectRole : ObjectDescriptor
        {
            public sealed class ProjectRoleProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDProjectOrModel;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor ChildOrder;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
                /// <summary>
                /// Same seven names, positions and arguments as ProjectOrModelRoleProperties. A
                /// change there would leave the two out of step unless mirrored here.
                /// </summary>
                internal ProjectRoleProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
                    this.Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
                    this.Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
                    this.ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder", 4, 4, true, 0, true, owner));
                    this.IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
                    this.ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
                    this.IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
                }
            }

            /// <summary>
            /// Mirrors ProjectOrModelRoleDependencies, but each link targets
            /// ProjectRoleAuthorizationObject, ProjectRoleSetting or ProjectRolePermission.
            /// </summary>
            public sealed class ProjectRoleDependencies : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor ProjectRoleAuthorizationObject;
                public readonly ObjectDependencyDescriptor ProjectRoleSetting;
                public readonly ObjectDependencyDescriptor ProjectRolePermission;
                internal ProjectRoleDependencies() : base()
                {
                    // A ProjectRole's Id is matched by IDRole on ProjectRoleAuthorizationObject,
                    // which registers IDRole as its parent property.
                    this.ProjectRoleAuthorizationObject = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectRole, ObjectDescriptors.ProjectRole.Properties.Id, ObjectDescriptors.ProjectRoleAuthorizationObject, ObjectDescriptors.ProjectRoleAuthorizationObject.Properties.IDRole));
                    this.ProjectRoleSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectRole, ObjectDescriptors.ProjectRole.Properties.Id, ObjectDescriptors.ProjectRoleSetting, ObjectDescriptors.ProjectRoleSetting.Properties.IDRole));
                    // ProjectRolePermission's constructor also registers IDRole as its parent, so
                    // this link and that call agree.
                    this.ProjectRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectRole, ObjectDescriptors.ProjectRole.Properties.Id, ObjectDescriptors.ProjectRolePermission, ObjectDescriptors.ProjectRolePermission.Properties.IDRole));
                }
            }

            /// <summary>
            /// The fourth argument names ProjectOrModelRole, the same descriptor BaseDescriptor
            /// returns.
            /// </summary>
            internal ProjectRole() : 
                    base("c6c11da2-d8ac-53ea-a899-6a168b24950d", "cd60bf7e-4109-4131-a525-60a31e32f6e8", "ProjectRole", "ProjectOrModelRole") 
            {
                this.Properties = new ProjectRoleProperties(PropertiesOwner);
                // Parent link is IDProjectOrModel, as in the base role descriptor's first
                // property.
                RegisterParentProperty(Properties.IDProjectOrModel);
            }
            public ProjectRoleProperties Properties { get; private set; }
            public ProjectRoleDependencies Dependencies { get; private set; }
            public ProjectOrModelRole BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelRole; } }
            protected override bool Equals(ObjectDescriptor other)
            {
                // ProjectRole.Equals(ObjectDescriptors.ProjectOrModelRole) is true, because
                // other.Id is exactly BaseDescriptor.Id. The null guard keeps other.Id from being
                // read on null.
                return (!object.ReferenceEquals(other, null) && ((System.Object) BaseDescriptor.Id).Equals(other.Id)) || base.Equals(other);
            }
            internal override void InitializeDependencies()
            {
                // Builds the three links, which reads ObjectDescriptors.ProjectRole itself. This
                // is why it cannot run inside this descriptor's constructor.
                Dependencies = new ProjectRoleDependencies();
            }
            protected override ObjectDescriptor GetBaseDescriptor()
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
        /// <summary>
        /// Descriptor for records keyed by a ProjectRole and an authorization object. Its
        /// BaseDescriptor is ProjectOrModelRoleAuthorizationObject.
        /// </summary>
        public sealed class ProjectRoleAuthorizationObject : ObjectDescriptor
        {
            public sealed class ProjectRoleAuthorizationObjectProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDRole;
                public readonly PropertyDescriptor IDAuthorizationObject;
                internal ProjectRoleAuthorizationObjectProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
                    this.IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
                }
            }

            public sealed class ProjectRoleAuthorizationObjectDependencies : ObjectDependencies
            {
                internal ProjectRoleAuthorizationObjectDependencies() : base()
                {
                }
            }
            /// <summary>
            /// The second string equals both strings passed by
            /// ProjectOrModelRoleAuthorizationObject, and the fourth name matches that descriptor's
            /// fourth name. Only the first string and third name are its own.
            /// </summary>
            internal ProjectRoleAuthorizationObject() : 
                    base("5fca1946-b526-5603-99a3-8414e4083af1", "176e7c16-e41d-4d65-be10-b1e68aaecb6f", "ProjectRoleAuthorizationObject", "ModelRoleAuthorizationObject") 
            {
                this.Properties = new ProjectRoleAuthorizationObjectProperties(PropertiesOwner);
                // IDRole ties these records to a ProjectRole, the link ProjectRoleDependencies
                // registers.
                RegisterParentProperty(Properties.IDRole);
            }
            public ProjectRoleAuthorizationObjectProperties Properties { get; private set; }
            public ProjectRoleAuthorizationObjectDependencies Dependencies { get; private set; }
            public ProjectOrModelRoleAuthorizationObject BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelRoleAuthorizationObject; } }
            protected override bool Equals(ObjectDescriptor other)
            {
                // Matching ProjectOrModelRoleAuthorizationObject returns true here. That
                // descriptor's own Equals also returns true for this one, since it checks this
                // descriptor's BaseDescriptor, so the pair match from either side.
                return (!object.ReferenceEquals(other, null) && ((System.Object) BaseDescriptor.Id).Equals(other.Id)) || base.Equals(other);
            }
            internal override void InitializeDependencies()
            {
                // Empty dependencies; the call only replaces the null default.
                Dependencies = new ProjectRoleAuthorizationObjectDependencies();
            }
            protected override ObjectDescriptor GetBaseDescriptor()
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
        public sealed partial class ProjectRolePermission : ObjectDescriptor
        {
            /// <summary>
            /// The second string matches the first string of ProjectOrModelRolePermission, its
            /// BaseDescriptor, and the fourth name is that descriptor's name.
            /// </summary>
            internal ProjectRolePermission() : 
                    base("e048678d-268b-5d93-b518-727dca4e531f", "f8678808-7175-4f3c-a150-788b97b51179", "ProjectRolePermission", "ProjectOrModelRolePermission") 
            {
                this.Properties = new ProjectRolePermissionProperties(PropertiesOwner);
                // IDRole is the parent property, the same key ProjectRoleDependencies links to a
                // ProjectRole's Id.
                RegisterParentProperty(Properties.IDRole);
            }
            public ProjectRolePermissionProperties Properties { get; private set; }
            public ProjectRolePermissionDependencies Dependencies { get; private set; }
            public ProjectOrModelRolePermission BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelRolePermission; } }
            protected override bool Equals(ObjectDescriptor other)
            {
                // True for ObjectDescriptors.ProjectOrModelRolePermission, whose Id is
                // BaseDescriptor.Id; other cases fall through to base.Equals.
                return (!object.ReferenceEquals(other, null) && ((System.Object) BaseDescriptor.Id).Equals(other.Id)) || base.Equals(other);
            }
            internal override void InitializeDependencies()
            {
                // Deferred like the others, so Dependencies is null until this runs.
                Dependencies = new ProjectRolePermissionDependencies();
            }
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return BaseDescriptor;
            }
            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }
            /// <summary>
            /// Returns null if called before InitializeDependencies.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }
        }
    }
}
