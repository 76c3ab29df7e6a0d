/*
 * Describes repository object types as metadata for the rest of the program. Each nested
 * ObjectDescriptor subclass passes an identifier and a name to its base, builds a Properties set
 * of PropertyDescriptor entries, marks the properties that point to a parent object, and reports
 * the shared ObjectDescriptors instance as its base descriptor. Construction happens in two steps:
 * the constructor fills Properties, while Dependencies stays null until InitializeDependencies
 * creates it. The split matters for ApplicationBookingData, whose dependency constructor reads
 * other descriptors and their properties through ObjectDescriptors, so those descriptors must
 * exist first. The base type reaches the typed members only through the GetBaseDescriptor,
 * GetProperties and GetDependencies overrides.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using System.ServiceModel;

using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class ApplicationActivityLog : ObjectDescriptor
        {
			#region =============== ApplicationActivityLog.Properties (ApplicationActivityLogProperties) ===============

            public sealed partial class ApplicationActivityLogProperties : ObjectProperties
    		{
				/// <summary>
				/// Registers fifteen activity-log properties in a fixed order, and both integer
				/// arguments after each name run together from 1 to 15. The owner passed to the
				/// base constructor is the same one handed to every PropertyDescriptor, so the set
				/// and its entries agree on their owner.
				/// </summary>
				internal ApplicationActivityLogProperties(PropertyOwnerDescriptor owner)
					: base(owner)
				{
					// Each assignment keeps the PropertyDescriptor returned by RegisterProperty in
					// a named member, so callers can write Properties.UserID instead of looking a
					// property up by its string name.
					UserID = RegisterProperty(new PropertyDescriptor("UserID", 1, 1, false, 0, true, owner));
					Time = RegisterProperty(new PropertyDescriptor("Time", 2, 2, false, 0, true, owner));
					Action = RegisterProperty(new PropertyDescriptor("Action", 3, 3, false, 0, true, owner));
					ResultValue = RegisterProperty(new PropertyDescriptor("ResultValue", 4, 4, false, 0, true, owner));
					// Reference is the first entry here with true as the fourth argument. From
					// here on, every later entry also takes true except IDApplicationBookingStore.
					Reference = RegisterProperty(new PropertyDescriptor("Reference", 5, 5, true, 0, true, owner));
					Module = RegisterProperty(new PropertyDescriptor("Module", 6, 6, true, 50, true, owner));
					Year = RegisterProperty(new PropertyDescriptor("Year", 7, 7, true, 30, true, owner));
					Period = RegisterProperty(new PropertyDescriptor("Period", 8, 8, true, 72, true, owner));
					Scenario = RegisterProperty(new PropertyDescriptor("Scenario", 9, 9, true, 72, true, owner));
					GroupInfo = RegisterProperty(new PropertyDescriptor("GroupInfo", 10, 10, true, 72, true, owner));
					// ExtendedInfo takes 1073741823, which is 2^30 − 1, far above the 30 to 255
					// values given to the neighbouring entries.
					ExtendedInfo = RegisterProperty(new PropertyDescriptor("ExtendedInfo", 11, 11, true, 1073741823, true, owner));
					Computer = RegisterProperty(new PropertyDescriptor("Computer", 12, 12, true, 255, true, owner));
					IPAdress = RegisterProperty(new PropertyDescriptor("IPAdress", 13, 13, true, 255, true, owner));
					IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 14, 14, true, 0, true, owner));
					// IDApplicationBookingStore is registered last, at 15, and is one of only five
					// entries in this set with false as the fourth argument.
					IDApplicationBookingStore = RegisterProperty(new PropertyDescriptor("IDApplicationBookingStore", 15, 15, false, 0, true, owner));
				}
			}

            #endregion

			#region =============== ApplicationActivityLog.Dependencies (ApplicationActivityLogDependencies) ===============

            public sealed partial class ApplicationActivityLogDependencies : ObjectDependencies
    		{
				/// <summary>
				/// The activity log declares no dependency members, so this set holds no
				/// registrations.
				/// </summary>
				internal ApplicationActivityLogDependencies()
				{
				}
			}

            #endregion
		}
    }
}



//
// ZalneZa.Repository.Common\ObjectDescriptors\$GENERATED_ApplicationAddin.cs
//
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using System.ServiceModel;

    using ZalneZa.Common;

    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class ApplicationAddin : ObjectDescriptor
        {
			/// <summary>
			/// Passes the same GUID string as the first and second base arguments and the type name
			/// as the third and fourth. Every descriptor in this file follows that pairing.
			/// </summary>
			internal ApplicationAddin()
                : base("54f18d6d-5b4d-458b-9195-839653315099", "54f18d6d-5b4d-458b-9195-839653315099", "ApplicationAddin", "ApplicationAddin")
            {
                // Properties must be assigned before the next line reads Properties.IDProject. If
                // the two lines were swapped, the auto-property would still be null and the member
                // access would throw a NullReferenceException. PropertiesOwner is the value every
                // PropertyDescriptor below receives as its owner.
                Properties = new ObjectDescriptorClasses.ApplicationAddin.ApplicationAddinProperties(PropertiesOwner);
                // Marks IDProject as the add-in's parent property. The argument is the same
                // descriptor instance stored in the Properties field, so later comparisons against
                // Properties.IDProject refer to the registered object.
                RegisterParentProperty(Properties.IDProject);
            }

			/// <summary>
			/// Set once in the constructor, and the private setter keeps outside code from
			/// replacing it. GetProperties hands this same instance to the base type.
			/// </summary>
			public ObjectDescriptorClasses.ApplicationAddin.ApplicationAddinProperties Properties { get; private set; }
			/// <summary>
			/// Null from construction until InitializeDependencies assigns it, so reading it or
			/// calling GetDependencies before that yields null.
			/// </summary>
			public ObjectDescriptorClasses.ApplicationAddin.ApplicationAddinDependencies Dependencies { get; private set; }
			/// <summary>
			/// Returns the instance held by ObjectDescriptors rather than this object. Any other
			/// ApplicationAddin instance therefore still reports the shared one as its base.
			/// </summary>
			public ObjectDescriptorClasses.ApplicationAddin BaseDescriptor { get { return ObjectDescriptors.ApplicationAddin; } }

            /// <summary>
            /// Among the descriptor code in this file, only ApplicationAddin contains this
            /// override, and it answers true unconditionally.
            /// </summary>
            public override bool HasLazyLoadingProperties { get { return true; } }

            #region =============== ApplicationAddin.Properties (ApplicationAddinProperties) ===============

            public sealed partial class ApplicationAddinProperties : ObjectProperties
    		{
                /// <summary>
                /// The nine readonly fields match the nine registrations in the constructor below,
                /// and each slot is fixed once that constructor has run.
                /// </summary>
                public readonly PropertyDescriptor	IDProject;
                public readonly PropertyDescriptor	Name;
                public readonly PropertyDescriptor	RuntimeVersion;
                public readonly PropertyDescriptor	MetadataXml;
                public readonly PropertyDescriptor	Hash;
                public readonly PropertyDescriptor	IDProjectContent;
                public readonly PropertyDescriptor	ProjectContentState;
                public readonly PropertyDescriptor	IsProjectContentProtected;
                public readonly PropertyDescriptor	Package;

				/// <summary>
				/// Registers the add-in's nine properties. For the first eight, both integer
				/// arguments carry matching numbers from 1 to 8.
				/// </summary>
				internal ApplicationAddinProperties(PropertyOwnerDescriptor owner)
					: base(owner)
				{
					// IDProject comes first because the descriptor constructor passes it to
					// RegisterParentProperty right after this set is built.
					IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 1, 1, false, 0, true, owner));
					Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
					RuntimeVersion = RegisterProperty(new PropertyDescriptor("RuntimeVersion", 3, 3, false, 0, true, owner));
					// MetadataXml gets 1073741823, the same value ApplicationActivityLog gives
					// ExtendedInfo, while Hash gets 80 and Name gets 50.
					MetadataXml = RegisterProperty(new PropertyDescriptor("MetadataXml", 4, 4, false, 1073741823, true, owner));
					Hash = RegisterProperty(new PropertyDescriptor("Hash", 5, 5, false, 80, true, owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 6, 6, true, 0, true, owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 7, 7, false, 0, true, owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 8, 8, false, 0, true, owner));
					// Package is the one entry whose two integers differ: the first is 17, while
					// the second continues the run at 9. Code reading these descriptors cannot
					// assume the two numbers always match. Its fifth argument, 2147483647, is
					// Int32.MaxValue.
					Package = RegisterProperty(new PropertyDescriptor("Package", 17, 9, false, 2147483647, true, owner));							
				}
			}

            #endregion

			#region =============== ApplicationAddin.Dependencies (ApplicationAddinDependencies) ===============

            public sealed partial class ApplicationAddinDependencies : ObjectDependencies
    		{
				/// <summary>
				/// No dependencies are declared for the add-in, so InitializeDependencies only
				/// creates an empty set.
				/// </summary>
				internal ApplicationAddinDependencies()
				{
				}
			}

            #endregion

            #region =============== Method Overrides (GetBaseDescriptor, GetProperties, GetDependencies, InitializeDependencies) ===============

            /// <summary>
            /// Runs separately from the constructor and replaces Dependencies on every call. A
            /// second call leaves a fresh instance in place of the first.
            /// </summary>
            internal override void InitializeDependencies()
            {
                 Dependencies = new ObjectDescriptorClasses.ApplicationAddin.ApplicationAddinDependencies();
            }

            /// <summary>
            /// Gives the base type the shared ObjectDescriptors.ApplicationAddin instance through
            /// the typed BaseDescriptor property.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                 return BaseDescriptor;
            }

            /// <summary>
            /// Returns the typed Properties as ObjectProperties, so base code can handle any
            /// descriptor's properties without knowing the nested class.
            /// </summary>
            protected override ObjectProperties GetProperties()
            {
                 return Properties;
            }

            /// <summary>
            /// Returns null until InitializeDependencies has run, because nothing else assigns
            /// Dependencies.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                 return Dependencies;
            }

            #endregion
		}
    }
}



//
// ZalneZa.Repository.Common\ObjectDescriptors\$GENERATED_ApplicationAttachment.cs
//
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using System.ServiceModel;

    using ZalneZa.Common;

    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class ApplicationAttachment : ObjectDescriptor
        {
			/// <summary>
			/// Follows the same identifier-and-name pairing as the other descriptors, with the
			/// attachment's own GUID and name.
			/// </summary>
			internal ApplicationAttachment()
                : base("f108e0a9-dd37-4bd5-b6ae-b94124779940", "f108e0a9-dd37-4bd5-b6ae-b94124779940", "ApplicationAttachment", "ApplicationAttachment")
            {
                // Built first because both of the following parent registrations read fields of
                // Properties.
                Properties = new ObjectDescriptorClasses.ApplicationAttachment.ApplicationAttachmentProperties(PropertiesOwner);
                // Two parent properties are registered, IDApplicationBookingStore before
                // IDApplicationObject, even though the properties set numbers them 4 and 1.
                RegisterParentProperty(Properties.IDApplicationBookingStore);
                RegisterParentProperty(Properties.IDApplicationObject);
            }

			/// <summary>
			/// Assigned only in the constructor. Base code reaches it through GetProperties.
			/// </summary>
			public ObjectDescriptorClasses.ApplicationAttachment.ApplicationAttachmentProperties Properties { get; private set; }
			/// <summary>
			/// Stays null until InitializeDependencies creates the attachment's empty dependency
			/// set.
			/// </summary>
			public ObjectDescriptorClasses.ApplicationAttachment.ApplicationAttachmentDependencies Dependencies { get; private set; }
			/// <summary>
			/// Returns the shared attachment instance from ObjectDescriptors, not necessarily this
			/// object.
			/// </summary>
			public ObjectDescriptorClasses.ApplicationAttachment BaseDescriptor { get { return ObjectDescriptors.ApplicationAttachment; } }

            #region =============== ApplicationAttachment.Properties (ApplicationAttachmentProperties) ===============

            public sealed partial class ApplicationAttachmentProperties : ObjectProperties
    		{
                /// <summary>
                /// Four slots, each assigned exactly once by the constructor below.
                /// </summary>
                public readonly PropertyDescriptor	IDApplicationObject;
                public readonly PropertyDescriptor	Description;
                public readonly PropertyDescriptor	Definition;
                public readonly PropertyDescriptor	IDApplicationBookingStore;

				/// <summary>
				/// Registers the four attachment properties, numbered 1 to 4 in declaration order.
				/// </summary>
				internal ApplicationAttachmentProperties(PropertyOwnerDescriptor owner)
					: base(owner)
				{
					// IDApplicationObject is the property that ApplicationBookingDataDependencies
					// names as the attachment side of its link to ApplicationBookingData.
					IDApplicationObject = RegisterProperty(new PropertyDescriptor("IDApplicationObject", 1, 1, false, 0, true, owner));
					// Description takes true with 200, whereas Definition on the next line takes
					// false with 2000.
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
					Definition = RegisterProperty(new PropertyDescriptor("Definition", 3, 3, false, 2000, true, owner));
					// Registered last here, yet it is passed first to RegisterParentProperty in
					// the descriptor constructor.
					IDApplicationBookingStore = RegisterProperty(new PropertyDescriptor("IDApplicationBookingStore", 4, 4, false, 0, true, owner));
				}
			}

            #endregion

			#region =============== ApplicationAttachment.Dependencies (ApplicationAttachmentDependencies) ===============

            public sealed partial class ApplicationAttachmentDependencies : ObjectDependencies
    		{
				/// <summary>
				/// The attachment declares no dependents of its own.
				/// </summary>
				internal ApplicationAttachmentDependencies()
				{
				}
			}

            #endregion

            #region =============== Method Overrides (GetBaseDescriptor, GetProperties, GetDependencies, InitializeDependencies) ===============

            /// <summary>
            /// Creates the empty attachment dependency set. Before this call, GetDependencies
            /// returns null.
            /// </summary>
            internal override void InitializeDependencies()
            {
                 Dependencies = new ObjectDescriptorClasses.ApplicationAttachment.ApplicationAttachmentDependencies();
            }

            /// <summary>
            /// Supplies the base type with ObjectDescriptors.ApplicationAttachment through
            /// BaseDescriptor.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                 return BaseDescriptor;
            }

            /// <summary>
            /// Hands the base type the properties set built in the constructor.
            /// </summary>
            protected override ObjectProperties GetProperties()
            {
                 return Properties;
            }

            /// <summary>
            /// Reflects whatever InitializeDependencies last assigned, or null if it has not run.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                 return Dependencies;
            }

            #endregion
		}
    }
}



//
// ZalneZa.Repository.Common\ObjectDescriptors\$GENERATED_ApplicationBookingAccounting.cs
//
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using System.ServiceModel;

    using ZalneZa.Common;

    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class ApplicationBookingAccounting : ObjectDescriptor
        {
			/// <summary>
			/// Same pairing of GUID and name as the other descriptors, for accounting rows.
			/// </summary>
			internal ApplicationBookingAccounting()
                : base("41949d33-54c9-4e7f-aaee-407e353736e0", "41949d33-54c9-4e7f-aaee-407e353736e0", "ApplicationBookingAccounting", "ApplicationBookingAccounting")
            {
                // Must precede the parent registration below, which reads a field of Properties.
                Properties = new ObjectDescriptorClasses.ApplicationBookingAccounting.ApplicationBookingAccountingProperties(PropertiesOwner);
                // IDApplicationBookingData is the parent property, and it is also the property
                // ApplicationBookingDataDependencies pairs with ApplicationBookingData.Id.
                RegisterParentProperty(Properties.IDApplicationBookingData);
            }

			/// <summary>
			/// Typed access to the thirty-one accounting properties, set once in the constructor.
			/// </summary>
			public ObjectDescriptorClasses.ApplicationBookingAccounting.ApplicationBookingAccountingProperties Properties { get; private set; }
			public ObjectDescriptorClasses.ApplicationBookingAccounting.ApplicationBookingAccountingDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ApplicationBookingAccounting BaseDescriptor { get { return ObjectDescriptors.ApplicationBookingAccounting; } }

            #region =============== ApplicationBookingAccounting.Properties (ApplicationBookingAccountingProperties) ===============

            public sealed partial class ApplicationBookingAccountingProperties : ObjectProperties
    		{
                /// <summary>
                /// Thirty-one readonly slots, one for each registration in the constructor below.
                /// </summary>
                public readonly PropertyDescriptor	IDApplicationBookingData;
                public readonly PropertyDescriptor	RecordNumber;
                public readonly PropertyDescriptor	Company;
                public readonly PropertyDescriptor	InterCompany;
                public readonly PropertyDescriptor	Account;
                public readonly PropertyDescriptor	Debit;
                public readonly PropertyDescriptor	Credit;
                public readonly PropertyDescriptor	IDApplicationAccountProperty;
                public readonly PropertyDescriptor	Inner;
                public readonly PropertyDescriptor	Schedule;
                public readonly PropertyDescriptor	Detail;
                public readonly PropertyDescriptor	Segment1;
                public readonly PropertyDescriptor	PartnerSegment1;
                public readonly PropertyDescriptor	Segment2;
                public readonly PropertyDescriptor	PartnerSegment2;
                public readonly PropertyDescriptor	Segment3;
                public readonly PropertyDescriptor	PartnerSegment3;
                public readonly PropertyDescriptor	Description;
                public readonly PropertyDescriptor	TaxIndex;
                public readonly PropertyDescriptor	TaxRate;
                public readonly PropertyDescriptor	Assignment;
                public readonly PropertyDescriptor	RecType;
                public readonly PropertyDescriptor	SystemIndex;
                public readonly PropertyDescriptor	TranslatedValue;
                public readonly PropertyDescriptor	CurrencyRate;
                public readonly PropertyDescriptor	CurrencyCode;
                public readonly PropertyDescriptor	Detail1;
                public readonly PropertyDescriptor	ExtendedSegment1;
                public readonly PropertyDescriptor	ExtendedSegment2;
                public readonly PropertyDescriptor	ExtendedSegment3;
                public readonly PropertyDescriptor	ExtendedSegment4;

				/// <summary>
				/// Registers the accounting properties numbered 1 to 31 in declaration order. Only
				/// IDApplicationBookingData, RecordNumber, Account, Debit, Credit,
				/// IDApplicationAccountProperty and Inner take false as the fourth argument.
				/// </summary>
				internal ApplicationBookingAccountingProperties(PropertyOwnerDescriptor owner)
					: base(owner)
				{
					IDApplicationBookingData = RegisterProperty(new PropertyDescriptor("IDApplicationBookingData", 1, 1, false, 0, true, owner));
					RecordNumber = RegisterProperty(new PropertyDescriptor("RecordNumber", 2, 2, false, 0, true, owner));
					Company = RegisterProperty(new PropertyDescriptor("Company", 3, 3, true, 72, true, owner));
					InterCompany = RegisterProperty(new PropertyDescriptor("InterCompany", 4, 4, true, 72, true, owner));
					Account = RegisterProperty(new PropertyDescriptor("Account", 5, 5, false, 72, true, owner));
					// Debit and Credit take 0 as the fifth argument, like the ID entries, unlike
					// the 72 given to Account.
					Debit = RegisterProperty(new PropertyDescriptor("Debit", 6, 6, false, 0, true, owner));
					Credit = RegisterProperty(new PropertyDescriptor("Credit", 7, 7, false, 0, true, owner));
					IDApplicationAccountProperty = RegisterProperty(new PropertyDescriptor("IDApplicationAccountProperty", 8, 8, false, 0, true, owner));
					Inner = RegisterProperty(new PropertyDescriptor("Inner", 9, 9, false, 0, true, owner));
					// Schedule takes 5, the smallest nonzero fifth argument in this set.
					Schedule = RegisterProperty(new PropertyDescriptor("Schedule", 10, 10, true, 5, true, owner));
					Detail = RegisterProperty(new PropertyDescriptor("Detail", 11, 11, true, 72, true, owner));
					// Segment1 through PartnerSegment3 alternate segment and partner entries, all
					// with true and 72.
					Segment1 = RegisterProperty(new PropertyDescriptor("Segment1", 12, 12, true, 72, true, owner));
					PartnerSegment1 = RegisterProperty(new PropertyDescriptor("PartnerSegment1", 13, 13, true, 72, true, owner));
					Segment2 = RegisterProperty(new PropertyDescriptor("Segment2", 14, 14, true, 72, true, owner));
					PartnerSegment2 = RegisterProperty(new PropertyDescriptor("PartnerSegment2", 15, 15, true, 72, true, owner));
					Segment3 = RegisterProperty(new PropertyDescriptor("Segment3", 16, 16, true, 72, true, owner));
					PartnerSegment3 = RegisterProperty(new PropertyDescriptor("PartnerSegment3", 17, 17, true, 72, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 18, 18, true, 255, true, owner));
					TaxIndex = RegisterProperty(new PropertyDescriptor("TaxIndex", 19, 19, true, 0, true, owner));
					TaxRate = RegisterProperty(new PropertyDescriptor("TaxRate", 20, 20, true, 0, true, owner));
					Assignment = RegisterProperty(new PropertyDescriptor("Assignment", 21, 21, true, 30, true, owner));
					RecType = RegisterProperty(new PropertyDescriptor("RecType", 22, 22, true, 0, true, owner));
					SystemIndex = RegisterProperty(new PropertyDescriptor("SystemIndex", 23, 23, true, 0, true, owner));
					TranslatedValue = RegisterProperty(new PropertyDescriptor("TranslatedValue", 24, 24, true, 0, true, owner));
					CurrencyRate = RegisterProperty(new PropertyDescriptor("CurrencyRate", 25, 25, true, 0, true, owner));
					CurrencyCode = RegisterProperty(new PropertyDescriptor("CurrencyCode", 26, 26, true, 255, true, owner));
					Detail1 = RegisterProperty(new PropertyDescriptor("Detail1", 27, 27, true, 72, true, owner));
					// ExtendedSegment1 to ExtendedSegment4 continue the 72 value of the segment
					// entries and close the numbering at 31.
					ExtendedSegment1 = RegisterProperty(new PropertyDescriptor("ExtendedSegment1", 28, 28, true, 72, true, owner));
					ExtendedSegment2 = RegisterProperty(new PropertyDescriptor("ExtendedSegment2", 29, 29, true, 72, true, owner));
					ExtendedSegment3 = RegisterProperty(new PropertyDescriptor("ExtendedSegment3", 30, 30, true, 72, true, owner));
					ExtendedSegment4 = RegisterProperty(new PropertyDescriptor("ExtendedSegment4", 31, 31, true, 72, true, owner));
				}
			}

            #endregion

			#region =============== ApplicationBookingAccounting.Dependencies (ApplicationBookingAccountingDependencies) ===============

            public sealed partial class ApplicationBookingAccountingDependencies : ObjectDependencies
    		{
				/// <summary>
				/// The accounting row declares no dependents.
				/// </summary>
				internal ApplicationBookingAccountingDependencies()
				{
				}
			}

            #endregion

            #region =============== Method Overrides (GetBaseDescriptor, GetProperties, GetDependencies, InitializeDependencies) ===============

            /// <summary>
            /// Creates the empty accounting dependency set, replacing any earlier instance.
            /// </summary>
            internal override void InitializeDependencies()
            {
                 Dependencies = new ObjectDescriptorClasses.ApplicationBookingAccounting.ApplicationBookingAccountingDependencies();
            }

            /// <summary>
            /// Exposes the shared ObjectDescriptors.ApplicationBookingAccounting through the base
            /// return type.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                 return BaseDescriptor;
            }

            /// <summary>
            /// Returns the constructor-built properties set.
            /// </summary>
            protected override ObjectProperties GetProperties()
            {
                 return Properties;
            }

            /// <summary>
            /// Null until InitializeDependencies has run.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                 return Dependencies;
            }

            #endregion
		}
    }
}



//
// ZalneZa.Repository.Common\ObjectDescriptors\$GENERATED_ApplicationBookingData.cs
//
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using System.ServiceModel;

    using ZalneZa.Common;

    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class ApplicationBookingData : ObjectDescriptor
        {
			/// <summary>
			/// Same GUID-and-name pairing, for booking data.
			/// </summary>
			internal ApplicationBookingData()
                : base("995a0670-c8d5-437d-89b3-ecc80078be95", "995a0670-c8d5-437d-89b3-ecc80078be95", "ApplicationBookingData", "ApplicationBookingData")
            {
                // Built before the parent registration, which reads
                // Properties.IDApplicationBookingStore.
                Properties = new ObjectDescriptorClasses.ApplicationBookingData.ApplicationBookingDataProperties(PropertiesOwner);
                // A booking's parent property is IDApplicationBookingStore, the same property that
                // ApplicationAttachment and ApplicationBookingLock register as a parent.
                RegisterParentProperty(Properties.IDApplicationBookingStore);
            }

			/// <summary>
			/// Typed access to the thirty-six booking properties.
			/// </summary>
			public ObjectDescriptorClasses.ApplicationBookingData.ApplicationBookingDataProperties Properties { get; private set; }
			public ObjectDescriptorClasses.ApplicationBookingData.ApplicationBookingDataDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ApplicationBookingData BaseDescriptor { get { return ObjectDescriptors.ApplicationBookingData; } }

            #region =============== ApplicationBookingData.Properties (ApplicationBookingDataProperties) ===============

            public sealed partial class ApplicationBookingDataProperties : ObjectProperties
    		{
                /// <summary>
                /// Thirty-six slots, each matched by a registration below.
                /// </summary>
                public readonly PropertyDescriptor	IDApplicationBookingStore;
                public readonly PropertyDescriptor	IDBookingType;
                public readonly PropertyDescriptor	IDApplicationBookingModule;
                public readonly PropertyDescriptor	BookingNumber;
                public readonly PropertyDescriptor	Year;
                public readonly PropertyDescriptor	Period;
                public readonly PropertyDescriptor	Scenario;
                public readonly PropertyDescriptor	Currency;
                public readonly PropertyDescriptor	LevelInfo;
                public readonly PropertyDescriptor	GroupInfo;
                public readonly PropertyDescriptor	Category;
                public readonly PropertyDescriptor	Description;
                public readonly PropertyDescriptor	BookingDate;
                public readonly PropertyDescriptor	CancelDate;
                public readonly PropertyDescriptor	BookingUser;
                public readonly PropertyDescriptor	CancelUser;
                public readonly PropertyDescriptor	Cancelled;
                public readonly PropertyDescriptor	AutoBooking;
                public readonly PropertyDescriptor	TemplateName;
                public readonly PropertyDescriptor	PublicTemplate;
                public readonly PropertyDescriptor	Stage;
                public readonly PropertyDescriptor	ReferenceBooking;
                public readonly PropertyDescriptor	ReferenceOperationJournal;
                public readonly PropertyDescriptor	OperationCode;
                public readonly PropertyDescriptor	Simulation;
                public readonly PropertyDescriptor	OriginalCategory;
                public readonly PropertyDescriptor	StartYear;
                public readonly PropertyDescriptor	StartPeriod;
                public readonly PropertyDescriptor	EndYear;
                public readonly PropertyDescriptor	EndPeriod;
                public readonly PropertyDescriptor	CancelYear;
                public readonly PropertyDescriptor	CancelPeriod;
                public readonly PropertyDescriptor	CarryForward;
                public readonly PropertyDescriptor	RecurringReference;
                public readonly PropertyDescriptor	ParticipationReference;
                public readonly PropertyDescriptor	AuditChecksum;

				/// <summary>
				/// Registers thirty-six booking properties numbered 1 to 36. Period, Scenario,
				/// Currency and LevelInfo take false with 72, while StartPeriod, EndPeriod and
				/// CancelPeriod take true with 72.
				/// </summary>
				internal ApplicationBookingDataProperties(PropertyOwnerDescriptor owner)
					: base(owner)
				{
					// IDApplicationBookingStore comes first and is the property the descriptor
					// constructor registers as parent.
					IDApplicationBookingStore = RegisterProperty(new PropertyDescriptor("IDApplicationBookingStore", 1, 1, false, 0, true, owner));
					IDBookingType = RegisterProperty(new PropertyDescriptor("IDBookingType", 2, 2, false, 0, true, owner));
					// IDApplicationBookingModule takes true as the fourth argument, unlike
					// IDApplicationBookingStore and IDBookingType just around it.
					IDApplicationBookingModule = RegisterProperty(new PropertyDescriptor("IDApplicationBookingModule", 3, 3, true, 0, true, owner));
					BookingNumber = RegisterProperty(new PropertyDescriptor("BookingNumber", 4, 4, false, 0, true, owner));
					Year = RegisterProperty(new PropertyDescriptor("Year", 5, 5, false, 0, true, owner));
					Period = RegisterProperty(new PropertyDescriptor("Period", 6, 6, false, 72, true, owner));
					Scenario = RegisterProperty(new PropertyDescriptor("Scenario", 7, 7, false, 72, true, owner));
					Currency = RegisterProperty(new PropertyDescriptor("Currency", 8, 8, false, 72, true, owner));
					LevelInfo = RegisterProperty(new PropertyDescriptor("LevelInfo", 9, 9, false, 72, true, owner));
					GroupInfo = RegisterProperty(new PropertyDescriptor("GroupInfo", 10, 10, true, 72, true, owner));
					Category = RegisterProperty(new PropertyDescriptor("Category", 11, 11, true, 255, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 12, 12, true, 255, true, owner));
					BookingDate = RegisterProperty(new PropertyDescriptor("BookingDate", 13, 13, false, 0, true, owner));
					CancelDate = RegisterProperty(new PropertyDescriptor("CancelDate", 14, 14, true, 0, true, owner));
					BookingUser = RegisterProperty(new PropertyDescriptor("BookingUser", 15, 15, false, 50, true, owner));
					CancelUser = RegisterProperty(new PropertyDescriptor("CancelUser", 16, 16, true, 50, true, owner));
					Cancelled = RegisterProperty(new PropertyDescriptor("Cancelled", 17, 17, false, 0, true, owner));
					AutoBooking = RegisterProperty(new PropertyDescriptor("AutoBooking", 18, 18, false, 0, true, owner));
					TemplateName = RegisterProperty(new PropertyDescriptor("TemplateName", 19, 19, true, 50, true, owner));
					PublicTemplate = RegisterProperty(new PropertyDescriptor("PublicTemplate", 20, 20, true, 0, true, owner));
					Stage = RegisterProperty(new PropertyDescriptor("Stage", 21, 21, true, 72, true, owner));
					ReferenceBooking = RegisterProperty(new PropertyDescriptor("ReferenceBooking", 22, 22, true, 0, true, owner));
					ReferenceOperationJournal = RegisterProperty(new PropertyDescriptor("ReferenceOperationJournal", 23, 23, true, 0, true, owner));
					// OperationCode takes 2000, the largest fifth argument in this set.
					OperationCode = RegisterProperty(new PropertyDescriptor("OperationCode", 24, 24, true, 2000, true, owner));
					Simulation = RegisterProperty(new PropertyDescriptor("Simulation", 25, 25, false, 0, true, owner));
					OriginalCategory = RegisterProperty(new PropertyDescriptor("OriginalCategory", 26, 26, true, 255, true, owner));
					StartYear = RegisterProperty(new PropertyDescriptor("StartYear", 27, 27, true, 0, true, owner));
					StartPeriod = RegisterProperty(new PropertyDescriptor("StartPeriod", 28, 28, true, 72, true, owner));
					EndYear = RegisterProperty(new PropertyDescriptor("EndYear", 29, 29, true, 0, true, owner));
					EndPeriod = RegisterProperty(new PropertyDescriptor("EndPeriod", 30, 30, true, 72, true, owner));
					CancelYear = RegisterProperty(new PropertyDescriptor("CancelYear", 31, 31, true, 0, true, owner));
					CancelPeriod = RegisterProperty(new PropertyDescriptor("CancelPeriod", 32, 32, true, 72, true, owner));
					CarryForward = RegisterProperty(new PropertyDescriptor("CarryForward", 33, 33, true, 0, true, owner));
					RecurringReference = RegisterProperty(new PropertyDescriptor("RecurringReference", 34, 34, true, 0, true, owner));
					ParticipationReference = RegisterProperty(new PropertyDescriptor("ParticipationReference", 35, 35, true, 0, true, owner));
					// AuditChecksum closes the numbering at 36.
					AuditChecksum = RegisterProperty(new PropertyDescriptor("AuditChecksum", 36, 36, true, 255, true, owner));
				}
			}

            #endregion

			#region =============== ApplicationBookingData.Dependencies (ApplicationBookingDataDependencies) ===============

            public sealed partial class ApplicationBookingDataDependencies : ObjectDependencies
    		{
                /// <summary>
                /// Two dependency slots, one for each registration in the constructor below.
                /// </summary>
                public readonly ObjectDependencyDescriptor	ApplicationAttachment;
                public readonly ObjectDependencyDescriptor	ApplicationBookingAccounting;

				/// <summary>
				/// Unlike the other dependency constructors here, this one reads descriptors
				/// through ObjectDescriptors. It can only run once
				/// ObjectDescriptors.ApplicationBookingData, ApplicationAttachment and
				/// ApplicationBookingAccounting are available. Keeping it out of the descriptor
				/// constructor lets all descriptors be created first.
				/// </summary>
				internal ApplicationBookingDataDependencies()
				{
					// Pairs ApplicationBookingData and its Id property with ApplicationAttachment
					// and its IDApplicationObject property.
					this.ApplicationAttachment = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingData, ObjectDescriptors.ApplicationBookingData.Properties.Id, ObjectDescriptors.ApplicationAttachment, ObjectDescriptors.ApplicationAttachment.Properties.IDApplicationObject));
					// Uses the same shape for ApplicationBookingAccounting. Its
					// IDApplicationBookingData property is also what that descriptor registers as
					// its parent.
					this.ApplicationBookingAccounting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ApplicationBookingData, ObjectDescriptors.ApplicationBookingData.Properties.Id, ObjectDescriptors.ApplicationBookingAccounting, ObjectDescriptors.ApplicationBookingAccounting.Properties.IDApplicationBookingData));
				}
			}

            #endregion

            #region =============== Method Overrides (GetBaseDescriptor, GetProperties, GetDependencies, InitializeDependencies) ===============

            /// <summary>
            /// Builds the two booking dependencies. Because their constructor reads
            /// ObjectDescriptors, calling this before those descriptors exist would fail on the
            /// member accesses.
            /// </summary>
            internal override void InitializeDependencies()
            {
                 Dependencies = new ObjectDescriptorClasses.ApplicationBookingData.ApplicationBookingDataDependencies();
            }

            /// <summary>
            /// Exposes the shared ObjectDescriptors.ApplicationBookingData through the base return
            /// type.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                 return BaseDescriptor;
            }

            /// <summary>
            /// Returns the properties set built in the constructor.
            /// </summary>
            protected override ObjectProperties GetProperties()
            {
                 return Properties;
            }

            /// <summary>
            /// Returns the two-entry dependency set once InitializeDependencies has run, and null
            /// before that.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                 return Dependencies;
            }

            #endregion
		}
    }
}



//
// ZalneZa.Repository.Common\ObjectDescriptors\$GENERATED_ApplicationBookingLock.cs
//
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using System.ServiceModel;

    using ZalneZa.Common;

    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class ApplicationBookingLock : ObjectDescriptor
        {
			/// <summary>
			/// Same GUID-and-name pairing, for booking locks.
			/// </summary>
			internal ApplicationBookingLock()
                : base("78e72b8a-0db0-491b-b753-d95cd892fd60", "78e72b8a-0db0-491b-b753-d95cd892fd60", "ApplicationBookingLock", "ApplicationBookingLock")
            {
                // Assigned first so the parent registration can read
                // Properties.IDApplicationBookingStore.
                Properties = new ObjectDescriptorClasses.ApplicationBookingLock.ApplicationBookingLockProperties(PropertiesOwner);
                // A lock's parent property is IDApplicationBookingStore, as for attachments and
                // booking data.
                RegisterParentProperty(Properties.IDApplicationBookingStore);
            }

			public ObjectDescriptorClasses.ApplicationBookingLock.ApplicationBookingLockProperties Properties { get; private set; }
			public ObjectDescriptorClasses.ApplicationBookingLock.ApplicationBookingLockDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ApplicationBookingLock BaseDescriptor { get { return ObjectDescriptors.ApplicationBookingLock; } }

            #region =============== ApplicationBookingLock.Properties (ApplicationBookingLockProperties) ===============

            public sealed partial class ApplicationBookingLockProperties : ObjectProperties
    		{
                /// <summary>
                /// Six slots, matched by six registrations below.
                /// </summary>
                public readonly PropertyDescriptor	IDApplicationBookingStore;
                public readonly PropertyDescriptor	Year;
                public readonly PropertyDescriptor	Period;
                public readonly PropertyDescriptor	Scenario;
                public readonly PropertyDescriptor	Company;
                public readonly PropertyDescriptor	Consolidation;

				/// <summary>
				/// Registers six lock properties numbered 1 to 6, all with false as the fourth
				/// argument.
				/// </summary>
				internal ApplicationBookingLockProperties(PropertyOwnerDescriptor owner)
					: base(owner)
				{
					// IDApplicationBookingStore leads and is the registered parent property.
					IDApplicationBookingStore = RegisterProperty(new PropertyDescriptor("IDApplicationBookingStore", 1, 1, false, 0, true, owner));
					Year = RegisterProperty(new PropertyDescriptor("Year", 2, 2, false, 0, true, owner));
					Period = RegisterProperty(new PropertyDescriptor("Period", 3, 3, false, 72, true, owner));
					Scenario = RegisterProperty(new PropertyDescriptor("Scenario", 4, 4, false, 72, true, owner));
					Company = RegisterProperty(new PropertyDescriptor("Company", 5, 5, false, 72, true, owner));
					// Consolidation takes 50, while Period, Scenario and Company take 72.
					Consolidation = RegisterProperty(new PropertyDescriptor("Consolidation", 6, 6, false, 50, true, owner));
				}
			}

            #endregion

			#region =============== ApplicationBookingLock.Dependencies (ApplicationBookingLockDependencies) ===============

            public sealed partial class ApplicationBookingLockDependencies : ObjectDependencies
    		{
				/// <summary>
				/// A lock declares no dependents.
				/// </summary>
				internal ApplicationBookingLockDependencies()
				{
				}
			}

            #endregion

            #region =============== Method Overrides (GetBaseDescriptor, GetProperties, GetDependencies, InitializeDependencies) ===============

            /// <summary>
            /// Creates the empty lock dependency set, replacing any earlier one.
            /// </summary>
            internal override void InitializeDependencies()
            {
                 Dependencies = new ObjectDescriptorClasses.ApplicationBookingLock.ApplicationBookingLockDependencies();
            }

            /// <summary>
            /// Exposes the shared ObjectDescriptors.ApplicationBookingLock.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                 return BaseDescriptor;
            }

            /// <summary>
            /// Returns the constructor-built properties set.
            /// </summary>
            protected override ObjectProperties GetProperties()
            {
                 return Properties;
            }

            /// <summary>
            /// Null until InitializeDependencies has run.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                 return Dependencies;
            }

            #endregion
		}
    }
}



//
// ZalneZa.Repository.Common\ObjectDescriptors\$GENERATED_ApplicationBookingModule.cs
//
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using System.ServiceModel;

    using ZalneZa.Common;

    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class ApplicationBookingModule : ObjectDescriptor
        {
			/// <summary>
			/// Same GUID-and-name pairing, for booking modules.
			/// </summary>
			internal ApplicationBookingModule()
                : base("4e603842-4be0-49d0-bd92-135af06367cd", "4e603842-4be0-49d0-bd92-135af06367cd", "ApplicationBookingModule", "ApplicationBookingModule")
            {
                // Must run before the parent registration reads Properties.IDProject.
                Properties = new ObjectDescriptorClasses.ApplicationBookingModule.ApplicationBookingModuleProperties(PropertiesOwner);
                // IDProject is registered third in the properties set, yet it is the module's
                // parent property.
                RegisterParentProperty(Properties.IDProject);
            }

			public ObjectDescriptorClasses.ApplicationBookingModule.ApplicationBookingModuleProperties Properties { get; private set; }
			public ObjectDescriptorClasses.ApplicationBookingModule.ApplicationBookingModuleDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ApplicationBookingModule BaseDescriptor { get { return ObjectDescriptors.ApplicationBookingModule; } }

            #region =============== ApplicationBookingModule.Properties (ApplicationBookingModuleProperties) ===============

            public sealed partial class ApplicationBookingModuleProperties : ObjectProperties
    		{
                /// <summary>
                /// Three slots, each assigned once below.
                /// </summary>
                public readonly PropertyDescriptor	Name;
                public readonly PropertyDescriptor	Description;
                public readonly PropertyDescriptor	IDProject;

				/// <summary>
				/// Registers three module properties numbered 1 to 3.
				/// </summary>
				internal ApplicationBookingModuleProperties(PropertyOwnerDescriptor owner)
					: base(owner)
				{
					// Name takes false with 50 and Description takes true with 200, the same
					// values ApplicationBookingStore uses for its two entries.
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
					IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 3, 3, false, 0, true, owner));
				}
			}

            #endregion

			#region =============== ApplicationBookingModule.Dependencies (ApplicationBookingModuleDependencies) ===============

            public sealed partial class ApplicationBookingModuleDependencies : ObjectDependencies
    		{
				/// <summary>
				/// A module declares no dependents.
				/// </summary>
				internal ApplicationBookingModuleDependencies()
				{
				}
			}

            #endregion

            #region =============== Method Overrides (GetBaseDescriptor, GetProperties, GetDependencies, InitializeDependencies) ===============

            /// <summary>
            /// Creates the empty module dependency set.
            /// </summary>
            internal override void InitializeDependencies()
            {
                 Dependencies = new ObjectDescriptorClasses.ApplicationBookingModule.ApplicationBookingModuleDependencies();
            }

            /// <summary>
            /// Exposes the shared ObjectDescriptors.ApplicationBookingModule.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                 return BaseDescriptor;
            }

            /// <summary>
            /// Returns the constructor-built properties set.
            /// </summary>
            protected override ObjectProperties GetProperties()
            {
                 return Properties;
            }

            /// <summary>
            /// Null until InitializeDependencies has run.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                 return Dependencies;
            }

            #endregion
		}
    }
}



//
// ZalneZa.Repository.Common\ObjectDescriptors\$GENERATED_ApplicationBookingStore.cs
//
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using System.ServiceModel;

    using ZalneZa.Common;

    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class ApplicationBookingStore : ObjectDescriptor
        {
			/// <summary>
			/// Same GUID-and-name pairing, for booking stores.
			/// </summary>
			internal ApplicationBookingStore()
                : base("f544a683-eb5d-4063-9e50-272b651db994", "f544a683-eb5d-4063-9e50-272b651db994", "ApplicationBookingStore", "ApplicationBookingStore")
            {
                // Assigned first so the following line can read Properties.IDProject.
                Properties = new ObjectDescriptorClasses.ApplicationBookingStore.ApplicationBookingStoreProperties(PropertiesOwner);
                // The store's parent property is IDProject, like the add-in and the booking
                // module.
                RegisterParentProperty(Properties.IDProject);
            }

			/// <summary>
			/// Typed access to the store's four properties.
			/// </summary>
			public ObjectDescriptorClasses.ApplicationBookingStore.ApplicationBookingStoreProperties Properties { get; private set; }
			public ObjectDescriptorClasses.ApplicationBookingStore.ApplicationBookingStoreDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ApplicationBookingStore BaseDescriptor { get { return ObjectDescriptors.ApplicationBookingStore; } }

            #region =============== ApplicationBookingStore.Properties (ApplicationBookingStoreProperties) ===============

            public sealed partial class ApplicationBookingStoreProperties : ObjectProperties
    		{
                /// <summary>
                /// Four slots, each assigned once below.
                /// </summary>
                public readonly PropertyDescriptor	Name;
                public readonly PropertyDescriptor	Description;
                public readonly PropertyDescriptor	IDProject;
                public readonly PropertyDescriptor	IDProjectSharedString;

				/// <summary>
				/// Registers four store properties numbered 1 to 4.
				/// </summary>
				internal ApplicationBookingStoreProperties(PropertyOwnerDescriptor owner)
					: base(owner)
				{
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
					IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 3, 3, false, 0, true, owner));
					// IDProjectSharedString takes true as the fourth argument, while IDProject
					// takes false.
					IDProjectSharedString = RegisterProperty(new PropertyDescriptor("IDProjectSharedString", 4, 4, true, 0, true, owner));
				}
			}

            #endregion

			#region =============== ApplicationBookingStore.Dependencies (ApplicationBookingStoreDependencies) ===============

            public sealed partial class ApplicationBookingStoreDependencies : ObjectDependencies
    		{
                public readonly ObjectDependencyDescriptor	ApplicationBookingStoreUserSetting;
                public readonly ObjectDependencyDescriptor	ApplicationReport;
                public readonly ObjectDependencyDescriptor	ApplicationParticipation;
                public readonly ObjectDependencyDescriptor	ApplicationActivityLog;
                public readonly ObjectDependencyDescriptor	ProjectConsolidation;
                public readonly ObjectDependencyDescriptor	ApplicationBookingStoreAlias;
                public readonly ObjectDependencyDescriptor	ApplicationBookingLock;
                public readonly ObjectDependencyDescriptor	ApplicationBookingData;
                public readonly ObjectDependencyDescriptor	ApplicationBookingStoreRole;
                public readonly ObjectDependencyDescriptor	ApplicationBookingStorePreferredRole;
                public readonly ObjectDependencyDescriptor	ApplicationBookingStoreUserPermission;
                public readonly ObjectDependencyDescriptor	ApplicationAttachment;
			}

            #endregion

            #region =============== Method Overrides (GetBaseDescriptor, GetProperties, GetDependencies, InitializeDependencies) ===============

            /// <summary>
            /// Creates the store's dependency set through its parameterless constructor, replacing
            /// any earlier instance.
            /// </summary>
            internal override void InitializeDependencies()
            {
                 Dependencies = new ObjectDescriptorClasses.ApplicationBookingStore.ApplicationBookingStoreDependencies();
            }

            /// <summary>
            /// Exposes the shared ObjectDescriptors.ApplicationBookingStore.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                 return BaseDescriptor;
            }

            /// <summary>
            /// Returns the constructor-built properties set.
            /// </summary>
            protected override ObjectProperties GetProperties()
            {
                 return Properties;
            }

            /// <summary>
            /// Null until InitializeDependencies has run.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                 return Dependencies;
            }

            #endregion
		}
    }
}
