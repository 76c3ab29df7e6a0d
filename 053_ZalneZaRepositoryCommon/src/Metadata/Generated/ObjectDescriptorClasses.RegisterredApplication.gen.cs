
/*
 * Holds the RegisterredApplication metadata: three properties, no parent property, and an empty
 * dependency set. Unlike the other descriptors here, the constructor registers no parent property,
 * so this type has no registered parent. InitializeDependencies assigns the empty dependency set,
 * and the Get overrides return the typed Properties, Dependencies and BaseDescriptor.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses {
        public sealed class RegisterredApplication : ObjectDescriptor {
            internal RegisterredApplication()
                : base("c6c1355d-87d5-4e43-88b4-088c9e3dd407", "c6c1355d-87d5-4e43-88b4-088c9e3dd407", "RegisterredApplication", "RegisterredApplication") {
                // This is the only step in the constructor, because there is no parent property to
                // register afterwards.
                Properties = new RegisterredApplicationProperties(PropertiesOwner);
            }
            
            public new RegisterredApplicationProperties Properties {
                get;
                private set;
            }
            public new RegisterredApplicationDependencies Dependencies {
                get;
                private set;
            }
            public new ObjectDescriptorClasses.RegisterredApplication BaseDescriptor {
                // Returns this type's own ObjectDescriptors entry, so the type is its own base.
                get { return ObjectDescriptors.RegisterredApplication; }
            }
            
            internal override void InitializeDependencies() {
                Dependencies = new RegisterredApplicationDependencies();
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
            public sealed class RegisterredApplicationProperties : ObjectProperties {
				public readonly PropertyDescriptor Name;  
				public readonly PropertyDescriptor Description;  
				public readonly PropertyDescriptor Key;  
                
                internal RegisterredApplicationProperties(PropertyOwnerDescriptor owner) : base(owner) {
					// Name (50), Description (200) and Key (2000) all carry nonzero fifth
					// arguments. Description alone has a true fourth argument, and the third
					// argument runs 1 to 3.
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
					Key = RegisterProperty(new PropertyDescriptor("Key", 3, 3, false, 2000, true, owner));
                }
            }
            public sealed class RegisterredApplicationDependencies : ObjectDependencies {
                
                /// <summary>
                /// No dependency is registered.
                /// </summary>
                internal RegisterredApplicationDependencies() {
				}
            }
            
        }
    }  
}
