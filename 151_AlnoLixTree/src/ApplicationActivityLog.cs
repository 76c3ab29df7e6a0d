/*
 * Maps one application activity log row onto a tree data object. RefreshMember copies DataRow
 * columns into private fields, the properties read and write those fields, and UpdateMember writes
 * them back into an object array laid out by a DataTable's columns. Getters call OnAccess first,
 * and setters change a field only when CanChange(true) allows it, then call SetChanged. Lazy
 * loading is off and there are no child collections, so a save touches only this object.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Specialized;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ApplicationActivityLog : DataObjectBase
	{
		internal const string CLASSNAME = "ApplicationActivityLog";

 		/// <summary>
 		/// Returned by both ObjectType and the static ObjectName.
 		/// </summary>
 		internal const string OBJECT_TYPE = "ApplicationActivityLog";

 		internal const bool OBJECTGROUP_SSO = false;

 		/// <summary>
 		/// The MEMBER_ constants are the column names that RefreshMember reads, UpdateMember writes
 		/// and DataMembers lists, so renaming one changes which column is used everywhere.
 		/// </summary>
 		internal const string MEMBER_ID = "ID";

		internal const string MEMBER_IDPROJECT = "IDProject";

		internal const string MEMBER_IDAPPLICATIONBOOKINGSTORE = "IDApplicationBookingStore";

		internal const string MEMBER_USERID = "UserID";

		internal const string MEMBER_TIME = "Time";

		internal const string MEMBER_ACTION = "Action";

		internal const string MEMBER_RESULTVALUE = "ResultValue";

		internal const string MEMBER_REFERENCE = "Reference";

		internal const string MEMBER_MODULE = "Module";

		internal const string MEMBER_YEAR = "Year";

		internal const string MEMBER_PERIOD = "Period";

		internal const string MEMBER_SCENARIO = "Scenario";

		internal const string MEMBER_GROUPINFO = "GroupInfo";

		internal const string MEMBER_EXTENDEDINFO = "ExtendedInfo";

		internal const string MEMBER_COMPUTER = "Computer";

		internal const string MEMBER_IPADRESS = "IPAdress";

		private Guid m_ID;
        private Guid m_IDProject;
		private Guid m_IDApplicationBookingStore;
		private Guid m_UserID;
		/// <summary>
		/// Starts at the local time of construction, and this class's Clear does not reset it.
		/// </summary>
		private DateTime m_Time = DateTime.Now;
		private int m_Action;
		private int m_ResultValue;
		private Guid m_Reference;
		private string m_Module;
		private string m_Year;
		private string m_Period;
		private string m_Scenario;
		private string m_GroupInfo;
		private string m_ExtendedInfo;
		private string m_Computer;
		private string m_IPAdress;

		/// <summary>
		/// The static Property_ accessors expose the column names, e.g. Property_UserID returns
		/// "UserID".
		/// </summary>
		public static string Property_ID {get { return MEMBER_ID;}}
		 
		public static string Property_IDProject {get { return MEMBER_IDPROJECT;}}
		 
		public static string Property_IDApplicationBookingStore {get { return MEMBER_IDAPPLICATIONBOOKINGSTORE;}}
		 
		public static string Property_UserID {get { return MEMBER_USERID;}}
		 
		public static string Property_Time {get { return MEMBER_TIME;}}
		 
		public static string Property_Action {get { return MEMBER_ACTION;}}
		 
		public static string Property_ResultValue {get { return MEMBER_RESULTVALUE;}}
		 
		public static string Property_Reference {get { return MEMBER_REFERENCE;}}
		 
		public static string Property_Module {get { return MEMBER_MODULE;}}
		 
		public static string Property_Year {get { return MEMBER_YEAR;}}
		 
		public static string Property_Period {get { return MEMBER_PERIOD;}}
		 
		public static string Property_Scenario {get { return MEMBER_SCENARIO;}}
		 
		public static string Property_GroupInfo {get { return MEMBER_GROUPINFO;}}
		 
		public static string Property_ExtendedInfo {get { return MEMBER_EXTENDEDINFO;}}
		 
		public static string Property_Computer {get { return MEMBER_COMPUTER;}}
		 
		public static string Property_IPAdress {get { return MEMBER_IPADRESS;}}
		 
		/// <summary>
		/// Lists all sixteen column names, one per private field, in field order.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() {MEMBER_ID,MEMBER_IDPROJECT,MEMBER_IDAPPLICATIONBOOKINGSTORE,MEMBER_USERID,MEMBER_TIME,MEMBER_ACTION,MEMBER_RESULTVALUE,MEMBER_REFERENCE,MEMBER_MODULE,MEMBER_YEAR,MEMBER_PERIOD,MEMBER_SCENARIO,MEMBER_GROUPINFO,MEMBER_EXTENDEDINFO,MEMBER_COMPUTER,MEMBER_IPADRESS};
		}

		protected internal ApplicationActivityLog(DataCollectionBase Parent, bool ReadOnly)
			:base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// m_ID is the identity; the overload below sets it and IdentificationColumn names its
		/// column.
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}
        internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}
		
		internal override string IdentificationColumn() {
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

		/// <summary>
		/// There is no name column, so the identifying name is empty.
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

		/// <summary>
		/// No child collections exist, so there is nothing to refresh.
		/// </summary>
		protected override void RefreshCollections()
		{
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Resets every field except m_ID and m_Time: GUIDs to Guid.Empty, ints to zero, strings to
		/// null.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProject = Guid.Empty;
			m_IDApplicationBookingStore = Guid.Empty;
			m_UserID = Guid.Empty;
			m_Action = 0;
			m_ResultValue = 0;
			m_Reference = Guid.Empty;
			m_Module = null;
			m_Year = null;
			m_Period = null;
			m_Scenario = null;
			m_GroupInfo = null;
			m_ExtendedInfo = null;
			m_Computer = null;
			m_IPAdress = null;
		}

		/// <summary>
		/// Returns false, so LoadLazy and FreeUnchangedLazyProperties have nothing to load or free.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// IDProject and Reference map DBNull to Guid.Empty, and the eight string columns map
		/// DBNull to null. ID, IDApplicationBookingStore, UserID, Time, Action and ResultValue are
		/// read without a DBNull check and are expected to hold values; a DBNull Time, for example,
		/// fails the DateTime cast.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			if(!(dr[MEMBER_IDPROJECT] is System.DBNull))
			{
				m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			}else
			{
				m_IDProject = Guid.Empty;
			}
			m_IDApplicationBookingStore = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONBOOKINGSTORE].ToString());
			m_UserID = DWConvertion.ToGuid(dr[MEMBER_USERID].ToString());
			m_Time = (System.DateTime)dr[MEMBER_TIME];
			m_Action = Convert.ToInt32(dr[MEMBER_ACTION]);
			m_ResultValue = Convert.ToInt32(dr[MEMBER_RESULTVALUE]);
			if(!(dr[MEMBER_REFERENCE] is System.DBNull))
			{
				m_Reference = DWConvertion.ToGuid(dr[MEMBER_REFERENCE].ToString());
			}else
			{
				m_Reference = Guid.Empty;
			}
			if(!(dr[MEMBER_MODULE] is System.DBNull))
			{
				m_Module = (string)dr[MEMBER_MODULE];
			}else
			{
				m_Module = null;
			}
			if(!(dr[MEMBER_YEAR] is System.DBNull))
			{
				m_Year = (string)dr[MEMBER_YEAR];
			}else
			{
				m_Year = null;
			}
			if(!(dr[MEMBER_PERIOD] is System.DBNull))
			{
				m_Period = (string)dr[MEMBER_PERIOD];
			}else
			{
				m_Period = null;
			}
			if(!(dr[MEMBER_SCENARIO] is System.DBNull))
			{
				m_Scenario = (string)dr[MEMBER_SCENARIO];
			}else
			{
				m_Scenario = null;
			}
			if(!(dr[MEMBER_GROUPINFO] is System.DBNull))
			{
				m_GroupInfo = (string)dr[MEMBER_GROUPINFO];
			}else
			{
				m_GroupInfo = null;
			}
			if(!(dr[MEMBER_EXTENDEDINFO] is System.DBNull))
			{
				m_ExtendedInfo = (string)dr[MEMBER_EXTENDEDINFO];
			}else
			{
				m_ExtendedInfo = null;
			}
			if(!(dr[MEMBER_COMPUTER] is System.DBNull))
			{
				m_Computer = (string)dr[MEMBER_COMPUTER];
			}else
			{
				m_Computer = null;
			}
			if(!(dr[MEMBER_IPADRESS] is System.DBNull))
			{
				m_IPAdress = (string)dr[MEMBER_IPADRESS];
			}else
			{
				m_IPAdress = null;
			}
		}

		/// <summary>
		/// Each slot is found by column name with IndexOf, so arr must be sized to dt.Columns and
		/// every MEMBER_ column must exist in dt.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			// Guid.Empty means no project: RefreshMember turns a DBNull into Guid.Empty, and this
			// writes it back as DBNull.Value, so a NULL survives a load-and-save round trip.
			if(m_IDProject  == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = DBNull.Value;
			}else
{
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
}
			arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONBOOKINGSTORE)] = m_IDApplicationBookingStore;
			arr[dt.Columns.IndexOf(MEMBER_USERID)] = m_UserID;
			arr[dt.Columns.IndexOf(MEMBER_TIME)] = m_Time;
			arr[dt.Columns.IndexOf(MEMBER_ACTION)] = m_Action;
			arr[dt.Columns.IndexOf(MEMBER_RESULTVALUE)] = m_ResultValue;
			// Same Guid.Empty to DBNull.Value mapping as IDProject.
			if(m_Reference  == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_REFERENCE)] = DBNull.Value;
			}else
{
			arr[dt.Columns.IndexOf(MEMBER_REFERENCE)] = m_Reference;
}
			// String fields go into the array as they are, so a null field is stored as a null
			// reference, not DBNull.Value.
			arr[dt.Columns.IndexOf(MEMBER_MODULE)] = m_Module;
			arr[dt.Columns.IndexOf(MEMBER_YEAR)] = m_Year;
			arr[dt.Columns.IndexOf(MEMBER_PERIOD)] = m_Period;
			arr[dt.Columns.IndexOf(MEMBER_SCENARIO)] = m_Scenario;
			arr[dt.Columns.IndexOf(MEMBER_GROUPINFO)] = m_GroupInfo;
			arr[dt.Columns.IndexOf(MEMBER_EXTENDEDINFO)] = m_ExtendedInfo;
			arr[dt.Columns.IndexOf(MEMBER_COMPUTER)] = m_Computer;
			arr[dt.Columns.IndexOf(MEMBER_IPADRESS)] = m_IPAdress;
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
		/// Saves only this object, and recursive is not used. It returns false only when a valid
		/// object that is checked out or new fails Update(throwException). An invalid object, or
		/// one that is neither checked out nor new, returns true without saving.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					if(false == Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}


		/// <summary>
		/// Unlike the other getters, this one reads m_ID without calling OnAccess.
		/// </summary>
		public Guid ID
		{
			get {
				return m_ID;
			}
		}

		/// <summary>
		/// Hides the base Parent by casting m_Parent to ApplicationActivityLogs after OnAccess
		/// runs.
		/// </summary>
		public new ApplicationActivityLogs Parent
		{
			get {
				OnAccess();
				return (ApplicationActivityLogs)m_Parent;
			}
		}

		public Guid IDProject
		{
			get {
				OnAccess();
				return m_IDProject;
			}
			// OnAccess runs here only when the root allows setters to refresh members. If
			// CanChange(true) refuses, the assignment has no effect and nothing is marked changed.
			// Every setter below follows this pattern.
			set {
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_IDProject = value;
					 SetChanged();
				}
			}
		}

		public Guid IDApplicationBookingStore
		{
			get {
				OnAccess();
				return m_IDApplicationBookingStore;
			}
			set {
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
		/// Resolves the linked store object from m_IDApplicationBookingStore without calling
		/// OnAccess. Guid.Empty gives null. Otherwise the root cache is tried first, and only on a
		/// miss is a new collection loaded with this object's read-only flag.
		/// </summary>
		public ApplicationBookingStore ApplicationBookingStore
		{
			get {
				if(m_IDApplicationBookingStore != Guid.Empty)
				{
					ITreeBase tb = Root().Cache.GetObject(m_IDApplicationBookingStore);
					if(tb is ApplicationBookingStore)
					{
						return (ApplicationBookingStore)tb;
					}
					// The collection is created with no parent and filtered to this one ID before
					// it is indexed by it.
					ApplicationBookingStores bos = Root().Factory.CreateApplicationBookingStores(null, IsReadOnly);
					// The GUID is upper-cased in the filter, e.g. "3f2504e0-…" becomes
					// "3F2504E0-…", appended to WC_PREFIX.
					bos.Init(WC_PREFIX + "ID='" + m_IDApplicationBookingStore.ToString().ToUpper() + "'");
					return bos[m_IDApplicationBookingStore];
				}
				return null;
			}
		}

		/// <summary>
		/// UserID is always written to the row as-is, with no Guid.Empty to DBNull mapping.
		/// </summary>
		public Guid UserID
		{
			get {
				OnAccess();
				return m_UserID;
			}
			set {
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_UserID = value;
					 SetChanged();
				}
			}
		}

		/// <summary>
		/// Time is read from the row by a direct DateTime cast and written back unchanged.
		/// </summary>
		public DateTime Time
		{
			get {
				OnAccess();
				return m_Time;
			}
			set {
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_Time = value;
					 SetChanged();
				}
			}
		}

		public int Action
		{
			get {
				OnAccess();
				return m_Action;
			}
			set {
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_Action = value;
					 SetChanged();
				}
			}
		}

		public int ResultValue
		{
			get {
				OnAccess();
				return m_ResultValue;
			}
			set {
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_ResultValue = value;
					 SetChanged();
				}
			}
		}

		public Guid Reference
		{
			get {
				OnAccess();
				return m_Reference;
			}
			set {
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_Reference = value;
					 SetChanged();
				}
			}
		}

		public string Module
		{
			get {
				OnAccess();
				return m_Module;
			}
			set {
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_Module = value;
					 SetChanged();
				}
			}
		}

		public string Year
		{
			get {
				OnAccess();
				return m_Year;
			}
			set {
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
			get {
				OnAccess();
				return m_Period;
			}
			set {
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
			get {
				OnAccess();
				return m_Scenario;
			}
			set {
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

		public string GroupInfo
		{
			get {
				OnAccess();
				return m_GroupInfo;
			}
			set {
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

		public string ExtendedInfo
		{
			get {
				OnAccess();
				return m_ExtendedInfo;
			}
			set {
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_ExtendedInfo = value;
					 SetChanged();
				}
			}
		}

		public string Computer
		{
			get {
				OnAccess();
				return m_Computer;
			}
			set {
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_Computer = value;
					 SetChanged();
				}
			}
		}

		public string IPAdress
		{
			get {
				OnAccess();
				return m_IPAdress;
			}
			set {
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					m_IPAdress = value;
					 SetChanged();
				}
			}
		}
	}
}
