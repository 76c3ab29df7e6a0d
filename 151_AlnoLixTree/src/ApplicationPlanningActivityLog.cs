/*
 * ApplicationPlanningActivityLog holds one activity-log record and moves its values between a
 * DataRow and private fields. RefreshMember fills the fields from a row. UpdateMember writes them
 * back into an object array, placing each value at its named column's index. Property setters
 * store a value only when CanChange(true) allows it, and then mark the object changed. IDProject
 * and Reference use Guid.Empty for a database null in both directions. The ApplicationPlanning
 * property resolves the linked planning object, first through the root cache and otherwise by
 * loading a filtered collection. The class has no lazy-loaded members and no child collections.
 */
using System;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using System.Collections.Specialized;

namespace AlnoLix.Tree 
{
	public class ApplicationPlanningActivityLog : DataObjectBase
	{
		internal const string CLASSNAME = "ApplicationPlanningActivityLog";
		/// <summary>
		/// The object type string is the class name itself, and ObjectType and ObjectName both
		/// return it.
		/// </summary>
		internal const string OBJECT_TYPE = CLASSNAME;
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// These names are used as column keys in RefreshMember and UpdateMember and as the list in
		/// DataMembers, so each must match a column of the underlying table.
		/// </summary>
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

		/// <summary>
		/// A new StringCollection is built on each call, holding all fifteen column names.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() 
			{ 
				MEMBER_ID, 
				MEMBER_IDPROJECT, 
				MEMBER_IDAPPLICATIONPLANNING, 
				MEMBER_USERID, 
				MEMBER_TIME, 
				MEMBER_ACTION, 
				MEMBER_RESULTVALUE, 
				MEMBER_REFERENCE, 
				MEMBER_YEAR, 
				MEMBER_PERIOD, 
				MEMBER_SCENARIO, 
				MEMBER_COMPANY, 
				MEMBER_EXTENDEDINFO, 
				MEMBER_COMPUTER, 
				MEMBER_IPADRESS };
		}

		private System.Guid m_ID;
		private System.Guid m_IDProject;
		private System.Guid m_IDApplicationPlanning;
		private System.Guid m_UserID;
		/// <summary>
		/// A new instance is stamped with the local time at construction, unless Time is set later;
		/// neither Clear nor the constructor resets it.
		/// </summary>
		private DateTime m_Time = DateTime.Now;
		private int m_Action;
		private int m_ResultValue;
		private System.Guid m_Reference;
		private string m_Year;
		private string m_Period;
		private string m_Scenario;
		private string m_Company;
		private string m_ExtendedInfo;
		private string m_Computer;
		private string m_IPAdress;

        /// <summary>
        /// These read-only statics give callers the column names without access to the internal
        /// MEMBER_ constants.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDProject { get { return MEMBER_IDPROJECT; } }
        public static string Property_IDApplicationPlanning { get { return MEMBER_IDAPPLICATIONPLANNING; } }
        public static string Property_UserID { get { return MEMBER_USERID; } }
        public static string Property_Time { get { return MEMBER_TIME; } }
        public static string Property_Action { get { return MEMBER_ACTION; } }
        public static string Property_ResultValue { get { return MEMBER_RESULTVALUE; } }
        public static string Property_Reference { get { return MEMBER_REFERENCE; } }
        public static string Property_Year { get { return MEMBER_YEAR; } }
        public static string Property_Period { get { return MEMBER_PERIOD; } }
        public static string Property_Scenario { get { return MEMBER_SCENARIO; } }
        public static string Property_Company { get { return MEMBER_COMPANY; } }
        public static string Property_ExtendedInfo { get { return MEMBER_EXTENDEDINFO; } }
        public static string Property_Computer { get { return MEMBER_COMPUTER; } }
        public static string Property_IPAdress { get { return MEMBER_IPADRESS; } }

        /// <summary>
        /// The parent collection and read-only flag are handed to the base class, which keeps the
        /// parent in m_Parent for the Parent property.
        /// </summary>
        protected internal ApplicationPlanningActivityLog(DataCollectionBase Parent, bool ReadOnly )
			: base(Parent, ReadOnly)
		{
		}

		public override Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification( Guid ID  )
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

