/*
 * Describes the ProjectDimensionAttribute object: its identifier and name strings, thirteen
 * registered properties, IDProjectAlias as its parent property, and an empty dependency set. The
 * constructor builds the property set first and only then registers the parent. Unlike some
 * descriptors, it does not override HasLazyLoadingProperties, so the base class answer applies.
 * The protected Get overrides give base-class code the typed properties, the dependencies and the
 * shared ObjectDescriptors instance.
 */
#define CUSTOMIZED
using System.ComponentModel;

using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
	public static partial class ObjectDescriptorClasses
	{
		/// <summary/>
		public sealed partial class ProjectDimensionAttribute : ObjectDescriptor
		{
			#region Constructor
			/// <summary>
			/// Passes one identifier string twice and one name string twice to the base
			/// constructor.
			/// </summary>
			internal ProjectDimensionAttribute() : base("c911aa6c-989d-4461-a014-76cd6071f6fc", "c911aa6c-989d-4461-a014-76cd6071f6fc", "ProjectDimensionAttribute", "ProjectDimensionAttribute")
			{
				// Must come before RegisterParentProperty, which reads Properties.IDProjectAlias.
				Properties = new ProjectDimensionAttributeProperties(PropertiesOwner);
				// IDProjectAlias is registered last among the properties but still serves as the
				// parent property.
				RegisterParentProperty(Properties.IDProjectAlias);
			}
			#endregion Constructor

			#region Children
			#endregion Children

			#region Properties
			public ObjectDescriptorClasses.ProjectDimensionAttribute.ProjectDimensionAttributeProperties Properties { get; private set; }
			#endregion Properties

			#region Dependencies
			/// <summary>
			/// Null until InitializeDependencies runs.
			/// </summary>
			public ObjectDescriptorClasses.ProjectDimensionAttribute.ProjectDimensionAttributeDependencies Dependencies { get; private set; }
			#endregion Dependencies

			#region BaseDescriptor
			/// <summary>
			/// Resolves to the shared ObjectDescriptors entry, so every instance reports the same
			/// base.
			/// </summary>
			public ObjectDescriptorClasses.ProjectDimensionAttribute BaseDescriptor
			{
				get { return ObjectDescriptors.ProjectDimensionAttribute; }
			}
			#endregion BaseDescriptor

			#region Methods
			/// <summary>
			/// Replaces the dependency set with a fresh, empty one on every call.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectDimensionAttributeDependencies();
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
			public sealed partial class ProjectDimensionAttributeProperties : ObjectProperties
			{
				/// <summary>
				/// The two integer arguments match for every property and run from 1 to 13 in
				/// registration order. The returned descriptor is kept in the readonly field of the
				/// same name.
				/// </summary>
				internal ProjectDimensionAttributeProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					// IDDimension passes true as its boolean, while IDProjectAlias, the parent
					// property, passes false.
					IDDimension = RegisterProperty(new PropertyDescriptor("IDDimension", 1, 1, true, 0, true, owner));
					CubeName = RegisterProperty(new PropertyDescriptor("CubeName", 2, 2, true, 255, true, owner));
					DimensionName = RegisterProperty(new PropertyDescriptor("DimensionName", 3, 3, true, 255, true, owner));
					LastAccess = RegisterProperty(new PropertyDescriptor("LastAccess", 4, 4, false, 0, true, owner));
					DisplayLevel = RegisterProperty(new PropertyDescriptor("DisplayLevel", 5, 5, false, 0, true, owner));
					IsAttributeCache = RegisterProperty(new PropertyDescriptor("IsAttributeCache", 6, 6, false, 0, true, owner));
					PrimaryAttributeCubeName = RegisterProperty(new PropertyDescriptor("PrimaryAttributeCubeName", 7, 7, true, 500, true, owner));
					PrimaryAttributeFieldName = RegisterProperty(new PropertyDescriptor("PrimaryAttributeFieldName", 8, 8, true, 500, true, owner));
					SecondaryAttributeCubeName = RegisterProperty(new PropertyDescriptor("SecondaryAttributeCubeName", 9, 9, true, 500, true, owner));
					SecondaryAttributeFieldName = RegisterProperty(new PropertyDescriptor("SecondaryAttributeFieldName", 10, 10, true, 500, true, owner));
					IDProjectCacheType = RegisterProperty(new PropertyDescriptor("IDProjectCacheType", 11, 11, false, 0, true, owner));
					// RefreshDefinition is the only property in this set that passes false as its
					// boolean together with a nonzero fourth argument, 255.
					RefreshDefinition = RegisterProperty(new PropertyDescriptor("RefreshDefinition", 12, 12, false, 255, true, owner));
					IDProjectAlias = RegisterProperty(new PropertyDescriptor("IDProjectAlias", 13, 13, false, 0, true, owner));
				}

				/// <summary>
				/// Readonly fields, each set once from RegisterProperty's return value.
				/// </summary>
				public readonly PropertyDescriptor IDDimension;
				public readonly PropertyDescriptor CubeName;
				public readonly PropertyDescriptor DimensionName;
				public readonly PropertyDescriptor LastAccess;
				public readonly PropertyDescriptor DisplayLevel;
				public readonly PropertyDescriptor IsAttributeCache;
				public readonly PropertyDescriptor PrimaryAttributeCubeName;
				public readonly PropertyDescriptor PrimaryAttributeFieldName;
				public readonly PropertyDescriptor SecondaryAttributeCubeName;
				public readonly PropertyDescriptor SecondaryAttributeFieldName;
				public readonly PropertyDescriptor IDProjectCacheType;
				public readonly PropertyDescriptor RefreshDefinition;
				public readonly PropertyDescriptor IDProjectAlias;
			}
			#endregion Properties
			#region Dependencies
			/// <summary/>
			public sealed partial class ProjectDimensionAttributeDependencies : ObjectDependencies
			{
				/// <summary>
				/// No dependencies are registered, so the set starts empty.
				/// </summary>
				internal ProjectDimensionAttributeDependencies()
				{
				}
			}
			#endregion Dependencies
		}
	}
}
