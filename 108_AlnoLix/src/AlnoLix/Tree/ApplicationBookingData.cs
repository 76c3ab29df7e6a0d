/*
 * Maps one booking row between the data layer's rows and typed fields, and exposes those fields as
 * change-tracked properties that resolve related objects on demand. RefreshMember fills the fields
 * from a DataRow and turns DBNull into null, Guid.Empty or a null wrapper. UpdateMember writes the
 * fields back into a value array ordered by the table's columns and reverses those conversions.
 * Public setters follow one sequence: an OnAccess call when the root allows it, a CanChange(true)
 * gate, the assignment, then SetChanged. The accountings and attachments collections are built on
 * first read and dropped on Clear or refresh, and UpdateWithChildCollections saves the booking
 * before its accountings.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Exceptions;
using AlnoLix.Tools;
using AlnoLix.Xml.Api;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Booking record that is also the parent of an accountings collection; its overrides supply
	/// DataObjectBase with the column list, the row mapping in both directions and the handling of
	/// that child collection.
	/// </summary>
	public class ApplicationBookingData : DataObjectBase
	{
		internal const string CLASSNAME = "ApplicationBookingData";
		internal const string OBJECT_TYPE = "ApplicationBookingData";
		/// <summary>
		/// Returned by IsSsoMember.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// Column names of the backing table. RefreshMember, UpdateMember and DataMembers look up
		/// columns by these exact strings, so renaming one breaks the mapping unless the table
		/// column is renamed too.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDAPPLICATIONBOOKINGSTORE = "IDApplicationBookingStore";
		internal const string MEMBER_IDBOOKINGTYPE = "IDBookingType";
		internal const string MEMBER_IDAPPLICATIONBOOKINGMODULE = "IDApplicationBookingModule";
		internal const string MEMBER_BOOKINGNUMBER = "BookingNumber";
		internal const string MEMBER_YEAR = "Year";
		internal const string MEMBER_PERIOD = "Period";
		internal const string MEMBER_SCENARIO = "Scenario";
		internal const string MEMBER_CURRENCY = "Currency";
		internal const string MEMBER_LEVELINFO = "LevelInfo";
		internal const string MEMBER_GROUPINFO = "GroupInfo";
		internal const string MEMBER_CATEGORY = "Category";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_BOOKINGDATE = "BookingDate";
		internal const string MEMBER_CANCELDATE = "CancelDate";
		internal const string MEMBER_BOOKINGUSER = "BookingUser";
		internal const string MEMBER_CANCELUSER = "CancelUser";
		internal const string MEMBER_CANCELLED = "Cancelled";
		internal const string MEMBER_AUTOBOOKING = "AutoBooking";
		internal const string MEMBER_TEMPLATENAME = "TemplateName";
		internal const string MEMBER_PUBLICTEMPLATE = "PublicTemplate";
		internal const string MEMBER_STAGE = "Stage";
		internal const string MEMBER_REFERENCEBOOKING = "ReferenceBooking";
		internal const string MEMBER_REFERENCEOPERATIONJOURNAL = "ReferenceOperationJournal";
		internal const string MEMBER_OPERATIONCODE = "OperationCode";
		internal const string MEMBER_SIMULATION = "Simulation";
		internal const string MEMBER_ORIGINALCATEGORY = "OriginalCategory";
		internal const string MEMBER_STARTYEAR = "StartYear";
		internal const string MEMBER_STARTPERIOD = "StartPeriod";
		internal const string MEMBER_ENDYEAR = "EndYear";
		internal const string MEMBER_ENDPERIOD = "EndPeriod";
		internal const string MEMBER_CANCELYEAR = "CancelYear";
		internal const string MEMBER_CANCELPERIOD = "CancelPeriod";
		internal const string MEMBER_CARRYFORWARD = "CarryForward";
		internal const string MEMBER_RECURRINGREFERENCE = "RecurringReference";
		internal const string MEMBER_PARTICIPATIONREFERENCE = "ParticipationReference";
        internal const string MEMBER_AUDITCHECKSUM = "AuditChecksum";
        /// <summary>
        /// Cache for the ApplicationAttachments property; null until first read and reset by
        /// OnRefreshComplete.
        /// </summary>
        private ApplicationAttachments _aplicationAttachments = null;
        public ApplicationAttachments ApplicationAttachments
		{
			get
			{
				// Built on first read through Metadata.Factory and filtered on IDApplicationObject
				// equal to this booking's Oid. The IsReadOnly flag is captured at that moment, and
				// later reads reuse the same collection until a refresh clears it.
				if (_aplicationAttachments == null)
				{
					_aplicationAttachments = Metadata.Factory.CreateApplicationAttachments(ApplicationBookingStore, IsReadOnly);
					_aplicationAttachments.Init(String.Format("{0}{1}='{2}'", WC_PREFIX, "IDApplicationObject", Oid));
				}
				return _aplicationAttachments;
			}
		}

		/// <summary>
		/// Calls the base first, then drops the cached attachments so the next read of
		/// ApplicationAttachments builds a new collection instead of reusing one created before the
		/// refresh.
		/// </summary>
		protected override void OnRefreshComplete()
		{
			base.OnRefreshComplete();
            _aplicationAttachments = null;
        }

        /// <summary>
        /// Cache behind Oid, created from m_ID on the first read of that property.
        /// </summary>
        private ObjectId _id;
        /// <summary>
        /// The Property_ accessors give callers outside the assembly the same column names as the
        /// internal MEMBER_ constants.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDApplicationBookingStore { get { return MEMBER_IDAPPLICATIONBOOKINGSTORE; } }
        public static string Property_IDBookingType { get { return MEMBER_IDBOOKINGTYPE; } }
        public static string Property_IDApplicationBookingModule { get { return MEMBER_IDAPPLICATIONBOOKINGMODULE; } }
        public static string Property_BookingNumber { get { return MEMBER_BOOKINGNUMBER; } }
        public static string Property_Year { get { return MEMBER_YEAR; } }
        public static string Property_Period { get { return MEMBER_PERIOD; } }
        public static string Property_Scenario { get { return MEMBER_SCENARIO; } }
        public static string Property_Currency { get { return MEMBER_CURRENCY; } }
        public static string Property_LevelInfo { get { return MEMBER_LEVELINFO; } }
        public static string Property_GroupInfo { get { return MEMBER_GROUPINFO; } }
        public static string Property_Category { get { return MEMBER_CATEGORY; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
        public static string Property_BookingDate { get { return MEMBER_BOOKINGDATE; } }
        public static string Property_CancelDate { get { return MEMBER_CANCELDATE; } }
        public static string Property_BookingUser { get { return MEMBER_BOOKINGUSER; } }
        public static string Property_CancelUser { get { return MEMBER_CANCELUSER; } }
        public static string Property_Cancelled { get { return MEMBER_CANCELLED; } }
        public static string Property_AutoBooking { get { return MEMBER_AUTOBOOKING; } }
        public static string Property_TemplateName { get { return MEMBER_TEMPLATENAME; } }
        public static string Property_PublicTemplate { get { return MEMBER_PUBLICTEMPLATE; } }
        public static string Property_Stage { get { return MEMBER_STAGE; } }
        public static string Property_ReferenceBooking { get { return MEMBER_REFERENCEBOOKING; } }
        public static string Property_ReferenceOperationJournal { get { return MEMBER_REFERENCEOPERATIONJOURNAL; } }
        public static string Property_OperationCode { get { return MEMBER_OPERATIONCODE; } }
        public static string Property_Simulation { get { return MEMBER_SIMULATION; } }
        public static string Property_OriginalCategory { get { return MEMBER_ORIGINALCATEGORY; } }
        public static string Property_StartYear { get { return MEMBER_STARTYEAR; } }
        public static string Property_StartPeriod { get { return MEMBER_STARTPERIOD; } }
        public static string Property_EndYear { get { return MEMBER_ENDYEAR; } }
        public static string Property_EndPeriod { get { return MEMBER_ENDPERIOD; } }
        public static string Property_CancelYear { get { return MEMBER_CANCELYEAR; } }
        public static string Property_CancelPeriod { get { return MEMBER_CANCELPERIOD; } }
        public static string Property_CarryForward { get { return MEMBER_CARRYFORWARD; } }
        public static string Property_RecurringReference { get { return MEMBER_RECURRINGREFERENCE; } }
        public static string Property_ParticipationReference { get { return MEMBER_PARTICIPATIONREFERENCE; } }
        public static string Property_AuditChecksum { get { return MEMBER_AUDITCHECKSUM; } }

        /// <summary>
        /// Builds a new collection on every call, listing each MEMBER_ column name in declaration
        /// order.
        /// </summary>
        internal override StringCollection DataMembers()
		{
			return new StringCollection()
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
			};
		}

		/// <summary>
		/// Backing fields. Guid references use Guid.Empty for "none", strings for nullable columns
		/// use null, and IntValue, BoolValue and DateTimeValue wrappers carry nullable columns
		/// through their Null flag.
		/// </summary>
		private Guid m_ID;
		private Guid m_IDApplicationBookingStore;
		private Guid m_IDBookingType;
		private Guid m_IDApplicationBookingModule;
		private int m_BookingNumber;
		private int m_Year;
		/// <summary>
		/// Period, Scenario, Currency, LevelInfo and BookingUser start as "" and are read in
		/// RefreshMember without a DBNull check, matching columns that always hold a value.
		/// </summary>
		private string m_Period = "";
		private string m_Scenario = "";
		private string m_Currency = "";
		private string m_LevelInfo = "";
		private string m_GroupInfo;
		private string m_Category;
		private string m_Description;
		/// <summary>
		/// Set to the local time when the object is constructed; Clear does not reset it.
		/// </summary>
		private DateTime m_BookingDate = DateTime.Now;
		/// <summary>
		/// Wrapped so the value can be null; RefreshMember and Clear use SetNull, and UpdateMember
		/// writes DBNull when Null is true.
		/// </summary>
		private DateTimeValue m_CancelDate = new DateTimeValue(DateTimeValue.DefaultValue, false);
		private string m_BookingUser = "";
		private string m_CancelUser;
		private bool m_Cancelled;
		private bool m_AutoBooking;
		private string m_TemplateName;
		private BoolValue m_PublicTemplate = new BoolValue(BoolValue.DefaultValue, false);
		private string m_Stage;
		private Guid m_ReferenceBooking;
		private Guid m_ReferenceOperationJournal;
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
		private Guid m_RecurringReference;
		private Guid m_ParticipationReference;
        private string m_AuditChecksum;
        /// <summary>
        /// Passes the owning collection and the read-only flag straight to the base; the setters'
        /// CanChange gate and the IsReadOnly flag given to factory calls come from the base.
        /// </summary>
        internal protected ApplicationBookingData(DataCollectionBase<ApplicationBookingData> Parent, bool ReadOnly)
			: base(Parent, ReadOnly) {}

		/// <summary>
		/// Returns the raw m_ID without calling OnAccess.
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

        internal override string IdentificationColumn() { return MEMBER_ID; }
        internal override bool IsSsoMember() { return OBJECTGROUP_SSO;  }
        /// <summary>
        /// Returns true; the IDApplicationBookingStore setter can move this object into another
        /// store's collection.
        /// </summary>
        internal override bool MultipleParentType() { return true; }

        public override string IdentificationName() { return "";  }

        public override string ObjectType() { return OBJECT_TYPE;  }
        public static string ObjectName() { return OBJECT_TYPE; }
        /// <summary>
        /// Returns early while the ID is Guid.Empty. Only an accountings collection that has
        /// already been created is force-refreshed; one never read stays null and is built fresh on
        /// first access.
        /// </summary>
        protected override void RefreshCollections()
		{
			if (ID == Guid.Empty)
			{
				return;
			}

			if (m_ApplicationBookingAccountings != null)
			{
				m_ApplicationBookingAccountings.ForceRefresh();
			}
		}

		protected override bool MakeNameUnique() { return false; }

		/// <summary>
		/// Runs the base Clear first, then resets every member except m_ID and m_BookingDate.
		/// Columns read without a DBNull check go back to "" or 0, nullable strings to null,
		/// references to Guid.Empty and wrappers to null. Dropping the accountings collection makes
		/// the next read of ApplicationBookingAccountings rebuild it.
		/// </summary>
		internal protected override void Clear()
		{
			base.Clear();
			m_IDApplicationBookingStore = Guid.Empty;
			m_IDBookingType = Guid.Empty;
			m_IDApplicationBookingModule = Guid.Empty;
			m_BookingNumber = 0;
			m_Year = 0;
			m_Period = "";
			m_Scenario = "";
			m_Currency = "";
			m_LevelInfo = "";
			m_GroupInfo = null;
			m_Category = null;
			m_Description = null;
            m_CancelDate.SetNull();
			m_BookingUser = "";
			m_CancelUser = null;
			m_Cancelled = false;
			m_AutoBooking = false;
			m_TemplateName = null;
            m_PublicTemplate.SetNull();
			m_Stage = null;
			m_ReferenceBooking = Guid.Empty;
			m_ReferenceOperationJournal = Guid.Empty;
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
			m_RecurringReference = Guid.Empty;
			m_ParticipationReference = Guid.Empty;
            m_AuditChecksum = null;
            m_ApplicationBookingAccountings = null;
        }

		/// <summary>
		/// Returns false; RefreshMember reads every column at once.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Columns read without a DBNull check must hold a value, because a direct cast or
		/// Convert.ToInt32 on DBNull throws InvalidCastException. Guid columns go through ToString
		/// and DWConvertion.ToGuid, so the column may hold a Guid or its string form.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDApplicationBookingStore = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONBOOKINGSTORE].ToString());
			m_IDBookingType = DWConvertion.ToGuid(dr[MEMBER_IDBOOKINGTYPE].ToString());
			// The module reference is optional: DBNull becomes Guid.Empty, and UpdateMember turns
			// Guid.Empty back into DBNull.
			if (!(dr[MEMBER_IDAPPLICATIONBOOKINGMODULE] is DBNull))
			{
				m_IDApplicationBookingModule = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONBOOKINGMODULE].ToString());
			}
			else
			{
				m_IDApplicationBookingModule = Guid.Empty;
			}

			// Convert.ToInt32 accepts any numeric column type, for example a long 2024 becomes int
			// 2024, and throws OverflowException for values outside the int range.
			m_BookingNumber = Convert.ToInt32(dr[MEMBER_BOOKINGNUMBER]);
			m_Year = Convert.ToInt32(dr[MEMBER_YEAR]);
			// A direct cast needs a non-null string column; any other type throws.
			m_Period = (string)dr[MEMBER_PERIOD];
			m_Scenario = (string)dr[MEMBER_SCENARIO];
			m_Currency = (string)dr[MEMBER_CURRENCY];
			m_LevelInfo = (string)dr[MEMBER_LEVELINFO];
			if (!(dr[MEMBER_GROUPINFO] is DBNull))
			{
				m_GroupInfo = (string)dr[MEMBER_GROUPINFO];
			}
			else
			{
				m_GroupInfo = null;
			}

			if (!(dr[MEMBER_CATEGORY] is DBNull))
			{
				m_Category = (string)dr[MEMBER_CATEGORY];
			}
			else
			{
				m_Category = null;
			}

			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}

			// Requires a non-null DateTime column.
			m_BookingDate = (DateTime)dr[MEMBER_BOOKINGDATE];
			// A DBNull cancel date leaves the wrapper null rather than storing a default date.
			if (!(dr[MEMBER_CANCELDATE] is DBNull))
			{
				m_CancelDate.Value = (DateTime)dr[MEMBER_CANCELDATE];
			}
			else
			{
                m_CancelDate.SetNull();
            }

			m_BookingUser = (string)dr[MEMBER_BOOKINGUSER];
			if (!(dr[MEMBER_CANCELUSER] is DBNull))
			{
				m_CancelUser = (string)dr[MEMBER_CANCELUSER];
			}
			else
			{
				m_CancelUser = null;
			}

			// Cancelled, AutoBooking and Simulation are converted with DWConvertion.ToBoolean
			// without a DBNull check.
			m_Cancelled = DWConvertion.ToBoolean(dr[MEMBER_CANCELLED]);
			m_AutoBooking = DWConvertion.ToBoolean(dr[MEMBER_AUTOBOOKING]);
			if (!(dr[MEMBER_TEMPLATENAME] is DBNull))
			{
				m_TemplateName = (string)dr[MEMBER_TEMPLATENAME];
			}
			else
			{
				m_TemplateName = null;
			}

			// PublicTemplate has three states: null when the column is DBNull, otherwise true or
			// false.
			if (!(dr[MEMBER_PUBLICTEMPLATE] is DBNull))
			{
				m_PublicTemplate.Value = DWConvertion.ToBoolean(dr[MEMBER_PUBLICTEMPLATE]);
			}
			else
			{
                m_PublicTemplate.SetNull();
            }

			if (!(dr[MEMBER_STAGE] is DBNull))
			{
				m_Stage = (string)dr[MEMBER_STAGE];
			}
			else
			{
				m_Stage = null;
			}

			// Optional references map DBNull to Guid.Empty. For example, a row with a null
			// ReferenceBooking reads as Guid.Empty and is written back as DBNull by UpdateMember.
			if (!(dr[MEMBER_REFERENCEBOOKING] is DBNull))
			{
				m_ReferenceBooking = DWConvertion.ToGuid(dr[MEMBER_REFERENCEBOOKING].ToString());
			}
			else
			{
				m_ReferenceBooking = Guid.Empty;
			}

			if (!(dr[MEMBER_REFERENCEOPERATIONJOURNAL] is DBNull))
			{
				m_ReferenceOperationJournal = DWConvertion.ToGuid(dr[MEMBER_REFERENCEOPERATIONJOURNAL].ToString());
			}
			else
			{
				m_ReferenceOperationJournal = Guid.Empty;
			}

			if (!(dr[MEMBER_OPERATIONCODE] is DBNull))
			{
				m_OperationCode = (string)dr[MEMBER_OPERATIONCODE];
			}
			else
			{
				m_OperationCode = null;
			}

			m_Simulation = DWConvertion.ToBoolean(dr[MEMBER_SIMULATION]);
			if (!(dr[MEMBER_ORIGINALCATEGORY] is DBNull))
			{
				m_OriginalCategory = (string)dr[MEMBER_ORIGINALCATEGORY];
			}
			else
			{
				m_OriginalCategory = null;
			}

			// StartYear, EndYear and CancelYear are nullable ints held in IntValue wrappers; their
			// period columns are plain nullable strings.
			if (!(dr[MEMBER_STARTYEAR] is DBNull))
			{
				m_StartYear.Value = Convert.ToInt32(dr[MEMBER_STARTYEAR]);
			}
			else
			{
                m_StartYear.SetNull();
            }

			if (!(dr[MEMBER_STARTPERIOD] is DBNull))
			{
				m_StartPeriod = (string)dr[MEMBER_STARTPERIOD];
			}
			else
			{
				m_StartPeriod = null;
			}

			if (!(dr[MEMBER_ENDYEAR] is DBNull))
			{
				m_EndYear.Value = Convert.ToInt32(dr[MEMBER_ENDYEAR]);
			}
			else
			{
                m_EndYear.SetNull();
            }

			if (!(dr[MEMBER_ENDPERIOD] is DBNull))
			{
				m_EndPeriod = (string)dr[MEMBER_ENDPERIOD];
			}
			else
			{
				m_EndPeriod = null;
			}

			if (!(dr[MEMBER_CANCELYEAR] is DBNull))
			{
				m_CancelYear.Value = Convert.ToInt32(dr[MEMBER_CANCELYEAR]);
			}
			else
			{
                m_CancelYear.SetNull();
            }

			if (!(dr[MEMBER_CANCELPERIOD] is DBNull))
			{
				m_CancelPeriod = (string)dr[MEMBER_CANCELPERIOD];
			}
			else
			{
				m_CancelPeriod = null;
			}

			// CarryForward follows the same three-state pattern as PublicTemplate.
			if (!(dr[MEMBER_CARRYFORWARD] is DBNull))
			{
				m_CarryForward.Value = DWConvertion.ToBoolean(dr[MEMBER_CARRYFORWARD]);
			}
			else
			{
                m_CarryForward.SetNull();
            }

			if (!(dr[MEMBER_RECURRINGREFERENCE] is DBNull))
			{
				m_RecurringReference = DWConvertion.ToGuid(dr[MEMBER_RECURRINGREFERENCE].ToString());
			}
			else
			{
				m_RecurringReference = Guid.Empty;
			}

			if (!(dr[MEMBER_PARTICIPATIONREFERENCE] is DBNull))
			{
				m_ParticipationReference = DWConvertion.ToGuid(dr[MEMBER_PARTICIPATIONREFERENCE].ToString());
			}
			else
			{
				m_ParticipationReference = Guid.Empty;
			}

			// The checksum is stored as read; nothing here computes or checks it.
			if (!(dr[MEMBER_AUDITCHECKSUM] is DBNull))
			{
				m_AuditChecksum = (string)dr[MEMBER_AUDITCHECKSUM];
			}
			else
			{
				m_AuditChecksum = null;
			}
		}

		/// <summary>
		/// Puts each field at the index its column has in dt, so arr must be at least as long as
		/// dt's column count. If a column is missing, IndexOf returns -1 and the array access
		/// throws IndexOutOfRangeException.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONBOOKINGSTORE)] = m_IDApplicationBookingStore;
			arr[dt.Columns.IndexOf(MEMBER_IDBOOKINGTYPE)] = m_IDBookingType;
			// Guid.Empty is written as DBNull, the inverse of RefreshMember, so an optional
			// reference survives a read and write unchanged.
			if (m_IDApplicationBookingModule == Guid.Empty)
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
			// Strings are assigned as the fields hold them, including null references.
			arr[dt.Columns.IndexOf(MEMBER_GROUPINFO)] = m_GroupInfo;
			arr[dt.Columns.IndexOf(MEMBER_CATEGORY)] = m_Category;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_BOOKINGDATE)] = m_BookingDate;
			// A wrapper whose Null flag is set becomes DBNull; otherwise its Value is written.
			if (m_CancelDate.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_CANCELDATE)] = DBNull.Value;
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
				arr[dt.Columns.IndexOf(MEMBER_PUBLICTEMPLATE)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_PUBLICTEMPLATE)] = m_PublicTemplate.Value;
			}

			arr[dt.Columns.IndexOf(MEMBER_STAGE)] = m_Stage;
			// ReferenceBooking and ReferenceOperationJournal use the same Guid.Empty-to-DBNull
			// rule as the module reference.
			if (m_ReferenceBooking == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_REFERENCEBOOKING)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_REFERENCEBOOKING)] = m_ReferenceBooking;
			}

			if (m_ReferenceOperationJournal == Guid.Empty)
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
			// StartYear, EndYear and CancelYear write DBNull when their wrapper is null, mirroring
			// the reads in RefreshMember.
			if (m_StartYear.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_STARTYEAR)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_STARTYEAR)] = m_StartYear.Value;
			}

			arr[dt.Columns.IndexOf(MEMBER_STARTPERIOD)] = m_StartPeriod;
			if (m_EndYear.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_ENDYEAR)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_ENDYEAR)] = m_EndYear.Value;
			}

			arr[dt.Columns.IndexOf(MEMBER_ENDPERIOD)] = m_EndPeriod;
			if (m_CancelYear.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_CANCELYEAR)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_CANCELYEAR)] = m_CancelYear.Value;
			}

			arr[dt.Columns.IndexOf(MEMBER_CANCELPERIOD)] = m_CancelPeriod;
			if (m_CarryForward.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_CARRYFORWARD)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_CARRYFORWARD)] = m_CarryForward.Value;
			}

			// RecurringReference and ParticipationReference also map Guid.Empty to DBNull.
			if (m_RecurringReference == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_RECURRINGREFERENCE)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_RECURRINGREFERENCE)] = m_RecurringReference;
			}

			if (m_ParticipationReference == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_PARTICIPATIONREFERENCE)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_PARTICIPATIONREFERENCE)] = m_ParticipationReference;
            }
			// The checksum field is written as held; it is not recomputed here.
			arr[dt.Columns.IndexOf(MEMBER_AUDITCHECKSUM)] = m_AuditChecksum;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
			{
			}
		}

		/// <summary>
		/// Does nothing unless recursive is true, and then only when the accountings collection has
		/// already been created.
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
		/// Returns true without doing anything when the object is not valid.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// The booking saves itself only when it is checked out or new; otherwise it skips
				// its own Update but still passes the call on to its accountings.
				if (IsCheckedout || IsNew)
				{
					// A failed save returns false before the child collection is touched, so
					// accountings are never saved for a booking whose own update failed.
					if (!Update(throwException))
					{
						return false;
					}
				}

				// A null collection was never loaded, so there are no child changes to save.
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

		public Guid ID { get { return m_ID; } }
        /// <summary>
        /// Built from m_ID on first read and reused afterwards.
        /// </summary>
        public ObjectId Oid { get { return _id ?? (_id = new ObjectId(m_ID));  } }
		/// <summary>
		/// Creates a new history collection through the root factory on every read; nothing is
		/// cached.
		/// </summary>
		public ApplicationBookingDataHistories History
		{
			get
			{
				ApplicationBookingDataHistories ApplicationBookingDataHistories = Root().Factory.CreateApplicationBookingDataHistories(Root(), this);
				return ApplicationBookingDataHistories;
			}
		}

		public Guid IDApplicationBookingStore
		{
			get
			{
				// The getter calls OnAccess before returning the stored ID.
				OnAccess();
				return m_IDApplicationBookingStore;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					// The ID is assigned before the ApplicationBookingStore lookup so that the
					// lookup resolves the new store. When it resolves to null, the Parent stays as
					// it was.
					m_IDApplicationBookingStore = value;
					if (ApplicationBookingStore != null)
					{
						// When the new store's booking collection differs from the current Parent,
						// a debug entry with code 101 records both IDs and this object is moved
						// into that collection.
						if (!Parent.Equals(ApplicationBookingStore.ApplicationBookingDatas))
						{
							ApplicationContext.Log.Debug(this.GetType(), 101, "ApplicationBookingData {0} is changing Parent to {1}", Identification(), ApplicationBookingStore.Identification());
							Parent = ApplicationBookingStore.ApplicationBookingDatas;
						}
					}
					// SetChanged runs whether or not a reparent happened.
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Unlike most getters here, this one does not call OnAccess. It returns null for
		/// Guid.Empty.
		/// </summary>
		public ApplicationBookingStore ApplicationBookingStore
		{
			get
			{
				if (m_IDApplicationBookingStore != Guid.Empty)
				{
					// A cache hit of the right type is returned directly. Otherwise a standalone
					// collection with no parent is filtered on the upper-case ID and indexed by
					// the Guid, so a missing store yields whatever that indexer returns.
					ITreeBase ct = Root().Cache.GetObject(m_IDApplicationBookingStore);
					if (ct is ApplicationBookingStore)
					{
						return (ApplicationBookingStore)ct;
					}
					else
					{
						ApplicationBookingStores applicationBookingStores = Root().Factory.CreateApplicationBookingStores(null, IsReadOnly);
						applicationBookingStores.Init(WC_PREFIX +"ID='" + m_IDApplicationBookingStore.ToString().ToUpper() + "'");
						return applicationBookingStores[m_IDApplicationBookingStore];
					}
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Maps the stored booking type ID to an enum member by scanning the public static fields
		/// of EApplicationBookingType for an EnumMetaIdentificationAttribute whose ID matches.
		/// </summary>
		public EApplicationBookingType BookingTypeEnum
		{
			get
			{
				OnAccess();
				Type enumType = typeof(EApplicationBookingType);
				System.Reflection.FieldInfo[] enumValues = enumType.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
				foreach (System.Reflection.FieldInfo enumValue in enumValues)
				{
					object[] attributes = enumValue.GetCustomAttributes(false);
					for (int i = 0; i < attributes.Length; i++)
					{
						if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// This is exact string equality with the Guid's default hyphenated
							// 36-character form in upper case, so an attribute ID in lower case or
							// another format never matches.
							if (m_IDBookingType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attributes[i]).ID)
							{
								return (EApplicationBookingType)enumValue.GetValue(enumValue);
							}
						}
					}
				}

				// Returned when no attribute matches, which includes Guid.Empty unless some member
				// carries that ID.
				return EApplicationBookingType.Unknown;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				Type enumType = ((EApplicationBookingType)value).GetType();
				// Looks the enum member up by its name. A value not defined in the enum formats as
				// a number, GetField returns null, and nothing changes; CanChange is checked only
				// after the field is found.
				System.Reflection.FieldInfo enumValue = enumType.GetField(((EApplicationBookingType)value).ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
				if (enumValue != null && CanChange(true))
				{
					object[] attributes = enumValue.GetCustomAttributes(false);
					for (int i = 0; i < attributes.Length; i++)
					{
						if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// new Guid throws FormatException if the attribute ID is not a valid
							// GUID string. A member without the attribute leaves the ID unchanged
							// and is not marked as changed.
							m_IDBookingType = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
							SetChanged();
						}
					}
				}
			}

		}

		/// <summary>
		/// Raw access to the booking type ID: the getter skips OnAccess, and the internal setter
		/// bypasses CanChange and SetChanged.
		/// </summary>
		public Guid BookingTypeID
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
        /// Resolves the booking type from the cache or from a filtered collection, like
        /// ApplicationBookingStore, but throws EmptyMemberPropertyException when no ID is set.
        /// </summary>
        public ApplicationBookingType BookingType
		{
			get
			{
				OnAccess();
				if (m_IDBookingType != Guid.Empty)
				{
					ITreeBase ct = Root().Cache.GetObject(m_IDBookingType);
					if (ct is ApplicationBookingType)
					{
						return (ApplicationBookingType)ct;
					}
					else
					{
						ApplicationBookingTypes applicationBookingTypes = Root().Factory.CreateApplicationBookingTypes(null,IsReadOnly);
						applicationBookingTypes.Init(WC_PREFIX + "ID='" + m_IDBookingType.ToString().ToUpper() + "'");
						return applicationBookingTypes[m_IDBookingType];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "BookingType");
				}
			}
			set
			{
				// Inside the CanChange gate, a null value throws DWCoreEmptyArgumentException and
				// an object from a different root throws InconsistentMemberPropertyException with
				// both CosIDs. When CanChange fails, nothing is thrown, even for null.
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDBookingType = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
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
		/// Same raw access as BookingTypeID: the getter skips OnAccess, and the internal setter
		/// bypasses CanChange and SetChanged.
		/// </summary>
		public Guid ApplicationBookingModuleID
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
		/// Resolves like BookingType but returns null when no module is set, since the module is
		/// optional.
		/// </summary>
		public ApplicationBookingModule ApplicationBookingModule
		{
			get
			{
				OnAccess();
				if (m_IDApplicationBookingModule != Guid.Empty)
				{
					ITreeBase ct = Root().Cache.GetObject(m_IDApplicationBookingModule);
					if (ct is ApplicationBookingModule)
					{
						return (ApplicationBookingModule)ct;
					}
					else
					{
						ApplicationBookingModules applicationBookingModules = Root().Factory.CreateApplicationBookingModules(null,IsReadOnly);
						applicationBookingModules.Init(WC_PREFIX + "ID='" + m_IDApplicationBookingModule.ToString().ToUpper() + "'");
						return applicationBookingModules[m_IDApplicationBookingModule];
					}
				}
				else
				{
					return null;
				}
			}
			set
			{
				// Unlike BookingType, a null value or a module from another root does not throw;
				// it clears the reference to Guid.Empty and still calls SetChanged.
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDApplicationBookingModule = value.Identification();
						}
						else
						{
							m_IDApplicationBookingModule = Guid.Empty;
						}
					}
					else
					{
						m_IDApplicationBookingModule = Guid.Empty;
					}

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Plain setters follow one order: OnAccess only when the root allows it, then
		/// CanChange(true); when that gate returns false, both the assignment and SetChanged are
		/// skipped.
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					m_BookingNumber = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// No range check; the value is written as given by UpdateMember.
		/// </summary>
		public int Year
		{
			get
			{
				OnAccess();
				return m_Year;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					m_Year = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// No null check here; a null Period is passed to UpdateMember as is.
		/// </summary>
		public string Period
		{
			get
			{
				OnAccess();
				return m_Period;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Not nullable; UpdateMember always writes this DateTime.
		/// </summary>
		public DateTime BookingDate
		{
			get
			{
				OnAccess();
				return m_BookingDate;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					m_BookingDate = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// The setter replaces the whole wrapper; a wrapper whose Null flag is set makes
		/// UpdateMember write DBNull.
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					m_CancelUser = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Independent flag; setting it does not touch CancelDate, CancelUser, CancelYear or
		/// CancelPeriod.
		/// </summary>
		public bool Cancelled
		{
			get
			{
				OnAccess();
				return m_Cancelled;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					m_TemplateName = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Replacing the wrapper with a null one stores DBNull for this column on update.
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					m_Stage = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Guid.Empty means no referenced booking and is stored as DBNull.
		/// </summary>
		public Guid ReferenceBooking
		{
			get
			{
				OnAccess();
				return m_ReferenceBooking;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					m_ReferenceBooking = value;
					SetChanged();
				}
			}
		}

		public Guid ReferenceOperationJournal
		{
			get
			{
				OnAccess();
				return m_ReferenceOperationJournal;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					m_OriginalCategory = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Null wrapper means no start year; EndYear and CancelYear below follow the same rule.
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					m_CancelPeriod = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Three-state flag stored through a BoolValue wrapper.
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
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					m_CarryForward = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Guid.Empty clears the reference; UpdateMember then writes DBNull.
		/// </summary>
		public Guid RecurringReference
		{
			get
			{
				OnAccess();
				return m_RecurringReference;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					m_RecurringReference = value;
					SetChanged();
				}
			}
		}

		public Guid ParticipationReference
		{
			get
			{
				OnAccess();
				return m_ParticipationReference;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) 	OnAccess();
				if (CanChange(true))
				{
					m_ParticipationReference = value;
					SetChanged();
				}
			}
        }

        /// <summary>
        /// Stores whatever value it is given; no checksum is calculated or verified in this class.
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
                if (Root().AllowSetterToRefreshMember) { OnAccess(); }
                if (CanChange(true))
                {
                    m_AuditChecksum = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Null until first read, reset by Clear, and force-refreshed by RefreshCollections once it
        /// exists.
        /// </summary>
        private ApplicationBookingAccountings m_ApplicationBookingAccountings;
		public ApplicationBookingAccountings ApplicationBookingAccountings
		{
			get
			{
				if (m_ApplicationBookingAccountings == null)
				{
					// Created only when the booking has an ID; otherwise the property returns null
					// and tries again on the next read.
					if (Identification() != Guid.Empty)
					{
						m_ApplicationBookingAccountings = Root().Factory.CreateApplicationBookingAccountings(this,IsReadOnly);
						// Filtered on this booking's upper-case ID; the second argument is !IsNew,
						// so a new booking passes false.
						m_ApplicationBookingAccountings.Init(WC_PREFIX + "IDApplicationBookingData='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}

				return m_ApplicationBookingAccountings;
			}
		}
	}
}
