/*
 * Holds a read-only history record of an application booking, filled column by column from a
 * DataRow. RefreshMember copies each column into a private field. For optional columns it turns
 * DBNull into null for strings, into the default Guid for Guid columns, and into a SetNull call on
 * the DateTimeValue, BoolValue and IntValue wrappers. The other columns are read without a DBNull
 * check. Each public property checks the inherited Loaded flag, calls GetMembers when it is false,
 * and then returns its field.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	    /// <summary>
	    /// No property has a setter, and RefreshMember is the only shown code that writes the
	    /// private fields, so callers can read a record but never change it.
	    /// </summary>
	    public class ApplicationBookingDataHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDApplicationBookingStore;
        private System.Guid m_IDBookingType;
        /// <summary>
        /// Optional link: when the column is DBNull this holds the default Guid, so callers cannot
        /// tell a missing module from a stored default Guid.
        /// </summary>
        private System.Guid m_IDApplicationBookingModule;
        private Int32 m_BookingNumber;
        private Int32 m_Year;
        private string m_Period;
        private string m_Scenario;
        private string m_Currency;
        private string m_LevelInfo;
        private string m_GroupInfo;
        private string m_Category;
        private string m_Description;
        private DateTime m_BookingDate;
        /// <summary>
        /// The wrapper object is created once here and then changed in place by RefreshMember
        /// through Value or SetNull, never replaced; it starts with DateTimeValue.DefaultValue and
        /// the flag false.
        /// </summary>
        private DateTimeValue m_CancelDate = new DateTimeValue(DateTimeValue.DefaultValue, false);
        private string m_BookingUser;
        private string m_CancelUser;
        private bool m_Cancelled;
        private bool m_AutoBooking;
        private string m_TemplateName;
        /// <summary>
        /// Created once like m_CancelDate and changed in place by RefreshMember, so a database null
        /// can be kept apart from a real false.
        /// </summary>
        private BoolValue m_PublicTemplate = new BoolValue(BoolValue.DefaultValue, false);
        private string m_Stage;
        private System.Guid m_ReferenceBooking;
        private System.Guid m_ReferenceOperationJournal;
        private string m_OperationCode;
        private bool m_Simulation;
        private string m_OriginalCategory;
        /// <summary>
        /// StartYear, EndYear and CancelYear use IntValue wrappers, which can record a database
        /// null that a plain Int32 such as m_Year cannot.
        /// </summary>
        private IntValue m_StartYear = new IntValue(IntValue.DefaultValue, false);
        private string m_StartPeriod;
        private IntValue m_EndYear = new IntValue(IntValue.DefaultValue, false);
        private string m_EndPeriod;
        private IntValue m_CancelYear = new IntValue(IntValue.DefaultValue, false);
        private string m_CancelPeriod;
        private BoolValue m_CarryForward = new BoolValue(BoolValue.DefaultValue, false);
        private System.Guid m_RecurringReference;
        private System.Guid m_ParticipationReference;
        /// <summary>
        /// Optional text column kept as null when the row holds DBNull; nothing in this class reads
        /// or checks its content.
        /// </summary>
        private string m_AuditChecksum;

        /// <summary>
        /// Internal, so only code in the same assembly can create a record; the parent object is
        /// passed on unchanged to the base constructor.
        /// </summary>
        internal ApplicationBookingDataHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        /// <summary>
        /// Overwrites every field from the given row, so after a call the object mirrors that row
        /// alone. Any column the row's table lacks makes the DataRow indexer throw before the
        /// remaining fields are set, which leaves the object partly updated.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // The three key Guids are read with no DBNull check, so whatever DWConvertion.ToGuid
            // returns for DBNull ends up in these fields.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDApplicationBookingStore = DWConvertion.ToGuid(dr["IDApplicationBookingStore"]);
            m_IDBookingType = DWConvertion.ToGuid(dr["IDBookingType"]);
            // The else branch resets the field explicitly; without it, refreshing from a row with
            // DBNull here would keep the Guid left by an earlier row.
            if (!(dr["IDApplicationBookingModule"] is System.DBNull))
            {
                m_IDApplicationBookingModule = DWConvertion.ToGuid(dr["IDApplicationBookingModule"]);
            }
            else
            {
                m_IDApplicationBookingModule = new Guid();
            }
            // Convert.ToInt32 accepts any numeric column type, but a 64-bit value such as
            // 3000000000 throws OverflowException, and DBNull throws InvalidCastException.
            m_BookingNumber = Convert.ToInt32(dr["BookingNumber"]);
            m_Year = Convert.ToInt32(dr["Year"]);
            // A direct cast to string throws InvalidCastException on DBNull, so Period, Scenario,
            // Currency and LevelInfo must always be filled in the row.
            m_Period = (string)dr["Period"];
            m_Scenario = (string)dr["Scenario"];
            m_Currency = (string)dr["Currency"];
            m_LevelInfo = (string)dr["LevelInfo"];
            // Optional string pattern used for every nullable text column below: DBNull becomes
            // null. The else branch clears any value left from a previous refresh.
            if (!(dr["GroupInfo"] is System.DBNull))
                m_GroupInfo = (string)dr["GroupInfo"];
            else
                m_GroupInfo = null;
            if (!(dr["Category"] is System.DBNull))
                m_Category = (string)dr["Category"];
            else
                m_Category = null;
            if (!(dr["Description"] is System.DBNull))
                m_Description = (string)dr["Description"];
            else
                m_Description = null;
            // Unboxing requires the column to hold a DateTime exactly; DBNull or any other stored
            // type throws InvalidCastException.
            m_BookingDate = (DateTime)dr["BookingDate"];
            // A null cancel date is recorded with SetNull on the shared wrapper rather than by
            // swapping in a new object.
            if (!(dr["CancelDate"] is System.DBNull))
            {
                m_CancelDate.Value = (DateTime)dr["CancelDate"];
            }
            else
            {
                m_CancelDate.SetNull();
            }
            // BookingUser is required like Period, but CancelUser just below may be null. A record
            // can therefore name who booked it without naming anyone who cancelled it.
            m_BookingUser = (string)dr["BookingUser"];
            if (!(dr["CancelUser"] is System.DBNull))
                m_CancelUser = (string)dr["CancelUser"];
            else
                m_CancelUser = null;
            // Cancelled and AutoBooking are plain bools read with no DBNull check, unlike
            // PublicTemplate and CarryForward, which go through nullable wrappers.
            m_Cancelled = DWConvertion.ToBoolean(dr["Cancelled"]);
            m_AutoBooking = DWConvertion.ToBoolean(dr["AutoBooking"]);
            if (!(dr["TemplateName"] is System.DBNull))
                m_TemplateName = (string)dr["TemplateName"];
            else
                m_TemplateName = null;
            // A null PublicTemplate is kept as the wrapper's null state, so a caller must check
            // that state before treating the value as true or false.
            if (!(dr["PublicTemplate"] is System.DBNull))
            {
                m_PublicTemplate.Value = DWConvertion.ToBoolean(dr["PublicTemplate"]);
            }
            else
            {
                m_PublicTemplate.SetNull();
            }
            if (!(dr["Stage"] is System.DBNull))
                m_Stage = (string)dr["Stage"];
            else
                m_Stage = null;
            // ReferenceBooking and ReferenceOperationJournal follow the nullable Guid rule: DBNull
            // gives the default Guid, and any other value goes through DWConvertion.ToGuid.
            if (!(dr["ReferenceBooking"] is System.DBNull))
            {
                m_ReferenceBooking = DWConvertion.ToGuid(dr["ReferenceBooking"]);
            }
            else
            {
                m_ReferenceBooking = new Guid();
            }
            if (!(dr["ReferenceOperationJournal"] is System.DBNull))
            {
                m_ReferenceOperationJournal = DWConvertion.ToGuid(dr["ReferenceOperationJournal"]);
            }
            else
            {
                m_ReferenceOperationJournal = new Guid();
            }
            if (!(dr["OperationCode"] is System.DBNull))
                m_OperationCode = (string)dr["OperationCode"];
            else
                m_OperationCode = null;
            // Simulation is read like Cancelled, with no DBNull check before
            // DWConvertion.ToBoolean.
            m_Simulation = DWConvertion.ToBoolean(dr["Simulation"]);
            if (!(dr["OriginalCategory"] is System.DBNull))
                m_OriginalCategory = (string)dr["OriginalCategory"];
            else
                m_OriginalCategory = null;
            // For example, a row holding 12 sets m_StartYear.Value to 12, and a row holding DBNull
            // calls SetNull. The Int32 conversion can overflow in the same way as BookingNumber.
            if (!(dr["StartYear"] is System.DBNull))
            {
                m_StartYear.Value = Convert.ToInt32(dr["StartYear"]);
            }
            else
            {
                m_StartYear.SetNull();
            }
            if (!(dr["StartPeriod"] is System.DBNull))
                m_StartPeriod = (string)dr["StartPeriod"];
            else
                m_StartPeriod = null;
            // EndYear and EndPeriod are set independently of each other, so one can be null while
            // the other holds a value.
            if (!(dr["EndYear"] is System.DBNull))
            {
                m_EndYear.Value = Convert.ToInt32(dr["EndYear"]);
            }
            else
            {
                m_EndYear.SetNull();
            }
            if (!(dr["EndPeriod"] is System.DBNull))
                m_EndPeriod = (string)dr["EndPeriod"];
            else
                m_EndPeriod = null;
            // CancelYear and CancelPeriod are read on their own, with no check against Cancelled
            // or CancelDate.
            if (!(dr["CancelYear"] is System.DBNull))
            {
                m_CancelYear.Value = Convert.ToInt32(dr["CancelYear"]);
            }
            else
            {
                m_CancelYear.SetNull();
            }
            if (!(dr["CancelPeriod"] is System.DBNull))
                m_CancelPeriod = (string)dr["CancelPeriod"];
            else
                m_CancelPeriod = null;
            // CarryForward follows the same wrapper rule as PublicTemplate: a database null is
            // kept apart from false.
            if (!(dr["CarryForward"] is System.DBNull))
            {
                m_CarryForward.Value = DWConvertion.ToBoolean(dr["CarryForward"]);
            }
            else
            {
                m_CarryForward.SetNull();
            }
            // RecurringReference and ParticipationReference use the default Guid when the column
            // is DBNull.
            if (!(dr["RecurringReference"] is System.DBNull))
            {
                m_RecurringReference = DWConvertion.ToGuid(dr["RecurringReference"]);
            }
            else
            {
                m_RecurringReference = new Guid();
            }
            if (!(dr["ParticipationReference"] is System.DBNull))
            {
                m_ParticipationReference = DWConvertion.ToGuid(dr["ParticipationReference"]);
            }
            else
            {
                m_ParticipationReference = new Guid();
            }
            // This is the last column read; once it is set, every field reflects the current row.
            if (!(dr["AuditChecksum"] is System.DBNull))
                m_AuditChecksum = (string)dr["AuditChecksum"];
            else
                m_AuditChecksum = null;
        }

        /// <summary>
        /// Every getter below follows this pattern. If Loaded is false it calls the inherited
        /// GetMembers first, and then it returns the field as it stands.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                // When Loaded is already true, no refresh happens here, so the value stays
                // whatever the last RefreshMember call wrote.
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_ID;
            }
        }

        public System.Guid IDApplicationBookingStore
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_IDApplicationBookingStore;
            }
        }

        public System.Guid IDBookingType
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_IDBookingType;
            }
        }

        public System.Guid IDApplicationBookingModule
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_IDApplicationBookingModule;
            }
        }

        /// <summary>
        /// Returns the plain Int32 from the row; there is no null state, because a DBNull value
        /// would already have thrown in RefreshMember.
        /// </summary>
        public Int32 BookingNumber
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_BookingNumber;
            }
        }

        public Int32 Year
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_Year;
            }
        }

        public string Period
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_Period;
            }
        }

        public string Scenario
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_Scenario;
            }
        }

        public string Currency
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_Currency;
            }
        }

        public string LevelInfo
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_LevelInfo;
            }
        }

        /// <summary>
        /// May return null, because RefreshMember maps a DBNull GroupInfo to null.
        /// </summary>
        public string GroupInfo
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_GroupInfo;
            }
        }

        public string Category
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_Category;
            }
        }

        public string Description
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_Description;
            }
        }

        public System.DateTime BookingDate
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_BookingDate;
            }
        }

        /// <summary>
        /// Returns the wrapper itself. A cancel date that is absent shows up as the wrapper's null
        /// state, not as a missing object.
        /// </summary>
        public DateTimeValue CancelDate
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_CancelDate;
            }
        }

        public string BookingUser
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_BookingUser;
            }
        }

        public string CancelUser
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_CancelUser;
            }
        }

        /// <summary>
        /// A plain bool read straight from the row, with no null state of its own.
        /// </summary>
        public bool Cancelled
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_Cancelled;
            }
        }

        public bool AutoBooking
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_AutoBooking;
            }
        }

        public string TemplateName
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_TemplateName;
            }
        }

        /// <summary>
        /// Callers get the wrapper, so they can tell a stored false from a database null.
        /// </summary>
        public BoolValue PublicTemplate
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_PublicTemplate;
            }
        }

        public string Stage
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_Stage;
            }
        }

        /// <summary>
        /// Returns the default Guid when the row held DBNull for ReferenceBooking.
        /// </summary>
        public System.Guid ReferenceBooking
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_ReferenceBooking;
            }
        }

        public System.Guid ReferenceOperationJournal
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_ReferenceOperationJournal;
            }
        }

        public string OperationCode
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_OperationCode;
            }
        }

        public bool Simulation
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_Simulation;
            }
        }

        public string OriginalCategory
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_OriginalCategory;
            }
        }

        /// <summary>
        /// Returns the IntValue wrapper, whose null state stands for a DBNull StartYear.
        /// </summary>
        public IntValue StartYear
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_StartYear;
            }
        }

        public string StartPeriod
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_StartPeriod;
            }
        }

        public IntValue EndYear
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_EndYear;
            }
        }

        public string EndPeriod
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_EndPeriod;
            }
        }

        public IntValue CancelYear
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_CancelYear;
            }
        }

        public string CancelPeriod
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_CancelPeriod;
            }
        }

        /// <summary>
        /// The wrapper keeps true, false and database null as three separate states.
        /// </summary>
        public BoolValue CarryForward
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_CarryForward;
            }
        }

        public System.Guid RecurringReference
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_RecurringReference;
            }
        }

        public System.Guid ParticipationReference
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_ParticipationReference;
            }
        }

        /// <summary>
        /// May return null; the string is passed through exactly as RefreshMember stored it, with
        /// no check or recalculation.
        /// </summary>
        public string AuditChecksum
        {
            get
            {
                if (!(Loaded))
                {
                    GetMembers();
                }
                return m_AuditChecksum;
            }
        }
    }
}
