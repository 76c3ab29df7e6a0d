/*
 * Maps one booking record between a database row and typed fields, and links it to its related
 * objects. RefreshMember reads a DataRow into the fields. It turns DBNull into null strings,
 * Guid.Empty, or the SetNull state of the IntValue, BoolValue and DateTimeValue wrappers.
 * UpdateMember reverses those mappings into a value array indexed by column. Most public getters
 * call OnAccess first. Setters assign and call SetChanged only when CanChange(true) returns true.
 * Related store, type and module objects are looked up by GUID in Root().Cache, falling back to a
 * filtered collection. The child ApplicationBookingAccountings collection is created on demand and
 * saved after this record in UpdateWithChildCollections.
 */
namespace AlnoLix.Tree
{
	using System;

  public class ApplicationBookingData : DataObjectBase
	{
		internal	    const string							CLASSNAME				= "ApplicationBookingData";
		/// <summary>
		/// Returned by both ObjectType and the static ObjectName, so instance and type-level
		/// lookups report the same type string.
		/// </summary>
		internal	    const string							OBJECT_TYPE				= "ApplicationBookingData";
		/// <summary>
		/// Returned by IsSsoMember.
		/// </summary>
		internal			const bool								OBJECTGROUP_SSO		= false;
		/// <summary>
		/// The MEMBER_ constants are the column names that RefreshMember reads from and
		/// UpdateMember writes to. Changing a value changes which column is used in both directions
		/// and in DataMembers.
		/// </summary>
		internal      const string              MEMBER_ID       = "ID";
		internal      const string              MEMBER_IDAPPLICATIONBOOKINGSTORE = "IDApplicationBookingStore";
		internal      const string              MEMBER_IDBOOKINGTYPE = "IDBookingType";
		internal      const string              MEMBER_IDAPPLICATIONBOOKINGMODULE = "IDApplicationBookingModule";
		internal      const string              MEMBER_BOOKINGNUMBER = "BookingNumber";
		internal      const string              MEMBER_YEAR = "Year";
		internal      const string              MEMBER_PERIOD = "Period";
		internal      const string              MEMBER_SCENARIO = "Scenario";
		internal      const string              MEMBER_CURRENCY = "Currency";
		internal      const string              MEMBER_LEVELINFO = "LevelInfo";
		internal      const string              MEMBER_GROUPINFO = "GroupInfo";
		internal      const string              MEMBER_CATEGORY = "Category";
		internal      const string              MEMBER_DESCRIPTION = "Description";
		internal      const string              MEMBER_BOOKINGDATE = "BookingDate";
		internal      const string              MEMBER_CANCELDATE = "CancelDate";
		internal      const string              MEMBER_BOOKINGUSER = "BookingUser";
		internal      const string              MEMBER_CANCELUSER = "CancelUser";
		internal      const string              MEMBER_CANCELLED = "Cancelled";
		internal      const string              MEMBER_AUTOBOOKING = "AutoBooking";
		internal      const string              MEMBER_TEMPLATENAME = "TemplateName";
		internal      const string              MEMBER_PUBLICTEMPLATE = "PublicTemplate";
		internal      const string              MEMBER_STAGE = "Stage";
		internal      const string              MEMBER_REFERENCEBOOKING = "ReferenceBooking";
		internal      const string              MEMBER_REFERENCEOPERATIONJOURNAL = "ReferenceOperationJournal";
		internal      const string              MEMBER_OPERATIONCODE = "OperationCode";
		internal      const string              MEMBER_SIMULATION = "Simulation";
		internal      const string              MEMBER_ORIGINALCATEGORY = "OriginalCategory";
		internal      const string              MEMBER_STARTYEAR = "StartYear";
		internal      const string              MEMBER_STARTPERIOD = "StartPeriod";
		internal      const string              MEMBER_ENDYEAR = "EndYear";
		internal      const string              MEMBER_ENDPERIOD = "EndPeriod";
		internal      const string              MEMBER_CANCELYEAR = "CancelYear";
		internal      const string              MEMBER_CANCELPERIOD = "CancelPeriod";
		internal      const string              MEMBER_CARRYFORWARD = "CarryForward";
		internal      const string              MEMBER_RECURRINGREFERENCE = "RecurringReference";
		internal      const string              MEMBER_PARTICIPATIONREFERENCE = "ParticipationReference";
		internal      const string              MEMBER_AUDITCHECKSUM = "AuditChecksum";

