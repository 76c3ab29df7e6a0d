
/*
 * Holds the ProjectVariableValue metadata: three properties, IDProjectVariable as the parent
 * property, and no dependencies, with lazily loaded properties reported. The constructor builds
 * the typed property set and registers the parent. InitializeDependencies assigns an empty
 * dependency set later.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses {
        public sealed class ProjectVariableValue : ObjectDescriptor {
            internal ProjectVariableValue()
                : base("0a2cb0d7-259e-4b05-8885-1a0cde366ece", "0a2cb0d7-259e-4b05-8885-1a0cde366ece", "ProjectVariableValue", "ProjectVariableValue") {
                // Assigned before RegisterParentProperty, which reads IDProjectVariable from it.
                Properties = new ProjectVariableValueProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDProjectVariable);
            }
            
            public new ProjectVariableValueProperties Properties {
                get;
                private set;
            }
            public new ProjectVariableValueDependencies Dependencies {
                get;
                private set;
            }
            public new ObjectDescriptorClasses.ProjectVariableValue BaseDescriptor {
                get { return ObjectDescriptors.ProjectVariableValue; }
            }
            
			/// <summary>
			/// Returns true for every instance. In this set only Content has a second argument (11)
			/// that differs from its third (3).
			/// </summary>
			public override bool HasLazyLoadingProperties {
				get {
					return true;
				}
			}
            internal override void InitializeDependencies() {
                Dependencies = new ProjectVariableValueDependencies();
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
            public sealed class ProjectVariableValueProperties : ObjectProperties {
				public readonly PropertyDescriptor IDUser;  
				public readonly PropertyDescriptor IDProjectVariable;  
				public readonly PropertyDescriptor Content;  

                internal ProjectVariableValueProperties(PropertyOwnerDescriptor owner) : base(owner) {
					// IDUser and IDProjectVariable both have a false fourth argument and a zero
					// fifth argument.
					IDUser = RegisterProperty(new PropertyDescriptor("IDUser", 1, 1, false, 0, true, owner));
					IDProjectVariable = RegisterProperty(new PropertyDescriptor("IDProjectVariable", 2, 2, false, 0, true, owner));
                    // Its fifth argument, 1073741823, is 2^30 − 1, and it is the only property
                    // here with a true fourth argument.
                    Content = RegisterProperty(new PropertyDescriptor("Content", 11, 3, true, 1073741823, true, owner));
                }
            }
            public sealed class ProjectVariableValueDependencies : ObjectDependencies {
                
                internal ProjectVariableValueDependencies() {
				}
            }
            
        }
    }  
}
