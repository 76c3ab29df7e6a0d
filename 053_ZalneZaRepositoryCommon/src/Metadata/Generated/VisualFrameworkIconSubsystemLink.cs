/*
 * Describes VisualFrameworkIconSubsystemLink, a link type whose two properties,
 * IDVisualFrameworkSubSystem and IDVisualFrameworkAction, are both registered as parent
 * properties. Its own dependency set is empty. The link into it comes from VisualFrameworkAction,
 * whose dependency set pairs VisualFrameworkAction's Id with this type's IDVisualFrameworkAction.
 * Dependencies is null until InitializeDependencies runs.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        #region VisualFrameworkIconSubsystemLink

        public sealed class VisualFrameworkIconSubsystemLink : ObjectDescriptor
        {
            #region Public

            public ObjectDescriptorClasses.VisualFrameworkIconSubsystemLink.VisualFrameworkIconSubsystemLinkProperties Properties { get; private set; }
            public ObjectDescriptorClasses.VisualFrameworkIconSubsystemLink.VisualFrameworkIconSubsystemLinkDependencies Dependencies { get; private set; }

            #endregion

            #region ObjectDescriptor

            public ObjectDescriptorClasses.VisualFrameworkIconSubsystemLink BaseDescriptor { get { return ObjectDescriptors.VisualFrameworkIconSubsystemLink; } }

            #endregion

            #region Constructor

            /// <summary>
            /// The identifier and the name are each passed twice to the base.
            /// </summary>
            internal VisualFrameworkIconSubsystemLink()
                : base("3b31d631-370d-4a44-908b-343f71a9c91b", "3b31d631-370d-4a44-908b-343f71a9c91b", "VisualFrameworkIconSubsystemLink", "VisualFrameworkIconSubsystemLink")
            {
                this.Properties = new ObjectDescriptorClasses.VisualFrameworkIconSubsystemLink.VisualFrameworkIconSubsystemLinkProperties(this.PropertiesOwner);
                // Both keys come from Properties, so these calls must follow the assignment above;
                // the subsystem key is registered before the action key, matching their positions
                // 1 and 2.
                this.RegisterParentProperty(this.Properties.IDVisualFrameworkSubSystem);
                this.RegisterParentProperty(this.Properties.IDVisualFrameworkAction);
            }

            #endregion

            #region ObjectDescriptor

            /// <summary>
            /// Creates a new empty set on every call.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.VisualFrameworkIconSubsystemLink.VisualFrameworkIconSubsystemLinkDependencies();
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

            public sealed class VisualFrameworkIconSubsystemLinkProperties : ZalneZa.Repository.Common.Metadata.ObjectProperties
            {
                #region Public

                public readonly PropertyDescriptor IDVisualFrameworkSubSystem;
                public readonly PropertyDescriptor IDVisualFrameworkAction;

                #endregion

                #region Constructor

                internal VisualFrameworkIconSubsystemLinkProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Both keys pass false for the fourth argument and 0 for the limit.
                    this.IDVisualFrameworkSubSystem = this.RegisterProperty(new PropertyDescriptor("IDVisualFrameworkSubSystem", 1, 1, false, 0, true, owner));
                    // VisualFrameworkActionDependencies reads this field as
                    // ObjectDescriptors.VisualFrameworkIconSubsystemLink.Properties.IDVisualFrameworkAction,
                    // so renaming it breaks that constructor at compile time.
                    this.IDVisualFrameworkAction = this.RegisterProperty(new PropertyDescriptor("IDVisualFrameworkAction", 2, 2, false, 0, true, owner));
                }

                #endregion
            }

            public sealed class VisualFrameworkIconSubsystemLinkDependencies : ZalneZa.Repository.Common.Metadata.ObjectDependencies
            {
                #region Constructor

                /// <summary>
                /// Registers nothing.
                /// </summary>
                internal VisualFrameworkIconSubsystemLinkDependencies()
                {
                }

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
