/*
 * Holds one activity log record of fifteen columns: ids for the entry, project, application
 * planning, user and a reference, a timestamp, two integer codes, and seven free-text fields.
 * RefreshMember fills the private fields from a DataRow, and UpdateMember writes them back into a
 * row's value array by column name. IDProject and Reference are the only Guid columns that may be
 * null; Guid.Empty stands for DBNull in both directions. Getters call OnAccess first, and setters
 * change a field only when CanChange(true) allows it and then call SetChanged. Setting
 * IDApplicationPlanning may move the entry into that planning's ApplicationPlanningActivityLogs
 * collection.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ApplicationPlanningActivityLog : DataObjectBase
	{
		/// <summary>
		/// Backing store for Oid, created on first read from m_ID and reused afterwards.
		/// </summary>
		private ObjectId _id = null;
		internal const string CLASSNAME = "ApplicationPlanningActivityLog";
		internal const string OBJECT_TYPE = "ApplicationPlanningActivityLog";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_IDAPPLICATIONPLANNING = "IDApplicationPlanning";
		internal const string MEMBER_USERID = "UserID";
		internal const string MEMBER_TIME = "Time";
		internal const string MEMBER_ACTION = "Action";
		internal const string MEMBER_RESULTVALUE = "ResultValue";
		internal const string MEMBER_REFERENCE = "Reference";
		internal const string MEMBER_YEAR = "Year";
		internal const string MEMBER_PERIOD = "Period";
		internal const string MEMBER_SCENARIO = "Scenario";
		internal const string MEMBER_COMPANY = "Company";
		internal const string MEMBER_EXTENDEDINFO = "ExtendedInfo";
		internal const string MEMBER_COMPUTER = "Computer";
		internal const string MEMBER_IPADRESS = "IPAdress";

		#region Properties
		private Guid m_ID;
		private Guid m_IDProject;
		private Guid m_IDApplicationPlanning;
		private Guid m_UserID;
		/// <summary>
		/// Set to local DateTime.Now when the object is constructed; Clear does not reset it, so a
		/// new entry is stamped with its creation time unless Time is set.
		/// </summary>
		private DateTime m_Time = DateTime.Now;
		/// <summary>
		/// Action and ResultValue are plain ints whose codes are not interpreted anywhere in this
		/// class.
		/// </summary>
		private int m_Action;
		private int m_ResultValue;
		private Guid m_Reference;
		private string m_Year;
		private string m_Period;
		private string m_Scenario;
		private string m_Company;
		private string m_ExtendedInfo;
		private string m_Computer;
		private string m_IPAdress;

		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}
		public static string Property_IDProject
		{
			get
			{
				return MEMBER_IDPROJECT;
			}
		}
		public static string Property_IDApplicationPlanning
		{
			get
			{
				return MEMBER_IDAPPLICATIONPLANNING;
			}
		}
		public static string Property_UserID
		{
			get
			{
				return MEMBER_USERID;
			}
		}
		public static string Property_Time
		{
			get
			{
				return MEMBER_TIME;
			}
		}
		public static string Property_Action
		{
			get
			{
				return MEMBER_ACTION;
			}
		}
		public static string Property_ResultValue
		{
			get
			{
				return MEMBER_RESULTVALUE;
			}
		}
		public static string Property_Reference
		{
			get
			{
				return MEMBER_REFERENCE;
			}
		}
		public static string Property_Year
		{
			get
			{
				return MEMBER_YEAR;
			}
		}
		public static string Property_Period
		{
			get
			{
				return MEMBER_PERIOD;
			}
		}
		public static string Property_Scenario
		{
			get
			{
				return MEMBER_SCENARIO;
			}
		}
		public static string Property_Company
		{
			get
			{
				return MEMBER_COMPANY;
			}
		}
		public static string Property_ExtendedInfo
		{
			get
			{
				return MEMBER_EXTENDEDINFO;
			}
		}
		public static string Property_Computer
		{
			get
			{
				return MEMBER_COMPUTER;
			}
		}
		public static string Property_IPAdress
		{
			get
			{
				return MEMBER_IPADRESS;
			}
		}
		#endregion

		/// <summary>
		/// The fifteen names serve both as DataRow column names and as the members selected from
		/// the database.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection members = new StringCollection();
			members.Add(MEMBER_ID);
			members.Add(MEMBER_IDPROJECT);
			members.Add(MEMBER_IDAPPLICATIONPLANNING);
			members.Add(MEMBER_USERID);
			members.Add(MEMBER_TIME);
			members.Add(MEMBER_ACTION);
			members.Add(MEMBER_RESULTVALUE);
			members.Add(MEMBER_REFERENCE);
			members.Add(MEMBER_YEAR);
			members.Add(MEMBER_PERIOD);
			members.Add(MEMBER_SCENARIO);
			members.Add(MEMBER_COMPANY);
			members.Add(MEMBER_EXTENDEDINFO);
			members.Add(MEMBER_COMPUTER);
			members.Add(MEMBER_IPADRESS);
			return members;
		}

		/*PROTECTED*/

		protected internal ApplicationPlanningActivityLog(DataCollectionBase<ApplicationPlanningActivityLog> Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

		#region Inherited Methods from DataObjectBase
		public override Guid Identification()
		{
			return m_ID;
		}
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

		protected override void RefreshCollections()
		{
			if (ID != System.Guid.Empty) {}
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}
		/// <summary>
		/// Resets every data field except m_ID and m_Time, so a cleared entry keeps its identity
		/// and timestamp.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProject = System.Guid.Empty;
			m_IDApplicationPlanning = System.Guid.Empty;
			m_UserID = System.Guid.Empty;
			m_Action = 0;
			m_ResultValue = 0;
			m_Reference = System.Guid.Empty;
			m_Year = null;
			m_Period = null;
			m_Scenario = null;
			m_Company = null;
			m_ExtendedInfo = null;
			m_Computer = null;
			m_IPAdress = null;
		}
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		//KEEP CODE INDENTED
		internal override void RefreshMember(DataRow dr)
		{
// ID, IDApplicationPlanning, UserID, Time, Action and ResultValue must not be DBNull: the DateTime
// cast and Convert.ToInt32 throw on DBNull, while the Guid columns go through DWConvertion.ToGuid.
m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

// IDProject may be null in the database and is then held as Guid.Empty.
if (!(dr[MEMBER_IDPROJECT] is System.DBNull))
	m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
else
	m_IDProject = System.Guid.Empty;

m_IDApplicationPlanning = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONPLANNING].ToString());

