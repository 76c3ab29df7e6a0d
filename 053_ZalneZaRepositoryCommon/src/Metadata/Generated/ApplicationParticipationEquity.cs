/*
 * Describes ApplicationParticipationEquity: twelve properties, the first of which, IDPartChange,
 * is registered as its parent property. IDPartChange is also the property that
 * ApplicationParticipationChange's equity dependency points at. The constructor builds the
 * property set and then registers the parent. InitializeDependencies later builds an empty
 * dependency set, and the Get overrides hand both sets and the shared ObjectDescriptors instance
 * to the ObjectDescriptor base.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
  public static partial class ObjectDescriptorClasses
  {
    public sealed class ApplicationParticipationEquity : ObjectDescriptor
    {
        internal ApplicationParticipationEquity() : base("3941cba7-bb69-4f9e-ad6e-2aeb8d0d9097", "3941cba7-bb69-4f9e-ad6e-2aeb8d0d9097", "ApplicationParticipationEquity", "ApplicationParticipationEquity")
        {
            Properties = new ApplicationParticipationEquity.ApplicationParticipationEquityProperties(PropertiesOwner);

            // Reads Properties, so it has to run after the assignment above; swapping the two
            // lines would dereference null.
            RegisterParentProperty(Properties.IDPartChange);
        }
        
        public ApplicationParticipationEquity.ApplicationParticipationEquityProperties Properties { get; private set; }
        
        public ApplicationParticipationEquity.ApplicationParticipationEquityDependencies Dependencies { get; private set; }

        /// <summary>
        /// Resolves through ObjectDescriptors; GetBaseDescriptor returns this value unchanged.
        /// </summary>
        public ObjectDescriptorClasses.ApplicationParticipationEquity BaseDescriptor { get { return ObjectDescriptors.ApplicationParticipationEquity; } }

        internal override void InitializeDependencies()
        {
            Dependencies = new ApplicationParticipationEquity.ApplicationParticipationEquityDependencies();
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
        
        public sealed class ApplicationParticipationEquityProperties : ObjectProperties
        {
            /// <summary>
            /// Declared in registration order; being readonly, each is set only by the constructor
            /// below.
            /// </summary>
            public readonly PropertyDescriptor IDPartChange;
            public readonly PropertyDescriptor EquityNumber;
            public readonly PropertyDescriptor Value;
            public readonly PropertyDescriptor Detail;
            public readonly PropertyDescriptor Segment1;
            public readonly PropertyDescriptor PartnerSegment1;
            public readonly PropertyDescriptor Segment2;
            public readonly PropertyDescriptor PartnerSegment2;
            public readonly PropertyDescriptor Segment3;
            public readonly PropertyDescriptor PartnerSegment3;
            public readonly PropertyDescriptor Account;
            public readonly PropertyDescriptor AmortLevel;

            internal ApplicationParticipationEquityProperties(PropertyOwnerDescriptor owner) : base(owner)
            {
                // IDPartChange, EquityNumber and Value pass 0 as the fifth argument and false as
                // the fourth, while every later entry passes 72.
                IDPartChange = RegisterProperty(new PropertyDescriptor("IDPartChange", 1, 1, false, 0, true, owner));
                EquityNumber = RegisterProperty(new PropertyDescriptor("EquityNumber", 2, 2, false, 0, true, owner));
                Value = RegisterProperty(new PropertyDescriptor("Value", 3, 3, false, 0, true, owner));
                // The Segment and PartnerSegment pairs 1 to 3 are contiguous here, at positions 5
                // to 10, and all pass true as the fourth argument.
                Detail = RegisterProperty(new PropertyDescriptor("Detail", 4, 4, true, 72, true, owner));
                Segment1 = RegisterProperty(new PropertyDescriptor("Segment1", 5, 5, true, 72, true, owner));
                PartnerSegment1 = RegisterProperty(new PropertyDescriptor("PartnerSegment1", 6, 6, true, 72, true, owner));
                Segment2 = RegisterProperty(new PropertyDescriptor("Segment2", 7, 7, true, 72, true, owner));
                PartnerSegment2 = RegisterProperty(new PropertyDescriptor("PartnerSegment2", 8, 8, true, 72, true, owner));
                Segment3 = RegisterProperty(new PropertyDescriptor("Segment3", 9, 9, true, 72, true, owner));
                PartnerSegment3 = RegisterProperty(new PropertyDescriptor("PartnerSegment3", 10, 10, true, 72, true, owner));
                // Account is the only entry here that passes 72 with false as the fourth argument.
                // The Account entry in ApplicationParticipationReserve passes true instead.
                Account = RegisterProperty(new PropertyDescriptor("Account", 11, 11, false, 72, true, owner));
                // Named AmortLevel, as in ApplicationParticipationReserve, whereas
                // ApplicationParticipationChange uses AmortizationLevel. Lookups by name must
                // match each descriptor's exact spelling.
                AmortLevel = RegisterProperty(new PropertyDescriptor("AmortLevel", 12, 12, true, 72, true, owner));
            }
        }

        /// <summary>
        /// Registers no dependencies, so nothing in these descriptors points onward from an equity
        /// entry.
        /// </summary>
        public sealed class ApplicationParticipationEquityDependencies : ObjectDependencies
        {
            internal ApplicationParticipationEquityDependencies()
            {
            }
        }
    }
  }
}
