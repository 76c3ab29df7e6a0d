/*
 * Describes the XMLType entity to the metadata layer. The constructor hands the id and names to
 * ObjectDescriptor and registers five property descriptors under the owner that the base class
 * provides. The dependency set is created only when InitializeDependencies is called. The base
 * class reaches the properties, the dependencies and the base descriptor through the protected
 * overrides. BaseDescriptor points at the shared ObjectDescriptors.XMLType instance rather than at
 * this object.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        #region XMLType

        /// <summary>
        /// Descriptor of the entity XMLType. Its type id stands nowhere else in the sources, so the
        /// one below was made for it; the properties follow the older descriptor in the core.
        /// </summary>
        public sealed class XMLType : ObjectDescriptor
        {
            /// <summary>
            /// The base constructor has already run before this body, so PropertiesOwner is set
            /// when the property set is built on it; Dependencies stays null here.
            /// </summary>
            internal XMLType()
                : base("2adcf588-1b63-4a70-93e0-bbef598dd84e", "2adcf588-1b63-4a70-93e0-bbef598dd84e", "XMLType", "XMLType")
            {
                this.Properties = new ObjectDescriptorClasses.XMLType.XMLTypeProperties(this.PropertiesOwner);
            }

            public ObjectDescriptorClasses.XMLType.XMLTypeProperties Properties { get; private set; }
            /// <summary>
            /// Null until InitializeDependencies runs, so GetDependencies returns null before that
            /// call.
            /// </summary>
            public ObjectDescriptorClasses.XMLType.XMLTypeDependencies Dependencies { get; private set; }
            /// <summary>
            /// Returns the instance held by ObjectDescriptors.XMLType, which is not necessarily
            /// this object.
            /// </summary>
            public ObjectDescriptorClasses.XMLType BaseDescriptor { get { return ObjectDescriptors.XMLType; } }

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.XMLType.XMLTypeDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }

            protected override ObjectProperties GetProperties()
            {
                return this.Properties;
            }

            protected override ObjectDependencies GetDependencies()
            {
                return this.Dependencies;
            }

            public sealed class XMLTypeProperties : ObjectProperties
            {
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Version;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor XSD;
                public readonly PropertyDescriptor DefaultXML;

                internal XMLTypeProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Properties are registered in this order. The third number counts 1 to 5 in
                    // order, while the second jumps from 3 to 12 and 13 for XSD and DefaultXML.
                    // Only Description and DefaultXML pass true as the fourth argument.
                    this.Name = this.RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    this.Version = this.RegisterProperty(new PropertyDescriptor("Version", 2, 2, false, 5, true, owner));
                    this.Description = this.RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
                    this.XSD = this.RegisterProperty(new PropertyDescriptor("XSD", 12, 4, false, 1073741823, true, owner));
                    this.DefaultXML = this.RegisterProperty(new PropertyDescriptor("DefaultXML", 13, 5, true, 1073741823, true, owner));
                }
            }

            public sealed class XMLTypeDependencies : ObjectDependencies
            {
                /// <summary>
                /// No dependency descriptors are registered, so the set stays empty.
                /// </summary>
                internal XMLTypeDependencies()
                {
                }
            }
        }

        #endregion
    }
}
