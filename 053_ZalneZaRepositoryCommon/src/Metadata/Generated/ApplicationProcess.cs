/*
 * Describes ApplicationProcess: seventeen properties, IDProject as its parent property, and no
 * dependencies. Unlike the other descriptors here, it overrides HasLazyLoadingProperties to return
 * true. Its last two entries, Descriptor and Definition, break the pattern of equal second and
 * third numbers. The constructor builds the property set before registering the parent;
 * InitializeDependencies builds the empty dependency set later, and the Get overrides hand
 * everything to the ObjectDescriptor base.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
  public static partial class ObjectDescriptorClasses
  {
    public sealed class ApplicationProcess : ObjectDescriptor
    {
        internal ApplicationProcess() : base("a1d12086-a632-4f00-8f1c-5333811b9a18", "a1d12086-a632-4f00-8f1c-5333811b9a18", "ApplicationProcess", "ApplicationProcess")
        {
            Properties = new ApplicationProcess.ApplicationProcessProperties(PropertiesOwner);

            // Reads Properties.IDProject, so it depends on the assignment just above having run.
            RegisterParentProperty(Properties.IDProject);
        }
        
        public ApplicationProcess.ApplicationProcessProperties Properties { get; private set; }
        
        public ApplicationProcess.ApplicationProcessDependencies Dependencies { get; private set; }

        public ObjectDescriptorClasses.ApplicationProcess BaseDescriptor { get { return ObjectDescriptors.ApplicationProcess; } }
        
        /// <summary>
        /// Returns a constant true, so every ApplicationProcess descriptor reports it whatever its
        /// property values.
        /// </summary>
        public override bool HasLazyLoadingProperties { get { return true; } }

        /// <summary>
        /// Creates an empty dependency object and replaces any earlier one.
        /// </summary>
        internal override void InitializeDependencies()
        {
            Dependencies = new ApplicationProcess.ApplicationProcessDependencies();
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
        
        public sealed class ApplicationProcessProperties : ObjectProperties
        {
            /// <summary>
            /// Declared in registration order; readonly, so only the constructor below can set
            /// them.
            /// </summary>
            public readonly PropertyDescriptor IDProject;
            public readonly PropertyDescriptor Name;
            public readonly PropertyDescriptor Category;
            public readonly PropertyDescriptor IDNameProjectSharedString;
            public readonly PropertyDescriptor IDDescProjectSharedString;
            public readonly PropertyDescriptor EngineVersion;
            public readonly PropertyDescriptor RuntimeVersion;
            public readonly PropertyDescriptor Version;
            public readonly PropertyDescriptor DescriptorType;
            public readonly PropertyDescriptor DefinitionType;
            public readonly PropertyDescriptor IsNewProcess;
            public readonly PropertyDescriptor IDProjectContent;
            public readonly PropertyDescriptor ProjectContentState;
            public readonly PropertyDescriptor IsProjectContentProtected;
            public readonly PropertyDescriptor ProcessKey;
            public readonly PropertyDescriptor Descriptor;
            public readonly PropertyDescriptor Definition;

            internal ApplicationProcessProperties(PropertyOwnerDescriptor owner) : base(owner)
            {
                // For positions 1 to 15, the second and third numbers are equal; Descriptor and
                // Definition below are the exceptions.
                IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 1, 1, false, 0, true, owner));
                // Name passes 50 as the fifth argument, as ApplicationBookingType's Name does,
                // while Category passes 72; both pass false as the fourth.
                Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
                Category = RegisterProperty(new PropertyDescriptor("Category", 3, 3, false, 72, true, owner));
                // Both shared-string IDs pass true as the fourth argument and 0 as the fifth.
                IDNameProjectSharedString = RegisterProperty(new PropertyDescriptor("IDNameProjectSharedString", 4, 4, true, 0, true, owner));
                IDDescProjectSharedString = RegisterProperty(new PropertyDescriptor("IDDescProjectSharedString", 5, 5, true, 0, true, owner));
                // EngineVersion and RuntimeVersion pass 20 as the fifth argument, whereas Version
                // passes 0.
                EngineVersion = RegisterProperty(new PropertyDescriptor("EngineVersion", 6, 6, false, 20, true, owner));
                RuntimeVersion = RegisterProperty(new PropertyDescriptor("RuntimeVersion", 7, 7, false, 20, true, owner));
                Version = RegisterProperty(new PropertyDescriptor("Version", 8, 8, false, 0, true, owner));
                DescriptorType = RegisterProperty(new PropertyDescriptor("DescriptorType", 9, 9, false, 0, true, owner));
                DefinitionType = RegisterProperty(new PropertyDescriptor("DefinitionType", 10, 10, false, 0, true, owner));
                // IsNewProcess passes true as the fourth argument, while DescriptorType and
                // DefinitionType pass false.
                IsNewProcess = RegisterProperty(new PropertyDescriptor("IsNewProcess", 11, 11, true, 0, true, owner));
                // The project-content trio sits here at positions 12 to 14, against 5 to 7 in
                // ApplicationBookingStoreUserSetting and ApplicationConfigurationValue, so
                // positions are per descriptor and not shared by name.
                IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 12, 12, true, 0, true, owner));
                ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 13, 13, false, 0, true, owner));
                IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 14, 14, false, 0, true, owner));
                // ProcessKey passes true and 0 and closes the run where both numbers match, ending
                // at 15.
                ProcessKey = RegisterProperty(new PropertyDescriptor("ProcessKey", 15, 15, true, 0, true, owner));
                // Descriptor's second number is 24, while its third is 16, continuing from
                // ProcessKey's 15. Definition follows with 25 and 17. Code that orders by the
                // second number sees a gap after 15, while code that orders by the third sees
                // none.
                Descriptor = RegisterProperty(new PropertyDescriptor("Descriptor", 24, 16, false, 1073741823, true, owner));
                // Like Descriptor, it passes 1073741823 as the fifth argument and false as the
                // fourth.
                Definition = RegisterProperty(new PropertyDescriptor("Definition", 25, 17, false, 1073741823, true, owner));
            }
        }

        /// <summary>
        /// Empty, so ApplicationProcess contributes no dependency descriptors.
        /// </summary>
        public sealed class ApplicationProcessDependencies : ObjectDependencies
        {
            internal ApplicationProcessDependencies()
            {
            }
        }
    }
  }
}
