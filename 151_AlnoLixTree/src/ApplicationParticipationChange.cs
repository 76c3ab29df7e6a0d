/*
 * Maps one stored participation change record onto a tree data object and back again.
 * RefreshMember fills the private fields from a DataRow. UpdateMember writes those fields into a
 * value array laid out like a DataTable's columns. The 31 names returned by DataMembers tie both
 * directions to the same column set. Public properties read through OnAccess and write only when
 * CanChange(true) allows, then flag the object with SetChanged. Two child collections, equities
 * and reserves, are built lazily from this object's ID, and UpdateWithChildCollections saves this
 * object's own row before handing saves down to them.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix;
using AlnoLix.Tree;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Each instance holds one change record, keyed by m_ID. Its owning collection is reached
	/// through Parent as ApplicationParticipationChanges, and the linked participation is resolved
	/// on demand from IDParticipation.
	/// </summary>
	public class ApplicationParticipationChange : DataObjectBase
	{

		/// <summary>
		/// The class name and object type hold the same string; ObjectType and the static
		/// ObjectName both return OBJECT_TYPE, not CLASSNAME.
		/// </summary>
		internal const string CLASSNAME = "ApplicationParticipationChange";
		internal const string OBJECT_TYPE = "ApplicationParticipationChange";
		/// <summary>
		/// Returned as is by IsSsoMember, so this type reports false there.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// Column names double as member names. RefreshMember reads these keys from a DataRow,
		/// UpdateMember finds them with Columns.IndexOf, and DataMembers lists all of them, so a
		/// rename here changes which column is used in every direction.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPARTICIPATION = "IDParticipation";
		internal const string MEMBER_CHANGENUMBER = "ChangeNumber";
		internal const string MEMBER_HOLDING = "Holding";
		internal const string MEMBER_PURCHASED = "Purchased";
		internal const string MEMBER_PARTICIPATIONVALUE = "ParticipationValue";
		internal const string MEMBER_CONTROL = "Control";
		internal const string MEMBER_INVESTMENTBOOKVALUE = "InvestmentBookValue";
		internal const string MEMBER_YEAR = "Year";
		internal const string MEMBER_PERIOD = "Period";
		internal const string MEMBER_SCENARIO = "Scenario";
		internal const string MEMBER_CHANGECOMMENT = "ChangeComment";
		internal const string MEMBER_INITIALCONSOLIDATE = "InitialConsolidate";
		internal const string MEMBER_CHANGETYPE = "ChangeType";
		internal const string MEMBER_DEPRECIATE = "Depreciate";
		internal const string MEMBER_GOODWILL = "Goodwill";
		internal const string MEMBER_AMORTIZATIONTYPE = "AmortizationType";
		internal const string MEMBER_AMORTIZATIONSTARTYEAR = "AmortizationStartYear";
		internal const string MEMBER_AMORTIZATIONSTARTPERIOD = "AmortizationStartPeriod";
		internal const string MEMBER_AMORTIZATIONENDYEAR = "AmortizationEndYear";
		internal const string MEMBER_AMORTIZATIONENDPERIOD = "AmortizationEndPeriod";
		internal const string MEMBER_DETAILACCOUNT = "DetailAccount";
		internal const string MEMBER_DETAILCONTRAACCOUNT = "DetailContraAccount";
		internal const string MEMBER_SEGMENT1 = "Segment1";
		internal const string MEMBER_PARTNERSEGMENT1 = "PartnerSegment1";
		internal const string MEMBER_SEGMENT2 = "Segment2";
		internal const string MEMBER_PARTNERSEGMENT2 = "PartnerSegment2";
		internal const string MEMBER_SEGMENT3 = "Segment3";
		internal const string MEMBER_PARTNERSEGMENT3 = "PartnerSegment3";
		internal const string MEMBER_AMORTIZATIONLEVEL = "AmortizationLevel";
		internal const string MEMBER_INVESTMENTBOOKVALUETRANSLATED = "InvestmentBookValueTranslated";

		/// <summary>
		/// Created only on the first read of the Properties getter; until then UpdateProperties
		/// skips the update.
		/// </summary>
		private Properties m_Properties;
		/// <summary>
		/// Primary key. It is the identification column named by MEMBER_ID and the value both child
		/// collections filter on.
		/// </summary>
		private Guid m_ID;
		private Guid m_IDParticipation;
		private int m_ChangeNumber;
		/// <summary>
		/// Text columns read without a DBNull check start as empty strings. The nullable text
		/// columns further down start as null, which matches what RefreshMember stores when a
		/// column holds DBNull.
		/// </summary>
		private string m_Holding = string.Empty;
		/// <summary>
		/// Holds the local time at construction until RefreshMember or the setter replaces it;
		/// Clear does not reset it.
		/// </summary>
		private DateTime m_Purchased = DateTime.Now;
		private double m_ParticipationValue;
		private double m_Control;
		private double m_InvestmentBookValue;
		private int m_Year;
		private string m_Period = string.Empty;
		private string m_Scenario = string.Empty;
		private string m_ChangeComment;
		private bool m_InitialConsolidate;
		private int m_ChangeType;
		private bool m_Depreciate;
		private double m_Goodwill;
		private int m_AmortizationType;
		/// <summary>
		/// Nullable integer held in an IntValue. SetNull marks it empty; RefreshMember either
		/// assigns Value or calls SetNull depending on DBNull; UpdateMember writes DBNull.Value
		/// whenever Null is true.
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
		/// Child collections stay null until their getters first run with a non-empty ID. Clear
		/// sets them back to null, so the next read rebuilds them.
		/// </summary>
		private ApplicationParticipationEquitys m_ApplicationParticipationEquitys;
		private ApplicationParticipationReserves m_ApplicationParticipationReserves;

		/// <summary>
		/// Static accessors give outside callers the column names without exposing the internal
		/// constants.
		/// </summary>
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDParticipation { get { return MEMBER_IDPARTICIPATION; } }
		public static string Property_ChangeNumber { get { return MEMBER_CHANGENUMBER; } }
		public static string Property_Holding { get { return MEMBER_HOLDING; } }
		public static string Property_Purchased { get { return MEMBER_PURCHASED; } }
		public static string Property_ParticipationValue { get { return MEMBER_PARTICIPATIONVALUE; } }
		public static string Property_Control { get { return MEMBER_CONTROL; } }
		public static string Property_InvestmentBookValue { get { return MEMBER_INVESTMENTBOOKVALUE; } }
		public static string Property_Year { get { return MEMBER_YEAR; } }
		public static string Property_Period { get { return MEMBER_PERIOD; } }
		public static string Property_Scenario { get { return MEMBER_SCENARIO; } }
		public static string Property_ChangeComment { get { return MEMBER_CHANGECOMMENT; } }
		public static string Property_InitialConsolidate { get { return MEMBER_INITIALCONSOLIDATE; } }
		public static string Property_ChangeType { get { return MEMBER_CHANGETYPE; } }
		public static string Property_Depreciate { get { return MEMBER_DEPRECIATE; } }
		public static string Property_Goodwill { get { return MEMBER_GOODWILL; } }
		public static string Property_AmortizationType { get { return MEMBER_AMORTIZATIONTYPE; } }
		public static string Property_AmortizationStartYear { get { return MEMBER_AMORTIZATIONSTARTYEAR; } }
		public static string Property_AmortizationStartPeriod { get { return MEMBER_AMORTIZATIONSTARTPERIOD; } }
		public static string Property_AmortizationEndYear { get { return MEMBER_AMORTIZATIONENDYEAR; } }
		public static string Property_AmortizationEndPeriod { get { return MEMBER_AMORTIZATIONENDPERIOD; } }
		public static string Property_DetailAccount { get { return MEMBER_DETAILACCOUNT; } }
		public static string Property_DetailContraAccount { get { return MEMBER_DETAILCONTRAACCOUNT; } }
		public static string Property_Segment1 { get { return MEMBER_SEGMENT1; } }
		public static string Property_PartnerSegment1 { get { return MEMBER_PARTNERSEGMENT1; } }
		public static string Property_Segment2 { get { return MEMBER_SEGMENT2; } }
		public static string Property_PartnerSegment2 { get { return MEMBER_PARTNERSEGMENT2; } }
		public static string Property_Segment3 { get { return MEMBER_SEGMENT3; } }
		public static string Property_PartnerSegment3 { get { return MEMBER_PARTNERSEGMENT3; } }
		public static string Property_AmortizationLevel { get { return MEMBER_AMORTIZATIONLEVEL; } }
		public static string Property_InvestmentBookValueTranslated { get { return MEMBER_INVESTMENTBOOKVALUETRANSLATED; } }

		/// <summary>
		/// Builds a new collection on every call, listing all 31 column names in the same order as
		/// the constants.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID, MEMBER_IDPARTICIPATION, MEMBER_CHANGENUMBER, MEMBER_HOLDING, MEMBER_PURCHASED, MEMBER_PARTICIPATIONVALUE, MEMBER_CONTROL, MEMBER_INVESTMENTBOOKVALUE, MEMBER_YEAR, MEMBER_PERIOD, MEMBER_SCENARIO, MEMBER_CHANGECOMMENT, MEMBER_INITIALCONSOLIDATE, MEMBER_CHANGETYPE, MEMBER_DEPRECIATE, MEMBER_GOODWILL, MEMBER_AMORTIZATIONTYPE, MEMBER_AMORTIZATIONSTARTYEAR, MEMBER_AMORTIZATIONSTARTPERIOD, MEMBER_AMORTIZATIONENDYEAR, MEMBER_AMORTIZATIONENDPERIOD, MEMBER_DETAILACCOUNT, MEMBER_DETAILCONTRAACCOUNT, MEMBER_SEGMENT1, MEMBER_PARTNERSEGMENT1, MEMBER_SEGMENT2, MEMBER_PARTNERSEGMENT2, MEMBER_SEGMENT3, MEMBER_PARTNERSEGMENT3, MEMBER_AMORTIZATIONLEVEL, MEMBER_INVESTMENTBOOKVALUETRANSLATED };
		}


		/// <SUMMARY>
		/// Constructor. For internal use only!
		/// </SUMMARY>
		protected internal ApplicationParticipationChange(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly) {}

		/// <SUMMARY>
		/// Returns the unique ID.
		/// </SUMMARY>
		public override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Assigns the key directly, without the CanChange check or SetChanged call that the public
		/// setters use.
		/// </summary>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// Points identification at the same ID column that RefreshMember reads into m_ID.
		/// </summary>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}


		/// <SUMMARY>
		/// Returns the name.
		/// </SUMMARY>
		public override string IdentificationName()
		{
      // No name column is mapped, so the identification name is always an empty string.
      return string.Empty;
		}

		/// <SUMMARY>
		/// Returns the objecttype.
		/// </SUMMARY>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <SUMMARY>
		/// Returns the objectname.
		/// </SUMMARY>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <SUMMARY>
		/// Update properties
		/// </SUMMARY>
		protected override void UpdateProperties()
		{
			if (m_Properties != null)
          m_Properties.Update();
		}

		/// <SUMMARY>
		/// Region RefreshCollections
		/// </SUMMARY>
		protected override void RefreshCollections()
		{
			// The child collection getters build nothing while the identification is empty, so
			// with an empty ID there is nothing to refresh.
			if (ID == Guid.Empty)
          return;
			// Only collections that were already built are refreshed. Unopened ones stay null and
			// load fresh on first access.
			if (m_ApplicationParticipationEquitys != null) m_ApplicationParticipationEquitys.ForceRefresh();
			if (m_ApplicationParticipationReserves != null) m_ApplicationParticipationReserves.ForceRefresh();
		}

		protected override bool MakeNameUnique()
		{
			// Returns false, in line with IdentificationName, which returns an empty string.
			return false;
		}

		/// <SUMMARY>
		/// Region MemberClear
		/// </SUMMARY>
		protected internal override void Clear()
		{
			// The base reset runs first. Each member is then set back to its empty state: empty
			// strings for the non-nullable text columns, null for the nullable ones, and SetNull
			// for the two IntValue years.
			base.Clear();
			m_IDParticipation = Guid.Empty;
			m_ChangeNumber = 0;
			m_Holding = string.Empty;
			m_Year = 0;
			m_Period = string.Empty;
			m_Scenario = string.Empty;
			m_ChangeComment = null;
			m_InitialConsolidate = false;
			m_ChangeType = 0;
			m_Depreciate = false;
			m_AmortizationType = 0;
			m_AmortizationStartYear.SetNull();
			m_AmortizationStartPeriod = null;
			m_AmortizationEndYear.SetNull();
			m_AmortizationEndPeriod = null;
			m_DetailAccount = null;
			m_DetailContraAccount = null;
			m_Segment1 = null;
			m_PartnerSegment1 = null;
			m_Segment2 = null;
			m_PartnerSegment2 = null;
			m_Segment3 = null;
			m_PartnerSegment3 = null;
			m_AmortizationLevel = null;
			
			// With the child collections dropped, their getters rebuild them from the current ID
			// on next access.
			m_ApplicationParticipationEquitys = null;
			m_ApplicationParticipationReserves = null;
		}

		/// <SUMMARY>
		/// Region SupportLazyLoading
		/// </SUMMARY>
		internal override bool SupportLazyLoading()
		{
			// No members are deferred, so RefreshMember reads every column in one pass.
			return false;
		}

		/// <SUMMARY>
		/// Region RefreshMembers
		/// </SUMMARY>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDParticipation = DWConvertion.ToGuid(dr[MEMBER_IDPARTICIPATION].ToString());
			m_ChangeNumber = Convert.ToInt32(dr[MEMBER_CHANGENUMBER]);
			m_Holding = (string)dr[MEMBER_HOLDING];
			// A direct unboxing cast, so the column must already hold a DateTime, not text.
			m_Purchased = (DateTime)dr[MEMBER_PURCHASED];
			m_ParticipationValue = Convert.ToDouble(dr[MEMBER_PARTICIPATIONVALUE]);
			m_Control = Convert.ToDouble(dr[MEMBER_CONTROL]);
			m_InvestmentBookValue = Convert.ToDouble(dr[MEMBER_INVESTMENTBOOKVALUE]);
			m_Year = Convert.ToInt32(dr[MEMBER_YEAR]);
			m_Period = (string)dr[MEMBER_PERIOD];
			m_Scenario = (string)dr[MEMBER_SCENARIO];
			// Nullable text columns all follow this pattern: DBNull becomes null, and anything
			// else is cast to string.
			if (!(dr[MEMBER_CHANGECOMMENT] is DBNull))
          m_ChangeComment = (string)dr[MEMBER_CHANGECOMMENT];
        else
          m_ChangeComment = null;
			m_InitialConsolidate = DWConvertion.ToBoolean(dr[MEMBER_INITIALCONSOLIDATE]);
			m_ChangeType = Convert.ToInt32(dr[MEMBER_CHANGETYPE]);
			m_Depreciate = DWConvertion.ToBoolean(dr[MEMBER_DEPRECIATE]);
			m_Goodwill = Convert.ToDouble(dr[MEMBER_GOODWILL]);
			m_AmortizationType = Convert.ToInt32(dr[MEMBER_AMORTIZATIONTYPE]);
			// For the IntValue years, DBNull calls SetNull. Otherwise the value is converted with
			// Convert.ToInt32 and assigned to Value; a column holding 2021, for example, assigns
			// 2021.
			if (!(dr[MEMBER_AMORTIZATIONSTARTYEAR] is DBNull))
          m_AmortizationStartYear.Value = Convert.ToInt32(dr[MEMBER_AMORTIZATIONSTARTYEAR]);
        else
          m_AmortizationStartYear.SetNull();
			if (!(dr[MEMBER_AMORTIZATIONSTARTPERIOD] is DBNull))
          m_AmortizationStartPeriod = (string)dr[MEMBER_AMORTIZATIONSTARTPERIOD];
        else
          m_AmortizationStartPeriod = null;
			if (!(dr[MEMBER_AMORTIZATIONENDYEAR] is DBNull))
          m_AmortizationEndYear.Value = Convert.ToInt32(dr[MEMBER_AMORTIZATIONENDYEAR]);
        else
          m_AmortizationEndYear.SetNull();
			if (!(dr[MEMBER_AMORTIZATIONENDPERIOD] is DBNull))
          m_AmortizationEndPeriod = (string)dr[MEMBER_AMORTIZATIONENDPERIOD];
        else
          m_AmortizationEndPeriod = null;
			if (!(dr[MEMBER_DETAILACCOUNT] is DBNull))
          m_DetailAccount = (string)dr[MEMBER_DETAILACCOUNT];
        else
          m_DetailAccount = null;
			if (!(dr[MEMBER_DETAILCONTRAACCOUNT] is DBNull))
          m_DetailContraAccount = (string)dr[MEMBER_DETAILCONTRAACCOUNT];
        else
          m_DetailContraAccount = null;
			if (!(dr[MEMBER_SEGMENT1] is DBNull))
          m_Segment1 = (string)dr[MEMBER_SEGMENT1];
        else
          m_Segment1 = null;
			if (!(dr[MEMBER_PARTNERSEGMENT1] is DBNull))
          m_PartnerSegment1 = (string)dr[MEMBER_PARTNERSEGMENT1];
        else
          m_PartnerSegment1 = null;
			if (!(dr[MEMBER_SEGMENT2] is DBNull))
          m_Segment2 = (string)dr[MEMBER_SEGMENT2];
        else
          m_Segment2 = null;
			if (!(dr[MEMBER_PARTNERSEGMENT2] is DBNull))
          m_PartnerSegment2 = (string)dr[MEMBER_PARTNERSEGMENT2];
        else
          m_PartnerSegment2 = null;
			if (!(dr[MEMBER_SEGMENT3] is DBNull))
          m_Segment3 = (string)dr[MEMBER_SEGMENT3];
        else
          m_Segment3 = null;
			if (!(dr[MEMBER_PARTNERSEGMENT3] is DBNull))
          m_PartnerSegment3 = (string)dr[MEMBER_PARTNERSEGMENT3];
        else
          m_PartnerSegment3 = null;
			if (!(dr[MEMBER_AMORTIZATIONLEVEL] is DBNull))
          m_AmortizationLevel = (string)dr[MEMBER_AMORTIZATIONLEVEL];
        else
          m_AmortizationLevel = null;
			m_InvestmentBookValueTranslated = Convert.ToDouble(dr[MEMBER_INVESTMENTBOOKVALUETRANSLATED]);

		}

		/// <summary>
		/// Fills arr, which is laid out like a row of dt, finding each column's slot with
		/// Columns.IndexOf. If dt's third column is ChangeNumber, arr[2] receives m_ChangeNumber. A
		/// column missing from dt gives -1, and that assignment throws IndexOutOfRangeException.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPARTICIPATION)] = m_IDParticipation;
			arr[dt.Columns.IndexOf(MEMBER_CHANGENUMBER)] = m_ChangeNumber;
			arr[dt.Columns.IndexOf(MEMBER_HOLDING)] = m_Holding;
			arr[dt.Columns.IndexOf(MEMBER_PURCHASED)] = m_Purchased;
			arr[dt.Columns.IndexOf(MEMBER_PARTICIPATIONVALUE)] = m_ParticipationValue;
			arr[dt.Columns.IndexOf(MEMBER_CONTROL)] = m_Control;
			arr[dt.Columns.IndexOf(MEMBER_INVESTMENTBOOKVALUE)] = m_InvestmentBookValue;
			arr[dt.Columns.IndexOf(MEMBER_YEAR)] = m_Year;
			arr[dt.Columns.IndexOf(MEMBER_PERIOD)] = m_Period;
			arr[dt.Columns.IndexOf(MEMBER_SCENARIO)] = m_Scenario;
			// Nullable strings are copied across unchanged, so a null field lands in the array as
			// null.
			arr[dt.Columns.IndexOf(MEMBER_CHANGECOMMENT)] = m_ChangeComment;
			arr[dt.Columns.IndexOf(MEMBER_INITIALCONSOLIDATE)] = m_InitialConsolidate;
			arr[dt.Columns.IndexOf(MEMBER_CHANGETYPE)] = m_ChangeType;
			arr[dt.Columns.IndexOf(MEMBER_DEPRECIATE)] = m_Depreciate;
			arr[dt.Columns.IndexOf(MEMBER_GOODWILL)] = m_Goodwill;
			arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONTYPE)] = m_AmortizationType;
			// A null IntValue is written as DBNull.Value; otherwise its integer Value goes into
			// the slot.
			if (m_AmortizationStartYear.Null)
          arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONSTARTYEAR)] = System.DBNull.Value;
        else
          arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONSTARTYEAR)] = m_AmortizationStartYear.Value;
			arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONSTARTPERIOD)] = m_AmortizationStartPeriod;
			if (m_AmortizationEndYear.Null)
          arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONENDYEAR)] = System.DBNull.Value;
        else
          arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONENDYEAR)] = m_AmortizationEndYear.Value;
			arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONENDPERIOD)] = m_AmortizationEndPeriod;
			arr[dt.Columns.IndexOf(MEMBER_DETAILACCOUNT)] = m_DetailAccount;
			arr[dt.Columns.IndexOf(MEMBER_DETAILCONTRAACCOUNT)] = m_DetailContraAccount;
			arr[dt.Columns.IndexOf(MEMBER_SEGMENT1)] = m_Segment1;
			arr[dt.Columns.IndexOf(MEMBER_PARTNERSEGMENT1)] = m_PartnerSegment1;
			arr[dt.Columns.IndexOf(MEMBER_SEGMENT2)] = m_Segment2;
			arr[dt.Columns.IndexOf(MEMBER_PARTNERSEGMENT2)] = m_PartnerSegment2;
			arr[dt.Columns.IndexOf(MEMBER_SEGMENT3)] = m_Segment3;
			arr[dt.Columns.IndexOf(MEMBER_PARTNERSEGMENT3)] = m_PartnerSegment3;
			arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONLEVEL)] = m_AmortizationLevel;
			arr[dt.Columns.IndexOf(MEMBER_INVESTMENTBOOKVALUETRANSLATED)] = m_InvestmentBookValueTranslated;
		}
		protected override void UpdateMemberFinished() { }

		/// <SUMMARY>
		/// LazyProperties
		/// </SUMMARY>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
          return;
		}

		/// <summary>
		/// This object has no lazy members of its own. When recursive is set, the request is passed
		/// to whichever child collections are already built, and unbuilt ones are left as null.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				if (m_ApplicationParticipationEquitys != null)
          m_ApplicationParticipationEquitys.UnloadLazyProperties(true);
				if (m_ApplicationParticipationReserves != null)
          m_ApplicationParticipationReserves.UnloadLazyProperties(true);
			}
		}

		/// <SUMMARY>
		/// ChildCollections
		/// </SUMMARY>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object writes nothing and still returns true.
			if (IsValid)
			{
				// Only a checked-out or new object saves its own row. Otherwise that step is
				// skipped and the children are still visited.
				if (IsCheckedout || IsNew)
				{
					// The object's own row is saved before any child, and the first failure
					// returns false without visiting the rest.
					if (!Update(throwException))
            return false;
				}

				// Reserves are saved before equities. Each runs only when recursive is true and
				// the collection has been built, so unopened collections are not loaded just to be
				// saved.
				if (recursive && m_ApplicationParticipationReserves != null)
				{
					if (!m_ApplicationParticipationReserves.UpdateChilds(recursive, throwException))
              return false;
				}

				if (recursive && m_ApplicationParticipationEquitys != null)
				{
					if (!m_ApplicationParticipationEquitys.UpdateChilds(recursive, throwException))
              return false;
				}

			}
      return true;
		}

		/// <SUMMARY>
		/// Region Properties
		/// </SUMMARY>
		public Guid ID
		{
			// ID has no public setter. Within this class it is set only by RefreshMember and the
			// internal Identification(Guid) overload.
			get { return m_ID; }
		}

		/// <summary>
		/// Calls OnAccess, then casts the base m_Parent to ApplicationParticipationChanges; that
		/// cast throws if the parent is of another type.
		/// </summary>
		public ApplicationParticipationChanges Parent
		{
			get
			{
				OnAccess();
				return (ApplicationParticipationChanges)m_Parent;
			}
		}

    public ApplicationParticipationChangeHistories History
    {
      get
      {
        // Not cached: every read asks the factory for a new history collection bound to the root
        // and this object.
        ApplicationParticipationChangeHistories aphs = Root().Factory.CreateApplicationParticipationChangeHistories(Root(), this);
        return aphs;
      }
    }

		/// <SUMMARY>
		/// Object Properties
		/// </SUMMARY>
		public Properties Properties
		{
			get
			{
				// Built once on the first read and initialised with this object; later reads
				// return the same instance.
				if (m_Properties == null)
            {
              m_Properties = new Properties(Root());
              m_Properties.Init(this);
            }
            return m_Properties;
			}
		}

/// <SUMMARY>
    /// Property for IDParticipation
    /// </SUMMARY>
    public Guid IDParticipation
    {
      // Every getter calls OnAccess before returning its field. Every setter calls OnAccess first
      // only when the root's AllowSetterToRefreshMember is true.
      get { OnAccess(); return m_IDParticipation; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        // If CanChange(true) refuses, the new value is dropped without an error, SetChanged is not
        // called, and the field keeps its old value.
        if (CanChange(true))
        {
          m_IDParticipation = value;
          SetChanged();
        }
      }
    }
    
    public ApplicationParticipation Participation
    {
      get
      {
        // An empty IDParticipation means no participation is linked, and the getter returns null.
        if (m_IDParticipation != Guid.Empty)
        {
          // The root cache is tried first. A collection is built and filtered only when the cache
          // holds no ApplicationParticipation under this ID.
          ITreeBase o = Root().Cache.GetObject(m_IDParticipation);
          if (o is ApplicationParticipation)
            return (ApplicationParticipation)o;
          ApplicationParticipations aos = Root().Factory.CreateApplicationParticipations(null, IsReadOnly);
          // The filter puts the GUID text in upper case, so lower-case hex digits such as 'c9'
          // appear as 'C9' inside the quotes.
          aos.Init(WC_PREFIX + "ID='" + m_IDParticipation.ToString().ToUpper() + "'");
          // The participation is then looked up in that collection by its ID. The collection is
          // created with no parent and with this object's read-only flag.
          return aos[m_IDParticipation];
        }
        return null;
      }
    }
/// <SUMMARY>
    /// Property for ChangeNumber
    /// </SUMMARY>
    public int ChangeNumber
    {
      get { OnAccess(); return m_ChangeNumber; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_ChangeNumber = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for Holding
    /// </SUMMARY>
    public string Holding
    {
      get { OnAccess(); return m_Holding; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_Holding = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for Purchased
    /// </SUMMARY>
    public DateTime Purchased
    {
      get { OnAccess(); return m_Purchased; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_Purchased = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for ParticipationValue
    /// </SUMMARY>
    public double ParticipationValue
    {
      get { OnAccess(); return m_ParticipationValue; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_ParticipationValue = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for Control
    /// </SUMMARY>
    public double Control
    {
      get { OnAccess(); return m_Control; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_Control = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for InvestmentBookValue
    /// </SUMMARY>
    public double InvestmentBookValue
    {
      get { OnAccess(); return m_InvestmentBookValue; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_InvestmentBookValue = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for Year
    /// </SUMMARY>
    public int Year
    {
      get { OnAccess(); return m_Year; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_Year = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for Period
    /// </SUMMARY>
    public string Period
    {
      get { OnAccess(); return m_Period; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_Period = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for Scenario
    /// </SUMMARY>
    public string Scenario
    {
      get { OnAccess(); return m_Scenario; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_Scenario = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for ChangeComment
    /// </SUMMARY>
    public string ChangeComment
    {
      get { OnAccess(); return m_ChangeComment; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_ChangeComment = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for InitialConsolidate
    /// </SUMMARY>
    public bool InitialConsolidate
    {
      get { OnAccess(); return m_InitialConsolidate; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_InitialConsolidate = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for ChangeType
    /// </SUMMARY>
    public int ChangeType
    {
      get { OnAccess(); return m_ChangeType; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_ChangeType = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for Depreciate
    /// </SUMMARY>
    public bool Depreciate
    {
      get { OnAccess(); return m_Depreciate; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_Depreciate = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for Goodwill
    /// </SUMMARY>
    public double Goodwill
    {
      get { OnAccess(); return m_Goodwill; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_Goodwill = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for AmortizationType
    /// </SUMMARY>
    public int AmortizationType
    {
      get { OnAccess(); return m_AmortizationType; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_AmortizationType = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for AmortizationStartYear
    /// </SUMMARY>
    public IntValue AmortizationStartYear
    {
      // The getter returns the stored IntValue instance. The setter swaps in the given instance
      // and calls SetChanged.
      get { OnAccess(); return m_AmortizationStartYear; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_AmortizationStartYear = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for AmortizationStartPeriod
    /// </SUMMARY>
    public string AmortizationStartPeriod
    {
      get { OnAccess(); return m_AmortizationStartPeriod; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_AmortizationStartPeriod = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for AmortizationEndYear
    /// </SUMMARY>
    public IntValue AmortizationEndYear
    {
      get { OnAccess(); return m_AmortizationEndYear; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_AmortizationEndYear = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for AmortizationEndPeriod
    /// </SUMMARY>
    public string AmortizationEndPeriod
    {
      get { OnAccess(); return m_AmortizationEndPeriod; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_AmortizationEndPeriod = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for DetailAccount
    /// </SUMMARY>
    public string DetailAccount
    {
      get { OnAccess(); return m_DetailAccount; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_DetailAccount = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for DetailContraAccount
    /// </SUMMARY>
    public string DetailContraAccount
    {
      get { OnAccess(); return m_DetailContraAccount; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_DetailContraAccount = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for Segment1
    /// </SUMMARY>
    public string Segment1
    {
      get { OnAccess(); return m_Segment1; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_Segment1 = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for PartnerSegment1
    /// </SUMMARY>
    public string PartnerSegment1
    {
      get { OnAccess(); return m_PartnerSegment1; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_PartnerSegment1 = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for Segment2
    /// </SUMMARY>
    public string Segment2
    {
      get { OnAccess(); return m_Segment2; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_Segment2 = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for PartnerSegment2
    /// </SUMMARY>
    public string PartnerSegment2
    {
      get { OnAccess(); return m_PartnerSegment2; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_PartnerSegment2 = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for Segment3
    /// </SUMMARY>
    public string Segment3
    {
      get { OnAccess(); return m_Segment3; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_Segment3 = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for PartnerSegment3
    /// </SUMMARY>
    public string PartnerSegment3
    {
      get { OnAccess(); return m_PartnerSegment3; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_PartnerSegment3 = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for AmortizationLevel
    /// </SUMMARY>
    public string AmortizationLevel
    {
      get { OnAccess(); return m_AmortizationLevel; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_AmortizationLevel = value;
          SetChanged();
        }
      }
    }
/// <SUMMARY>
    /// Property for InvestmentBookValueTranslated
    /// </SUMMARY>
    public double InvestmentBookValueTranslated
    {
      get { OnAccess(); return m_InvestmentBookValueTranslated; }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_InvestmentBookValueTranslated = value;
          SetChanged();
        }
      }
    }

    /// <SUMMARY>
    /// Child collection (1-M) property for ApplicationParticipationEquitys
    /// </SUMMARY>
    public ApplicationParticipationEquitys ApplicationParticipationEquitys
    {
      get
      {
        // Built once an identification exists, because the child filter is that ID. While the ID
        // is empty and nothing has been built, the getter returns null.
        if (m_ApplicationParticipationEquitys == null && Identification() != Guid.Empty)
        {
          m_ApplicationParticipationEquitys = Root().Factory.CreateApplicationParticipationEquitys(this, IsReadOnly);
          // Children are filtered on IDPartChange equal to the upper-case ID. The second Init
          // argument is the negation of IsNew, so a new object passes false.
          m_ApplicationParticipationEquitys.Init(WC_PREFIX + "IDPartChange='" + Identification().ToString().ToUpper() + "'", !IsNew);
        }
        return m_ApplicationParticipationEquitys;
      }
    }

    /// <SUMMARY>
    /// Child collection (1-M) property for ApplicationParticipationReserves
    /// </SUMMARY>
    public ApplicationParticipationReserves ApplicationParticipationReserves
    {
      get
      {
        // Same rule as the equities: null until an ID exists, then built once with the matching
        // IDPartChange filter and the negated IsNew flag.
        if (m_ApplicationParticipationReserves == null && Identification() != Guid.Empty)
        {
          m_ApplicationParticipationReserves = Root().Factory.CreateApplicationParticipationReserves(this, IsReadOnly);
          m_ApplicationParticipationReserves.Init(WC_PREFIX + "IDPartChange='" + Identification().ToString().ToUpper() + "'", !IsNew);
        }
        return m_ApplicationParticipationReserves;
      }
    }
	}
}
