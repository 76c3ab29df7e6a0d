/*
 * Holds one reporting schedule record in memory and copies it to and from a database row.
 * RefreshMember fills the private fields from a DataRow, and UpdateMember writes them into a value
 * array ordered by table column. Both translate Guid.Empty, null strings and null-flagged wrappers
 * to and from DBNull. The two XML text columns are left out of RefreshMember and are read on
 * demand through LoadLazy, with per-column loaded and changed flags that UpdateMemberFinished and
 * FreeUnchangedLazyProperties reset. Reference properties turn stored ids into related objects,
 * first through the root's cache and otherwise through a one-row collection filtered by id, while
 * the child activity collection is built on first use and is refreshed, unloaded and saved along
 * with this object.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Xml.Serialization;
using System.Data.SqlTypes;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Each instance is keyed by m_ID and is reached through a ReportingSchedules parent
	/// collection, which the Parent property casts m_Parent to.
	/// </summary>
	public class ReportingSchedule : DataObjectBase
	{
		/// <summary>
		/// CLASSNAME and OBJECT_TYPE carry the same text, and both ObjectType and the static
		/// ObjectName return OBJECT_TYPE.
		/// </summary>
		internal const string CLASSNAME = "ReportingSchedule";
		internal const string OBJECT_TYPE = "ReportingSchedule";
		/// <summary>
		/// IsSsoMember returns the literal false rather than reading this constant, so the two must
		/// be kept in step by hand if either changes.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// Column names of the backing table. Each one is the DataRow indexer in RefreshMember and
		/// LoadLazy, the column looked up with IndexOf in UpdateMember, and an entry in
		/// DataMembers, so renaming one has to match the table schema at all of those places.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPORTING = "IDReporting";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDPROJECTNAMESHAREDSTRING = "IDProjectNameSharedString";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ISENABLED = "IsEnabled";
		internal const string MEMBER_LOGGINGLEVEL = "LoggingLevel";
		internal const string MEMBER_IDSCHEDULEDELIVERYTYPE = "IDScheduleDeliveryType";
		internal const string MEMBER_IDSCHEDULEFORMATTYPE = "IDScheduleFormatType";
		internal const string MEMBER_IDREPORTINGBOOK = "IDReportingBook";
		internal const string MEMBER_RUNASSSOTYPE = "RunAsSSOType";
		internal const string MEMBER_RUNASUSERNAME = "RunAsUserName";
		internal const string MEMBER_RUNASUSERPASSWORD = "RunAsUserPassword";
		internal const string MEMBER_SCHEDULE = "Schedule";
		internal const string MEMBER_STARTTIME = "StartTime";
		internal const string MEMBER_ENDTIME = "EndTime";
		internal const string MEMBER_XMLDELIVERY = "XMLDelivery";
		internal const string MEMBER_IDXMLDELIVERYDEFINITION = "IDXMLDeliveryDefinition";
		internal const string MEMBER_XMLNOTIFICATION = "XMLNotification";
		internal const string MEMBER_IDXMLNOTIFICATIONDEFINITION = "IDXMLNotificationDefinition";
		internal const string MEMBER_TIMEZONE = "TimeZone";
		internal const string MEMBER_IDPROJECTDESCSHAREDSTRING = "IDProjectDescSharedString";


		/// <summary>
		/// Stays Guid.Empty until the record has been loaded or saved. RefreshCollections and the
		/// activity getters read an empty id as "not stored yet" and then skip any query.
		/// </summary>
		private Guid m_ID ;
		private Guid m_IDReporting ;
		private Guid m_IDAuthorizationObject ;
		private Guid m_IDProjectNameSharedString ;
		/// <summary>
		/// A null string here stands for a DBNull column, because RefreshMember maps DBNull to
		/// null.
		/// </summary>
		private string m_Description ;
		private bool m_IsEnabled ;
		private int m_LoggingLevel ;
		private Guid m_IDScheduleDeliveryType ;
		private Guid m_IDScheduleFormatType ;
		private Guid m_IDReportingBook ;
		private Guid m_RunAsSSOType ;
		private string m_RunAsUserName ;
		private string m_RunAsUserPassword ;
		private string m_Schedule ;
		/// <summary>
		/// Start and end times are wrappers with a Null state. UpdateMember writes Null as DBNull,
		/// and Clear and RefreshMember call SetNull on the existing instance instead of creating a
		/// new one.
		/// </summary>
		private DateTimeValue m_StartTime = new DateTimeValue(DateTimeValue.DefaultValue, false);
		private DateTimeValue m_EndTime = new DateTimeValue(DateTimeValue.DefaultValue, false);
		private string m_XMLDelivery ;
		/// <summary>
		/// The loaded flag becomes true once the XML text is held in memory, whether it was read by
		/// LoadLazy or assigned by the setter. The changed flag becomes true only through the
		/// setter and is cleared after a save or a reload, and while it is set
		/// FreeUnchangedLazyProperties keeps the unsaved text.
		/// </summary>
		private bool m_Lazy_XMLDelivery = false;
		private bool m_Changed_XMLDelivery = false;

		private Guid m_IDXMLDeliveryDefinition ;
		/// <summary>
		/// Same loaded and changed pair as for XMLDelivery, applied to the notification XML column.
		/// </summary>
		private string m_XMLNotification ;
		private bool m_Lazy_XMLNotification = false;
		private bool m_Changed_XMLNotification = false;

		private Guid m_IDXMLNotificationDefinition ;
		/// <summary>
		/// Integer wrapper whose Null state is saved as DBNull, like the time wrappers.
		/// </summary>
		private IntValue m_TimeZone = new IntValue(IntValue.DefaultValue, false);
		private Guid m_IDProjectDescSharedString ;

		/// <summary>
		/// Remains null until the ReportingScheduleActivitys getter runs on a schedule that has an
		/// id, and Clear sets it back to null.
		/// </summary>
		private ReportingScheduleActivitys m_ReportingScheduleActivitys ;

		/// <summary>
		/// Returns property name for ReportingSchedule.ID
		/// </summary>
		public static string Property_ID { get { return MEMBER_ID; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.IDReporting
		/// </summary>
		public static string Property_IDReporting { get { return MEMBER_IDREPORTING; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.IDAuthorizationObject
		/// </summary>
		public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.IDProjectNameSharedString
		/// </summary>
		public static string Property_IDProjectNameSharedString { get { return MEMBER_IDPROJECTNAMESHAREDSTRING; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.Description
		/// </summary>
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.IsEnabled
		/// </summary>
		public static string Property_IsEnabled { get { return MEMBER_ISENABLED; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.LoggingLevel
		/// </summary>
		public static string Property_LoggingLevel { get { return MEMBER_LOGGINGLEVEL; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.IDScheduleDeliveryType
		/// </summary>
		public static string Property_IDScheduleDeliveryType { get { return MEMBER_IDSCHEDULEDELIVERYTYPE; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.IDScheduleFormatType
		/// </summary>
		public static string Property_IDScheduleFormatType { get { return MEMBER_IDSCHEDULEFORMATTYPE; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.IDReportingBook
		/// </summary>
		public static string Property_IDReportingBook { get { return MEMBER_IDREPORTINGBOOK; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.RunAsSSOType
		/// </summary>
		public static string Property_RunAsSSOType { get { return MEMBER_RUNASSSOTYPE; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.RunAsUserName
		/// </summary>
		public static string Property_RunAsUserName { get { return MEMBER_RUNASUSERNAME; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.RunAsUserPassword
		/// </summary>
		public static string Property_RunAsUserPassword { get { return MEMBER_RUNASUSERPASSWORD; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.Schedule
		/// </summary>
		public static string Property_Schedule { get { return MEMBER_SCHEDULE; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.StartTime
		/// </summary>
		public static string Property_StartTime { get { return MEMBER_STARTTIME; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.EndTime
		/// </summary>
		public static string Property_EndTime { get { return MEMBER_ENDTIME; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.XMLDelivery
		/// </summary>
		public static string Property_XMLDelivery { get { return MEMBER_XMLDELIVERY; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.IDXMLDeliveryDefinition
		/// </summary>
		public static string Property_IDXMLDeliveryDefinition { get { return MEMBER_IDXMLDELIVERYDEFINITION; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.XMLNotification
		/// </summary>
		public static string Property_XMLNotification { get { return MEMBER_XMLNOTIFICATION; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.IDXMLNotificationDefinition
		/// </summary>
		public static string Property_IDXMLNotificationDefinition { get { return MEMBER_IDXMLNOTIFICATIONDEFINITION; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.TimeZone
		/// </summary>
		public static string Property_TimeZone { get { return MEMBER_TIMEZONE; } }

		/// <summary>
		/// Returns property name for ReportingSchedule.IDProjectDescSharedString
		/// </summary>
		public static string Property_IDProjectDescSharedString { get { return MEMBER_IDPROJECTDESCSHAREDSTRING; } }


		/// <summary>
		/// Returns a new collection on every call, listing all twenty-two column names in
		/// declaration order. The list includes the two lazily loaded XML columns, even though
		/// RefreshMember does not read them.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection { 
				MEMBER_ID,
				MEMBER_IDREPORTING,
				MEMBER_IDAUTHORIZATIONOBJECT,
				MEMBER_IDPROJECTNAMESHAREDSTRING,
				MEMBER_DESCRIPTION,
				MEMBER_ISENABLED,
				MEMBER_LOGGINGLEVEL,
				MEMBER_IDSCHEDULEDELIVERYTYPE,
				MEMBER_IDSCHEDULEFORMATTYPE,
				MEMBER_IDREPORTINGBOOK,
				MEMBER_RUNASSSOTYPE,
				MEMBER_RUNASUSERNAME,
				MEMBER_RUNASUSERPASSWORD,
				MEMBER_SCHEDULE,
				MEMBER_STARTTIME,
				MEMBER_ENDTIME,
				MEMBER_XMLDELIVERY,
				MEMBER_IDXMLDELIVERYDEFINITION,
				MEMBER_XMLNOTIFICATION,
				MEMBER_IDXMLNOTIFICATIONDEFINITION,
				MEMBER_TIMEZONE,
				MEMBER_IDPROJECTDESCSHAREDSTRING
			}; ;
		}


		/// <summary>
		/// Only stores the parent and read-only flag through the base constructor. Every field
		/// keeps its default value until RefreshMember or a setter assigns it.
		/// </summary>
		protected internal ReportingSchedule(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		/// <summary>
		/// The identity is the raw m_ID, so it is Guid.Empty for a record that has not been stored.
		/// </summary>
		public override System.Guid Identification()
		{
			return m_ID;
		}
		/// <summary>
		/// Writes m_ID directly, with no CanChange check and no SetChanged call, so assigning an id
		/// does not mark the object as modified.
		/// </summary>
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}
		internal override string IdentificationColumn()
		{
			return  MEMBER_ID;
		}
		/// <summary>
		/// Reports that the object is not an SSO member, independent of OBJECTGROUP_SSO.
		/// </summary>
		internal override bool IsSsoMember()
		{
            return false;
        }
		/// <summary>
		/// Returns true, telling the base class that objects of this type can be reached from more
		/// than one kind of parent.
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Gives an empty name because the record has no name column to identify it by.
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
		/// Refreshes only a child collection that already exists. A collection that was never
		/// requested stays null, so no query is run for it.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty) return; // nemoze mat objekty, ktore ho referuju dokym nie je ulozeny, inac sa netreba pytat na jeho objekty, ktore nemozu existovat fyzicky
			if (m_ReportingScheduleActivitys != null)
			{
				m_ReportingScheduleActivitys.ForceRefresh();
			}
		}
		/// <summary>
		/// Returns false, so the base class does not make any name unique for this type.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}


		/// <summary>
		/// Resets every field except m_ID, which keeps the identity. Clearing the lazy flags means
		/// the next XML getter reloads the text, and nulling the activity collection makes its next
		/// access run a fresh query.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDReporting = Guid.Empty;
			m_IDAuthorizationObject = Guid.Empty;
			m_IDProjectNameSharedString = Guid.Empty;
			m_Description = null;
			m_IsEnabled = false;
			m_LoggingLevel = 0;
			m_IDScheduleDeliveryType = Guid.Empty;
			m_IDScheduleFormatType = Guid.Empty;
			m_IDReportingBook = Guid.Empty;
			m_RunAsSSOType = Guid.Empty;
			m_RunAsUserName = null;
			m_RunAsUserPassword = null;
			m_Schedule = null;
			m_StartTime.SetNull();

			m_EndTime.SetNull();

			m_XMLDelivery = null;
			m_Lazy_XMLDelivery = false;
			m_Changed_XMLDelivery = false;
			m_IDXMLDeliveryDefinition = Guid.Empty;
			m_XMLNotification = null;
			m_Lazy_XMLNotification = false;
			m_Changed_XMLNotification = false;

			m_IDXMLNotificationDefinition = Guid.Empty;
			m_TimeZone.SetNull();

			m_IDProjectDescSharedString = Guid.Empty;

			m_ReportingScheduleActivitys = null;
		}

		/// <summary>
		/// Turns on the lazy path, which makes LazyLoaded and LoadLazyProperties control when the
		/// two XML columns are read.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return true;
		} 

		/// <summary>
		/// Reads every column except XMLDelivery and XMLNotification, which are left to LoadLazy.
		/// Mandatory columns are converted without a DBNull check, while optional ones map DBNull
		/// to Guid.Empty, null or a SetNull wrapper. For example, a row whose IDReportingBook is
		/// DBNull gives m_IDReportingBook = Guid.Empty, and UpdateMember then writes DBNull back
		/// for that column.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			// Guid columns are converted from their string form through DWConvertion.ToGuid and
			// not by casting the stored value.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDReporting = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDREPORTING].ToString());
			m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			if (!(dr[MEMBER_IDPROJECTNAMESHAREDSTRING] is DBNull))
			{
				m_IDProjectNameSharedString = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTNAMESHAREDSTRING].ToString());
			}
			else
			{
				m_IDProjectNameSharedString = Guid.Empty;
			}
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				// The direct cast needs the column to hold a string, and any other type would
				// throw InvalidCastException.
				m_Description = (string) dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			m_IsEnabled = AlnoLix.Tools.DWConvertion.ToBoolean(dr[MEMBER_ISENABLED]);
			// Convert.ToInt32 accepts any numeric column type but throws on DBNull, so this column
			// must never be null.
			m_LoggingLevel = Convert.ToInt32(dr[MEMBER_LOGGINGLEVEL]);
			m_IDScheduleDeliveryType = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDSCHEDULEDELIVERYTYPE].ToString());
			m_IDScheduleFormatType = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDSCHEDULEFORMATTYPE].ToString());
			if (!(dr[MEMBER_IDREPORTINGBOOK] is DBNull))
			{
				m_IDReportingBook = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGBOOK].ToString());
			}
			else
			{
				m_IDReportingBook = Guid.Empty;
			}
			if (!(dr[MEMBER_RUNASSSOTYPE] is DBNull))
			{
				m_RunAsSSOType = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_RUNASSSOTYPE].ToString());
			}
			else
			{
				m_RunAsSSOType = Guid.Empty;
			}
			if (!(dr[MEMBER_RUNASUSERNAME] is DBNull))
			{
				m_RunAsUserName = (string) dr[MEMBER_RUNASUSERNAME];
			}
			else
			{
				m_RunAsUserName = null;
			}
			if (!(dr[MEMBER_RUNASUSERPASSWORD] is DBNull))
			{
				m_RunAsUserPassword = (string) dr[MEMBER_RUNASUSERPASSWORD];
			}
			else
			{
				m_RunAsUserPassword = null;
			}
			if (!(dr[MEMBER_SCHEDULE] is DBNull))
			{
				m_Schedule = (string) dr[MEMBER_SCHEDULE];
			}
			else
			{
				m_Schedule = null;
			}
			if (!(dr[MEMBER_STARTTIME] is DBNull))
			{
				m_StartTime.Value = (DateTime) dr[MEMBER_STARTTIME];
			}
			else
			{
				m_StartTime.SetNull();
			}
			if (!(dr[MEMBER_ENDTIME] is DBNull))
			{
				m_EndTime.Value = (DateTime) dr[MEMBER_ENDTIME];
			}
			else
			{
				m_EndTime.SetNull();
			}
			if (!(dr[MEMBER_IDXMLDELIVERYDEFINITION] is DBNull))
			{
				m_IDXMLDeliveryDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDXMLDELIVERYDEFINITION].ToString());
			}
			else
			{
				m_IDXMLDeliveryDefinition = Guid.Empty;
			}
			if (!(dr[MEMBER_IDXMLNOTIFICATIONDEFINITION] is DBNull))
			{
				m_IDXMLNotificationDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDXMLNOTIFICATIONDEFINITION].ToString());
			}
			else
			{
				m_IDXMLNotificationDefinition = Guid.Empty;
			}
			if (!(dr[MEMBER_TIMEZONE] is DBNull))
			{
				// Convert.ToInt32 handles numeric column types of any width here as well, and the
				// DBNull case has already been sent to SetNull.
				m_TimeZone.Value = Convert.ToInt32(dr[MEMBER_TIMEZONE]);
			}
			else
			{
				m_TimeZone.SetNull();
			}
			if (!(dr[MEMBER_IDPROJECTDESCSHAREDSTRING] is DBNull))
			{
				m_IDProjectDescSharedString = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTDESCSHAREDSTRING].ToString());
			}
			else
			{
				m_IDProjectDescSharedString = Guid.Empty;
			}
		}
		/// <summary>
		/// Loads the lazy XML columns first, because both are copied into arr further down, and an
		/// unloaded column would otherwise put its null placeholder into the array. Each slot is
		/// found with dt.Columns.IndexOf, so arr has to be sized to dt's column count. A column
		/// name missing from dt gives -1, which throws IndexOutOfRangeException on assignment.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{

			if (!LazyLoaded())
			{
				LoadLazyProperties(true);
			}

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTING)] = m_IDReporting;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			// Optional references follow the reverse of RefreshMember: Guid.Empty is written as
			// DBNull.Value, and any other id is written as the Guid itself.
			if (m_IDProjectNameSharedString != Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = m_IDProjectNameSharedString;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = System.DBNull.Value;
			}
			// Strings are copied as they are, so a null reference goes into the array as null and
			// not as DBNull.Value.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ISENABLED)] = m_IsEnabled;
			arr[dt.Columns.IndexOf(MEMBER_LOGGINGLEVEL)] = m_LoggingLevel;
			arr[dt.Columns.IndexOf(MEMBER_IDSCHEDULEDELIVERYTYPE)] = m_IDScheduleDeliveryType;
			arr[dt.Columns.IndexOf(MEMBER_IDSCHEDULEFORMATTYPE)] = m_IDScheduleFormatType;
			if (m_IDReportingBook != Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGBOOK)] = m_IDReportingBook;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGBOOK)] = System.DBNull.Value;
			}
			if (m_RunAsSSOType != Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_RUNASSSOTYPE)] = m_RunAsSSOType;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_RUNASSSOTYPE)] = System.DBNull.Value;
			}
			arr[dt.Columns.IndexOf(MEMBER_RUNASUSERNAME)] = m_RunAsUserName;
			arr[dt.Columns.IndexOf(MEMBER_RUNASUSERPASSWORD)] = m_RunAsUserPassword;
			arr[dt.Columns.IndexOf(MEMBER_SCHEDULE)] = m_Schedule;
			// A wrapper in its Null state becomes DBNull.Value, and otherwise its Value is
			// written.
			if (m_StartTime.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_STARTTIME)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_STARTTIME)] = m_StartTime.Value;
			}
			if (m_EndTime.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_ENDTIME)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_ENDTIME)] = m_EndTime.Value;
			}
			// At this point the lazy text is loaded or was assigned, so this is the in-memory
			// value and not an unread placeholder.
			arr[dt.Columns.IndexOf(MEMBER_XMLDELIVERY)] = m_XMLDelivery;
			if (m_IDXMLDeliveryDefinition != Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDELIVERYDEFINITION)] = m_IDXMLDeliveryDefinition;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDELIVERYDEFINITION)] = System.DBNull.Value;
			}
			arr[dt.Columns.IndexOf(MEMBER_XMLNOTIFICATION)] = m_XMLNotification;
			if (m_IDXMLNotificationDefinition != Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLNOTIFICATIONDEFINITION)] = m_IDXMLNotificationDefinition;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLNOTIFICATIONDEFINITION)] = System.DBNull.Value;
			}
			if (m_TimeZone.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_TIMEZONE)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_TIMEZONE)] = m_TimeZone.Value;
			}
			if (m_IDProjectDescSharedString != Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDESCSHAREDSTRING)] = m_IDProjectDescSharedString;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDESCSHAREDSTRING)] = System.DBNull.Value;
			}

		}


		/// <summary>
		/// After a save, clears only the changed flags. The loaded flags stay true, so the text
		/// stays in memory until FreeUnchangedLazyProperties may drop it.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			m_Changed_XMLDelivery = false;
			m_Changed_XMLNotification = false;
		}

        /// <summary>
        /// Does nothing on an invalid object. Each XML column is read when it is not yet loaded or
        /// when refresh is true, because the condition reduces to "!loaded || refresh". A read sets
        /// loaded to true and changed to false. For example, after XMLDelivery = "x" (loaded and
        /// changed), LoadLazy(dr, true) replaces "x" with the row text and clears changed, while
        /// LoadLazy(dr, false) keeps "x".
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid)
            {
                if (!m_Lazy_XMLDelivery || m_Lazy_XMLDelivery && refresh)
                {
                    // A DBNull column becomes null in memory, which matches how UpdateMember
                    // writes a null string back.
                    if (!(dr[MEMBER_XMLDELIVERY] is DBNull))
                    {
                        m_XMLDelivery = (string)dr[MEMBER_XMLDELIVERY];
                    }
                    else
                    {
                        m_XMLDelivery = null;
                    }

                    m_Lazy_XMLDelivery = true;
                    m_Changed_XMLDelivery = false;
                }
                if (!m_Lazy_XMLNotification || m_Lazy_XMLNotification && refresh)
                {
                    if (!(dr[MEMBER_XMLNOTIFICATION] is DBNull))
                    {
                        m_XMLNotification = (string)dr[MEMBER_XMLNOTIFICATION];
                    }
                    else
                    {
                        m_XMLNotification = null;
                    }
                    m_Lazy_XMLNotification = true;
                    m_Changed_XMLNotification = false;
                }
            }
        }

        /// <summary>
        /// Frees text only when it is loaded and has no unsaved change, so setter values that have
        /// not been saved survive. Setting the loaded flag to false makes the next getter load the
        /// column again.
        /// </summary>
        protected override void FreeUnchangedLazyProperties( bool recursive )
        {
            if (m_Lazy_XMLDelivery && !m_Changed_XMLDelivery)
            {
                m_Lazy_XMLDelivery = false;
                m_XMLDelivery = null;
            }
            if (m_Lazy_XMLNotification && !m_Changed_XMLNotification)
            {
                m_Lazy_XMLNotification = false;
                m_XMLNotification = null;
            }
            // The recursive flag is passed as true to the child collection, and only when that
            // collection has already been created.
            if (recursive)
            {
                if (m_ReportingScheduleActivitys != null)
                {
                    m_ReportingScheduleActivitys.UnloadLazyProperties(true);
                }
            }
        }

        /// <summary>
        /// An invalid object returns true without doing anything. A valid one saves itself only
        /// when it is checked out or new, and then, if recursive, saves the activities that are
        /// already loaded. The first failing step returns false and stops the rest, and the
        /// schedule's own save always runs before its children's.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException)) return false;
                }
                if (recursive)
                {
                    if (m_ReportingScheduleActivitys != null)
                    {
                        if (!m_ReportingScheduleActivitys.UpdateChilds(recursive, throwException)) return false;
                    }
                }
            }
            return true;
        }


		/// <summary>
		/// Returns property value for ReportingSchedule.ID
		/// </summary>
		public System.Guid ID { get { return m_ID; } }

		/// <summary>
		/// Returns parent ReportingSchedules instance.
		/// </summary>
		public ReportingSchedules Parent { get { OnAccess(); return (ReportingSchedules)m_Parent; } }

		/// <summary>
		/// Returns parent ReportingScheduleHistories instance.
		/// </summary>
		public ReportingScheduleHistories History 
		{ 
			// Asks the root factory for a new histories object on every read, with this schedule
			// as the owner. Nothing is cached, so each access returns a separate instance.
			get
			{
				ReportingScheduleHistories newObj = this.Root().Factory.CreateReportingScheduleHistories(this.Root(), this);
				return newObj;
			}	
		}

		/// <summary>
		/// Returns or sets ReportingSchedule.IDReporting
		/// </summary>
		public System.Guid IDReporting
		{
			// OnAccess runs before the field is read, so the value can be refreshed first.
			get
			{
				OnAccess();
				return m_IDReporting; 
			}
			set
			{
                // Calls OnAccess only when the root allows setters to refresh members. The value
                // is stored and SetChanged is called only when CanChange(true) returns true.
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_IDReporting = value;
					SetChanged();
				}
			}
		}

        /// <summary>
        ///  Vracia referovany Reporting pomocou IDReporting.
        /// </summary>
        public Reporting Reporting
        {
            // Returns null for an empty id. Otherwise it returns the cached object when that
            // object is a Reporting, and else builds a new collection filtered on this id and
            // indexes it by the same id. Unlike most getters here, it does not call OnAccess
            // first.
            get
            {
                if (m_IDReporting != Guid.Empty)
                {
                    ITreeBase itemCached = this.Root().Cache.GetObject(m_IDReporting);
                    if (itemCached is Reporting)
                    {
                        return (Reporting)itemCached;
                    }
                    else
                    {
                        Reportings col = this.Root().Factory.CreateReportings(null, this.IsReadOnly);
                        // The filter compares against the upper-case hex text of the id, because
                        // Guid.ToString gives lower-case digits and they are upper-cased here.
                        col.Init(WC_PREFIX + "ID='" + m_IDReporting.ToString().ToUpper() +
                            "'");
                        return col[m_IDReporting];
                    }
                }
                return null;
            }
        }

		/// <summary>
		/// Returns ReportingSchedule.IDAuthorizationObject. 
		/// Be careful when setting this value. It should be equal to current ReportingSchedule.AuthorizationObject.ID
		/// </summary>
		public System.Guid AuthorizationObjectID
		{
			// Returns the raw field without calling OnAccess, so the value is whatever is
			// currently loaded.
			get
			{
				return m_IDAuthorizationObject; 
			}
			// The internal setter does not check CanChange or call SetChanged, so changing this id
			// does not mark the record as modified.
			internal set // accessible only in the same assembly
			{
				m_IDAuthorizationObject = value;
			}
		}

		/// <summary>
		/// Returns or sets referred AuthorizationObject according to ReportingSchedule.IDAuthorizationObject.
		/// Setting of NULL value is not allowed.
		/// Among other things, setting of this value could change ReportingSchedule.IDAuthorizationObject value.
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				OnAccess();
				// This reference is mandatory: an empty id throws EmptyMemberPropertyException
				// instead of returning null.
				if (m_IDAuthorizationObject != Guid.Empty)
				{
					ITreeBase itemCached = this.Root().Cache.GetObject(m_IDAuthorizationObject);
					if (itemCached is AuthorizationObject)
					{
						return (AuthorizationObject)itemCached;
					}
					else
					{
						AuthorizationObjects col = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
						col.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() +
							 "'");
						return col[m_IDAuthorizationObject];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
				}
			}
			set // AuthorizationObject referuje tento ReportingSchedule //OneToMany //OneOfMany //NIE je SLABY
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// Null throws DWCoreEmptyArgumentException, and an object from another root
					// throws InconsistentMemberPropertyException carrying both roots' CosID.
					// SetChanged is reached only after a successful assignment.
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDAuthorizationObject = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(
								InconsistentMemberPropertyException.Property.Root, ObjectType(), 
								this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new global::AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObject");
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns ReportingSchedule.IDProjectNameSharedString. 
		/// Be careful when setting this value. It should be equal to current ReportingSchedule.ProjectNameSharedString.ID
		/// </summary>
		public System.Guid ProjectNameSharedStringID
		{
			get
			{
				return m_IDProjectNameSharedString; 
			}
			internal set // accessible only in the same assembly
			{
				m_IDProjectNameSharedString = value;
			}
		}

		/// <summary>
		/// Returns or sets referred ProjectSharedString according to ReportingSchedule.IDProjectNameSharedString.
		/// Setting of NULL value is allowed. Among other things, setting of this value could change ReportingSchedule.IDProjectNameSharedString value.
		/// </summary>
		public ProjectSharedString ProjectNameSharedString
		{
			get
			{
				OnAccess();
				// This reference is optional, so an empty id returns null.
				if (m_IDProjectNameSharedString != Guid.Empty)
				{
					ITreeBase itemCached = this.Root().Cache.GetObject(m_IDProjectNameSharedString);
					if (itemCached is ProjectSharedString)
					{
						return (ProjectSharedString)itemCached;
					}
					else
					{
						ProjectSharedStrings col = this.Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
						col.Init(WC_PREFIX + "ID='" + m_IDProjectNameSharedString.ToString().ToUpper() + "'");
						return col[m_IDProjectNameSharedString];
					}
				}
				else
				{
					return null;
				}
			}
			set // ProjectSharedString referuje tento ReportingSchedule //OneToMany //ZeroOrOne //NIE je SLABY
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// Null and an object from a different root both clear the id to Guid.Empty
					// without throwing, unlike the mandatory references, and the object is still
					// marked as changed.
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDProjectNameSharedString = value.Identification();
						}
						else
						{
							m_IDProjectNameSharedString = Guid.Empty;
						}
					}
					else
					{
						m_IDProjectNameSharedString = Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets ReportingSchedule.Description
		/// </summary>
		public string Description
		{
			get
			{
				OnAccess();
				return m_Description; 
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets ReportingSchedule.IsEnabled
		/// </summary>
		public bool IsEnabled
		{
			get
			{
				OnAccess();
				return m_IsEnabled; 
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_IsEnabled = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets ReportingSchedule.LoggingLevel
		/// </summary>
		public int LoggingLevel
		{
			get
			{
				OnAccess();
				return m_LoggingLevel; 
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_LoggingLevel = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets value of ScheduleDeliveryTypeEnum.
		/// </summary>
		public EReportingScheduleDeliveryType ScheduleDeliveryTypeEnum
		{
			// Uses reflection to find the enum member whose EnumMetaIdentificationAttribute ID
			// equals the upper-case text of m_IDScheduleDeliveryType, and returns Unknown when no
			// member matches. The string comparison is case-sensitive, so an attribute ID holding
			// lower-case hex digits would never match.
			get
			{
				OnAccess();

				System.Type t=typeof(EReportingScheduleDeliveryType);
				foreach(System.Reflection.FieldInfo fi in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
				{
					object[] v = fi.GetCustomAttributes(false);
					for (int i = 0; i < v.Length; i++)
					{
						if (v[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							if (m_IDScheduleDeliveryType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)v[i]).ID)
							{
								// FieldInfo.GetValue ignores its argument for a static field, so
								// the boxed enum value comes back whatever object is passed.
								return (EReportingScheduleDeliveryType)(fi.GetValue(fi));
							}
						}
					}
				}
				return EReportingScheduleDeliveryType.Unknown;
			}
			// Looks up the enum field by value.ToString(). A value that is not a named member,
			// such as a cast integer, gives numeric text, GetField returns null, and the stored id
			// stays as it was.
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

				System.Type t = value.GetType();

				System.Reflection.FieldInfo fi =
					t.GetField(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
				if (fi != null)
				{
					object[] v = fi.GetCustomAttributes(false);
					for (int i = 0; i < v.Length; i++)
					{
						if (v[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// new Guid throws FormatException if the attribute's ID is not Guid
							// text, and SetChanged runs once for each matching attribute found.
							m_IDScheduleDeliveryType = new Guid(((EnumMetaIdentificationAttribute)v[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns ReportingSchedule.IDScheduleDeliveryType. 
		/// Be careful when setting this value. It should be equal to current ReportingSchedule.ScheduleDeliveryType.ID
		/// </summary>
		public System.Guid ScheduleDeliveryTypeID
		{
			// Returns the raw delivery type id without OnAccess, in the same way as the other
			// ...ID accessors.
			get
			{
				return m_IDScheduleDeliveryType; 
			}
			internal set // accessible only in the same assembly
			{
				m_IDScheduleDeliveryType = value;
			}
		}

		/// <summary>
		/// Returns or sets referred ReportingScheduleDeliveryType according to ReportingSchedule.IDScheduleDeliveryType.
		/// Setting of NULL value is not allowed.
		/// Among other things, setting of this value could change ReportingSchedule.IDScheduleDeliveryType value.
		/// </summary>
		public ReportingScheduleDeliveryType ScheduleDeliveryType
		{
			get
			{
				OnAccess();
				// The delivery type is mandatory: an empty id throws EmptyMemberPropertyException.
				if (m_IDScheduleDeliveryType != Guid.Empty)
				{
					ITreeBase itemCached = this.Root().Cache.GetObject(m_IDScheduleDeliveryType);
					if (itemCached is ReportingScheduleDeliveryType)
					{
						return (ReportingScheduleDeliveryType)itemCached;
					}
					else
					{
						ReportingScheduleDeliveryTypes col = this.Root().Factory.CreateReportingScheduleDeliveryTypes(null, this.IsReadOnly);
						col.Init(WC_PREFIX + "ID='" + m_IDScheduleDeliveryType.ToString().ToUpper() +
							 "'");
						return col[m_IDScheduleDeliveryType];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ScheduleDeliveryType");
				}
			}
			set // ReportingScheduleDeliveryType referuje tento ReportingSchedule //OneToMany //OneOfMany //NIE je SLABY
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// Follows the same rules as the AuthorizationObject setter: null throws, a
					// foreign root throws, and a matching root stores the id.
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDScheduleDeliveryType = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(
								InconsistentMemberPropertyException.Property.Root, ObjectType(), 
								this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new global::AlnoLix.Tools.DWCoreEmptyArgumentException("ScheduleDeliveryType");
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets value of ScheduleFormatTypeEnum.
		/// </summary>
		public EReportingScheduleFormatType ScheduleFormatTypeEnum
		{
			// Works like ScheduleDeliveryTypeEnum against the format type enum, and the reflection
			// scan runs again on every read.
			get
			{
				OnAccess();

				System.Type t=typeof(EReportingScheduleFormatType);
				foreach(System.Reflection.FieldInfo fi in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
				{
					object[] v = fi.GetCustomAttributes(false);
					for (int i = 0; i < v.Length; i++)
					{
						if (v[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							if (m_IDScheduleFormatType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)v[i]).ID)
							{
								return (EReportingScheduleFormatType)(fi.GetValue(fi));
							}
						}
					}
				}
				return EReportingScheduleFormatType.Unknown;
			}
			// Maps the enum member's attribute ID to m_IDScheduleFormatType, and leaves the field
			// unchanged when the value is not a named member.
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

				System.Type t = value.GetType();

				System.Reflection.FieldInfo fi =
					t.GetField(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
				if (fi != null)
				{
					object[] v = fi.GetCustomAttributes(false);
					for (int i = 0; i < v.Length; i++)
					{
						if (v[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							m_IDScheduleFormatType = new Guid(((EnumMetaIdentificationAttribute)v[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns ReportingSchedule.IDScheduleFormatType. 
		/// Be careful when setting this value. It should be equal to current ReportingSchedule.ScheduleFormatType.ID
		/// </summary>
		public System.Guid ScheduleFormatTypeID
		{
			get
			{
				return m_IDScheduleFormatType; 
			}
			internal set // accessible only in the same assembly
			{
				m_IDScheduleFormatType = value;
			}
		}

		/// <summary>
		/// Returns or sets referred ReportingScheduleFormatType according to ReportingSchedule.IDScheduleFormatType.
		/// Setting of NULL value is not allowed.
		/// Among other things, setting of this value could change ReportingSchedule.IDScheduleFormatType value.
		/// </summary>
		public ReportingScheduleFormatType ScheduleFormatType
		{
			get
			{
				OnAccess();
				// The format type is mandatory, so an empty id throws EmptyMemberPropertyException
				// instead of returning null.
				if (m_IDScheduleFormatType != Guid.Empty)
				{
					ITreeBase itemCached = this.Root().Cache.GetObject(m_IDScheduleFormatType);
					if (itemCached is ReportingScheduleFormatType)
					{
						return (ReportingScheduleFormatType)itemCached;
					}
					else
					{
						ReportingScheduleFormatTypes col = this.Root().Factory.CreateReportingScheduleFormatTypes(null, this.IsReadOnly);
						col.Init(WC_PREFIX + "ID='" + m_IDScheduleFormatType.ToString().ToUpper() +
							 "'");
						return col[m_IDScheduleFormatType];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ScheduleFormatType");
				}
			}
			set // ReportingScheduleFormatType referuje tento ReportingSchedule //OneToMany //OneOfMany //NIE je SLABY
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDScheduleFormatType = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(
								InconsistentMemberPropertyException.Property.Root, ObjectType(), 
								this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new global::AlnoLix.Tools.DWCoreEmptyArgumentException("ScheduleFormatType");
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets ReportingSchedule.IDReportingBook
		/// </summary>
		public System.Guid IDReportingBook
		{
			// Raw id of the reporting book. Guid.Empty means no book and is saved as DBNull.
			get
			{
				OnAccess();
				return m_IDReportingBook; 
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_IDReportingBook = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets ReportingSchedule.RunAsSSOType
		/// </summary>
		public System.Guid RunAsSSOType
		{
			// Guid.Empty in this field is saved as DBNull by UpdateMember.
			get
			{
				OnAccess();
				return m_RunAsSSOType; 
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_RunAsSSOType = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets ReportingSchedule.RunAsUserName
		/// </summary>
		public string RunAsUserName
		{
			// Stored and saved as given, so null is written as null.
			get
			{
				OnAccess();
				return m_RunAsUserName; 
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_RunAsUserName = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets ReportingSchedule.RunAsUserPassword
		/// </summary>
		public string RunAsUserPassword
		{
			get
			{
				OnAccess();
				return m_RunAsUserPassword; 
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_RunAsUserPassword = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets ReportingSchedule.Schedule
		/// </summary>
		public string Schedule
		{
			// The schedule text is stored and saved as it is; nothing in this class parses it.
			get
			{
				OnAccess();
				return m_Schedule; 
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_Schedule = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets ReportingSchedule.StartTime
		/// </summary>
		public DateTimeValue StartTime
		{
			get
			{
				OnAccess();
				return m_StartTime; 
			}
			// The setter replaces the whole wrapper instance, and a wrapper in its Null state is
			// saved as DBNull.
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_StartTime = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets ReportingSchedule.EndTime
		/// </summary>
		public DateTimeValue EndTime
		{
			get
			{
				OnAccess();
				return m_EndTime; 
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_EndTime = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets ReportingSchedule.XMLDelivery
		/// </summary>
		public string XMLDelivery
		{
			// Loads lazy columns only when this column is not held and the object is not already
			// lazy-loaded. LoadLazyProperties(true) asks for a refresh, so it reloads the text
			// from the row.
			get
			{
				OnAccess();
                if (!m_Lazy_XMLDelivery && !LazyLoaded())
                {
                    LoadLazyProperties(true);
                }
				return m_XMLDelivery; 
			}
			// Setting both flags makes the new text count as loaded, which stops a later read from
			// replacing it. It also protects the text from FreeUnchangedLazyProperties until
			// UpdateMemberFinished clears the changed flag.
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_XMLDelivery = value;
					m_Lazy_XMLDelivery = true;
					m_Changed_XMLDelivery = true;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns ReportingSchedule.IDXMLDeliveryDefinition. 
		/// Be careful when setting this value. It should be equal to current ReportingSchedule.XMLDeliveryDefinition.ID
		/// </summary>
		public System.Guid XMLDeliveryDefinitionID
		{
			get
			{
				return m_IDXMLDeliveryDefinition; 
			}
			internal set // accessible only in the same assembly
			{
				m_IDXMLDeliveryDefinition = value;
			}
		}

		/// <summary>
		/// Returns or sets referred XMLType according to ReportingSchedule.IDXMLDeliveryDefinition.
		/// Setting of NULL value is allowed. Among other things, setting of this value could change ReportingSchedule.IDXMLDeliveryDefinition value.
		/// </summary>
		public XMLType XMLDeliveryDefinition
		{
			get
			{
				OnAccess();
				// This reference is optional and returns null for an empty id; resolving the id
				// goes through the cache first and then a filtered XMLTypes collection.
				if (m_IDXMLDeliveryDefinition != Guid.Empty)
				{
					ITreeBase itemCached = this.Root().Cache.GetObject(m_IDXMLDeliveryDefinition);
					if (itemCached is XMLType)
					{
						return (XMLType)itemCached;
					}
					else
					{
						XMLTypes col = this.Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
						col.Init(WC_PREFIX + "ID='" + m_IDXMLDeliveryDefinition.ToString().ToUpper() + "'");
						return col[m_IDXMLDeliveryDefinition];
					}
				}
				else
				{
					return null;
				}
			}
			set // XMLType referuje tento ReportingSchedule //OneToMany //ZeroOrOne //NIE je SLABY
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// A null value or an XMLType from another root clears the id without throwing.
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDXMLDeliveryDefinition = value.Identification();
						}
						else
						{
							m_IDXMLDeliveryDefinition = Guid.Empty;
						}
					}
					else
					{
						m_IDXMLDeliveryDefinition = Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets ReportingSchedule.XMLNotification
		/// </summary>
		public string XMLNotification
		{
			get
			{
				OnAccess();
                // Same on-demand load as XMLDelivery, using the notification column's own loaded
                // flag.
                if (!m_Lazy_XMLNotification && !LazyLoaded())
                {
                    LoadLazyProperties(true);
                }
				return m_XMLNotification; 
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// Marks the text as loaded and changed, so it is kept in memory and written on
					// the next UpdateMember.
					m_XMLNotification = value;
					m_Lazy_XMLNotification = true;
					m_Changed_XMLNotification = true;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns ReportingSchedule.IDXMLNotificationDefinition. 
		/// Be careful when setting this value. It should be equal to current ReportingSchedule.XMLNotificationDefinition.ID
		/// </summary>
		public System.Guid XMLNotificationDefinitionID
		{
			get
			{
				return m_IDXMLNotificationDefinition; 
			}
			internal set // accessible only in the same assembly
			{
				m_IDXMLNotificationDefinition = value;
			}
		}

		/// <summary>
		/// Returns or sets referred XMLType according to ReportingSchedule.IDXMLNotificationDefinition.
		/// Setting of NULL value is allowed. Among other things, setting of this value could change ReportingSchedule.IDXMLNotificationDefinition value.
		/// </summary>
		public XMLType XMLNotificationDefinition
		{
			get
			{
				OnAccess();
				// This reference is optional and returns null for an empty id.
				if (m_IDXMLNotificationDefinition != Guid.Empty)
				{
					ITreeBase itemCached = this.Root().Cache.GetObject(m_IDXMLNotificationDefinition);
					if (itemCached is XMLType)
					{
						return (XMLType)itemCached;
					}
					else
					{
						XMLTypes col = this.Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
						col.Init(WC_PREFIX + "ID='" + m_IDXMLNotificationDefinition.ToString().ToUpper() + "'");
						return col[m_IDXMLNotificationDefinition];
					}
				}
				else
				{
					return null;
				}
			}
			set // XMLType referuje tento ReportingSchedule //OneToMany //ZeroOrOne //NIE je SLABY
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// A null value or an object from a different root sets the id to Guid.Empty.
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDXMLNotificationDefinition = value.Identification();
						}
						else
						{
							m_IDXMLNotificationDefinition = Guid.Empty;
						}
					}
					else
					{
						m_IDXMLNotificationDefinition = Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets ReportingSchedule.TimeZone
		/// </summary>
		public IntValue TimeZone
		{
			// Returns the stored wrapper; this class does not interpret the number it holds.
			get
			{
				OnAccess();
				return m_TimeZone; 
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_TimeZone = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns ReportingSchedule.IDProjectDescSharedString. 
		/// Be careful when setting this value. It should be equal to current ReportingSchedule.ProjectDescSharedString.ID
		/// </summary>
		public System.Guid ProjectDescSharedStringID
		{
			get
			{
				return m_IDProjectDescSharedString; 
			}
			internal set // accessible only in the same assembly
			{
				m_IDProjectDescSharedString = value;
			}
		}

		/// <summary>
		/// Returns or sets referred ProjectSharedString according to ReportingSchedule.IDProjectDescSharedString.
		/// Setting of NULL value is allowed. Among other things, setting of this value could change ReportingSchedule.IDProjectDescSharedString value.
		/// </summary>
		public ProjectSharedString ProjectDescSharedString
		{
			get
			{
				OnAccess();
				// This reference is optional and returns null when no description string is
				// linked.
				if (m_IDProjectDescSharedString != Guid.Empty)
				{
					ITreeBase itemCached = this.Root().Cache.GetObject(m_IDProjectDescSharedString);
					if (itemCached is ProjectSharedString)
					{
						return (ProjectSharedString)itemCached;
					}
					else
					{
						ProjectSharedStrings col = this.Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
						col.Init(WC_PREFIX + "ID='" + m_IDProjectDescSharedString.ToString().ToUpper() + "'");
						return col[m_IDProjectDescSharedString];
					}
				}
				else
				{
					return null;
				}
			}
			set // ProjectSharedString referuje tento ReportingSchedule //OneToMany //ZeroOrOne //NIE je SLABY
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// A null value or an object from a different root clears the link, and the
					// record is marked changed in either case.
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDProjectDescSharedString = value.Identification();
						}
						else
						{
							m_IDProjectDescSharedString = Guid.Empty;
						}
					}
					else
					{
						m_IDProjectDescSharedString = Guid.Empty;
					}
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Vracia zoznam objektov typu ReportingScheduleActivitys, ktore tento objekt obsahuje alebo prazdny zoznam ak este ziadny neobsahuje.
		/// </summary>
		public ReportingScheduleActivitys ReportingScheduleActivitys
		{
			get
			{
				// Returns null while the schedule has no id. Otherwise it creates the collection
				// once, filtered on IDReportingSchedule equal to this id in upper case, and caches
				// it until Clear. The second Init argument is !IsNew.
				if ((m_ReportingScheduleActivitys == null) && (this.Identification() != Guid.Empty))
				{ // zoznam sa vytvori len ak ho niekto pozaduje
					m_ReportingScheduleActivitys = this.Root().Factory.CreateReportingScheduleActivitys(this, IsReadOnly);
					m_ReportingScheduleActivitys.Init(
						DataObjectBase.WC_PREFIX + "IDReportingSchedule='" + this.Identification().ToString().ToUpper() +
						"'", !this.IsNew);
				}
				return m_ReportingScheduleActivitys;
			}
		}

		/// <summary>
		/// Vracia referovany ReportingBook pomocou IDReportingBook. 
		/// Pri nastavovani je povolene aj nastavit NULL.
		/// </summary>
		public ReportingBook ReportingBook
		{
			get
			{
				// Does not call OnAccess, so it resolves the id that is currently loaded. It
				// returns null when no book is set.
				if ( m_IDReportingBook != Guid.Empty)
				{
					ITreeBase itemCached = this.Root().Cache.GetObject(m_IDReportingBook);
					if (itemCached is ReportingBook)
					{
						return (ReportingBook)itemCached;
					}
					else
					{
						ReportingBooks col = this.Root().Factory.CreateReportingBooks(null, this.IsReadOnly);
						col.Init(WC_PREFIX + "ID='" + m_IDReportingBook.ToString().ToUpper() +
							 "'");
						return col[m_IDReportingBook];
					}
				}
				return null;
			}
			set 
			{
                if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// Mixes the two policies: null clears the book, but an object from a different
					// root throws InconsistentMemberPropertyException.
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDReportingBook = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(
								InconsistentMemberPropertyException.Property.Root, ObjectType(), 
								this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						m_IDReportingBook = Guid.Empty;
					}
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Vracia prvu aktivitu.
		/// </summary>
		public ReportingScheduleActivity FirstActivity
		{
			get
			{
				// Builds a new, uncached collection on each read, filtered to this schedule's rows
				// whose ExecutionTime equals the minimum for the schedule in coSchdActivity. If
				// several rows share that time, all of them load and element 0 is returned.
				// Without an id, or when no activity exists, the result is null.
				if (this.Identification() != Guid.Empty)
				{
					ReportingScheduleActivitys activities = this.Root().Factory.CreateReportingScheduleActivitys(this, IsReadOnly);
					activities.Init(
						DataObjectBase.WC_PREFIX + "IDReportingSchedule='" + this.Identification().ToString().ToUpper() +
						"' and " + DataObjectBase.WC_PREFIX + "ExecutionTime=(select min(" + DataObjectBase.WC_PREFIX + "ExecutionTime) from " + 
                        "coSchdActivity where " + DataObjectBase.WC_PREFIX + "IDReportingSchedule='" + this.Identification().ToString().ToUpper() + 
                        "')", !this.IsNew);
					if (activities.Count>0)
					{
						return activities[0];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Vracia poslednu aktivitu.
		/// </summary>
		public ReportingScheduleActivity LastActivity
		{
			get
			{
				// Mirrors FirstActivity but uses max(ExecutionTime). Ties return whichever
				// matching row the collection places first.
				if (this.Identification() != Guid.Empty)
				{
					ReportingScheduleActivitys activities = this.Root().Factory.CreateReportingScheduleActivitys(this, IsReadOnly);
					activities.Init(
						DataObjectBase.WC_PREFIX + "IDReportingSchedule='" + this.Identification().ToString().ToUpper() +
						"' and " + DataObjectBase.WC_PREFIX + "ExecutionTime=(select max(" + DataObjectBase.WC_PREFIX + "ExecutionTime) from " + 
                        "coSchdActivity where " + DataObjectBase.WC_PREFIX + "IDReportingSchedule='" + this.Identification().ToString().ToUpper() +
						"')", !this.IsNew);
					if (activities.Count>0)
					{
						return activities[0];
					}
				}
				return null;
			}
		}
		/// <summary>
		/// Creates new ReportingScheduleActivity and connect it with current ReportingSchedule.
		/// </summary>
		public ReportingScheduleActivity CreateScheduleActivity()
		{
			// The "0=1" filter matches no rows, so the collection starts empty without loading
			// existing activities. The new activity is linked only through IDReportingSchedule,
			// which is Guid.Empty if this schedule has no id yet. This method does not add it to
			// the cached ReportingScheduleActivitys.
			ReportingScheduleActivitys scheduleActivities = this.Root().Factory.CreateReportingScheduleActivitys(this, this.IsReadOnly);
			scheduleActivities.Init("0=1");
			ReportingScheduleActivity scheduleActivity = scheduleActivities.Add();
			scheduleActivity.IDReportingSchedule = this.Identification();
			return scheduleActivity;
		}

		/// <summary>
		/// Passes the upper-case id and maxActivities to the root data layer, which decides what to
		/// drop. Afterwards it refreshes the cached activity collection only if that collection
		/// already exists, so it does not keep rows that were just removed.
		/// </summary>
		public void DeleteScheduleActivities(int maxActivities)
		{
			this.Root().Data.DropScheduleActivities(this.Identification().ToString().ToUpper(), maxActivities);
			if (m_ReportingScheduleActivitys != null)
			{
				m_ReportingScheduleActivitys.ForceRefresh();
			}
		}
	}
}
