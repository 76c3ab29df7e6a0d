/*
 * Holds one reserve record of a participation change as an in-memory object that mirrors a
 * database row of 23 columns. RefreshMember copies a DataRow into the private fields, the public
 * properties read and change those fields, and UpdateMember copies them back into a value array
 * laid out by a DataTable's columns. Every data property except ID calls OnAccess before returning
 * its field. Every setter goes through CanChange(true) and then SetChanged, so the base class
 * decides whether edits are allowed and records that the object needs saving. The IDPartChange
 * setter can also move the object into the reserve collection of the change it now points to.
 */
using System;
using AlnoLix.ServerAPI.Database;
using System.Data;
using AlnoLix.Tools;
using System.Collections.Specialized;
using Globalization=AlnoLix.ServerAPI.Localization.Globalization;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{

    public class ApplicationParticipationReserve : DataObjectBase
    {
        internal const string CLASSNAME = "ApplicationParticipationReserve";
        internal const string OBJECT_TYPE = "ApplicationParticipationReserve";
        /// <summary>
        /// Returned by IsSsoMember, so this object type is reported as not belonging to the SSO
        /// object group.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// Each MEMBER_ string is used in three places that must agree: it is a column name when
        /// reading a DataRow in RefreshMember, a column name when locating the slot in
        /// UpdateMember, and the public property name exposed through the matching Property_
        /// accessor. Renaming one constant renames the column in all three.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPARTCHANGE = "IDPartChange";
        internal const string MEMBER_RESERVENUMBER = "ReserveNumber";
        internal const string MEMBER_ACCOUNT = "Account";
        internal const string MEMBER_CONTRAACCOUNT = "ContraAccount";
        internal const string MEMBER_VALUE = "Value";
        internal const string MEMBER_AMORTIZATION = "Amortization";
        internal const string MEMBER_AMORTIZATIONTYPE = "AmortizationType";
        internal const string MEMBER_AMORTIZATIONSTARTYEAR = "AmortizationStartYear";
        internal const string MEMBER_AMORTIZATIONSTARTPERIOD = "AmortizationStartPeriod";
        internal const string MEMBER_AMORTIZATIONENDYEAR = "AmortizationEndYear";
        internal const string MEMBER_AMORTIZATIONENDPERIOD = "AmortizationEndPeriod";
        internal const string MEMBER_CLOSED = "Closed";
        internal const string MEMBER_DETAILACCOUNT = "DetailAccount";
        internal const string MEMBER_DETAILCONTRAACCOUNT = "DetailContraAccount";
        internal const string MEMBER_SEGMENT1 = "Segment1";
        internal const string MEMBER_PARTNERSEGMENT1 = "PartnerSegment1";
        internal const string MEMBER_SEGMENT2 = "Segment2";
        internal const string MEMBER_PARTNERSEGMENT2 = "PartnerSegment2";
        internal const string MEMBER_SEGMENT3 = "Segment3";
        internal const string MEMBER_PARTNERSEGMENT3 = "PartnerSegment3";
        internal const string MEMBER_AMORTLEVEL = "AmortLevel";
        internal const string MEMBER_RESERVEACCOUNT = "ReserveAccount";
        /// <summary>
        /// Cached ObjectId wrapper around m_ID, built on the first read of Oid and returned as the
        /// same instance on later reads.
        /// </summary>
        private ObjectId _id = null;

        // General member variables
        private Properties m_Properties;
        /// <summary>
        /// Primary key. Written by RefreshMember and by the internal Identification(Guid) overload;
        /// Clear leaves it untouched.
        /// </summary>
        private Guid m_ID;
        /// <summary>
        /// Foreign key to the owning ApplicationParticipationChange; Guid.Empty means no change is
        /// linked, and PartChange then returns null.
        /// </summary>
        private Guid m_IDPartChange;
        private int m_ReserveNumber;
        private string m_Account;
        private string m_ContraAccount;
        private double m_Value;
        private double m_Amortization;
        private int m_AmortizationType;
        /// <summary>
        /// The two year fields are IntValue holders rather than plain ints because the database
        /// columns may be NULL; RefreshMember and Clear mark them with SetNull, and UpdateMember
        /// turns that state into DBNull.Value.
        /// </summary>
        private IntValue m_AmortizationStartYear = new IntValue(IntValue.DefaultValue, false);
        private string m_AmortizationStartPeriod;
        private IntValue m_AmortizationEndYear = new IntValue(IntValue.DefaultValue, false);
        private string m_AmortizationEndPeriod;
        private bool m_Closed;
        private string m_DetailAccount;
        private string m_DetailContraAccount;
        private string m_Segment1;
        private string m_PartnerSegment1;
        private string m_Segment2;
        private string m_PartnerSegment2;
        private string m_Segment3;
        private string m_PartnerSegment3;
        private string m_AmortLevel;
        private string m_ReserveAccount;


        /// <summary>
        /// The static Property_ accessors return the column names for callers outside the assembly;
        /// for example Property_Value returns "Value", the same key used for the DataRow column.
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDPartChange
        {
            get { return MEMBER_IDPARTCHANGE; }
        }

        public static string Property_ReserveNumber
        {
            get { return MEMBER_RESERVENUMBER; }
        }

        public static string Property_Account
        {
            get { return MEMBER_ACCOUNT; }
        }

        public static string Property_ContraAccount
        {
            get { return MEMBER_CONTRAACCOUNT; }
        }

        public static string Property_Value
        {
            get { return MEMBER_VALUE; }
        }

        public static string Property_Amortization
        {
            get { return MEMBER_AMORTIZATION; }
        }

        public static string Property_AmortizationType
        {
            get { return MEMBER_AMORTIZATIONTYPE; }
        }

        public static string Property_AmortizationStartYear
        {
            get { return MEMBER_AMORTIZATIONSTARTYEAR; }
        }

        public static string Property_AmortizationStartPeriod
        {
            get { return MEMBER_AMORTIZATIONSTARTPERIOD; }
        }

        public static string Property_AmortizationEndYear
        {
            get { return MEMBER_AMORTIZATIONENDYEAR; }
        }

        public static string Property_AmortizationEndPeriod
        {
            get { return MEMBER_AMORTIZATIONENDPERIOD; }
        }

        public static string Property_Closed
        {
            get { return MEMBER_CLOSED; }
        }

        public static string Property_DetailAccount
        {
            get { return MEMBER_DETAILACCOUNT; }
        }

        public static string Property_DetailContraAccount
        {
            get { return MEMBER_DETAILCONTRAACCOUNT; }
        }

        public static string Property_Segment1
        {
            get { return MEMBER_SEGMENT1; }
        }

        public static string Property_PartnerSegment1
        {
            get { return MEMBER_PARTNERSEGMENT1; }
        }

        public static string Property_Segment2
        {
            get { return MEMBER_SEGMENT2; }
        }

        public static string Property_PartnerSegment2
        {
            get { return MEMBER_PARTNERSEGMENT2; }
        }

        public static string Property_Segment3
        {
            get { return MEMBER_SEGMENT3; }
        }

        public static string Property_PartnerSegment3
        {
            get { return MEMBER_PARTNERSEGMENT3; }
        }

        public static string Property_AmortLevel
        {
            get { return MEMBER_AMORTLEVEL; }
        }

        public static string Property_ReserveAccount
        {
            get { return MEMBER_RESERVEACCOUNT; }
        }


        /// <summary>
        /// Builds a new list on each call with the 23 column names in declaration order. It covers
        /// exactly the columns that RefreshMember reads and UpdateMember writes, so a new column
        /// must be added here and in both of those methods.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection members = new StringCollection();
            members.Add(MEMBER_ID);
            members.Add(MEMBER_IDPARTCHANGE);
            members.Add(MEMBER_RESERVENUMBER);
            members.Add(MEMBER_ACCOUNT);
            members.Add(MEMBER_CONTRAACCOUNT);
            members.Add(MEMBER_VALUE);
            members.Add(MEMBER_AMORTIZATION);
            members.Add(MEMBER_AMORTIZATIONTYPE);
            members.Add(MEMBER_AMORTIZATIONSTARTYEAR);
            members.Add(MEMBER_AMORTIZATIONSTARTPERIOD);
            members.Add(MEMBER_AMORTIZATIONENDYEAR);
            members.Add(MEMBER_AMORTIZATIONENDPERIOD);
            members.Add(MEMBER_CLOSED);
            members.Add(MEMBER_DETAILACCOUNT);
            members.Add(MEMBER_DETAILCONTRAACCOUNT);
            members.Add(MEMBER_SEGMENT1);
            members.Add(MEMBER_PARTNERSEGMENT1);
            members.Add(MEMBER_SEGMENT2);
            members.Add(MEMBER_PARTNERSEGMENT2);
            members.Add(MEMBER_SEGMENT3);
            members.Add(MEMBER_PARTNERSEGMENT3);
            members.Add(MEMBER_AMORTLEVEL);
            members.Add(MEMBER_RESERVEACCOUNT);
            return members;
        }

        /// <summary>
        /// Takes the owning collection and the read-only flag and passes both to the base class,
        /// which uses them for parent tracking and for the CanChange checks in the setters.
        /// </summary>
        protected internal ApplicationParticipationReserve(DataCollectionBase<ApplicationParticipationReserve> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        // Accessors
        public Guid ID
        {
            // Unlike the other data properties this getter does not call OnAccess, so it returns
            // whatever m_ID holds without any refresh.
            get
            {
                return m_ID;
            }
        }

        public ObjectId Oid
        {
            // The wrapper is created from m_ID on first access only; a later change to m_ID
            // through RefreshMember or Identification(Guid) does not rebuild it.
            get
            {
                if (_id == null)
                    _id = new ObjectId(m_ID);
                return _id;
            }
        }

        public ApplicationParticipationReserveHistories History
        {
            // Nothing is stored on this object: each read asks the root's factory for a histories
            // collection bound to this reserve, so repeated reads repeat that factory call.
            get
            {
                ApplicationParticipationReserveHistories c = Root().Factory.CreateApplicationParticipationReserveHistories(Root(), this);
                return c;
            }
        }

        public Properties Properties
        {
            // Created lazily and initialised with this object once; UpdateProperties only forwards
            // to it when it has been created.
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

        
        public Guid IDPartChange
        {
            // Getter pattern shared by every data property: OnAccess runs first so the base class
            // can bring the field up to date before it is read.
            get
            {
                OnAccess();
                return m_IDPartChange;
            }
            set
            {
                // Setter pattern shared by every data property: the field is refreshed first only
                // when the root allows it, and when CanChange(true) returns false both the
                // assignment and SetChanged are skipped, so the value is dropped without error
                // from this code.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    // The field must be assigned before PartChange is read, because PartChange
                    // looks up the change by m_IDPartChange; with the old value still in place the
                    // parent check would compare against the wrong change.
                    m_IDPartChange = value;
                    // If the new ID is Guid.Empty, PartChange returns null and the parent stays as
                    // it is. Otherwise, when the current parent is not the target change's
                    // ApplicationParticipationReserves collection, the move is logged and Parent
                    // is reassigned. PartChange is read again on each use, so each use can repeat
                    // the cache or database lookup.
                    if (PartChange != null && !this.Parent.Equals(PartChange.ApplicationParticipationReserves))
                    {
                        ApplicationContext.Log.Debug(GetType(), 101, "ApplicationParticipationReserve {0} is changing Parent to {1}", new object[] { Identification(), PartChange.Identification() });
                        Parent = PartChange.ApplicationParticipationReserves;
                    }
                    SetChanged();
                }
            }
        }
        public ApplicationParticipationChange PartChange
        {
            // Resolves the linked change without calling OnAccess. The root cache is tried first;
            // only when it holds no ApplicationParticipationChange under that ID is a parentless
            // collection loaded through the factory.
            get
            {
                if (!m_IDPartChange.Equals(Guid.Empty))
                {
                    ITreeBase cachedObject;
                    if ((cachedObject = Root().Cache.GetObject(m_IDPartChange)) is ApplicationParticipationChange)
                    {
                        return (ApplicationParticipationChange)cachedObject;
                    }
                    else
                    {
                        ApplicationParticipationChanges tmps = Root().Factory.CreateApplicationParticipationChanges(null, IsReadOnly);
                        // The filter compares the ID column with the upper-cased Guid text, so a
                        // Guid written as "0f8fad5b-..." becomes ID='0F8FAD5B-...'. The collection
                        // is then indexed by the Guid to pick the single match.
                        tmps.Init(WC_PREFIX + "ID='" + m_IDPartChange.ToString().ToUpper() + "'");
                        return tmps[m_IDPartChange];
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        public int ReserveNumber
        {
            get
            {
                OnAccess();
                return m_ReserveNumber;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_ReserveNumber = value;
                    SetChanged();
                }
            }
        }

        public string Account
        {
            get
            {
                OnAccess();
                return m_Account;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_Account = value;
                    SetChanged();
                }
            }
        }

        public string ContraAccount
        {
            get
            {
                OnAccess();
                return m_ContraAccount;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_ContraAccount = value;
                    SetChanged();
                }
            }
        }

        public double Value
        {
            get
            {
                OnAccess();
                return m_Value;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_Value = value;
                    SetChanged();
                }
            }
        }

        public double Amortization
        {
            get
            {
                OnAccess();
                return m_Amortization;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_Amortization = value;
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
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_AmortizationType = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// The setter replaces the stored IntValue with the one passed in, while RefreshMember and
        /// Clear change the stored holder through Value and SetNull.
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
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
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
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_AmortizationStartPeriod = value;
                    SetChanged();
                }
            }
        }

        public IntValue AmortizationEndYear
        {
            get
            {
                OnAccess();
                return m_AmortizationEndYear;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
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
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_AmortizationEndPeriod = value;
                    SetChanged();
                }
            }
        }

        public bool Closed
        {
            get
            {
                OnAccess();
                return m_Closed;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_Closed = value;
                    SetChanged();
                }
            }
        }

        public string DetailAccount
        {
            get
            {
                OnAccess();
                return m_DetailAccount;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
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
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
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
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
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
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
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
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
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
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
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
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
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
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_PartnerSegment3 = value;
                    SetChanged();
                }
            }
        }

        public string AmortLevel
        {
            get
            {
                OnAccess();
                return m_AmortLevel;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_AmortLevel = value;
                    SetChanged();
                }
            }
        }

        public string ReserveAccount
        {
            get
            {
                OnAccess();
                return m_ReserveAccount;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_ReserveAccount = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns the primary key that the base class and the collections use to identify this
        /// object.
        /// </summary>
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Sets the primary key directly; it does not go through CanChange or SetChanged, and it
        /// does not replace the ObjectId already cached for Oid.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Exposes the constant so the base class can ask this type whether it belongs to the SSO
        /// group.
        /// </summary>
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Reports that objects of this type can live under more than one kind of parent, which
        /// matches the reparenting done in the IDPartChange setter.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// The record has no display name, so an empty string is returned and MakeNameUnique never
        /// renames anything.
        /// </summary>
        public override string IdentificationName()
        {
            return "";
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
        /// Pushes pending property changes only when the Properties object has been created; if
        /// Properties was never read there is nothing to update.
        /// </summary>
        protected override void UpdateProperties()
        {
            if (m_Properties != null)
            {
                m_Properties.Update();
            }
        }

        /// <summary>
        /// Has no child collections, so there is nothing to refresh.
        /// </summary>
        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets every member except m_ID, which keeps its previous value after this runs.
        /// </summary>
        protected internal override void Clear()
        {
            // The base state is cleared first, and then each field is set back to its default:
            // Guid.Empty, zero, null, false, or a null IntValue.
            base.Clear();
            m_IDPartChange = Guid.Empty;
            m_ReserveNumber = 0;
            m_Account = null;
            m_ContraAccount = null;
            m_Value = 0;
            m_Amortization = 0;
            m_AmortizationType = 0;
            // SetNull clears the existing holder rather than replacing it, so the year field
            // always holds an IntValue.
            m_AmortizationStartYear.SetNull();
            m_AmortizationStartPeriod = null;
            m_AmortizationEndYear.SetNull();
            m_AmortizationEndPeriod = null;
            m_Closed = false;
            m_DetailAccount = null;
            m_DetailContraAccount = null;
            m_Segment1 = null;
            m_PartnerSegment1 = null;
            m_Segment2 = null;
            m_PartnerSegment2 = null;
            m_Segment3 = null;
            m_PartnerSegment3 = null;
            m_AmortLevel = null;
            m_ReserveAccount = null;
        }

        /// <summary>
        /// Lazy loading is turned off, so LoadLazy and FreeUnchangedLazyProperties have no members
        /// to handle.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            // Both Guid columns are read through their string form, so the row can hold them
            // either as Guid or as text.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDPartChange = DWConvertion.ToGuid(dr[MEMBER_IDPARTCHANGE].ToString());
            m_ReserveNumber = Convert.ToInt32(dr[MEMBER_RESERVENUMBER]);
            // Each nullable text column follows the same rule: DBNull becomes a null string, and
            // any other value is cast directly to string, which throws InvalidCastException if the
            // column holds a non-string type.
            if (!(dr[MEMBER_ACCOUNT] is DBNull))
                m_Account = (string)dr[MEMBER_ACCOUNT];
            else
                m_Account = null;

            if (!(dr[MEMBER_CONTRAACCOUNT] is DBNull))
                m_ContraAccount = (string)dr[MEMBER_CONTRAACCOUNT];
            else
                m_ContraAccount = null;

            m_Value = Convert.ToDouble(dr[MEMBER_VALUE]);
            m_Amortization = Convert.ToDouble(dr[MEMBER_AMORTIZATION]);
            m_AmortizationType = Convert.ToInt32(dr[MEMBER_AMORTIZATIONTYPE]);
            // Nullable integer columns set the existing IntValue holder, so a DBNull leaves the
            // field in its null state rather than holding zero.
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

            // Closed uses DWConvertion.ToBoolean rather than a cast, so the conversion rules for
            // the stored flag are those of that helper.
            m_Closed = DWConvertion.ToBoolean(dr[MEMBER_CLOSED]);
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

            if (!(dr[MEMBER_AMORTLEVEL] is DBNull))
                m_AmortLevel = (string)dr[MEMBER_AMORTLEVEL];
            else
                m_AmortLevel = null;

            if (!(dr[MEMBER_RESERVEACCOUNT] is DBNull))
                m_ReserveAccount = (string)dr[MEMBER_RESERVEACCOUNT];
            else
                m_ReserveAccount = null;

        }

        /// <summary>
        /// Fills arr in the column order of dt by looking up each column's index by name. The table
        /// must contain all 23 columns; a missing name gives index -1, and writing arr[-1] throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPARTCHANGE)] = m_IDPartChange;
            arr[dt.Columns.IndexOf(MEMBER_RESERVENUMBER)] = m_ReserveNumber;
            arr[dt.Columns.IndexOf(MEMBER_ACCOUNT)] = m_Account;
            arr[dt.Columns.IndexOf(MEMBER_CONTRAACCOUNT)] = m_ContraAccount;
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
            arr[dt.Columns.IndexOf(MEMBER_AMORTIZATION)] = m_Amortization;
            arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONTYPE)] = m_AmortizationType;
            // Only the two year fields are turned into DBNull.Value explicitly; the null string
            // fields are put into the array as plain null.
            if (m_AmortizationStartYear.Null)
                arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONSTARTYEAR)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONSTARTYEAR)] = m_AmortizationStartYear.Value;
            arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONSTARTPERIOD)] = m_AmortizationStartPeriod;
            if (m_AmortizationEndYear.Null)
                arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONENDYEAR)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONENDYEAR)] = m_AmortizationEndYear.Value;
            arr[dt.Columns.IndexOf(MEMBER_AMORTIZATIONENDPERIOD)] = m_AmortizationEndPeriod;
            arr[dt.Columns.IndexOf(MEMBER_CLOSED)] = m_Closed;
            arr[dt.Columns.IndexOf(MEMBER_DETAILACCOUNT)] = m_DetailAccount;
            arr[dt.Columns.IndexOf(MEMBER_DETAILCONTRAACCOUNT)] = m_DetailContraAccount;
            arr[dt.Columns.IndexOf(MEMBER_SEGMENT1)] = m_Segment1;
            arr[dt.Columns.IndexOf(MEMBER_PARTNERSEGMENT1)] = m_PartnerSegment1;
            arr[dt.Columns.IndexOf(MEMBER_SEGMENT2)] = m_Segment2;
            arr[dt.Columns.IndexOf(MEMBER_PARTNERSEGMENT2)] = m_PartnerSegment2;
            arr[dt.Columns.IndexOf(MEMBER_SEGMENT3)] = m_Segment3;
            arr[dt.Columns.IndexOf(MEMBER_PARTNERSEGMENT3)] = m_PartnerSegment3;
            arr[dt.Columns.IndexOf(MEMBER_AMORTLEVEL)] = m_AmortLevel;
            arr[dt.Columns.IndexOf(MEMBER_RESERVEACCOUNT)] = m_ReserveAccount;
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

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Saves only when the object is valid and is either checked out or new; it returns false
        /// only when that Update call fails, and true in every other case, including when nothing
        /// needed saving.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                // Objects that are valid but neither checked out nor new have no pending edits
                // this method saves, so Update is not called for them.
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
