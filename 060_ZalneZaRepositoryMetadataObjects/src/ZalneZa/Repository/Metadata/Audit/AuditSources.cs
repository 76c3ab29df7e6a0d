/*
 * Defines five audit payloads, each passing a fixed audit id from 1 to 5 to AuditData and exposing
 * the same eight named fields. Every field reads and writes one custom column slot. Year, period
 * and scenario use the three 72-character columns, and group, reference and module use the three
 * 200-character ones. Result uses the first 500-character column and extra data the first
 * unlimited text column. Set stores values exactly as given; the column limits only apply where
 * EnsureLength is called.
 */
namespace ZalneZa.Repository.Metadata.Audit
{
	/// <summary>
	/// Audit which appears when new booking is created.
	/// </summary>
	public sealed class CreatedBookingAuditData : AuditData
	{
		/// <summary>
		/// Audit id 1. AuditData rejects ids of zero or below, and each class here uses a distinct
		/// id.
		/// </summary>
		public CreatedBookingAuditData()
			: base(1)
		{
		}

		/// <summary>
		/// Stored in Cust1S72, whose MaximumLength is 72, so a longer value passed through
		/// EnsureLength for that column keeps only its first 72 characters.
		/// </summary>
		public string YearInfo
		{
			get { return Get(AuditCustomColumn.Cust1S72); }
			set { Set(AuditCustomColumn.Cust1S72, value); }
		}

		public string Period
		{
			get { return Get(AuditCustomColumn.Cust2S72); }
			set { Set(AuditCustomColumn.Cust2S72, value); }
		}

		public string Scenario
		{
			get { return Get(AuditCustomColumn.Cust3S72); }
			set { Set(AuditCustomColumn.Cust3S72, value); }
		}

		/// <summary>
		/// GroupInfo, Reference and Module fill the 200-character columns 1, 2 and 3 in that order.
		/// </summary>
		public string GroupInfo
		{
			get { return Get(AuditCustomColumn.Cust1S200); }
			set { Set(AuditCustomColumn.Cust1S200, value); }
		}

		public string Reference
		{
			get { return Get(AuditCustomColumn.Cust2S200); }
			set { Set(AuditCustomColumn.Cust2S200, value); }
		}

		public string Module
		{
			get { return Get(AuditCustomColumn.Cust3S200); }
			set { Set(AuditCustomColumn.Cust3S200, value); }
		}

		/// <summary>
		/// Result takes Cust1S500, the only 500-character column used here. Cust2S500, Cust3S500
		/// and the 2000-character columns stay null in these payloads.
		/// </summary>
		public string Result
		{
			get { return Get(AuditCustomColumn.Cust1S500); }
			set { Set(AuditCustomColumn.Cust1S500, value); }
		}

		/// <summary>
		/// ExtraData uses CustText1, which MaximumLength reports as Int32.MaxValue, so EnsureLength
		/// leaves it whole.
		/// </summary>
		public string ExtraData
		{
			get { return Get(AuditCustomColumn.CustText1); }
			set { Set(AuditCustomColumn.CustText1, value); }
		}
	}

	/// <summary>
	/// Audit which appears when booking is cancelled.
	/// </summary>
	public sealed class CancelledBookingAuditData : AuditData
	{
		/// <summary>
		/// Audit id 2, with the same column layout as the created-booking payload, so a value set
		/// through Period here lands in the same Cust2S72 slot.
		/// </summary>
		public CancelledBookingAuditData()
			: base(2)
		{
		}

		public string YearInfo
		{
			get { return Get(AuditCustomColumn.Cust1S72); }
			set { Set(AuditCustomColumn.Cust1S72, value); }
		}

		public string Period
		{
			get { return Get(AuditCustomColumn.Cust2S72); }
			set { Set(AuditCustomColumn.Cust2S72, value); }
		}

		public string Scenario
		{
			get { return Get(AuditCustomColumn.Cust3S72); }
			set { Set(AuditCustomColumn.Cust3S72, value); }
		}

		public string GroupInfo
		{
			get { return Get(AuditCustomColumn.Cust1S200); }
			set { Set(AuditCustomColumn.Cust1S200, value); }
		}

		public string Reference
		{
			get { return Get(AuditCustomColumn.Cust2S200); }
			set { Set(AuditCustomColumn.Cust2S200, value); }
		}

		public string Module
		{
			get { return Get(AuditCustomColumn.Cust3S200); }
			set { Set(AuditCustomColumn.Cust3S200, value); }
		}

		public string Result
		{
			get { return Get(AuditCustomColumn.Cust1S500); }
			set { Set(AuditCustomColumn.Cust1S500, value); }
		}

		public string ExtraData
		{
			get { return Get(AuditCustomColumn.CustText1); }
			set { Set(AuditCustomColumn.CustText1, value); }
		}
	}

	/// <summary>
	/// Audit which appears when consolidation is started.
	/// </summary>
	public sealed class StartedConsolidationAuditData : AuditData
	{
		/// <summary>
		/// Audit id 3; the eight fields map to the same columns as in the booking payloads.
		/// </summary>
		public StartedConsolidationAuditData()
			: base(3)
		{
		}

