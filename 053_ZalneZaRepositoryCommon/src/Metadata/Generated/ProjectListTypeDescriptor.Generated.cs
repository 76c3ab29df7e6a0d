/*
 * Describes the ProjectListType object with three properties: Name, Description and Enum. Unlike
 * the project-level descriptors here, its constructor registers no parent property, so only the
 * property set is built there. InitializeDependencies creates an empty dependency set later, and
 * the Get overrides pass the typed members and the shared ObjectDescriptors entry to the base
 * class.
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
		public sealed partial class ProjectListType : ObjectDescriptor
		{
			#region Constructor
			/// <summary>
			/// The same identifier string fills the first two base arguments, and the same name
			/// string fills the last two.
			/// </summary>
			internal ProjectListType() : base("76f67fbe-73f2-459e-8745-c3e1fcebab4f", "76f67fbe-73f2-459e-8745-c3e1fcebab4f", "ProjectListType", "ProjectListType")
			{
				// Only the property set is created; no parent property is registered here.
				Properties = new ProjectListTypeProperties(PropertiesOwner);
			}
			#endregion Constructor

			#region Children
			#endregion Children

			#region Properties
			public ObjectDescriptorClasses.ProjectListType.ProjectListTypeProperties Properties { get; private set; }
			#endregion Properties

			#region Dependencies
			/// <summary>
			/// Null until InitializeDependencies assigns it.
			/// </summary>
			public ObjectDescriptorClasses.ProjectListType.ProjectListTypeDependencies Dependencies { get; private set; }
			#endregion Dependencies

			#region BaseDescriptor
			/// <summary>
			/// Resolves to the ObjectDescriptors entry rather than this instance.
			/// </summary>
			public ObjectDescriptorClasses.ProjectListType BaseDescriptor
			{
				get { return ObjectDescriptors.ProjectListType; }
			}
			#endregion BaseDescriptor

			#region Methods
			/// <summary>
			/// Each call sets a new, empty dependency set.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectListTypeDependencies();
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
			public sealed partial class ProjectListTypeProperties : ObjectProperties
			{
				/// <summary>
				/// Properties take the integer pairs 1 through 3 in registration order, and each
				/// result is stored in its readonly field.
				/// </summary>
				internal ProjectListTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
					// Enum passes false and 0, the same as non-string properties elsewhere in
					// these descriptors.
					Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
				}

				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Enum;
			}
			#endregion Properties
			#region Dependencies
			/// <summary/>
			public sealed partial class ProjectListTypeDependencies : ObjectDependencies
			{
				/// <summary>
				/// No dependencies are registered.
				/// </summary>
				internal ProjectListTypeDependencies()
				{
				}
			}
			#endregion Dependencies
		}
	}
}
