
/*
 * Holds the ProjectVariable metadata: eight properties, IDProject as the parent property, and two
 * dependencies. The dependencies link this type's Id to the IDProjectVariable property of
 * ProjectVariableRoleValue and of ProjectVariableValue. The constructor builds the property set
 * and registers the parent. InitializeDependencies builds the dependency set later, once the
 * ObjectDescriptors entries it reads are available. The Get overrides return the typed Properties,
 * Dependencies and BaseDescriptor to the base class.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses {
        public sealed class ProjectVariable : ObjectDescriptor {
            internal ProjectVariable()
                : base("f0b0c24f-6b9d-4f78-89e1-42dbe6b0a332", "f0b0c24f-6b9d-4f78-89e1-42dbe6b0a332", "ProjectVariable", "ProjectVariable") {
                // Assigned before RegisterParentProperty so that IDProject is a non-null field
                // when it is read.
                Properties = new ProjectVariableProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDProject);
            }
            
            public new ProjectVariableProperties Properties {
                get;
                private set;
            }
            public new ProjectVariableDependencies Dependencies {
                get;
                private set;
            }
            /// <summary>
            /// The type is its own base, since this returns the ObjectDescriptors entry of this
            /// same type.
            /// </summary>
            public new ObjectDescriptorClasses.ProjectVariable BaseDescriptor {
                get { return ObjectDescriptors.ProjectVariable; }
            }
            
            /// <summary>
            /// This is deferred from the constructor because the dependency set reads the
            /// ObjectDescriptors entries for ProjectVariable, ProjectVariableRoleValue and
            /// ProjectVariableValue along with their Properties.
            /// </summary>
            internal override void InitializeDependencies() {
                Dependencies = new ProjectVariableDependencies();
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
            public sealed class ProjectVariableProperties : ObjectProperties {
				public readonly PropertyDescriptor Name;  
				public readonly PropertyDescriptor Description;  
				public readonly PropertyDescriptor IDProject;  
				public readonly PropertyDescriptor OldName;  
				public readonly PropertyDescriptor Persistency;  
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;

                internal ProjectVariableProperties(PropertyOwnerDescriptor owner) : base(owner) {
					// Name (100), Description (200) and OldName (80) are the only ones with a
					// nonzero fifth argument. Description, OldName and IDProjectContent are the
					// only ones with a true fourth argument.
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 100, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
					IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 3, 3, false, 0, true, owner));
					OldName = RegisterProperty(new PropertyDescriptor("OldName", 4, 4, true, 80, true, owner));
					Persistency = RegisterProperty(new PropertyDescriptor("Persistency", 5, 5, false, 0, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 6, 6, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 7, 7, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 8, 8, false, 0, true, owner));
                }
            }
            public sealed class ProjectVariableDependencies : ObjectDependencies {
				public readonly ObjectDependencyDescriptor ProjectVariableRoleValue; 
				public readonly ObjectDependencyDescriptor ProjectVariableValue; 

                internal ProjectVariableDependencies() {
					// Pairs ProjectVariable's Id, which is inherited from ObjectProperties, with
					// ProjectVariableRoleValue's IDProjectVariable. The order of the four
					// arguments matches the self-referencing dependency of
					// ProjectStringHierarchyMember.
					ProjectVariableRoleValue = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectVariable, 
                        ObjectDescriptors.ProjectVariable.Properties.Id,
                        ObjectDescriptors.ProjectVariableRoleValue, 
                        ObjectDescriptors.ProjectVariableRoleValue.Properties.IDProjectVariable)   
                    );
					// The second dependency has the same shape as the first but targets
					// ProjectVariableValue.IDProjectVariable, so both value types hang off the
					// same Id.
					ProjectVariableValue = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectVariable, 
                        ObjectDescriptors.ProjectVariable.Properties.Id,
                        ObjectDescriptors.ProjectVariableValue, 
                        ObjectDescriptors.ProjectVariableValue.Properties.IDProjectVariable)   
                    );
				}
            }
            
        }
    }  
}