m_UserID = DWConvertion.ToGuid(dr[MEMBER_USERID].ToString());

m_Time = (DateTime)dr[MEMBER_TIME];

m_Action = Convert.ToInt32(dr[MEMBER_ACTION]);

m_ResultValue = Convert.ToInt32(dr[MEMBER_RESULTVALUE]);

// Reference is the other nullable id column and follows the same DBNull-to-Guid.Empty rule.
if (!(dr[MEMBER_REFERENCE] is System.DBNull))
	m_Reference = DWConvertion.ToGuid(dr[MEMBER_REFERENCE].ToString());
else
	m_Reference = System.Guid.Empty;

// Each text column maps DBNull to null; a non-null value must already be a string, or the cast
// throws.
if (!(dr[MEMBER_YEAR] is System.DBNull))
	m_Year = (string)dr[MEMBER_YEAR];
else
	m_Year = null;

if (!(dr[MEMBER_PERIOD] is System.DBNull))
	m_Period = (string)dr[MEMBER_PERIOD];
else
	m_Period = null;

if (!(dr[MEMBER_SCENARIO] is System.DBNull))
	m_Scenario = (string)dr[MEMBER_SCENARIO];
else
	m_Scenario = null;

if (!(dr[MEMBER_COMPANY] is System.DBNull))
	m_Company = (string)dr[MEMBER_COMPANY];
else
	m_Company = null;

if (!(dr[MEMBER_EXTENDEDINFO] is System.DBNull))
	m_ExtendedInfo = (string)dr[MEMBER_EXTENDEDINFO];
else
	m_ExtendedInfo = null;

if (!(dr[MEMBER_COMPUTER] is System.DBNull))
	m_Computer = (string)dr[MEMBER_COMPUTER];
else
	m_Computer = null;

if (!(dr[MEMBER_IPADRESS] is System.DBNull))
	m_IPAdress = (string)dr[MEMBER_IPADRESS];
