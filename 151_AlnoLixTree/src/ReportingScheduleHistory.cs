/*
 * Loads and looks up the stored history versions of a parent data object, and copies single
 * history rows into typed fields. Each of the three DictionaryBase collections follows the same
 * path: Init stores the root and parent, InitializeCollection loads only while the collection is
 * empty, GetMembers asks m_Root.Data.SelectHistoryIDs for the parent's rows, m_Root.Factory
 * creates a member per row, RefreshStamp fills it, and the member is stored under its
 * StampVersion. Lookups by position, timestamp or version walk the entries through a typed
 * enumerator wrapper. The two HistoryBase classes fill their fields in RefreshMember, and each
 * property getter calls GetMembers first while Loaded is false.
 */
using System;
using System.Collections;
using System.Data;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Holds AleaRoleHistory objects keyed by StampVersion; Init must run before any lookup,
	/// because GetMembers reads m_Root and m_Parent.
	/// </summary>
	public class AleaRoleHistories : DictionaryBase
	{
		#region Member Variables

		IDictionary m_diction;

		Root m_Root;
		DataObjectBase m_Parent;

		#endregion

		#region Constructors

		internal AleaRoleHistories()
		{
			// DictionaryBase implements IDictionary explicitly, so this interface-typed reference
			// to the instance is what lets Add and Contains be called through its hashtable-backed
			// implementation.
			m_diction = this ;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Keys are the StampVersion values added by AddMemberToCollection; Hashtable compares
		/// boxed keys with Equals, so the key must match both in value and in boxed type.
		/// </summary>
		public bool Contains(Int64 key)
		{
			return m_diction.Contains(key) ;
		}

		public void Clear()
		{

		}

		/// <summary>
		/// The root is always replaced, but a null Parent leaves m_Parent as it was, so the first
		/// call needs a non-null parent for the load to find its rows.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root ;
			if(Parent != null)
			{
				m_Parent = Parent ;
			}

			InitializeCollection() ;
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Returns true only when it loaded; once entries exist, a second Init neither reloads nor
		/// adds duplicates.
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			if(Count==0)
			{
				GetMembers() ;
				return true ;
			}
			return false ;
		}


		private void GetMembers()
		{

			DataTable dt ;
			try
			{
				// Rows are selected by the parent's object type and its identification as an
				// upper-case string, so the stored keys must match that casing.
				dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper()) ;

				AleaRoleHistory obj ;

				foreach(DataRow dr in dt.Rows)
				{
					obj = CreateMember(dr) ;
					// A member the factory could not create is skipped, so Count can be smaller
					// than the number of rows.
					if(obj!=null)
					{
						AddMemberToCollection(obj) ;
					}
				}
			}
			catch(Exception ex)
			{
				throw ex ;
			}


		}
		/// <summary>
		/// Hashtable.Add throws ArgumentException on a duplicate key, so two rows with the same
		/// StampVersion stop the load at the second one.
		/// </summary>
		internal void AddMemberToCollection(AleaRoleHistory Obj)
		{
			m_diction.Add(Obj.StampVersion, Obj) ;
		}

		/// <summary>
		/// Counts entries in the dictionary's enumeration order, which Hashtable does not tie to
		/// insertion or version order. With three entries, index 2 returns the third entry
		/// enumerated, while index 3 or -1 runs past the end and returns null.
		/// </summary>
		public AleaRoleHistory this[int index] 
		{
			get 
			{

				int iCount = -1 ;
				AleaRoleHistory obj = null ;
				 
				AleaRoleHistoriesEnumerator enu = GetEnumerator() ;

				while(enu.MoveNext())
				{
					iCount++;
					obj = enu.Current ;
					if(iCount==index)
					{
						return obj ;
					}
				}
				return null ;
			}
		}
		/// <summary>
		/// Being private, this wrapper serves only the lookups here; outside code that enumerates
		/// the collection gets DictionaryBase's enumerator and receives DictionaryEntry items.
		/// </summary>
		private AleaRoleHistoriesEnumerator GetEnumerator() 
		{
			return new AleaRoleHistoriesEnumerator(base.GetEnumerator());
		}

		public AleaRoleHistory this[DateTime Index] 
		{
			get 
			{
				return TimeStamp(Index) ;
			}
		}
		/// <summary>
		/// A linear scan that returns the first entry whose StampTime Equals the argument, so the
		/// match must be exact; returns null when nothing matches or the collection is empty.
		/// </summary>
		private AleaRoleHistory TimeStamp(DateTime TimeStamp)
		{
			AleaRoleHistory retObj = null ;

			AleaRoleHistoriesEnumerator enu = GetEnumerator() ;

			while(enu.MoveNext())
			{
				retObj = enu.Current ;
				if(retObj!=null)
				{
					if(retObj.StampTime.Equals(TimeStamp))
					{
						return retObj ;
					}
				}
			}
			return null ;
		}
		/// <summary>
		/// Scans the values rather than looking up the key, and returns the first entry whose
		/// StampVersion equals Version, or null.
		/// </summary>
		public AleaRoleHistory GetHistoryByVersion(int Version ) 
		{
			AleaRoleHistory retObj = null ;

			
			AleaRoleHistoriesEnumerator enu = GetEnumerator() ;

			while(enu.MoveNext())
			{
				retObj = enu.Current ;
				if(retObj.StampVersion ==Version)
				{
					return retObj ;
				}
			}
			return null ;
		}

		/// <summary>
		/// The factory receives the root and the parent, and RefreshStamp then gives the new object
		/// the row's stamp data, which supplies the StampVersion used as its key.
		/// </summary>
		protected internal AleaRoleHistory CreateMember(DataRow dr)
		{
			AleaRoleHistory retObj = m_Root.Factory.CreateAleaRoleHistory(m_Root, m_Parent);
			if(retObj!=null)
			{
				retObj.RefreshStamp(dr) ;
			}
			return retObj;
		}

		#endregion

		#region Public Class : AleaRoleHistoriesEnumerator

		/// <summary>
		/// Wraps the dictionary enumerator so callers get typed values instead of DictionaryEntry
		/// pairs.
		/// </summary>
		public class AleaRoleHistoriesEnumerator
		{
			IEnumerator baseEnumerator;

			public AleaRoleHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary>
			/// As with any IEnumerator, this is valid only after MoveNext has returned true; the
			/// cast expects every stored value to be an AleaRoleHistory.
			/// </summary>
			public AleaRoleHistory Current 
			{
				get 
				{
					object obj = baseEnumerator.Current;
					return (AleaRoleHistory)(((DictionaryEntry)obj).Value) ;
				}
			}
			
			public void Reset()
			{ 
				baseEnumerator.Reset();
			}
		}
		#endregion

	}
	/// <summary>
	/// One history row of a reporting schedule; RefreshMember fills every field from a DataRow, and
	/// the getters hand out those values.
	/// </summary>
	public class ReportingScheduleHistory : HistoryBase
	{
		#region Member Variables

		Guid	m_ID ;
		Guid	m_IDReporting ;
		Guid	m_IDAuthorizationObject ;
		Guid	m_IDProjectNameSharedString ;
		string	m_Description ;
		bool	m_IsEnabled ;
		int		m_LoggingLevel ;
		Guid	m_IDScheduleDeliveryType ;
		Guid	m_IDScheduleFormatType ;
		Guid	m_IDReportingBook ;
		Guid	m_RunAsSSOType ;
		string	m_RunAsUserName ;
		string	m_RunAsUserPassword ;
		string	m_Schedule ;
		/// <summary>
		/// Created up front so RefreshMember can call SetNull or assign Value on an existing object
		/// instead of building a new one.
		/// </summary>
		DateTimeValue	m_StartTime = new DateTimeValue(DateTimeValue.DefaultValue,false);
		DateTimeValue	m_EndTime = new DateTimeValue(DateTimeValue.DefaultValue,false);
		string	m_XMLDelivery ;
		Guid	m_IDXMLDeliveryDefinition ;
		string	m_XMLNotification ;
		Guid	m_IDXMLNotificationDefinition ;
		IntValue	m_TimeZone = new IntValue(IntValue.DefaultValue,false);
		Guid	m_IDProjectDescSharedString ;

		#endregion

		#region Constructors		
		internal ReportingScheduleHistory(DataObjectBase Parent):base(Parent)
		{
			
		}
	
		#endregion

		#region Protected Methods

		/// <summary>
		/// Columns read without a DBNull check (ID, IDReporting, IDAuthorizationObject, IsEnabled,
		/// LoggingLevel, IDScheduleDeliveryType, IDScheduleFormatType) are required by this code;
		/// each other column is mapped to a default when it holds DBNull.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDReporting = DWConvertion.ToGuid(dr["IDReporting"]);
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			// Nullable Guid columns become Guid.Empty, so callers cannot tell a stored empty Guid
			// from a missing value.
			if(dr["IDProjectNameSharedString"] is System.DBNull)
			{
				m_IDProjectNameSharedString = Guid.Empty;
			}
			else
			{
				m_IDProjectNameSharedString = DWConvertion.ToGuid(dr["IDProjectNameSharedString"]);
			}
			// Nullable text columns become null; a non-null value must really be a string, or the
			// cast throws InvalidCastException.
			if(dr["Description"] is System.DBNull)
			{
				m_Description = null ;
			}
			else
			{
				m_Description = (string) dr["Description"];
			}
			m_IsEnabled = DWConvertion.ToBoolean(dr["IsEnabled"]);
			// Convert.ToInt32 accepts any IConvertible number, so a column stored as, say, a short
			// value of 3 still yields 3; a DBNull here would throw InvalidCastException.
			m_LoggingLevel = Convert.ToInt32(dr["LoggingLevel"]);
			m_IDScheduleDeliveryType = DWConvertion.ToGuid(dr["IDScheduleDeliveryType"]);
			m_IDScheduleFormatType = DWConvertion.ToGuid(dr["IDScheduleFormatType"]);
			if(dr["IDReportingBook"] is System.DBNull)
			{
				m_IDReportingBook = Guid.Empty;
			}
			else
			{
				m_IDReportingBook = DWConvertion.ToGuid(dr["IDReportingBook"]);
			}
			if(dr["RunAsSSOType"] is System.DBNull)
			{
				m_RunAsSSOType = Guid.Empty;
			}
			else
			{
				m_RunAsSSOType = DWConvertion.ToGuid(dr["RunAsSSOType"]);
			}
			if(dr["RunAsUserName"] is System.DBNull)
			{
				m_RunAsUserName = null ;
			}
			else
			{
				m_RunAsUserName = (string) dr["RunAsUserName"];
			}
			if(dr["RunAsUserPassword"] is System.DBNull)
			{
				m_RunAsUserPassword = null ;
			}
			else
			{
				m_RunAsUserPassword = (string) dr["RunAsUserPassword"];
			}
			if(dr["Schedule"] is System.DBNull)
			{
				m_Schedule = null ;
			}
			else
			{
				m_Schedule = (string) dr["Schedule"];
			}
			// DBNull leaves the field marked null through SetNull rather than storing a date; a
			// non-null value must already be a DateTime for the cast to succeed.
			if(dr["StartTime"] is System.DBNull)
			{
				m_StartTime.SetNull() ;
			}
			else
			{
				m_StartTime.Value = (DateTime) dr["StartTime"];
			}
			if(dr["EndTime"] is System.DBNull)
			{
				m_EndTime.SetNull() ;
			}
			else
			{
				m_EndTime.Value = (DateTime) dr["EndTime"];
			}
			if(dr["XMLDelivery"] is System.DBNull)
			{
				m_XMLDelivery = null ;
			}
			else
			{
				m_XMLDelivery = (string) dr["XMLDelivery"];
			}
			if(dr["IDXMLDeliveryDefinition"] is System.DBNull)
			{
				m_IDXMLDeliveryDefinition = Guid.Empty;
			}
			else
			{
				m_IDXMLDeliveryDefinition = DWConvertion.ToGuid(dr["IDXMLDeliveryDefinition"]);
			}
			if(dr["XMLNotification"] is System.DBNull)
			{
				m_XMLNotification = null ;
			}
			else
			{
				m_XMLNotification = (string) dr["XMLNotification"];
			}
			if(dr["IDXMLNotificationDefinition"] is System.DBNull)
			{
				m_IDXMLNotificationDefinition = Guid.Empty;
			}
			else
			{
				m_IDXMLNotificationDefinition = DWConvertion.ToGuid(dr["IDXMLNotificationDefinition"]);
			}
			if(dr["TimeZone"] is System.DBNull)
			{
				m_TimeZone.SetNull() ;
			}
			else
			{
				// The same conversion as LoggingLevel, so a stored 60 becomes Value 60 whatever
				// the column's numeric type.
				m_TimeZone.Value = Convert.ToInt32(dr["TimeZone"]);
			}
			if(dr["IDProjectDescSharedString"] is System.DBNull)
			{
				m_IDProjectDescSharedString = Guid.Empty;
			}
			else
			{
				m_IDProjectDescSharedString = DWConvertion.ToGuid(dr["IDProjectDescSharedString"]);

			}

		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Each getter triggers the base class load through GetMembers while Loaded is false, then
		/// returns the field as RefreshMember last set it.
		/// </summary>
		public Guid ID 
		{
			get { if(!Loaded) GetMembers(); return m_ID ; }
			 
		}

		public Guid IDReporting 
		{
			get { if(!Loaded) GetMembers(); return m_IDReporting ; }
			 
		}

		public Guid IDAuthorizationObject 
		{
			get { if(!Loaded) GetMembers(); return m_IDAuthorizationObject ; }
			 
		}

		public Guid IDProjectNameSharedString 
		{
			get { if(!Loaded) GetMembers(); return m_IDProjectNameSharedString ; }
			 
		}
		public string Description 
		{
			get { if(!Loaded) GetMembers(); return m_Description ; }
			 
		}
		public bool IsEnabled 
		{
			get { if(!Loaded) GetMembers(); return m_IsEnabled ; }
			 
		}
		public int LoggingLevel 
		{
			get { if(!Loaded) GetMembers(); return m_LoggingLevel ; }
			 
		}
		public Guid IDScheduleDeliveryType 
		{
			get { if(!Loaded) GetMembers(); return m_IDScheduleDeliveryType ; }
			 
		}
		public Guid IDScheduleFormatType 
		{
			get { if(!Loaded) GetMembers(); return m_IDScheduleFormatType ; }
			 
		}
		public Guid IDReportingBook 
		{
			get { if(!Loaded) GetMembers(); return m_IDReportingBook ; }
			 
		}
		public Guid RunAsSSOType 
		{
			get { if(!Loaded) GetMembers(); return m_RunAsSSOType ; }
			 
		}
		public string RunAsUserName 
		{
			get { if(!Loaded) GetMembers(); return m_RunAsUserName ; }
			 
		}
		public string RunAsUserPassword 
		{
			get { if(!Loaded) GetMembers(); return m_RunAsUserPassword ; }
			 
		}
		public string Schedule 
		{
			get { if(!Loaded) GetMembers(); return m_Schedule ; }
			 
		}
		/// <summary>
		/// Returns the field object itself, so callers should check its null state rather than
		/// compare it to null.
		/// </summary>
		public DateTimeValue StartTime 
		{
			get { if(!Loaded) GetMembers(); return m_StartTime ; }
			 
		}
		public DateTimeValue EndTime 
		{
			get { if(!Loaded) GetMembers(); return m_EndTime ; }
			 
		}
		public string XMLDelivery 
		{
			get { if(!Loaded) GetMembers(); return m_XMLDelivery ; }
			 
		}
		public Guid IDXMLDeliveryDefinition 
		{
			get { if(!Loaded) GetMembers(); return m_IDXMLDeliveryDefinition ; }
			 
		}
		public string XMLNotification 
		{
			get { if(!Loaded) GetMembers(); return m_XMLNotification ; }
			 
		}
		public Guid IDXMLNotificationDefinition 
		{
			get { if(!Loaded) GetMembers(); return m_IDXMLNotificationDefinition ; }
			 
		}
		public IntValue TimeZone 
		{
			get { if(!Loaded) GetMembers(); return m_TimeZone ; }
			 
		}
		public Guid IDProjectDescSharedString 
		{
			get { if(!Loaded) GetMembers(); return m_IDProjectDescSharedString ; }
			 
		}

		#endregion	
	}
	/// <summary>
	/// Same structure and load path as AleaRoleHistories, holding
	/// ReportingBookUserPermissionHistory objects keyed by StampVersion.
	/// </summary>
	public class ReportingBookUserPermissionHistories : DictionaryBase
	{
		#region Member Variables

		IDictionary m_diction;

		Root m_Root;
		DataObjectBase m_Parent;

		#endregion

		#region Constructors

		internal ReportingBookUserPermissionHistories()
		{
			m_diction = this ;
		}
		#endregion

		#region Public Methods

		public bool Contains(Int64 key)
		{
			return m_diction.Contains(key) ;
		}

		public void Clear()
		{

		}

		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root ;
			if(Parent != null)
			{
				// As in AleaRoleHistories, a null argument keeps any earlier parent.
				m_Parent = Parent ;
			}

			InitializeCollection() ;
		}

		#endregion

		#region Protected Methods

		protected virtual bool InitializeCollection()
		{
			if(Count==0)
			{
				GetMembers() ;
				return true ;
			}
			return false ;
		}


		private void GetMembers()
		{

			DataTable dt ;
			try
			{
				// Reads the parent's history rows by object type and upper-case identification; a
				// failure here propagates to the caller of Init.
				dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper()) ;

				ReportingBookUserPermissionHistory obj ;

				foreach(DataRow dr in dt.Rows)
				{
					obj = CreateMember(dr) ;
					if(obj!=null)
					{
						AddMemberToCollection(obj) ;
					}
				}
			}
			catch(Exception ex)
			{
				throw ex ;
			}


		}
		internal void AddMemberToCollection(ReportingBookUserPermissionHistory Obj)
		{
			// A duplicate StampVersion makes Hashtable.Add throw and ends the load.
			m_diction.Add(Obj.StampVersion, Obj) ;
		}

		/// <summary>
		/// Position follows Hashtable enumeration order; an index outside 0 to Count - 1 returns
		/// null.
		/// </summary>
		public ReportingBookUserPermissionHistory this[int index] 
		{
			get 
			{

				int iCount = -1 ;
				ReportingBookUserPermissionHistory obj = null ;
				 
				ReportingBookUserPermissionHistoriesEnumerator enu = GetEnumerator() ;

				while(enu.MoveNext())
				{
					iCount++;
					obj = enu.Current ;
					if(iCount==index)
					{
						return obj ;
					}
				}
				return null ;
			}
		}
		private ReportingBookUserPermissionHistoriesEnumerator GetEnumerator() 
		{
			return new ReportingBookUserPermissionHistoriesEnumerator(base.GetEnumerator());
		}

		public ReportingBookUserPermissionHistory this[DateTime Index] 
		{
			get 
			{
				return TimeStamp(Index) ;
			}
		}
		/// <summary>
		/// Exact StampTime match, first hit wins, null when none.
		/// </summary>
		private ReportingBookUserPermissionHistory TimeStamp(DateTime TimeStamp)
		{
			ReportingBookUserPermissionHistory retObj = null ;

			ReportingBookUserPermissionHistoriesEnumerator enu = GetEnumerator() ;

			while(enu.MoveNext())
			{
				retObj = enu.Current ;
				if(retObj!=null)
				{
					if(retObj.StampTime.Equals(TimeStamp))
					{
						return retObj ;
					}
				}
			}
			return null ;
		}
		public ReportingBookUserPermissionHistory GetHistoryByVersion(int Version ) 
		{
			ReportingBookUserPermissionHistory retObj = null ;

			
			ReportingBookUserPermissionHistoriesEnumerator enu = GetEnumerator() ;

			while(enu.MoveNext())
			{
				retObj = enu.Current ;
				if(retObj.StampVersion ==Version)
				{
					return retObj ;
				}
			}
			return null ;
		}

		protected internal ReportingBookUserPermissionHistory CreateMember(DataRow dr)
		{
			// A null from the factory means the row is skipped by GetMembers.
			ReportingBookUserPermissionHistory retObj = m_Root.Factory.CreateReportingBookUserPermissionHistory(m_Root, m_Parent);
			if(retObj!=null)
			{
				retObj.RefreshStamp(dr) ;
			}
			return retObj;
		}

		#endregion

		#region Public Class : ReportingBookUserPermissionHistoriesEnumerator

		public class ReportingBookUserPermissionHistoriesEnumerator
		{
			IEnumerator baseEnumerator;

			public ReportingBookUserPermissionHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}

			public ReportingBookUserPermissionHistory Current 
			{
				get 
				{
					object obj = baseEnumerator.Current;
					// The cast assumes every value was added through AddMemberToCollection.
					return (ReportingBookUserPermissionHistory)(((DictionaryEntry)obj).Value) ;
				}
			}
			
			public void Reset()
			{ 
				baseEnumerator.Reset();
			}
		}
		#endregion

	}
	/// <summary>
	/// Same structure and load path again, holding ReportingBookRolePermissionHistory objects keyed
	/// by StampVersion.
	/// </summary>
	public class ReportingBookRolePermissionHistories : DictionaryBase
	{
		#region Member Variables

		IDictionary m_diction;

		Root m_Root;
		DataObjectBase m_Parent;

		#endregion

		#region Constructors

		internal ReportingBookRolePermissionHistories()
		{
			m_diction = this ;
		}
		#endregion

		#region Public Methods

		public bool Contains(Int64 key)
		{
			return m_diction.Contains(key) ;
		}

		public void Clear()
		{

		}

		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root ;
			if(Parent != null)
			{
				m_Parent = Parent ;
			}

			InitializeCollection() ;
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Loads only while empty, so repeated Init calls keep the first set of entries.
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			if(Count==0)
			{
				GetMembers() ;
				return true ;
			}
			return false ;
		}


		private void GetMembers()
		{

			DataTable dt ;
			try
			{
				// Same query as the other collections; the parent's ObjectType decides which
				// history rows come back.
				dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper()) ;

				ReportingBookRolePermissionHistory obj ;

				foreach(DataRow dr in dt.Rows)
				{
					obj = CreateMember(dr) ;
					if(obj!=null)
					{
						AddMemberToCollection(obj) ;
					}
				}
			}
			catch(Exception ex)
			{
				throw ex ;
			}


		}
		internal void AddMemberToCollection(ReportingBookRolePermissionHistory Obj)
		{
			// Keyed by StampVersion, which must be unique among the parent's rows.
			m_diction.Add(Obj.StampVersion, Obj) ;
		}

		/// <summary>
		/// Linear walk; the same index can name a different entry after entries are added, since
		/// Hashtable order can change.
		/// </summary>
		public ReportingBookRolePermissionHistory this[int index] 
		{
			get 
			{

				int iCount = -1 ;
				ReportingBookRolePermissionHistory obj = null ;
				 
				ReportingBookRolePermissionHistoriesEnumerator enu = GetEnumerator() ;

				while(enu.MoveNext())
				{
					iCount++;
					obj = enu.Current ;
					if(iCount==index)
					{
						return obj ;
					}
				}
				return null ;
			}
		}
		private ReportingBookRolePermissionHistoriesEnumerator GetEnumerator() 
		{
			return new ReportingBookRolePermissionHistoriesEnumerator(base.GetEnumerator());
		}

		public ReportingBookRolePermissionHistory this[DateTime Index] 
		{
			get 
			{
				return TimeStamp(Index) ;
			}
		}
		private ReportingBookRolePermissionHistory TimeStamp(DateTime TimeStamp)
		{
			ReportingBookRolePermissionHistory retObj = null ;

			ReportingBookRolePermissionHistoriesEnumerator enu = GetEnumerator() ;

			while(enu.MoveNext())
			{
				retObj = enu.Current ;
				if(retObj!=null)
				{
					if(retObj.StampTime.Equals(TimeStamp))
					{
						return retObj ;
					}
				}
			}
			return null ;
		}
		public ReportingBookRolePermissionHistory GetHistoryByVersion(int Version ) 
		{
			ReportingBookRolePermissionHistory retObj = null ;

			
			ReportingBookRolePermissionHistoriesEnumerator enu = GetEnumerator() ;

			while(enu.MoveNext())
			{
				retObj = enu.Current ;
				if(retObj.StampVersion ==Version)
				{
					return retObj ;
				}
			}
			return null ;
		}

		protected internal ReportingBookRolePermissionHistory CreateMember(DataRow dr)
		{
			// Each member is created for the current root and parent, then stamped from its row.
			ReportingBookRolePermissionHistory retObj = m_Root.Factory.CreateReportingBookRolePermissionHistory(m_Root, m_Parent);
			if(retObj!=null)
			{
				retObj.RefreshStamp(dr) ;
			}
			return retObj;
		}

		#endregion

		#region Public Class : ReportingBookRolePermissionHistoriesEnumerator

		public class ReportingBookRolePermissionHistoriesEnumerator
		{
			IEnumerator baseEnumerator;

			public ReportingBookRolePermissionHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}

			public ReportingBookRolePermissionHistory Current 
			{
				get 
				{
					object obj = baseEnumerator.Current;
					return (ReportingBookRolePermissionHistory)(((DictionaryEntry)obj).Value) ;
				}
			}
			
			public void Reset()
			{ 
				baseEnumerator.Reset();
			}
		}
		#endregion

	}
	/// <summary>
	/// One folder permission history row; all four columns are required, since none is checked for
	/// DBNull before conversion.
	/// </summary>
	public class ReportingBookFolderUserPermissionHistory : HistoryBase
	{
		#region Member Variables

		Guid	m_ID ;
		Guid	m_IDFolderReport ;
		Guid	m_IDAuthorizationObject ;
		Guid	m_IDPermission ;

		#endregion

		#region Constructors		
		internal ReportingBookFolderUserPermissionHistory(DataObjectBase Parent):base(Parent)
		{

		}
	
		#endregion

		#region Protected Methods


		/// <summary>
		/// DWConvertion.ToGuid does each conversion, so a column it cannot convert stops the
		/// refresh at that field.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);

		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Same lazy pattern as ReportingScheduleHistory: GetMembers runs while Loaded is false
		/// before the field is returned.
		/// </summary>
		public Guid ID 
		{
			get { if(!Loaded) GetMembers(); return m_ID ; }
			 
		}

		public Guid IDFolderReport 
		{
			get { if(!Loaded) GetMembers(); return m_IDFolderReport ; }
			 
		}
		public Guid IDAuthorizationObject 
		{
			get { if(!Loaded) GetMembers(); return m_IDAuthorizationObject ; }
			 
		}
		public Guid IDPermission 
		{
			get { if(!Loaded) GetMembers(); return m_IDPermission ; }
			 
		}

		#endregion
		
	}
}
