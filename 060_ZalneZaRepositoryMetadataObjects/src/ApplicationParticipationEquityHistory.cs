/*
 * Gives read-only access to a recorded state of an equity row. Each getter calls OnAccess and then
 * reads RawData with the live ApplicationParticipationEquity descriptor, so its fields line up
 * with the editable object. No property has a setter; entries come from the factory that
 * ApplicationParticipationEquityHistories.CreateHistory calls.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    #region Object data: ApplicationParticipationEquity

    public class ApplicationParticipationEquityHistory : HistoryBase
    {
        /// <summary>
        /// The parent given here comes from the history collection's Parent and is passed unchanged
        /// to HistoryBase.
        /// </summary>
        internal ApplicationParticipationEquityHistory(DataObjectBase parent)
            : base(parent) {}

		/// <summary>
		/// The recorded parent change id; unlike the live IDPartChange setter, reading it here does
		/// not re-apply any parent link.
		/// </summary>
		public ZalneZa.Common.ObjectId IDPartChange
		{
			get
			{
				// OnAccess comes before each read, as in every getter of this class; keep that
				// order when adding fields.
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.IDPartChange);
			}
		}

		public System.Int32 EquityNumber
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Int32>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.EquityNumber);
			}
		}

		public System.Double Value
		{
			get
			{
				OnAccess();
				// Read as a Double to match the live Value property, which starts new objects at
				// 0d.
				return RawData.GetValue<System.Double>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Value);
			}
		}

		public System.String Detail
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Detail);
			}
		}

		public System.String Segment1
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Segment1);
			}
		}

		public System.String PartnerSegment1
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.PartnerSegment1);
			}
		}

		public System.String Segment2
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Segment2);
			}
		}

		public System.String PartnerSegment2
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.PartnerSegment2);
			}
		}

		public System.String Segment3
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Segment3);
			}
		}

		public System.String PartnerSegment3
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.PartnerSegment3);
			}
		}

		/// <summary>
		/// Read back exactly as stored; the live object starts Account as an empty string, so a
		/// caller cannot tell from this getter alone whether it was ever set.
		/// </summary>
		public System.String Account
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Account);
			}
		}

		public System.String AmortLevel
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.AmortLevel);
			}
		}
    }

	#endregion
}
