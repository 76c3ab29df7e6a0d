
/*
 * Holds the metadata of a hierarchy member record: eight column descriptors, two parent
 * properties, and one dependency that points the type back at itself. The constructor builds the
 * typed property set on PropertiesOwner and then registers the parent properties. The dependency
 * set is built only when InitializeDependencies runs, because it reads this type's entry in
 * ObjectDescriptors. GetBaseDescriptor, GetProperties and GetDependencies return the typed
 * instances, so ObjectDescriptor and callers work on the same objects.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses {
        public sealed class ProjectStringHierarchyMember : ObjectDescriptor {
            internal ProjectStringHierarchyMember()
                : base("5223cf69-3786-4a21-a736-642d3d7d782b", "5223cf69-3786-4a21-a736-642d3d7d782b", "ProjectStringHierarchyMember", "ProjectStringHierarchyMember") {
                // Properties must be assigned first, because both RegisterParentProperty calls
                // read fields from it. With the order reversed they would dereference a null
                // property set.
                Properties = new ProjectStringHierarchyMemberProperties(PropertiesOwner);
				// Two parent properties are registered here, so a member is tied both to its
				// hierarchy and to another member of the same type.
				RegisterParentProperty(Properties.IDProjectStringHierarchy);RegisterParentProperty(Properties.IDParentStringHierarchyMember);
            }
            
            /// <summary>
            /// Hides the base Properties with the concrete type, so callers reach the named fields
            /// without a cast. GetProperties hands the same instance to the base class.
            /// </summary>
            public new ProjectStringHierarchyMemberProperties Properties {
                get;
                private set;
            }
            /// <summary>
            /// This is null from construction until InitializeDependencies assigns it.
            /// </summary>
            public new ProjectStringHierarchyMemberDependencies Dependencies {
                get;
                private set;
            }
            /// <summary>
            /// The type is its own base: this returns the ObjectDescriptors entry for
            /// ProjectStringHierarchyMember, which GetBaseDescriptor passes to the base class.
            /// </summary>
            public new ObjectDescriptorClasses.ProjectStringHierarchyMember BaseDescriptor {
                get { return ObjectDescriptors.ProjectStringHierarchyMember; }
            }
            
            /// <summary>
            /// This is kept out of the constructor because the dependency set reads
            /// ObjectDescriptors.ProjectStringHierarchyMember and its Properties, and that entry
            /// must already be reachable when it runs.
            /// </summary>
            internal override void InitializeDependencies() {
                Dependencies = new ProjectStringHierarchyMemberDependencies();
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
            public sealed class ProjectStringHierarchyMemberProperties : ObjectProperties {
				public readonly PropertyDescriptor IDProjectStringHierarchy;  
				public readonly PropertyDescriptor Name;  
				public readonly PropertyDescriptor IDParentStringHierarchyMember;  
				public readonly PropertyDescriptor IDProjectSharedString;  
				public readonly PropertyDescriptor ChildOrder;  
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;

                /// <summary>
                /// The third argument runs 1 through 8 in registration order and equals the second
                /// in every call. Name alone has a nonzero fifth argument (50).
                /// IDParentStringHierarchyMember and IDProjectContent are the only ones with a true
                /// fourth argument.
                /// </summary>
                internal ProjectStringHierarchyMemberProperties(PropertyOwnerDescriptor owner) : base(owner) {
					IDProjectStringHierarchy = RegisterProperty(new PropertyDescriptor("IDProjectStringHierarchy", 1, 1, false, 0, true, owner));
					Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
					IDParentStringHierarchyMember = RegisterProperty(new PropertyDescriptor("IDParentStringHierarchyMember", 3, 3, true, 0, true, owner));
					IDProjectSharedString = RegisterProperty(new PropertyDescriptor("IDProjectSharedString", 4, 4, false, 0, true, owner));
					ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder", 5, 5, false, 0, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 6, 6, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 7, 7, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 8, 8, false, 0, true, owner));
                }
            }
            public sealed class ProjectStringHierarchyMemberDependencies : ObjectDependencies {
				public readonly ObjectDependencyDescriptor ProjectStringHierarchyMember; 

                internal ProjectStringHierarchyMemberDependencies() {
					// Pairs this type's Id, which is inherited from ObjectProperties rather than
					// declared above, with IDParentStringHierarchyMember of the same type. One
					// member is thereby tied to others of its kind that reference it as parent.
					ProjectStringHierarchyMember = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectStringHierarchyMember, 
                        ObjectDescriptors.ProjectStringHierarchyMember.Properties.Id,
                        ObjectDescriptors.ProjectStringHierarchyMember, 
                        ObjectDescriptors.ProjectStringHierarchyMember.Properties.IDParentStringHierarchyMember)   
                    );
				}
            }
            
        }
    }  
}
