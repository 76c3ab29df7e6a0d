/*
 * Describes the SsoRole object type: two registered properties, Name and Description, and a
 * dependency set that links SsoRole to SsoRolePermission. The constructor builds the properties at
 * once. The dependency registrations read other entries of the ObjectDescriptors registry and run
 * only when InitializeDependencies is called. GetBaseDescriptor, GetProperties and GetDependencies
 * hand the ObjectDescriptor base what this class holds.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        #region SsoRole

        public sealed class SsoRole : ObjectDescriptor
        {
            #region Public

            public ObjectDescriptorClasses.SsoRole.SsoRoleProperties Properties { get; private set; }
            public ObjectDescriptorClasses.SsoRole.SsoRoleDependencies Dependencies { get; private set; }

            #endregion

            #region ObjectDescriptor

            public ObjectDescriptorClasses.SsoRole BaseDescriptor { get { return ObjectDescriptors.SsoRole; } }

            #endregion

            #region Constructor

            /// <summary>
            /// The base constructor gets the same identifier string as its first two arguments and
            /// "SsoRole" as both names.
            /// </summary>
            internal SsoRole()
                : base("5fb60d8b-15f3-41c6-9d6c-c08a654287b7", "5fb60d8b-15f3-41c6-9d6c-c08a654287b7", "SsoRole", "SsoRole")
            {
                // PropertiesOwner is passed so that every descriptor built below records this
                // object's owner; because the setter is private, Properties is assigned only here.
                this.Properties = new ObjectDescriptorClasses.SsoRole.SsoRoleProperties(this.PropertiesOwner);
            }

            #endregion

            #region ObjectDescriptor

            /// <summary>
            /// Dependencies stays null until this runs; each call replaces the set with a new one
            /// and runs its registration again.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.SsoRole.SsoRoleDependencies();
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

            public sealed class SsoRoleProperties : ZalneZa.Repository.Common.Metadata.ObjectProperties
            {
                #region Public

                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;

                #endregion

                #region Constructor

                internal SsoRoleProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Name and Description differ in the fourth argument, false versus true, and
                    // in the limit, 50 versus 200.
                    this.Name = this.RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    this.Description = this.RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                }

                #endregion
            }

            public sealed class SsoRoleDependencies : ZalneZa.Repository.Common.Metadata.ObjectDependencies
            {
                #region Public

                public readonly ObjectDependencyDescriptor SsoCustomGroupRole;
                public readonly ObjectDependencyDescriptor SsoCustomUserRole;
                public readonly ObjectDependencyDescriptor SsoManualGroupRole;
                public readonly ObjectDependencyDescriptor SsoManualUserRole;
                public readonly ObjectDependencyDescriptor SsoRolePermission;

                #endregion

                #region Constructor

                internal SsoRoleDependencies()
                {
                    // Pairs SsoRole's Id property with SsoRolePermission's IDRole property, both
                    // read through ObjectDescriptors. If either registry member or its Properties
                    // is still null at this point, the member access throws
                    // NullReferenceException, so this constructor must not run before both exist.
                    this.SsoRolePermission = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoRole, ObjectDescriptors.SsoRole.Properties.Id, ObjectDescriptors.SsoRolePermission, ObjectDescriptors.SsoRolePermission.Properties.IDRole));
                }

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
