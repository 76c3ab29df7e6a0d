/*
 * Describes the ProjectLanguage object: its identifier and name strings, nine registered
 * properties, IDProject as its parent property, and an empty dependency set. The constructor
 * creates the property set before registering the parent, because that registration reads a field
 * of the set. InitializeDependencies builds the dependency set afterwards, and the Get overrides
 * expose the properties, dependencies and shared base instance to the base class.
 */
#define CUSTOMIZED
using System.ComponentModel;

using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
	public static partial class ObjectDescriptorClasses
	{
		/// <summary/>
		public sealed partial class ProjectLanguage : ObjectDescriptor
		{
			#region Constructor
			/// <summary>
			/// The identifier string and the name string are each passed twice.
			/// </summary>
			internal ProjectLanguage() : base("dfffaac5-bcf7-4b70-9280-b73e1e9dd553", "dfffaac5-bcf7-4b70-9280-b73e1e9dd553", "ProjectLanguage", "ProjectLanguage")
			{
				// Assigned first, because the next line reads Properties.IDProject and would fail
				// on a null Properties.
				Properties = new ProjectLanguageProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDProject);
			}
			#endregion Constructor

			#region Children
			#endregion Children

			#region Properties
			public ObjectDescriptorClasses.ProjectLanguage.ProjectLanguageProperties Properties { get; private set; }
			#endregion Properties

			#region Dependencies
			/// <summary>
			/// Null until InitializeDependencies runs, and GetDependencies returns that null until
			/// then.
			/// </summary>
			public ObjectDescriptorClasses.ProjectLanguage.ProjectLanguageDependencies Dependencies { get; private set; }
			#endregion Dependencies

			#region BaseDescriptor
			/// <summary>
			/// Returns the ObjectDescriptors entry for ProjectLanguage rather than this instance.
			/// </summary>
			public ObjectDescriptorClasses.ProjectLanguage BaseDescriptor
			{
				get { return ObjectDescriptors.ProjectLanguage; }
			}
			#endregion BaseDescriptor

			#region Methods
			/// <summary>
			/// A new, empty dependency set replaces the old one on each call.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectLanguageDependencies();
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
			public sealed partial class ProjectLanguageProperties : ObjectProperties
			{
				/// <summary>
				/// The integer pairs run from 1 to 9 together, one per property in registration
				/// order, and each result is stored in its readonly field.
				/// </summary>
				internal ProjectLanguageProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
					IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 3, 3, false, 0, true, owner));
					// Culture passes false with a fourth argument of 11, the smallest nonzero
					// value in this set.
					Culture = RegisterProperty(new PropertyDescriptor("Culture", 4, 4, false, 11, true, owner));
					Value = RegisterProperty(new PropertyDescriptor("Value", 5, 5, true, 500, true, owner));
					// IDProjectLanguageSetting holds the link to a ProjectLanguageSetting;
					// ProjectLanguageSetting itself has IDProject as its parent property.
					IDProjectLanguageSetting = RegisterProperty(new PropertyDescriptor("IDProjectLanguageSetting", 6, 6, true, 0, true, owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 7, 7, false, 0, true, owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 8, 8, true, 0, true, owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 9, 9, false, 0, true, owner));
				}

				/// <summary>
				/// Set once in the constructor and readonly afterwards.
				/// </summary>
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor IDProject;
				public readonly PropertyDescriptor Culture;
				public readonly PropertyDescriptor Value;
				public readonly PropertyDescriptor IDProjectLanguageSetting;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor IsProjectContentProtected;
			}
			#endregion Properties
			#region Dependencies
			/// <summary/>
			public sealed partial class ProjectLanguageDependencies : ObjectDependencies
			{
				/// <summary>
				/// Registers nothing, so the set stays empty.
				/// </summary>
				internal ProjectLanguageDependencies()
				{
				}
			}
			#endregion Dependencies
		}
	}
}
