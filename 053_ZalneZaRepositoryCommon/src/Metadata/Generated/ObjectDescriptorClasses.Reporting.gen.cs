/*
 * Holds the Reporting metadata: ten properties, IDProject as the parent property, and lazily
 * loaded properties reported. The class is partial, so this part carries the constructor, the
 * typed Properties and Dependencies, and the Get overrides. The constructor builds the property
 * set and registers the parent. InitializeDependencies assigns the dependency set afterwards.
 * SettingXML, registered last, is the only property whose second constructor argument departs from
 * the ordinal sequence.
 */
using System;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses {
        public sealed partial class Reporting : ObjectDescriptor {
            internal Reporting()
                : base("ed4b47d9-7d3f-41b5-b5e2-85a536d5ec8d", "ed4b47d9-7d3f-41b5-b5e2-85a536d5ec8d", "Reporting", "Reporting") {
                // Properties must be set before RegisterParentProperty reads IDProject from it.
                Properties = new ReportingProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDProject);
            }
            
            public new ReportingProperties Properties {
                get;
                private set;
            }
            public new ReportingDependencies Dependencies {
                get;
                private set;
            }
            public new ObjectDescriptorClasses.Reporting BaseDescriptor {
                // Returns this type's own ObjectDescriptors entry, so Reporting is its own base.
                get { return ObjectDescriptors.Reporting; }
            }
            
			/// <summary>
			/// Returns true for every instance of this type.
			/// </summary>
			public override bool HasLazyLoadingProperties {
				get {
					return true;
				}
			}
            /// <summary>
            /// Runs separately from the constructor, so Dependencies is null until it has been
            /// called.
            /// </summary>
            internal override void InitializeDependencies() {
                Dependencies = new ReportingDependencies();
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
            public sealed class ReportingProperties : ObjectProperties {
				public readonly PropertyDescriptor IDProject;  
				public readonly PropertyDescriptor Name;  
				public readonly PropertyDescriptor Description;  
				public readonly PropertyDescriptor IDXMLDefinition;  
				public readonly PropertyDescriptor Type;  
				public readonly PropertyDescriptor UpgradeVersion;  
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor SettingXML;  

                internal ReportingProperties(PropertyOwnerDescriptor owner) : base(owner) {
					// The third argument runs 1 to 10 in registration order. Description,
					// IDXMLDefinition, IDProjectContent and SettingXML have a true fourth
					// argument. Name (50) and Description (200) have small nonzero fifth
					// arguments.
					IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 1, 1, false, 0, true, owner));
					Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
					IDXMLDefinition = RegisterProperty(new PropertyDescriptor("IDXMLDefinition", 4, 4, true, 0, true, owner));
					Type = RegisterProperty(new PropertyDescriptor("Type", 5, 5, false, 0, true, owner));
					UpgradeVersion = RegisterProperty(new PropertyDescriptor("UpgradeVersion", 6, 6, false, 0, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 7, 7, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 8, 8, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 9, 9, false, 0, true, owner));
                    // The second argument (18) differs from the third (10) only here. The fifth
                    // argument, 1073741823, is 2^30 − 1.
                    SettingXML = RegisterProperty(new PropertyDescriptor("SettingXML", 18, 10, true, 1073741823, true, owner));
                }
            }
            
        }
    }  
}
