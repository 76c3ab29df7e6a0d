/*
 * Represents DataLinkDefinition objects, which have no parent property and no dependencies, and
 * for which HasLazyLoadingProperties reports true. The constructor builds five properties.
 * Definition is the only one whose two integer arguments differ, and the only one whose fifth
 * argument is int.MaxValue.
 */
using System.Xml.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed class DataLinkDefinition : ObjectDescriptor
        {
            /// <summary>
            /// No RegisterParentProperty call follows, so nothing here ties a definition to a
            /// parent. IDMasterDataLinkDefinition is registered as an ordinary property only.
            /// </summary>
            internal DataLinkDefinition() : base("14c2f55b-fef7-497e-beff-0a7df3c6c1bb", "14c2f55b-fef7-497e-beff-0a7df3c6c1bb", "DataLinkDefinition", "DataLinkDefinition")
            {
                Properties = new DataLinkDefinitionProperties(PropertiesOwner);
            }

            public new DataLinkDefinitionProperties Properties { get; private set; }
            public new DataLinkDefinitionDependencies Dependencies { get; private set; }

            public new DataLinkDefinition BaseDescriptor { get { return ObjectDescriptors.DataLinkDefinition; } }

            /// <summary>
            /// Returns true for every instance, regardless of any state.
            /// </summary>
            public override bool HasLazyLoadingProperties
            {
                get
                {
                    return true;
                }
            }

            internal override void InitializeDependencies()
            {
                // Assigns an empty dependencies object, and only when called, so Dependencies is
                // null before that.
                Dependencies = new DataLinkDefinitionDependencies();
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

            public sealed class DataLinkDefinitionProperties : ObjectProperties
            {
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Version;
                public readonly PropertyDescriptor IDMasterDataLinkDefinition;
                public readonly PropertyDescriptor Definition;

                internal DataLinkDefinitionProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    Version = RegisterProperty(new PropertyDescriptor("Version", 3, 3, false, 80, true, owner));
                    IDMasterDataLinkDefinition = RegisterProperty(new PropertyDescriptor("IDMasterDataLinkDefinition", 4, 4, true, 0, true, owner));
                    // Passes 13 and 5, where every other property here passes two equal integers.
                    // It also passes int.MaxValue as the fifth argument, where the others pass 50,
                    // 200, 80 or 0.
                    Definition = RegisterProperty(new PropertyDescriptor("Definition", 13, 5, false, int.MaxValue, true, owner));
                }
            }

            public sealed class DataLinkDefinitionDependencies : ObjectDependencies
            {
                internal DataLinkDefinitionDependencies()
                {
                }
            }
        }
    }
}
