/*
 * Hangs DatabaseProviderType objects under a project through IDProject; they also carry an
 * IDDatabaseProvider property. The constructor builds nine properties and registers IDProject as
 * the sole parent, and InitializeDependencies later assigns an empty dependencies object.
 * GetBaseDescriptor, GetProperties and GetDependencies return the shared ObjectDescriptors entry
 * and the typed members to the ObjectDescriptor base.
 */
using System.Xml.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed class DatabaseProviderType : ObjectDescriptor
        {
            internal DatabaseProviderType() : base("20f8f097-0805-423d-9381-1c764c3a442c", "20f8f097-0805-423d-9381-1c764c3a442c", "DatabaseProviderType", "DatabaseProviderType")
            {
                Properties = new DatabaseProviderTypeProperties(PropertiesOwner);
                // IDDatabaseProvider is not registered as a parent, and DatabaseProvider's
                // dependencies do not list this descriptor, so the provider reference here is an
                // ordinary property only.
                RegisterParentProperty(Properties.IDProject);
            }

            public new DatabaseProviderTypeProperties Properties { get; private set; }
            public new DatabaseProviderTypeDependencies Dependencies { get; private set; }

            /// <summary>
            /// Resolves to the ObjectDescriptors registry entry, which is not necessarily this
            /// instance.
            /// </summary>
            public new DatabaseProviderType BaseDescriptor { get { return ObjectDescriptors.DatabaseProviderType; } }

            internal override void InitializeDependencies()
            {
                Dependencies = new DatabaseProviderTypeDependencies();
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

            public sealed class DatabaseProviderTypeProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDProject;
                public readonly PropertyDescriptor IDDatabaseProvider;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Caption;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor TestQuery;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;

                /// <summary>
                /// The integers run 1 through 9 in registration order. Description, TestQuery and
                /// IDProjectContent pass true as the fourth argument, and the rest pass false.
                /// </summary>
                internal DatabaseProviderTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 1, 1, false, 0, true, owner));
                    IDDatabaseProvider = RegisterProperty(new PropertyDescriptor("IDDatabaseProvider", 2, 2, false, 0, true, owner));
                    Name = RegisterProperty(new PropertyDescriptor("Name", 3, 3, false, 50, true, owner));
                    Caption = RegisterProperty(new PropertyDescriptor("Caption", 4, 4, false, 200, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 5, 5, true, 200, true, owner));
                    // TestQuery passes 500 as the fifth argument, the largest value here. Name
                    // passes 50, Caption and Description pass 200, and the ID, state and
                    // protection properties pass 0.
                    TestQuery = RegisterProperty(new PropertyDescriptor("TestQuery", 6, 6, true, 500, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 7, 7, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 8, 8, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 9, 9, false, 0, true, owner));
                }
            }

            public sealed class DatabaseProviderTypeDependencies : ObjectDependencies
            {
                internal DatabaseProviderTypeDependencies()
                {
                }
            }
        }
    }
}
