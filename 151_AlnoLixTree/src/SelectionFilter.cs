/*
 * Provides four kinds of data-layer code: a read-only history record filled from a data row, a
 * persisted update record, a cache manager, and a set of filter classes. The update record reads
 * its fields from a DataRow in RefreshMember and writes them back into a row array in
 * UpdateMember, and its setters pass through the CanChange gate. The cache manager keeps objects
 * keyed by Guid and type timestamps keyed by name, and a timer compacts both caches every five
 * minutes. The filter classes each render one fragment of a WHERE clause through ToString, so a
 * caller can build a condition by concatenating a sequence of them in order.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Specialized;
using System.Text;

using AlnoLix.Tools;
using AlnoLix.TreeCache;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Holds one history row with four Guid keys and a nullable text value, filled only by
	/// RefreshMember.
	/// </summary>
	public class ReportingBookFolderRoleSettingHistory : HistoryBase
	{
		private System.Guid m_ID = Guid.Empty;
		private System.Guid m_IDFolderReport = Guid.Empty;
		private System.Guid m_IDReportingRole = Guid.Empty;
		private System.Guid m_IDSetting = Guid.Empty;
		private string m_Value = null;

		internal ReportingBookFolderRoleSettingHistory(DataObjectBase Parent) : base(Parent) { }

		/// <summary>
		/// Null database values in the four Guid columns go through DWConvertion.ToGuid, while
		/// Value becomes null for DBNull so callers can tell a missing value from an empty string.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
			m_IDReportingRole = DWConvertion.ToGuid(dr["IDReportingRole"]);
			m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			if (!(dr["Value"] is DBNull))
				m_Value = (string)dr["Value"];
			else m_Value = null;
		}

		/// <summary>
		/// Each getter calls GetMembers when the object is not yet Loaded, so the first read of any
		/// property pulls in all five fields at once.
		/// </summary>
		public System.Guid ID
		{
			get{ if (!this.Loaded) GetMembers(); return m_ID;}
		}
		public System.Guid IDFolderReport
		{
			get{ if (!this.Loaded) GetMembers(); return m_IDFolderReport;}
		}
		public System.Guid IDReportingRole
		{
			get{ if (!this.Loaded) GetMembers(); return m_IDReportingRole;}
		}
		public System.Guid IDSetting
		{
			get{ if (!this.Loaded) GetMembers(); return m_IDSetting;}
		}
		public string Value
		{
			get{ if (!this.Loaded) GetMembers(); return m_Value;}
		}
	}

	/// <summary>
	/// The record also maps each field to a column through the MEMBER_ constants, and the same
	/// constants are exposed as Property_ names for building filters.
	/// </summary>
	public class ProjectContentUpdate : DataObjectBase
	{
		#region Constant data

		internal const string CLASSNAME = "ProjectContentUpdate";
		internal const string OBJECT_TYPE = "ProjectContentUpdate";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTCONTENT = "IDProjectContent";
		internal const string MEMBER_UPDATETIME = "UpdateTime";
		internal const string MEMBER_CONTENTVERSION = "ContentVersion";
		internal const string MEMBER_UPDATETYPE = "UpdateType";
		internal const string MEMBER_DESCRIPTION = "Description";

		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDProjectContent { get { return MEMBER_IDPROJECTCONTENT; } }
		public static string Property_UpdateTime { get { return MEMBER_UPDATETIME; } }
		public static string Property_ContentVersion { get { return MEMBER_CONTENTVERSION; } }
		public static string Property_UpdateType { get { return MEMBER_UPDATETYPE; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		#endregion

		/// <summary>
		/// Lists the six column names this object reads and writes, in the same set that
		/// RefreshMember and UpdateMember use.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection()
			{
				MEMBER_ID, MEMBER_IDPROJECTCONTENT, MEMBER_UPDATETIME, MEMBER_CONTENTVERSION,
				MEMBER_UPDATETYPE, MEMBER_DESCRIPTION
			};
		}

		// Member variables

		private Guid m_ID = Guid.Empty;
		private Guid m_IDProjectContent = Guid.Empty;
		/// <summary>
		/// A new object that was never refreshed reports the time it was constructed, and Clear
		/// does not reset this field.
		/// </summary>
		private DateTime m_UpdateTime = DateTime.Now;
		private string m_ContentVersion = string.Empty;
		private int m_UpdateType;
		private string m_Description;



		// Protected constructor -- no client creates objects without collection

		protected internal ProjectContentUpdate(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		#region DataObjectBase implementation

		public override Guid Identification() { return m_ID; }
		internal override void Identification(Guid ID) { m_ID = ID; }
		internal override string IdentificationColumn() { return MEMBER_ID; }
		internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }
		internal override bool MultipleParentType() { return true; }
		public override string IdentificationName() { return string.Empty; }
		public override string ObjectType() { return OBJECT_TYPE; }
		public static string ObjectName() { return OBJECT_TYPE; }
		
		/// <summary>
		/// Returns early for an unsaved object with an empty ID, and this type loads no child
		/// collections in any case.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (this.ID == Guid.Empty) return;	
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Resets the payload fields but leaves m_ID and m_UpdateTime as they are.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProjectContent = Guid.Empty;
			m_ContentVersion = string.Empty;
			m_UpdateType = 0;
			m_Description = null;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// UpdateTime, ContentVersion and UpdateType are cast or converted without a DBNull check,
		/// so a row with a null in any of those columns throws. Only Description tolerates a null.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectContent = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCONTENT].ToString());
			m_UpdateTime = (DateTime)dr[MEMBER_UPDATETIME];
			m_ContentVersion = (string)dr[MEMBER_CONTENTVERSION];
			m_UpdateType = Convert.ToInt32(dr[MEMBER_UPDATETYPE]);
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else m_Description = null;
		}

		/// <summary>
		/// Each value is placed at the index of its column in dt. IndexOf returns -1 for a missing
		/// column, and writing at that index throws, so the table must contain all six columns.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = m_IDProjectContent;
			arr[dt.Columns.IndexOf(MEMBER_UPDATETIME)] = m_UpdateTime;
			arr[dt.Columns.IndexOf(MEMBER_CONTENTVERSION)] = m_ContentVersion;
			arr[dt.Columns.IndexOf(MEMBER_UPDATETYPE)] = m_UpdateType;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Lazy loading is not supported for this class
			if (this.IsValid) { }
			return;
		}

		protected override void FreeUnchangedLazyProperties(bool recursive) { }

		/// <summary>
		/// Saves only when the object is valid and is checked out or new. It returns false only
		/// when Update fails, and it returns true for an invalid or unchanged object.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					bool result = Update(throwException);
					if (!result)
						return false;
				}
			}
			return true;
		}

		#endregion

		#region Public properties

		public System.Guid ID { get { return m_ID; } }

		public AlnoLix.Tree.ProjectContentUpdates Parent
		{
			get { OnAccess(); return (AlnoLix.Tree.ProjectContentUpdates)m_Parent; }
		}
		/// <summary>
		/// Asks the factory for a new history collection on every read, so callers should keep the
		/// result rather than read the property repeatedly.
		/// </summary>
		public AlnoLix.Tree.ProjectContentUpdateHistories History
		{
			get
			{
				ProjectContentUpdateHistories n = this.Root().Factory.CreateProjectContentUpdateHistories(this.Root(), this);
				return n;
			}
		}

		public System.Guid IDProjectContent
		{
			get{ OnAccess(); return m_IDProjectContent;}
			// When AllowSetterToRefreshMember is set, the object is loaded before the assignment.
			// If CanChange(true) refuses, the new value is dropped without an error.
			set
			{
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (!CanChange(true)) return;
				m_IDProjectContent = value;
				SetChanged();
			}
		}
		/// <summary>
		/// The getter looks in the object cache first. On a miss, or when the cached entry has
		/// another type, it builds a collection filtered on the ID column with the upper-cased Guid
		/// string and indexes it by the same Guid. An empty link gives null.
		/// </summary>
		public AlnoLix.Tree.ProjectContent ProjectContent
		{
			get { if (m_IDProjectContent != Guid.Empty)	{
					ITreeBase s_Object = this.Root().Cache.GetObject(m_IDProjectContent);
					if (s_Object is AlnoLix.Tree.ProjectContent)
						return (AlnoLix.Tree.ProjectContent)s_Object;
					// Passing null as the parent creates a standalone collection that carries this
					// object's read-only flag.
					AlnoLix.Tree.ProjectContents c_ProjectContents = this.Root().Factory.CreateProjectContents(null, this.IsReadOnly);
					c_ProjectContents.Init(WC_PREFIX + Property_ID + "='" + m_IDProjectContent.ToString().ToUpper() + "'");
					return c_ProjectContents[m_IDProjectContent];
				}
				return null;
			}
		}
		public System.DateTime UpdateTime
		{
			get{ OnAccess(); return m_UpdateTime;}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (!CanChange(true)) return;
				m_UpdateTime = value;
				SetChanged();
			}
		}
		public string ContentVersion
		{
			get{ OnAccess(); return m_ContentVersion;}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (!CanChange(true)) return;
				m_ContentVersion = value;
				SetChanged();
			}
		}
		public int UpdateType
		{
			get{ OnAccess(); return m_UpdateType;}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (!CanChange(true)) return;
				m_UpdateType = value;
				SetChanged();
			}
		}
		public string Description
		{
			get{ OnAccess(); return m_Description;}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (!CanChange(true)) return;
				m_Description = value;
				SetChanged();
			}
		}
		#endregion

	}

	/// <summary>
	/// Provides data object caching and management of cache.
	/// </summary>
	internal sealed class CacheManager : IDisposable
	{
		#region Private Nested Types

		/// <summary>
		/// Helper class to dispose timer with.
		/// </summary>
		private class InvalidWaitHandle : System.Threading.WaitHandle
		{
			#region Private Fields

			/// <summary>
			/// Lazily created on first access through Instance, and the same handle is returned
			/// afterwards.
			/// </summary>
			private static InvalidWaitHandle _instance;

			private InvalidWaitHandle()
			{
			}


			#endregion

			#region Public Static Properties

			public static System.Threading.WaitHandle Instance
			{
				get
				{
					return _instance ?? (_instance = new InvalidWaitHandle());
				}
			}

			#endregion

			#region Public Members

			/// <summary>
			/// Reports the platform's invalid handle value, so the timer has no real OS handle to
			/// signal when Dispose is given this object. Setting the handle throws.
			/// </summary>
			[Obsolete]
			public override IntPtr Handle
			{
				get
				{
					return System.Threading.WaitHandle.InvalidHandle;
				}
				set
				{
					throw new InvalidOperationException();
				}
			}

			#endregion
		}
		#endregion

		#region Constants

		// Cache expiration period in milliseconds
		private const int CacheExpirationInterval = 300000;
		
		#endregion

		#region Private Fields

		/// <summary>
		/// Maps each object Guid to its ITreeBase instance, filled through AddObject.
		/// </summary>
		private Cache _cacheObjects;
		/// <summary>
		/// Maps an object type name to the DateTime of its last ObjectTypeSetTime call, stored with
		/// Permanent lifetime.
		/// </summary>
		private Cache _cacheTypes;
		private System.Threading.Timer _cacheTimer;

		#endregion

		#region Constructor

		public CacheManager()
		{
			_cacheObjects = new Cache();
			_cacheTypes = new Cache();
			// With an interval of 300000 ms, the first compaction runs five minutes after
			// construction and then repeats every five minutes on a timer thread.
			_cacheTimer = new System.Threading.Timer(state => CompactCaches(), null,
				CacheExpirationInterval, CacheExpirationInterval);
		}

		#endregion

		#region Public Members

		public void Clear()
		{
			_cacheObjects.Clear();
			_cacheTypes.Clear();
		}

		/// <summary>
		/// Keys the entry by the object's Identification Guid, so inserting a second object with
		/// the same Guid uses the same key.
		/// </summary>
		public void AddObject(ITreeBase Object)
		{
			_cacheObjects.Insert(Object.Identification(), Object);
		}

		public ITreeBase GetObject(Guid ID)
		{
			return (ITreeBase)_cacheObjects.Get(ID);
		}

		public void ObjectTypeSetTime(string type)
		{
			_cacheTypes.Insert(type, DateTime.Now, CacheItemLifetime.Permanent);
		}

		/// <summary>
		/// Returns false when the type was never stamped. Otherwise it compares against the stamp
		/// minus 15 seconds: for a stamp at 100 s, the shifted value is 85 s, so a time of 80 s
		/// gives true and a time of 90 s gives false.
		/// </summary>
		public bool ObjectTypeIsTimeNewer(string type, DateTime time)
		{
			Object obj = _cacheTypes.Get(type);
			if (obj != null)
			{
				DateTime d = (DateTime)obj;
				// Allow 15 seconds time skew
				d = d.AddSeconds(-15);
				return (d > time);
			}
			return false;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// The counts are taken before compacting so that the log line can show the object and type
		/// counts before and after. The type count appears in parentheses.
		/// </summary>
		private void CompactCaches()
		{
			// Compact caches
			int oldCacheObjectsCount = _cacheObjects.Count;
			int oldCacheTypesCount = _cacheTypes.Count;
			_cacheObjects.Compact();
			_cacheTypes.Compact();
			AlnoLix.Tools.Log.LOG.WriteInfo(AlnoLix.Tools.Log.LogDWCore.Cache, string.Format("Object cache compacted from {0} ({1}) to {2} ({3}).", oldCacheObjectsCount, oldCacheTypesCount, _cacheObjects.Count, _cacheTypes.Count));
		}

		#endregion

		#region Implementation of IDisposable

		/// <summary>
		/// Frees timer resources.
		/// </summary>
		public void Dispose()
		{
			if (_cacheTimer != null)
			{
				// Setting both due time and period to -1 stops further callbacks before the timer
				// is released.
				_cacheTimer.Change(-1, -1);
				// Clearing the field means a second Dispose call skips the whole block, caches
				// included.
				_cacheTimer.Dispose(InvalidWaitHandle.Instance);
				_cacheTimer = null;
				_cacheObjects.Clear();
				_cacheTypes.Clear();
			}
		}

		#endregion
	}

	#region Database filtering

	/// <summary>
	/// Base class used by object collections to support database filtering
	/// </summary>
	public abstract class SelectionFilterBase
	{
		protected SelectionFilterBase()
		{
		}
	}

	/// <summary>
	/// Single data value database filtering helper class.
	///	 Use it with ObjectList.Init( ) method to achive database filtering on specified data value.
	/// </summary>
	public class SelectionFilter : SelectionFilterBase
	{
		/// <summary>
		/// Values are formatted with this pattern and the invariant culture, and the constructor
		/// also uses it to detect date strings.
		/// </summary>
		internal const string dotNetDateFormat = "yyyy-MM-dd HH:mm:ss"; //dotNet datetime format (DateTime.ToString())

		public SelectionFilter(string propertyName, CompareLogic compareLogic, object value)
		{
			m_PropertyName = propertyName;
			m_CompareLogic = compareLogic;
			//a string in dotNetDateFormat is taken as a date, written in the specific database format
			try
			{
				// A string in exactly this pattern is stored as a DateTime, so ToString renders it
				// through the database date converter. ParseExact throws on any other string, the
				// empty catch swallows the exception, and the value stays a string. A null value
				// is not a string and is kept as null.
				if (value is string)
				{
					value = DateTime.ParseExact((string)value, dotNetDateFormat, System.Globalization.CultureInfo.InvariantCulture);
				}
			}
			catch
			{ }

			m_Value = value;
		}

		private object m_Value;
		/// <summary>
		/// Gets 'Value' for compare operation
		/// </summary>
		public object Value { get { return m_Value; } }

		private string m_PropertyName = string.Empty;
		/// <summary>
		/// Gets 'PropertyName'. Fullpath member name is required.
		/// </summary>
		public string PropertyName { get { return m_PropertyName; } }

		private CompareLogic m_CompareLogic = CompareLogic.Unknown;
		/// <summary>
		/// Gets 'CompareLogic' opeator used on compare operation.
		/// </summary>
		public CompareLogic CompareLogic { get { return m_CompareLogic; } }

		/// <summary>
		/// Used as a format string with the date text as {0} and databaseDateFormat as {1}. The
		/// default quotes the date and ignores {1}.
		/// </summary>
		private static string databaseDateConverter = "'{0}'"; //database depended date value converter string. (ie: ORACLE: to_date('{0}','{1}'))
		private static string databaseDateFormat = string.Empty; //database depended date value format (ie: ORACLE:'YYYY-MM-DD HH24:MI:SS')

		/// <summary>
		/// The setting is static, so it applies to every SelectionFilter in the process from that
		/// call on.
		/// </summary>
		internal static void SetDatabaseDateConverter(string dbDateConverter, string dbDateFormat)
		{
			databaseDateConverter = dbDateConverter;
			databaseDateFormat = dbDateFormat;
		}

		/// <summary>
		/// 'ToString' used on dababase filtering command sequence.
		/// </summary>
		public override string ToString()
		{
			string str = string.Empty;
			// An empty PropertyName yields an empty string, which leaves the filter out of the
			// concatenated condition.
			if (m_PropertyName.Length > 0)
			{
				str = DataObjectBase.WC_PREFIX + m_PropertyName;
				//value
				string strValue = string.Empty;
				if (m_Value == null)
				{
					strValue = "NULL";
				}
				else if (m_Value is bool)
				{
					strValue = (bool)m_Value == true ? "'1'" : "'0'";
				}
				else if (m_Value is string || m_Value is Char)
				{
					if (m_CompareLogic == CompareLogic.SelectIn)
					{
						//value list is used as given
						strValue = m_Value.ToString();
					}
					else
					{
						//string, escape single quote, use: '
						strValue = "N'" + m_Value.ToString().Replace("'", @"''") + "'";
					}
				}
				else if (m_Value is DateTime)
				{
					// A DateTime goes through databaseDateConverter, unlike the IN and NOT IN
					// filters, which always quote the date text directly.
					strValue = string.Format(databaseDateConverter, ((DateTime)m_Value).ToString(dotNetDateFormat, System.Globalization.CultureInfo.InvariantCulture), databaseDateFormat);
				}
				else if (m_Value is Guid)
				{
					strValue = "'" + ((Guid)m_Value).ToString().ToUpper() + "'";
				}
				else strValue = m_Value.ToString();

				// Comparisons with NULL must use is or is not. Equal, the inclusive bounds and
				// Like map to is NULL; Less, Greater, NotEqual and NotLike map to is not NULL.
				// SelectIn and Unknown append nothing, which leaves only the prefix and the
				// property name.
				if (m_Value == null)
				{
					switch (m_CompareLogic)
					{
						case CompareLogic.LessOrEqual:
						case CompareLogic.Equal: //same as =
						case CompareLogic.GreaterOrEqual:
						case CompareLogic.Like:
							str += " is " + strValue;
							break;
						case CompareLogic.Less:
						case CompareLogic.Greater:
						case CompareLogic.NotEqual:
						case CompareLogic.NotLike:
							str += " is not " + strValue;
							break;
						default:
							break;
					}
				}
				else
				{
					switch (m_CompareLogic)
					{
						// Unknown adds no operator, so the output is just the prefix and the
						// property name.
						case CompareLogic.Unknown:
							break;
						case CompareLogic.Less:
							str += " < " + strValue;
							break;
						case CompareLogic.LessOrEqual:
							str += " <= " + strValue;
							break;
						case CompareLogic.Equal:
							str += " = " + strValue;
							break;
						case CompareLogic.GreaterOrEqual:
							str += " >= " + strValue;
							break;
						case CompareLogic.Greater:
							str += " > " + strValue;
							break;
						case CompareLogic.NotEqual:
							str += " != " + strValue;
							break;
						case CompareLogic.Like:
							str += " LIKE " + strValue;
							break;
						case CompareLogic.NotLike:
							str += " NOT LIKE " + strValue;
							break;
						case CompareLogic.SelectIn:
							//filter against the given value list
							str += " in (" + strValue + ")";
							break;
						default:
							break;
					}
				}
			}
			return str;
		}
	}

	/// <summary>
	/// Renders one membership test: the property name followed by an IN list built from every value
	/// in the array.
	/// </summary>
	public class SelectionFilterIN : SelectionFilterBase
	{
		public SelectionFilterIN(string propertyName, object[] values)
		{
			m_PropertyName = propertyName;
			m_Values = values;
		}

		private object[] m_Values;
		/// <summary>
		/// Gets 'Value' for array compare operation
		/// </summary>
		public object[] Values { get { return m_Values; } }

		private string m_PropertyName = string.Empty;
		/// <summary>
		/// Gets 'PropertyName'. Fullpath member name is required.
		/// </summary>
		public string PropertyName { get { return m_PropertyName; } }

		public override string ToString()
		{
			string str = string.Empty;
			if (m_PropertyName.Length > 0)
			{
				str = DataObjectBase.WC_PREFIX + m_PropertyName;
				//values
				StringBuilder sbValues = new StringBuilder();
				// The array must not be null when PropertyName is set, or reading Length throws.
				// An empty array gives IN (). Null elements become NULL inside the list.
				for (int i = 0; i < m_Values.Length; i++)
				{
					string strValue = string.Empty;
					object val = m_Values[i];
					if (val == null)
					{
						strValue = "NULL";
					}
					else if (val is bool)
					{
						strValue = (bool)val == true ? "'1'" : "'0'";
					}
					else if (val is string || val is Char)
					{
						//string, escape single quote, use: '
						strValue = "N'" + val.ToString().Replace("'", @"''") + "'";
					}
					else if (val is DateTime)
					{
						// Dates are quoted with the .NET pattern and do not use the database date
						// converter that SelectionFilter applies.
						strValue = "'" + ((DateTime)val).ToString(SelectionFilter.dotNetDateFormat, System.Globalization.CultureInfo.InvariantCulture) + "'";
					}
					else if (val is Guid)
					{
						strValue = "'" + val.ToString().ToUpper() + "'";
					}
					else strValue = val.ToString();

					// The comma goes before every element except the first, so the values 1, 2 and
					// 3 produce the list 1,2,3.
					if (i > 0)
						sbValues.Append(",");
					sbValues.Append(strValue);
				}

				str += " IN (" + sbValues.ToString() + ")";
			}

			return str;
		}
	}

	/// <summary>
	/// Matches SelectionFilterIN value for value and differs only in the NOT IN keyword.
	/// </summary>
	public class SelectionFilterNotIN : SelectionFilterBase
	{
		public SelectionFilterNotIN(string propertyName, object[] values)
		{
			m_PropertyName = propertyName;
			m_Values = values;
		}

		private object[] m_Values;
		/// <summary>
		/// Gets 'Value' for array compare operation
		/// </summary>
		public object[] Values { get { return m_Values; } }

		private string m_PropertyName = string.Empty;
		/// <summary>
		/// Gets 'PropertyName'. Fullpath member name is required.
		/// </summary>
		public string PropertyName { get { return m_PropertyName; } }

		public override string ToString()
		{
			string str = string.Empty;
			if (m_PropertyName.Length > 0)
			{
				str = DataObjectBase.WC_PREFIX + m_PropertyName;
				//values
				StringBuilder sbValues = new StringBuilder();
				// The same null-array and empty-array rules as the IN filter apply here, with an
				// empty array giving NOT IN ().
				for (int i = 0; i < m_Values.Length; i++)
				{
					string strValue = string.Empty;
					object val = m_Values[i];
					if (val == null)
					{
						strValue = "NULL";
					}
					else if (val is bool)
					{
						strValue = (bool)val == true ? "'1'" : "'0'";
					}
					else if (val is string || val is Char)
					{
						//string, escape single quote, use: '
						strValue = "N'" + val.ToString().Replace("'", @"''") + "'";
					}
					else if (val is DateTime)
					{
						strValue = "'" + ((DateTime)val).ToString(SelectionFilter.dotNetDateFormat, System.Globalization.CultureInfo.InvariantCulture) + "'";
					}
					else if (val is Guid)
					{
						strValue = "'" + val.ToString().ToUpper() + "'";
					}
					else strValue = val.ToString();

					if (i > 0)
						sbValues.Append(",");
					sbValues.Append(strValue);
				}

				str += " NOT IN (" + sbValues.ToString() + ")";
			}

			return str;
		}
	}

	/// <summary>
	/// Renders (. It must be paired with a SelectionCloseBracket in the sequence, because the
	/// classes do no bracket counting.
	/// </summary>
	public class SelectionOpenBracket : SelectionFilterBase
	{
		public SelectionOpenBracket() { }
		public override string ToString()
		{
			return "(";
		}
	}

	public class SelectionCloseBracket : SelectionFilterBase
	{
		public SelectionCloseBracket() { }
		public override string ToString()
		{
			return ")";
		}
	}

	/// <summary>
	/// Renders AND with a space on each side, so it can sit directly between two filter fragments
	/// without extra spacing.
	/// </summary>
	public class SelectionAND : SelectionFilterBase
	{
		public SelectionAND() { }
		public override string ToString()
		{
			return " AND ";
		}
	}

	public class SelectionOR : SelectionFilterBase
	{
		public SelectionOR() { }
		public override string ToString()
		{
			return " OR ";
		}
	}
	#endregion
}
