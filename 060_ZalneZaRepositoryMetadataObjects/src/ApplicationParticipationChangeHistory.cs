/*
 * Exposes a read-only, typed view of one recorded state of a participation change. Every property
 * calls OnAccess and then reads its value from RawData, keyed by the matching property descriptor
 * of ApplicationParticipationChange, so this history shares its column layout with the live change
 * object. No property has a setter, so values can only come from however the base class fills
 * RawData. The internal constructor hands the owning data object to HistoryBase, so records are
 * built inside this assembly rather than by callers. All getters follow the same two steps, so a
 * new column means one more descriptor-keyed property in that shape.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    #region Object data: ApplicationParticipationChange

    public class ApplicationParticipationChangeHistory : HistoryBase
    {
        /// <summary>
        /// Only code in this assembly can create a record; the parent given here is passed
        /// unchanged to HistoryBase.
        /// </summary>
        internal ApplicationParticipationChangeHistory(DataObjectBase parent)
            : base(parent) {}

		public System.Int32 ChangeNumber
		{
			get
			{
				// OnAccess runs before the read in every getter of this class, so whatever it
				// prepares in the base class is in place before RawData is touched; keep that
				// order in any new property.
				OnAccess();
				// The key is the live object's descriptor, not a history-specific one, so renaming
				// or removing a property on ApplicationParticipationChange also changes what this
				// getter can compile against.
				return RawData.GetValue<System.Int32>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.ChangeNumber);
			}
		}

		public System.String Holding
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.Holding);
			}
		}

		public System.DateTime Purchased
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.DateTime>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.Purchased);
			}
		}

		public System.Double Control
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Double>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.Control);
			}
		}

		public System.Double InvestmentBookValue
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Double>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.InvestmentBookValue);
			}
		}

		/// <summary>
		/// Year is a plain Int32 paired with the string Period; the amortization start and end
		/// further down use the same year-plus-period split, but with nullable years.
		/// </summary>
		public System.Int32 Year
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Int32>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.Year);
			}
		}

		public System.String Period
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.Period);
			}
		}

		public System.String Scenario
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.Scenario);
			}
		}

		public System.Boolean InitialConsolidate
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Boolean>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.InitialConsolidate);
			}
		}

		/// <summary>
		/// Returned as a raw Int32 with no mapping to named values in this class, as is
		/// AmortizationType below.
		/// </summary>
		public System.Int32 ChangeType
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Int32>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.ChangeType);
			}
		}

		public System.Boolean Depreciate
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Boolean>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.Depreciate);
			}
		}

		public System.Double Goodwill
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Double>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.Goodwill);
			}
		}

		public System.Int32 AmortizationType
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Int32>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.AmortizationType);
			}
		}

		/// <summary>
		/// Declared Nullable&lt;Int32&gt;, so unlike Year a caller can receive null here and must
		/// check HasValue before using the number.
		/// </summary>
		public System.Nullable<System.Int32> AmortizationStartYear
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Nullable<System.Int32>>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.AmortizationStartYear);
			}
		}

		public System.String AmortizationStartPeriod
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.AmortizationStartPeriod);
			}
		}

		/// <summary>
		/// Nullable like the start year, so a record may have an end year without a start year or
		/// the reverse; check each one separately.
		/// </summary>
		public System.Nullable<System.Int32> AmortizationEndYear
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Nullable<System.Int32>>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.AmortizationEndYear);
			}
		}

		public System.String AmortizationEndPeriod
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.AmortizationEndPeriod);
			}
		}

		/// <summary>
		/// Account and contra account are read as two independent strings, each with its own
		/// descriptor key.
		/// </summary>
		public System.String DetailAccount
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.DetailAccount);
			}
		}

		public System.String DetailContraAccount
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.DetailContraAccount);
			}
		}

		/// <summary>
		/// Segments come in pairs with the PartnerSegment fields, numbered 1 to 3, and all are read
		/// as strings.
		/// </summary>
		public System.String Segment1
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.Segment1);
			}
		}

		public System.String PartnerSegment1
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.PartnerSegment1);
			}
		}

		public System.String Segment2
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.Segment2);
			}
		}

		public System.String PartnerSegment2
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.PartnerSegment2);
			}
		}

		/// <summary>
		/// The id of the participation this change belongs to; ApplicationParticipationChanges.Add
		/// sets the live object's IDParticipation to the collection's parent id, and this getter
		/// returns the recorded value of that link.
		/// </summary>
		public ZalneZa.Common.ObjectId IDParticipation
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.IDParticipation);
			}
		}

		public System.String Segment3
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.Segment3);
			}
		}

		public System.String PartnerSegment3
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.PartnerSegment3);
			}
		}

		public System.String AmortizationLevel
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.AmortizationLevel);
			}
		}

		public System.String ChangeComment
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.ChangeComment);
			}
		}

		public System.Double ParticipationValue
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Double>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.ParticipationValue);
			}
		}

		/// <summary>
		/// Read with its own descriptor, separate from InvestmentBookValue, so the two doubles are
		/// stored independently and neither is computed from the other here.
		/// </summary>
		public System.Double InvestmentBookValueTranslated
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Double>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.Properties.InvestmentBookValueTranslated);
			}
		}
    }

	#endregion
}