else
	m_IPAdress = null;
		}

		/// <summary>
		/// Each value goes to the slot found by its column name. For example, an entry with no
		/// project has m_IDProject equal to Guid.Empty, so DBNull is written, and a later
		/// RefreshMember turns it back into Guid.Empty.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;

			if (m_IDProject == System.Guid.Empty) 
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = System.DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = this.m_IDProject;

			arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONPLANNING)] = this.m_IDApplicationPlanning;

			arr[dt.Columns.IndexOf(MEMBER_USERID)] = this.m_UserID;

			// The timestamp is written exactly as held, so a local DateTime.Now default is stored
			// without time-zone conversion.
			arr[dt.Columns.IndexOf(MEMBER_TIME)] = this.m_Time;

			arr[dt.Columns.IndexOf(MEMBER_ACTION)] = this.m_Action;

			arr[dt.Columns.IndexOf(MEMBER_RESULTVALUE)] = this.m_ResultValue;

			if (m_Reference == System.Guid.Empty) 
				arr[dt.Columns.IndexOf(MEMBER_REFERENCE)] = System.DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_REFERENCE)] = this.m_Reference;

			// Text fields are written as held, with no length or format check.
			arr[dt.Columns.IndexOf(MEMBER_YEAR)] = this.m_Year;

			arr[dt.Columns.IndexOf(MEMBER_PERIOD)] = this.m_Period;

			arr[dt.Columns.IndexOf(MEMBER_SCENARIO)] = this.m_Scenario;

			arr[dt.Columns.IndexOf(MEMBER_COMPANY)] = this.m_Company;

			arr[dt.Columns.IndexOf(MEMBER_EXTENDEDINFO)] = this.m_ExtendedInfo;

			arr[dt.Columns.IndexOf(MEMBER_COMPUTER)] = this.m_Computer;

			arr[dt.Columns.IndexOf(MEMBER_IPADRESS)] = this.m_IPAdress;

		}
		protected override void UpdateMemberFinished()
		{
		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid) {}
		}
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		/// <summary>
		/// Saves only a valid entry that is checked out or new; false comes back only from a failed
		/// Update, and every other case returns true.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}
		#endregion

		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		/// <summary>
		/// Built from m_ID on the first read only.
		/// </summary>
		public ObjectId Oid
		{
			get
			{
				if (_id == null)
					_id = new ObjectId(m_ID);
				return _id;
			}
		}

		public Guid IDProject
		{
			get
			{
				OnAccess();
				return m_IDProject;
			}
			// Unlike IDApplicationPlanning, changing the project id does not move the entry to
			// another parent collection.
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_IDProject = value;
					SetChanged();
				}
			}
		}

		public Guid IDApplicationPlanning
		{
			get
			{
				OnAccess();
				return m_IDApplicationPlanning;
			}
			// After the id is stored, ApplicationPlanning is resolved, which can run a query. If
			// its ApplicationPlanningActivityLogs differs from the current Parent, the entry is
			// moved there and a debug message is logged. An id that resolves to nothing leaves
			// Parent unchanged.
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_IDApplicationPlanning = value;
					if (ApplicationPlanning != null && !Parent.Equals(ApplicationPlanning.ApplicationPlanningActivityLogs))
					{
						ApplicationContext.Log.Debug(GetType(), 101, "ApplicationPlanningActivityLog {0} is changing Parent to {1}", Identification(), ApplicationPlanning.Identification());
						Parent = ApplicationPlanning.ApplicationPlanningActivityLogs;
					}
					SetChanged();
				}
			}
		}

		public ApplicationPlanning ApplicationPlanning
		{
			// Does not call OnAccess. A cached ApplicationPlanning is used when present; otherwise
			// a collection filtered on the uppercased id is loaded and indexed by that id. An
			// empty id yields null.
			get
			{
				if (m_IDApplicationPlanning != System.Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDApplicationPlanning);
					if (obj is ApplicationPlanning)
						return (ApplicationPlanning)obj;
					else
					{
						ApplicationPlannings col = this.Root().Factory.CreateApplicationPlannings(null, this.IsReadOnly);
						col.Init("" + WC_PREFIX + "ID='" + m_IDApplicationPlanning.ToString().ToUpper() + "'");
						return col[m_IDApplicationPlanning];
					}
				}

				return null;
			}
		}

		public Guid UserID
		{
			get
			{
				OnAccess();
				return m_UserID;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_UserID = value;
					SetChanged();
				}
			}
		}

		public DateTime Time
		{
			get
			{
				OnAccess();
				return m_Time;
			}
			// Replaces the construction-time default; the value is saved as given.
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Time = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// No range check is made; any int is stored and saved.
		/// </summary>
		public int Action
		{
			get
			{
				OnAccess();
				return m_Action;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Action = value;
					SetChanged();
				}
			}
		}
		public int ResultValue
		{
			get
			{
				OnAccess();
				return m_ResultValue;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_ResultValue = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Guid.Empty here is saved as DBNull, so it means no reference.
		/// </summary>
		public Guid Reference
		{
			get
			{
				OnAccess();
				return m_Reference;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Reference = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Year, Period, Scenario and Company are free strings; null is allowed and no format is
		/// enforced.
		/// </summary>
		public string Year
		{
			get
			{
				OnAccess();
				return m_Year;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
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
					OnAccess();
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
					OnAccess();
				if (CanChange(true))
				{
					m_Scenario = value;
					SetChanged();
				}
			}
		}
		public string Company
		{
			get
			{
				OnAccess();
				return m_Company;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Company = value;
					SetChanged();
				}
			}
		}
		public string ExtendedInfo
		{
			get
			{
				OnAccess();
				return m_ExtendedInfo;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_ExtendedInfo = value;
					SetChanged();
				}
			}
		}
		public string Computer
		{
			get
			{
				OnAccess();
				return m_Computer;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Computer = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Kept as an unchecked string; null is allowed, and DBNull reads back as null.
		/// </summary>
		public string IPAdress
		{
			get
			{
				OnAccess();
				return m_IPAdress;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_IPAdress = value;
					SetChanged();
				}
			}
		}
	}
}
