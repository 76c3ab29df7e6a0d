/*
 * Represents one run record of a reporting schedule stored in a data row. RefreshMember copies the
 * eager columns into fields, while XMLResult is lazy: LoadLazy reads it only when needed, and
 * FreeUnchangedLazyProperties drops it again if it was not changed. Getters call OnAccess before
 * reading, and setters write only when CanChange allows and then call SetChanged. UpdateMember
 * writes every field back into a row array and forces the lazy load first. Reference properties
 * turn stored Guids into objects by checking the root cache and, failing that, loading a
 * collection filtered by ID.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using QuateTo.Tools;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
    public class ReportingScheduleActivity : DataObjectBase
    {
        #region Class local consts

        /// <summary>
        /// CLASSNAME and OBJECT_TYPE are returned by ObjectName and ObjectType; OBJECTGROUP_SSO is
        /// the value IsSsoMember reports.
        /// </summary>
        internal const string CLASSNAME = "ReportingScheduleActivity";
        internal const string OBJECT_TYPE = "ReportingScheduleActivity";
        internal const bool OBJECTGROUP_SSO = false;

        // Class member names
        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// The MEMBER_ constants are the data-row column names used by DataMembers, RefreshMember,
        /// UpdateMember, LoadLazy and IdentificationColumn, so a column rename is made here.
        /// </summary>
        internal const string MEMBER_IDREPORTINGSCHEDULE = "IDReportingSchedule";
        internal const string MEMBER_EXECUTIONTIME = "ExecutionTime";
        internal const string MEMBER_DURATION = "Duration";
        internal const string MEMBER_IDSCHEDULERESULTTYPE = "IDScheduleResultType";
        internal const string MEMBER_MESSAGE = "Message";
        internal const string MEMBER_XMLRESULT = "XMLResult";
        internal const string MEMBER_IDXMLRESULTDEFINITION = "IDXMLResultDefinition";

        #endregion Class local consts

        #region Local member variables

        private Guid m_ID;
        private Guid m_IDReportingSchedule;
        /// <summary>
        /// New objects start with the current local time as ExecutionTime until a row or the setter
        /// replaces it.
        /// </summary>
        private DateTime m_ExecutionTime = DateTime.Now;
        private Double m_Duration;
        private Guid m_IDScheduleResultType;
        private String m_Message;
        /// <summary>
        /// m_Lazy_XMLResult becomes true once m_XMLResult holds a loaded or assigned value.
        /// m_Changed_XMLResult is true from the setter until the next UpdateMemberFinished, and it
        /// keeps FreeUnchangedLazyProperties from discarding an unsaved value.
        /// </summary>
        private String m_XMLResult; bool m_Lazy_XMLResult = false;
        bool m_Changed_XMLResult = false;
        private Guid m_IDXMLResultDefinition;

        #endregion Local member variables

        #region Class local const properties

        /// <summary>
        /// Read-only public copies of the internal column-name constants.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDReportingSchedule { get { return MEMBER_IDREPORTINGSCHEDULE; } }
        public static string Property_ExecutionTime { get { return MEMBER_EXECUTIONTIME; } }
        public static string Property_Duration { get { return MEMBER_DURATION; } }
        public static string Property_IDScheduleResultType { get { return MEMBER_IDSCHEDULERESULTTYPE; } }
        public static string Property_Message { get { return MEMBER_MESSAGE; } }
        public static string Property_XMLResult { get { return MEMBER_XMLRESULT; } }
        public static string Property_IDXMLResultDefinition { get { return MEMBER_IDXMLRESULTDEFINITION; } }

        #endregion Class local const properties

        #region Constructors and initializers

        /// <summary>
        /// Builds a fresh collection on each call, listing all eight columns, including the lazy
        /// XMLResult.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new StringCollection() {
                MEMBER_ID,
                MEMBER_IDREPORTINGSCHEDULE,
                MEMBER_EXECUTIONTIME,
                MEMBER_DURATION,
                MEMBER_IDSCHEDULERESULTTYPE,
                MEMBER_MESSAGE,
                MEMBER_XMLRESULT,
                MEMBER_IDXMLRESULTDEFINITION};
        }

        protected internal ReportingScheduleActivity(DataCollectionBase Parent, bool ReadOnly) :
            base(Parent, ReadOnly)
        {
        }

        #endregion Constructors and initializers

        #region Public Interface

        public override Guid Identification()
        {
            return m_ID;
        }


        /// <summary>
        /// Overwrites the key without calling SetChanged.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }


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
            return CLASSNAME;
        }

        #endregion Public Interface

        #region Protected Implementation

        // Collection initializing
        protected override void RefreshCollections()
        {
            // No collections defined
        }


        protected override bool MakeNameUnique()
        {
            // No name defined for the Class
            return false;
        }


        /// <summary>
        /// After the base reset, clears the reference Guids, Message and XMLResult; m_ID,
        /// ExecutionTime, Duration and the two XMLResult flags keep their values.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDReportingSchedule = Guid.Empty;
            m_IDScheduleResultType = Guid.Empty;
            m_Message = null;
            m_XMLResult = null;
            m_IDXMLResultDefinition = Guid.Empty;
           
        }

        internal override bool SupportLazyLoading()
        {
            return true;
        }

        /// <summary>
        /// Reads every column except XMLResult, which LoadLazy fills. ID columns are turned into
        /// strings before ToGuid, ExecutionTime is cast directly so it must hold a DateTime, and
        /// IDXMLResultDefinition maps DBNull to Guid.Empty.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDReportingSchedule = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGSCHEDULE].ToString());
            m_ExecutionTime = ((System.DateTime)(dr[MEMBER_EXECUTIONTIME]));
            m_Duration = System.Convert.ToDouble(dr[MEMBER_DURATION]);
            m_IDScheduleResultType = DWConvertion.ToGuid(dr[MEMBER_IDSCHEDULERESULTTYPE].ToString());
            if ((dr[MEMBER_MESSAGE] is System.DBNull))
            {
                m_Message = null;
            }
            else
            {
                m_Message = ((String)(dr[MEMBER_MESSAGE]));
            }
            if ((dr[MEMBER_IDXMLRESULTDEFINITION] is System.DBNull))
            {
                m_IDXMLResultDefinition = System.Guid.Empty;
            }
            else
            {
                m_IDXMLResultDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLRESULTDEFINITION].ToString());
            }
        }

        /// <summary>
        /// When LazyLoaded reports false, LoadLazyProperties(true) is requested before XMLResult is
        /// copied into the row; without that step a value that was never loaded is still null in
        /// m_XMLResult.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            if ((!this.LazyLoaded()))
            {
                LoadLazyProperties(true);
            }
            // Each value lands at its column's index in dt, so arr needs one slot per column of
            // dt; a column missing from dt gives index -1, and the write throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGSCHEDULE)] = m_IDReportingSchedule;
            arr[dt.Columns.IndexOf(MEMBER_EXECUTIONTIME)] = m_ExecutionTime;
            arr[dt.Columns.IndexOf(MEMBER_DURATION)] = m_Duration;
            arr[dt.Columns.IndexOf(MEMBER_IDSCHEDULERESULTTYPE)] = m_IDScheduleResultType;
            arr[dt.Columns.IndexOf(MEMBER_MESSAGE)] = m_Message;
            arr[dt.Columns.IndexOf(MEMBER_XMLRESULT)] = m_XMLResult;
            // An empty definition Guid is stored as DBNull, mirroring RefreshMember, which reads
            // DBNull back as Guid.Empty.
            if ((Guid.Empty.CompareTo(m_IDXMLResultDefinition) == 0))
            {
                arr[dt.Columns.IndexOf(MEMBER_IDXMLRESULTDEFINITION)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDXMLRESULTDEFINITION)] = m_IDXMLResultDefinition;
            }
        }

        /// <summary>
        /// Once the update finishes, XMLResult counts as unchanged again and may be freed by
        /// FreeUnchangedLazyProperties.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            m_Changed_XMLResult = false;
        }

        /// <summary>
        /// Does nothing on an invalid object. The condition reduces to "not loaded or refresh
        /// requested": with m_Lazy_XMLResult false any call loads, and with it true only refresh
        /// true reloads. A reload also clears the changed flag, so it replaces an assigned but
        /// unsaved value.
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (IsValid == true)
            {
                if ((((m_Lazy_XMLResult == false) ||
                                (
                                (m_Lazy_XMLResult == true) &&
                                (refresh == true)))))
                {
                    if ((dr[MEMBER_XMLRESULT] is System.DBNull))
                    {
                        m_XMLResult = null;
                    }
                    else
                    {
                        m_XMLResult = ((String)(dr[MEMBER_XMLRESULT]));
                    }
                    m_Lazy_XMLResult = true;
                    m_Changed_XMLResult = false;
                }

            }
        }

        /// <summary>
        /// Frees XMLResult only when it was loaded and has not been assigned since; an assigned
        /// value stays until it has been written. There are no child collections to recurse into.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if ((m_Lazy_XMLResult == true) && (m_Changed_XMLResult == false))
            {
                m_Lazy_XMLResult = false;
                m_XMLResult = null;
            }
        }

        /// <summary>
        /// Writes only a valid object that is checked out or new. Any other state returns true
        /// without writing, and a failed Update returns false.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if ((IsValid == true))
            {
                if ((IsCheckedout == true) || (IsNew == true))
                {
                    if ((Update(throwException) == false))
                    {
                        return false;
                    }
                }
            }
            // No collections defined
            return true;
        }


        #endregion Protected Implementation

        #region Public Properties

        public Guid ID
        {
            get { return m_ID; }
        }

        /// <summary>
        /// Casts the stored parent, so it must be a ReportingScheduleActivitys collection.
        /// </summary>
        public ReportingScheduleActivitys Parent
        {
            get
            {
                OnAccess();
                return (ReportingScheduleActivitys)m_Parent;
            }
        }

        /// <summary>
        /// Builds a new history collection through the root's factory on every read, so each read
        /// creates a separate collection.
        /// </summary>
        public ReportingScheduleActivityHistories History
        {
            get
            {
                ReportingScheduleActivityHistories histories;
                histories = this.Root().Factory.CreateReportingScheduleActivityHistories(this.Root(), this);
                return histories;
            }
        }

        public Guid IDReportingSchedule
        {
            get
            {
                OnAccess();
                return m_IDReportingSchedule;
            }
            // All setters share one pattern: OnAccess runs first when the root's
            // AllowSetterToRefreshMember is set, then the value is stored and SetChanged called
            // only if CanChange(true) allows; otherwise the value is not stored.
            set
            {
                // Force sync lazy load 20110831 
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if ((CanChange(true) == true))
                {
                    m_IDReportingSchedule = value;
                    SetChanged();
                }
            }
        }
        public ReportingSchedule ReportingSchedule
        {
            get
            {
                OnAccess();
                // Returns the cached object when the root cache holds a ReportingSchedule with
                // this ID. Otherwise it loads a collection filtered on the upper-cased ID and
                // returns that collection's entry for the key. An empty ID gives null.
                if ((m_IDReportingSchedule != Guid.Empty))
                {
                    ITreeBase obj;
                    obj = this.Root().Cache.GetObject(m_IDReportingSchedule);
                    if (obj is ReportingSchedule)
                        return (ReportingSchedule)obj;
                    ReportingSchedules objs = this.Root().Factory.CreateReportingSchedules(null, this.IsReadOnly);
                    objs.Init(WC_PREFIX + "ID='" + m_IDReportingSchedule.ToString().ToUpper() + "'");
                    return objs[m_IDReportingSchedule];
                }
                else
                {
                    return null;
                }
            }
        }

        public DateTime ExecutionTime
        {
            get
            {
                OnAccess();
                return m_ExecutionTime;
            }
            set
            {
                // Force sync lazy load 20110831 
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if ((CanChange(true) == true))
                {
                    m_ExecutionTime = value;
                    SetChanged();
                }
            }
        }

        public Double Duration
        {
            get
            {
                OnAccess();
                return m_Duration;
            }
            set
            {
                // Force sync lazy load 20110831 
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if ((CanChange(true) == true))
                {
                    m_Duration = value;
                    SetChanged();
                }
            }
        }

        public EReportingScheduleResultType ScheduleResultTypeEnum
        {
            get
            {
                OnAccess();
                Type aType = typeof(EReportingScheduleResultType);
                // Maps the stored Guid to an enum field by scanning each public static field for
                // an EnumMetaIdentificationAttribute whose ID equals the Guid's upper-cased
                // string. The match is case-sensitive text, so an attribute ID must be written
                // upper-case in hyphenated form. A Guid with no matching field gives Unknown.
                System.Reflection.FieldInfo[] fis = aType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                Object[] objs;
                foreach (System.Reflection.FieldInfo fi in fis)
                {
                    objs = fi.GetCustomAttributes(false);
                    for (int i = 0; i < objs.Length; i++)
                    {
                        if (objs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            if (m_IDScheduleResultType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)objs[i]).ID)
                            {
                                // The field is static, so GetValue ignores its argument.
                                return (EReportingScheduleResultType)fi.GetValue(fi);
                            }
                        }
                    }
                }
                return EReportingScheduleResultType.Unknown;
            }
            set
            {
                // Force sync lazy load 20110831 
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // Values that name no enum field, such as combined or out-of-range numbers, change
                // nothing. Nothing changes unless CanChange allows it.
                Type aType = value.GetType();
                System.Reflection.FieldInfo fi = aType.GetField(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                if ((CanChange(true) == true) && (fi != null))
                {
                    Object[] objs = fi.GetCustomAttributes(false);
                    for (int i = 0; i < objs.Length; i++)
                    {
                        if (objs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            // Each EnumMetaIdentificationAttribute found sets the Guid and calls
                            // SetChanged, while a field without one leaves the Guid unchanged; new
                            // Guid throws FormatException if the attribute ID is not a Guid
                            // string.
                            m_IDScheduleResultType = new System.Guid(((EnumMetaIdentificationAttribute)objs[i]).ID);
                            SetChanged();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the field without OnAccess, and the internal setter skips CanChange and
        /// SetChanged.
        /// </summary>
        public Guid ScheduleResultTypeID
        {
            get { return m_IDScheduleResultType; }
            internal set { m_IDScheduleResultType = value; }
        }
        public ReportingScheduleResultType ScheduleResultType
        {
            get
            {
                OnAccess();
                // Unlike ReportingSchedule, an empty ID here throws EmptyMemberPropertyException
                // rather than returning null.
                if ((this.m_IDScheduleResultType != Guid.Empty))
                {
                    ITreeBase obj;
                    obj = this.Root().Cache.GetObject(m_IDScheduleResultType);
                    if (obj is ReportingScheduleResultType)
                        return (ReportingScheduleResultType)obj;
                    ReportingScheduleResultTypes objs = this.Root().Factory.CreateReportingScheduleResultTypes(null, this.IsReadOnly);
                    objs.Init(WC_PREFIX + "ID='" + m_IDScheduleResultType.ToString().ToUpper() + "'");
                    return objs[m_IDScheduleResultType];
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ScheduleResultType");
                }
            }
            set
            {
                // Force sync lazy load 20110831 
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if ((CanChange(true) == true))
                {
                    // Rejects null with DWCoreEmptyArgumentException and an object from another
                    // root with InconsistentMemberPropertyException, both before SetChanged.
                    if ((value != null))
                    {
                        if ((this.Root() == value.Root()))
                        {
                            m_IDScheduleResultType = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ScheduleResultType");
                    }
                    SetChanged();
                }
            }
        }

        public String Message
        {
            get
            {
                OnAccess();
                return m_Message;
            }
            set
            {
                // Force sync lazy load 20110831 
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if ((CanChange(true) == true))
                {
                    m_Message = value;
                    SetChanged();
                }
            }
        }

        public String XMLResult
        {
        get { 
        OnAccess();
    // Loads lazily on first read: when neither the flag nor LazyLoaded shows a load,
    // LoadLazyProperties(true) runs before the field is returned.
    if ((m_Lazy_XMLResult == false) && (LazyLoaded() == false)){
       LoadLazyProperties(true);
      }
     return m_XMLResult; }
        set { 
    if (this.Root().AllowSetterToRefreshMember){OnAccess();}
    if ((CanChange(true) == true))
        { 
              // Setting marks the value as loaded and changed, so the getter does not reload it
              // and FreeUnchangedLazyProperties keeps it until UpdateMemberFinished clears the
              // changed flag.
              m_XMLResult = value; 
              m_Lazy_XMLResult = true; 
              m_Changed_XMLResult = true; 
        SetChanged();
        } } } 

        /// <summary>
        /// As with ScheduleResultTypeID, a read skips OnAccess and the internal set skips change
        /// tracking.
        /// </summary>
        public Guid XMLResultDefinitionID
        {
            get { return m_IDXMLResultDefinition; }
            internal set { m_IDXMLResultDefinition = value; }
        }
        public XMLType XMLResultDefinition
        {
            get
            {
                OnAccess();
                // Resolves like ReportingSchedule: root cache first, then a collection filtered by
                // the upper-cased ID. An empty ID gives null.
                if ((this.m_IDXMLResultDefinition != Guid.Empty))
                {
                    ITreeBase obj;
                    obj = this.Root().Cache.GetObject(m_IDXMLResultDefinition);
                    if (obj is XMLType)
                        return (XMLType)obj;
                    XMLTypes objs = this.Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
                    objs.Init(WC_PREFIX + "ID='" + m_IDXMLResultDefinition.ToString().ToUpper() + "'");
                    return objs[m_IDXMLResultDefinition];
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Force sync lazy load 20110831 
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if ((CanChange(true) == true))
                {
                    // Unlike the ScheduleResultType setter, null or an object from another root
                    // does not throw; it clears the reference to Guid.Empty, which UpdateMember
                    // stores as DBNull.
                    if ((value != null))
                    {
                        if ((this.Root() == value.Root()))
                        {
                            m_IDXMLResultDefinition = value.Identification();
                        }
                        else
                        {
                            m_IDXMLResultDefinition = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDXMLResultDefinition = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }
        #endregion Public Properties
    }
}
