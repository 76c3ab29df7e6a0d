/*
 * Describes VisualFrameworkMainMenu, a type with two key properties, IDVisualFramework and
 * IDVisualFrameworkMenu, of which only IDVisualFramework is registered as a parent property.
 * VisualFramework's dependency set links its Id to this IDVisualFramework property, and this
 * type's own dependency set is empty. Dependencies is null until InitializeDependencies runs.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        #region VisualFrameworkMainMenu

        public sealed class VisualFrameworkMainMenu : ObjectDescriptor
        {
            #region Public

            public ObjectDescriptorClasses.VisualFrameworkMainMenu.VisualFrameworkMainMenuProperties Properties { get; private set; }
            public ObjectDescriptorClasses.VisualFrameworkMainMenu.VisualFrameworkMainMenuDependencies Dependencies { get; private set; }

            #endregion

            #region ObjectDescriptor

            public ObjectDescriptorClasses.VisualFrameworkMainMenu BaseDescriptor { get { return ObjectDescriptors.VisualFrameworkMainMenu; } }

            #endregion

            #region Constructor

            /// <summary>
            /// The identifier and the name are each passed twice to the base.
            /// </summary>
            internal VisualFrameworkMainMenu()
                : base("f717dcad-c29d-4c72-a6fb-79bea517dbfe", "f717dcad-c29d-4c72-a6fb-79bea517dbfe", "VisualFrameworkMainMenu", "VisualFrameworkMainMenu")
            {
                this.Properties = new ObjectDescriptorClasses.VisualFrameworkMainMenu.VisualFrameworkMainMenuProperties(this.PropertiesOwner);
                // Reads IDVisualFramework from Properties, so it has to come after the assignment
                // above; IDVisualFrameworkMenu is not registered as a parent.
                this.RegisterParentProperty(this.Properties.IDVisualFramework);
            }

            #endregion

            #region ObjectDescriptor

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.VisualFrameworkMainMenu.VisualFrameworkMainMenuDependencies();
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

            public sealed class VisualFrameworkMainMenuProperties : ZalneZa.Repository.Common.Metadata.ObjectProperties
            {
                #region Public

                public readonly PropertyDescriptor IDVisualFramework;
                public readonly PropertyDescriptor IDVisualFrameworkMenu;

                #endregion

                #region Constructor

                internal VisualFrameworkMainMenuProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Both keys pass false and 0, at positions 1 and 2.
                    // VisualFrameworkDependencies reads IDVisualFramework through
                    // ObjectDescriptors.VisualFrameworkMainMenu.Properties, so renaming it breaks
                    // that constructor at compile time.
                    this.IDVisualFramework = this.RegisterProperty(new PropertyDescriptor("IDVisualFramework", 1, 1, false, 0, true, owner));
                    this.IDVisualFrameworkMenu = this.RegisterProperty(new PropertyDescriptor("IDVisualFrameworkMenu", 2, 2, false, 0, true, owner));
                }

                #endregion
            }

            public sealed class VisualFrameworkMainMenuDependencies : ZalneZa.Repository.Common.Metadata.ObjectDependencies
            {
                #region Constructor

                /// <summary>
                /// Registers nothing, so no links start from this type.
                /// </summary>
                internal VisualFrameworkMainMenuDependencies()
                {
                }

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
