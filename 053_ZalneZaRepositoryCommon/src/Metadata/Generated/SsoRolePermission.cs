/*
 * Describes SsoRolePermission, a type made of two key properties, IDPerm and IDRole, both
 * registered as parent properties, with an empty dependency set of its own. Its IDRole is the
 * target of the link that SsoRole's dependency set registers from SsoRole's Id, so renaming or
 * removing that field breaks SsoRoleDependencies. Dependencies is null until
 * InitializeDependencies runs.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        #region SsoRolePermission

        public sealed class SsoRolePermission : ObjectDescriptor
        {
            #region Public

            public ObjectDescriptorClasses.SsoRolePermission.SsoRolePermissionProperties Properties { get; private set; }
            public ObjectDescriptorClasses.SsoRolePermission.SsoRolePermissionDependencies Dependencies { get; private set; }

            #endregion

            #region ObjectDescriptor

            public ObjectDescriptorClasses.SsoRolePermission BaseDescriptor { get { return ObjectDescriptors.SsoRolePermission; } }

            #endregion

            #region Constructor

            /// <summary>
            /// The same layout as the other descriptors: one identifier string and one name, each
            /// given twice.
            /// </summary>
            internal SsoRolePermission()
                : base("97789235-85e9-4a92-9a54-be28d980cbc8", "97789235-85e9-4a92-9a54-be28d980cbc8", "SsoRolePermission", "SsoRolePermission")
            {
                // Properties has to be built first, because the two RegisterParentProperty calls
                // read IDPerm and IDRole from it.
                this.Properties = new ObjectDescriptorClasses.SsoRolePermission.SsoRolePermissionProperties(this.PropertiesOwner);
                this.RegisterParentProperty(this.Properties.IDPerm);
                this.RegisterParentProperty(this.Properties.IDRole);
            }

            #endregion

            #region ObjectDescriptor

            /// <summary>
            /// Each call discards the previous set and creates a new one; GetDependencies returns
            /// whichever set was assigned last.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.SsoRolePermission.SsoRolePermissionDependencies();
            }

            #endregion

            #region ObjectDescriptor

            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }

            protected override ZalneZa.Repository.Common.Metadata.ObjectProperties GetProperties()
            {
                return this.Properties;
            }

            protected override ZalneZa.Repository.Common.Metadata.ObjectDependencies GetDependencies()
            {
                return this.Dependencies;
            }

            #endregion

            #region Inner classes

            public sealed class SsoRolePermissionProperties : ZalneZa.Repository.Common.Metadata.ObjectProperties
            {
                #region Public

                public readonly PropertyDescriptor IDPerm;
                public readonly PropertyDescriptor IDRole;

                #endregion

                #region Constructor

                internal SsoRolePermissionProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Both keys pass false and 0 for the fourth and fifth arguments and take
                    // positions 1 and 2.
                    this.IDPerm = this.RegisterProperty(new PropertyDescriptor("IDPerm", 1, 1, false, 0, true, owner));
                    // SsoRoleDependencies reads this field as
                    // ObjectDescriptors.SsoRolePermission.Properties.IDRole.
                    this.IDRole = this.RegisterProperty(new PropertyDescriptor("IDRole", 2, 2, false, 0, true, owner));
                }

                #endregion
            }

            /// <summary>
            /// The constructor is empty, so no links start here.
            /// </summary>
            public sealed class SsoRolePermissionDependencies : ZalneZa.Repository.Common.Metadata.ObjectDependencies
            {
                #region Constructor

                internal SsoRolePermissionDependencies()
                {
                }

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
