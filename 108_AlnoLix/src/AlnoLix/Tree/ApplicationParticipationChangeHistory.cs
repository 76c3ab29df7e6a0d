// auto generated file cd57abb9-3c9b-433e-bf97-eeb100428929
namespace AlnoLix.Tree
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using ZalneZa.Common.Application;
	using ZalneZa.Common.Database;
	using AlnoLix.Tools;
	using AlnoLix.ServerAPI.Database;
	using ZalneZa.Common;
	
	/// <summary>
	/// Application Participation Change
	/// </summary>
	public class ApplicationParticipationChangeHistory : HistoryBase
	{
		/// <summary>
		/// Backing fields filled by RefreshMember from one DataRow. The class has no setters, so
		/// after loading these values change only when RefreshMember runs again.
		/// </summary>
		private Guid m_ID;
		private Guid m_IDParticipation;
		private int m_ChangeNumber;
		private string m_Holding;
		/// <summary>
		/// Read with a direct cast, so the Purchased column must hold a DateTime value. No
		/// time-zone conversion is applied here.
		/// </summary>
		private DateTime m_Purchased;
		private double m_ParticipationValue;
		private double m_Control;
		private double m_InvestmentBookValue;
		private int m_Year;
		private string m_Period;
		private string m_Scenario;
		private string m_ChangeComment;
		private bool m_InitialConsolidate;
		private int m_ChangeType;
		private bool m_Depreciate;
		private double m_Goodwill;
		private int m_AmortizationType;
		/// <summary>
		/// The year wrapper is created once with IntValue.DefaultValue. RefreshMember then writes
		/// into it through Value or SetNull, so a DBNull column clears a year left from an earlier
		/// refresh instead of keeping it.
		/// </summary>
		private IntValue m_AmortizationStartYear = new IntValue(IntValue.DefaultValue, false);
		private string m_AmortizationStartPeriod;
		private IntValue m_AmortizationEndYear = new IntValue(IntValue.DefaultValue, false);
		private string m_AmortizationEndPeriod;
		private string m_DetailAccount;
		private string m_DetailContraAccount;
		private string m_Segment1;
		private string m_PartnerSegment1;
		private string m_Segment2;
		private string m_PartnerSegment2;
		private string m_Segment3;
		private string m_PartnerSegment3;
		private string m_AmortizationLevel;
		private double m_InvestmentBookValueTranslated;

		/// <summary>
		/// Only hands the parent to HistoryBase. No field holds row data until RefreshMember runs.
		/// </summary>
		internal ApplicationParticipationChangeHistory(DataObjectBase Parent)
		: base(Parent)
		{
		}

		/// <summary>
		/// Properties
		/// </summary>
		public AlnoLix.Tree.PropertiesHistory Properties
		{
			get
			{
				// Builds a new PropertiesHistory on every read, bound to Root() and initialised
				// with Parent() and this record's StampVersion. Nothing is cached here, so two
				// reads return two separate objects.
				AlnoLix.Tree.PropertiesHistory v = new AlnoLix.Tree.PropertiesHistory(Root());
				v.Init(Parent(), StampVersion);
				return v;
			}
		}

		/// <summary>
		/// Copies one history row into the fields, column by column. Columns read with a direct
		/// cast (Holding, Purchased, Period, Scenario) or through Convert (the numeric ones) must
		/// not be DBNull, because DBNull there throws InvalidCastException. Only the columns
		/// wrapped in a DBNull check may be empty.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			this.m_IDParticipation = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDParticipation"]);
			// Convert.ToInt32 accepts any numeric column type and rounds halves to even, so a
			// stored 7.5 becomes 8 and 6.5 becomes 6. A value outside the int range throws
			// OverflowException.
			this.m_ChangeNumber = Convert.ToInt32(dr["ChangeNumber"]);
			this.m_Holding = (string)dr["Holding"];
			this.m_Purchased = (DateTime)dr["Purchased"];
			this.m_ParticipationValue = Convert.ToDouble(dr["ParticipationValue"]);
			this.m_Control = Convert.ToDouble(dr["Control"]);
			this.m_InvestmentBookValue = Convert.ToDouble(dr["InvestmentBookValue"]);
			this.m_Year = Convert.ToInt32(dr["Year"]);
			this.m_Period = (string)dr["Period"];
			this.m_Scenario = (string)dr["Scenario"];
			// An empty comment column maps to null rather than to an empty string, so readers of
			// ChangeComment must allow null.
			if (!(dr["ChangeComment"] is System.DBNull))
			{
				this.m_ChangeComment = (string)dr["ChangeComment"];
			}
			else
			{
				this.m_ChangeComment = null;
			}
			this.m_InitialConsolidate = AlnoLix.Tools.DWConvertion.ToBoolean(dr["InitialConsolidate"]);
			this.m_ChangeType = Convert.ToInt32(dr["ChangeType"]);
			this.m_Depreciate = AlnoLix.Tools.DWConvertion.ToBoolean(dr["Depreciate"]);
			this.m_Goodwill = Convert.ToDouble(dr["Goodwill"]);
			this.m_AmortizationType = Convert.ToInt32(dr["AmortizationType"]);
			// A DBNull start year puts the wrapper into its null state through SetNull, so readers
			// must check the wrapper's null state before using its value.
			if (!(dr["AmortizationStartYear"] is System.DBNull))
			{
				this.m_AmortizationStartYear.Value = Convert.ToInt32(dr["AmortizationStartYear"]);
			}
			else
			{
                this.m_AmortizationStartYear.SetNull();
			}
			if (!(dr["AmortizationStartPeriod"] is System.DBNull))
			{
				this.m_AmortizationStartPeriod = (string)dr["AmortizationStartPeriod"];
			}
			else
			{
				this.m_AmortizationStartPeriod = null;
			}
			// The end year is handled the same way. A stored 2030 sets Value to 2030, and a DBNull
			// calls SetNull.
			if (!(dr["AmortizationEndYear"] is System.DBNull))
			{
				this.m_AmortizationEndYear.Value = Convert.ToInt32(dr["AmortizationEndYear"]);
			}
			else
			{
                this.m_AmortizationEndYear.SetNull();
			}
			if (!(dr["AmortizationEndPeriod"] is System.DBNull))
			{
				this.m_AmortizationEndPeriod = (string)dr["AmortizationEndPeriod"];
			}
			else
			{
				this.m_AmortizationEndPeriod = null;
			}
			// From here on, the account, segment and partner segment columns all follow one rule:
			// DBNull becomes null, and any other value must be a string or the cast throws.
			if (!(dr["DetailAccount"] is System.DBNull))
			{
				this.m_DetailAccount = (string)dr["DetailAccount"];
			}
			else
			{
				this.m_DetailAccount = null;
			}
			if (!(dr["DetailContraAccount"] is System.DBNull))
			{
				this.m_DetailContraAccount = (string)dr["DetailContraAccount"];
			}
			else
			{
				this.m_DetailContraAccount = null;
			}
			if (!(dr["Segment1"] is System.DBNull))
			{
				this.m_Segment1 = (string)dr["Segment1"];
			}
			else
			{
				this.m_Segment1 = null;
			}
			if (!(dr["PartnerSegment1"] is System.DBNull))
			{
				this.m_PartnerSegment1 = (string)dr["PartnerSegment1"];
			}
			else
			{
				this.m_PartnerSegment1 = null;
			}
			if (!(dr["Segment2"] is System.DBNull))
			{
				this.m_Segment2 = (string)dr["Segment2"];
			}
			else
			{
				this.m_Segment2 = null;
			}
			if (!(dr["PartnerSegment2"] is System.DBNull))
			{
				this.m_PartnerSegment2 = (string)dr["PartnerSegment2"];
			}
			else
			{
				this.m_PartnerSegment2 = null;
			}
			if (!(dr["Segment3"] is System.DBNull))
			{
				this.m_Segment3 = (string)dr["Segment3"];
			}
			else
			{
				this.m_Segment3 = null;
			}
			if (!(dr["PartnerSegment3"] is System.DBNull))
			{
				this.m_PartnerSegment3 = (string)dr["PartnerSegment3"];
			}
			else
			{
				this.m_PartnerSegment3 = null;
			}
			if (!(dr["AmortizationLevel"] is System.DBNull))
			{
				this.m_AmortizationLevel = (string)dr["AmortizationLevel"];
			}
			else
			{
				this.m_AmortizationLevel = null;
			}
			// Read without a DBNull check, like the other numeric columns, so this column must
			// always hold a value.
			this.m_InvestmentBookValueTranslated = Convert.ToDouble(dr["InvestmentBookValueTranslated"]);
		}

		/// <summary>
		/// ID
		/// </summary>
		public Guid ID
		{
			get
			{
				// Every getter in this class follows this pattern. While Loaded is false it calls
				// GetMembers before returning the backing field, so the first property read can
				// trigger loading; otherwise it returns the field as it is.
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_ID;
			}
		}
		/// <summary>
		/// Participation ID
		/// </summary>
		public Guid IDParticipation
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_IDParticipation;
			}
		}
		/// <summary>
		/// Change#
		/// </summary>
		public int ChangeNumber
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_ChangeNumber;
			}
		}
		/// <summary>
		/// Holding
		/// </summary>
		public string Holding
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_Holding;
			}
		}
		/// <summary>
		/// Purchased
		/// </summary>
		public DateTime Purchased
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_Purchased;
			}
		}
		/// <summary>
		/// Participation %
		/// </summary>
		public double ParticipationValue
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_ParticipationValue;
			}
		}
		/// <summary>
		/// Control %
		/// </summary>
		public double Control
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_Control;
			}
		}
		/// <summary>
		/// Investment Book Value
		/// </summary>
		public double InvestmentBookValue
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_InvestmentBookValue;
			}
		}
		/// <summary>
		/// Year
		/// </summary>
		public int Year
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_Year;
			}
		}
		/// <summary>
		/// Period
		/// </summary>
		public string Period
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_Period;
			}
		}
		/// <summary>
		/// Scenario
		/// </summary>
		public string Scenario
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_Scenario;
			}
		}
		/// <summary>
		/// Comment
		/// </summary>
		public string ChangeComment
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				// Returns null when the row had no comment.
				return m_ChangeComment;
			}
		}
		/// <summary>
		/// Initial Consolidate
		/// </summary>
		public bool InitialConsolidate
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_InitialConsolidate;
			}
		}
		/// <summary>
		/// Change Type
		/// </summary>
		public int ChangeType
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_ChangeType;
			}
		}
		/// <summary>
		/// Depreciate
		/// </summary>
		public bool Depreciate
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_Depreciate;
			}
		}
		/// <summary>
		/// Goodwill
		/// </summary>
		public double Goodwill
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_Goodwill;
			}
		}
		/// <summary>
		/// Amortization Type
		/// </summary>
		public int AmortizationType
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_AmortizationType;
			}
		}
		/// <summary>
		/// Amortization Start Year
		/// </summary>
		public IntValue AmortizationStartYear
		{
			// Returns the wrapper, not an int. A DBNull start year shows up as the wrapper's null
			// state, so check that before reading Value.
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_AmortizationStartYear;
			}
		}
		/// <summary>
		/// Amortization Start Period
		/// </summary>
		public string AmortizationStartPeriod
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_AmortizationStartPeriod;
			}
		}
		/// <summary>
		/// Amortization End Year
		/// </summary>
		public IntValue AmortizationEndYear
		{
			// Same as the start year: a missing end year appears as the wrapper's null state, not
			// as a number.
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_AmortizationEndYear;
			}
		}
		/// <summary>
		/// Amortization End Period
		/// </summary>
		public string AmortizationEndPeriod
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_AmortizationEndPeriod;
			}
		}
		/// <summary>
		/// Detail Account
		/// </summary>
		public string DetailAccount
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_DetailAccount;
			}
		}
		/// <summary>
		/// Detail Contra Account
		/// </summary>
		public string DetailContraAccount
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_DetailContraAccount;
			}
		}
		/// <summary>
		/// Segment 1
		/// </summary>
		public string Segment1
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_Segment1;
			}
		}
		/// <summary>
		/// Partner Segment1
		/// </summary>
		public string PartnerSegment1
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_PartnerSegment1;
			}
		}
		/// <summary>
		/// Segment 2
		/// </summary>
		public string Segment2
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_Segment2;
			}
		}
		/// <summary>
		/// Partner Segment2
		/// </summary>
		public string PartnerSegment2
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_PartnerSegment2;
			}
		}
		/// <summary>
		/// Segment 3
		/// </summary>
		public string Segment3
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_Segment3;
			}
		}
		/// <summary>
		/// Partner Segment3
		/// </summary>
		public string PartnerSegment3
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_PartnerSegment3;
			}
		}
		/// <summary>
		/// Amortization Level
		/// </summary>
		public string AmortizationLevel
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_AmortizationLevel;
			}
		}
		/// <summary>
		/// Investment Book Value Translated
		/// </summary>
		public double InvestmentBookValueTranslated
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				// Like every getter here it has no setter, so the value only ever comes from the
				// row copied by RefreshMember.
				return m_InvestmentBookValueTranslated;
			}
		}
	}
}
