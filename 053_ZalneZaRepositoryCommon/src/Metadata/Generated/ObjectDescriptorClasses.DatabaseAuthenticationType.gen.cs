/*
 * Defines DatabaseAuthenticationType as a standalone descriptor: three properties, no parent
 * property, and a dependencies object that registers nothing. The constructor fills Properties,
 * while Dependencies is assigned only when InitializeDependencies runs. The Get* overrides return
 * these typed members and the shared ObjectDescriptors entry to the base class.
 */
using System.Xml.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed class DatabaseAuthenticationType : ObjectDescriptor
        {
            /// <summary>
            /// No RegisterParentProperty follows, so these records are not tied to a parent.
            /// DatabaseProviderAuthentication refers to them through its
            /// IDDatabaseAuthenticationType property.
            /// </summary>
            internal DatabaseAuthenticationType() : base("5ec214a9-37fe-4c5b-8a6b-0ca0900619ee", "5ec214a9-37fe-4c5b-8a6b-0ca0900619ee", "DatabaseAuthenticationType", "DatabaseAuthenticationType")
            {
                Properties = new DatabaseAuthenticationTypeProperties(PropertiesOwner);
            }

            public new DatabaseAuthenticationTypeProperties Properties { get; private set; }
            public new DatabaseAuthenticationTypeDependencies Dependencies { get; private set; }

            public new DatabaseAuthenticationType BaseDescriptor { get { return ObjectDescriptors.DatabaseAuthenticationType; } }

            internal override void InitializeDependencies()
            {
                Dependencies = new DatabaseAuthenticationTypeDependencies();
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

            public sealed class DatabaseAuthenticationTypeProperties : ObjectProperties
            {
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Enum;

                /// <summary>
                /// Enum passes 0 as the fifth argument, where Name and Description pass 50 and 200.
                /// Only Description passes true as the fourth argument.
                /// </summary>
                internal DatabaseAuthenticationTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
                }
            }

            public sealed class DatabaseAuthenticationTypeDependencies : ObjectDependencies
            {
                internal DatabaseAuthenticationTypeDependencies()
                {
                }
            }
        }
    }
}
