/*
 * Exposes one history snapshot of a participation change as read-only typed values, one field for
 * each column of a data row. RefreshMember copies the row into the private fields and turns
 * database nulls into C# null or a null IntValue. Each public getter calls the inherited
 * GetMembers whenever Loaded is false, then returns the cached field, so the first read of any
 * property can trigger loading. Properties builds a separate PropertiesHistory tied to the same
 * parent and version stamp.
 */
using System;

using System.Data;



using AlnoLix.Tools;

 

   

namespace AlnoLix.Tree

{
	#region ApplicationParticipationChangeHistory
		/// <summary>
		/// Application.ParticipationChange History object associated with Application.ParticipationChange table.
		/// </summary>
	public class ApplicationParticipationChangeHistory: HistoryBase
	{

		#region Local Variants

		/// <summary>
		/// Each field mirrors one column of the same name and is written only in RefreshMember;
		/// there are no setters, so values change only when a row is read again.
		/// </summary>
		private System.Guid m_ID;
		private System.Guid m_IDParticipation;
		private int m_ChangeNumber;
		private string m_Holding;
		private System.DateTime m_Purchased;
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
		/// The two amortization years use IntValue rather than int because their columns may be
		/// null; both start as IntValue.DefaultValue with false until a row sets a value or calls
		/// SetNull.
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

		#endregion

		#region Constructor

		/// <summary>
		/// Internal, so instances come from inside the assembly; the parent data object goes to
		/// HistoryBase, which supplies Parent(), Root(), StampVersion and Loaded.
		/// </summary>
		internal ApplicationParticipationChangeHistory(DataObjectBase Parent): base(Parent) {}

		#endregion

		#region "History Specific"

