/*
 * Holds the ProjectUserSetting metadata as a form of ProjectOrModelUserSetting, with seven
 * properties, one parent property and an empty dependency set. As with the other Project-or-model
 * types, the base call carries a second id and the name ProjectOrModelUserSetting, matching what
 * BaseDescriptor returns. Equals also accepts a descriptor whose id is that base descriptor's id.
 * Properties are built and the parent registered in the constructor, and dependencies are built in
 * InitializeDependencies.
 */
using System;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses {
        public sealed class ProjectUserSetting : ObjectDescriptor {
            internal ProjectUserSetting()
                : base("54c8baff-6fcd-502a-8efe-acf41094b30f", "3e2aba6c-6ea6-4539-8145-0a63b96523a2", "ProjectUserSetting", "ProjectOrModelUserSetting") {
                // The property set has to exist before RegisterParentProperty reads
                // IDProjectOrModel from it. Reversing these two lines would pass a field of a null
                // object.
                Properties = new ProjectUserSettingProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDProjectOrModel);
            }
            
            public new ProjectUserSettingProperties Properties {
                get;
                private set;
            }
            public new ProjectUserSettingDependencies Dependencies {
                get;
                private set;
            }
            /// <summary>
            /// Returns the ObjectDescriptors.ProjectOrModelUserSetting entry rather than this
            /// type's own entry, and GetBaseDescriptor passes it on to the base class.
            /// </summary>
            public new ObjectDescriptorClasses.ProjectOrModelUserSetting BaseDescriptor {
                get { return ObjectDescriptors.ProjectOrModelUserSetting; }
            }
            
            /// <summary>
            /// A non-null descriptor whose Id equals the base descriptor's Id counts as equal;
            /// ObjectDescriptors.ProjectOrModelUserSetting is such a descriptor. Null and all other
            /// ids go to base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other) { 
				if(!object.ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) {
					return true;
				}
            	return base.Equals(other);
			}
            internal override void InitializeDependencies() {
                Dependencies = new ProjectUserSettingDependencies();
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
            public sealed class ProjectUserSettingProperties : ObjectProperties {
				public readonly PropertyDescriptor IDProjectOrModel;  
				public readonly PropertyDescriptor IDAuthorizationObject;  
				public readonly PropertyDescriptor IDSetting;  
				public readonly PropertyDescriptor Value;  
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;

                /// <summary>
                /// The third argument runs 1 to 7 in registration order. Value alone has a nonzero
                /// fifth argument (2000). IDAuthorizationObject, Value and IDProjectContent are the
                /// ones with a true fourth argument.
                /// </summary>
                internal ProjectUserSettingProperties(PropertyOwnerDescriptor owner) : base(owner) {
					IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
					IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, true, 0, true, owner));
					IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 3, 3, false, 0, true, owner));
					Value = RegisterProperty(new PropertyDescriptor("Value", 4, 4, true, 2000, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
                }
            }
            public sealed class ProjectUserSettingDependencies : ObjectDependencies {
                
                /// <summary>
                /// The constructor is empty, so no dependency is registered for this type.
                /// </summary>
                internal ProjectUserSettingDependencies() {
				}
            }
            
        }
    }  
}
