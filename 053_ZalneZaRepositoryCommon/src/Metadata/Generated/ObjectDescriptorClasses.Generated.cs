/*
 * Defines descriptor classes for persisted object types. Each descriptor passes two identifiers
 * and two names to ObjectDescriptor, builds a Properties object that registers one
 * PropertyDescriptor per column in a fixed sequence, and usually names one of those columns as its
 * parent link. Dependencies are built later, in InitializeDependencies, because their constructors
 * read other descriptors from ObjectDescriptors, which must already exist by then. The links shown
 * form a tree: ModelingModel's Id feeds its user permissions, preferred roles, user settings and
 * roles. Each role's Id feeds its authorization objects, settings and permissions, and each role
 * permission's Id feeds registered role permissions.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class MetaTableType : ObjectDescriptor
        {
            /// <summary>
            /// Registers three columns, Name, Description and Enum, against the owner it is given.
            /// Both integer arguments of each PropertyDescriptor equal the column's place in this
            /// sequence: 1, 2 and 3.
            /// </summary>
            public sealed class MetaTableTypeProperties : ObjectProperties
            {
                /// <summary>
                /// These fields are readonly, so each keeps the one descriptor registered for it by
                /// the constructor below and cannot be replaced afterwards.
                /// </summary>
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Enum;

                // properties constructor
                internal MetaTableTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    // The field stores the value RegisterProperty hands back, so the registered
                    // descriptor and the public field are the same object. A column appended here
                    // would follow the pattern with 4 and 4.
                    this.Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    // Description differs from Name only in the fourth argument (true instead of
                    // false) and the fifth (200 instead of 50). The same pairing recurs for Name
                    // and Description throughout this file.
                    this.Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    // Enum gets 0 as its fifth argument, as do the ID, state and flag columns
                    // elsewhere in this file.
                    this.Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
                }
            }

            /// <summary>
            /// Registers nothing, so no child type is linked to MetaTableType through this class.
            /// </summary>
            public sealed class MetaTableTypeDependencies : ObjectDependencies
            {
                // dependencies constructor
                internal MetaTableTypeDependencies()
                {

                }
            }
        }

        /// <summary>
        /// Root of the tree in this file: its Id is the parent key for four child types. It is its
        /// own base: the constructor repeats one identifier and one name, and BaseDescriptor
        /// returns the ModelingModel entry of ObjectDescriptors. Unlike the descriptors that
        /// follow, it keeps the inherited Equals.
        /// </summary>
        public sealed class ModelingModel : ObjectDescriptor
        {
            // constructor
            internal ModelingModel() :
                base("5bef63b4-8508-41b9-b266-137c9c75551d", "5bef63b4-8508-41b9-b266-137c9c75551d", "ModelingModel", "ModelingModel")
            {
                // Properties must be assigned before the next line, which reads
                // this.Properties.IDProject. With the two lines swapped, the constructor would
                // throw a NullReferenceException.
                this.Properties = new ModelingModelProperties(this.PropertiesOwner);
                // IDProject is the upward link to the owning project. None of the dependencies in
                // this file point at it.
                this.RegisterParentProperty(this.Properties.IDProject);
            }

            /// <summary>
            /// Set once in the constructor; the private setter stops outside code from replacing
            /// it.
            /// </summary>
            public ModelingModelProperties Properties { get; private set; }
            /// <summary>
            /// Null from construction until InitializeDependencies runs, so reading it or
            /// GetDependencies before then yields null.
            /// </summary>
            public ModelingModelDependencies Dependencies { get; private set; }
            /// <summary>
            /// Looks up the shared ObjectDescriptors entry on every call instead of storing a
            /// reference, so it works only once that entry has been assigned.
            /// </summary>
            public ModelingModel BaseDescriptor { get { return ObjectDescriptors.ModelingModel; } }

            /// <summary>
            /// Nine columns in sequence 1 to 9. The parent link IDProject comes first, and the
            /// three project-content columns close the list.
            /// </summary>
            public sealed class ModelingModelProperties : ObjectProperties
            {
                /// <summary>
                /// Typed handles to the registered columns. Id is not declared here and comes from
                /// ObjectProperties, which is why the dependency descriptors can read
                /// ModelingModel.Properties.Id.
                /// </summary>
                public readonly PropertyDescriptor IDProject;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor IDNameProjectSharedString;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor OlapDatabase;
                public readonly PropertyDescriptor ModelType;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;

                // properties constructor
                internal ModelingModelProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    // Registered first, with false as its fourth argument and 0 as its fifth, like
                    // the other ID links in this file.
                    this.IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 1, 1, false, 0, true, owner));
                    this.Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
                    // IDNameProjectSharedString sits at 3, directly after Name, and uses false and
                    // 0 like the other required IDs here.
                    this.IDNameProjectSharedString = RegisterProperty(new PropertyDescriptor("IDNameProjectSharedString", 3, 3, false, 0, true, owner));
                    // Description, OlapDatabase and ModelType all take true as their fourth
                    // argument. Their fifth arguments are 200, 300 and 255.
                    this.Description = RegisterProperty(new PropertyDescriptor("Description", 4, 4, true, 200, true, owner));
                    this.OlapDatabase = RegisterProperty(new PropertyDescriptor("OlapDatabase", 5, 5, true, 300, true, owner));
                    this.ModelType = RegisterProperty(new PropertyDescriptor("ModelType", 6, 6, true, 255, true, owner));
                    // IDProjectContent takes true where ProjectContentState and
                    // IsProjectContentProtected take false. The same three-column tail appears in
                    // the role, role-permission, role-setting and user-setting descriptors, always
                    // in this order.
                    this.IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 7, 7, true, 0, true, owner));
                    this.ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 8, 8, false, 0, true, owner));
                    this.IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 9, 9, false, 0, true, owner));
                    
                }
            }

            /// <summary>
            /// Lists the four child types whose IDProjectOrModel column points at a ModelingModel's
            /// Id.
            /// </summary>
            public sealed class ModelingModelDependencies : ObjectDependencies
            {
                /// <summary>
                /// Each field holds the descriptor returned by RegisterDependency, so callers can
                /// reach a specific link by name.
                /// </summary>
                public readonly ObjectDependencyDescriptor ModelingModelUserPermission;
                public readonly ObjectDependencyDescriptor ModelingModelPreferredRole;
                public readonly ObjectDependencyDescriptor ModelingModelUserSetting;
                public readonly ObjectDependencyDescriptor ModelingModelRole;


                // dependencies constructor
                internal ModelingModelDependencies()
                {
                    // Arguments run parent descriptor, parent key column, child descriptor, child
                    // column. For example, this line joins ModelingModel.Id to
                    // ModelingModelUserPermission.IDProjectOrModel. It reads
                    // ObjectDescriptors.ModelingModel itself, so it can only run after that entry
                    // is set.
                    this.ModelingModelUserPermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ModelingModel, ObjectDescriptors.ModelingModel.Properties.Id, ObjectDescriptors.ModelingModelUserPermission, ObjectDescriptors.ModelingModelUserPermission.Properties.IDProjectOrModel));
                    // The child column in all four links is IDProjectOrModel, the same column each
                    // child registers as its parent property in its own constructor.
                    this.ModelingModelPreferredRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ModelingModel, ObjectDescriptors.ModelingModel.Properties.Id, ObjectDescriptors.ModelingModelPreferredRole, ObjectDescriptors.ModelingModelPreferredRole.Properties.IDProjectOrModel));
                    this.ModelingModelUserSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ModelingModel, ObjectDescriptors.ModelingModel.Properties.Id, ObjectDescriptors.ModelingModelUserSetting, ObjectDescriptors.ModelingModelUserSetting.Properties.IDProjectOrModel));
                    // Roles get their own dependency class below, so a role links down further to
                    // its authorization objects, settings and permissions.
                    this.ModelingModelRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ModelingModel, ObjectDescriptors.ModelingModel.Properties.Id, ObjectDescriptors.ModelingModelRole, ObjectDescriptors.ModelingModelRole.Properties.IDProjectOrModel));

                }
            }

            /// <summary>
            /// Kept out of the constructor because the dependency constructor dereferences other
            /// ObjectDescriptors entries and their Properties. Calling it before those entries
            /// exist would throw. Calling it again would replace Dependencies with a fresh
            /// instance.
            /// </summary>
            internal override void InitializeDependencies()
            {
                // Replaces the null Dependencies with the four registered links.
                this.Dependencies = new ModelingModelDependencies();
            }

            /// <summary>
            /// Exposes BaseDescriptor through the untyped ObjectDescriptor API. For ModelingModel,
            /// this is the ModelingModel entry itself.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }

            /// <summary>
            /// Returns the typed Properties object through its ObjectProperties base type, giving
            /// base-class code access to the registered columns.
            /// </summary>
            protected override ObjectProperties GetProperties()
            {
                return this.Properties;
            }

            /// <summary>
            /// Returns null until InitializeDependencies has run.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                return this.Dependencies;
            }
        }

        /// <summary>
        /// A child of ModelingModel, built on PreferredModelRoleAuthorizationObject. The fourth
        /// base argument names that base type, and the second identifier differs from the first. It
        /// registers no children of its own.
        /// </summary>
        public sealed class ModelingModelPreferredRole : ObjectDescriptor
        {
            // constructor
            internal ModelingModelPreferredRole() :
                base("efb5e83a-8fc1-5bb6-81f7-6290d389c7dc", "de2ac5c8-8454-4436-839e-62c8541a12c7", "ModelingModelPreferredRole", "PreferredModelRoleAuthorizationObject")
            {
                // Built before RegisterParentProperty so that this.Properties.IDProjectOrModel
                // exists when the next line reads it.
                this.Properties = new ModelingModelPreferredRoleProperties(this.PropertiesOwner);
                // IDProjectOrModel is the column ModelingModelDependencies uses to join this type
                // to ModelingModel.Id.
                this.RegisterParentProperty(this.Properties.IDProjectOrModel);
            }

            public ModelingModelPreferredRoleProperties Properties { get; private set; }
            public ModelingModelPreferredRoleDependencies Dependencies { get; private set; }
            /// <summary>
            /// Re-reads ObjectDescriptors.PreferredModelRoleAuthorizationObject on each call, and
            /// Equals below depends on it. Comparing before that entry is set would therefore
            /// throw.
            /// </summary>
            public PreferredModelRoleAuthorizationObject BaseDescriptor { get { return ObjectDescriptors.PreferredModelRoleAuthorizationObject; } }

            /// <summary>
            /// Lets this descriptor match its base: an other whose Id equals
            /// PreferredModelRoleAuthorizationObject's Id compares equal even though it is a
            /// different descriptor. Anything else is left to ObjectDescriptor's comparison.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                // object.ReferenceEquals tests for null without going through any == operator
                // ObjectDescriptor may define. The null check also guards other.Id from a
                // NullReferenceException.
                if (!object.ReferenceEquals(other, null) && this.BaseDescriptor.Id.Equals(other.Id))
                {
                    return true;
                }
                // Reached when other is null or carries an Id different from the base
                // descriptor's.
                return base.Equals(other);
            }


            /// <summary>
            /// Three columns: the parent link, IDAuthorizationObject and IDRole. All use false and
            /// 0, so every column here follows the required-ID pattern.
            /// </summary>
            public sealed class ModelingModelPreferredRoleProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDProjectOrModel;
                public readonly PropertyDescriptor IDAuthorizationObject;
                public readonly PropertyDescriptor IDRole;

                // properties constructor
                internal ModelingModelPreferredRoleProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    // Registered first at 1 and 1. This is the column the constructor above passes
                    // to RegisterParentProperty.
                    this.IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
                    this.IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
                    this.IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 3, 3, false, 0, true, owner));
                    
                }
            }

            /// <summary>
            /// Registers nothing, so this is a leaf in the tree.
            /// </summary>
            public sealed class ModelingModelPreferredRoleDependencies : ObjectDependencies
            {

                // dependencies constructor
                internal ModelingModelPreferredRoleDependencies()
                {

                }
            }

            /// <summary>
            /// Builds the empty dependency set. It must still be called, or Dependencies and
            /// GetDependencies stay null.
            /// </summary>
            internal override void InitializeDependencies()
            {
                this.Dependencies = new ModelingModelPreferredRoleDependencies();
            }

            /// <summary>
            /// Returns the PreferredModelRoleAuthorizationObject entry, which differs from this
            /// descriptor.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }

            protected override ObjectProperties GetProperties()
            {
                return this.Properties;
            }

            protected override ObjectDependencies GetDependencies()
            {
                return this.Dependencies;
            }
        }

        /// <summary>
        /// A leaf at the bottom of the role branch. Its IDRolePerm column receives
        /// ModelingModelRolePermission's Id through ModelingModelRolePermissionDependencies. Its
        /// base is RegisterredModelRolePermission, matching the fourth constructor argument.
        /// </summary>
        public sealed class ModelingModelRegisterredRolePermission : ObjectDescriptor
        {
            // constructor
            internal ModelingModelRegisterredRolePermission() :
                base("8bc66350-7202-5bd0-a19c-f45d83a846af", "dc2017c5-563a-4f42-85a9-b5d06e0008c0", "ModelingModelRegisterredRolePermission", "RegisterredModelRolePermission")
            {
                // Properties are assigned first because the next line reads IDRolePerm from them.
                this.Properties = new ModelingModelRegisterredRolePermissionProperties(this.PropertiesOwner);
                // IDRolePerm is the parent link here, not IDRole, so this type hangs under role
                // permissions rather than directly under roles.
                this.RegisterParentProperty(this.Properties.IDRolePerm);
            }

            public ModelingModelRegisterredRolePermissionProperties Properties { get; private set; }
            public ModelingModelRegisterredRolePermissionDependencies Dependencies { get; private set; }
            /// <summary>
            /// Used by Equals below, so a RegisterredModelRolePermission descriptor with the same
            /// Id matches this one.
            /// </summary>
            public RegisterredModelRolePermission BaseDescriptor { get { return ObjectDescriptors.RegisterredModelRolePermission; } }

            /// <summary>
            /// Returns true for any non-null other whose Id equals RegisterredModelRolePermission's
            /// Id. Otherwise the base comparison decides.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null) && this.BaseDescriptor.Id.Equals(other.Id))
                {
                    return true;
                }
                return base.Equals(other);
            }


            /// <summary>
            /// Two columns, each using false and 0. The parent link comes first.
            /// </summary>
            public sealed class ModelingModelRegisterredRolePermissionProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDRolePerm;
                public readonly PropertyDescriptor IDRegisterredApplication;

                // properties constructor
                internal ModelingModelRegisterredRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDRolePerm = RegisterProperty(new PropertyDescriptor("IDRolePerm", 1, 1, false, 0, true, owner));
                    // IDRegisterredApplication is registered at 2 and 2, after the parent link.
                    this.IDRegisterredApplication = RegisterProperty(new PropertyDescriptor("IDRegisterredApplication", 2, 2, false, 0, true, owner));
                    
                }
            }

            /// <summary>
            /// Empty: nothing in this file hangs below registered role permissions.
            /// </summary>
            public sealed class ModelingModelRegisterredRolePermissionDependencies : ObjectDependencies
            {

                // dependencies constructor
                internal ModelingModelRegisterredRolePermissionDependencies()
                {

                }
            }

            /// <summary>
            /// Deferred like the others. Until it runs, GetDependencies returns null for this type.
            /// </summary>
            internal override void InitializeDependencies()
            {
                this.Dependencies = new ModelingModelRegisterredRolePermissionDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }

            protected override ObjectProperties GetProperties()
            {
                return this.Properties;
            }

            protected override ObjectDependencies GetDependencies()
            {
                return this.Dependencies;
            }
        }

        /// <summary>
        /// Middle of the tree: a child of ModelingModel through IDProjectOrModel and the parent of
        /// three types through its Id. Its base is ProjectOrModelRole.
        /// </summary>
        public sealed class ModelingModelRole : ObjectDescriptor
        {
            // constructor
            internal ModelingModelRole() :
                base("e1771043-2d66-5bc5-a3f3-f06bb604330f", "cd60bf7e-4109-4131-a525-60a31e32f6e8", "ModelingModelRole", "ProjectOrModelRole")
            {
                this.Properties = new ModelingModelRoleProperties(this.PropertiesOwner);
                // Matches the child column in ModelingModelDependencies' ModelingModelRole link.
                this.RegisterParentProperty(this.Properties.IDProjectOrModel);
            }

            public ModelingModelRoleProperties Properties { get; private set; }
            public ModelingModelRoleDependencies Dependencies { get; private set; }
            /// <summary>
            /// Returns the ProjectOrModelRole entry. Equals below compares other.Id against that
            /// entry's Id.
            /// </summary>
            public ProjectOrModelRole BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelRole; } }

            /// <summary>
            /// For example, a ProjectOrModelRole descriptor passed in with the base Id makes this
            /// return true at the first check, without reaching base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null) && this.BaseDescriptor.Id.Equals(other.Id))
                {
                    return true;
                }
                return base.Equals(other);
            }


            /// <summary>
            /// Seven columns: the parent link, Name and Description, ChildOrder, and the
            /// project-content tail.
            /// </summary>
            public sealed class ModelingModelRoleProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDProjectOrModel;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor ChildOrder;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;

                // properties constructor
                internal ModelingModelRoleProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
                    // Name and Description repeat the 50 and 200 pairing seen in MetaTableType and
                    // ModelingModel.
                    this.Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
                    this.Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
                    // ChildOrder takes true but 0, unlike Description, which takes true with 200.
                    this.ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder", 4, 4, true, 0, true, owner));
                    this.IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
                    this.ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
                    this.IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
                    
                }
            }

            /// <summary>
            /// Three children, each joined by its own IDRole column to a role's Id.
            /// </summary>
            public sealed class ModelingModelRoleDependencies : ObjectDependencies
            {
                /// <summary>
                /// One field per registered link, in the same order as the RegisterDependency calls
                /// below.
                /// </summary>
                public readonly ObjectDependencyDescriptor ModelingModelRoleAuthorizationObject;
                public readonly ObjectDependencyDescriptor ModelingModelRoleSetting;
                public readonly ObjectDependencyDescriptor ModelingModelRolePermission;


                // dependencies constructor
                internal ModelingModelRoleDependencies()
                {
                    // Joins ModelingModelRole.Id to ModelingModelRoleAuthorizationObject.IDRole.
                    // This dereferences
                    // ObjectDescriptors.ModelingModelRoleAuthorizationObject.Properties, so that
                    // entry must be constructed first.
                    this.ModelingModelRoleAuthorizationObject = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ModelingModelRole, ObjectDescriptors.ModelingModelRole.Properties.Id, ObjectDescriptors.ModelingModelRoleAuthorizationObject, ObjectDescriptors.ModelingModelRoleAuthorizationObject.Properties.IDRole));
                    // Same shape for role settings: the role's Id feeds the setting's IDRole.
                    this.ModelingModelRoleSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ModelingModelRole, ObjectDescriptors.ModelingModelRole.Properties.Id, ObjectDescriptors.ModelingModelRoleSetting, ObjectDescriptors.ModelingModelRoleSetting.Properties.IDRole));
                    // Role permissions are the one child here with children of their own, through
                    // ModelingModelRolePermissionDependencies.
                    this.ModelingModelRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ModelingModelRole, ObjectDescriptors.ModelingModelRole.Properties.Id, ObjectDescriptors.ModelingModelRolePermission, ObjectDescriptors.ModelingModelRolePermission.Properties.IDRole));

                }
            }

            /// <summary>
            /// Must run after the three child descriptors and ModelingModelRole itself are
            /// available in ObjectDescriptors.
            /// </summary>
            internal override void InitializeDependencies()
            {
                this.Dependencies = new ModelingModelRoleDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }

            protected override ObjectProperties GetProperties()
            {
                return this.Properties;
            }

            protected override ObjectDependencies GetDependencies()
            {
                return this.Dependencies;
            }
        }

        /// <summary>
        /// Child of ModelingModelRole through IDRole, built on
        /// ProjectOrModelRoleAuthorizationObject, with no children of its own.
        /// </summary>
        public sealed class ModelingModelRoleAuthorizationObject : ObjectDescriptor
        {
            // constructor
            internal ModelingModelRoleAuthorizationObject() :
                base("04dd0e56-e2c0-55df-b90a-dc8bc7f8272a", "176e7c16-e41d-4d65-be10-b1e68aaecb6f", "ModelingModelRoleAuthorizationObject", "ModelRoleAuthorizationObject")
            {
                // Must precede the next line, which reads IDRole from this object.
                this.Properties = new ModelingModelRoleAuthorizationObjectProperties(this.PropertiesOwner);
                // IDRole is the column ModelingModelRoleDependencies joins to a role's Id.
                this.RegisterParentProperty(this.Properties.IDRole);
            }

            public ModelingModelRoleAuthorizationObjectProperties Properties { get; private set; }
            public ModelingModelRoleAuthorizationObjectDependencies Dependencies { get; private set; }
            /// <summary>
            /// Equals below compares against this entry's Id.
            /// </summary>
            public ProjectOrModelRoleAuthorizationObject BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelRoleAuthorizationObject; } }

            /// <summary>
            /// True for a non-null other carrying ProjectOrModelRoleAuthorizationObject's Id.
            /// Otherwise the base rule decides.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null) && this.BaseDescriptor.Id.Equals(other.Id))
                {
                    return true;
                }
                return base.Equals(other);
            }


            /// <summary>
            /// Two required ID columns with the parent link first; both use false and 0.
            /// </summary>
            public sealed class ModelingModelRoleAuthorizationObjectProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDRole;
                public readonly PropertyDescriptor IDAuthorizationObject;

                // properties constructor
                internal ModelingModelRoleAuthorizationObjectProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
                    this.IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
                    
                }
            }

            /// <summary>
            /// No registrations, so this is a leaf.
            /// </summary>
            public sealed class ModelingModelRoleAuthorizationObjectDependencies : ObjectDependencies
            {

                // dependencies constructor
                internal ModelingModelRoleAuthorizationObjectDependencies()
                {

                }
            }

            /// <summary>
            /// Deferred construction, even though the set is empty, keeps Dependencies non-null
            /// only after this call.
            /// </summary>
            internal override void InitializeDependencies()
            {
                this.Dependencies = new ModelingModelRoleAuthorizationObjectDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }

            protected override ObjectProperties GetProperties()
            {
                return this.Properties;
            }

            protected override ObjectDependencies GetDependencies()
            {
                return this.Dependencies;
            }
        }

        /// <summary>
        /// Child of ModelingModelRole through IDRole and parent of
        /// ModelingModelRegisterredRolePermission through its Id. It is built on
        /// ProjectOrModelRolePermission.
        /// </summary>
        public sealed class ModelingModelRolePermission : ObjectDescriptor
        {
            // constructor
            internal ModelingModelRolePermission() :
                base("c38f3085-16c0-552e-9d96-0fb51f3f0da5", "f8678808-7175-4f3c-a150-788b97b51179", "ModelingModelRolePermission", "ProjectOrModelRolePermission")
            {
                // Properties first, because the next line reads IDRole.
                this.Properties = new ModelingModelRolePermissionProperties(this.PropertiesOwner);
                // Matches the child column used in ModelingModelRoleDependencies'
                // ModelingModelRolePermission link.
                this.RegisterParentProperty(this.Properties.IDRole);
            }

            public ModelingModelRolePermissionProperties Properties { get; private set; }
            public ModelingModelRolePermissionDependencies Dependencies { get; private set; }
            /// <summary>
            /// Re-read on every call. Equals relies on it being assigned.
            /// </summary>
            public ProjectOrModelRolePermission BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelRolePermission; } }

            /// <summary>
            /// Compares other.Id with ProjectOrModelRolePermission's Id before falling back to
            /// ObjectDescriptor's comparison.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null) && this.BaseDescriptor.Id.Equals(other.Id))
                {
                    return true;
                }
                return base.Equals(other);
            }


            /// <summary>
            /// Five columns: the two IDs, then the project-content tail at 3 to 5.
            /// </summary>
            public sealed class ModelingModelRolePermissionProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDRole;
                public readonly PropertyDescriptor IDPermission;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;

                // properties constructor
                internal ModelingModelRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
                    this.IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 2, 2, false, 0, true, owner));
                    // IDProjectContent takes true, while the two state columns after it take
                    // false.
                    this.IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 3, 3, true, 0, true, owner));
                    this.ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 4, 4, false, 0, true, owner));
                    this.IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 5, 5, false, 0, true, owner));
                    
                }
            }

            /// <summary>
            /// One child link, down to registered role permissions.
            /// </summary>
            public sealed class ModelingModelRolePermissionDependencies : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor ModelingModelRegisterredRolePermission;


                // dependencies constructor
                internal ModelingModelRolePermissionDependencies()
                {
                    // Joins ModelingModelRolePermission.Id to
                    // ModelingModelRegisterredRolePermission.IDRolePerm, the column that
                    // descriptor registers as its parent. Both ObjectDescriptors entries must
                    // exist before this runs.
                    this.ModelingModelRegisterredRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ModelingModelRolePermission, ObjectDescriptors.ModelingModelRolePermission.Properties.Id, ObjectDescriptors.ModelingModelRegisterredRolePermission, ObjectDescriptors.ModelingModelRegisterredRolePermission.Properties.IDRolePerm));

                }
            }

            /// <summary>
            /// Must run after ModelingModelRegisterredRolePermission is available, since the
            /// dependency constructor reads its Properties.
            /// </summary>
            internal override void InitializeDependencies()
            {
                this.Dependencies = new ModelingModelRolePermissionDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }

            protected override ObjectProperties GetProperties()
            {
                return this.Properties;
            }

            protected override ObjectDependencies GetDependencies()
            {
                return this.Dependencies;
            }
        }

        /// <summary>
        /// Child of ModelingModelRole through IDRole, built on ProjectOrModelRoleSetting, with no
        /// children.
        /// </summary>
        public sealed class ModelingModelRoleSetting : ObjectDescriptor
        {
            // constructor
            internal ModelingModelRoleSetting() :
                base("dc04dfd7-b854-55f3-858a-f68f66487258", "d4eb130a-f810-480e-a86e-8a69b8d39642", "ModelingModelRoleSetting", "ProjectOrModelRoleSetting")
            {
                // Assigned before RegisterParentProperty reads IDRole from it.
                this.Properties = new ModelingModelRoleSettingProperties(this.PropertiesOwner);
                // IDRole is the column ModelingModelRoleDependencies' ModelingModelRoleSetting
                // link targets.
                this.RegisterParentProperty(this.Properties.IDRole);
            }

            public ModelingModelRoleSettingProperties Properties { get; private set; }
            public ModelingModelRoleSettingDependencies Dependencies { get; private set; }
            /// <summary>
            /// Equals compares other.Id against this entry's Id.
            /// </summary>
            public ProjectOrModelRoleSetting BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelRoleSetting; } }

            /// <summary>
            /// True for a non-null other with ProjectOrModelRoleSetting's Id; otherwise the base
            /// comparison decides.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null) && this.BaseDescriptor.Id.Equals(other.Id))
                {
                    return true;
                }
                return base.Equals(other);
            }


            /// <summary>
            /// Six columns: IDRole, IDSetting, Value, and the project-content tail.
            /// </summary>
            public sealed class ModelingModelRoleSettingProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDRole;
                public readonly PropertyDescriptor IDSetting;
                public readonly PropertyDescriptor Value;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;

                // properties constructor
                internal ModelingModelRoleSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
                    this.IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 2, 2, false, 0, true, owner));
                    // Value takes true and 2000, the largest fifth argument in this file. The
                    // user-setting descriptor repeats it.
                    this.Value = RegisterProperty(new PropertyDescriptor("Value", 3, 3, true, 2000, true, owner));
                    this.IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 4, 4, true, 0, true, owner));
                    this.ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 5, 5, false, 0, true, owner));
                    this.IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 6, 6, false, 0, true, owner));
                    
                }
            }

            /// <summary>
            /// Registers nothing, so this is a leaf.
            /// </summary>
            public sealed class ModelingModelRoleSettingDependencies : ObjectDependencies
            {

                // dependencies constructor
                internal ModelingModelRoleSettingDependencies()
                {

                }
            }

            /// <summary>
            /// Leaves Dependencies empty but non-null once called.
            /// </summary>
            internal override void InitializeDependencies()
            {
                this.Dependencies = new ModelingModelRoleSettingDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }

            protected override ObjectProperties GetProperties()
            {
                return this.Properties;
            }

            protected override ObjectDependencies GetDependencies()
            {
                return this.Dependencies;
            }
        }

        /// <summary>
        /// Child of ModelingModel through IDProjectOrModel, built on ProjectOrModelUserPermission,
        /// with no children.
        /// </summary>
        public sealed class ModelingModelUserPermission : ObjectDescriptor
        {
            // constructor
            internal ModelingModelUserPermission() :
                base("306b81cc-33f5-5524-9b4d-74c18fe99580", "a0501b9f-0cc7-421d-b9a9-3abf99f47f5a", "ModelingModelUserPermission", "ProjectOrModelUserPermission")
            {
                // Properties first, since the next line reads IDProjectOrModel.
                this.Properties = new ModelingModelUserPermissionProperties(this.PropertiesOwner);
                // The parent column is registered third in the sequence, so the parent link does
                // not have to be the first column.
                this.RegisterParentProperty(this.Properties.IDProjectOrModel);
            }

            public ModelingModelUserPermissionProperties Properties { get; private set; }
            public ModelingModelUserPermissionDependencies Dependencies { get; private set; }
            /// <summary>
            /// Supplies the Id that Equals below accepts as a match.
            /// </summary>
            public ProjectOrModelUserPermission BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelUserPermission; } }

            /// <summary>
            /// True when a non-null other has ProjectOrModelUserPermission's Id; otherwise
            /// ObjectDescriptor's comparison applies.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null) && this.BaseDescriptor.Id.Equals(other.Id))
                {
                    return true;
                }
                return base.Equals(other);
            }


            /// <summary>
            /// Three required IDs, with the parent link last at 3 and 3.
            /// </summary>
            public sealed class ModelingModelUserPermissionProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDPermission;
                public readonly PropertyDescriptor IDAuthorizationObject;
                public readonly PropertyDescriptor IDProjectOrModel;

                // properties constructor
                internal ModelingModelUserPermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 1, 1, false, 0, true, owner));
                    this.IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
                    // IDProjectOrModel is the column ModelingModelDependencies joins to
                    // ModelingModel.Id.
                    this.IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 3, 3, false, 0, true, owner));
                    
                }
            }

            /// <summary>
            /// Empty, so user permissions end the branch.
            /// </summary>
            public sealed class ModelingModelUserPermissionDependencies : ObjectDependencies
            {

                // dependencies constructor
                internal ModelingModelUserPermissionDependencies()
                {

                }
            }

            /// <summary>
            /// Must be called before Dependencies or GetDependencies yields anything but null.
            /// </summary>
            internal override void InitializeDependencies()
            {
                this.Dependencies = new ModelingModelUserPermissionDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }

            protected override ObjectProperties GetProperties()
            {
                return this.Properties;
            }

            protected override ObjectDependencies GetDependencies()
            {
                return this.Dependencies;
            }
        }

        /// <summary>
        /// Child of ModelingModel through IDProjectOrModel, built on ProjectOrModelUserSetting,
        /// with no children.
        /// </summary>
        public sealed class ModelingModelUserSetting : ObjectDescriptor
        {
            // constructor
            internal ModelingModelUserSetting() :
                base("7dce33f0-557c-528a-b529-70c83a6cd614", "3e2aba6c-6ea6-4539-8145-0a63b96523a2", "ModelingModelUserSetting", "ProjectOrModelUserSetting")
            {
                // Properties first, since the next line reads IDProjectOrModel.
                this.Properties = new ModelingModelUserSettingProperties(this.PropertiesOwner);
                // Matches the child column of ModelingModelDependencies' ModelingModelUserSetting
                // link.
                this.RegisterParentProperty(this.Properties.IDProjectOrModel);
            }

            public ModelingModelUserSettingProperties Properties { get; private set; }
            public ModelingModelUserSettingDependencies Dependencies { get; private set; }
            /// <summary>
            /// Equals below uses this entry's Id.
            /// </summary>
            public ProjectOrModelUserSetting BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelUserSetting; } }

            /// <summary>
            /// True for a non-null other bearing ProjectOrModelUserSetting's Id. Otherwise it falls
            /// back to the base rule.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null) && this.BaseDescriptor.Id.Equals(other.Id))
                {
                    return true;
                }
                return base.Equals(other);
            }


            /// <summary>
            /// Seven columns: the parent link, IDAuthorizationObject, IDSetting, Value, and the
            /// project-content tail.
            /// </summary>
            public sealed class ModelingModelUserSettingProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDProjectOrModel;
                public readonly PropertyDescriptor IDAuthorizationObject;
                public readonly PropertyDescriptor IDSetting;
                public readonly PropertyDescriptor Value;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;

                // properties constructor
                internal ModelingModelUserSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
                    // Here IDAuthorizationObject takes true, where the preferred-role,
                    // user-permission and role-authorization descriptors register it with false.
                    this.IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, true, 0, true, owner));
                    this.IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 3, 3, false, 0, true, owner));
                    // Value repeats the true and 2000 pairing used by the role-setting descriptor.
                    this.Value = RegisterProperty(new PropertyDescriptor("Value", 4, 4, true, 2000, true, owner));
                    this.IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
                    this.ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
                    this.IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
                    
                }
            }

            /// <summary>
            /// No registrations, so this is a leaf.
            /// </summary>
            public sealed class ModelingModelUserSettingDependencies : ObjectDependencies
            {

                // dependencies constructor
                internal ModelingModelUserSettingDependencies()
                {

                }
            }

            /// <summary>
            /// Deferred like every other descriptor here, leaving Dependencies null until called.
            /// </summary>
            internal override void InitializeDependencies()
            {
                this.Dependencies = new ModelingModelUserSettingDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }

            protected override ObjectProperties GetProperties()
            {
                return this.Properties;
            }

            protected override ObjectDependencies GetDependencies()
            {
                return this.Dependencies;
            }
        }

        public sealed partial class Permission : ObjectDescriptor
        {
            // constructor
            internal Permission() :
                base("9ada1fe0-2e22-4302-a799-bfb9b0db4633", "9ada1fe0-2e22-4302-a799-bfb9b0db4633", "Permission", "Permission")
            {
                // No RegisterParentProperty call follows, so Permission names no parent column in
                // this constructor. Like ModelingModel, it repeats one identifier and one name,
                // making it its own base.
                this.Properties = new PermissionProperties(this.PropertiesOwner);
            }

            /// <summary>
            /// Assigned once in the constructor through the private setter.
            /// </summary>
            public PermissionProperties Properties { get; private set; }
            public PermissionDependencies Dependencies { get; private set; }
            /// <summary>
            /// Returns the Permission entry of ObjectDescriptors. It is the same type as this
            /// class, and no Equals override is declared here.
            /// </summary>
            public Permission BaseDescriptor { get { return ObjectDescriptors.Permission; } }

            /// <summary>
            /// Overrides the base flag to report true unconditionally. This is the only descriptor
            /// in this file that overrides it.
            /// </summary>
            public override bool HasLazyLoadingProperties { get { return true; } }

            public sealed partial class PermissionProperties : ObjectProperties
            {
                /// <summary>
                /// Being readonly, these fields can only be assigned during construction of
                /// PermissionProperties.
                /// </summary>
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Type;
                /// <summary>
                /// IDXMLDefinition and XMLDefinition are declared as separate columns.
                /// </summary>
                public readonly PropertyDescriptor IDXMLDefinition;
                public readonly PropertyDescriptor XMLDefinition;
            }

            /// <summary>
            /// Same deferred step as the other descriptors; Dependencies stays null until this
            /// runs.
            /// </summary>
            internal override void InitializeDependencies()
            {
                this.Dependencies = new PermissionDependencies();
            }

            /// <summary>
            /// Returns the Permission entry, which GetBaseDescriptor reports as this descriptor's
            /// base.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }

            /// <summary>
            /// Exposes the typed PermissionProperties through the ObjectProperties base type.
            /// </summary>
            protected override ObjectProperties GetProperties()
            {
                return this.Properties;
            }

            /// <summary>
            /// Returns null before InitializeDependencies.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                return this.Dependencies;
            }
        }


    }
}
