/*
 * Describes the ProjectMediaType object with Name, Description and Enum properties and no parent
 * property. Its shape matches ProjectListType: the constructor builds only the property set,
 * InitializeDependencies later creates an empty dependency set, and the Get overrides return the
 * typed members and the shared ObjectDescriptors entry to the base class.
 */
#define CUSTOMIZED
using System;
using System.ComponentModel;

using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
	public static partial class ObjectDescriptorClasses
	{
		/// <summary/>
		public sealed partial class ProjectMediaType : ObjectDescriptor
		{
			#region Constructor
			/// <summary>
			/// One identifier string is passed twice, and one name string is passed twice.
			/// </summary>
			internal ProjectMediaType() : base("16212ef4-166f-47d6-b77b-1113a9d71e00", "16212ef4-166f-47d6-b77b-1113a9d71e00", "ProjectMediaType", "ProjectMediaType")
			{
				// No RegisterParentProperty call follows, so this descriptor has no parent
				// property.
				Properties = new ProjectMediaTypeProperties(PropertiesOwner);
			}
			#endregion Constructor

			#region Children
			#endregion Children

			#region Properties
			public ObjectDescriptorClasses.ProjectMediaType.ProjectMediaTypeProperties Properties { get; private set; }
			#endregion Properties

			#region Dependencies
			/// <summary>
			/// Null until InitializeDependencies runs.
			/// </summary>
			public ObjectDescriptorClasses.ProjectMediaType.ProjectMediaTypeDependencies Dependencies { get; private set; }
			#endregion Dependencies

			#region BaseDescriptor
			/// <summary>
			/// The shared ObjectDescriptors entry, not necessarily this object.
			/// </summary>
			public ObjectDescriptorClasses.ProjectMediaType BaseDescriptor
			{
				get { return ObjectDescriptors.ProjectMediaType; }
			}
			#endregion BaseDescriptor

			#region Methods
			/// <summary>
			/// Replaces the dependency set with a new, empty one on every call.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectMediaTypeDependencies();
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
			public sealed partial class ProjectMediaTypeProperties : ObjectProperties
			{
				/// <summary>
				/// Integer pairs 1 to 3 follow registration order, and the Name and Description
				/// arguments match those in ProjectListType.
				/// </summary>
				internal ProjectMediaTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
					Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
				}

				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Enum;
			}
			#endregion Properties
			#region Dependencies
			/// <summary/>
			public sealed partial class ProjectMediaTypeDependencies : ObjectDependencies
			{
				/// <summary>
				/// Registers nothing, so the set starts empty.
				/// </summary>
				internal ProjectMediaTypeDependencies()
				{
				}
			}
			#endregion Dependencies
		}
	}
}
