/*
 * Describes the ProjectLanguageSetting object with three properties, IDProject as its parent
 * property, and no dependencies. The constructor builds the property set before registering the
 * parent, InitializeDependencies creates the empty dependency set later, and the Get overrides
 * return the typed members and the shared ObjectDescriptors entry to the base class.
 */
#define CUSTOMIZED
using System.ComponentModel;

using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
	public static partial class ObjectDescriptorClasses
	{
		/// <summary/>
		public sealed partial class ProjectLanguageSetting : ObjectDescriptor
		{
			#region Constructor
			/// <summary>
			/// The same identifier string is passed twice, and so is the same name string.
			/// </summary>
			internal ProjectLanguageSetting() : base("1dda2207-b951-4fcf-9cdf-473593997c74", "1dda2207-b951-4fcf-9cdf-473593997c74", "ProjectLanguageSetting", "ProjectLanguageSetting")
			{
				// Must run before the parent registration, which reads Properties.IDProject.
				Properties = new ProjectLanguageSettingProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDProject);
			}
			#endregion Constructor

			#region Children
			#endregion Children

			#region Properties
			public ObjectDescriptorClasses.ProjectLanguageSetting.ProjectLanguageSettingProperties Properties { get; private set; }
			#endregion Properties

			#region Dependencies
			/// <summary>
			/// Null until InitializeDependencies is called.
			/// </summary>
			public ObjectDescriptorClasses.ProjectLanguageSetting.ProjectLanguageSettingDependencies Dependencies { get; private set; }
			#endregion Dependencies

			#region BaseDescriptor
			/// <summary>
			/// The shared ObjectDescriptors entry, which may be a different object from this one.
			/// </summary>
			public ObjectDescriptorClasses.ProjectLanguageSetting BaseDescriptor
			{
				get { return ObjectDescriptors.ProjectLanguageSetting; }
			}
			#endregion BaseDescriptor

			#region Methods
			/// <summary>
			/// Each call installs a new, empty dependency set.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectLanguageSettingDependencies();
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
			public sealed partial class ProjectLanguageSettingProperties : ObjectProperties
			{
				/// <summary>
				/// IDProject is registered first with the integers 1 and 1, then Enabled and
				/// IsDefault; all three pass false and 0.
				/// </summary>
				internal ProjectLanguageSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 1, 1, false, 0, true, owner));
					Enabled = RegisterProperty(new PropertyDescriptor("Enabled", 2, 2, false, 0, true, owner));
					IsDefault = RegisterProperty(new PropertyDescriptor("IsDefault", 3, 3, false, 0, true, owner));
				}

				public readonly PropertyDescriptor IDProject;
				public readonly PropertyDescriptor Enabled;
				public readonly PropertyDescriptor IsDefault;
			}
			#endregion Properties
			#region Dependencies
			/// <summary/>
			public sealed partial class ProjectLanguageSettingDependencies : ObjectDependencies
			{
				/// <summary>
				/// No dependencies are registered.
				/// </summary>
				internal ProjectLanguageSettingDependencies()
				{
				}
			}
			#endregion Dependencies
		}
	}
}
