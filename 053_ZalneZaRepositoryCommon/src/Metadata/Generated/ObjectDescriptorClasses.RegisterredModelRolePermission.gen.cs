/*
 * Holds the RegisterredModelRolePermission metadata: two properties, IDRolePerm as the parent
 * property, and no dependencies. Its Equals override compares in the direction opposite to the
 * Project-or-model types. A descriptor is accepted when its own base descriptor's Id equals this
 * type's Id. Otherwise the comparison falls back to ObjectDescriptor's equality.
 */
using System;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses {
        public sealed class RegisterredModelRolePermission : ObjectDescriptor {
            internal RegisterredModelRolePermission()
                : base("dc2017c5-563a-4f42-85a9-b5d06e0008c0", "dc2017c5-563a-4f42-85a9-b5d06e0008c0", "RegisterredModelRolePermission", "RegisterredModelRolePermission") {
                // Built before RegisterParentProperty reads IDRolePerm from it.
                Properties = new RegisterredModelRolePermissionProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDRolePerm);
            }
            
            public new RegisterredModelRolePermissionProperties Properties {
                get;
                private set;
            }
            public new RegisterredModelRolePermissionDependencies Dependencies {
                get;
                private set;
            }
            public new ObjectDescriptorClasses.RegisterredModelRolePermission BaseDescriptor {
                // Returns this type's own ObjectDescriptors entry, so Id and BaseDescriptor.Id
                // come from the same type.
                get { return ObjectDescriptors.RegisterredModelRolePermission; }
            }
            
            protected override bool Equals(ObjectDescriptor other) { 
				// This compares this Id with other's BaseDescriptor.Id, reached through the
				// ObjectDescriptor type. A descriptor that names this type as its base therefore
				// counts as equal to it. A null argument skips this test and goes to base.Equals.
				if(!object.ReferenceEquals(other, null) && Id == other.BaseDescriptor.Id) {
					return true;
				}
            	return base.Equals(other);
			}
            internal override void InitializeDependencies() {
                Dependencies = new RegisterredModelRolePermissionDependencies();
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
            public sealed class RegisterredModelRolePermissionProperties : ObjectProperties {
				public readonly PropertyDescriptor IDRolePerm;  
				public readonly PropertyDescriptor IDRegisterredApplication;  
                
                internal RegisterredModelRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner) {
					// Both properties have a false fourth argument and a zero fifth argument. The
					// third argument runs 1 to 2.
					IDRolePerm = RegisterProperty(new PropertyDescriptor("IDRolePerm", 1, 1, false, 0, true, owner));
					IDRegisterredApplication = RegisterProperty(new PropertyDescriptor("IDRegisterredApplication", 2, 2, false, 0, true, owner));
                }
            }
            public sealed class RegisterredModelRolePermissionDependencies : ObjectDependencies {
                
                /// <summary>
                /// The constructor is empty, so the dependency set assigned by
                /// InitializeDependencies has no entries.
                /// </summary>
                internal RegisterredModelRolePermissionDependencies() {
				}
            }
            
        }
    }  
}