		/// <summary>
		/// Set only by RefreshMember and the internal Identification(Guid) overload. Clear in this
		/// class does not assign it, and an unsaved record keeps Guid.Empty here.
		/// </summary>
		private System.Guid m_ID;
		private System.Guid m_IDApplicationBookingStore;
		private System.Guid m_IDBookingType;
		/// <summary>
		/// Guid.Empty stands for "no module". UpdateMember writes it as DBNull and RefreshMember
		/// maps DBNull back to Guid.Empty.
		/// </summary>
		private System.Guid m_IDApplicationBookingModule;
		private int m_BookingNumber;
		private int m_Year;
		/// <summary>
		/// These four strings and m_BookingUser start as string.Empty because RefreshMember casts
		/// their columns without a DBNull check. The strings left uninitialised are the nullable
		/// columns.
		/// </summary>
		private string m_Period = string.Empty;
		private string m_Scenario = string.Empty;
		private string m_Currency = string.Empty;
		private string m_LevelInfo = string.Empty;
		private string m_GroupInfo;
		private string m_Category;
		private string m_Description;
		/// <summary>
		/// Set when the object is constructed, and overwritten by RefreshMember. Clear in this
		/// class does not reset it.
		/// </summary>
		private System.DateTime m_BookingDate = System.DateTime.Now;
		/// <summary>
		/// Nullable columns of value type use wrapper objects whose Null flag UpdateMember checks
		/// to write DBNull. RefreshMember and Clear change the existing wrapper through Value or
		/// SetNull rather than replacing it.
		/// </summary>
		private DateTimeValue m_CancelDate = new DateTimeValue(DateTimeValue.DefaultValue, false);
		private string m_BookingUser = string.Empty;
		private string m_CancelUser;
		private bool m_Cancelled;
		private bool m_AutoBooking;
		private string m_TemplateName;
		private BoolValue m_PublicTemplate = new BoolValue(BoolValue.DefaultValue, false);
		private string m_Stage;
		/// <summary>
		/// Optional references use Guid.Empty for "none", mirrored to DBNull on write, the same way
		/// as m_IDApplicationBookingModule.
		/// </summary>
		private System.Guid m_ReferenceBooking;
		private System.Guid m_ReferenceOperationJournal;
		private string m_OperationCode;
		private bool m_Simulation;
		private string m_OriginalCategory;
		private IntValue m_StartYear = new IntValue(IntValue.DefaultValue, false);
		private string m_StartPeriod;
		private IntValue m_EndYear = new IntValue(IntValue.DefaultValue, false);
		private string m_EndPeriod;
		private IntValue m_CancelYear = new IntValue(IntValue.DefaultValue, false);
		private string m_CancelPeriod;
		private BoolValue m_CarryForward = new BoolValue(BoolValue.DefaultValue, false);
		private System.Guid m_RecurringReference;
		private System.Guid m_ParticipationReference;
		private string m_AuditChecksum;
		/// <summary>
		/// Null until the ApplicationBookingAccountings property first builds it for a record with
		/// an identification. Clear sets it back to null.
		/// </summary>
		private ApplicationBookingAccountings	m_ApplicationBookingAccountings;

		/// <summary>
		/// Public accessors for the internal column-name constants, so code outside the assembly
		/// can name columns without the constants being public.
		/// </summary>
		public static string Property_ID { get {return (MEMBER_ID);} }
		public static string Property_IDApplicationBookingStore { get {return(MEMBER_IDAPPLICATIONBOOKINGSTORE);} }
		public static string Property_IDBookingType { get {return(MEMBER_IDBOOKINGTYPE);} }
		public static string Property_IDApplicationBookingModule { get {return(MEMBER_IDAPPLICATIONBOOKINGMODULE);} }
		public static string Property_BookingNumber { get {return(MEMBER_BOOKINGNUMBER);} }
		public static string Property_Year { get {return(MEMBER_YEAR);} }
		public static string Property_Period { get {return(MEMBER_PERIOD);} }
		public static string Property_Scenario { get {return(MEMBER_SCENARIO);} }
		public static string Property_Currency { get {return(MEMBER_CURRENCY);} }
		public static string Property_LevelInfo { get {return(MEMBER_LEVELINFO);} }
		public static string Property_GroupInfo { get {return(MEMBER_GROUPINFO);} }
		public static string Property_Category { get {return(MEMBER_CATEGORY);} }
		public static string Property_Description { get {return(MEMBER_DESCRIPTION);} }
		public static string Property_BookingDate { get {return(MEMBER_BOOKINGDATE);} }
		public static string Property_CancelDate { get {return(MEMBER_CANCELDATE);} }
		public static string Property_BookingUser { get {return(MEMBER_BOOKINGUSER);} }
		public static string Property_CancelUser { get {return(MEMBER_CANCELUSER);} }
		public static string Property_Cancelled { get {return(MEMBER_CANCELLED);} }
		public static string Property_AutoBooking { get {return(MEMBER_AUTOBOOKING);} }
		public static string Property_TemplateName { get {return(MEMBER_TEMPLATENAME);} }
		public static string Property_PublicTemplate { get {return(MEMBER_PUBLICTEMPLATE);} }
		public static string Property_Stage { get {return(MEMBER_STAGE);} }
		public static string Property_ReferenceBooking { get {return(MEMBER_REFERENCEBOOKING);} }
		public static string Property_ReferenceOperationJournal { get {return(MEMBER_REFERENCEOPERATIONJOURNAL);} }
		public static string Property_OperationCode { get {return(MEMBER_OPERATIONCODE);} }
		public static string Property_Simulation { get {return(MEMBER_SIMULATION);} }
		public static string Property_OriginalCategory { get {return(MEMBER_ORIGINALCATEGORY);} }
		public static string Property_StartYear { get {return(MEMBER_STARTYEAR);} }
		public static string Property_StartPeriod { get {return(MEMBER_STARTPERIOD);} }
		public static string Property_EndYear { get {return(MEMBER_ENDYEAR);} }
		public static string Property_EndPeriod { get {return(MEMBER_ENDPERIOD);} }
		public static string Property_CancelYear { get {return(MEMBER_CANCELYEAR);} }
		public static string Property_CancelPeriod { get {return(MEMBER_CANCELPERIOD);} }
		public static string Property_CarryForward { get {return(MEMBER_CARRYFORWARD);} }
		public static string Property_RecurringReference { get {return(MEMBER_RECURRINGREFERENCE);} }
		public static string Property_ParticipationReference { get {return(MEMBER_PARTICIPATIONREFERENCE);} }
		public static string Property_AuditChecksum { get {return(MEMBER_AUDITCHECKSUM);} }
		
