/*
 * Defines metadata descriptors for a family of repository object types. Each nested class derives
 * from ObjectDescriptor and passes two identifier strings and two names to its base. It exposes
 * typed Properties, Dependencies and BaseDescriptor members, which the protected GetProperties,
 * GetDependencies and GetBaseDescriptor overrides hand back to the base class. Properties are
 * built in each constructor against the inherited PropertiesOwner, and usually one of them is then
 * registered as the parent property. Dependencies are built only when InitializeDependencies runs,
 * since their constructors read other descriptors through the static ObjectDescriptors members.
 * The links form a tree: Alea reaches four child types through their IDProjectOrModel, AleaRole
 * reaches three through IDRole, and AleaRolePermission reaches AleaRegisterredRolePermission
 * through IDRolePerm.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    using System;

    public static partial class ObjectDescriptorClasses
    {
        /// <summary>
        /// Descriptor at the root of the Alea tree. BaseDescriptor returns the Alea instance
        /// itself, so Equals is not overridden here, unlike the descriptors that name a different
        /// base.
        /// </summary>
        public sealed class Alea : ObjectDescriptor
        {
            /// <summary>
            /// Both identifier strings passed to the base are the same, and so are both names,
            /// which fits a descriptor that is its own base.
            /// </summary>
            internal Alea()
                : base("577dc4f8-726d-448f-824e-ba5cf71e8e66", "577dc4f8-726d-448f-824e-ba5cf71e8e66", "Alea", "Alea")
            {
                // Properties must be assigned before the next line, which reads
                // Properties.IDProject. PropertiesOwner comes from ObjectDescriptor and is handed
                // to every PropertyDescriptor that AleaProperties creates.
                Properties = new ObjectDescriptorClasses.Alea.AleaProperties(PropertiesOwner);
                // IDProject becomes the parent property. It is also the first property registered,
                // at position 1.
                RegisterParentProperty(Properties.IDProject);
            }

            /// <summary>
            /// Set once in the constructor. The private setter keeps code outside the class from
            /// replacing it.
            /// </summary>
            public ObjectDescriptorClasses.Alea.AleaProperties Properties { get; private set; }
            /// <summary>
            /// Stays null until InitializeDependencies runs, so GetDependencies returns null before
            /// that call.
            /// </summary>
            public ObjectDescriptorClasses.Alea.AleaDependencies Dependencies { get; private set; }
            /// <summary>
            /// Returns the shared instance from ObjectDescriptors rather than this, so any Alea
            /// instance reports the registered one as its base.
            /// </summary>
            public ObjectDescriptorClasses.Alea BaseDescriptor { get { return ObjectDescriptors.Alea; } }

            /// <summary>
            /// AleaDependencies reads ObjectDescriptors.Alea and four child descriptors along with
            /// their Properties. This call can only succeed once all of those static members can be
            /// read.
            /// </summary>
            internal override void InitializeDependencies()
            {
                this.Dependencies = new ObjectDescriptorClasses.Alea.AleaDependencies();
            }

            /// <summary>
            /// Expose the typed members to the base class as their base types. GetDependencies
            /// returns null until InitializeDependencies has run.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor() { return this.BaseDescriptor; }
            protected override ObjectProperties GetProperties() { return this.Properties; }
            protected override ObjectDependencies GetDependencies() { return this.Dependencies; }
            
            /// <summary>
            /// Seven property descriptors, each held in a readonly field assigned only by the
            /// constructor below.
            /// </summary>
            public sealed class AleaProperties : ObjectProperties
            {
                
                public readonly PropertyDescriptor IDProject;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor VersionStamp;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
    
                /// <summary>
                /// Each RegisterProperty call returns the descriptor it receives, and that
                /// descriptor is kept in the matching field. The two integer arguments are equal
                /// and run from 1 to 7 in declaration order. The fourth argument is true only for
                /// Description, VersionStamp and IDProjectContent. The fifth is 300 for Name, 200
                /// for Description and 0 for the rest.
                /// </summary>
                internal AleaProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    this.IDProject = this.RegisterProperty(new PropertyDescriptor("IDProject", 1, 1, false,0, true, owner));
                    this.Name = this.RegisterProperty(new PropertyDescriptor("Name", 2, 2, false,300, true, owner));
                    this.Description = this.RegisterProperty(new PropertyDescriptor("Description", 3, 3, true,200, true, owner));
                    this.VersionStamp = this.RegisterProperty(new PropertyDescriptor("VersionStamp", 4, 4, true,0, true, owner));
                    this.IDProjectContent = this.RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true,0, true, owner));
                    this.ProjectContentState = this.RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false,0, true, owner));
                    this.IsProjectContentProtected = this.RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false,0, true, owner));
                }
            }
            
            /// <summary>
            /// Holds the links from Alea to the four types that name it as their parent.
            /// </summary>
            public sealed class AleaDependencies : ObjectDependencies
            {
                
                public readonly ObjectDependencyDescriptor AleaRole;
                public readonly ObjectDependencyDescriptor AleaPreferredRole;
                public readonly ObjectDependencyDescriptor AleaUserSetting;
                public readonly ObjectDependencyDescriptor AleaUserPermission;
    
                /// <summary>
                /// Each dependency pairs Alea's Id with the child's IDProjectOrModel property. Id
                /// is declared on the ObjectProperties base, not in AleaProperties.
                /// IDProjectOrModel is also the property each of these children registers as its
                /// parent, so both ends describe the same link.
                /// </summary>
                internal AleaDependencies()
                {
                    // AleaRole is the only one of these four children whose own dependency set is
                    // not empty, so the tree continues below it.
                    this.AleaRole = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Alea, ObjectDescriptors.Alea.Properties.Id, ObjectDescriptors.AleaRole, ObjectDescriptors.AleaRole.Properties.IDProjectOrModel));
                    this.AleaPreferredRole = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Alea, ObjectDescriptors.Alea.Properties.Id, ObjectDescriptors.AleaPreferredRole, ObjectDescriptors.AleaPreferredRole.Properties.IDProjectOrModel));
                    this.AleaUserSetting = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Alea, ObjectDescriptors.Alea.Properties.Id, ObjectDescriptors.AleaUserSetting, ObjectDescriptors.AleaUserSetting.Properties.IDProjectOrModel));
                    this.AleaUserPermission = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Alea, ObjectDescriptors.Alea.Properties.Id, ObjectDescriptors.AleaUserPermission, ObjectDescriptors.AleaUserPermission.Properties.IDProjectOrModel));
                }
            }
        }
        
        /// <summary>
        /// Unlike Alea, the two identifier strings differ. The second name,
        /// PreferredModelRoleAuthorizationObject, is the descriptor that BaseDescriptor returns.
        /// </summary>
        public sealed class AleaPreferredRole : ObjectDescriptor { 
			internal AleaPreferredRole()
                : base("c2ed9722-1f9e-59cb-b2f1-c1dc5b3ddb3c", "de2ac5c8-8454-4436-839e-62c8541a12c7", "AleaPreferredRole", "PreferredModelRoleAuthorizationObject")		
            {
				Properties = new ObjectDescriptorClasses.AleaPreferredRole.AleaPreferredRoleProperties(PropertiesOwner);
				// IDProjectOrModel is the child end of Alea's AleaPreferredRole dependency, and it
				// is registered at position 1.
				RegisterParentProperty(Properties.IDProjectOrModel);
            }
			
			public ObjectDescriptorClasses.AleaPreferredRole.AleaPreferredRoleProperties Properties { get; private set; }
			public ObjectDescriptorClasses.AleaPreferredRole.AleaPreferredRoleDependencies Dependencies { get; private set; }
			/// <summary>
			/// Points at a different registered descriptor, which is why Equals below is
			/// overridden.
			/// </summary>
			public ObjectDescriptorClasses.PreferredModelRoleAuthorizationObject BaseDescriptor { get { return ObjectDescriptors.PreferredModelRoleAuthorizationObject; } }
			
            /// <summary>
            /// Returns true for any non-null descriptor whose Id equals the base descriptor's Id.
            /// Otherwise the decision is left to base.Equals. For example, comparing with
            /// ObjectDescriptors.PreferredModelRoleAuthorizationObject takes the first branch. A
            /// null other skips the Id check and goes straight to base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other) {
				if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) {
					return true;
				}
				return base.Equals(other);
			}
			
			/// <summary>
			/// Creates an empty dependency set. No descriptor in this file uses AleaPreferredRole's
			/// Id as the parent end of a link.
			/// </summary>
			internal override void InitializeDependencies()	{
				this.Dependencies = new ObjectDescriptorClasses.AleaPreferredRole.AleaPreferredRoleDependencies();
            }
			
			protected override ObjectDescriptor GetBaseDescriptor() { return this.BaseDescriptor; }
			protected override ObjectProperties GetProperties() { return this.Properties; }
			protected override ObjectDependencies GetDependencies() { return this.Dependencies; }

			/// <summary>
			/// All three properties pass false, 0 and true as the value arguments between the
			/// positions and the owner.
			/// </summary>
			public sealed class AleaPreferredRoleProperties : ObjectProperties
			{

				public readonly PropertyDescriptor IDProjectOrModel;
				public readonly PropertyDescriptor IDAuthorizationObject;
				public readonly PropertyDescriptor IDRole;

				internal AleaPreferredRoleProperties(PropertyOwnerDescriptor owner) : base(owner) {
					this.IDProjectOrModel = this.RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
					this.IDAuthorizationObject = this.RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
					this.IDRole = this.RegisterProperty(new PropertyDescriptor("IDRole", 3, 3, false, 0, true, owner));
				}
			}
			public sealed class AleaPreferredRoleDependencies : ObjectDependencies {

				internal AleaPreferredRoleDependencies() {
				}
			}
		}
		
        /// <summary>
        /// Leaf descriptor whose parent is an AleaRolePermission, reached through IDRolePerm. Its
        /// own dependency set is empty.
        /// </summary>
        public sealed class AleaRegisterredRolePermission : ObjectDescriptor { 
			internal AleaRegisterredRolePermission()
                : base("5d06820a-1283-548a-b888-db4cf3bc53f2", "dc2017c5-563a-4f42-85a9-b5d06e0008c0", "AleaRegisterredRolePermission", "RegisterredModelRolePermission")		
            {
				Properties = new ObjectDescriptorClasses.AleaRegisterredRolePermission.AleaRegisterredRolePermissionProperties(PropertiesOwner);
				// IDRolePerm is the property that AleaRolePermissionDependencies names as the
				// child end, so the parent property and that dependency agree.
				RegisterParentProperty(Properties.IDRolePerm);
            }
			
			public ObjectDescriptorClasses.AleaRegisterredRolePermission.AleaRegisterredRolePermissionProperties Properties { get; private set; }
			public ObjectDescriptorClasses.AleaRegisterredRolePermission.AleaRegisterredRolePermissionDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.RegisterredModelRolePermission BaseDescriptor { get { return ObjectDescriptors.RegisterredModelRolePermission; } }
			
            /// <summary>
            /// Same Id check as in AleaPreferredRole, made here against
            /// RegisterredModelRolePermission. A match returns true without calling base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other) {
				if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) {
					return true;
				}
				return base.Equals(other);
			}
			
			internal override void InitializeDependencies()	{
				this.Dependencies = new ObjectDescriptorClasses.AleaRegisterredRolePermission.AleaRegisterredRolePermissionDependencies();
            }
			
			protected override ObjectDescriptor GetBaseDescriptor() { return this.BaseDescriptor; }
			protected override ObjectProperties GetProperties() { return this.Properties; }
			protected override ObjectDependencies GetDependencies() { return this.Dependencies; }

			/// <summary>
			/// Two properties: IDRolePerm at position 1 and IDRegisterredApplication at 2, with the
			/// same flag values.
			/// </summary>
			public sealed class AleaRegisterredRolePermissionProperties : ObjectProperties
			{

				public readonly PropertyDescriptor IDRolePerm;
				public readonly PropertyDescriptor IDRegisterredApplication;

				internal AleaRegisterredRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner) {
					this.IDRolePerm = this.RegisterProperty(new PropertyDescriptor("IDRolePerm", 1, 1, false, 0, true, owner));
					this.IDRegisterredApplication = this.RegisterProperty(new PropertyDescriptor("IDRegisterredApplication", 2, 2, false, 0, true, owner));
				}
			}
			public sealed class AleaRegisterredRolePermissionDependencies : ObjectDependencies {

				internal AleaRegisterredRolePermissionDependencies() {
				}
			}
		}
		
        /// <summary>
        /// Middle of the tree. It is a child of Alea through IDProjectOrModel, and the parent of
        /// the role authorization, setting and permission descriptors through their IDRole.
        /// </summary>
        public sealed class AleaRole : ObjectDescriptor { 
			internal AleaRole()
                : base("5d9162de-8446-5991-8009-e65b88f819cb", "cd60bf7e-4109-4131-a525-60a31e32f6e8", "AleaRole", "ProjectOrModelRole")		
            {
				Properties = new ObjectDescriptorClasses.AleaRole.AleaRoleProperties(PropertiesOwner);
				// Registered as parent because Alea's AleaRole dependency points at
				// IDProjectOrModel as its child end.
				RegisterParentProperty(Properties.IDProjectOrModel);
            }
			
			public ObjectDescriptorClasses.AleaRole.AleaRoleProperties Properties { get; private set; }
			public ObjectDescriptorClasses.AleaRole.AleaRoleDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ProjectOrModelRole BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelRole; } }
			
            /// <summary>
            /// Matches ProjectOrModelRole by Id before falling back to base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other) {
				if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) {
					return true;
				}
				return base.Equals(other);
			}
			
			/// <summary>
			/// Builds three dependencies, so it reads ObjectDescriptors.AleaRole and its three
			/// child descriptors.
			/// </summary>
			internal override void InitializeDependencies()	{
				this.Dependencies = new ObjectDescriptorClasses.AleaRole.AleaRoleDependencies();
            }
			
			protected override ObjectDescriptor GetBaseDescriptor() { return this.BaseDescriptor; }
			protected override ObjectProperties GetProperties() { return this.Properties; }
			protected override ObjectDependencies GetDependencies() { return this.Dependencies; }

			public sealed class AleaRoleProperties : ObjectProperties
			{

				public readonly PropertyDescriptor IDProjectOrModel;
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor ChildOrder;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;

				/// <summary>
				/// Name passes 50 as the fifth argument, where Alea's Name passes 300. Description,
				/// ChildOrder and IDProjectContent are the only entries here with true as the
				/// fourth argument.
				/// </summary>
				internal AleaRoleProperties(PropertyOwnerDescriptor owner) : base(owner) {
					this.IDProjectOrModel = this.RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false,0, true, owner));
					this.Name = this.RegisterProperty(new PropertyDescriptor("Name", 2, 2, false,50, true, owner));
					this.Description = this.RegisterProperty(new PropertyDescriptor("Description", 3, 3, true,200, true, owner));
					this.ChildOrder = this.RegisterProperty(new PropertyDescriptor("ChildOrder", 4, 4, true,0, true, owner));
					this.IDProjectContent = this.RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true,0, true, owner));
					this.ProjectContentState = this.RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false,0, true, owner));
					this.IsProjectContentProtected = this.RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false,0, true, owner));
				}
			}
			/// <summary>
			/// Three links, each from AleaRole's Id to the child's IDRole.
			/// </summary>
			public sealed class AleaRoleDependencies : ObjectDependencies {

				public readonly ObjectDependencyDescriptor AleaRoleAuthorizationObject;
				public readonly ObjectDependencyDescriptor AleaRoleSetting;
				public readonly ObjectDependencyDescriptor AleaRolePermission;

				/// <summary>
				/// Each child's IDRole is also the property that child registers as its parent in
				/// its own constructor.
				/// </summary>
				internal AleaRoleDependencies() {
					this.AleaRoleAuthorizationObject = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.AleaRole, ObjectDescriptors.AleaRole.Properties.Id, ObjectDescriptors.AleaRoleAuthorizationObject, ObjectDescriptors.AleaRoleAuthorizationObject.Properties.IDRole));
					this.AleaRoleSetting = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.AleaRole, ObjectDescriptors.AleaRole.Properties.Id, ObjectDescriptors.AleaRoleSetting, ObjectDescriptors.AleaRoleSetting.Properties.IDRole));
					this.AleaRolePermission = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.AleaRole, ObjectDescriptors.AleaRole.Properties.Id, ObjectDescriptors.AleaRolePermission, ObjectDescriptors.AleaRolePermission.Properties.IDRole));
				}
			}
		}
		
        /// <summary>
        /// Leaf descriptor under AleaRole. It holds two id properties and has an empty dependency
        /// set.
        /// </summary>
        public sealed class AleaRoleAuthorizationObject : ObjectDescriptor { 
			internal AleaRoleAuthorizationObject()
                : base("d97dcaed-cf49-584c-b972-968826d9d3e7", "176e7c16-e41d-4d65-be10-b1e68aaecb6f", "AleaRoleAuthorizationObject", "ModelRoleAuthorizationObject")		
            {
				Properties = new ObjectDescriptorClasses.AleaRoleAuthorizationObject.AleaRoleAuthorizationObjectProperties(PropertiesOwner);
				// IDRole has to be the same property that AleaRoleDependencies names for this
				// child.
				RegisterParentProperty(Properties.IDRole);
            }
			
			public ObjectDescriptorClasses.AleaRoleAuthorizationObject.AleaRoleAuthorizationObjectProperties Properties { get; private set; }
			public ObjectDescriptorClasses.AleaRoleAuthorizationObject.AleaRoleAuthorizationObjectDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ProjectOrModelRoleAuthorizationObject BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelRoleAuthorizationObject; } }
			
            /// <summary>
            /// The Id match against ProjectOrModelRoleAuthorizationObject comes first, and
            /// base.Equals decides the remaining cases.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other) {
				if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) {
					return true;
				}
				return base.Equals(other);
			}
			
			internal override void InitializeDependencies()	{
				this.Dependencies = new ObjectDescriptorClasses.AleaRoleAuthorizationObject.AleaRoleAuthorizationObjectDependencies();
            }
			
			protected override ObjectDescriptor GetBaseDescriptor() { return this.BaseDescriptor; }
			protected override ObjectProperties GetProperties() { return this.Properties; }
			protected override ObjectDependencies GetDependencies() { return this.Dependencies; }

			public sealed class AleaRoleAuthorizationObjectProperties : ObjectProperties
			{

				public readonly PropertyDescriptor IDRole;
				public readonly PropertyDescriptor IDAuthorizationObject;

				/// <summary>
				/// IDRole takes position 1 and IDAuthorizationObject position 2. Both pass false, 0
				/// and true.
				/// </summary>
				internal AleaRoleAuthorizationObjectProperties(PropertyOwnerDescriptor owner) : base(owner) {
					this.IDRole = this.RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
					this.IDAuthorizationObject = this.RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
				}
			}
			public sealed class AleaRoleAuthorizationObjectDependencies : ObjectDependencies {

				internal AleaRoleAuthorizationObjectDependencies() {
				}
			}
		}
		
        /// <summary>
        /// Child of AleaRole through IDRole that also has a child of its own,
        /// AleaRegisterredRolePermission.
        /// </summary>
        public sealed class AleaRolePermission : ObjectDescriptor { 
			internal AleaRolePermission()
                : base("dc7daf1e-06d0-586a-9533-ee304b5654c0", "f8678808-7175-4f3c-a150-788b97b51179", "AleaRolePermission", "ProjectOrModelRolePermission")		
            {
				Properties = new ObjectDescriptorClasses.AleaRolePermission.AleaRolePermissionProperties(PropertiesOwner);
				// Parent link back to AleaRole. The dependency built in InitializeDependencies
				// covers the link to this type's own child.
				RegisterParentProperty(Properties.IDRole);
            }
			
			public ObjectDescriptorClasses.AleaRolePermission.AleaRolePermissionProperties Properties { get; private set; }
			public ObjectDescriptorClasses.AleaRolePermission.AleaRolePermissionDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ProjectOrModelRolePermission BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelRolePermission; } }
			
            /// <summary>
            /// Matches ProjectOrModelRolePermission by Id, otherwise defers to base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other) {
				if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) {
					return true;
				}
				return base.Equals(other);
			}
			
			/// <summary>
			/// The dependency constructor reads both this descriptor and
			/// AleaRegisterredRolePermission through ObjectDescriptors.
			/// </summary>
			internal override void InitializeDependencies()	{
				this.Dependencies = new ObjectDescriptorClasses.AleaRolePermission.AleaRolePermissionDependencies();
            }
			
			protected override ObjectDescriptor GetBaseDescriptor() { return this.BaseDescriptor; }
			protected override ObjectProperties GetProperties() { return this.Properties; }
			protected override ObjectDependencies GetDependencies() { return this.Dependencies; }

			public sealed class AleaRolePermissionProperties : ObjectProperties
			{

				public readonly PropertyDescriptor IDRole;
				public readonly PropertyDescriptor IDPermission;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;

				/// <summary>
				/// Positions run from 1 to 5. Only IDProjectContent passes true as the fourth
				/// argument.
				/// </summary>
				internal AleaRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner) {
					this.IDRole = this.RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
					this.IDPermission = this.RegisterProperty(new PropertyDescriptor("IDPermission", 2, 2, false, 0, true, owner));
					this.IDProjectContent = this.RegisterProperty(new PropertyDescriptor("IDProjectContent", 3, 3, true,0, true, owner));
					this.ProjectContentState = this.RegisterProperty(new PropertyDescriptor("ProjectContentState", 4, 4, false,0, true, owner));
					this.IsProjectContentProtected = this.RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 5, 5, false,0, true, owner));
				}
			}
			public sealed class AleaRolePermissionDependencies : ObjectDependencies {

				public readonly ObjectDependencyDescriptor AleaRegisterredRolePermission;

				internal AleaRolePermissionDependencies() {
					// Links this descriptor's Id to IDRolePerm, the property that
					// AleaRegisterredRolePermission registers as its parent.
					this.AleaRegisterredRolePermission = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.AleaRolePermission, ObjectDescriptors.AleaRolePermission.Properties.Id, ObjectDescriptors.AleaRegisterredRolePermission, ObjectDescriptors.AleaRegisterredRolePermission.Properties.IDRolePerm));
				}
			}
		}
		
        /// <summary>
        /// Leaf descriptor under AleaRole that holds a Value next to IDRole and IDSetting.
        /// </summary>
        public sealed class AleaRoleSetting : ObjectDescriptor { 
			internal AleaRoleSetting()
                : base("c7490589-d776-516f-a7db-33aae8e91916", "d4eb130a-f810-480e-a86e-8a69b8d39642", "AleaRoleSetting", "ProjectOrModelRoleSetting")		
            {
				Properties = new ObjectDescriptorClasses.AleaRoleSetting.AleaRoleSettingProperties(PropertiesOwner);
				// IDRole again serves as the parent property, matching AleaRoleDependencies.
				RegisterParentProperty(Properties.IDRole);
            }
			
			public ObjectDescriptorClasses.AleaRoleSetting.AleaRoleSettingProperties Properties { get; private set; }
			public ObjectDescriptorClasses.AleaRoleSetting.AleaRoleSettingDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ProjectOrModelRoleSetting BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelRoleSetting; } }
			
            /// <summary>
            /// Matches ProjectOrModelRoleSetting by Id before deferring to base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other) {
				if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) {
					return true;
				}
				return base.Equals(other);
			}
			
			internal override void InitializeDependencies()	{
				this.Dependencies = new ObjectDescriptorClasses.AleaRoleSetting.AleaRoleSettingDependencies();
            }
			
			protected override ObjectDescriptor GetBaseDescriptor() { return this.BaseDescriptor; }
			protected override ObjectProperties GetProperties() { return this.Properties; }
			protected override ObjectDependencies GetDependencies() { return this.Dependencies; }

			public sealed class AleaRoleSettingProperties : ObjectProperties
			{

				public readonly PropertyDescriptor IDRole;
				public readonly PropertyDescriptor IDSetting;
				public readonly PropertyDescriptor Value;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;

				/// <summary>
				/// Value passes true and 2000, the largest fifth argument in this file, shared with
				/// AleaUserSetting's Value. IDProjectContent also passes true. The rest pass false,
				/// and every entry except Value passes 0.
				/// </summary>
				internal AleaRoleSettingProperties(PropertyOwnerDescriptor owner) : base(owner) {
					this.IDRole = this.RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
					this.IDSetting = this.RegisterProperty(new PropertyDescriptor("IDSetting", 2, 2, false, 0, true, owner));
					this.Value = this.RegisterProperty(new PropertyDescriptor("Value", 3, 3, true,2000, true, owner));
					this.IDProjectContent = this.RegisterProperty(new PropertyDescriptor("IDProjectContent", 4, 4, true,0, true, owner));
					this.ProjectContentState = this.RegisterProperty(new PropertyDescriptor("ProjectContentState", 5, 5, false,0, true, owner));
					this.IsProjectContentProtected = this.RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 6, 6, false,0, true, owner));
				}
			}
			public sealed class AleaRoleSettingDependencies : ObjectDependencies {

				internal AleaRoleSettingDependencies() {
				}
			}
		}
		
        /// <summary>
        /// Leaf descriptor under Alea, reached through IDProjectOrModel.
        /// </summary>
        public sealed class AleaUserPermission : ObjectDescriptor { 
			internal AleaUserPermission()
                : base("7dbf2d6b-08a8-5c7e-ae6f-415d24d76af4", "a0501b9f-0cc7-421d-b9a9-3abf99f47f5a", "AleaUserPermission", "ProjectOrModelUserPermission")		
            {
				Properties = new ObjectDescriptorClasses.AleaUserPermission.AleaUserPermissionProperties(PropertiesOwner);
				// IDProjectOrModel was registered third, at position 3, whereas the other
				// descriptors here register their parent property at position 1.
				// RegisterParentProperty takes the descriptor itself, not its position.
				RegisterParentProperty(Properties.IDProjectOrModel);
            }
			
			public ObjectDescriptorClasses.AleaUserPermission.AleaUserPermissionProperties Properties { get; private set; }
			public ObjectDescriptorClasses.AleaUserPermission.AleaUserPermissionDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ProjectOrModelUserPermission BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelUserPermission; } }
			
            /// <summary>
            /// Matches ProjectOrModelUserPermission by Id, otherwise defers to base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other) {
				if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) {
					return true;
				}
				return base.Equals(other);
			}
			
			internal override void InitializeDependencies()	{
				this.Dependencies = new ObjectDescriptorClasses.AleaUserPermission.AleaUserPermissionDependencies();
            }
			
			protected override ObjectDescriptor GetBaseDescriptor() { return this.BaseDescriptor; }
			protected override ObjectProperties GetProperties() { return this.Properties; }
			protected override ObjectDependencies GetDependencies() { return this.Dependencies; }

			public sealed class AleaUserPermissionProperties : ObjectProperties
			{

				public readonly PropertyDescriptor IDPermission;
				public readonly PropertyDescriptor IDAuthorizationObject;
				public readonly PropertyDescriptor IDProjectOrModel;

				/// <summary>
				/// All three pass false, 0 and true. The parent property IDProjectOrModel comes
				/// last.
				/// </summary>
				internal AleaUserPermissionProperties(PropertyOwnerDescriptor owner) : base(owner) {
					this.IDPermission = this.RegisterProperty(new PropertyDescriptor("IDPermission", 1, 1, false, 0, true, owner));
					this.IDAuthorizationObject = this.RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
					this.IDProjectOrModel = this.RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 3, 3, false, 0, true, owner));
				}
			}
			public sealed class AleaUserPermissionDependencies : ObjectDependencies {

				internal AleaUserPermissionDependencies() {
				}
			}
		}
		
        /// <summary>
        /// Leaf descriptor under Alea. Like AleaRoleSetting it holds IDSetting and Value, but it
        /// links to Alea through IDProjectOrModel and adds IDAuthorizationObject.
        /// </summary>
        public sealed class AleaUserSetting : ObjectDescriptor { 
			internal AleaUserSetting()
                : base("10432aec-2be4-595f-b22d-87dc9a0a62af", "3e2aba6c-6ea6-4539-8145-0a63b96523a2", "AleaUserSetting", "ProjectOrModelUserSetting")		
            {
				Properties = new ObjectDescriptorClasses.AleaUserSetting.AleaUserSettingProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDProjectOrModel);
            }
			
			public ObjectDescriptorClasses.AleaUserSetting.AleaUserSettingProperties Properties { get; private set; }
			public ObjectDescriptorClasses.AleaUserSetting.AleaUserSettingDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ProjectOrModelUserSetting BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelUserSetting; } }
			
            /// <summary>
            /// Matches ProjectOrModelUserSetting by Id, otherwise defers to base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other) {
				if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) {
					return true;
				}
				return base.Equals(other);
			}
			
			internal override void InitializeDependencies()	{
				this.Dependencies = new ObjectDescriptorClasses.AleaUserSetting.AleaUserSettingDependencies();
            }
			
			protected override ObjectDescriptor GetBaseDescriptor() { return this.BaseDescriptor; }
			protected override ObjectProperties GetProperties() { return this.Properties; }
			protected override ObjectDependencies GetDependencies() { return this.Dependencies; }

			public sealed class AleaUserSettingProperties : ObjectProperties
			{

				public readonly PropertyDescriptor IDProjectOrModel;
				public readonly PropertyDescriptor IDAuthorizationObject;
				public readonly PropertyDescriptor IDSetting;
				public readonly PropertyDescriptor Value;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;

				/// <summary>
				/// IDAuthorizationObject passes true as the fourth argument here. In the other
				/// descriptors in this file that declare it, it passes false.
				/// </summary>
				internal AleaUserSettingProperties(PropertyOwnerDescriptor owner) : base(owner) {
					this.IDProjectOrModel = this.RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
					this.IDAuthorizationObject = this.RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, true, 0, true, owner));
					this.IDSetting = this.RegisterProperty(new PropertyDescriptor("IDSetting", 3, 3, false, 0, true, owner));
					this.Value = this.RegisterProperty(new PropertyDescriptor("Value", 4, 4, true,2000, true, owner));
					this.IDProjectContent = this.RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true,0, true, owner));
					this.ProjectContentState = this.RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false,0, true, owner));
					this.IsProjectContentProtected = this.RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false,0, true, owner));
				}
			}
			public sealed class AleaUserSettingDependencies : ObjectDependencies {

				internal AleaUserSettingDependencies() {
				}
			}
		}
		
        /// <summary>
        /// Like Alea, it is its own base descriptor, but it registers no parent property, and no
        /// dependency in this file points at it.
        /// </summary>
        public sealed class ApplicationAccountProperty : ObjectDescriptor { 
			internal ApplicationAccountProperty()
                : base("ae45c250-4524-4154-a623-7137d4f20fd5", "ae45c250-4524-4154-a623-7137d4f20fd5", "ApplicationAccountProperty", "ApplicationAccountProperty")		
            {
				// No RegisterParentProperty call follows, so this descriptor has no parent link.
				Properties = new ObjectDescriptorClasses.ApplicationAccountProperty.ApplicationAccountPropertyProperties(PropertiesOwner);
			}
			
			public ObjectDescriptorClasses.ApplicationAccountProperty.ApplicationAccountPropertyProperties Properties { get; private set; }
			public ObjectDescriptorClasses.ApplicationAccountProperty.ApplicationAccountPropertyDependencies Dependencies { get; private set; }
			/// <summary>
			/// Returns the shared instance from ObjectDescriptors, which leaves no separate base to
			/// compare against, and Equals is not overridden.
			/// </summary>
			public ObjectDescriptorClasses.ApplicationAccountProperty BaseDescriptor { get { return ObjectDescriptors.ApplicationAccountProperty; } }
			

			internal override void InitializeDependencies()	{
				this.Dependencies = new ObjectDescriptorClasses.ApplicationAccountProperty.ApplicationAccountPropertyDependencies();
            }
			
			protected override ObjectDescriptor GetBaseDescriptor() { return this.BaseDescriptor; }
			protected override ObjectProperties GetProperties() { return this.Properties; }
			protected override ObjectDependencies GetDependencies() { return this.Dependencies; }

			public sealed class ApplicationAccountPropertyProperties : ObjectProperties
			{

				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Enum;

				/// <summary>
				/// Name passes 50 and Description 200 as the fifth argument, the same values as in
				/// AleaRole. Enum passes false and 0.
				/// </summary>
				internal ApplicationAccountPropertyProperties(PropertyOwnerDescriptor owner) : base(owner) {
					this.Name = this.RegisterProperty(new PropertyDescriptor("Name", 1, 1, false,50, true, owner));
					this.Description = this.RegisterProperty(new PropertyDescriptor("Description", 2, 2, true,200, true, owner));
					this.Enum = this.RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
				}
			}
			public sealed class ApplicationAccountPropertyDependencies : ObjectDependencies {

				internal ApplicationAccountPropertyDependencies() {
				}
			}
		}
		
        public sealed partial class ApplicationActivityLog : ObjectDescriptor { 
			/// <summary>
			/// It is its own base descriptor, like Alea, so both identifier strings match and both
			/// names match.
			/// </summary>
			internal ApplicationActivityLog()
                : base("06517a5b-01cb-4949-ac15-ab316fa4bff7", "06517a5b-01cb-4949-ac15-ab316fa4bff7", "ApplicationActivityLog", "ApplicationActivityLog")		
            {
				Properties = new ObjectDescriptorClasses.ApplicationActivityLog.ApplicationActivityLogProperties(PropertiesOwner);
				// IDApplicationBookingStore, the last of the fifteen fields declared in
				// ApplicationActivityLogProperties, is the parent property.
				RegisterParentProperty(Properties.IDApplicationBookingStore);
            }
			
			public ObjectDescriptorClasses.ApplicationActivityLog.ApplicationActivityLogProperties Properties { get; private set; }
			public ObjectDescriptorClasses.ApplicationActivityLog.ApplicationActivityLogDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ApplicationActivityLog BaseDescriptor { get { return ObjectDescriptors.ApplicationActivityLog; } }
			

			/// <summary>
			/// Dependencies stays null until this call, so GetDependencies returns null before
			/// then.
			/// </summary>
			internal override void InitializeDependencies()	{
				this.Dependencies = new ObjectDescriptorClasses.ApplicationActivityLog.ApplicationActivityLogDependencies();
            }
			
			protected override ObjectDescriptor GetBaseDescriptor() { return this.BaseDescriptor; }
			protected override ObjectProperties GetProperties() { return this.Properties; }
			protected override ObjectDependencies GetDependencies() { return this.Dependencies; }

			public sealed partial class ApplicationActivityLogProperties : ObjectProperties
			{

				/// <summary>
				/// Fifteen readonly property descriptors, from UserID through
				/// IDApplicationBookingStore.
				/// </summary>
				public readonly PropertyDescriptor UserID;
				public readonly PropertyDescriptor Time;
				public readonly PropertyDescriptor Action;
				public readonly PropertyDescriptor ResultValue;
				public readonly PropertyDescriptor Reference;
				public readonly PropertyDescriptor Module;
				public readonly PropertyDescriptor Year;
				public readonly PropertyDescriptor Period;
				public readonly PropertyDescriptor Scenario;
				public readonly PropertyDescriptor GroupInfo;
				public readonly PropertyDescriptor ExtendedInfo;
				public readonly PropertyDescriptor Computer;
				public readonly PropertyDescriptor IPAdress;
				public readonly PropertyDescriptor IDProject;
				public readonly PropertyDescriptor IDApplicationBookingStore;
			}
		}
	}
}