		/// <summary>
		/// Returning true declares that this object type can appear under more than one kind of
		/// parent.
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}

		public override string IdentificationName()
		{
			// The record has no display name, so an empty string is returned.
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

		protected override void RefreshCollections()
		{
		}

		/// <summary>
		/// Returning false means no unique-name handling applies to these records.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		// Summary:
		//     Clears the specified DataObjectBase.
		protected internal override void Clear()
		{
			// The base is cleared first. After that every field except m_ID and m_Time is reset,
			// so identity and timestamp survive a Clear.
			base.Clear ();

			m_IDProject = Guid.Empty;
			m_IDApplicationPlanning = Guid.Empty;
			m_UserID = Guid.Empty;
			m_Action = 0;
			m_ResultValue = 0;
			m_Reference = Guid.Empty;
			m_Year = null;
			m_Period = null;
			m_Scenario = null;
			m_Company = null;
			m_ExtendedInfo = null;
			m_Computer = null;
			m_IPAdress = null;
		}

		/// <summary>
		/// With lazy loading off, LoadLazy and FreeUnchangedLazyProperties have nothing to do, and
		/// all values come from RefreshMember.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false ;
		}

		// Summary:
		//     Refreshes the members from the specified DataRow.
		// Parameters:
		//   dr:
		//     The DataRow to read the members from.
		internal override void RefreshMember(DataRow dr)
		{
			// ID, IDApplicationPlanning, UserID, Time, Action and ResultValue are read without a
			// DBNull check, so those columns must hold values. The DateTime cast and
			// Convert.ToInt32 throw on DBNull.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			// A DBNull project id becomes Guid.Empty. UpdateMember turns Guid.Empty back into
			// DBNull, so a null column round-trips as null.
			if (!(dr[MEMBER_IDPROJECT] is DBNull))
			{
				m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			}
			else
			{
				m_IDProject = Guid.Empty;
			}
			m_IDApplicationPlanning = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONPLANNING].ToString());
			m_UserID = DWConvertion.ToGuid(dr[MEMBER_USERID].ToString());
			m_Time = (DateTime) dr[MEMBER_TIME];
			m_Action = Convert.ToInt32(dr[MEMBER_ACTION]);
			m_ResultValue = Convert.ToInt32(dr[MEMBER_RESULTVALUE]);
			if (!(dr[MEMBER_REFERENCE] is DBNull))
			{
				m_Reference = DWConvertion.ToGuid(dr[MEMBER_REFERENCE].ToString());
			}
			else
			{
				m_Reference = Guid.Empty;
			}
			// Each string column is cast directly, which requires a string-typed column. DBNull
			// becomes a null reference.
			if (!(dr[MEMBER_YEAR] is DBNull))
			{
				m_Year = (string)dr[MEMBER_YEAR];
			}
			else
			{
				m_Year = null; 
			}
			if (!(dr[MEMBER_PERIOD] is DBNull))
			{
				m_Period = (string)dr[MEMBER_PERIOD];
			}
			else
			{
				m_Period = null; 
			}
			if (!(dr[MEMBER_SCENARIO] is DBNull))
			{
				m_Scenario = (string)dr[MEMBER_SCENARIO];
			}
			else
			{
				m_Scenario = null; 
			}
			if (!(dr[MEMBER_COMPANY] is DBNull))
			{
				m_Company = (string)dr[MEMBER_COMPANY];
			}
			else
			{
				m_Company = null; 
			}
			if (!(dr[MEMBER_EXTENDEDINFO] is DBNull))
			{
				m_ExtendedInfo = (string)dr[MEMBER_EXTENDEDINFO];
			}
			else
			{
				m_ExtendedInfo = null; 
			}
			if (!(dr[MEMBER_COMPUTER] is DBNull))
			{
				m_Computer = (string)dr[MEMBER_COMPUTER];
			}
			else
			{
				m_Computer = null; 
			}
			if (!(dr[MEMBER_IPADRESS] is DBNull))
			{
				m_IPAdress = (string)dr[MEMBER_IPADRESS];
			}
			else
			{
				m_IPAdress = null; 
			}
		}

		/// <summary>
		/// Each value is placed by looking up its column's index by name, so arr must be sized to
		/// dt's columns, and its order need not follow DataMembers. Every member column must exist
		/// in dt, or IndexOf yields -1.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
        // Example: a log without a project has m_IDProject equal to Guid.Empty, so DBNull.Value is
        // written into the IDProject slot rather than an all-zero id.
        if (m_IDProject == Guid.Empty) { arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = DBNull.Value; } else { arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;};
			arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONPLANNING)] = m_IDApplicationPlanning;
			arr[dt.Columns.IndexOf(MEMBER_USERID)] = m_UserID;
			arr[dt.Columns.IndexOf(MEMBER_TIME)] = m_Time;
			arr[dt.Columns.IndexOf(MEMBER_ACTION)] = m_Action;
			arr[dt.Columns.IndexOf(MEMBER_RESULTVALUE)] = m_ResultValue;
        if (m_Reference == Guid.Empty) { arr[dt.Columns.IndexOf(MEMBER_REFERENCE)] = DBNull.Value; } else { arr[dt.Columns.IndexOf(MEMBER_REFERENCE)] = m_Reference;};
			// String fields are written as they are, including null references.
			arr[dt.Columns.IndexOf(MEMBER_YEAR)] = m_Year;
			arr[dt.Columns.IndexOf(MEMBER_PERIOD)] = m_Period;
			arr[dt.Columns.IndexOf(MEMBER_SCENARIO)] = m_Scenario;
			arr[dt.Columns.IndexOf(MEMBER_COMPANY)] = m_Company;
			arr[dt.Columns.IndexOf(MEMBER_EXTENDEDINFO)] = m_ExtendedInfo;
			arr[dt.Columns.IndexOf(MEMBER_COMPUTER)] = m_Computer;
			arr[dt.Columns.IndexOf(MEMBER_IPADRESS)] = m_IPAdress;
		}

		protected override void UpdateMemberFinished()
		{
			//NOOP
		}

		protected override void LoadLazy(DataRow dr, bool refresh) 
		{
            if (IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			//NOOP
		}

		// Summary:
		//     Updates the specified DataObjectBase with child collections.
		// Returns:
		//     True if the Update was successful; otherwise False.
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
            // Only a valid object that is checked out or new is saved. An invalid or unchanged
            // object returns true without saving.
            if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					// With no child collections, recursive has no effect. The result is false only
					// when Update reports failure.
					if (!Update (throwException))
					{
						return false;
					}
				}

            		}
			return true ;
		}

		#region Attributes
        /// <summary>
        /// Unlike the other getters, ID skips OnAccess and returns the field directly.
        /// </summary>
        public System.Guid ID
        {
			get
			{
				return m_ID;
			}
		}

	/// <summary>
	/// OnAccess runs before the stored parent is cast to the ApplicationPlanningActivityLogs
	/// collection type.
	/// </summary>
	public ApplicationPlanningActivityLogs Parent
	{
		get
		{
			OnAccess();
			return (ApplicationPlanningActivityLogs) m_Parent;
		}
	}


        public System.Guid IDProject

		{
			get
			{
				OnAccess();
				return m_IDProject;
			}
			set
			{
				// This setter pattern repeats for every writable property. OnAccess runs first
				// only when the root's AllowSetterToRefreshMember is set. If CanChange(true)
				// fails, the value is dropped and SetChanged is not called.
				if (Root().AllowSetterToRefreshMember ) { OnAccess(); } 
				if (CanChange(true))
				{
					m_IDProject = value;

					SetChanged();
				}
			}
		}
        public System.Guid IDApplicationPlanning

		{
			get
			{
				OnAccess();
				return m_IDApplicationPlanning;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember ) { OnAccess(); } 
				if (CanChange(true))
				{
					m_IDApplicationPlanning = value;

					SetChanged();
				}
			}
		}

		/// <summary>
		/// The getter reads m_IDApplicationPlanning without OnAccess, and it returns null when the
		/// id is Guid.Empty.
		/// </summary>
		public ApplicationPlanning ApplicationPlanning
		{
			get
			{
                if (m_IDApplicationPlanning != Guid.Empty)
				{

                    // A cache hit is used only if the cached object really is an
                    // ApplicationPlanning. Any other type falls through to a fresh load.
                    ITreeBase contained = Root().Cache.GetObject(m_IDApplicationPlanning);
                    if (contained is ApplicationPlanning)
                    {
                        return (ApplicationPlanning)contained;
                    }

                    // On a cache miss, a new collection with no parent and the same read-only flag
                    // is created on every call.
                    ApplicationPlannings ApplicationPlannings = Root().Factory.CreateApplicationPlannings(null, IsReadOnly);

                    // The filter compares the ID column with the upper-cased string form of the
                    // guid. The result is then looked up by that guid in the loaded collection.
                    ApplicationPlannings.Init(WC_PREFIX + "ID='" + m_IDApplicationPlanning.ToString().ToUpper() + "'");
                    return ApplicationPlannings[m_IDApplicationPlanning];
				}
				return null;
			}
		}
        public System.Guid UserID

		{
			get
			{
				OnAccess();
				return m_UserID;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember ) { OnAccess(); } 
				if (CanChange(true))
				{
					m_UserID = value;

					SetChanged();
				}
			}
		}
        public System.DateTime Time

		{
			get
			{
				OnAccess();
				return m_Time;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember ) { OnAccess(); } 
				if (CanChange(true))
				{
					m_Time = value;

					SetChanged();
				}
			}
		}
        public int Action

		{
			get
			{
				OnAccess();
				return m_Action;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember ) { OnAccess(); } 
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
				if (Root().AllowSetterToRefreshMember ) { OnAccess(); } 
				if (CanChange(true))
				{
					m_ResultValue = value;

					SetChanged();
				}
			}
		}
        public System.Guid Reference

		{
			get
			{
				OnAccess();
				return m_Reference;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember ) { OnAccess(); } 
				if (CanChange(true))
				{
					m_Reference = value;

					SetChanged();
				}
			}
		}


        /// <summary>
        /// The string properties accept null, which is stored as given and written out by
        /// UpdateMember.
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
				if (Root().AllowSetterToRefreshMember ) { OnAccess(); } 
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
				if (Root().AllowSetterToRefreshMember ) { OnAccess(); } 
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
				if (Root().AllowSetterToRefreshMember ) { OnAccess(); } 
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
				if (Root().AllowSetterToRefreshMember ) { OnAccess(); } 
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
				if (Root().AllowSetterToRefreshMember ) { OnAccess(); } 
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
				if (Root().AllowSetterToRefreshMember ) { OnAccess(); } 
				if (CanChange(true))
				{
					m_Computer = value;

					SetChanged();
				}
			}
		}
        public string IPAdress

		{
			get
			{
				OnAccess();
				return m_IPAdress;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember ) { OnAccess(); } 
				if (CanChange(true))
				{
					m_IPAdress = value;

					SetChanged();
				}
			}
		}
		#endregion
	}
}
