/*
 * Describes ApplicationBookingType. Its constructor builds the three-entry property set against
 * PropertiesOwner, and InitializeDependencies builds an empty dependency set later. The protected
 * Get overrides hand both sets, and the shared instance from ObjectDescriptors, to the
 * ObjectDescriptor base. Unlike most descriptors in this document, it registers no parent
 * property.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
  public static partial class ObjectDescriptorClasses
  {
    public sealed class ApplicationBookingType : ObjectDescriptor
    {
        /// <summary>
        /// The same identifier string is passed as both of the first two arguments, and the type
        /// name as both of the last two.
        /// </summary>
        internal ApplicationBookingType() : base("78dc8ce0-6ea0-4b7d-a113-abd572b3444e", "78dc8ce0-6ea0-4b7d-a113-abd572b3444e", "ApplicationBookingType", "ApplicationBookingType")
        {
            Properties = new ApplicationBookingType.ApplicationBookingTypeProperties(PropertiesOwner);
        }
        
        /// <summary>
        /// Assigned once in the constructor; the private setter keeps callers outside the class
        /// from replacing it.
        /// </summary>
        public ApplicationBookingType.ApplicationBookingTypeProperties Properties { get; private set; }
        
        /// <summary>
        /// Stays null from construction until InitializeDependencies runs, so GetDependencies
        /// returns null before then.
        /// </summary>
        public ApplicationBookingType.ApplicationBookingTypeDependencies Dependencies { get; private set; }

        /// <summary>
        /// Returns the shared instance held by ObjectDescriptors, which need not be this object;
        /// GetBaseDescriptor passes it on to the base class.
        /// </summary>
        public ObjectDescriptorClasses.ApplicationBookingType BaseDescriptor { get { return ObjectDescriptors.ApplicationBookingType; } }

        internal override void InitializeDependencies()
        {
            Dependencies = new ApplicationBookingType.ApplicationBookingTypeDependencies();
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
        
        public sealed class ApplicationBookingTypeProperties : ObjectProperties
        {
            public readonly PropertyDescriptor Name;
            public readonly PropertyDescriptor Description;
            public readonly PropertyDescriptor Enum;

            internal ApplicationBookingTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
            {
                // Name passes 50 and Description 200 as the fifth argument, while Enum passes 0.
                // Only Description passes true as the fourth argument.
                Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
            }
        }

        public sealed class ApplicationBookingTypeDependencies : ObjectDependencies
        {
            internal ApplicationBookingTypeDependencies()
            {
            }
        }
    }
  }
}
