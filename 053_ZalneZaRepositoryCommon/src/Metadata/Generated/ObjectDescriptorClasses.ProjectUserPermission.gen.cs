/*
 * Holds the ProjectUserPermission metadata as a form of ProjectOrModelUserPermission, with three
 * properties, one parent property and an empty dependency set. The base call pairs this type's own
 * id and name with a second id and the name ProjectOrModelUserPermission, which is the type
 * BaseDescriptor returns. Equals is widened so that this descriptor also matches a descriptor
 * carrying the base descriptor's id.
 */
using System;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses {
        public sealed class ProjectUserPermission : ObjectDescriptor {
            internal ProjectUserPermission()
                : base("5ffa5d9b-b732-5623-9641-cc0b505db302", "a0501b9f-0cc7-421d-b9a9-3abf99f47f5a", "ProjectUserPermission", "ProjectOrModelUserPermission") {
                // Properties is built before RegisterParentProperty reads IDProjectOrModel from
                // it.
                Properties = new ProjectUserPermissionProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDProjectOrModel);
            }
            
            public new ProjectUserPermissionProperties Properties {
                get;
                private set;
            }
            public new ProjectUserPermissionDependencies Dependencies {
                get;
                private set;
            }
            /// <summary>
            /// Unlike the self-based descriptors, this returns the
            /// ObjectDescriptors.ProjectOrModelUserPermission entry, which GetBaseDescriptor hands
            /// to the base class.
            /// </summary>
            public new ObjectDescriptorClasses.ProjectOrModelUserPermission BaseDescriptor {
                get { return ObjectDescriptors.ProjectOrModelUserPermission; }
            }
            
            /// <summary>
            /// Returns true for any non-null descriptor whose Id equals BaseDescriptor.Id. For
            /// example, comparing with ObjectDescriptors.ProjectOrModelUserPermission itself gives
            /// true. A null argument or any other id falls through to base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other) { 
				if(!object.ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) {
					return true;
				}
            	return base.Equals(other);
			}
            internal override void InitializeDependencies() {
                Dependencies = new ProjectUserPermissionDependencies();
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
            public sealed class ProjectUserPermissionProperties : ObjectProperties {
				public readonly PropertyDescriptor IDPermission;  
				public readonly PropertyDescriptor IDAuthorizationObject;  
				public readonly PropertyDescriptor IDProjectOrModel;  
                
                internal ProjectUserPermissionProperties(PropertyOwnerDescriptor owner) : base(owner) {
					// The third argument runs 1 to 3 in registration order. In every call the
					// fourth argument is false and the fifth is 0.
					IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 1, 1, false, 0, true, owner));
					IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
					IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 3, 3, false, 0, true, owner));
                }
            }
            public sealed class ProjectUserPermissionDependencies : ObjectDependencies {
                
                /// <summary>
                /// Registers nothing, so this type exposes an empty dependency set.
                /// </summary>
                internal ProjectUserPermissionDependencies() {
				}
            }
            
        }
    }  
}
