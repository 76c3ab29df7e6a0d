/*
 * Describes the ProjectOrModelRole object, with IDProjectOrModel as its parent property. It widens
 * equality: a descriptor also counts as equal when its base descriptor has this descriptor's Id.
 * The constructor builds the property set before registering the parent. InitializeDependencies
 * creates the dependency set later, and the Get overrides give the base class the typed members
 * and the shared ObjectDescriptors entry.
 */
#define CUSTOMIZED
using System;

using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
	public static partial class ObjectDescriptorClasses
	{
		/// <summary/>
		public sealed partial class ProjectOrModelRole : ObjectDescriptor
		{
			#region Constructor
			/// <summary>
			/// The identifier string and the name string are each passed twice to the base
			/// constructor.
			/// </summary>
			internal ProjectOrModelRole() : base("cd60bf7e-4109-4131-a525-60a31e32f6e8", "cd60bf7e-4109-4131-a525-60a31e32f6e8", "ProjectOrModelRole", "ProjectOrModelRole")
			{
				// Assigned first, because the next line reads Properties.IDProjectOrModel.
				Properties = new ProjectOrModelRoleProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDProjectOrModel);
			}
			#endregion Constructor

			#region Children
			#endregion Children

			#region Properties
			public ObjectDescriptorClasses.ProjectOrModelRole.ProjectOrModelRoleProperties Properties { get; private set; }
			#endregion Properties

			#region Dependencies
			/// <summary>
			/// Null until InitializeDependencies is called.
			/// </summary>
			public ObjectDescriptorClasses.ProjectOrModelRole.ProjectOrModelRoleDependencies Dependencies { get; private set; }
			#endregion Dependencies

			#region BaseDescriptor
			/// <summary>
			/// The ObjectDescriptors entry whose Id the Equals override compares against.
			/// </summary>
			public ObjectDescriptorClasses.ProjectOrModelRole BaseDescriptor
			{
				get { return ObjectDescriptors.ProjectOrModelRole; }
			}
			#endregion BaseDescriptor

			#region Methods

			// Also equal when the other descriptor's base descriptor carries this descriptor's id.
			protected override bool Equals(ObjectDescriptor other)
			{
				// ReferenceEquals checks for null without going through any == operator
				// ObjectDescriptor may define, and it guards the read of other.BaseDescriptor. A
				// null other skips straight to the base comparison.
				if (!ReferenceEquals(other, null) && this.Id == other.BaseDescriptor.Id)
				{
					return true;
				}
				// Otherwise the answer is whatever the base comparison decides, including for a
				// null other.
				return base.Equals(other);
			}

			/// <summary>
			/// Each call installs a new dependency set in place of the previous one.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectOrModelRoleDependencies();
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
		}
	}
}
