/*
 * Describes ApplicationParticipationChange: thirty properties, IDParticipation as its parent
 * property, and three outgoing dependencies. It sits in the middle of a chain shown in this
 * document. ApplicationParticipation reaches it through IDParticipation. It in turn reaches
 * ApplicationParticipationReserve and ApplicationParticipationEquity through their IDPartChange,
 * the property those two register as parent, and ApplicationAttachment through
 * IDApplicationObject. Properties are built in the constructor, while dependencies wait for
 * InitializeDependencies because they read four descriptors through ObjectDescriptors.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
  public static partial class ObjectDescriptorClasses
  {
    public sealed class ApplicationParticipationChange : ObjectDescriptor
    {
        internal ApplicationParticipationChange() : base("999e0cc0-a5c5-4a36-b021-6ffb09c4d22f", "999e0cc0-a5c5-4a36-b021-6ffb09c4d22f", "ApplicationParticipationChange", "ApplicationParticipationChange")
        {
            Properties = new ApplicationParticipationChange.ApplicationParticipationChangeProperties(PropertiesOwner);

            // IDParticipation is registered as parent even though it sits at position 24, so the
            // parent property need not be the first one registered.
            RegisterParentProperty(Properties.IDParticipation);
        }
        
        public ApplicationParticipationChange.ApplicationParticipationChangeProperties Properties { get; private set; }
        
        public ApplicationParticipationChange.ApplicationParticipationChangeDependencies Dependencies { get; private set; }

        /// <summary>
        /// Returns the shared ObjectDescriptors instance, which is also the object this type's own
        /// dependency descriptors are built against.
        /// </summary>
        public ObjectDescriptorClasses.ApplicationParticipationChange BaseDescriptor { get { return ObjectDescriptors.ApplicationParticipationChange; } }

        internal override void InitializeDependencies()
        {
            // The dependency constructor reads ApplicationAttachment,
            // ApplicationParticipationReserve and ApplicationParticipationEquity through
            // ObjectDescriptors, so those must be available whenever this is called.
            Dependencies = new ApplicationParticipationChange.ApplicationParticipationChangeDependencies();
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
        
        public sealed class ApplicationParticipationChangeProperties : ObjectProperties
        {
            /// <summary>
            /// Fields are declared in the same order as they are registered below. Because they are
            /// readonly, each can be assigned only in that constructor.
            /// </summary>
            public readonly PropertyDescriptor ChangeNumber;
            public readonly PropertyDescriptor Holding;
            public readonly PropertyDescriptor Purchased;
            public readonly PropertyDescriptor Control;
            public readonly PropertyDescriptor InvestmentBookValue;
            public readonly PropertyDescriptor Year;
            public readonly PropertyDescriptor Period;
            public readonly PropertyDescriptor Scenario;
            public readonly PropertyDescriptor InitialConsolidate;
            public readonly PropertyDescriptor ChangeType;
            public readonly PropertyDescriptor Depreciate;
            public readonly PropertyDescriptor Goodwill;
            public readonly PropertyDescriptor AmortizationType;
            public readonly PropertyDescriptor AmortizationStartYear;
            public readonly PropertyDescriptor AmortizationStartPeriod;
            public readonly PropertyDescriptor AmortizationEndYear;
            public readonly PropertyDescriptor AmortizationEndPeriod;
            public readonly PropertyDescriptor DetailAccount;
            public readonly PropertyDescriptor DetailContraAccount;
            public readonly PropertyDescriptor Segment1;
            public readonly PropertyDescriptor PartnerSegment1;
            public readonly PropertyDescriptor Segment2;
            public readonly PropertyDescriptor PartnerSegment2;
            public readonly PropertyDescriptor IDParticipation;
            public readonly PropertyDescriptor Segment3;
            public readonly PropertyDescriptor PartnerSegment3;
            public readonly PropertyDescriptor AmortizationLevel;
            public readonly PropertyDescriptor ChangeComment;
            public readonly PropertyDescriptor ParticipationValue;
            public readonly PropertyDescriptor InvestmentBookValueTranslated;

            internal ApplicationParticipationChangeProperties(PropertyOwnerDescriptor owner) : base(owner)
            {
                // Positions 1 to 30 follow registration order, and the second and third numbers
                // are equal in every call.
                ChangeNumber = RegisterProperty(new PropertyDescriptor("ChangeNumber", 1, 1, false, 0, true, owner));
                // Holding, Period and Scenario pass 72 as the fifth argument but false as the
                // fourth, whereas every later entry that passes 72 also passes true.
                Holding = RegisterProperty(new PropertyDescriptor("Holding", 2, 2, false, 72, true, owner));
                Purchased = RegisterProperty(new PropertyDescriptor("Purchased", 3, 3, false, 0, true, owner));
                Control = RegisterProperty(new PropertyDescriptor("Control", 4, 4, false, 0, true, owner));
                // InvestmentBookValue passes 0 and false, as do ParticipationValue and
                // InvestmentBookValueTranslated at positions 29 and 30.
                InvestmentBookValue = RegisterProperty(new PropertyDescriptor("InvestmentBookValue", 5, 5, false, 0, true, owner));
                Year = RegisterProperty(new PropertyDescriptor("Year", 6, 6, false, 0, true, owner));
                Period = RegisterProperty(new PropertyDescriptor("Period", 7, 7, false, 72, true, owner));
                Scenario = RegisterProperty(new PropertyDescriptor("Scenario", 8, 8, false, 72, true, owner));
                InitialConsolidate = RegisterProperty(new PropertyDescriptor("InitialConsolidate", 9, 9, false, 0, true, owner));
                ChangeType = RegisterProperty(new PropertyDescriptor("ChangeType", 10, 10, false, 0, true, owner));
                Depreciate = RegisterProperty(new PropertyDescriptor("Depreciate", 11, 11, false, 0, true, owner));
                Goodwill = RegisterProperty(new PropertyDescriptor("Goodwill", 12, 12, false, 0, true, owner));
                AmortizationType = RegisterProperty(new PropertyDescriptor("AmortizationType", 13, 13, false, 0, true, owner));
                // The four amortization start and end entries alternate between year fields with 0
                // and period fields with 72, and all pass true as the fourth argument.
                // AmortizationType above passes false.
                AmortizationStartYear = RegisterProperty(new PropertyDescriptor("AmortizationStartYear", 14, 14, true, 0, true, owner));
                AmortizationStartPeriod = RegisterProperty(new PropertyDescriptor("AmortizationStartPeriod", 15, 15, true, 72, true, owner));
                AmortizationEndYear = RegisterProperty(new PropertyDescriptor("AmortizationEndYear", 16, 16, true, 0, true, owner));
                AmortizationEndPeriod = RegisterProperty(new PropertyDescriptor("AmortizationEndPeriod", 17, 17, true, 72, true, owner));
                DetailAccount = RegisterProperty(new PropertyDescriptor("DetailAccount", 18, 18, true, 72, true, owner));
                DetailContraAccount = RegisterProperty(new PropertyDescriptor("DetailContraAccount", 19, 19, true, 72, true, owner));
                // The Segment and PartnerSegment pairs for 1 and 2 take positions 20 to 23. The
                // pair for 3 comes after IDParticipation, at 25 and 26, so the segment numbering
                // is not contiguous.
                Segment1 = RegisterProperty(new PropertyDescriptor("Segment1", 20, 20, true, 72, true, owner));
                PartnerSegment1 = RegisterProperty(new PropertyDescriptor("PartnerSegment1", 21, 21, true, 72, true, owner));
                Segment2 = RegisterProperty(new PropertyDescriptor("Segment2", 22, 22, true, 72, true, owner));
                PartnerSegment2 = RegisterProperty(new PropertyDescriptor("PartnerSegment2", 23, 23, true, 72, true, owner));
                // Must stay registered here: the constructor passes this field to
                // RegisterParentProperty, and ApplicationParticipation's dependency reads it
                // through ObjectDescriptors.
                IDParticipation = RegisterProperty(new PropertyDescriptor("IDParticipation", 24, 24, false, 0, true, owner));
                Segment3 = RegisterProperty(new PropertyDescriptor("Segment3", 25, 25, true, 72, true, owner));
                PartnerSegment3 = RegisterProperty(new PropertyDescriptor("PartnerSegment3", 26, 26, true, 72, true, owner));
                // Spelled AmortizationLevel here, whereas the reserve and equity descriptors use
                // AmortLevel. Lookups by name must use each descriptor's own spelling.
                AmortizationLevel = RegisterProperty(new PropertyDescriptor("AmortizationLevel", 27, 27, true, 72, true, owner));
                // ChangeComment is the only entry in this descriptor with 2000 as the fifth
                // argument.
                ChangeComment = RegisterProperty(new PropertyDescriptor("ChangeComment", 28, 28, true, 2000, true, owner));
                ParticipationValue = RegisterProperty(new PropertyDescriptor("ParticipationValue", 29, 29, false, 0, true, owner));
                InvestmentBookValueTranslated = RegisterProperty(new PropertyDescriptor("InvestmentBookValueTranslated", 30, 30, false, 0, true, owner));
            }
        }
        
        /// <summary>
        /// Its three readonly fields can only be set in this constructor, which reads every
        /// dependent descriptor through ObjectDescriptors.
        /// </summary>
        public sealed class ApplicationParticipationChangeDependencies : ObjectDependencies
        {
            public readonly ObjectDependencyDescriptor ApplicationAttachment;
            public readonly ObjectDependencyDescriptor ApplicationParticipationReserve;
            public readonly ObjectDependencyDescriptor ApplicationParticipationEquity;

            internal ApplicationParticipationChangeDependencies()
            {
                // Each of the three dependencies pairs this descriptor's Id with a property of the
                // dependent descriptor: IDApplicationObject for ApplicationAttachment, and
                // IDPartChange for the reserve and equity descriptors.
                this.ApplicationAttachment = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationParticipationChange, ObjectDescriptors.ApplicationParticipationChange.Properties.Id, ObjectDescriptors.ApplicationAttachment, ObjectDescriptors.ApplicationAttachment.Properties.IDApplicationObject));
                // IDPartChange is also the property ApplicationParticipationReserve and
                // ApplicationParticipationEquity register as parent, so both ends of these links
                // name the same field.
                this.ApplicationParticipationReserve = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationParticipationChange, ObjectDescriptors.ApplicationParticipationChange.Properties.Id, ObjectDescriptors.ApplicationParticipationReserve, ObjectDescriptors.ApplicationParticipationReserve.Properties.IDPartChange));
                this.ApplicationParticipationEquity = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationParticipationChange, ObjectDescriptors.ApplicationParticipationChange.Properties.Id, ObjectDescriptors.ApplicationParticipationEquity, ObjectDescriptors.ApplicationParticipationEquity.Properties.IDPartChange));
            }
        }
    }
  }
}