		/// <summary>
		/// Builds a new StringCollection on every call with all 37 column names, so a caller that
		/// edits the result affects no other caller. A new column must be added here as well as in
		/// RefreshMember and UpdateMember.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return (new System.Collections.Specialized.StringCollection() 
			{  
				MEMBER_ID, 
				MEMBER_IDAPPLICATIONBOOKINGSTORE, 
				MEMBER_IDBOOKINGTYPE, 
				MEMBER_IDAPPLICATIONBOOKINGMODULE, 
				MEMBER_BOOKINGNUMBER, 
				MEMBER_YEAR, 
				MEMBER_PERIOD, 
				MEMBER_SCENARIO, 
				MEMBER_CURRENCY, 
				MEMBER_LEVELINFO, 
				MEMBER_GROUPINFO, 
				MEMBER_CATEGORY, 
				MEMBER_DESCRIPTION, 
				MEMBER_BOOKINGDATE, 
				MEMBER_CANCELDATE, 
				MEMBER_BOOKINGUSER, 
				MEMBER_CANCELUSER, 
				MEMBER_CANCELLED, 
				MEMBER_AUTOBOOKING, 
				MEMBER_TEMPLATENAME, 
				MEMBER_PUBLICTEMPLATE, 
				MEMBER_STAGE, 
				MEMBER_REFERENCEBOOKING, 
				MEMBER_REFERENCEOPERATIONJOURNAL, 
				MEMBER_OPERATIONCODE, 
				MEMBER_SIMULATION, 
				MEMBER_ORIGINALCATEGORY, 
				MEMBER_STARTYEAR, 
				MEMBER_STARTPERIOD, 
				MEMBER_ENDYEAR, 
				MEMBER_ENDPERIOD, 
				MEMBER_CANCELYEAR, 
				MEMBER_CANCELPERIOD, 
				MEMBER_CARRYFORWARD, 
				MEMBER_RECURRINGREFERENCE, 
				MEMBER_PARTICIPATIONREFERENCE, 
				MEMBER_AUDITCHECKSUM
			});
		}

		/// <summary>
		/// Only reachable inside the assembly or from derived types; the parent collection and
		/// read-only flag go straight to the base class.
		/// </summary>
		protected internal ApplicationBookingData(DataCollectionBase Parent, bool ReadOnly):base(Parent,ReadOnly)
		{
		}
		/// <summary>
		/// Returns the raw field without calling OnAccess, unlike most property getters.
		/// </summary>
		public override System.Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}
		
		/// <summary>
		/// Names the key column that the WC_PREFIX filters elsewhere in this class compare against,
		/// e.g. ID='&lt;upper-case GUID&gt;'.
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
		/// Returns true; the Parent property still casts m_Parent to ApplicationBookingDatas.
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// The record has no display name, which fits MakeNameUnique returning false.
		/// </summary>
		public override string IdentificationName()
		{
			return string.Empty;
		}

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		
		/// <summary>
		/// An unsaved record (ID is Guid.Empty) has nothing to refresh. Otherwise only an already
		/// created accountings collection is refreshed; none is created here.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == System.Guid.Empty)
			{
				return;
			}
			if (m_ApplicationBookingAccountings != null)
			{
				m_ApplicationBookingAccountings.ForceRefresh();
			}

		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Calls base.Clear first, then resets each field to the same default it has at
		/// construction or after a DBNull read. Strings that start empty go back to string.Empty,
		/// nullable strings to null, GUIDs to Guid.Empty and wrappers to their null state. Dropping
		/// the child collection makes the next ApplicationBookingAccountings read build a fresh
		/// one.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDApplicationBookingStore = System.Guid.Empty;
			m_IDBookingType = System.Guid.Empty;
			m_IDApplicationBookingModule = System.Guid.Empty;
			m_BookingNumber = 0;
			m_Year = 0;
			m_Period = string.Empty;
			m_Scenario = string.Empty;
			m_Currency = string.Empty;
			m_LevelInfo = string.Empty;
			m_GroupInfo = null;
			m_Category = null;
			m_Description = null;
			m_CancelDate.SetNull();
			m_BookingUser = string.Empty;
			m_CancelUser = null;
			m_Cancelled = false;
			m_AutoBooking = false;
			m_TemplateName = null;
			m_PublicTemplate.SetNull();
			m_Stage = null;
			m_ReferenceBooking = System.Guid.Empty;
			m_ReferenceOperationJournal = System.Guid.Empty;
			m_OperationCode = null;
			m_Simulation = false;
			m_OriginalCategory = null;
			m_StartYear.SetNull();
			m_StartPeriod = null;
			m_EndYear.SetNull();
			m_EndPeriod = null;
			m_CancelYear.SetNull();
			m_CancelPeriod = null;
			m_CarryForward.SetNull();
			m_RecurringReference = System.Guid.Empty;
			m_ParticipationReference = System.Guid.Empty;
			m_AuditChecksum = null;
			m_ApplicationBookingAccountings = null;
		}

		/// <summary>
		/// No member is loaded lazily, so LoadLazy has nothing to fill.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Columns read without a DBNull check must hold values in the row. These are ID, the store
		/// and type GUIDs, BookingNumber, Year, Period, Scenario, Currency, LevelInfo, BookingDate,
		/// BookingUser, Cancelled, AutoBooking and Simulation. A DBNull in a string or int column
		/// makes the cast or Convert.ToInt32 throw InvalidCastException.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// GUID columns are converted through their string form, so the column may hold a Guid
			// or a GUID string.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDApplicationBookingStore = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONBOOKINGSTORE].ToString());
			m_IDBookingType = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDBOOKINGTYPE].ToString());
			// Every optional column follows this pattern: test for DBNull first, then convert;
			// otherwise store the "none" value for that field type.
			if (!(dr[MEMBER_IDAPPLICATIONBOOKINGMODULE] is System.DBNull))
			{
				m_IDApplicationBookingModule = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONBOOKINGMODULE].ToString());
			}
			else
			{
				m_IDApplicationBookingModule = System.Guid.Empty;
			}
			// Convert.ToInt32 accepts any numeric column type, e.g. a decimal 42 or a long 42 both
			// become 42.
			m_BookingNumber = System.Convert.ToInt32(dr[MEMBER_BOOKINGNUMBER]);
			m_Year = System.Convert.ToInt32(dr[MEMBER_YEAR]);
			m_Period = (string)(dr[MEMBER_PERIOD]);
			m_Scenario = (string)(dr[MEMBER_SCENARIO]);
			m_Currency = (string)(dr[MEMBER_CURRENCY]);
			m_LevelInfo = (string)(dr[MEMBER_LEVELINFO]);
			if (!(dr[MEMBER_GROUPINFO] is System.DBNull))
			{
				m_GroupInfo = (string)(dr[MEMBER_GROUPINFO]);
			}
			else
			{
				m_GroupInfo = null;
			}
			if (!(dr[MEMBER_CATEGORY] is System.DBNull))
			{
				m_Category = (string)(dr[MEMBER_CATEGORY]);
			}
			else
			{
				m_Category = null;
			}
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
			{
				m_Description = (string)(dr[MEMBER_DESCRIPTION]);
			}
			else
			{
				m_Description = null;
			}
			// A direct cast, so the column must hold a DateTime; any other type throws
			// InvalidCastException.
			m_BookingDate = (System.DateTime)(dr[MEMBER_BOOKINGDATE]);
			if (!(dr[MEMBER_CANCELDATE] is System.DBNull))
			{
				m_CancelDate.Value = (System.DateTime)(dr[MEMBER_CANCELDATE]);
			}
			else
			{
				m_CancelDate.SetNull();
			}
			m_BookingUser = (string)(dr[MEMBER_BOOKINGUSER]);
			if (!(dr[MEMBER_CANCELUSER] is System.DBNull))
			{
				m_CancelUser = (string)(dr[MEMBER_CANCELUSER]);
			}
			else
			{
				m_CancelUser = null;
			}
			// Flags go through DWConvertion.ToBoolean rather than a cast, so the column is not
			// required to be a bool.
			m_Cancelled = AlnoLix.Tools.DWConvertion.ToBoolean(dr[MEMBER_CANCELLED]);
			m_AutoBooking = AlnoLix.Tools.DWConvertion.ToBoolean(dr[MEMBER_AUTOBOOKING]);
			if (!(dr[MEMBER_TEMPLATENAME] is System.DBNull))
			{
				m_TemplateName = (string)(dr[MEMBER_TEMPLATENAME]);
			}
			else
			{
				m_TemplateName = null;
			}
			if (!(dr[MEMBER_PUBLICTEMPLATE] is System.DBNull))
			{
				m_PublicTemplate.Value = AlnoLix.Tools.DWConvertion.ToBoolean(dr[MEMBER_PUBLICTEMPLATE]);
			}
			else
			{
				m_PublicTemplate.SetNull();
			}
			if (!(dr[MEMBER_STAGE] is System.DBNull))
			{
				m_Stage = (string)(dr[MEMBER_STAGE]);
			}
			else
			{
				m_Stage = null;
			}
			if (!(dr[MEMBER_REFERENCEBOOKING] is System.DBNull))
			{
				m_ReferenceBooking = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_REFERENCEBOOKING].ToString());
			}
			else
			{
				m_ReferenceBooking = System.Guid.Empty;
			}
			if (!(dr[MEMBER_REFERENCEOPERATIONJOURNAL] is System.DBNull))
			{
				m_ReferenceOperationJournal = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_REFERENCEOPERATIONJOURNAL].ToString());
			}
			else
			{
				m_ReferenceOperationJournal = System.Guid.Empty;
			}
			if (!(dr[MEMBER_OPERATIONCODE] is System.DBNull))
			{
				m_OperationCode = (string)(dr[MEMBER_OPERATIONCODE]);
			}
			else
			{
				m_OperationCode = null;
			}
			m_Simulation = AlnoLix.Tools.DWConvertion.ToBoolean(dr[MEMBER_SIMULATION]);
			if (!(dr[MEMBER_ORIGINALCATEGORY] is System.DBNull))
			{
				m_OriginalCategory = (string)(dr[MEMBER_ORIGINALCATEGORY]);
			}
			else
			{
				m_OriginalCategory = null;
			}
			// Nullable year columns become IntValue wrappers. A stored value goes through the same
			// Convert.ToInt32 path as Year.
			if (!(dr[MEMBER_STARTYEAR] is System.DBNull))
			{
				m_StartYear.Value = System.Convert.ToInt32(dr[MEMBER_STARTYEAR]);
			}
			else
			{
				m_StartYear.SetNull();
			}
			if (!(dr[MEMBER_STARTPERIOD] is System.DBNull))
			{
				m_StartPeriod = (string)(dr[MEMBER_STARTPERIOD]);
			}
			else
			{
				m_StartPeriod = null;
			}
			if (!(dr[MEMBER_ENDYEAR] is System.DBNull))
			{
				m_EndYear.Value = System.Convert.ToInt32(dr[MEMBER_ENDYEAR]);
			}
			else
			{
				m_EndYear.SetNull();
			}
			if (!(dr[MEMBER_ENDPERIOD] is System.DBNull))
			{
				m_EndPeriod = (string)(dr[MEMBER_ENDPERIOD]);
			}
			else
			{
				m_EndPeriod = null;
			}
			if (!(dr[MEMBER_CANCELYEAR] is System.DBNull))
			{
				m_CancelYear.Value = System.Convert.ToInt32(dr[MEMBER_CANCELYEAR]);
			}
			else
			{
				m_CancelYear.SetNull();
			}
			if (!(dr[MEMBER_CANCELPERIOD] is System.DBNull))
			{
				m_CancelPeriod = (string)(dr[MEMBER_CANCELPERIOD]);
			}
			else
			{
				m_CancelPeriod = null;
			}
			if (!(dr[MEMBER_CARRYFORWARD] is System.DBNull))
			{
				m_CarryForward.Value = AlnoLix.Tools.DWConvertion.ToBoolean(dr[MEMBER_CARRYFORWARD]);
			}
			else
			{
				m_CarryForward.SetNull();
			}
			if (!(dr[MEMBER_RECURRINGREFERENCE] is System.DBNull))
			{
				m_RecurringReference = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_RECURRINGREFERENCE].ToString());
			}
			else
			{
				m_RecurringReference = System.Guid.Empty;
			}
			if (!(dr[MEMBER_PARTICIPATIONREFERENCE] is System.DBNull))
			{
				m_ParticipationReference = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_PARTICIPATIONREFERENCE].ToString());
			}
			else
			{
				m_ParticipationReference = System.Guid.Empty;
			}
			if (!(dr[MEMBER_AUDITCHECKSUM] is System.DBNull))
			{
				m_AuditChecksum = (string)(dr[MEMBER_AUDITCHECKSUM]);
			}
			else
			{
				m_AuditChecksum = null;
			}
		}

		/// <summary>
		/// Each value is placed at the index of its column in dt, so the order of columns in the
		/// table does not matter. Every MEMBER_ column must exist, though, since IndexOf returns -1
		/// for a missing name and arr[-1] throws IndexOutOfRangeException.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONBOOKINGSTORE)] = m_IDApplicationBookingStore;
			arr[dt.Columns.IndexOf(MEMBER_IDBOOKINGTYPE)] = m_IDBookingType;
			// Mirror of the DBNull handling in RefreshMember, so a record without a module
			// round-trips as Guid.Empty.
			if (m_IDApplicationBookingModule == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONBOOKINGMODULE)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONBOOKINGMODULE)] = m_IDApplicationBookingModule;
			}
			arr[dt.Columns.IndexOf(MEMBER_BOOKINGNUMBER)] = m_BookingNumber;
			arr[dt.Columns.IndexOf(MEMBER_YEAR)] = m_Year;
			arr[dt.Columns.IndexOf(MEMBER_PERIOD)] = m_Period;
			arr[dt.Columns.IndexOf(MEMBER_SCENARIO)] = m_Scenario;
			arr[dt.Columns.IndexOf(MEMBER_CURRENCY)] = m_Currency;
			arr[dt.Columns.IndexOf(MEMBER_LEVELINFO)] = m_LevelInfo;
			// Nullable string fields are assigned as they are, with no DBNull conversion, unlike
			// the GUID and wrapper fields.
			arr[dt.Columns.IndexOf(MEMBER_GROUPINFO)] = m_GroupInfo;
			arr[dt.Columns.IndexOf(MEMBER_CATEGORY)] = m_Category;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_BOOKINGDATE)] = m_BookingDate;
			// Wrapper fields in the null state are written as DBNull; otherwise the unwrapped
			// Value is stored.
			if (m_CancelDate.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_CANCELDATE)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_CANCELDATE)] = m_CancelDate.Value;
			}
			arr[dt.Columns.IndexOf(MEMBER_BOOKINGUSER)] = m_BookingUser;
			arr[dt.Columns.IndexOf(MEMBER_CANCELUSER)] = m_CancelUser;
			arr[dt.Columns.IndexOf(MEMBER_CANCELLED)] = m_Cancelled;
			arr[dt.Columns.IndexOf(MEMBER_AUTOBOOKING)] = m_AutoBooking;
			arr[dt.Columns.IndexOf(MEMBER_TEMPLATENAME)] = m_TemplateName;
			if (m_PublicTemplate.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_PUBLICTEMPLATE)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_PUBLICTEMPLATE)] = m_PublicTemplate.Value;
			}
			arr[dt.Columns.IndexOf(MEMBER_STAGE)] = m_Stage;
			// The reference GUIDs below use the same Empty-to-DBNull rule as the module ID.
			if (m_ReferenceBooking == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_REFERENCEBOOKING)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_REFERENCEBOOKING)] = m_ReferenceBooking;
			}
			if (m_ReferenceOperationJournal == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_REFERENCEOPERATIONJOURNAL)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_REFERENCEOPERATIONJOURNAL)] = m_ReferenceOperationJournal;
			}
			arr[dt.Columns.IndexOf(MEMBER_OPERATIONCODE)] = m_OperationCode;
			arr[dt.Columns.IndexOf(MEMBER_SIMULATION)] = m_Simulation;
			arr[dt.Columns.IndexOf(MEMBER_ORIGINALCATEGORY)] = m_OriginalCategory;
			if (m_StartYear.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_STARTYEAR)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_STARTYEAR)] = m_StartYear.Value;
			}
			arr[dt.Columns.IndexOf(MEMBER_STARTPERIOD)] = m_StartPeriod;
			if (m_EndYear.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_ENDYEAR)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_ENDYEAR)] = m_EndYear.Value;
			}
			arr[dt.Columns.IndexOf(MEMBER_ENDPERIOD)] = m_EndPeriod;
			if (m_CancelYear.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_CANCELYEAR)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_CANCELYEAR)] = m_CancelYear.Value;
			}
			arr[dt.Columns.IndexOf(MEMBER_CANCELPERIOD)] = m_CancelPeriod;
			if (m_CarryForward.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_CARRYFORWARD)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_CARRYFORWARD)] = m_CarryForward.Value;
			}
			if (m_RecurringReference == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_RECURRINGREFERENCE)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_RECURRINGREFERENCE)] = m_RecurringReference;
			}
			if (m_ParticipationReference == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_PARTICIPATIONREFERENCE)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_PARTICIPATIONREFERENCE)] = m_ParticipationReference;
			}
			arr[dt.Columns.IndexOf(MEMBER_AUDITCHECKSUM)] = m_AuditChecksum;
		}

		/// <summary>
		/// Hook that runs after UpdateMember; this type has nothing to do there.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// Nothing is loaded here, in line with SupportLazyLoading returning false.
		/// </summary>
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if (IsValid) {}
			}

		/// <summary>
		/// This record holds no lazy fields of its own. It only forwards a recursive unload to the
		/// accountings collection, and only if that collection was already created.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				if (m_ApplicationBookingAccountings != null)
				{
					m_ApplicationBookingAccountings.UnloadLazyProperties(recursive);
				}
			}
		}

		/// <summary>
		/// Saves this record before its children. If its own Update fails, false is returned before
		/// the children are touched. An object that is not valid returns true with nothing saved.
		/// The children are saved only if the collection was created, i.e.
		/// ApplicationBookingAccountings was read.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// Update is called only for a record that is checked out or new; otherwise the
				// code goes straight to the children.
				if (IsCheckedout||IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}
				if (m_ApplicationBookingAccountings != null)
				{
					if (!m_ApplicationBookingAccountings.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// Read-only view of the key, without OnAccess; it is set through Identification(Guid) or
		/// RefreshMember.
		/// </summary>
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		
		/// <summary>
		/// Calls OnAccess, then casts the base m_Parent to the booking-data collection type.
		/// </summary>
		public ApplicationBookingDatas Parent
		{
			get
			{
				OnAccess();
				return (ApplicationBookingDatas)m_Parent;
			}
		}

		/// <summary>
		/// Not cached: every read asks the factory for a new history collection bound to this
		/// record.
		/// </summary>
		public ApplicationBookingDataHistories History
		{
			get
			{
				ApplicationBookingDataHistories col = Root().Factory.CreateApplicationBookingDataHistories(Root(), this);
				return col;
			}
		}

		/// <summary>
		/// Setter pattern shared by the plain properties. OnAccess runs only when
		/// Root().AllowSetterToRefreshMember is set. If CanChange(true) returns false, the field
		/// keeps its old value and SetChanged is not called. Assigning the value already stored
		/// still calls SetChanged.
		/// </summary>
		public System.Guid IDApplicationBookingStore
		{
			get
			{
				OnAccess();
				return m_IDApplicationBookingStore;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_IDApplicationBookingStore = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Resolves the store GUID to an object; Guid.Empty gives null. The cache is tried first.
		/// If it holds nothing of this type for the GUID, a store collection is created with no
		/// parent and this record's read-only flag. It is filtered to ID='&lt;GUID upper-cased&gt;'
		/// and indexed by the GUID. There is no setter; the link changes through
		/// IDApplicationBookingStore.
		/// </summary>
		public ApplicationBookingStore ApplicationBookingStore
		{
			get
			{
				if (m_IDApplicationBookingStore != System.Guid.Empty)
				{
					ITreeBase o = Root().Cache.GetObject(m_IDApplicationBookingStore);
					if (o is ApplicationBookingStore)
					{
						return (ApplicationBookingStore)o;
					}
					else
					{
						ApplicationBookingStores col = Root().Factory.CreateApplicationBookingStores(null, IsReadOnly);
						col.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDApplicationBookingStore.ToString().ToUpper() + "'");
						return col[m_IDApplicationBookingStore];
					}
				}
				else
				{
					return null;
				}
			}
		}
		
		/// <summary>
		/// Scans every public static field of the enum type and returns the first value whose
		/// EnumMetaIdentificationAttribute ID equals the booking-type GUID. The match is an exact
		/// string comparison against the upper-cased GUID in its default hyphenated form. An
		/// attribute ID written in lower case or with braces never matches, and the result is then
		/// Unknown.
		/// </summary>
		public EApplicationBookingType BookingTypeEnum
		{
			get
			{
				OnAccess();
				Type t = typeof(EApplicationBookingType);
				System.Reflection.FieldInfo[] fi = t.GetFields(System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.Static);
				foreach (System.Reflection.FieldInfo f in fi)
				{
					object[] oAttributes = f.GetCustomAttributes(false);
					for(int i=0;i<oAttributes.Length;i++)
					{
						if(oAttributes[i].GetType()==typeof(AlnoLix.Tree.EnumMetaIdentificationAttribute))
						{
							if(m_IDBookingType.ToString().ToUpper()==((AlnoLix.Tree.EnumMetaIdentificationAttribute)oAttributes[i]).ID)
							{
								// The field is static, so the argument passed to GetValue is
								// ignored and the enum value itself is returned.
								return (EApplicationBookingType)f.GetValue(f);
							}
						}
					}
				}
				return EApplicationBookingType.Unknown;
			}
			// Looks up the attribute on the field named by the enum value. A value with no
			// matching field, or a field without the attribute, leaves the GUID unchanged and
			// marks nothing as changed. Like the other setters, this one calls CanChange. The
			// attribute ID must parse as a GUID, or the Guid constructor throws.
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				Type t = value.GetType();
				System.Reflection.FieldInfo fi = t.GetField(value.ToString(), System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.Static);
				// The && short-circuits, so CanChange is not called at all when the name lookup
				// finds no field.
				if(fi!=null && CanChange(true))
				{
					object[] oAttributes = fi.GetCustomAttributes(false);
					for(int i=0;i<oAttributes.Length;i++)
					{
						if(oAttributes[i].GetType()==typeof(AlnoLix.Tree.EnumMetaIdentificationAttribute))
						{
							m_IDBookingType = new System.Guid(((AlnoLix.Tree.EnumMetaIdentificationAttribute)oAttributes[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}

		/// <summary>
		/// Raw GUID access without OnAccess. The internal setter skips CanChange and SetChanged, so
		/// a change made through it is not marked as a change by this class.
		/// </summary>
		public System.Guid BookingTypeID
		{
			get
			{
				return m_IDBookingType;
			}
			internal set
			{
				m_IDBookingType = value;
			}
		}
		
		/// <summary>
		/// The booking type is required. The getter throws EmptyMemberPropertyException when the
		/// GUID is empty, where the store and module getters return null. Otherwise it resolves the
		/// GUID the same way as ApplicationBookingStore, through the cache first.
		/// </summary>
		public ApplicationBookingType BookingType
		{
			get
			{
				OnAccess();
				if (m_IDBookingType != System.Guid.Empty)
				{
					ITreeBase o = Root().Cache.GetObject(m_IDBookingType);
					if (o is ApplicationBookingType)
					{
						return (ApplicationBookingType)o;
					}
					else
					{
						ApplicationBookingTypes col = Root().Factory.CreateApplicationBookingTypes(null, IsReadOnly);
						col.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDBookingType.ToString().ToUpper() + "'");
						return col[m_IDBookingType];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(),Identification(),"BookingType");
				}
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				// A null value or one from another Root throws after CanChange has passed but
				// before SetChanged, so the stored GUID is left unchanged.
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root()==value.Root())
						{
							m_IDBookingType=value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(),Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("BookingType");
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Same raw access as BookingTypeID: no OnAccess, and the internal setter neither checks
		/// CanChange nor marks a change.
		/// </summary>
		public System.Guid ApplicationBookingModuleID
		{
			get
			{
				return m_IDApplicationBookingModule;
			}
			internal set
			{
				m_IDApplicationBookingModule = value;
			}
		}
		
		/// <summary>
		/// Optional link. The getter returns null for Guid.Empty and otherwise resolves through the
		/// cache or a filtered collection. The setter does not throw: a null value or one from a
		/// different Root clears the link to Guid.Empty, and SetChanged is still called.
		/// </summary>
		public ApplicationBookingModule ApplicationBookingModule
		{
			get
			{
				OnAccess();
				if (m_IDApplicationBookingModule != System.Guid.Empty)
				{
					ITreeBase o = Root().Cache.GetObject(m_IDApplicationBookingModule);
					if (o is ApplicationBookingModule)
					{
						return (ApplicationBookingModule)o;
					}
					else
					{
						ApplicationBookingModules col = Root().Factory.CreateApplicationBookingModules(null, IsReadOnly);
						col.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDApplicationBookingModule.ToString().ToUpper() + "'");
						return col[m_IDApplicationBookingModule];
					}
				}
				else
				{
					return null;
				}
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root()==value.Root())
						{
							m_IDApplicationBookingModule=value.Identification();
						}
						else
						{
							m_IDApplicationBookingModule=System.Guid.Empty;
						}
					}
					else
					{
						m_IDApplicationBookingModule=System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// The scalar properties from here on follow the getter and setter pattern described for
		/// IDApplicationBookingStore, differing only in field type.
		/// </summary>
		public int BookingNumber
		{
			get
			{
				OnAccess();
				return m_BookingNumber;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_BookingNumber = value;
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
				if (Root().AllowSetterToRefreshMember)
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
				if (Root().AllowSetterToRefreshMember)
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
				if (Root().AllowSetterToRefreshMember)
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
		
		public string Currency
		{
			get
			{
				OnAccess();
				return m_Currency;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_Currency = value;
					SetChanged();
				}
			}
		}
		
		public string LevelInfo
		{
			get
			{
				OnAccess();
				return m_LevelInfo;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_LevelInfo = value;
					SetChanged();
				}
			}
		}
		
		public string GroupInfo
		{
			get
			{
				OnAccess();
				return m_GroupInfo;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_GroupInfo = value;
					SetChanged();
				}
			}
		}
		
		public string Category
		{
			get
			{
				OnAccess();
				return m_Category;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_Category = value;
					SetChanged();
				}
			}
		}
		
		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_Description = value;
					SetChanged();
				}
			}
		}
		
		public System.DateTime BookingDate
		{
			get
			{
				OnAccess();
				return m_BookingDate;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_BookingDate = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// The setter replaces the wrapper instance held in m_CancelDate, whereas RefreshMember and
		/// Clear change the existing wrapper through Value or SetNull.
		/// </summary>
		public DateTimeValue CancelDate
		{
			get
			{
				OnAccess();
				return m_CancelDate;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_CancelDate = value;
					SetChanged();
				}
			}
		}
		
		public string BookingUser
		{
			get
			{
				OnAccess();
				return m_BookingUser;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_BookingUser = value;
					SetChanged();
				}
			}
		}
		
		public string CancelUser
		{
			get
			{
				OnAccess();
				return m_CancelUser;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_CancelUser = value;
					SetChanged();
				}
			}
		}
		
		public bool Cancelled
		{
			get
			{
				OnAccess();
				return m_Cancelled;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_Cancelled = value;
					SetChanged();
				}
			}
		}
		
		public bool AutoBooking
		{
			get
			{
				OnAccess();
				return m_AutoBooking;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_AutoBooking = value;
					SetChanged();
				}
			}
		}
		
		public string TemplateName
		{
			get
			{
				OnAccess();
				return m_TemplateName;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_TemplateName = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Same wrapper handling as CancelDate. UpdateMember writes DBNull when the wrapper is in
		/// its null state.
		/// </summary>
		public BoolValue PublicTemplate
		{
			get
			{
				OnAccess();
				return m_PublicTemplate;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_PublicTemplate = value;
					SetChanged();
				}
			}
		}
		
		public string Stage
		{
			get
			{
				OnAccess();
				return m_Stage;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_Stage = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Exposed as a raw GUID with no object lookup. Assigning Guid.Empty makes UpdateMember
		/// write DBNull for this column.
		/// </summary>
		public System.Guid ReferenceBooking
		{
			get
			{
				OnAccess();
				return m_ReferenceBooking;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_ReferenceBooking = value;
					SetChanged();
				}
			}
		}
		
		public System.Guid ReferenceOperationJournal
		{
			get
			{
				OnAccess();
				return m_ReferenceOperationJournal;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_ReferenceOperationJournal = value;
					SetChanged();
				}
			}
		}
		
		public string OperationCode
		{
			get
			{
				OnAccess();
				return m_OperationCode;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_OperationCode = value;
					SetChanged();
				}
			}
		}
		
		public bool Simulation
		{
			get
			{
				OnAccess();
				return m_Simulation;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_Simulation = value;
					SetChanged();
				}
			}
		}
		
		public string OriginalCategory
		{
			get
			{
				OnAccess();
				return m_OriginalCategory;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_OriginalCategory = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// The start, end and cancel years are IntValue wrappers; a wrapper in the null state is
		/// stored as DBNull.
		/// </summary>
		public IntValue StartYear
		{
			get
			{
				OnAccess();
				return m_StartYear;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_StartYear = value;
					SetChanged();
				}
			}
		}
		
		public string StartPeriod
		{
			get
			{
				OnAccess();
				return m_StartPeriod;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_StartPeriod = value;
					SetChanged();
				}
			}
		}
		
		public IntValue EndYear
		{
			get
			{
				OnAccess();
				return m_EndYear;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_EndYear = value;
					SetChanged();
				}
			}
		}
		
		public string EndPeriod
		{
			get
			{
				OnAccess();
				return m_EndPeriod;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_EndPeriod = value;
					SetChanged();
				}
			}
		}
		
		public IntValue CancelYear
		{
			get
			{
				OnAccess();
				return m_CancelYear;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_CancelYear = value;
					SetChanged();
				}
			}
		}
		
		public string CancelPeriod
		{
			get
			{
				OnAccess();
				return m_CancelPeriod;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_CancelPeriod = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// A null-state BoolValue here is written as DBNull rather than false.
		/// </summary>
		public BoolValue CarryForward
		{
			get
			{
				OnAccess();
				return m_CarryForward;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_CarryForward = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Assigning Guid.Empty clears the reference; UpdateMember then stores DBNull.
		/// </summary>
		public System.Guid RecurringReference
		{
			get
			{
				OnAccess();
				return m_RecurringReference;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_RecurringReference = value;
					SetChanged();
				}
			}
		}
		
		public System.Guid ParticipationReference
		{
			get
			{
				OnAccess();
				return m_ParticipationReference;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_ParticipationReference = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Stored and written like any nullable string; nothing in this class computes or checks
		/// it.
		/// </summary>
		public string AuditChecksum
		{
			get
			{
				OnAccess();
				return m_AuditChecksum;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{	
					m_AuditChecksum = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Built on first read, and only when the record has an identification; for an unsaved
		/// record the result stays null. The factory receives this record as parent and its
		/// read-only flag. The collection is filtered by
		/// WC_PREFIX+"IDApplicationBookingData='&lt;upper-case ID&gt;'" and initialised with
		/// !IsNew. The instance is then kept until Clear, and RefreshCollections refreshes it in
		/// place.
		/// </summary>
		public ApplicationBookingAccountings ApplicationBookingAccountings
		{
			get
			{
				if (m_ApplicationBookingAccountings == null)
				{
					if (Identification() != System.Guid.Empty)
					{
						m_ApplicationBookingAccountings = Root().Factory.CreateApplicationBookingAccountings(this, IsReadOnly);
						m_ApplicationBookingAccountings.Init(WC_PREFIX+"IDApplicationBookingData='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ApplicationBookingAccountings;
			}
		}
	}
}
