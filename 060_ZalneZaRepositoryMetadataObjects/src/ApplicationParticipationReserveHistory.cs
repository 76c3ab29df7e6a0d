namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Metadata;
	using PostSharp.Aspects;

	/// <summary>
	/// A history record of an instance of the <see cref="ApplicationParticipationReserve"/> object. </summary>
    [BIOnAccessContext]
	public partial class ApplicationParticipationReserveHistory : HistoryBase
	{
		#region Constructors

		/// <summary>
		/// Read-only snapshot of a reserve. Every getter calls OnAccess before reading the raw
		/// data.
		/// </summary>
		internal ApplicationParticipationReserveHistory(DataObjectBase parent)
			: base(parent)
		{
		}

        #endregion

        #region Properties
		
		#region IDPartChange
		/// <summary>
		/// The unique identifier of a part change object associated with the reserve. </summary>
		public ObjectId IDPartChange 
		{ 
			get 
			{
				// OnAccess must run before RawData is read, so the record is prepared first.
				OnAccess();
				// Values are read through the reserve's own property descriptors, so the history
				// keeps the same layout as the reserve.
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationParticipationReserve.Properties.IDPartChange);
			} 
		}
		#endregion
		
		#region ReserveNumber
		/// <summary>
		/// A number that refers to a reserve in entity tables. </summary>
		public int ReserveNumber 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<int>(ObjectDescriptors.ApplicationParticipationReserve.Properties.ReserveNumber);
			} 
		}
		#endregion
		
		#region Account
		/// <summary>
		/// The reserve account that the amount is debited to. </summary>
		public string Account 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ApplicationParticipationReserve.Properties.Account);
			} 
		}
		#endregion
		
		#region ContraAccount
		/// <summary>
		/// The contra account that the amount is credited to. </summary>
		public string ContraAccount 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ApplicationParticipationReserve.Properties.ContraAccount);
			} 
		}
		#endregion
		
		#region Value
		/// <summary>
		/// A reserve accumulated value. </summary>
		public double Value 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<double>(ObjectDescriptors.ApplicationParticipationReserve.Properties.Value);
			} 
		}
		#endregion
		
		#region Amortization
		/// <summary>
		/// An amount from the general ledger which is used to reverse the buildup of a reserve. </summary>
		public double Amortization 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<double>(ObjectDescriptors.ApplicationParticipationReserve.Properties.Amortization);
			} 
		}
		#endregion
		
		#region AmortizationType
		/// <summary>
		/// Identifies whether the reserve is amortized on an amortization segment or a pro rata basis. </summary>
		public int AmortizationType 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<int>(ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortizationType);
			} 
		}
		#endregion
		
		#region AmortizationStartYear
		/// <summary>
		/// The start year for the reserve amortization on an amortization segment or a pro rata basis. </summary>
		public int? AmortizationStartYear 
		{ 
			get 
			{
				OnAccess();
				// Can be null, because the reserve gives this property no default.
				return this.RawData.GetValue<int?>(ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortizationStartYear);
			} 
		}
		#endregion
		
		#region AmortizationStartPeriod
		/// <summary>
		/// The amortization start period for amortization on an amortization segment or a pro rata basis. </summary>
		public string AmortizationStartPeriod 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortizationStartPeriod);
			} 
		}
		#endregion
		
		#region AmortizationEndYear
		/// <summary>
		/// The end year for amortization on an amortization segment or a pro rata basis. </summary>
		public int? AmortizationEndYear 
		{ 
			get 
			{
				OnAccess();
				// Can be null, because the reserve gives this property no default.
				return this.RawData.GetValue<int?>(ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortizationEndYear);
			} 
		}
		#endregion
		
		#region AmortizationEndPeriod
		/// <summary>
		/// The amortization end period for amortization on an amortization segment or a pro rata basis. </summary>
		public string AmortizationEndPeriod 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortizationEndPeriod);
			} 
		}
		#endregion
		
		#region Closed
		/// <summary>
		/// The setting that specifies whether the reserve is turned off, not in use. </summary>
		public bool Closed 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<bool>(ObjectDescriptors.ApplicationParticipationReserve.Properties.Closed);
			} 
		}
		#endregion
		
		#region DetailAccount
		/// <summary>
		/// The account for the needed / loss entity. </summary>
		public string DetailAccount 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ApplicationParticipationReserve.Properties.DetailAccount);
			} 
		}
		#endregion
		
		#region DetailContraAccount
		/// <summary>
		/// The contra account for the needed / loss entity. </summary>
		public string DetailContraAccount 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ApplicationParticipationReserve.Properties.DetailContraAccount);
			} 
		}
		#endregion
		
		#region Segment1
		/// <summary>
		/// Entity's sb2 key for the shareholder/member for amortization. </summary>
		public string Segment1 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ApplicationParticipationReserve.Properties.Segment1);
			} 
		}
		#endregion
		
		#region PartnerSegment1
		/// <summary>
		/// Entity's sb2 partner key for the shareholder/member for amortization. </summary>
		public string PartnerSegment1 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ApplicationParticipationReserve.Properties.PartnerSegment1);
			} 
		}
		#endregion
		
		#region Segment2
		/// <summary>
		/// Entity's sb2 key for the shareholder/member for amortization. </summary>
		public string Segment2 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ApplicationParticipationReserve.Properties.Segment2);
			} 
		}
		#endregion
		
		#region PartnerSegment2
		/// <summary>
		/// Entity's sb2 partner key for the shareholder for amortization. </summary>
		public string PartnerSegment2 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ApplicationParticipationReserve.Properties.PartnerSegment2);
			} 
		}
		#endregion
		
		#region Segment3
		/// <summary>
		/// Entity's sb3 key for the shareholder for amortization. </summary>
		public string Segment3 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ApplicationParticipationReserve.Properties.Segment3);
			} 
		}
		#endregion
		
		#region PartnerSegment3
		/// <summary>
		/// Entity's sb3 partner key for the shareholder for amortization. </summary>
		public string PartnerSegment3 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ApplicationParticipationReserve.Properties.PartnerSegment3);
			} 
		}
		#endregion
		
		#region AmortLevel
		/// <summary>
		/// Entity's sb1 level for the sb1 key, which is used for amortization. </summary>
		public string AmortLevel 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortLevel);
			} 
		}
		#endregion
		
		#region ReserveAccount
		/// <summary>
		/// The reserve account by which value/amortization was set up. </summary>
		public string ReserveAccount 
		{ 
			get 
			{
				OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.ApplicationParticipationReserve.Properties.ReserveAccount);
			} 
		}
		#endregion
		
		#endregion
    }
}
