/*
 * Describes ApplicationConfigurationValue: seven properties registered in a fixed order, with
 * IDProject also registered as its parent property. The constructor builds the property set first
 * and only then registers the parent. The dependency set, which is empty, is built later by
 * InitializeDependencies. The overridden Get methods expose properties, dependencies and the
 * shared ObjectDescriptors instance to the ObjectDescriptor base.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
  public static partial class ObjectDescriptorClasses
  {
    public sealed class ApplicationConfigurationValue : ObjectDescriptor
    {
        internal ApplicationConfigurationValue() : base("37172dbc-b2d6-4524-bdbb-658df4ba29b1", "37172dbc-b2d6-4524-bdbb-658df4ba29b1", "ApplicationConfigurationValue", "ApplicationConfigurationValue")
        {
            Properties = new ApplicationConfigurationValue.ApplicationConfigurationValueProperties(PropertiesOwner);

            // Must follow the Properties assignment. Properties is null before it, and reading
            // IDProject at that point would throw a NullReferenceException.
            RegisterParentProperty(Properties.IDProject);
        }
        
        public ApplicationConfigurationValue.ApplicationConfigurationValueProperties Properties { get; private set; }
        
        public ApplicationConfigurationValue.ApplicationConfigurationValueDependencies Dependencies { get; private set; }

        /// <summary>
        /// Resolves through ObjectDescriptors on every read rather than caching, so it reflects
        /// whatever instance that holder exposes.
        /// </summary>
        public ObjectDescriptorClasses.ApplicationConfigurationValue BaseDescriptor { get { return ObjectDescriptors.ApplicationConfigurationValue; } }

        /// <summary>
        /// Each call creates a new dependency object and overwrites any earlier one.
        /// </summary>
        internal override void InitializeDependencies()
        {
            Dependencies = new ApplicationConfigurationValue.ApplicationConfigurationValueDependencies();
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
        
        public sealed class ApplicationConfigurationValueProperties : ObjectProperties
        {
            public readonly PropertyDescriptor IDProject;
            public readonly PropertyDescriptor Name;
            public readonly PropertyDescriptor Description;
            public readonly PropertyDescriptor Value;
            public readonly PropertyDescriptor IDProjectContent;
            public readonly PropertyDescriptor ProjectContentState;
            public readonly PropertyDescriptor IsProjectContentProtected;

            internal ApplicationConfigurationValueProperties(PropertyOwnerDescriptor owner) : base(owner)
            {
                // IDProject is registered first, at position 1, and is the field the descriptor's
                // constructor passes to RegisterParentProperty.
                IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 1, 1, false, 0, true, owner));
                Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 100, true, owner));
                Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
                // Value's fifth argument, 1073741823, is far above Name's 100 and Description's
                // 200. Value and Description are the two entries among the first four that pass
                // true as the fourth argument.
                Value = RegisterProperty(new PropertyDescriptor("Value", 4, 4, true, 1073741823, true, owner));
                // IDProjectContent, ProjectContentState and IsProjectContentProtected sit at
                // positions 5 to 7 with the same fourth arguments (true, false, false) as in
                // ApplicationBookingStoreUserSetting.
                IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
                ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
                IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
            }
        }

        public sealed class ApplicationConfigurationValueDependencies : ObjectDependencies
        {
            internal ApplicationConfigurationValueDependencies()
            {
            }
        }
    }
  }
}
