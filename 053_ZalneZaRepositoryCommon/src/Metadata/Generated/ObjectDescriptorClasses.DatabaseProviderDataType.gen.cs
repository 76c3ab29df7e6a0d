/*
 * Places DatabaseProviderDataType objects under a database provider through IDDatabaseProvider.
 * That is the parent property also named by DatabaseProvider's DatabaseProviderDataType
 * dependency. The constructor builds seven properties before registering that parent. Dependencies
 * are empty and are assigned only in InitializeDependencies, and the Get* overrides return the
 * typed members to the base.
 */
using System.Xml.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed class DatabaseProviderDataType : ObjectDescriptor
        {
            internal DatabaseProviderDataType() : base("56e90903-b5fa-4941-979b-7c8815cd6c5b", "56e90903-b5fa-4941-979b-7c8815cd6c5b", "DatabaseProviderDataType", "DatabaseProviderDataType")
            {
                Properties = new DatabaseProviderDataTypeProperties(PropertiesOwner);
                // Properties must already be set here, because reading IDDatabaseProvider from a
                // null Properties would throw.
                RegisterParentProperty(Properties.IDDatabaseProvider);
            }

            public new DatabaseProviderDataTypeProperties Properties { get; private set; }
            public new DatabaseProviderDataTypeDependencies Dependencies { get; private set; }

            public new DatabaseProviderDataType BaseDescriptor { get { return ObjectDescriptors.DatabaseProviderDataType; } }

            internal override void InitializeDependencies()
            {
                // GetDependencies returns null until this assignment has run.
                Dependencies = new DatabaseProviderDataTypeDependencies();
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

            public sealed class DatabaseProviderDataTypeProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDDatabaseProvider;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor NativeTypeName;
                public readonly PropertyDescriptor DefaultWidth;
                public readonly PropertyDescriptor DefaultPrecision;
                public readonly PropertyDescriptor SQLDefinition;

                /// <summary>
                /// The integers run 1 through 7 in registration order. Description is the only
                /// property passing true as the fourth argument.
                /// </summary>
                internal DatabaseProviderDataTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDDatabaseProvider = RegisterProperty(new PropertyDescriptor("IDDatabaseProvider", 1, 1, false, 0, true, owner));
                    Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
                    NativeTypeName = RegisterProperty(new PropertyDescriptor("NativeTypeName", 4, 4, false, 50, true, owner));
                    DefaultWidth = RegisterProperty(new PropertyDescriptor("DefaultWidth", 5, 5, false, 0, true, owner));
                    DefaultPrecision = RegisterProperty(new PropertyDescriptor("DefaultPrecision", 6, 6, false, 0, true, owner));
                    // NativeTypeName and SQLDefinition pass 50 and 200 as the fifth argument,
                    // while DefaultWidth and DefaultPrecision pass 0.
                    SQLDefinition = RegisterProperty(new PropertyDescriptor("SQLDefinition", 7, 7, false, 200, true, owner));
                }
            }

            public sealed class DatabaseProviderDataTypeDependencies : ObjectDependencies
            {
                internal DatabaseProviderDataTypeDependencies()
                {
                }
            }
        }
    }
}
