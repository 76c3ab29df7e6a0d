/*
 * Places DataLinkModel objects under a project through IDProject and links them to five kinds of
 * dependent objects. The constructor registers six properties and the parent link.
 * InitializeDependencies later builds the dependencies object, whose constructor reads the
 * ObjectDescriptors entries for this descriptor and for every dependent one. Each dependency pairs
 * this descriptor's Id with a property on the child. That property is IDProjectOrModel for the
 * user-permission, role, preferred-role and user-setting descriptors, and IDDataLinkModel for
 * DataLinkConnection.
 */
using System.Xml.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed class DataLinkModel : ObjectDescriptor
        {
            internal DataLinkModel() : base("fe8088aa-df50-453d-8efa-49e7e4f2703a", "fe8088aa-df50-453d-8efa-49e7e4f2703a", "DataLinkModel", "DataLinkModel")
            {
                Properties = new DataLinkModelProperties(PropertiesOwner);
                // IDProject is the only parent property. Like every ID property here except
                // IDProjectContent, it passes false as the fourth argument.
                RegisterParentProperty(Properties.IDProject);
            }

            public new DataLinkModelProperties Properties { get; private set; }
            public new DataLinkModelDependencies Dependencies { get; private set; }

            /// <summary>
            /// Resolves to the registry entry, not necessarily this instance, and GetBaseDescriptor
            /// returns the same value.
            /// </summary>
            public new DataLinkModel BaseDescriptor { get { return ObjectDescriptors.DataLinkModel; } }

            /// <summary>
            /// This must run after ObjectDescriptors.DataLinkModel and the five child entries are
            /// set. DataLinkModelDependencies reads each of them and their Properties, and would
            /// throw NullReferenceException on a null one.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new DataLinkModelDependencies();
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

            public sealed class DataLinkModelProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDProject;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;

                /// <summary>
                /// The integers run 1 through 6 in registration order. Description and
                /// IDProjectContent are the only properties passing true as the fourth argument.
                /// </summary>
                internal DataLinkModelProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 1, 1, false, 0, true, owner));
                    Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 4, 4, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 5, 5, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 6, 6, false, 0, true, owner));
                }
            }

            public sealed class DataLinkModelDependencies : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor DataLinkModelUserPermission;
                public readonly ObjectDependencyDescriptor DataLinkModelRole;
                public readonly ObjectDependencyDescriptor DataLinkModelPreferredRole;
                public readonly ObjectDependencyDescriptor DataLinkModelUserSetting;
                public readonly ObjectDependencyDescriptor DataLinkConnection;

                /// <summary>
                /// Each field keeps what RegisterDependency returns, and the calls run in the order
                /// written.
                /// </summary>
                internal DataLinkModelDependencies()
                {
                    // The first four links all use IDProjectOrModel as the child column.
                    // DataLinkModelPreferredRole registers that same column as its parent
                    // property.
                    DataLinkModelUserPermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DataLinkModel, ObjectDescriptors.DataLinkModel.Properties.Id, ObjectDescriptors.DataLinkModelUserPermission, ObjectDescriptors.DataLinkModelUserPermission.Properties.IDProjectOrModel));
                    DataLinkModelRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DataLinkModel, ObjectDescriptors.DataLinkModel.Properties.Id, ObjectDescriptors.DataLinkModelRole, ObjectDescriptors.DataLinkModelRole.Properties.IDProjectOrModel));
                    DataLinkModelPreferredRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DataLinkModel, ObjectDescriptors.DataLinkModel.Properties.Id, ObjectDescriptors.DataLinkModelPreferredRole, ObjectDescriptors.DataLinkModelPreferredRole.Properties.IDProjectOrModel));
                    DataLinkModelUserSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DataLinkModel, ObjectDescriptors.DataLinkModel.Properties.Id, ObjectDescriptors.DataLinkModelUserSetting, ObjectDescriptors.DataLinkModelUserSetting.Properties.IDProjectOrModel));
                    // Uses IDDataLinkModel, the property that DataLinkConnection registers as its
                    // parent. Renaming or removing that field on either side breaks this line at
                    // compile time.
                    DataLinkConnection = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DataLinkModel, ObjectDescriptors.DataLinkModel.Properties.Id, ObjectDescriptors.DataLinkConnection, ObjectDescriptors.DataLinkConnection.Properties.IDDataLinkModel));
                }
            }
        }
    }
}