		/// <summary>
		/// A new PropertiesHistory is built on every read and nothing is cached, so two reads give
		/// two objects; Init gets this record's parent and StampVersion so the properties match
		/// this version.
		/// </summary>
		public PropertiesHistory Properties
		{
			get
			{
				PropertiesHistory m = new PropertiesHistory(Root());
				m.Init(Parent(), this.StampVersion);
				return m;
			}
		}
		/// <summary>
		/// Columns read with a direct cast or Convert and no DBNull check must hold a value: a
		/// DBNull there makes the cast or Convert call throw and leaves the fields partly
		/// refreshed.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_IDParticipation = DWConvertion.ToGuid(dr["IDParticipation"]);
			this.m_ChangeNumber = Convert.ToInt32(dr["ChangeNumber"]);
			// A direct string cast requires a string column; a DBNull or any other type throws
			// instead of giving null.
			this.m_Holding = (string)dr["Holding"];
			this.m_Purchased = (System.DateTime)dr["Purchased"];
			this.m_ParticipationValue = Convert.ToDouble(dr["ParticipationValue"]);
			this.m_Control = Convert.ToDouble(dr["Control"]);
			this.m_InvestmentBookValue = Convert.ToDouble(dr["InvestmentBookValue"]);
			this.m_Year = Convert.ToInt32(dr["Year"]);
			this.m_Period = (string)dr["Period"];
			this.m_Scenario = (string)dr["Scenario"];
			// The optional text columns here and below follow one rule: DBNull becomes null, and
			// any other value must be a string.
			if (!(dr["ChangeComment"] is System.DBNull))
				this.m_ChangeComment = (string)dr["ChangeComment"];
			else
				this.m_ChangeComment = null;
			this.m_InitialConsolidate = DWConvertion.ToBoolean(dr["InitialConsolidate"]);
			this.m_ChangeType = Convert.ToInt32(dr["ChangeType"]);
			this.m_Depreciate = DWConvertion.ToBoolean(dr["Depreciate"]);
			this.m_Goodwill = Convert.ToDouble(dr["Goodwill"]);
			this.m_AmortizationType = Convert.ToInt32(dr["AmortizationType"]);
			// A non-null year is written into the existing IntValue through Value, and DBNull
			// calls SetNull on it, so the field object is reused on every refresh and is never
			// replaced.
			if (!(dr["AmortizationStartYear"] is System.DBNull))
				this.m_AmortizationStartYear.Value = Convert.ToInt32(dr["AmortizationStartYear"]);
			else
				this.m_AmortizationStartYear.SetNull();
			if (!(dr["AmortizationStartPeriod"] is System.DBNull))
				this.m_AmortizationStartPeriod = (string)dr["AmortizationStartPeriod"];
			else
				this.m_AmortizationStartPeriod = null;
			if (!(dr["AmortizationEndYear"] is System.DBNull))
				this.m_AmortizationEndYear.Value = Convert.ToInt32(dr["AmortizationEndYear"]);
			else
				this.m_AmortizationEndYear.SetNull();
			if (!(dr["AmortizationEndPeriod"] is System.DBNull))
				this.m_AmortizationEndPeriod = (string)dr["AmortizationEndPeriod"];
			else
				this.m_AmortizationEndPeriod = null;
			if (!(dr["DetailAccount"] is System.DBNull))
				this.m_DetailAccount = (string)dr["DetailAccount"];
			else
				this.m_DetailAccount = null;
			if (!(dr["DetailContraAccount"] is System.DBNull))
				this.m_DetailContraAccount = (string)dr["DetailContraAccount"];
			else
				this.m_DetailContraAccount = null;
			if (!(dr["Segment1"] is System.DBNull))
				this.m_Segment1 = (string)dr["Segment1"];
			else
				this.m_Segment1 = null;
			if (!(dr["PartnerSegment1"] is System.DBNull))
				this.m_PartnerSegment1 = (string)dr["PartnerSegment1"];
			else
				this.m_PartnerSegment1 = null;
			if (!(dr["Segment2"] is System.DBNull))
				this.m_Segment2 = (string)dr["Segment2"];
			else
				this.m_Segment2 = null;
			if (!(dr["PartnerSegment2"] is System.DBNull))
				this.m_PartnerSegment2 = (string)dr["PartnerSegment2"];
			else
				this.m_PartnerSegment2 = null;
			if (!(dr["Segment3"] is System.DBNull))
				this.m_Segment3 = (string)dr["Segment3"];
			else
				this.m_Segment3 = null;
			if (!(dr["PartnerSegment3"] is System.DBNull))
				this.m_PartnerSegment3 = (string)dr["PartnerSegment3"];
			else
				this.m_PartnerSegment3 = null;
			if (!(dr["AmortizationLevel"] is System.DBNull))
				this.m_AmortizationLevel = (string)dr["AmortizationLevel"];
			else
				this.m_AmortizationLevel = null;
			this.m_InvestmentBookValueTranslated = Convert.ToDouble(dr["InvestmentBookValueTranslated"]);
		}
		#endregion
		#region "Public Properties"	
		/// <summary>
		/// Every getter below follows this pattern: when Loaded is false, the first property read,
		/// whatever it is, calls GetMembers, and later reads return the stored field with no
		/// further load.
		/// </summary>
		public	System.Guid ID
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_ID;
			}//get
		}//ID
		public	System.Guid IDParticipation
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_IDParticipation;
			}//get
		}//IDParticipation
		public	int ChangeNumber
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_ChangeNumber;
			}//get
		}//ChangeNumber
		public	string Holding
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_Holding;
			}//get
		}//Holding
		public	System.DateTime Purchased
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_Purchased;
			}//get
		}//Purchased
		public	double ParticipationValue
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_ParticipationValue;
			}//get
		}//ParticipationValue
		public	double Control
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_Control;
			}//get
		}//Control
		public	double InvestmentBookValue
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_InvestmentBookValue;
			}//get
		}//InvestmentBookValue
		public	int Year
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_Year;
			}//get
		}//Year
		public	string Period
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_Period;
			}//get
		}//Period
		public	string Scenario
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_Scenario;
			}//get
		}//Scenario
		/// <summary>
		/// May return null, because RefreshMember maps a DBNull ChangeComment to null.
		/// </summary>
		public	string ChangeComment
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_ChangeComment;
			}//get
		}//ChangeComment
		public	bool InitialConsolidate
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_InitialConsolidate;
			}//get
		}//InitialConsolidate
		public	int ChangeType
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_ChangeType;
			}//get
		}//ChangeType
		public	bool Depreciate
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_Depreciate;
			}//get
		}//Depreciate
		public	double Goodwill
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_Goodwill;
			}//get
		}//Goodwill
		public	int AmortizationType
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_AmortizationType;
			}//get
		}//AmortizationType
		/// <summary>
		/// Returns the IntValue holder itself rather than an int, so callers must check its null
		/// state before they use the year.
		/// </summary>
		public	IntValue AmortizationStartYear
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_AmortizationStartYear;
			}//get
		}//AmortizationStartYear
		public	string AmortizationStartPeriod
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_AmortizationStartPeriod;
			}//get
		}//AmortizationStartPeriod
		/// <summary>
		/// Like AmortizationStartYear, this is the holder whose null state reflects a DBNull
		/// AmortizationEndYear column.
		/// </summary>
		public	IntValue AmortizationEndYear
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_AmortizationEndYear;
			}//get
		}//AmortizationEndYear
		public	string AmortizationEndPeriod
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_AmortizationEndPeriod;
			}//get
		}//AmortizationEndPeriod
		/// <summary>
		/// This string and the segment and partner segment strings below can each be null when
		/// their column was DBNull.
		/// </summary>
		public	string DetailAccount
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_DetailAccount;
			}//get
		}//DetailAccount
		public	string DetailContraAccount
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_DetailContraAccount;
			}//get
		}//DetailContraAccount
		public	string Segment1
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_Segment1;
			}//get
		}//Segment1
		public	string PartnerSegment1
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_PartnerSegment1;
			}//get
		}//PartnerSegment1
		public	string Segment2
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_Segment2;
			}//get
		}//Segment2
		public	string PartnerSegment2
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_PartnerSegment2;
			}//get
		}//PartnerSegment2
		public	string Segment3
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_Segment3;
			}//get
		}//Segment3
		public	string PartnerSegment3
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_PartnerSegment3;
			}//get
		}//PartnerSegment3
		/// <summary>
		/// Null when the AmortizationLevel column was DBNull.
		/// </summary>
		public	string AmortizationLevel
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_AmortizationLevel;
			}//get
		}//AmortizationLevel
		/// <summary>
		/// Never null, because it is a double read with Convert; a DBNull column fails in
		/// RefreshMember instead of reaching here.
		/// </summary>
		public	double InvestmentBookValueTranslated
		{
			get
			{
				if(!this.Loaded) GetMembers();
				return m_InvestmentBookValueTranslated;
			}//get
		}//InvestmentBookValueTranslated
		#endregion
	}//ApplicationParticipationChangeHistory
	#endregion
} //end of root namespace
