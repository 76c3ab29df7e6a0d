/*
 * Defines the DataLinkConnection descriptor with seven registered properties, of which
 * IDDataLinkModel is the parent property. Its dependencies object is empty and is only created
 * when InitializeDependencies runs. DataLinkModel's dependencies name this descriptor and this
 * same IDDataLinkModel property, so both descriptors describe one parent-child link from opposite
 * ends. The protected Get* overrides return the typed members and the shared ObjectDescriptors
 * entry to the ObjectDescriptor base.
 */
using System.Xml.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed class DataLinkConnection : ObjectDescriptor
        {
            /// <summary>
            /// Properties is built before RegisterParentProperty reads Properties.IDDataLinkModel;
            /// with the order reversed, that access would throw on a null reference.
            /// </summary>
            internal DataLinkConnection() : base("383962fc-cff6-4f71-b90c-eec4d242a315", "383962fc-cff6-4f71-b90c-eec4d242a315", "DataLinkConnection", "DataLinkConnection")
            {
                Properties = new DataLinkConnectionProperties(PropertiesOwner);
                // Only IDDataLinkModel becomes a parent property. IDDataLinkDefinition stays an
                // ordinary registered property.
                RegisterParentProperty(Properties.IDDataLinkModel);
            }

            public new DataLinkConnectionProperties Properties { get; private set; }
            public new DataLinkConnectionDependencies Dependencies { get; private set; }

            public new DataLinkConnection BaseDescriptor { get { return ObjectDescriptors.DataLinkConnection; } }

            /// <summary>
            /// This is called separately from the constructor. Until it runs, Dependencies, and
            /// therefore what GetDependencies returns, is null.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new DataLinkConnectionDependencies();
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

            public sealed class DataLinkConnectionProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDDataLinkModel;
                public readonly PropertyDescriptor IDDataLinkDefinition;
                public readonly PropertyDescriptor ConnectionString;
                public readonly PropertyDescriptor DataSource;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;

                internal DataLinkConnectionProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDDataLinkModel = RegisterProperty(new PropertyDescriptor("IDDataLinkModel", 1, 1, false, 0, true, owner));
                    IDDataLinkDefinition = RegisterProperty(new PropertyDescriptor("IDDataLinkDefinition", 2, 2, false, 0, true, owner));
                    // ConnectionString, DataSource and IDProjectContent are the properties here
                    // that pass true as the fourth argument. ConnectionString and DataSource pass
                    // 1073741823 and 300 as the fifth argument, where the ID, state and protection
                    // properties pass 0.
                    ConnectionString = RegisterProperty(new PropertyDescriptor("ConnectionString", 3, 3, true, 1073741823, true, owner));
                    DataSource = RegisterProperty(new PropertyDescriptor("DataSource", 4, 4, true, 300, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
                }
            }

            /// <summary>
            /// Registers no dependency, so nothing is linked below a connection.
            /// </summary>
            public sealed class DataLinkConnectionDependencies : ObjectDependencies
            {
                internal DataLinkConnectionDependencies()
                {
                }
            }
        }
    }
}
