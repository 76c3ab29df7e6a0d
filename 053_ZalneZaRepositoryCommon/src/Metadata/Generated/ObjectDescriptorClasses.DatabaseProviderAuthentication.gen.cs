/*
 * Pairs one database provider with one authentication type through two ID properties. Only
 * IDDatabaseProvider is registered as the parent, and DatabaseProvider's dependencies point back
 * at that same property. The dependencies object here registers nothing and is created only when
 * InitializeDependencies runs.
 */
using System.Xml.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed class DatabaseProviderAuthentication : ObjectDescriptor
        {
            internal DatabaseProviderAuthentication() : base("ebd6615b-8e93-4447-a2f7-2e10a0a36ad4", "ebd6615b-8e93-4447-a2f7-2e10a0a36ad4", "DatabaseProviderAuthentication", "DatabaseProviderAuthentication")
            {
                Properties = new DatabaseProviderAuthenticationProperties(PropertiesOwner);
                // IDDatabaseAuthenticationType is not a parent property, so the link to
                // DatabaseAuthenticationType exists only as an ordinary property. That descriptor
                // registers no dependency on this one.
                RegisterParentProperty(Properties.IDDatabaseProvider);
            }

            public new DatabaseProviderAuthenticationProperties Properties { get; private set; }
            public new DatabaseProviderAuthenticationDependencies Dependencies { get; private set; }

            public new DatabaseProviderAuthentication BaseDescriptor { get { return ObjectDescriptors.DatabaseProviderAuthentication; } }

            internal override void InitializeDependencies()
            {
                Dependencies = new DatabaseProviderAuthenticationDependencies();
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

            public sealed class DatabaseProviderAuthenticationProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDDatabaseProvider;
                public readonly PropertyDescriptor IDDatabaseAuthenticationType;

                /// <summary>
                /// Both properties pass false as the fourth argument and 0 as the fifth, and their
                /// integers are 1 and 2 in registration order.
                /// </summary>
                internal DatabaseProviderAuthenticationProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDDatabaseProvider = RegisterProperty(new PropertyDescriptor("IDDatabaseProvider", 1, 1, false, 0, true, owner));
                    IDDatabaseAuthenticationType = RegisterProperty(new PropertyDescriptor("IDDatabaseAuthenticationType", 2, 2, false, 0, true, owner));
                }
            }

            public sealed class DatabaseProviderAuthenticationDependencies : ObjectDependencies
            {
                internal DatabaseProviderAuthenticationDependencies()
                {
                }
            }
        }
    }
}
