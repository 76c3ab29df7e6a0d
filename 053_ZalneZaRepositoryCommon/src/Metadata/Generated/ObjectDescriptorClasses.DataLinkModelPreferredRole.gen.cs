/*
 * Declares the DataLinkModelPreferredRole descriptor. Unlike the descriptors whose pairs match,
 * its constructor passes two different identifier strings and two different names to the base. It
 * then builds its properties and registers IDProjectOrModel as the parent property.
 */
using System.Xml.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class DataLinkModelPreferredRole : ObjectDescriptor
        {
            internal DataLinkModelPreferredRole() : base("6da61f8a-9a20-5f8d-9efa-6f75b9500d4e", "de2ac5c8-8454-4436-839e-62c8541a12c7", "DataLinkModelPreferredRole", "PreferredModelRoleAuthorizationObject")
            {
                Properties = new DataLinkModelPreferredRoleProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDProjectOrModel);
            }

            public new DataLinkModelPreferredRoleProperties Properties { get; private set; }
            public new DataLinkModelPreferredRoleDependencies Dependencies { get; private set; }
        }
    }
}
