/*
 * Describes ApplicationParticipationReserve: twenty-two properties, with IDPartChange registered
 * as its parent property. It is the target of one of ApplicationParticipationChange's three
 * dependencies. The constructor builds the property set before registering the parent, and
 * InitializeDependencies builds an empty dependency set afterwards. The Get overrides pass
 * properties, dependencies and the shared ObjectDescriptors instance to the ObjectDescriptor base.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
  public static partial class ObjectDescriptorClasses
  {
    public sealed class ApplicationParticipationReserve : ObjectDescriptor
    {
        internal ApplicationParticipationReserve() : base("9af9ade9-a717-42c4-a0b7-6b1d26d4f3bf", "9af9ade9-a717-42c4-a0b7-6b1d26d4f3bf", "ApplicationParticipationReserve", "ApplicationParticipationReserve")
        {
            Properties = new ApplicationParticipationReserve.ApplicationParticipationReserveProperties(PropertiesOwner);

            // Must come after the Properties assignment, since it reads IDPartChange from it.
            RegisterParentProperty(Properties.IDPartChange);
        }
        
        /// <summary>
        /// Assigned once in the constructor and not replaceable from outside because the setter is
        /// private.
        /// </summary>
        public ApplicationParticipationReserve.ApplicationParticipationReserveProperties Properties { get; private set; }
        
        public ApplicationParticipationReserve.ApplicationParticipationReserveDependencies Dependencies { get; private set; }

        /// <summary>
        /// Returns the ObjectDescriptors instance rather than this object; the two may differ.
        /// </summary>
        public ObjectDescriptorClasses.ApplicationParticipationReserve BaseDescriptor { get { return ObjectDescriptors.ApplicationParticipationReserve; } }

        /// <summary>
        /// Overwrites Dependencies on every call with a fresh, empty dependency object.
        /// </summary>
        internal override void InitializeDependencies()
        {
            Dependencies = new ApplicationParticipationReserve.ApplicationParticipationReserveDependencies();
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
        
        public sealed class ApplicationParticipationReserveProperties : ObjectProperties
        {
            /// <summary>
            /// Declared in the same order they are registered below, from IDPartChange at position
            /// 1 to ReserveAccount at 22.
            /// </summary>
            public readonly PropertyDescriptor IDPartChange;
            public readonly PropertyDescriptor ReserveNumber;
            public readonly PropertyDescriptor Account;
            public readonly PropertyDescriptor ContraAccount;
            public readonly PropertyDescriptor Value;
            public readonly PropertyDescriptor Amortization;
            public readonly PropertyDescriptor AmortizationType;
            public readonly PropertyDescriptor AmortizationStartYear;
            public readonly PropertyDescriptor AmortizationStartPeriod;
            public readonly PropertyDescriptor AmortizationEndYear;
            public readonly PropertyDescriptor AmortizationEndPeriod;
            public readonly PropertyDescriptor Closed;
            public readonly PropertyDescriptor DetailAccount;
            public readonly PropertyDescriptor DetailContraAccount;
            public readonly PropertyDescriptor Segment1;
            public readonly PropertyDescriptor PartnerSegment1;
            public readonly PropertyDescriptor Segment2;
            public readonly PropertyDescriptor PartnerSegment2;
            public readonly PropertyDescriptor Segment3;
            public readonly PropertyDescriptor PartnerSegment3;
            public readonly PropertyDescriptor AmortLevel;
            public readonly PropertyDescriptor ReserveAccount;

            internal ApplicationParticipationReserveProperties(PropertyOwnerDescriptor owner) : base(owner)
            {
                // Registered first and also passed to RegisterParentProperty; this is the property
                // ApplicationParticipationChange's reserve dependency reads.
                IDPartChange = RegisterProperty(new PropertyDescriptor("IDPartChange", 1, 1, false, 0, true, owner));
                ReserveNumber = RegisterProperty(new PropertyDescriptor("ReserveNumber", 2, 2, false, 0, true, owner));
                // Account and ContraAccount pass 72 and true, unlike Account in
                // ApplicationParticipationEquity, which passes false as the fourth argument.
                Account = RegisterProperty(new PropertyDescriptor("Account", 3, 3, true, 72, true, owner));
                ContraAccount = RegisterProperty(new PropertyDescriptor("ContraAccount", 4, 4, true, 72, true, owner));
                // Value, Amortization and AmortizationType pass 0 and false, as do ReserveNumber
                // above and Closed at position 12.
                Value = RegisterProperty(new PropertyDescriptor("Value", 5, 5, false, 0, true, owner));
                Amortization = RegisterProperty(new PropertyDescriptor("Amortization", 6, 6, false, 0, true, owner));
                AmortizationType = RegisterProperty(new PropertyDescriptor("AmortizationType", 7, 7, false, 0, true, owner));
                // Start and end entries alternate between 0 for the year fields and 72 for the
                // period fields, and all pass true. They mirror positions 14 to 17 of
                // ApplicationParticipationChange but are numbered 8 to 11 here.
                AmortizationStartYear = RegisterProperty(new PropertyDescriptor("AmortizationStartYear", 8, 8, true, 0, true, owner));
                AmortizationStartPeriod = RegisterProperty(new PropertyDescriptor("AmortizationStartPeriod", 9, 9, true, 72, true, owner));
                AmortizationEndYear = RegisterProperty(new PropertyDescriptor("AmortizationEndYear", 10, 10, true, 0, true, owner));
                AmortizationEndPeriod = RegisterProperty(new PropertyDescriptor("AmortizationEndPeriod", 11, 11, true, 72, true, owner));
                Closed = RegisterProperty(new PropertyDescriptor("Closed", 12, 12, false, 0, true, owner));
                // DetailAccount through PartnerSegment3 take positions 13 to 20 in one contiguous
                // run, unlike ApplicationParticipationChange, where IDParticipation interrupts the
                // segment pairs.
                DetailAccount = RegisterProperty(new PropertyDescriptor("DetailAccount", 13, 13, true, 72, true, owner));
                DetailContraAccount = RegisterProperty(new PropertyDescriptor("DetailContraAccount", 14, 14, true, 72, true, owner));
                Segment1 = RegisterProperty(new PropertyDescriptor("Segment1", 15, 15, true, 72, true, owner));
                PartnerSegment1 = RegisterProperty(new PropertyDescriptor("PartnerSegment1", 16, 16, true, 72, true, owner));
                Segment2 = RegisterProperty(new PropertyDescriptor("Segment2", 17, 17, true, 72, true, owner));
                PartnerSegment2 = RegisterProperty(new PropertyDescriptor("PartnerSegment2", 18, 18, true, 72, true, owner));
                Segment3 = RegisterProperty(new PropertyDescriptor("Segment3", 19, 19, true, 72, true, owner));
                PartnerSegment3 = RegisterProperty(new PropertyDescriptor("PartnerSegment3", 20, 20, true, 72, true, owner));
                // Spelled AmortLevel, matching ApplicationParticipationEquity rather than
                // ApplicationParticipationChange's AmortizationLevel.
                AmortLevel = RegisterProperty(new PropertyDescriptor("AmortLevel", 21, 21, true, 72, true, owner));
                // ReserveAccount is the last entry, at position 22, and appears in no other
                // descriptor in this document.
                ReserveAccount = RegisterProperty(new PropertyDescriptor("ReserveAccount", 22, 22, true, 72, true, owner));
            }
        }

        /// <summary>
        /// Empty, so nothing hangs off a reserve entry in these descriptors.
        /// </summary>
        public sealed class ApplicationParticipationReserveDependencies : ObjectDependencies
        {
            internal ApplicationParticipationReserveDependencies()
            {
            }
        }
    }
  }
}
