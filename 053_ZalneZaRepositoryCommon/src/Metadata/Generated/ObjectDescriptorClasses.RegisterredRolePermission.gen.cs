
/*
 * Holds the RegisterredRolePermission metadata: two properties, IDRepositoryRolePermission as the
 * parent property, and no dependencies. The constructor creates the typed property set and then
 * registers the parent. InitializeDependencies assigns an empty dependency set, and the Get
 * overrides return the typed instances to ObjectDescriptor. Unlike RegisterredModelRolePermission,
 * it keeps the base equality unchanged.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses {
        public sealed class RegisterredRolePermission : ObjectDescriptor {
            internal RegisterredRolePermission()
                : base("1cd820c9-1bd8-4c5a-bc9a-2cb0aed5e31f", "1cd820c9-1bd8-4c5a-bc9a-2cb0aed5e31f", "RegisterredRolePermission", "RegisterredRolePermission") {
                // Must run before RegisterParentProperty, which reads IDRepositoryRolePermission
                // from this set.
                Properties = new RegisterredRolePermissionProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDRepositoryRolePermission);
            }
            
            public new RegisterredRolePermissionProperties Properties {
                get;
                private set;
            }
            public new RegisterredRolePermissionDependencies Dependencies {
                get;
                private set;
            }
            public new ObjectDescriptorClasses.RegisterredRolePermission BaseDescriptor {
                // The type is its own base, since this returns its own ObjectDescriptors entry.
                get { return ObjectDescriptors.RegisterredRolePermission; }
            }
            
            internal override void InitializeDependencies() {
                Dependencies = new RegisterredRolePermissionDependencies();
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
            public sealed class RegisterredRolePermissionProperties : ObjectProperties {
				public readonly PropertyDescriptor IDRepositoryRolePermission;  
				public readonly PropertyDescriptor IDRegisterredApplication;  
                
                internal RegisterredRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner) {
					// In both calls the fourth argument is false, the fifth is 0, and the second
					// equals the third.
					IDRepositoryRolePermission = RegisterProperty(new PropertyDescriptor("IDRepositoryRolePermission", 1, 1, false, 0, true, owner));
					IDRegisterredApplication = RegisterProperty(new PropertyDescriptor("IDRegisterredApplication", 2, 2, false, 0, true, owner));
                }
            }
            public sealed class RegisterredRolePermissionDependencies : ObjectDependencies {
                
                /// <summary>
                /// No dependency is registered here.
                /// </summary>
                internal RegisterredRolePermissionDependencies() {
				}
            }
            
        }
    }  
}
