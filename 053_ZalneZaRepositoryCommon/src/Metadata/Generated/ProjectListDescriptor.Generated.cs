/*
 * Describes the ProjectList object: its identifier and name strings, sixteen registered properties
 * including Stream, XML and XMLObjectRef, IDProject as its parent property, and an empty
 * dependency set. The constructor builds the property set and then registers the parent.
 * InitializeDependencies creates the dependency set later. The Get overrides hand base-class code
 * the properties, the dependencies and the shared ObjectDescriptors instance, and
 * HasLazyLoadingProperties answers true.
 */
#define CUSTOMIZED
using System.ComponentModel;

using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
	public static partial class ObjectDescriptorClasses
	{
		/// <summary/>
		public sealed partial class ProjectList : ObjectDescriptor
		{
			#region Constructor
			/// <summary>
			/// Passes one identifier string twice and one name string twice.
			/// </summary>
			internal ProjectList() : base("55e93435-5673-48f7-9f8c-18970d69a1f4", "55e93435-5673-48f7-9f8c-18970d69a1f4", "ProjectList", "ProjectList")
			{
				// Must precede the parent registration, which reads Properties.IDProject.
				Properties = new ProjectListProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDProject);
			}
			#endregion Constructor

			#region Children
			#endregion Children

			#region Properties
			public ObjectDescriptorClasses.ProjectList.ProjectListProperties Properties { get; private set; }
			#endregion Properties

			#region Dependencies
			/// <summary>
			/// Null until InitializeDependencies runs, so GetDependencies also returns null before
			/// then.
			/// </summary>
			public ObjectDescriptorClasses.ProjectList.ProjectListDependencies Dependencies { get; private set; }
			#endregion Dependencies

			#region BaseDescriptor
			/// <summary>
			/// Returns the shared ObjectDescriptors entry for ProjectList.
			/// </summary>
			public ObjectDescriptorClasses.ProjectList BaseDescriptor
			{
				get { return ObjectDescriptors.ProjectList; }
			}
			#endregion BaseDescriptor

			/// <summary>
			/// True with no condition for every ProjectList descriptor.
			/// </summary>
			public override bool HasLazyLoadingProperties
			{
				get
				{
					return true;
				}
			}
			#region Methods
			/// <summary>
			/// Replaces any earlier dependency set with a new, empty one.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectListDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor()
			{
				return BaseDescriptor;
			}

			protected override ObjectProperties GetProperties()
			{
				return Properties;
			}

			protected override ObjectDependencies GetDependencies()
			{
				return Dependencies;
			}
			#endregion
			#region Properties
			/// <summary/>
			public sealed partial class ProjectListProperties : ObjectProperties
			{
				/// <summary>
				/// The first thirteen properties take matching integer pairs from 1 to 13. The last
				/// three break from this: the second integer continues at 14, 15 and 16, while the
				/// first jumps to 22, 23 and 24.
				/// </summary>
				internal ProjectListProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					IDProjectListType = RegisterProperty(new PropertyDescriptor("IDProjectListType", 1, 1, false, 0, true, owner));
					Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 80, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
					IsGlobal = RegisterProperty(new PropertyDescriptor("IsGlobal", 4, 4, false, 0, true, owner));
					IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 5, 5, false, 0, true, owner));
					IDXMLDefinition = RegisterProperty(new PropertyDescriptor("IDXMLDefinition", 6, 6, true, 0, true, owner));
					// OwnerID is registered with 255 as its fourth argument, unlike the ID
					// properties around it, which pass 0.
					OwnerID = RegisterProperty(new PropertyDescriptor("OwnerID", 7, 7, true, 255, true, owner));
					IDXMLObjectDefinition = RegisterProperty(new PropertyDescriptor("IDXMLObjectDefinition", 8, 8, true, 0, true, owner));
					OldName = RegisterProperty(new PropertyDescriptor("OldName", 9, 9, true, 80, true, owner));
					IDStringHierarchy = RegisterProperty(new PropertyDescriptor("IDStringHierarchy", 10, 10, true, 0, true, owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 11, 11, true, 0, true, owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 12, 12, false, 0, true, owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 13, 13, false, 0, true, owner));
					// Stream passes int.MaxValue as its fourth argument, the largest of any
					// property here.
					Stream = RegisterProperty(new PropertyDescriptor("Stream", 22, 14, true, int.MaxValue, true, owner));
					// XML and XMLObjectRef both pass 1073741823 as their fourth argument.
					XML = RegisterProperty(new PropertyDescriptor("XML", 23, 15, true, 1073741823, true, owner));
					XMLObjectRef = RegisterProperty(new PropertyDescriptor("XMLObjectRef", 24, 16, true, 1073741823, true, owner));
				}

				/// <summary>
				/// Readonly fields, each assigned once from RegisterProperty's return value.
				/// </summary>
				public readonly PropertyDescriptor IDProjectListType;
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor IsGlobal;
				public readonly PropertyDescriptor IDProject;
				public readonly PropertyDescriptor IDXMLDefinition;
				public readonly PropertyDescriptor OwnerID;
				public readonly PropertyDescriptor IDXMLObjectDefinition;
				public readonly PropertyDescriptor OldName;
				public readonly PropertyDescriptor IDStringHierarchy;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor Stream;
				public readonly PropertyDescriptor XML;
				public readonly PropertyDescriptor XMLObjectRef;
			}
			#endregion Properties
			#region Dependencies
			/// <summary/>
			public sealed partial class ProjectListDependencies : ObjectDependencies
			{
				/// <summary>
				/// Registers nothing, so this descriptor has no outgoing dependencies.
				/// </summary>
				internal ProjectListDependencies()
				{
				}
			}
			#endregion Dependencies
		}
	}
}
