/*
 * Holds one participation change record as typed fields, filled from a DataRow by RefreshMember
 * and written back into a DataTable row array by UpdateMember, using the MEMBER_ column names for
 * both. Public properties wrap each field in the same guard: OnAccess before reading, and
 * CanChange(true) then SetChanged around every write. Reserves and equities are child collections
 * created on first access with a filter on this record's ID. Attachments are loaded through the
 * owning participation's BookingStore. Saving goes through UpdateWithChildCollections, which
 * stores this record before its children. Clear and OnRefreshComplete drop the cached collections
 * so the next access loads them again.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Collections.Specialized;
using ZalneZa.Common;
using ZalneZa.Common.Server.Base;
using ZalneZa.Common.Server.Exceptions;
using ZalneZa.Common.Server.Tools;
using ZalneZa.Common.Server.Tools.Translation;
using ZalneZa.Common.Security.Contract;
using ZalneZa.Common.Server.Security;
using ZalneZa.Common.Server.Collecting;
using ZalneZa.Common.Application;
using ZalneZa.Common.Application.Security;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ApplicationParticipationChange : DataObjectBase
	{
    #region constants

		// application constants
		 internal const string CLASSNAME = "ApplicationParticipationChange";
		 /// <summary>
		 /// Returned by ObjectType() and ObjectName(), so instances and the static type report the
		 /// same type string.
		 /// </summary>
		 internal const string OBJECT_TYPE = "ApplicationParticipationChange";
		 /// <summary>
		 /// Returned by IsSsoMember(); being a compile-time false, this type never reports itself
		 /// as an SSO member.
		 /// </summary>
		 internal const bool OBJECTGROUP_SSO = false;
		 /// <summary>
		 /// Column names in the data row; RefreshMember reads them, UpdateMember writes them and
		 /// DataMembers lists them, so a renamed column must be changed here only.
		 /// </summary>
		 internal const string MEMBER_ID 				= "ID";
		 internal const string MEMBER_IDPARTICIPATION 				= "IDParticipation";
		 internal const string MEMBER_CHANGENUMBER 				= "ChangeNumber";
		 internal const string MEMBER_HOLDING 				= "Holding";
		 internal const string MEMBER_PURCHASED 				= "Purchased";
		 internal const string MEMBER_PARTICIPATIONVALUE 				= "ParticipationValue";
		 internal const string MEMBER_CONTROL 				= "Control";
		 internal const string MEMBER_INVESTMENTBOOKVALUE 				= "InvestmentBookValue";
		 internal const string MEMBER_YEAR 				= "Year";
		 internal const string MEMBER_PERIOD 				= "Period";
		 internal const string MEMBER_SCENARIO 				= "Scenario";
		 internal const string MEMBER_CHANGECOMMENT 				= "ChangeComment";
		 internal const string MEMBER_INITIALCONSOLIDATE 				= "InitialConsolidate";
		 internal const string MEMBER_CHANGETYPE 				= "ChangeType";
		 internal const string MEMBER_DEPRECIATE 				= "Depreciate";
		 internal const string MEMBER_GOODWILL 				= "Goodwill";
		 internal const string MEMBER_AMORTIZATIONTYPE 				= "AmortizationType";
		 internal const string MEMBER_AMORTIZATIONSTARTYEAR 				= "AmortizationStartYear";
		 internal const string MEMBER_AMORTIZATIONSTARTPERIOD 				= "AmortizationStartPeriod";
		 internal const string MEMBER_AMORTIZATIONENDYEAR 				= "AmortizationEndYear";
		 internal const string MEMBER_AMORTIZATIONENDPERIOD 				= "AmortizationEndPeriod";
		 internal const string MEMBER_DETAILACCOUNT 				= "DetailAccount";
		 internal const string MEMBER_DETAILCONTRAACCOUNT 				= "DetailContraAccount";
		 internal const string MEMBER_SEGMENT1 				= "Segment1";
		 internal const string MEMBER_PARTNERSEGMENT1 				= "PartnerSegment1";
		 internal const string MEMBER_SEGMENT2 				= "Segment2";
		 internal const string MEMBER_PARTNERSEGMENT2 				= "PartnerSegment2";
		 internal const string MEMBER_SEGMENT3 				= "Segment3";
		 internal const string MEMBER_PARTNERSEGMENT3 				= "PartnerSegment3";
		 internal const string MEMBER_AMORTIZATIONLEVEL 				= "AmortizationLevel";
		 internal const string MEMBER_INVESTMENTBOOKVALUETRANSLATED 				= "InvestmentBookValueTranslated";

    #endregion

		#region Properties
		/// <summary>
		/// Public read-only views of the column-name constants, so code outside the assembly can
		/// name columns without the internal MEMBER_ fields.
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
		#endregion

		/// <summary>
		/// Lists all 31 column names, the same set that RefreshMember reads and UpdateMember
		/// writes; a column added to one of those methods must also be added here.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID, MEMBER_IDPARTICIPATION, MEMBER_CHANGENUMBER, MEMBER_HOLDING, MEMBER_PURCHASED, MEMBER_PARTICIPATIONVALUE, MEMBER_CONTROL, MEMBER_INVESTMENTBOOKVALUE, MEMBER_YEAR, MEMBER_PERIOD, MEMBER_SCENARIO, MEMBER_CHANGECOMMENT, MEMBER_INITIALCONSOLIDATE, MEMBER_CHANGETYPE, MEMBER_DEPRECIATE, MEMBER_GOODWILL, MEMBER_AMORTIZATIONTYPE, MEMBER_AMORTIZATIONSTARTYEAR, MEMBER_AMORTIZATIONSTARTPERIOD, MEMBER_AMORTIZATIONENDYEAR, MEMBER_AMORTIZATIONENDPERIOD, MEMBER_DETAILACCOUNT, MEMBER_DETAILCONTRAACCOUNT, MEMBER_SEGMENT1, MEMBER_PARTNERSEGMENT1, MEMBER_SEGMENT2, MEMBER_PARTNERSEGMENT2, MEMBER_SEGMENT3, MEMBER_PARTNERSEGMENT3, MEMBER_AMORTIZATIONLEVEL, MEMBER_INVESTMENTBOOKVALUETRANSLATED};
		}

    #region instance variables
    /// <summary>
    /// Cached ObjectId built lazily by the Oid property from m_ID.
    /// </summary>
    private ZalneZa.Common.ObjectId _id;
    /// <summary>
    /// Created on first read of the Properties property; UpdateProperties only forwards to it when
    /// it exists.
    /// </summary>
    private Properties m_Properties;
		private System.Guid m_ID;
		private System.Guid m_IDParticipation;
		private int m_ChangeNumber;
		private string m_Holding = "";
		/// <summary>
		/// A new, never-loaded instance starts with the current local time here until RefreshMember
		/// or the setter replaces it.
		/// </summary>
		private System.DateTime m_Purchased = DateTime.Now;
		private double m_ParticipationValue;
		private double m_Control;
		private double m_InvestmentBookValue;
		private int m_Year;
		private string m_Period = "";
		private string m_Scenario = "";
		private string m_ChangeComment;
		private bool m_InitialConsolidate;
		private int m_ChangeType;
		private bool m_Depreciate;
		private double m_Goodwill;
		private int m_AmortizationType;
		/// <summary>
		/// Nullable year held as IntValue; UpdateMember writes DBNull when its Null flag is set,
		/// and RefreshMember calls SetNull on a DBNull column.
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
		/// Child collections stay null until their property getter first runs with a non-empty ID;
		/// Clear sets them back to null.
		/// </summary>
		private ApplicationParticipationReserves m_ApplicationParticipationReserves;
		private ApplicationParticipationEquitys m_ApplicationParticipationEquitys;
    /// <summary>
    /// Attachment collection cached by the ApplicationAttachments getter and dropped in
    /// OnRefreshComplete so a refresh reloads it.
    /// </summary>
    private ApplicationAttachments _aplicationAttachments;
    #endregion

    #region constructor
    /// <summary>
    /// Only the parent collection and the read-only flag go to the base; every field keeps its
    /// initializer until RefreshMember fills it.
    /// </summary>
    protected internal ApplicationParticipationChange(DataCollectionBase<ApplicationParticipationChange> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
    #endregion

		#region Identification

		/// <summary>
		/// The GUID from the ID column is the identity of this record; ID and Identification()
		/// return the same field.
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}


		/// <summary>
		/// Sets the identity without CanChange or SetChanged, unlike the public setters.
		/// </summary>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// Tells the base which column holds the identity returned by Identification().
		/// </summary>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		/// <summary>
		/// Returns true; IDParticipation's setter can move this record into a different
		/// participation's change collection.
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Records of this type have no display name, so an empty string is returned;
		/// MakeNameUnique also returns false, so no name uniqueness is applied.
		/// </summary>
		public override string IdentificationName()
		{
			return String.Empty;
		}

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		#endregion

		#region Clean
		/// <summary>
		/// Passes the update to the Properties object only if the Properties getter has already
		/// created it.
		/// </summary>
		protected override void UpdateProperties()
		{
			if (m_Properties != null)
			{
				m_Properties.Update();
			}
		}

/// <summary>
/// Update collections that only have IDs
/// </summary>
		protected override void RefreshCollections()
		{
			// A record without an identity has no stored children to reload, so nothing is
			// refreshed.
			if (ID == Guid.Empty)
			{
				return;
			}
// Only collections already loaded are refreshed; unloaded ones read fresh data on first access
// anyway.
if (m_ApplicationParticipationReserves != null) 
		{
			this.m_ApplicationParticipationReserves.ForceRefresh();
		}
if (m_ApplicationParticipationEquitys != null) 
		{
			this.m_ApplicationParticipationEquitys.ForceRefresh();
		}
}

		protected override bool MakeNameUnique()
		{
			return false;
		}

   /// <summary>
   /// base.Clear runs first, then the fields are reset to the same defaults the field initializers
   /// use; m_ID, m_Purchased and the double fields are not touched here.
   /// </summary>
   protected internal override void Clear()
		{
			base.Clear();
			m_IDParticipation = Guid.Empty;
			m_ChangeNumber = 0;
			m_Holding = "";
			m_Year = 0;
			m_Period = "";
			m_Scenario = "";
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
      
// Dropping the child collections makes their getters rebuild them with the current ID on next
// access.
this.m_ApplicationParticipationReserves = null;
this.m_ApplicationParticipationEquitys = null;
		}

    /// <summary>
    /// Returns false, so this type is loaded eagerly; LoadLazy below has an empty body.
    /// </summary>
    internal override bool SupportLazyLoading()
		{
			return false;
		}
		#endregion

		#region Refresh

 /// <summary>
 /// Copies one data row into the fields. Columns read without a DBNull check (ID, ChangeNumber,
 /// Holding, Purchased and the other non-nullable ones) throw on a DBNull value, from the cast or
 /// the conversion. The nullable columns are tested first; for example, a DBNull ChangeComment
 /// becomes null, and a DBNull AmortizationStartYear calls SetNull on the IntValue.
 /// </summary>
 internal override void RefreshMember(DataRow dr)
		{
			// GUIDs go through the string form before DWConvertion.ToGuid, so the column may hold
			// either a Guid or its text.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDParticipation = DWConvertion.ToGuid(dr[MEMBER_IDPARTICIPATION].ToString());
			m_ChangeNumber = Convert.ToInt32(dr[MEMBER_CHANGENUMBER]);
			m_Holding = (string)dr[MEMBER_HOLDING];
			m_Purchased = (System.DateTime)dr[MEMBER_PURCHASED];
			m_ParticipationValue = Convert.ToDouble(dr[MEMBER_PARTICIPATIONVALUE]);
			m_Control = Convert.ToDouble(dr[MEMBER_CONTROL]);
			m_InvestmentBookValue = Convert.ToDouble(dr[MEMBER_INVESTMENTBOOKVALUE]);
			m_Year = Convert.ToInt32(dr[MEMBER_YEAR]);
			m_Period = (string)dr[MEMBER_PERIOD];
			m_Scenario = (string)dr[MEMBER_SCENARIO];
			if(!(dr[MEMBER_CHANGECOMMENT] is DBNull)) { m_ChangeComment = (string)dr[MEMBER_CHANGECOMMENT]; } else { m_ChangeComment = null; }
			// Booleans go through DWConvertion.ToBoolean rather than a direct cast.
			m_InitialConsolidate = DWConvertion.ToBoolean(dr[MEMBER_INITIALCONSOLIDATE]);
			m_ChangeType = Convert.ToInt32(dr[MEMBER_CHANGETYPE]);
			m_Depreciate = DWConvertion.ToBoolean(dr[MEMBER_DEPRECIATE]);
			m_Goodwill = Convert.ToDouble(dr[MEMBER_GOODWILL]);
			m_AmortizationType = Convert.ToInt32(dr[MEMBER_AMORTIZATIONTYPE]);
			// The IntValue instance is kept and only its Value or null state changes.
			if(!(dr[MEMBER_AMORTIZATIONSTARTYEAR] is DBNull)) { m_AmortizationStartYear.Value = Convert.ToInt32(dr[MEMBER_AMORTIZATIONSTARTYEAR]); } else { m_AmortizationStartYear.SetNull(); }
			if(!(dr[MEMBER_AMORTIZATIONSTARTPERIOD] is DBNull)) { m_AmortizationStartPeriod = (string)dr[MEMBER_AMORTIZATIONSTARTPERIOD]; } else { m_AmortizationStartPeriod = null; }
			if(!(dr[MEMBER_AMORTIZATIONENDYEAR] is DBNull)) { m_AmortizationEndYear.Value = Convert.ToInt32(dr[MEMBER_AMORTIZATIONENDYEAR]); } else { m_AmortizationEndYear.SetNull(); }
			if(!(dr[MEMBER_AMORTIZATIONENDPERIOD] is DBNull)) { m_AmortizationEndPeriod = (string)dr[MEMBER_AMORTIZATIONENDPERIOD]; } else { m_AmortizationEndPeriod = null; }
			if(!(dr[MEMBER_DETAILACCOUNT] is DBNull)) { m_DetailAccount = (string)dr[MEMBER_DETAILACCOUNT]; } else { m_DetailAccount = null; }
			if(!(dr[MEMBER_DETAILCONTRAACCOUNT] is DBNull)) { m_DetailContraAccount = (string)dr[MEMBER_DETAILCONTRAACCOUNT]; } else { m_DetailContraAccount = null; }
			if(!(dr[MEMBER_SEGMENT1] is DBNull)) { m_Segment1 = (string)dr[MEMBER_SEGMENT1]; } else { m_Segment1 = null; }
			if(!(dr[MEMBER_PARTNERSEGMENT1] is DBNull)) { m_PartnerSegment1 = (string)dr[MEMBER_PARTNERSEGMENT1]; } else { m_PartnerSegment1 = null; }
			if(!(dr[MEMBER_SEGMENT2] is DBNull)) { m_Segment2 = (string)dr[MEMBER_SEGMENT2]; } else { m_Segment2 = null; }
			if(!(dr[MEMBER_PARTNERSEGMENT2] is DBNull)) { m_PartnerSegment2 = (string)dr[MEMBER_PARTNERSEGMENT2]; } else { m_PartnerSegment2 = null; }
			if(!(dr[MEMBER_SEGMENT3] is DBNull)) { m_Segment3 = (string)dr[MEMBER_SEGMENT3]; } else { m_Segment3 = null; }
			if(!(dr[MEMBER_PARTNERSEGMENT3] is DBNull)) { m_PartnerSegment3 = (string)dr[MEMBER_PARTNERSEGMENT3]; } else { m_PartnerSegment3 = null; }
			if(!(dr[MEMBER_AMORTIZATIONLEVEL] is DBNull)) { m_AmortizationLevel = (string)dr[MEMBER_AMORTIZATIONLEVEL]; } else { m_AmortizationLevel = null; }
			// Read without a DBNull check, like the other double columns.
			m_InvestmentBookValueTranslated = Convert.ToDouble(dr[MEMBER_INVESTMENTBOOKVALUETRANSLATED]);
		}
		#endregion

		#region Update		
		/// <summary>
		/// Writes each field into arr at the position of its column in dt, looked up by name each
		/// time; the column order in dt doesn't matter, but a column missing from dt yields index
		/// -1.
		/// </summary>
		protected override void UpdateMember(DataTable dt,ref object[] arr)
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
			arr[dt.Columns.IndexOf(MEMBER_CHANGECOMMENT)] = m_ChangeComment;
			arr[dt.Columns.IndexOf(MEMBER_INITIALCONSOLIDATE)] = m_InitialConsolidate;
			arr[dt.Columns.IndexOf(MEMBER_CHANGETYPE)] = m_ChangeType;
			arr[dt.Columns.IndexOf(MEMBER_DEPRECIATE)] = m_Depreciate;
			arr[dt.Columns.IndexOf(MEMBER_GOODWILL)] = m_Goodwill;
			arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONTYPE)] = m_AmortizationType;
			// An IntValue in the null state is stored as DBNull.Value; otherwise its Value is
			// stored.
			if (m_AmortizationStartYear.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONSTARTYEAR)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONSTARTYEAR)] = m_AmortizationStartYear.Value;
			}
			// String fields are assigned as they are, so a null reference is placed in the array
			// directly, without a DBNull substitution.
			arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONSTARTPERIOD)] = m_AmortizationStartPeriod;
			if (m_AmortizationEndYear.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONENDYEAR)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONENDYEAR)] = m_AmortizationEndYear.Value;
			}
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

		/// <summary>
		/// No work follows the row write for this type.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}
		#endregion

		/// <summary>
		/// The IsValid branch has an empty body, so no lazy data is loaded.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}

		/// <summary>
		/// Only a recursive unload reaches the child collections; a non-recursive call does nothing
		/// because this type holds no lazy fields of its own.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				// clear lazy load properties recursive
				if(m_ApplicationParticipationReserves != null)
				{
					m_ApplicationParticipationReserves.UnloadLazyProperties(true);
				}
				if(m_ApplicationParticipationEquitys != null)
				{
					m_ApplicationParticipationEquitys.UnloadLazyProperties(true);
				}
			}
		}

		#region Update and Delete
		/// <summary>
		/// Returns true when the record is invalid, skipping both itself and its children. A valid
		/// record calls Update only if it is checked out or new. It then, if recursive, saves
		/// reserves and then equities, stopping with false at the first failure. The record is
		/// saved before its children, and collections never loaded are skipped.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					// A failed Update stops here, so no child is saved after its parent failed.
					if (Update(throwException) == false)
					{
						return false;
					}
				}
				if(recursive && m_ApplicationParticipationReserves != null)
				{
					if (m_ApplicationParticipationReserves.UpdateChilds(recursive, throwException) == false)
						{ return false; }
				}
				if(recursive && m_ApplicationParticipationEquitys != null)
				{
					if (m_ApplicationParticipationEquitys.UpdateChilds(recursive, throwException) == false)
						{ return false; }
				}
			}
			return true;
		}
		#endregion

		#region AccessCheckers
		#endregion
    #region public members
    public Guid ID { get { return m_ID; } }

    /// <summary>
    /// Built from m_ID on the first read and reused after that; the ?? assignment creates it only
    /// once.
    /// </summary>
    public ZalneZa.Common.ObjectId Oid
    {
        get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); }
    }

    /// <summary>
    /// Not cached: each read asks the factory for a new history collection tied to this record.
    /// </summary>
    public ApplicationParticipationChangeHistories History
    {
      get
      {
        ApplicationParticipationChangeHistories theHistories = this.Root().Factory.CreateApplicationParticipationChangeHistories(this.Root(), this);
        return theHistories;
      }
    }

		/// <summary>
		/// Created on first read with the root and initialised with this record; later reads return
		/// the same instance.
		/// </summary>
		public Properties Properties
		{
			get
			{
				if (m_Properties == null)
				{
					m_Properties = new Properties(this.Root());
					m_Properties.Init(this);
				}
				return m_Properties;
			}
		}

		/// <summary>
		/// The foreign key to the owning participation. The setter checks the refresh flag and
		/// CanChange like every setter, and also re-parents this record.
		/// </summary>
		public Guid IDParticipation
		{
			get
			{
				OnAccess();
				return m_IDParticipation;
			}
			set
			{
					// When the root allows it, OnAccess runs before the write so pending member
					// data is loaded before it can overwrite the new value. The same step precedes
					// every setter below.
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				// If CanChange(true) refuses, the value is silently dropped and SetChanged isn't
				// called; the setters below share this rule.
				if (CanChange(true))
				{
					// The field must be set before the Participation lookup below, because that
					// getter resolves the participation from m_IDParticipation.
					m_IDParticipation = value;
					// Re-parents only when the new participation exists and this record isn't
					// already in its change collection, so setting the same ID again doesn't move
					// the record.
					if (Participation != null && !(this.Parent.Equals(this.Participation.ApplicationParticipationChanges)))
					{
						ApplicationContext.Log.Debug(this.GetType(), 101, "ApplicationParticipationChange {0} is changing Parent to {1}",
						this.Identification(), this.Participation.Identification());
						this.Parent = this.Participation.ApplicationParticipationChanges;
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Resolves m_IDParticipation to an object: first the root cache, and on a miss a new
		/// participation collection filtered on the upper-case ID. An empty ID returns null without
		/// a lookup. The getter doesn't call OnAccess, unlike the value properties.
		/// </summary>
		public ApplicationParticipation Participation
		{
			get
			{
          if (this.m_IDParticipation != Guid.Empty)
          {
              ITreeBase theITB = this.Root().Cache.GetObject(this.m_IDParticipation);
              if (theITB is ApplicationParticipation)
              {
                  return (ApplicationParticipation)theITB;
              }
              else
              {
                  // The temporary collection gets no parent and this record's read-only flag; the
                  // result is taken by indexing it with the same GUID.
                  ApplicationParticipations theC = this.Root().Factory.CreateApplicationParticipations(null, this.IsReadOnly);
                  theC.Init(WC_PREFIX + "ID" + "='" + m_IDParticipation.ToString().ToUpper() + "'");
                  return theC[m_IDParticipation];
              }
          }
          else
          {
              return null;
          }
			}
		}

		/// <summary>
		/// The value properties from here on share one rule: the getter calls OnAccess before
		/// returning the field; the setter is the guarded write described for IDParticipation.
		/// </summary>
		public int ChangeNumber
		{
			get
			{
				OnAccess();
				return m_ChangeNumber;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_ChangeNumber = value;
					SetChanged();
				}
			}
		}

		public string Holding
		{
			get
			{
				OnAccess();
				return m_Holding;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_Holding = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Holds DateTime.Now from the field initializer until a row is read or a value is set.
		/// </summary>
		public DateTime Purchased
		{
			get
			{
				OnAccess();
				return m_Purchased;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_Purchased = value;
					SetChanged();
				}
			}
		}

		public double ParticipationValue
		{
			get
			{
				OnAccess();
				return m_ParticipationValue;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_ParticipationValue = value;
					SetChanged();
				}
			}
		}

		public double Control
		{
			get
			{
				OnAccess();
				return m_Control;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_Control = value;
					SetChanged();
				}
			}
		}

		public double InvestmentBookValue
		{
			get
			{
				OnAccess();
				return m_InvestmentBookValue;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_InvestmentBookValue = value;
					SetChanged();
				}
			}
		}

		public int Year
		{
			get
			{
				OnAccess();
				return m_Year;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_Year = value;
					SetChanged();
				}
			}
		}

		public string Period
		{
			get
			{
				OnAccess();
				return m_Period;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_Period = value;
					SetChanged();
				}
			}
		}

		public string Scenario
		{
			get
			{
				OnAccess();
				return m_Scenario;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_Scenario = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// One of the nullable text columns: null here is written back to the array as null, and a
		/// DBNull column reads back as null.
		/// </summary>
		public string ChangeComment
		{
			get
			{
				OnAccess();
				return m_ChangeComment;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_ChangeComment = value;
					SetChanged();
				}
			}
		}

		public bool InitialConsolidate
		{
			get
			{
				OnAccess();
				return m_InitialConsolidate;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_InitialConsolidate = value;
					SetChanged();
				}
			}
		}

		public int ChangeType
		{
			get
			{
				OnAccess();
				return m_ChangeType;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_ChangeType = value;
					SetChanged();
				}
			}
		}

		public bool Depreciate
		{
			get
			{
				OnAccess();
				return m_Depreciate;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_Depreciate = value;
					SetChanged();
				}
			}
		}

		public double Goodwill
		{
			get
			{
				OnAccess();
				return m_Goodwill;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_Goodwill = value;
					SetChanged();
				}
			}
		}

		public int AmortizationType
		{
			get
			{
				OnAccess();
				return m_AmortizationType;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_AmortizationType = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// The setter replaces the whole IntValue; a null state must be set on an IntValue, since
		/// RefreshMember and UpdateMember test its Null flag rather than a null reference.
		/// </summary>
		public IntValue AmortizationStartYear
		{
			get
			{
				OnAccess();
				return m_AmortizationStartYear;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_AmortizationStartYear = value;
					SetChanged();
				}
			}
		}

		public string AmortizationStartPeriod
		{
			get
			{
				OnAccess();
				return m_AmortizationStartPeriod;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_AmortizationStartPeriod = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Follows the same IntValue rules as AmortizationStartYear; Clear and RefreshMember use
		/// SetNull on it rather than assigning null.
		/// </summary>
		public IntValue AmortizationEndYear
		{
			get
			{
				OnAccess();
				return m_AmortizationEndYear;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_AmortizationEndYear = value;
					SetChanged();
				}
			}
		}

		public string AmortizationEndPeriod
		{
			get
			{
				OnAccess();
				return m_AmortizationEndPeriod;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_AmortizationEndPeriod = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// The account, segment, partner segment and level strings that follow are nullable columns
		/// with the same DBNull-to-null read as ChangeComment.
		/// </summary>
		public string DetailAccount
		{
			get
			{
				OnAccess();
				return m_DetailAccount;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_DetailAccount = value;
					SetChanged();
				}
			}
		}

		public string DetailContraAccount
		{
			get
			{
				OnAccess();
				return m_DetailContraAccount;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_DetailContraAccount = value;
					SetChanged();
				}
			}
		}

		public string Segment1
		{
			get
			{
				OnAccess();
				return m_Segment1;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_Segment1 = value;
					SetChanged();
				}
			}
		}

		public string PartnerSegment1
		{
			get
			{
				OnAccess();
				return m_PartnerSegment1;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_PartnerSegment1 = value;
					SetChanged();
				}
			}
		}

		public string Segment2
		{
			get
			{
				OnAccess();
				return m_Segment2;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_Segment2 = value;
					SetChanged();
				}
			}
		}

		public string PartnerSegment2
		{
			get
			{
				OnAccess();
				return m_PartnerSegment2;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_PartnerSegment2 = value;
					SetChanged();
				}
			}
		}

		public string Segment3
		{
			get
			{
				OnAccess();
				return m_Segment3;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_Segment3 = value;
					SetChanged();
				}
			}
		}

		public string PartnerSegment3
		{
			get
			{
				OnAccess();
				return m_PartnerSegment3;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_PartnerSegment3 = value;
					SetChanged();
				}
			}
		}

		public string AmortizationLevel
		{
			get
			{
				OnAccess();
				return m_AmortizationLevel;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_AmortizationLevel = value;
					SetChanged();
				}
			}
		}

		public double InvestmentBookValueTranslated
		{
			get
			{
				OnAccess();
				return m_InvestmentBookValueTranslated;
			}
			set
			{
					if (this.Root().AllowSetterToRefreshMember)
					{
							OnAccess();
					}
				if (CanChange(true))
				{
					m_InvestmentBookValueTranslated = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns null while the record has no identity and the collection was never created.
		/// Otherwise it is created once with this record as parent and filtered on the IDPartChange
		/// column.
		/// </summary>
		public ApplicationParticipationReserves ApplicationParticipationReserves
		{
			get
			{
				// object has not been read from database and set it as childs parent
			if (m_ApplicationParticipationReserves == null && Identification() != Guid.Empty)
			{
			m_ApplicationParticipationReserves = this.Root().Factory.CreateApplicationParticipationReserves(this, this.IsReadOnly);
			// The second argument passes !IsNew, so the collection is told whether this record is
			// already stored.
			m_ApplicationParticipationReserves.Init(WC_PREFIX + "IDPartChange" + "='" + this.Identification().ToString().ToUpper() + "'",!IsNew );
			}
			return m_ApplicationParticipationReserves;
			}
		}

		public ApplicationParticipationEquitys ApplicationParticipationEquitys
		{
			get
			{
				// object has not been read from database and set it as childs parent
			if (m_ApplicationParticipationEquitys == null && Identification() != Guid.Empty)
			{
			// Built the same way as the reserves collection, with the same IDPartChange filter on
			// this record's ID.
			m_ApplicationParticipationEquitys = this.Root().Factory.CreateApplicationParticipationEquitys(this, this.IsReadOnly);
			m_ApplicationParticipationEquitys.Init(WC_PREFIX + "IDPartChange" + "='" + this.Identification().ToString().ToUpper() + "'",!IsNew );
			}
			return m_ApplicationParticipationEquitys;
			}
		}

    /// <summary>
    /// Created on first read through Metadata.Factory with the participation's BookingStore. It
    /// depends on Participation being non-null, that is, on IDParticipation being set. The filter
    /// matches IDApplicationObject against the text of Oid.
    /// </summary>
    public ApplicationAttachments ApplicationAttachments
    {
        get
        {
            if (_aplicationAttachments == null)
            {
                _aplicationAttachments = Metadata.Factory.CreateApplicationAttachments(Participation.BookingStore, this.IsReadOnly);
                _aplicationAttachments.Init(String.Format("{0}{1}='{2}'",
                                                          WC_PREFIX,
                                                          "IDApplicationObject", Oid));
            }
            return _aplicationAttachments;
        }
    }

    /// <summary>
    /// Runs the base completion first, then drops the cached attachments so the next read rebuilds
    /// them from the refreshed data.
    /// </summary>
    protected override void OnRefreshComplete()
    {
        base.OnRefreshComplete();
        _aplicationAttachments = null;
    }
    #endregion
	}
}
