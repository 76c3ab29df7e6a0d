/*
 * Describes the VisualFrameworkAction object type: four properties, of which
 * IDVisualFrameworkSubSystem is registered as the parent property, and a dependency set with one
 * link to VisualFrameworkIconSubsystemLink. That link pairs this type's Id with the descriptor's
 * IDVisualFrameworkAction property, which VisualFrameworkIconSubsystemLink in turn registers as
 * one of its parents. Dependencies is null until InitializeDependencies runs.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        #region VisualFrameworkAction

        public sealed class VisualFrameworkAction : ObjectDescriptor
        {
            #region Public

            public ObjectDescriptorClasses.VisualFrameworkAction.VisualFrameworkActionProperties Properties { get; private set; }
            public ObjectDescriptorClasses.VisualFrameworkAction.VisualFrameworkActionDependencies Dependencies { get; private set; }

            #endregion

            #region ObjectDescriptor

            public ObjectDescriptorClasses.VisualFrameworkAction BaseDescriptor { get { return ObjectDescriptors.VisualFrameworkAction; } }

            #endregion

            #region Constructor

            /// <summary>
            /// The identifier and the name are each passed twice to the base.
            /// </summary>
            internal VisualFrameworkAction()
                : base("af8dafbc-2960-42f4-8d2c-1af761dea7c6", "af8dafbc-2960-42f4-8d2c-1af761dea7c6", "VisualFrameworkAction", "VisualFrameworkAction")
            {
                this.Properties = new ObjectDescriptorClasses.VisualFrameworkAction.VisualFrameworkActionProperties(this.PropertiesOwner);
                // Must come after Properties is assigned, because it reads
                // IDVisualFrameworkSubSystem from it.
                this.RegisterParentProperty(this.Properties.IDVisualFrameworkSubSystem);
            }

            #endregion

            #region ObjectDescriptor

            /// <summary>
            /// Each call replaces Dependencies with a new set and registers the single link again.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.VisualFrameworkAction.VisualFrameworkActionDependencies();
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

            /// <summary>
            /// The fields are readonly and are set once, in the constructor below, from the owner
            /// that VisualFrameworkAction hands in.
            /// </summary>
            public sealed class VisualFrameworkActionProperties : ZalneZa.Repository.Common.Metadata.ObjectProperties
            {
                #region Public

                public readonly PropertyDescriptor IDVisualFrameworkSubSystem;
                public readonly PropertyDescriptor Action;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Name;

                #endregion

                #region Constructor

                internal VisualFrameworkActionProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // The parent key and Action both pass false and 0; Description passes true and
                    // 200, and Name passes false and 50.
                    this.IDVisualFrameworkSubSystem = this.RegisterProperty(new PropertyDescriptor("IDVisualFrameworkSubSystem", 1, 1, false, 0, true, owner));
                    this.Action = this.RegisterProperty(new PropertyDescriptor("Action", 2, 2, false, 0, true, owner));
                    this.Description = this.RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
                    this.Name = this.RegisterProperty(new PropertyDescriptor("Name", 4, 4, false, 50, true, owner));
                }

                #endregion
            }

            public sealed class VisualFrameworkActionDependencies : ZalneZa.Repository.Common.Metadata.ObjectDependencies
            {
                #region Public

                public readonly ObjectDependencyDescriptor VisualFrameworkIconSubsystemLink;

                #endregion

                #region Constructor

                internal VisualFrameworkActionDependencies()
                {
                    // Reads ObjectDescriptors.VisualFrameworkAction and
                    // ObjectDescriptors.VisualFrameworkIconSubsystemLink along with their
                    // Properties, so both must be built before InitializeDependencies is called on
                    // this descriptor, or the access throws NullReferenceException.
                    this.VisualFrameworkIconSubsystemLink = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFrameworkAction, ObjectDescriptors.VisualFrameworkAction.Properties.Id, ObjectDescriptors.VisualFrameworkIconSubsystemLink, ObjectDescriptors.VisualFrameworkIconSubsystemLink.Properties.IDVisualFrameworkAction));
                }

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
