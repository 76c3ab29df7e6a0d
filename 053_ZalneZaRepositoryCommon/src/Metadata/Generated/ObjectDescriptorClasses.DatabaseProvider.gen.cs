/*
 * Models DatabaseProvider as a top-level descriptor with seven properties, no parent property, and
 * two dependency links, to DatabaseProviderAuthentication and to DatabaseProviderDataType. Both
 * links join this descriptor's Id to the IDDatabaseProvider property that each child registers as
 * its parent, so the provider side and the child side name the same column. The dependencies
 * object is built in InitializeDependencies, after construction, and reaches the base class
 * through GetDependencies.
 */
using System.Xml.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed class DatabaseProvider : ObjectDescriptor
        {
            /// <summary>
            /// Nothing is registered as a parent property here, so a provider stands at the top of
            /// its own links.
            /// </summary>
            internal DatabaseProvider() : base("9ce9ff52-8558-4805-a7bd-f610e866b6c2", "9ce9ff52-8558-4805-a7bd-f610e866b6c2", "DatabaseProvider", "DatabaseProvider")
            {
                Properties = new DatabaseProviderProperties(PropertiesOwner);
            }

            public new DatabaseProviderProperties Properties { get; private set; }
            public new DatabaseProviderDependencies Dependencies { get; private set; }

            public new DatabaseProvider BaseDescriptor { get { return ObjectDescriptors.DatabaseProvider; } }

            /// <summary>
            /// Dependencies stays null until this is called.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new DatabaseProviderDependencies();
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

            public sealed class DatabaseProviderProperties : ObjectProperties
            {
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor UseODBO;
                public readonly PropertyDescriptor NTAuthPossible;
                public readonly PropertyDescriptor IsRDBMS;
                public readonly PropertyDescriptor IsOLAP;
                public readonly PropertyDescriptor IsSAP;

                /// <summary>
                /// Of the seven properties, only Description passes true as the fourth argument.
                /// UseODBO through IsSAP all pass 0 as the fifth.
                /// </summary>
                internal DatabaseProviderProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    UseODBO = RegisterProperty(new PropertyDescriptor("UseODBO", 3, 3, false, 0, true, owner));
                    NTAuthPossible = RegisterProperty(new PropertyDescriptor("NTAuthPossible", 4, 4, false, 0, true, owner));
                    IsRDBMS = RegisterProperty(new PropertyDescriptor("IsRDBMS", 5, 5, false, 0, true, owner));
                    IsOLAP = RegisterProperty(new PropertyDescriptor("IsOLAP", 6, 6, false, 0, true, owner));
                    IsSAP = RegisterProperty(new PropertyDescriptor("IsSAP", 7, 7, false, 0, true, owner));
                }
            }

            public sealed class DatabaseProviderDependencies : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor DatabaseProviderAuthentication;
                public readonly ObjectDependencyDescriptor DatabaseProviderDataType;

                /// <summary>
                /// Reads ObjectDescriptors.DatabaseProvider and both child entries together with
                /// their Properties. Those entries must be set before InitializeDependencies
                /// creates this object, and a null one throws NullReferenceException here.
                /// </summary>
                internal DatabaseProviderDependencies()
                {
                    DatabaseProviderAuthentication = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DatabaseProvider, ObjectDescriptors.DatabaseProvider.Properties.Id, ObjectDescriptors.DatabaseProviderAuthentication, ObjectDescriptors.DatabaseProviderAuthentication.Properties.IDDatabaseProvider));
                    // DatabaseProviderType also carries an IDDatabaseProvider property but is not
                    // registered here, so no dependency from the provider reaches it.
                    DatabaseProviderDataType = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DatabaseProvider, ObjectDescriptors.DatabaseProvider.Properties.Id, ObjectDescriptors.DatabaseProviderDataType, ObjectDescriptors.DatabaseProviderDataType.Properties.IDDatabaseProvider));
                }
            }
        }
    }
}
