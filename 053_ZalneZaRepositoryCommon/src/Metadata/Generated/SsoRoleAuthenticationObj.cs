/*
 * Describes SsoRoleAuthenticationObj, a type with just two properties, IDCombAuthObj and IDRole,
 * both registered as parent properties. It adds an Equals override that matches other descriptors
 * by the Id of their base descriptor. Its dependency set is empty, and as in the other descriptors
 * that set is created only when InitializeDependencies is called.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        #region SsoRoleAuthenticationObj

        public sealed class SsoRoleAuthenticationObj : ObjectDescriptor
        {
            #region Public

            public ObjectDescriptorClasses.SsoRoleAuthenticationObj.SsoRoleAuthenticationObjProperties Properties { get; private set; }
            public ObjectDescriptorClasses.SsoRoleAuthenticationObj.SsoRoleAuthenticationObjDependencies Dependencies { get; private set; }

            #endregion

            #region ObjectDescriptor

            public ObjectDescriptorClasses.SsoRoleAuthenticationObj BaseDescriptor { get { return ObjectDescriptors.SsoRoleAuthenticationObj; } }

            #endregion

            #region Constructor

            /// <summary>
            /// The identifier string and the name are each passed twice to the base, as in the
            /// sibling descriptors.
            /// </summary>
            internal SsoRoleAuthenticationObj()
                : base("c5164007-2299-4b54-b074-886bce048726", "c5164007-2299-4b54-b074-886bce048726", "SsoRoleAuthenticationObj", "SsoRoleAuthenticationObj")
            {
                this.Properties = new ObjectDescriptorClasses.SsoRoleAuthenticationObj.SsoRoleAuthenticationObjProperties(this.PropertiesOwner);
                // These calls must follow the Properties assignment because both read fields from
                // it; IDCombAuthObj is registered before IDRole, in the same order as their
                // positions below.
                this.RegisterParentProperty(this.Properties.IDCombAuthObj);
                this.RegisterParentProperty(this.Properties.IDRole);
            }

            #endregion

            #region ObjectDescriptor

            /// <summary>
            /// Returns true when other is not null and other.BaseDescriptor.Id equals this.Id, so a
            /// distinct descriptor object whose base descriptor carries this Id compares equal. In
            /// every other case, null included, base.Equals decides.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                // The null test comes first because reading other.BaseDescriptor through a null
                // reference would throw.
                if (!object.ReferenceEquals(other, null) && this.Id == other.BaseDescriptor.Id)
                {
                    return true;
                }

                return base.Equals(other);
            }

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.SsoRoleAuthenticationObj.SsoRoleAuthenticationObjDependencies();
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

            public sealed class SsoRoleAuthenticationObjProperties : ZalneZa.Repository.Common.Metadata.ObjectProperties
            {
                #region Public

                public readonly PropertyDescriptor IDCombAuthObj;
                public readonly PropertyDescriptor IDRole;

                #endregion

                #region Constructor

                internal SsoRoleAuthenticationObjProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Both keys pass false as the fourth argument and 0 as the limit, and take
                    // positions 1 and 2.
                    this.IDCombAuthObj = this.RegisterProperty(new PropertyDescriptor("IDCombAuthObj", 1, 1, false, 0, true, owner));
                    this.IDRole = this.RegisterProperty(new PropertyDescriptor("IDRole", 2, 2, false, 0, true, owner));
                }

                #endregion
            }

            /// <summary>
            /// Registers nothing, so no links start from this type.
            /// </summary>
            public sealed class SsoRoleAuthenticationObjDependencies : ZalneZa.Repository.Common.Metadata.ObjectDependencies
            {
                #region Constructor

                internal SsoRoleAuthenticationObjDependencies()
                {
                }

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
