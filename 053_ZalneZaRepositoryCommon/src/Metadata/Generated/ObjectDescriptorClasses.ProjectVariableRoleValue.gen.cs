
/*
 * Holds the ProjectVariableRoleValue metadata: six properties with IDProjectVariable as the parent
 * property, and no dependencies. The type reports lazily loaded properties. Its last property,
 * Content, is the only one whose second and third constructor arguments differ. The constructor
 * builds the property set and registers the parent. InitializeDependencies later assigns an empty
 * dependency set, and the Get overrides return the typed instances to ObjectDescriptor.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses {
        public sealed class ProjectVariableRoleValue : ObjectDescriptor {
            internal ProjectVariableRoleValue()
                : base("81e07b53-557e-484a-bb06-f610db4e049b", "81e07b53-557e-484a-bb06-f610db4e049b", "ProjectVariableRoleValue", "ProjectVariableRoleValue") {
                // Properties has to be set before RegisterParentProperty reads IDProjectVariable
                // from it.
                Properties = new ProjectVariableRoleValueProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDProjectVariable);
            }
            
            public new ProjectVariableRoleValueProperties Properties {
                get;
                private set;
            }
            public new ProjectVariableRoleValueDependencies Dependencies {
                get;
                private set;
            }
            public new ObjectDescriptorClasses.ProjectVariableRoleValue BaseDescriptor {
                // This returns the ObjectDescriptors entry for this same type, so the type is its
                // own base.
                get { return ObjectDescriptors.ProjectVariableRoleValue; }
            }
            
			/// <summary>
			/// Returns true unconditionally. In this file Content is the property whose second
			/// argument stands apart from the ordinal sequence.
			/// </summary>
			public override bool HasLazyLoadingProperties {
				get {
					return true;
				}
			}
            internal override void InitializeDependencies() {
                Dependencies = new ProjectVariableRoleValueDependencies();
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
            public sealed class ProjectVariableRoleValueProperties : ObjectProperties {
				public readonly PropertyDescriptor IDProjectVariable;  
				public readonly PropertyDescriptor IDRole;  
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor Content;  

                internal ProjectVariableRoleValueProperties(PropertyOwnerDescriptor owner) : base(owner) {
					// The third argument runs 1 to 6 in registration order. Here the fourth
					// argument is true for IDRole, IDProjectContent and Content.
					IDProjectVariable = RegisterProperty(new PropertyDescriptor("IDProjectVariable", 1, 1, false, 0, true, owner));
					IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 2, 2, true, 0, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 3, 3, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 4, 4, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 5, 5, false, 0, true, owner));
                    // The second argument (14) differs from the third (6) only here. The fifth
                    // argument, 1073741823, equals 2^30 − 1.
                    Content = RegisterProperty(new PropertyDescriptor("Content", 14, 6, true, 1073741823, true, owner));
                }
            }
            public sealed class ProjectVariableRoleValueDependencies : ObjectDependencies {
                
                /// <summary>
                /// No dependency is registered, so the set assigned by InitializeDependencies stays
                /// empty.
                /// </summary>
                internal ProjectVariableRoleValueDependencies() {
				}
            }
            
        }
    }  
}
