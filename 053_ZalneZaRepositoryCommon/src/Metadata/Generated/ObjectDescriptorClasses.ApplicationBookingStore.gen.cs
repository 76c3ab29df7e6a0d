/*
 * Builds metadata descriptors for booking-store records and the records under them. Each
 * descriptor class creates its typed property set in its constructor, marks one property as the
 * link to its parent, and hands its typed Properties, Dependencies and BaseDescriptor to the
 * ObjectDescriptor base through the Get overrides. Each dependency pairs a descriptor's Id with a
 * property on a child descriptor, and that child registers the same property as its parent
 * property, giving chains such as ApplicationBookingStore to ApplicationBookingStoreRole to
 * ApplicationBookingStoreRolePermission to ApplicationBookingStoreRegisterredRolePermission.
 * Dependency sets are built only in InitializeDependencies, because their constructors read other
 * descriptors through ObjectDescriptors, which must already hold them. Apart from
 * ApplicationBookingStoreAlias, each descriptor with a constructor here names a separate base
 * descriptor and treats that base's Id as equal to itself.
 */
using System;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class ApplicationBookingStore : ObjectDescriptor
        {
            public sealed partial class ApplicationBookingStoreDependencies: ObjectDependencies
            {
                /// <summary>
                /// Registers the links from a booking store to the records that refer to it. Each
                /// ObjectDependencyDescriptor takes four arguments: ApplicationBookingStore, its Id
                /// property, a dependent descriptor, and the dependent property that holds that Id.
                /// RegisterDependency returns the descriptor, and the result is kept in a field
                /// named after the dependent type. All twelve entries read ObjectDescriptors, so
                /// every descriptor named here must already be created, with its Properties set,
                /// before this constructor runs.
                /// </summary>
                internal ApplicationBookingStoreDependencies()
                {
                    // The user-setting, role, preferred-role and user-permission children point
                    // back through IDProjectOrModel rather than through an
                    // IDApplicationBookingStore property. Each of those descriptors registers
                    // IDProjectOrModel as its parent property.
                    ApplicationBookingStoreUserSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStore, ObjectDescriptors.ApplicationBookingStore.Properties.Id, ObjectDescriptors.ApplicationBookingStoreUserSetting, ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IDProjectOrModel));
                    // Example: a report whose IDApplicationBookingStore equals a store's Id counts
                    // as a dependent of that store under this entry.
                    ApplicationReport = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStore, ObjectDescriptors.ApplicationBookingStore.Properties.Id, ObjectDescriptors.ApplicationReport, ObjectDescriptors.ApplicationReport.Properties.IDApplicationBookingStore));
                    // ApplicationParticipation refers to the store Id through a differently named
                    // property, IDBookingStore.
                    ApplicationParticipation = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStore, ObjectDescriptors.ApplicationBookingStore.Properties.Id, ObjectDescriptors.ApplicationParticipation, ObjectDescriptors.ApplicationParticipation.Properties.IDBookingStore));
                    ApplicationActivityLog = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStore, ObjectDescriptors.ApplicationBookingStore.Properties.Id, ObjectDescriptors.ApplicationActivityLog, ObjectDescriptors.ApplicationActivityLog.Properties.IDApplicationBookingStore));
                    ProjectConsolidation = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStore, ObjectDescriptors.ApplicationBookingStore.Properties.Id, ObjectDescriptors.ProjectConsolidation, ObjectDescriptors.ProjectConsolidation.Properties.IDApplicationBookingStore));
                    // Matches the alias descriptor below, whose constructor registers
                    // IDApplicationBookingStore as its parent property.
                    ApplicationBookingStoreAlias = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStore, ObjectDescriptors.ApplicationBookingStore.Properties.Id, ObjectDescriptors.ApplicationBookingStoreAlias, ObjectDescriptors.ApplicationBookingStoreAlias.Properties.IDApplicationBookingStore));
                    ApplicationBookingLock = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStore, ObjectDescriptors.ApplicationBookingStore.Properties.Id, ObjectDescriptors.ApplicationBookingLock, ObjectDescriptors.ApplicationBookingLock.Properties.IDApplicationBookingStore));
                    ApplicationBookingData = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStore, ObjectDescriptors.ApplicationBookingStore.Properties.Id, ObjectDescriptors.ApplicationBookingData, ObjectDescriptors.ApplicationBookingData.Properties.IDApplicationBookingStore));
                    // Links to ApplicationBookingStoreRole. That descriptor's own dependency set
                    // carries the chain on to role authorization objects, role settings and role
                    // permissions.
                    ApplicationBookingStoreRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStore, ObjectDescriptors.ApplicationBookingStore.Properties.Id, ObjectDescriptors.ApplicationBookingStoreRole, ObjectDescriptors.ApplicationBookingStoreRole.Properties.IDProjectOrModel));
                    ApplicationBookingStorePreferredRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStore, ObjectDescriptors.ApplicationBookingStore.Properties.Id, ObjectDescriptors.ApplicationBookingStorePreferredRole, ObjectDescriptors.ApplicationBookingStorePreferredRole.Properties.IDProjectOrModel));
                    ApplicationBookingStoreUserPermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStore, ObjectDescriptors.ApplicationBookingStore.Properties.Id, ObjectDescriptors.ApplicationBookingStoreUserPermission, ObjectDescriptors.ApplicationBookingStoreUserPermission.Properties.IDProjectOrModel));
                    ApplicationAttachment = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStore, ObjectDescriptors.ApplicationBookingStore.Properties.Id, ObjectDescriptors.ApplicationAttachment, ObjectDescriptors.ApplicationAttachment.Properties.IDApplicationBookingStore));
                }
            }

        }

        /// <summary>
        /// Describes alias records of a booking store. Unlike the other descriptors here, it passes
        /// the same id and the same name twice to the base constructor, returns its own
        /// ObjectDescriptors entry as BaseDescriptor, and keeps the inherited Equals.
        /// </summary>
        public sealed class ApplicationBookingStoreAlias : ObjectDescriptor
        {
            /// <summary>
            /// Typed property set for the alias. Each RegisterProperty result is kept in a readonly
            /// field, so callers reach the property as a named member.
            /// </summary>
            public sealed class ApplicationBookingStoreAliasProperties : ObjectProperties
            {
                /// <summary>
                /// Holds the Id of the owning booking store. The descriptor constructor registers
                /// this property as the parent property.
                /// </summary>
                public readonly PropertyDescriptor IDApplicationBookingStore;

                public readonly PropertyDescriptor IDProjectAlias;

                internal ApplicationBookingStoreAliasProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    // The two numeric arguments follow registration order, 1 then 2 here. A
                    // property appended to this set would follow the pattern with 3 and 3.
                    IDApplicationBookingStore = RegisterProperty(new PropertyDescriptor("IDApplicationBookingStore", 1, 1, false, 0, true, owner));
                    IDProjectAlias = RegisterProperty(new PropertyDescriptor("IDProjectAlias", 2, 2, false, 0, true, owner));
                }
            }

            /// <summary>
            /// Empty: no descriptor is registered as depending on an alias, so aliases end the
            /// chain below the store.
            /// </summary>
            public sealed class ApplicationBookingStoreAliasDependencies: ObjectDependencies
            {
                internal ApplicationBookingStoreAliasDependencies()
                {
                }
            }

            /// <summary>
            /// Both id arguments are the same value and both names are the type name. This matches
            /// a BaseDescriptor that returns this descriptor's own entry in ObjectDescriptors.
            /// </summary>
            internal ApplicationBookingStoreAlias() : base("8d070a21-1bdf-4bf4-b9bb-3218c2096157", "8d070a21-1bdf-4bf4-b9bb-3218c2096157", "ApplicationBookingStoreAlias", "ApplicationBookingStoreAlias")
            {
                // Properties must exist before RegisterParentProperty, which receives one of its
                // fields. PropertiesOwner is read from the base class, which is already
                // constructed at this point.
                Properties = new ApplicationBookingStoreAliasProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDApplicationBookingStore);
            }

            /// <summary>
            /// Assigned once, in the constructor. The private setter stops callers from replacing
            /// it.
            /// </summary>
            public ApplicationBookingStoreAliasProperties Properties { get; private set; }

            /// <summary>
            /// Hides the base Dependencies with the typed set. It stays null until
            /// InitializeDependencies runs, and GetDependencies returns that null as well.
            /// </summary>
            public new ApplicationBookingStoreAliasDependencies Dependencies { get; private set; }

            /// <summary>
            /// Returns the shared instance from ObjectDescriptors, not this. The two are the same
            /// object only when this instance is the one stored there.
            /// </summary>
            public ApplicationBookingStoreAlias BaseDescriptor {
                get
                {
                    return ObjectDescriptors.ApplicationBookingStoreAlias;
                }
            }

            /// <summary>
            /// Replaces the initial null with an empty dependency set. The set has no entries, so
            /// this does not read ObjectDescriptors.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ApplicationBookingStoreAliasDependencies();
            }

            /// <summary>
            /// Lets the base class reach the typed BaseDescriptor without knowing the concrete
            /// type. The next two overrides do the same for Properties and Dependencies.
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
        /// Describes preferred roles within a booking store and specialises
        /// PreferredModelRoleAuthorizationObject. The second id and name passed to the base match
        /// that base descriptor.
        /// </summary>
        public sealed class ApplicationBookingStorePreferredRole : ObjectDescriptor
        {
            public sealed class ApplicationBookingStorePreferredRoleProperties : ObjectProperties
            {
                /// <summary>
                /// Parent link: the booking store's dependency on this descriptor targets this
                /// property.
                /// </summary>
                public readonly PropertyDescriptor IDProjectOrModel;

                public readonly PropertyDescriptor IDAuthorizationObject;

                public readonly PropertyDescriptor IDRole;

                internal ApplicationBookingStorePreferredRoleProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    // All three keys are registered with the same arguments apart from name and
                    // position. They pass 0 where sized text properties such as the role's Name
                    // pass a non-zero value.
                    IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
                    IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
                    IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 3, 3, false, 0, true, owner));
                }
            }

            public sealed class ApplicationBookingStorePreferredRoleDependencies: ObjectDependencies
            {
                internal ApplicationBookingStorePreferredRoleDependencies()
                {
                }
            }

            /// <summary>
            /// The first id and name identify this specialised descriptor. The second pair names
            /// the base it specialises, the same descriptor that BaseDescriptor returns.
            /// </summary>
            internal ApplicationBookingStorePreferredRole() : base("dc4e4bea-9950-5db8-a9c0-eb802c7bd3db", "de2ac5c8-8454-4436-839e-62c8541a12c7", "ApplicationBookingStorePreferredRole", "PreferredModelRoleAuthorizationObject")
            {
                Properties = new ApplicationBookingStorePreferredRoleProperties(PropertiesOwner);
                // The parent is the booking store, reached through IDProjectOrModel.
                RegisterParentProperty(Properties.IDProjectOrModel);
            }

            public ApplicationBookingStorePreferredRoleProperties Properties { get; private set; }

            public new ApplicationBookingStorePreferredRoleDependencies Dependencies { get; private set; }

            /// <summary>
            /// Typed as the base descriptor's own class, so callers get its specific members
            /// without a cast.
            /// </summary>
            public PreferredModelRoleAuthorizationObject BaseDescriptor {
                get
                {
                    return ObjectDescriptors.PreferredModelRoleAuthorizationObject;
                }
            }

            /// <summary>
            /// Treats a descriptor whose Id equals the base descriptor's Id as equal to this one. A
            /// comparison against PreferredModelRoleAuthorizationObject therefore also matches this
            /// specialisation.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                // The null check guards the read of other.Id. A null argument skips straight to
                // base.Equals.
                if (!object.ReferenceEquals(other, null))
                {
                    if (BaseDescriptor.Id.Equals(other.Id))
                        return true;
                }

                // Reached for null or for an Id other than the base's. In those cases the
                // inherited comparison decides the result.
                return base.Equals(other);
            }

            /// <summary>
            /// Builds an empty set. No descriptor is registered as depending on preferred roles.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ApplicationBookingStorePreferredRoleDependencies();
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
        /// Describes registered role permissions and specialises RegisterredModelRolePermission.
        /// Its parent is a role-permission record, reached through IDRolePerm, which is the
        /// property targeted by ApplicationBookingStoreRolePermission's dependency.
        /// </summary>
        public sealed class ApplicationBookingStoreRegisterredRolePermission : ObjectDescriptor
        {
            public sealed class ApplicationBookingStoreRegisterredRolePermissionProperties : ObjectProperties
            {
                /// <summary>
                /// Holds the Id of the owning ApplicationBookingStoreRolePermission record and is
                /// registered as the parent property below.
                /// </summary>
                public readonly PropertyDescriptor IDRolePerm;

                public readonly PropertyDescriptor IDRegisterredApplication;

                internal ApplicationBookingStoreRegisterredRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDRolePerm = RegisterProperty(new PropertyDescriptor("IDRolePerm", 1, 1, false, 0, true, owner));
                    IDRegisterredApplication = RegisterProperty(new PropertyDescriptor("IDRegisterredApplication", 2, 2, false, 0, true, owner));
                }
            }

            /// <summary>
            /// Empty: this descriptor is the leaf of the chain that starts at the booking store.
            /// </summary>
            public sealed class ApplicationBookingStoreRegisterredRolePermissionDependencies: ObjectDependencies
            {
                internal ApplicationBookingStoreRegisterredRolePermissionDependencies()
                {
                }
            }

            /// <summary>
            /// The base pair names RegisterredModelRolePermission, the type that BaseDescriptor
            /// returns.
            /// </summary>
            internal ApplicationBookingStoreRegisterredRolePermission() : base("86fc9487-2d50-59fb-9e89-63c2a43fb4e1", "dc2017c5-563a-4f42-85a9-b5d06e0008c0", "ApplicationBookingStoreRegisterredRolePermission", "RegisterredModelRolePermission")
            {
                Properties = new ApplicationBookingStoreRegisterredRolePermissionProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDRolePerm);
            }

            public ApplicationBookingStoreRegisterredRolePermissionProperties Properties { get; private set; }

            public new ApplicationBookingStoreRegisterredRolePermissionDependencies Dependencies { get; private set; }

            public RegisterredModelRolePermission BaseDescriptor {
                get
                {
                    return ObjectDescriptors.RegisterredModelRolePermission;
                }
            }

            /// <summary>
            /// A match with RegisterredModelRolePermission's Id returns true before base.Equals is
            /// consulted. Null and any other Id fall through to the base.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null))
                {
                    if (BaseDescriptor.Id.Equals(other.Id))
                        return true;
                }

                return base.Equals(other);
            }

            internal override void InitializeDependencies()
            {
                Dependencies = new ApplicationBookingStoreRegisterredRolePermissionDependencies();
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
        /// Describes roles defined in a booking store and specialises ProjectOrModelRole. It sits
        /// mid-chain: the store points at it through IDProjectOrModel, and it points at three child
        /// descriptors through their IDRole properties.
        /// </summary>
        public sealed class ApplicationBookingStoreRole : ObjectDescriptor
        {
            public sealed class ApplicationBookingStoreRoleProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDProjectOrModel;

                public readonly PropertyDescriptor Name;

                public readonly PropertyDescriptor Description;

                public readonly PropertyDescriptor ChildOrder;

                public readonly PropertyDescriptor IDProjectContent;

                public readonly PropertyDescriptor ProjectContentState;

                public readonly PropertyDescriptor IsProjectContentProtected;

                internal ApplicationBookingStoreRoleProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    // The parent link is registered first. The parent property need not come
                    // first, though: ApplicationBookingStoreUserPermission registers its
                    // IDProjectOrModel third.
                    IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
                    // Name and Description pass sizes of 50 and 200, where key properties pass 0.
                    // Description, ChildOrder and IDProjectContent pass true as the first flag,
                    // while Name passes false.
                    Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
                    ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder", 4, 4, true, 0, true, owner));
                    // The trio IDProjectContent, ProjectContentState and IsProjectContentProtected
                    // recurs in the role, role-permission and role-setting property sets. In each
                    // of them, IDProjectContent passes true as the first flag and the other two
                    // pass false.
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
                }
            }

            /// <summary>
            /// Three links, each keyed on the role's Id and pointing into a child's IDRole.
            /// </summary>
            public sealed class ApplicationBookingStoreRoleDependencies: ObjectDependencies
            {
                /// <summary>
                /// Each readonly field keeps the descriptor returned by RegisterDependency, so
                /// callers can reach one link by name.
                /// </summary>
                public readonly ObjectDependencyDescriptor ApplicationBookingStoreRoleAuthorizationObject;

                public readonly ObjectDependencyDescriptor ApplicationBookingStoreRoleSetting;

                public readonly ObjectDependencyDescriptor ApplicationBookingStoreRolePermission;

                internal ApplicationBookingStoreRoleDependencies()
                {
                    // Each target descriptor registers this IDRole as its own parent property, so
                    // the downward link and the child's parent link name the same property.
                    ApplicationBookingStoreRoleAuthorizationObject = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStoreRole, ObjectDescriptors.ApplicationBookingStoreRole.Properties.Id, ObjectDescriptors.ApplicationBookingStoreRoleAuthorizationObject, ObjectDescriptors.ApplicationBookingStoreRoleAuthorizationObject.Properties.IDRole));
                    ApplicationBookingStoreRoleSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStoreRole, ObjectDescriptors.ApplicationBookingStoreRole.Properties.Id, ObjectDescriptors.ApplicationBookingStoreRoleSetting, ObjectDescriptors.ApplicationBookingStoreRoleSetting.Properties.IDRole));
                    ApplicationBookingStoreRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStoreRole, ObjectDescriptors.ApplicationBookingStoreRole.Properties.Id, ObjectDescriptors.ApplicationBookingStoreRolePermission, ObjectDescriptors.ApplicationBookingStoreRolePermission.Properties.IDRole));
                }
            }

            /// <summary>
            /// The base pair names ProjectOrModelRole, matching BaseDescriptor.
            /// </summary>
            internal ApplicationBookingStoreRole() : base("a9168695-03be-5db4-8e38-1eaf53447caa", "cd60bf7e-4109-4131-a525-60a31e32f6e8", "ApplicationBookingStoreRole", "ProjectOrModelRole")
            {
                Properties = new ApplicationBookingStoreRoleProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDProjectOrModel);
            }

            public ApplicationBookingStoreRoleProperties Properties { get; private set; }

            public new ApplicationBookingStoreRoleDependencies Dependencies { get; private set; }

            public ProjectOrModelRole BaseDescriptor {
                get
                {
                    return ObjectDescriptors.ProjectOrModelRole;
                }
            }

            /// <summary>
            /// Same base-Id equality as the other specialised descriptors, here against
            /// ProjectOrModelRole.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null))
                {
                    if (BaseDescriptor.Id.Equals(other.Id))
                        return true;
                }

                return base.Equals(other);
            }

            /// <summary>
            /// Unlike the empty sets, this constructor reads ObjectDescriptors for the role and its
            /// three children, so all four must already be created when this is called.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ApplicationBookingStoreRoleDependencies();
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
        /// Describes the pairing of a role with an authorization object and specialises
        /// ProjectOrModelRoleAuthorizationObject. Its parent is the role, reached through IDRole.
        /// </summary>
        public sealed class ApplicationBookingStoreRoleAuthorizationObject : ObjectDescriptor
        {
            public sealed class ApplicationBookingStoreRoleAuthorizationObjectProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDRole;

                public readonly PropertyDescriptor IDAuthorizationObject;

                internal ApplicationBookingStoreRoleAuthorizationObjectProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    // IDRole is the property that the role's first dependency targets.
                    IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
                    IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
                }
            }

            /// <summary>
            /// Empty set: no descriptor is registered as depending on this one.
            /// </summary>
            public sealed class ApplicationBookingStoreRoleAuthorizationObjectDependencies: ObjectDependencies
            {
                internal ApplicationBookingStoreRoleAuthorizationObjectDependencies()
                {
                }
            }

            internal ApplicationBookingStoreRoleAuthorizationObject() : base("0ec9a0e1-d5f3-52ed-a781-43bc6070796e", "176e7c16-e41d-4d65-be10-b1e68aaecb6f", "ApplicationBookingStoreRoleAuthorizationObject", "ModelRoleAuthorizationObject")
            {
                Properties = new ApplicationBookingStoreRoleAuthorizationObjectProperties(PropertiesOwner);
                // Registers IDRole as the parent property, completing the link that
                // ApplicationBookingStoreRoleDependencies makes from the other side.
                RegisterParentProperty(Properties.IDRole);
            }

            public ApplicationBookingStoreRoleAuthorizationObjectProperties Properties { get; private set; }

            public new ApplicationBookingStoreRoleAuthorizationObjectDependencies Dependencies { get; private set; }

            public ProjectOrModelRoleAuthorizationObject BaseDescriptor {
                get
                {
                    return ObjectDescriptors.ProjectOrModelRoleAuthorizationObject;
                }
            }

            /// <summary>
            /// A match with ProjectOrModelRoleAuthorizationObject's Id makes this return true.
            /// Otherwise base.Equals decides.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null))
                {
                    if (BaseDescriptor.Id.Equals(other.Id))
                        return true;
                }

                return base.Equals(other);
            }

            internal override void InitializeDependencies()
            {
                Dependencies = new ApplicationBookingStoreRoleAuthorizationObjectDependencies();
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
        /// Describes permissions granted to a role and specialises ProjectOrModelRolePermission. It
        /// is a child of the role through IDRole, and through its own Id it is the parent of
        /// registered role permissions.
        /// </summary>
        public sealed class ApplicationBookingStoreRolePermission : ObjectDescriptor
        {
            public sealed class ApplicationBookingStoreRolePermissionProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDRole;

                public readonly PropertyDescriptor IDPermission;

                public readonly PropertyDescriptor IDProjectContent;

                public readonly PropertyDescriptor ProjectContentState;

                public readonly PropertyDescriptor IsProjectContentProtected;

                internal ApplicationBookingStoreRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    // IDRole is registered as the parent property and is the property targeted by
                    // the role's permission dependency.
                    IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
                    IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 2, 2, false, 0, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 3, 3, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 4, 4, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 5, 5, false, 0, true, owner));
                }
            }

            public sealed class ApplicationBookingStoreRolePermissionDependencies: ObjectDependencies
            {
                /// <summary>
                /// The only outgoing link: this descriptor's Id into IDRolePerm of
                /// ApplicationBookingStoreRegisterredRolePermission.
                /// </summary>
                public readonly ObjectDependencyDescriptor ApplicationBookingStoreRegisterredRolePermission;

                internal ApplicationBookingStoreRolePermissionDependencies()
                {
                    // Reads both descriptors from ObjectDescriptors, so the
                    // registered-role-permission descriptor must exist before this set is built.
                    ApplicationBookingStoreRegisterredRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingStoreRolePermission, ObjectDescriptors.ApplicationBookingStoreRolePermission.Properties.Id, ObjectDescriptors.ApplicationBookingStoreRegisterredRolePermission, ObjectDescriptors.ApplicationBookingStoreRegisterredRolePermission.Properties.IDRolePerm));
                }
            }

            /// <summary>
            /// The base pair names ProjectOrModelRolePermission, matching BaseDescriptor.
            /// </summary>
            internal ApplicationBookingStoreRolePermission() : base("70e99fcf-d303-5868-b2f2-6123583744ee", "f8678808-7175-4f3c-a150-788b97b51179", "ApplicationBookingStoreRolePermission", "ProjectOrModelRolePermission")
            {
                Properties = new ApplicationBookingStoreRolePermissionProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDRole);
            }

            public ApplicationBookingStoreRolePermissionProperties Properties { get; private set; }

            public new ApplicationBookingStoreRolePermissionDependencies Dependencies { get; private set; }

            public ProjectOrModelRolePermission BaseDescriptor {
                get
                {
                    return ObjectDescriptors.ProjectOrModelRolePermission;
                }
            }

            /// <summary>
            /// Same base-Id equality, here against ProjectOrModelRolePermission.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null))
                {
                    if (BaseDescriptor.Id.Equals(other.Id))
                        return true;
                }

                return base.Equals(other);
            }

            internal override void InitializeDependencies()
            {
                // Unlike the empty sets built by most leaf descriptors, this set registers one
                // entry, so it depends on ObjectDescriptors being populated.
                Dependencies = new ApplicationBookingStoreRolePermissionDependencies();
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
        /// Describes per-role setting values and specialises ProjectOrModelRoleSetting. It is a
        /// child of the role through IDRole and has no children of its own.
        /// </summary>
        public sealed class ApplicationBookingStoreRoleSetting : ObjectDescriptor
        {
            public sealed class ApplicationBookingStoreRoleSettingProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDRole;

                public readonly PropertyDescriptor IDSetting;

                public readonly PropertyDescriptor Value;

                public readonly PropertyDescriptor IDProjectContent;

                public readonly PropertyDescriptor ProjectContentState;

                public readonly PropertyDescriptor IsProjectContentProtected;

                internal ApplicationBookingStoreRoleSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
                    IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 2, 2, false, 0, true, owner));
                    // Value passes the largest size in this document, 2000, and shares the true
                    // first flag with IDProjectContent.
                    Value = RegisterProperty(new PropertyDescriptor("Value", 3, 3, true, 2000, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 4, 4, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 5, 5, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 6, 6, false, 0, true, owner));
                }
            }

            public sealed class ApplicationBookingStoreRoleSettingDependencies: ObjectDependencies
            {
                internal ApplicationBookingStoreRoleSettingDependencies()
                {
                }
            }

            internal ApplicationBookingStoreRoleSetting() : base("07782138-f003-5e4c-b3aa-af0d60d50b0e", "d4eb130a-f810-480e-a86e-8a69b8d39642", "ApplicationBookingStoreRoleSetting", "ProjectOrModelRoleSetting")
            {
                Properties = new ApplicationBookingStoreRoleSettingProperties(PropertiesOwner);
                // Registers IDRole as the parent property, matching the role's setting dependency.
                RegisterParentProperty(Properties.IDRole);
            }

            public ApplicationBookingStoreRoleSettingProperties Properties { get; private set; }

            public new ApplicationBookingStoreRoleSettingDependencies Dependencies { get; private set; }

            public ProjectOrModelRoleSetting BaseDescriptor {
                get
                {
                    return ObjectDescriptors.ProjectOrModelRoleSetting;
                }
            }

            /// <summary>
            /// Same base-Id equality, here against ProjectOrModelRoleSetting.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null))
                {
                    if (BaseDescriptor.Id.Equals(other.Id))
                        return true;
                }

                return base.Equals(other);
            }

            internal override void InitializeDependencies()
            {
                Dependencies = new ApplicationBookingStoreRoleSettingDependencies();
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
        /// Describes permissions within a booking store that pair a permission with an
        /// authorization object, and specialises ProjectOrModelUserPermission.
        /// </summary>
        public sealed class ApplicationBookingStoreUserPermission : ObjectDescriptor
        {
            public sealed class ApplicationBookingStoreUserPermissionProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDPermission;

                public readonly PropertyDescriptor IDAuthorizationObject;

                public readonly PropertyDescriptor IDProjectOrModel;

                internal ApplicationBookingStoreUserPermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 1, 1, false, 0, true, owner));
                    IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
                    // IDProjectOrModel is registered third but is still the parent property, so
                    // position and parent link are independent.
                    IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 3, 3, false, 0, true, owner));
                }
            }

            public sealed class ApplicationBookingStoreUserPermissionDependencies: ObjectDependencies
            {
                internal ApplicationBookingStoreUserPermissionDependencies()
                {
                }
            }

            internal ApplicationBookingStoreUserPermission() : base("e828096b-6bba-5dc7-a736-b8942e75374f", "a0501b9f-0cc7-421d-b9a9-3abf99f47f5a", "ApplicationBookingStoreUserPermission", "ProjectOrModelUserPermission")
            {
                Properties = new ApplicationBookingStoreUserPermissionProperties(PropertiesOwner);
                // The booking store's dependency on user permissions targets this same property.
                RegisterParentProperty(Properties.IDProjectOrModel);
            }

            public ApplicationBookingStoreUserPermissionProperties Properties { get; private set; }

            public new ApplicationBookingStoreUserPermissionDependencies Dependencies { get; private set; }

            public ProjectOrModelUserPermission BaseDescriptor {
                get
                {
                    return ObjectDescriptors.ProjectOrModelUserPermission;
                }
            }

            /// <summary>
            /// Same base-Id equality, here against ProjectOrModelUserPermission.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null))
                {
                    if (BaseDescriptor.Id.Equals(other.Id))
                        return true;
                }

                return base.Equals(other);
            }

            internal override void InitializeDependencies()
            {
                Dependencies = new ApplicationBookingStoreUserPermissionDependencies();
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

        public sealed partial class ApplicationBookingStoreUserSetting : ObjectDescriptor
        {
            public sealed partial class ApplicationBookingStoreUserSettingProperties : ObjectProperties
            {
                /// <summary>
                /// Parent link to the booking store. The constructor below registers it as the
                /// parent property, and the store's user-setting dependency targets it.
                /// </summary>
                public readonly PropertyDescriptor IDProjectOrModel;

                public readonly PropertyDescriptor IDAuthorizationObject;

                public readonly PropertyDescriptor IDSetting;

                /// <summary>
                /// The setting value stored for the authorization object and setting identified by
                /// the two fields above.
                /// </summary>
                public readonly PropertyDescriptor Value;

                /// <summary>
                /// Part of the same IDProjectContent, ProjectContentState and
                /// IsProjectContentProtected trio that the role, role-permission and role-setting
                /// sets carry.
                /// </summary>
                public readonly PropertyDescriptor IDProjectContent;

                public readonly PropertyDescriptor ProjectContentState;

                public readonly PropertyDescriptor IsProjectContentProtected;
            }

            /// <summary>
            /// Sets up the property set and the parent link only. Dependencies is left for
            /// InitializeDependencies.
            /// </summary>
            internal ApplicationBookingStoreUserSetting() : base("b0613278-12f9-5696-ae8a-2e79a3b87711", "3e2aba6c-6ea6-4539-8145-0a63b96523a2", "ApplicationBookingStoreUserSetting", "ProjectOrModelUserSetting")
            {
                Properties = new ApplicationBookingStoreUserSettingProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDProjectOrModel);
            }

            public ApplicationBookingStoreUserSettingProperties Properties { get; private set; }

            public new ApplicationBookingStoreUserSettingDependencies Dependencies { get; private set; }

            public ProjectOrModelUserSetting BaseDescriptor {
                get
                {
                    return ObjectDescriptors.ProjectOrModelUserSetting;
                }
            }

            /// <summary>
            /// Same base-Id equality, here against ProjectOrModelUserSetting.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null))
                {
                    if (BaseDescriptor.Id.Equals(other.Id))
                        return true;
                }

                return base.Equals(other);
            }

            /// <summary>
            /// Builds the typed dependency set. Until this runs, Dependencies and GetDependencies
            /// both yield null.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ApplicationBookingStoreUserSettingDependencies();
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
            /// As in the other descriptors here, this returns null until InitializeDependencies has
            /// run.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }
        }
    }
}