		public string YearInfo
		{
			get { return Get(AuditCustomColumn.Cust1S72); }
			set { Set(AuditCustomColumn.Cust1S72, value); }
		}

		public string Period
		{
			get { return Get(AuditCustomColumn.Cust2S72); }
			set { Set(AuditCustomColumn.Cust2S72, value); }
		}

		public string Scenario
		{
			get { return Get(AuditCustomColumn.Cust3S72); }
			set { Set(AuditCustomColumn.Cust3S72, value); }
		}

		public string GroupInfo
		{
			get { return Get(AuditCustomColumn.Cust1S200); }
			set { Set(AuditCustomColumn.Cust1S200, value); }
		}

		public string Reference
		{
			get { return Get(AuditCustomColumn.Cust2S200); }
			set { Set(AuditCustomColumn.Cust2S200, value); }
		}

		public string Module
		{
			get { return Get(AuditCustomColumn.Cust3S200); }
			set { Set(AuditCustomColumn.Cust3S200, value); }
		}

		public string Result
		{
			get { return Get(AuditCustomColumn.Cust1S500); }
			set { Set(AuditCustomColumn.Cust1S500, value); }
		}

		public string ExtraData
		{
			get { return Get(AuditCustomColumn.CustText1); }
			set { Set(AuditCustomColumn.CustText1, value); }
		}
	}

	/// <summary>
	/// Audit which appears when consolidation has been completed.
	/// </summary>
	public sealed class CompletedConsolidationAuditData : AuditData
	{
		/// <summary>
		/// Audit id 4, keeping the shared layout, so BuildData returns the fields in the same
		/// column order whatever the concrete type.
		/// </summary>
		public CompletedConsolidationAuditData()
			: base(4)
		{
		}

		public string YearInfo
		{
			get { return Get(AuditCustomColumn.Cust1S72); }
			set { Set(AuditCustomColumn.Cust1S72, value); }
		}

		public string Period
		{
			get { return Get(AuditCustomColumn.Cust2S72); }
			set { Set(AuditCustomColumn.Cust2S72, value); }
		}

		public string Scenario
		{
			get { return Get(AuditCustomColumn.Cust3S72); }
			set { Set(AuditCustomColumn.Cust3S72, value); }
		}

		public string GroupInfo
		{
			get { return Get(AuditCustomColumn.Cust1S200); }
			set { Set(AuditCustomColumn.Cust1S200, value); }
		}

		public string Reference
		{
			get { return Get(AuditCustomColumn.Cust2S200); }
			set { Set(AuditCustomColumn.Cust2S200, value); }
		}

		public string Module
		{
			get { return Get(AuditCustomColumn.Cust3S200); }
			set { Set(AuditCustomColumn.Cust3S200, value); }
		}

		public string Result
		{
			get { return Get(AuditCustomColumn.Cust1S500); }
			set { Set(AuditCustomColumn.Cust1S500, value); }
		}

		public string ExtraData
		{
			get { return Get(AuditCustomColumn.CustText1); }
			set { Set(AuditCustomColumn.CustText1, value); }
		}
	}

	/// <summary>
	/// Audit which appears when company deletion is done.
	/// </summary>
	public sealed class DeleteCompanyDataAuditData : AuditData
	{
		/// <summary>
		/// Audit id 5. The base constructor fills every slot with null, so any field not assigned
		/// reads back as null.
		/// </summary>
		public DeleteCompanyDataAuditData()
			: base(5)
		{
		}

		public string YearInfo
		{
			get { return Get(AuditCustomColumn.Cust1S72); }
			set { Set(AuditCustomColumn.Cust1S72, value); }
		}

		public string Period
		{
			get { return Get(AuditCustomColumn.Cust2S72); }
			set { Set(AuditCustomColumn.Cust2S72, value); }
		}

		public string Scenario
		{
			get { return Get(AuditCustomColumn.Cust3S72); }
			set { Set(AuditCustomColumn.Cust3S72, value); }
		}

		public string GroupInfo
		{
			get { return Get(AuditCustomColumn.Cust1S200); }
			set { Set(AuditCustomColumn.Cust1S200, value); }
		}

		public string Reference
		{
			get { return Get(AuditCustomColumn.Cust2S200); }
			set { Set(AuditCustomColumn.Cust2S200, value); }
		}

		public string Module
		{
			get { return Get(AuditCustomColumn.Cust3S200); }
			set { Set(AuditCustomColumn.Cust3S200, value); }
		}

		public string Result
		{
			get { return Get(AuditCustomColumn.Cust1S500); }
			set { Set(AuditCustomColumn.Cust1S500, value); }
		}

		/// <summary>
		/// Clear on the base class nulls this field and every other one, leaving AuditId unchanged.
		/// </summary>
		public string ExtraData
		{
			get { return Get(AuditCustomColumn.CustText1); }
			set { Set(AuditCustomColumn.CustText1, value); }
		}
	}
}
