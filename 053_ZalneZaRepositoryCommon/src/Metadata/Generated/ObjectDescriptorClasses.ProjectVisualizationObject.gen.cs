
/*
 * Holds the ProjectVisualizationObject metadata: eight properties, IDProject as the parent
 * property, and no dependencies, with lazily loaded properties reported. Thumbnail, XMLManifest
 * and Stream carry the largest fifth arguments in the set. Stream is the one property whose second
 * argument departs from the 1-to-8 sequence. The constructor builds and registers the properties,
 * and InitializeDependencies assigns an empty dependency set.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses {
        public sealed class ProjectVisualizationObject : ObjectDescriptor {
            internal ProjectVisualizationObject()
                : base("c03fd1ef-2dcf-4781-8b9d-ebc76c2a02f4", "c03fd1ef-2dcf-4781-8b9d-ebc76c2a02f4", "ProjectVisualizationObject", "ProjectVisualizationObject") {
                // The property set must exist before RegisterParentProperty reads IDProject from
                // it.
                Properties = new ProjectVisualizationObjectProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDProject);
            }
            
            public new ProjectVisualizationObjectProperties Properties {
                get;
                private set;
            }
            public new ProjectVisualizationObjectDependencies Dependencies {
                get;
                private set;
            }
            public new ObjectDescriptorClasses.ProjectVisualizationObject BaseDescriptor {
                // The descriptor is its own base: this returns
                // ObjectDescriptors.ProjectVisualizationObject, which GetBaseDescriptor then hands
                // on.
                get { return ObjectDescriptors.ProjectVisualizationObject; }
            }
            
			/// <summary>
			/// Returns true unconditionally for this type.
			/// </summary>
			public override bool HasLazyLoadingProperties {
				get {
					return true;
				}
			}
            internal override void InitializeDependencies() {
                Dependencies = new ProjectVisualizationObjectDependencies();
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
            public sealed class ProjectVisualizationObjectProperties : ObjectProperties {
				public readonly PropertyDescriptor IDProject;  
				public readonly PropertyDescriptor Name;  
				public readonly PropertyDescriptor Thumbnail;  
				public readonly PropertyDescriptor XMLManifest;  
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor Stream;  

                internal ProjectVisualizationObjectProperties(PropertyOwnerDescriptor owner) : base(owner) {
					// The third argument runs 1 to 8 in registration order. IDProjectContent is
					// the only one with a true fourth argument.
					IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 1, 1, false, 0, true, owner));
					Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
					// 2147483647 is int.MaxValue. Thumbnail and Stream share that fifth argument,
					// and both have a false fourth argument.
					Thumbnail = RegisterProperty(new PropertyDescriptor("Thumbnail", 3, 3, false, 2147483647, true, owner));
					// 1073741823 is 2^30 − 1, half of int.MaxValue rounded down.
					XMLManifest = RegisterProperty(new PropertyDescriptor("XMLManifest", 4, 4, false, 1073741823, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
                    // The second argument (16) differs from the third (8) only for Stream.
                    Stream = RegisterProperty(new PropertyDescriptor("Stream", 16, 8, false, 2147483647, true, owner));
                }
            }
            public sealed class ProjectVisualizationObjectDependencies : ObjectDependencies {
                
                internal ProjectVisualizationObjectDependencies() {
				}
            }
            
        }
    }  
}
