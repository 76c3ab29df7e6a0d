/*
 * Describes ApplicationParticipation: two properties, with IDBookingStore registered as its
 * parent. It also has one dependency descriptor that pairs this type's Id with the IDParticipation
 * property of ApplicationParticipationChange. The constructor builds only the properties. The
 * dependency set is built in InitializeDependencies because its constructor reads this descriptor
 * and the change descriptor through ObjectDescriptors.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
  public static partial class ObjectDescriptorClasses
  {
    public sealed class ApplicationParticipation : ObjectDescriptor
    {
        internal ApplicationParticipation() : base("c7143587-dae6-495f-83d4-a189f1459cb4", "c7143587-dae6-495f-83d4-a189f1459cb4", "ApplicationParticipation", "ApplicationParticipation")
        {
            Properties = new ApplicationParticipation.ApplicationParticipationProperties(PropertiesOwner);

            // Reads Properties, so it must come after the assignment above.
            RegisterParentProperty(Properties.IDBookingStore);
        }
        
        public ApplicationParticipation.ApplicationParticipationProperties Properties { get; private set; }
        
        public ApplicationParticipation.ApplicationParticipationDependencies Dependencies { get; private set; }

        public ObjectDescriptorClasses.ApplicationParticipation BaseDescriptor { get { return ObjectDescriptors.ApplicationParticipation; } }

        internal override void InitializeDependencies()
        {
            Dependencies = new ApplicationParticipation.ApplicationParticipationDependencies();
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
        
        public sealed class ApplicationParticipationProperties : ObjectProperties
        {
            public readonly PropertyDescriptor IDBookingStore;
            public readonly PropertyDescriptor Company;

            internal ApplicationParticipationProperties(PropertyOwnerDescriptor owner) : base(owner)
            {
                IDBookingStore = RegisterProperty(new PropertyDescriptor("IDBookingStore", 1, 1, false, 0, true, owner));
                // Company passes 72 as the fifth argument, the same value as many Segment and
                // Account entries elsewhere in this document, and false as the fourth.
                Company = RegisterProperty(new PropertyDescriptor("Company", 2, 2, false, 72, true, owner));
            }
        }
        
        public sealed class ApplicationParticipationDependencies : ObjectDependencies
        {
            /// <summary>
            /// Readonly, so it can only be set in the constructor below.
            /// </summary>
            public readonly ObjectDependencyDescriptor ApplicationParticipationChange;

            internal ApplicationParticipationDependencies()
            {
                // Passes this type's descriptor and its Id property, then the
                // ApplicationParticipationChange descriptor and its IDParticipation property.
                // IDParticipation is also what ApplicationParticipationChange registers as its
                // parent. Id is not declared in ApplicationParticipationProperties, so it comes
                // from ObjectProperties. Both descriptors are read through ObjectDescriptors, so
                // they must already be available when InitializeDependencies is called.
                this.ApplicationParticipationChange = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationParticipation, ObjectDescriptors.ApplicationParticipation.Properties.Id, ObjectDescriptors.ApplicationParticipationChange, ObjectDescriptors.ApplicationParticipationChange.Properties.IDParticipation));
            }
        }
    }
  }
}
